using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Zenrotix.TelriTia.Tools
{
    /// <summary>
    /// Logique d'interaction pour UCCadreEffects.xaml
    /// </summary>
    public partial class UCCadreEffects : UserControl
    {
        /// <summary>
        /// Route event for frame editing.
        /// </summary>
        public static readonly RoutedEvent PushToForegroundEvent = EventManager.RegisterRoutedEvent("PushToForeground", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCCadreEffects));
        public static readonly RoutedEvent PushToBackgroundEvent = EventManager.RegisterRoutedEvent("PushToBackground", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCCadreEffects));
        /// <summary>
        /// All events bubble, so a page editor higher in the tree can handle them without a
        /// reference to the inner buttons. Each name must stay unique for this owner type, or
        /// registration throws when the type loads.
        /// </summary>
        public static readonly RoutedEvent RotateCadreLeft90Event = EventManager.RegisterRoutedEvent("RotateCadreLeft90", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCCadreEffects));
        public static readonly RoutedEvent RotateCadreRight90Event = EventManager.RegisterRoutedEvent("RotateCadreRight90", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCCadreEffects));
        public static readonly RoutedEvent RotateCadreLeftEvent = EventManager.RegisterRoutedEvent("RotateCadreLeft", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCCadreEffects));
        public static readonly RoutedEvent RotateCadreRightEvent = EventManager.RegisterRoutedEvent("RotateCadreRight", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCCadreEffects));
        public static readonly RoutedEvent StartRotateCadreEvent = EventManager.RegisterRoutedEvent("StartRotateCadre", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCCadreEffects));
        public static readonly RoutedEvent EndRotateCadreEvent = EventManager.RegisterRoutedEvent("EndRotateCadre", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCCadreEffects));
        public static readonly RoutedEvent CancelEffetCadreEvent = EventManager.RegisterRoutedEvent("CancelEffetCadre", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCCadreEffects));
        public static readonly RoutedEvent DeleteCadreEvent = EventManager.RegisterRoutedEvent("DeleteCadre", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCCadreEffects));

        #region events
        /// <summary>
        /// Routed event associee aux click sur le bouton avant plan
        /// </summary>
        public event RoutedEventHandler PushToForeground
        {
            // The add and remove wrappers let XAML and code attach handlers to the routed event
            // with ordinary event syntax.
            add { AddHandler(PushToForegroundEvent, value); }
            remove { RemoveHandler(PushToForegroundEvent, value); }
        }

        /// <summary>
        /// Routed event associee aux click sur le bouton arriere plan
        /// </summary>
        public event RoutedEventHandler PushToBackground
        {
            add { AddHandler(PushToBackgroundEvent, value); }
            remove { RemoveHandler(PushToBackgroundEvent, value); }
        }

        /// <summary>
        /// Routed event associee aux click sur le bouton rotation cadre 90° gauche
        /// </summary>
        public event RoutedEventHandler RotateCadreLeft90
        {
            add { AddHandler(RotateCadreLeft90Event, value); }
            remove { RemoveHandler(RotateCadreLeft90Event, value); }
        }

        /// <summary>
        /// Routed event associee aux click sur le bouton rotation cadre 90° droite
        /// </summary>
        public event RoutedEventHandler RotateCadreRight90
        {
            add { AddHandler(RotateCadreRight90Event, value); }
            remove { RemoveHandler(RotateCadreRight90Event, value); }
        }

        /// <summary>
        /// Routed event associee aux click sur le bouton rotation cadre gauche
        /// </summary>
        public event RoutedEventHandler RotateCadreLeft
        {
            add { AddHandler(RotateCadreLeftEvent, value); }
            remove { RemoveHandler(RotateCadreLeftEvent, value); }
        }

        /// <summary>
        /// Routed event associee aux click sur le bouton rotation cadre droite
        /// </summary>
        public event RoutedEventHandler RotateCadreRight
        {
            add { AddHandler(RotateCadreRightEvent, value); }
            remove { RemoveHandler(RotateCadreRightEvent, value); }
        }

        /// <summary>
        /// Routed event associee au debut de la rotation du cadre
        /// </summary>
        public event RoutedEventHandler StartRotateCadre
        {
            add { AddHandler(StartRotateCadreEvent, value); }
            remove { RemoveHandler(StartRotateCadreEvent, value); }
        }

        /// <summary>
        /// Routed event associee a la fin de la rotation du cadre
        /// </summary>
        public event RoutedEventHandler EndRotateCadre
        {
            add { AddHandler(EndRotateCadreEvent, value); }
            remove { RemoveHandler(EndRotateCadreEvent, value); }
        }

        /// <summary>
        /// Routed event associee aux click sur le bouton annuler les effets cadre
        /// </summary>
        public event RoutedEventHandler CancelEffetCadre
        {
            add { AddHandler(CancelEffetCadreEvent, value); }
            remove { RemoveHandler(CancelEffetCadreEvent, value); }
        }

        /// <summary>
        /// Routed event associee aux click sur le bouton supprimer le cadre
        /// </summary>
        public event RoutedEventHandler DeleteCadre
        {
            add { AddHandler(DeleteCadreEvent, value); }
            remove { RemoveHandler(DeleteCadreEvent, value); }
        }
        #endregion events

        static UCCadreEffects()
        {
            // The property is registered in the static constructor, which runs before any instance
            // exists, so GetValue never sees an unregistered property. Until a value is set,
            // ButtonSize reads as positive infinity.
            ButtonSizeProperty = DependencyProperty.Register("ButtonSize", typeof(double), typeof(UCCadreEffects), new PropertyMetadata(Double.PositiveInfinity));
        }


        /// <summary>
        /// Constructeur
        /// </summary>
        public UCCadreEffects()
        {
            // The text and state properties write straight into the named elements. They can only
            // be used after this call has created those elements.
            InitializeComponent();
        }

        /// <summary>
        /// Taille des boutons
        /// </summary>
        private static DependencyProperty ButtonSizeProperty;
        private double _buttonSize = Double.PositiveInfinity;
        public double ButtonSize
        {
            get { return (double)GetValue(ButtonSizeProperty); }
            set { SetValue(ButtonSizeProperty, value); }
        }
        /// <summary>
        /// Texte du titre du cadre
        /// </summary>
        public string TexteTitreCadre
        {
            // Text is pushed directly into the control and not stored, so these properties have no
            // getter. Setting null clears the text.
            set { txtHeaderCadre.Text = value; }
        }
        /// <summary>
        /// Texte des tooltip des boutons 
        /// </summary>
        public string TexteForeground
        {
            // Each tooltip setter writes straight to its button. Setting null removes the tooltip.
            set { btnForeground.ToolTip = value; }
        }

        public string TexteBackground
        {
            set { btnBackground.ToolTip = value; }
        }

        public string TexteRotationCadre90Gauche
        {
            set { btnRotateCadre90G.ToolTip = value; }
        }

        public string TexteRotationCadre90Droite
        {
            set { btnRotateCadre90D.ToolTip = value; }
        }

        public string TexteRotationCadreGauche
        {
            set { btnRotateCadreG.ToolTip = value; }
        }

        public string TexteRotationCadreDroite
        {
            set { btnRotateCadreD.ToolTip = value; }
        }

        public string TexteAnnulerEffetCadre
        {
            set { btnAnnulerEffetCadre.ToolTip = value; }
        }

        public string TexteSupprimerCadre
        {
            set { btnSupprimerCadre.ToolTip = value; }
        }

        /// <summary>
        /// Activation des boutons
        /// </summary>
        public bool ForegroundPossible
        {
            get { return btnForeground.IsEnabled; }
            set { btnForeground.IsEnabled = value; }
        }

        public bool RotationCadrePossible
        {
            // Only the first rotation button is read. The setter below enables or disables all
            // four together, so its state stands for the group.
            get { return btnRotateCadre90G.IsEnabled; }
            set
            {
                // The 90° buttons and the step-by-step buttons are switched together. There is no
                // way to allow one kind of rotation without the other.
                btnRotateCadre90G.IsEnabled = value;
                btnRotateCadre90D.IsEnabled = value;
                btnRotateCadreG.IsEnabled = value;
                btnRotateCadreD.IsEnabled = value;
            }
        }

        public bool RotationCadreVisible
        {
            // Only the first rotation button is checked. The setter keeps all four the same, so it
            // stands for the group as long as their visibility is changed only through this
            // property.
            get { return btnRotateCadre90G.Visibility == Visibility.Visible; }
            set
            {
                // Hidden, not Collapsed, keeps the space of the rotation buttons. The buttons
                // after them in the WrapPanel do not move when rotation is hidden.
                btnRotateCadre90G.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                btnRotateCadre90D.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                btnRotateCadreG.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                btnRotateCadreD.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        public bool AnnulerEffetCadrePossible
        {
            get { return btnAnnulerEffetCadre.IsEnabled; }
            set { btnAnnulerEffetCadre.IsEnabled = value; }
        }

        public bool SuppressionCadrePossible
        {
            get { return btnSupprimerCadre.IsEnabled; }
            set { btnSupprimerCadre.IsEnabled = value; }
        }

        /// <summary>
        /// Calcul la taille des boutons
        /// </summary>
        public void CalcButtonSize()
        {
        }

        /// <summary>
        /// Click sur le bouton pour mettre un cadre devant
        /// </summary>
        private void btnForeground_Click(object sender, RoutedEventArgs e)
        {
            // The event is raised from the panel, not from the inner button, so its source is this
            // control. Handlers tell buttons apart by the routed event, not by the sender.
            RoutedEventArgs btnevent = new RoutedEventArgs(UCCadreEffects.PushToForegroundEvent);
            this.RaiseEvent(btnevent);
        }
        /// <summary>
        /// Click sur le bouton pour mettre un cadre derriere
        /// </summary>
        private void btnBackground_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs btnevent = new RoutedEventArgs(UCCadreEffects.PushToBackgroundEvent);
            this.RaiseEvent(btnevent);
        }
        /// <summary>
        /// Click sur le bouton pour tourner à gauche de 90° le cadre
        /// </summary>
        private void btnRotateCadre90G_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs btnevent = new RoutedEventArgs(UCCadreEffects.RotateCadreLeft90Event);
            this.RaiseEvent(btnevent);
        }

        /// <summary>
        /// Click sur le bouton pour tourner à droite de 90° le cadre
        /// </summary>
        private void btnRotateCadre90D_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs btnevent = new RoutedEventArgs(UCCadreEffects.RotateCadreRight90Event);
            this.RaiseEvent(btnevent);
        }

        /// <summary>
        /// Click sur le bouton pour tourner à gauche le cadre
        /// </summary>
        private void btnRotateCadreG_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs btnevent = new RoutedEventArgs(UCCadreEffects.RotateCadreLeftEvent);
            this.RaiseEvent(btnevent);
        }

        /// <summary>
        /// Click sur le bouton pour tourner à droite le cadre
        /// </summary>
        private void btnRotateCadreD_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs btnevent = new RoutedEventArgs(UCCadreEffects.RotateCadreRightEvent);
            this.RaiseEvent(btnevent);
        }

        /// <summary>
        /// Click sur le bouton pour annuler les effets du cadre
        /// </summary>
        private void btnAnnulerEffetCadre_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs btnevent = new RoutedEventArgs(UCCadreEffects.CancelEffetCadreEvent);
            this.RaiseEvent(btnevent);
        }

        /// <summary>
        /// Click sur le bouton pour supprimer le cadre
        /// </summary>
        private void btnSupprimerCadre_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs btnevent = new RoutedEventArgs(UCCadreEffects.DeleteCadreEvent);
            this.RaiseEvent(btnevent);
        }

        /// <summary>
        /// Preview events tunnel before the RepeatButton handles the press and starts raising
        /// Click. StartRotateCadre therefore reaches the editor before the first RotateCadreLeft or
        /// RotateCadreRight. ButtonBase marks the bubbling mouse events as handled, so a plain
        /// MouseLeftButtonDown handler would not run here.
        /// </summary>
        private void btnRotateCadre_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            RoutedEventArgs btnevent = new RoutedEventArgs(UCCadreEffects.StartRotateCadreEvent);
            this.RaiseEvent(btnevent);
        }

        /// <summary>
        /// This fires on release, after the last repeated Click, so the editor sees
        /// StartRotateCadre, then one or more step events, then EndRotateCadre.
        /// </summary>
        private void btnRotateCadre_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            RoutedEventArgs btnevent = new RoutedEventArgs(UCCadreEffects.EndRotateCadreEvent);
            this.RaiseEvent(btnevent);
        }

        private void btnRotateCadre_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Holding a key makes Windows send repeated key-down events. Only the first one raises
            // StartRotateCadre, so one hold gives the editor a single start, just as a mouse press
            // does.
            if (!e.IsRepeat)
            {
                RoutedEventArgs btnevent = new RoutedEventArgs(UCCadreEffects.StartRotateCadreEvent);
                this.RaiseEvent(btnevent);
            }
        }

        private void btnRotateCadre_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // This closes the hold begun on the first key-down, so every StartRotateCadre from the
            // keyboard is matched by one EndRotateCadre.
            if (e.IsUp)
            {
                RoutedEventArgs btnevent = new RoutedEventArgs(UCCadreEffects.EndRotateCadreEvent);
                this.RaiseEvent(btnevent);
            }
        }

        /// <summary>
        /// Changement de taille pour recalculer la taille des boutons
        /// </summary>
        private void ucCadreImageEffects_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            CalcButtonSize();
        }
    }
}
