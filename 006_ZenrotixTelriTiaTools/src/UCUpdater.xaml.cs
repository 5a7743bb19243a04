/*
 * A reusable WPF panel for a step-by-step installer: it shows a title, a log text box, a progress
 * bar and three buttons (back, next and an action button), and exposes each button's caption,
 * visibility and enabled state as dependency properties that a host can bind or set. Clicks on the
 * inner buttons are turned into the control's own bubbling routed events, so a host subscribes to
 * ButtonPrecedentClick, ButtonSuivantClick or ButtonActionClick on the control instead of reaching
 * into its template. The host can also drive the log, the progress bar and the buttons directly
 * through read-only accessors.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Zenrotix.TelriTia.Tools
{
    /// <summary>
    /// Logique d'interaction pour UCUpdater.xaml
    /// </summary>
    public partial class UCUpdater : UserControl
    {
        /// <summary>
        /// The title defaults to null, so nothing is shown until a host sets or binds it.
        /// </summary>
        public static DependencyProperty TitreProperty = DependencyProperty.Register("Titre", typeof(string), typeof(UCUpdater), new UIPropertyMetadata(null));

        #region Bouton Precedent

        /// <summary>
        /// The back-button settings default to hidden and disabled, so a fresh control starts with
        /// no way back until the host turns this button on.
        /// </summary>
        public static DependencyProperty TexteBoutonPrecedentProperty = DependencyProperty.Register("TexteBoutonPrecedent", typeof(string), typeof(UCUpdater), new UIPropertyMetadata("#Précédent"));

        public static DependencyProperty BoutonPrecedentVisibilityProperty = DependencyProperty.Register("BoutonPrecedentVisibility", typeof(Visibility), typeof(UCUpdater), new UIPropertyMetadata(Visibility.Hidden));

        public static DependencyProperty BoutonPrecedentEnabledProperty = DependencyProperty.Register("BoutonPrecedentEnabled", typeof(bool), typeof(UCUpdater), new UIPropertyMetadata(false));

        #endregion

        #region Bouton Suivant

        /// <summary>
        /// Unlike the back button, the next button defaults to visible and enabled.
        /// </summary>
        public static DependencyProperty TexteBoutonSuivantProperty = DependencyProperty.Register("TexteBoutonSuivant", typeof(string), typeof(UCUpdater), new UIPropertyMetadata("#Suivant"));

        public static DependencyProperty BoutonSuivantVisibilityProperty = DependencyProperty.Register("BoutonSuivantVisibility", typeof(Visibility), typeof(UCUpdater), new UIPropertyMetadata(Visibility.Visible));

        public static DependencyProperty BoutonSuivantEnabledProperty = DependencyProperty.Register("BoutonSuivantEnabled", typeof(bool), typeof(UCUpdater), new UIPropertyMetadata(true));

        #endregion

        #region Bouton "Action"

        /// <summary>
        /// The action button defaults to visible, enabled and captioned "#Annuler", the same
        /// defaults as the next button apart from its text.
        /// </summary>
        public static DependencyProperty TexteBoutonActionProperty = DependencyProperty.Register("TexteBoutonAction", typeof(string), typeof(UCUpdater), new UIPropertyMetadata("#Annuler"));

        public static DependencyProperty BoutonActionVisibilityProperty = DependencyProperty.Register("BoutonActionVisibility", typeof(Visibility), typeof(UCUpdater), new UIPropertyMetadata(Visibility.Visible));

        public static DependencyProperty BoutonActionEnabledProperty = DependencyProperty.Register("BoutonActionEnabled", typeof(bool), typeof(UCUpdater), new UIPropertyMetadata(true));

        #endregion

		#region Gestion des évenements

        /// <summary>
        /// These events bubble, so once raised on an inner button they travel up through this
        /// control and on to its ancestors. The three button events are registered with Button as
        /// their owner type, while Close and RunInstall are owned by UCUpdater.
        /// </summary>
        public static RoutedEvent ButtonPrecedentClickEvent = EventManager.RegisterRoutedEvent("ButtonPrecedentClick", RoutingStrategy.Bubble, typeof(EventHandler), typeof(Button));
        public static RoutedEvent ButtonSuivantClickEvent = EventManager.RegisterRoutedEvent("ButtonSuivantClick", RoutingStrategy.Bubble, typeof(EventHandler), typeof(Button));
        public static RoutedEvent ButtonActionClickEvent = EventManager.RegisterRoutedEvent("ButtonActionClick", RoutingStrategy.Bubble, typeof(EventHandler), typeof(Button));
        public static RoutedEvent CloseEvent = EventManager.RegisterRoutedEvent("Close", RoutingStrategy.Bubble, typeof(EventHandler), typeof(UCUpdater));
        public static RoutedEvent RunInstallEvent = EventManager.RegisterRoutedEvent("RunInstall", RoutingStrategy.Bubble, typeof(EventHandler), typeof(UCUpdater));

        /// <summary>
        /// Handlers are stored through AddHandler on this control rather than in a delegate field,
        /// so a subscriber here is called when the event bubbles up from btnPrec through the
        /// control.
        /// </summary>
        public event RoutedEventHandler ButtonPrecedentClick
        {
            add { AddHandler(ButtonPrecedentClickEvent, value); }
            remove { RemoveHandler(ButtonPrecedentClickEvent, value); }
        }

        public event RoutedEventHandler ButtonSuivantClick
        {
            add { AddHandler(ButtonSuivantClickEvent, value); }
            remove { RemoveHandler(ButtonSuivantClickEvent, value); }
        }

        public event RoutedEventHandler ButtonActionClick
        {
            add { AddHandler(ButtonActionClickEvent, value); }
            remove { RemoveHandler(ButtonActionClickEvent, value); }
        }
        /// <summary>
        /// Close and RunInstall follow the same AddHandler pattern, so they reach subscribers only
        /// when some element raises CloseEvent or RunInstallEvent at or below this control.
        /// </summary>
        public event RoutedEventHandler Close
        {
            add { AddHandler(CloseEvent, value); }
            remove { RemoveHandler(CloseEvent, value); }
        }
        public event RoutedEventHandler RunInstall
        {
            add { AddHandler(RunInstallEvent, value); }
            remove { RemoveHandler(RunInstallEvent, value); }
        }
        #endregion

        #region Propriétées

        /// <summary>
        /// Like the other wrappers below, this only forwards to GetValue and SetValue. WPF bindings
        /// and styles set the dependency property directly and skip this setter, so any logic added
        /// to a setter would not run for bound changes.
        /// </summary>
        public string Titre
        {
            get
            {
                return (string)GetValue(TitreProperty);
            }
            set
            {
                SetValue(TitreProperty, value);
            }
        }

        #region Bouton Precedent 

        public string TexteBoutonPrecedent
        {
            get
            {
                return (string)GetValue(TexteBoutonPrecedentProperty);
            }
            set
            {
                SetValue(TexteBoutonPrecedentProperty, value);
            }
        }

        /// <summary>
        /// Visibility.Hidden, the default for the back button, keeps the button's layout space,
        /// whereas Collapsed would let the other buttons shift.
        /// </summary>
        public Visibility BoutonPrecedentVisibility
        {
            get
            {
                return (Visibility)GetValue(BoutonPrecedentVisibilityProperty);
            }
            set
            {
                SetValue(BoutonPrecedentVisibilityProperty, value);
            }
        }

        public bool BoutonPrecedentEnabled
        {
            get
            {
                return (bool)GetValue(BoutonPrecedentEnabledProperty);
            }
            set
            {
                SetValue(BoutonPrecedentEnabledProperty, value);
            }
        }
        #endregion

        #region Bouton Suivant

        public string TexteBoutonSuivant
        {
            get
            {
                return (string)GetValue(TexteBoutonSuivantProperty);
            }
            set
            {
                SetValue(TexteBoutonSuivantProperty, value);
            }
        }
        
        public Visibility BoutonSuivantVisibility
        {
            get
            {
                return (Visibility)GetValue(BoutonSuivantVisibilityProperty);
            }
            set
            {
                SetValue(BoutonSuivantVisibilityProperty, value);
            }
        }

        public bool BoutonSuivantEnabled
        {
            get
            {
                return (bool)GetValue(BoutonSuivantEnabledProperty);
            }
            set
            {
                SetValue(BoutonSuivantEnabledProperty, value);
            }
        }
        #endregion

        #region Bouton "Action"

        public string TexteBoutonAction
        {
            get
            {
                return (string)GetValue(TexteBoutonActionProperty);
            }
            set
            {
                SetValue(TexteBoutonActionProperty, value);
            }
        }

        public Visibility BoutonActionVisibility
        {
            get
            {
                return (Visibility)GetValue(BoutonActionVisibilityProperty);
            }
            set
            {
                SetValue(BoutonActionVisibilityProperty, value);
            }
        }

        public bool BoutonActionEnabled
        {
            get
            {
                return (bool)GetValue(BoutonActionEnabledProperty);
            }
            set
            {
                SetValue(BoutonActionEnabledProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// These accessors hand out the named elements themselves, so a host can append to the log,
        /// move the progress bar or change a button without going through the dependency
        /// properties. Values the host sets directly on a button replace what the XAML gives that
        /// button, including any binding to the properties above.
        /// </summary>
        public TextBox TxtLog { get { return this.txtlog; } }
        public Button BtnPrec { get { return this.btnPrec; } }
        public Button BtnNext { get { return this.btnNext; } }
        public Button BtnFin { get { return this.btnFin; } }
        public ProgressBar PbInstall { get { return this.pbInstall; } }
        #endregion


        /// <summary>
        /// InitializeComponent loads the XAML and fills txtlog, btnPrec, btnNext, btnFin and
        /// pbInstall. The accessors above return null if they are read before it runs.
        /// </summary>
        public UCUpdater()
        {
            InitializeComponent();

        }

        #region Boutons
        /// <summary>
        /// A click on btnPrec becomes ButtonPrecedentClickEvent raised from btnPrec itself, so the
        /// new event starts at that button and bubbles through this control to subscribers of
        /// ButtonPrecedentClick. The incoming Click is not marked handled, so it also keeps
        /// bubbling on its own.
        /// </summary>
        private void btnPrecedent_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(UCUpdater.ButtonPrecedentClickEvent);
            btnPrec.RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// This works the same way for btnNext, which raises ButtonSuivantClickEvent for
        /// subscribers of ButtonSuivantClick.
        /// </summary>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(UCUpdater.ButtonSuivantClickEvent);
            btnNext.RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// The action button is btnFin here, and it raises ButtonActionClickEvent, so a host
        /// listens to ButtonActionClick whatever caption TexteBoutonAction gives the button.
        /// </summary>
        private void btnFin_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(UCUpdater.ButtonActionClickEvent);
            btnFin.RaiseEvent(newEventArgs);
        }
        #endregion

    }
}
