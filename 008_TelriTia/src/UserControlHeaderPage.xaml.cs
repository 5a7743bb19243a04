/*
 * Builds the page header menu. When loaded it fills a translated label for each menu entry plus
 * the Magasin text, and it exposes per-entry enabled and visibility flags as dependency properties
 * for the host to set. Mouse-up on a label raises a matching bubbling routed event, so any
 * ancestor element decides what each entry does. The Diaporama entry folds its enabled and
 * activated flags into a 0/1/2 state code. The CondGen label either overlays a fullscreen viewer
 * in the main window's grid or opens a local help file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Shapes;

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour UserControlHeaderPage.xaml
    /// </summary>
    public partial class UserControlHeaderPage : UserControl
    {

        #region Déclaration des propriétés de dépendance
        /// <summary>
        /// Label texts such as this one have private setters: only chargementData writes them,
        /// after the control loads.
        /// </summary>
        public string AccueilMenu
        {
            get { return (string)GetValue(AccueilMenuProperty); }
            private set { SetValue(AccueilMenuProperty, value); }
        }
        /// <summary>
        /// Registered with the owner type and a null default, so the label reads null until the
        /// first load.
        /// </summary>
        public static DependencyProperty AccueilMenuProperty =
            DependencyProperty.Register("AccueilMenu", typeof(string), typeof(UserControlHeaderPage),
            new UIPropertyMetadata(null));
        /// <summary>
        /// Enabled flags are public for the host to set; this one and AideMenuEnabled default to
        /// true, the other entries' flags to false.
        /// </summary>
        public bool AccueilMenuEnabled
        {
            get { return (bool)GetValue(AccueilMenuEnabledProperty); }
            set { SetValue(AccueilMenuEnabledProperty, value); }
        }
        public static DependencyProperty AccueilMenuEnabledProperty =
            DependencyProperty.Register("AccueilMenuEnabled", typeof(bool), typeof(UserControlHeaderPage),
            new UIPropertyMetadata(true));

        /// <summary>
        /// Each menu's Visible property defaults to Visibility.Visible and, like the Enabled flags,
        /// has a public setter.
        /// </summary>
        public Visibility AccueilMenuVisible
        {
            get { return (Visibility)GetValue(AccueilMenuVisibleProperty); }
            set { SetValue(AccueilMenuVisibleProperty, value); }
        }
        public static DependencyProperty AccueilMenuVisibleProperty =
            DependencyProperty.Register("AccueilMenuVisible", typeof(Visibility), typeof(UserControlHeaderPage), 
            new UIPropertyMetadata(Visibility.Visible));

        public string DiaporamaMenu
        {
            get { return (string)GetValue(DiaporamaMenuProperty); }
            private set { SetValue(DiaporamaMenuProperty, value); }
        }
        public static DependencyProperty DiaporamaMenuProperty =
            DependencyProperty.Register("DiaporamaMenu", typeof(string), typeof(UserControlHeaderPage),
            new UIPropertyMetadata(null));
        /// <summary>
        /// Changing this flag recomputes DiaporamaMenuState through OnDiaporamaMenuEnabledChanged.
        /// The callback runs only when the value actually changes, so setting false on a fresh
        /// control leaves the state at its default of 0.
        /// </summary>
        public bool DiaporamaMenuEnabled
        {
            get { return (bool)GetValue(DiaporamaMenuEnabledProperty); }
            set { SetValue(DiaporamaMenuEnabledProperty, value); }
        }
        /// <summary>
        /// Default false plus the change callback in the metadata; the callback is static and
        /// receives the instance as its source argument.
        /// </summary>
        public static DependencyProperty DiaporamaMenuEnabledProperty =
            DependencyProperty.Register("DiaporamaMenuEnabled", typeof(bool), typeof(UserControlHeaderPage),
            new UIPropertyMetadata(false, OnDiaporamaMenuEnabledChanged));

        /// <summary>
        /// Second input to DiaporamaMenuState; any change calls OnDiaporamaMenuActivatedChanged,
        /// which recomputes the code from both flags.
        /// </summary>
        public bool DiaporamaMenuActivated
        {
            get { return (bool)GetValue(DiaporamaMenuActivatedProperty); }
            set { SetValue(DiaporamaMenuActivatedProperty, value); }
        }
        public static DependencyProperty DiaporamaMenuActivatedProperty =
            DependencyProperty.Register("DiaporamaMenuActivated", typeof(bool), typeof(UserControlHeaderPage),
            new UIPropertyMetadata(false, OnDiaporamaMenuActivatedChanged));

        /// <summary>
        /// Derived code combining DiaporamaMenuEnabled and DiaporamaMenuActivated; its 0, 1 and 2
        /// values are the ones DiaporamaBoolToColorConverter turns into grey, white and yellow
        /// brushes. The setter is public, so a direct assignment can disagree with the two flags
        /// until one of them changes again.
        /// </summary>
        public int DiaporamaMenuState
        {
            //0 == Disabled
            //1 == Enabled not Activated
            //2 == Enabled and Activated
            get { return (int)GetValue(DiaporamaMenuStateProperty); }
            set { SetValue(DiaporamaMenuStateProperty, value); }
        }
        /// <summary>
        /// The default of 0 matches the defaults of both flags: disabled and not activated.
        /// </summary>
        public static DependencyProperty DiaporamaMenuStateProperty =
            DependencyProperty.Register("DiaporamaMenuState", typeof(int), typeof(UserControlHeaderPage),
            new UIPropertyMetadata(0, OnDiaporamaMenuStateChanged));

        public Visibility DiaporamaMenuVisible
        {
            get { return (Visibility)GetValue(DiaporamaMenuVisibleProperty); }
            set { SetValue(DiaporamaMenuVisibleProperty, value); }
        }
        public static DependencyProperty DiaporamaMenuVisibleProperty =
            DependencyProperty.Register("DiaporamaMenuVisible", typeof(Visibility), typeof(UserControlHeaderPage), 
            new UIPropertyMetadata(Visibility.Visible));

        public string Tarifs_produitsMenu
        {
            get { return (string)GetValue(Tarifs_produitsMenuProperty); }
            private set { SetValue(Tarifs_produitsMenuProperty, value); }
        }
        public static DependencyProperty Tarifs_produitsMenuProperty =
            DependencyProperty.Register("Tarifs_produitsMenu", typeof(string), typeof(UserControlHeaderPage), 
            new UIPropertyMetadata(null));
        /// <summary>
        /// The Tarifs_produits, Archives, MAJ and Video Enabled flags all default to false and have
        /// no change callback, unlike DiaporamaMenuEnabled.
        /// </summary>
        public bool Tarifs_produitsMenuEnabled
        {
            get { return (bool)GetValue(Tarifs_produitsMenuEnabledProperty); }
            set { SetValue(Tarifs_produitsMenuEnabledProperty, value); }
        }
        public static DependencyProperty Tarifs_produitsMenuEnabledProperty =
            DependencyProperty.Register("Tarifs_produitsMenuEnabled", typeof(bool), typeof(UserControlHeaderPage),
            new UIPropertyMetadata(false));

        public Visibility Tarifs_produitsMenuVisible
        {
            get { return (Visibility)GetValue(Tarifs_produitsMenuVisibleProperty); }
            set { SetValue(Tarifs_produitsMenuVisibleProperty, value); }
        }
        public static DependencyProperty Tarifs_produitsMenuVisibleProperty =
            DependencyProperty.Register("Tarifs_produitsMenuVisible", typeof(Visibility), typeof(UserControlHeaderPage), 
            new UIPropertyMetadata(Visibility.Visible));

        public string ArchivesMenu    
        {
            get { return (string)GetValue(ArchivesMenuProperty); }
            private set { SetValue(ArchivesMenuProperty, value); }
        }
        public static DependencyProperty ArchivesMenuProperty =
            DependencyProperty.Register("ArchivesMenu", typeof(string), typeof(UserControlHeaderPage),
            new UIPropertyMetadata(null));
        public bool ArchivesMenuEnabled
        {
            get { return (bool)GetValue(ArchivesMenuEnabledProperty); }
            set { SetValue(ArchivesMenuEnabledProperty, value); }
        }
        public static DependencyProperty ArchivesMenuEnabledProperty =
            DependencyProperty.Register("ArchivesMenuEnabled", typeof(bool), typeof(UserControlHeaderPage),
            new UIPropertyMetadata(false));

        public Visibility ArchivesMenuVisible
        {
            get { return (Visibility)GetValue(ArchivesMenuVisibleProperty); }
            set { SetValue(ArchivesMenuVisibleProperty, value); }
        }
        public static DependencyProperty ArchivesMenuVisibleProperty =
            DependencyProperty.Register("ArchivesMenuVisible", typeof(Visibility), typeof(UserControlHeaderPage), 
            new UIPropertyMetadata(Visibility.Visible));

        public string MAJMenu
        {
            get { return (string)GetValue(MAJMenuProperty); }
            private set { SetValue(MAJMenuProperty, value); }
        }
        public static DependencyProperty MAJMenuProperty =
            DependencyProperty.Register("MAJMenu", typeof(string), typeof(UserControlHeaderPage),
            new UIPropertyMetadata(null));
        public bool MAJMenuEnabled
        {
            get { return (bool)GetValue(MAJMenuEnabledProperty); }
            set { SetValue(MAJMenuEnabledProperty, value); }
        }
        public static DependencyProperty MAJMenuEnabledProperty =
            DependencyProperty.Register("MAJMenuEnabled", typeof(bool), typeof(UserControlHeaderPage),
            new UIPropertyMetadata(false));

        public Visibility MAJMenuVisible
        {
            get { return (Visibility)GetValue(MAJMenuVisibleProperty); }
            set { SetValue(MAJMenuVisibleProperty, value); }
        }
        public static DependencyProperty MAJMenuVisibleProperty =
            DependencyProperty.Register("MAJMenuVisible", typeof(Visibility), typeof(UserControlHeaderPage), 
            new UIPropertyMetadata(Visibility.Visible));

        public string VideoMenu
        {
            get { return (string)GetValue(VideoMenuProperty); }
            private set { SetValue(VideoMenuProperty, value); }
        }
        public static DependencyProperty VideoMenuProperty =
            DependencyProperty.Register("VideoMenu", typeof(string), typeof(UserControlHeaderPage),
            new UIPropertyMetadata(null));
        public bool VideoMenuEnabled
        {
            get { return (bool)GetValue(VideoMenuEnabledProperty); }
            set { SetValue(VideoMenuEnabledProperty, value); }
        }
        public static DependencyProperty VideoMenuEnabledProperty =
            DependencyProperty.Register("VideoMenuEnabled", typeof(bool), typeof(UserControlHeaderPage),
            new UIPropertyMetadata(false));

        public Visibility VideoMenuVisible
        {
            get { return (Visibility)GetValue(VideoMenuVisibleProperty); }
            set { SetValue(VideoMenuVisibleProperty, value); }
        }
        public static DependencyProperty VideoMenuVisibleProperty =
            DependencyProperty.Register("VideoMenuVisible", typeof(Visibility), typeof(UserControlHeaderPage), 
            new UIPropertyMetadata(Visibility.Visible));

        public string AideMenu
        {
            get { return (string)GetValue(AideMenuProperty); }
            private set { SetValue(AideMenuProperty, value); }
        }
        public static DependencyProperty AideMenuProperty =
            DependencyProperty.Register("AideMenu", typeof(string), typeof(UserControlHeaderPage),
            new UIPropertyMetadata(null));

        public bool AideMenuEnabled
        {
            get { return (bool)GetValue(AideMenuEnabledProperty); }
            set { SetValue(AideMenuEnabledProperty, value); }
        }
        public static DependencyProperty AideMenuEnabledProperty =
            DependencyProperty.Register("AideMenuEnabled", typeof(bool), typeof(UserControlHeaderPage),
            new UIPropertyMetadata(true));

        public Visibility AideMenuVisible
        {
            get { return (Visibility)GetValue(AideMenuVisibleProperty); }
            set { SetValue(AideMenuVisibleProperty, value); }
        }
        public static DependencyProperty AideMenuVisibleProperty =
            DependencyProperty.Register("AideMenuVisible", typeof(Visibility), typeof(UserControlHeaderPage), 
            new UIPropertyMetadata(Visibility.Visible));

        /// <summary>
        /// The Magasin text is read from App.ENVIRONNEMENT rather than the translator, and CondGen
        /// below is filled from the translator for the label handled by lblCondGen_MouseUp.
        /// </summary>
        public string Magasin
        {
            get { return (string)GetValue(MagasinProperty); }
            private set { SetValue(MagasinProperty, value); }
        }
        public static DependencyProperty MagasinProperty =
            DependencyProperty.Register("Magasin", typeof(string), typeof(UserControlHeaderPage),
            new UIPropertyMetadata(null));

        public string CondGen
        {
            get { return (string)GetValue(CondGenProperty); }
            private set { SetValue(CondGenProperty, value); }
        }
        public static DependencyProperty CondGenProperty =
            DependencyProperty.Register("CondGen", typeof(string), typeof(UserControlHeaderPage),
            new UIPropertyMetadata(null));

        #endregion 

        #region événements
        /// <summary>
        /// Each routed event bubbles: it is raised on this control and then travels up through its
        /// ancestors, so any of them can handle it with AddHandler.
        /// </summary>
        public static readonly RoutedEvent HomeEvent = EventManager.RegisterRoutedEvent("Home",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlHeaderPage));
        /// <summary>
        /// DiaporamaEvent is raised by lblDiaporama_MouseUp; handlers attach to it through
        /// AddHandler with this field.
        /// </summary>
        public static readonly RoutedEvent DiaporamaEvent = EventManager.RegisterRoutedEvent("Diaporama",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlHeaderPage));
        public static readonly RoutedEvent ProductsPricesEvent = EventManager.RegisterRoutedEvent("ProductsPrices",
           RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlHeaderPage));
        public static readonly RoutedEvent RecordsEvent = EventManager.RegisterRoutedEvent("Records",
           RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlHeaderPage));
        public static readonly RoutedEvent UpdateEvent = EventManager.RegisterRoutedEvent("Update",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlHeaderPage));
        public static readonly RoutedEvent TutorialEvent = EventManager.RegisterRoutedEvent("Tutorial",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlHeaderPage));
        public static readonly RoutedEvent HelpEvent = EventManager.RegisterRoutedEvent("Help",
           RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlHeaderPage));
        #endregion événements

        #region événements CLR
        /// <summary>
        /// CLR wrappers forward add and remove to AddHandler and RemoveHandler, so a handler
        /// attached with += is kept in this element's routed-event handler store rather than in a
        /// delegate field.
        /// </summary>
        public event RoutedEventHandler Home
        {
            add { AddHandler(HomeEvent, value); }
            remove { RemoveHandler(HomeEvent, value); }
        }

        /// <summary>
        /// ProductsPrices is raised from the Tarifs_produits label, so handlers for that entry
        /// subscribe here.
        /// </summary>
        public event RoutedEventHandler ProductsPrices
        {
            add { AddHandler(ProductsPricesEvent, value); }
            remove { RemoveHandler(ProductsPricesEvent, value); }
        }

        public event RoutedEventHandler Records
        {
            add { AddHandler(RecordsEvent, value); }
            remove { RemoveHandler(RecordsEvent, value); }
        }

        public event RoutedEventHandler Update
        {
            add { AddHandler(UpdateEvent, value); }
            remove { RemoveHandler(UpdateEvent, value); }
        }

        public event RoutedEventHandler Tutorial
        {
            add { AddHandler(TutorialEvent, value); }
            remove { RemoveHandler(TutorialEvent, value); }
        }

        public event RoutedEventHandler Help
        {
            add { AddHandler(HelpEvent, value); }
            remove { RemoveHandler(HelpEvent, value); }
        }
        #endregion événements CLR

        #region Constructeur
        /// <summary>
        /// Labels are not filled here; that waits for the Loaded handler.
        /// </summary>
        public UserControlHeaderPage()
        {
            InitializeComponent();
        }
        #endregion Constructeur

        /// <summary>
        /// Méhode intercepatnt l'évènement du modfication du contenu du control
        /// </summary>
        /// <param name="oldContent">object</param>
        /// <param name="newContent">object</param>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            // Any change away from non-null content throws; only the first assignment onto an
            // empty control reaches the base class.
            if (oldContent != null)
            {
                throw new InvalidOperationException("La propriété  Content ne peut pas etre modifiée!");
            }
            base.OnContentChanged(oldContent, newContent);
        }

        #region Méthodes privées
        /// <summary>
        /// Méthode pernmettant d'alimenter la zone de menu de la page
        /// </summary>
        private void chargementData()
        {
            // All assignments share one try block: if App.ENVIRONNEMENT or its AdressePhotographe
            // is null, the first line throws, none of the labels below are set, and the exception
            // is logged instead.
            try
            {
                Magasin = App.ENVIRONNEMENT.AdressePhotographe.Libelle;
                // Each label is looked up by a fixed translation key; a lookup that throws stops
                // the remaining assignments, leaving later labels at their previous values.
                AccueilMenu = App.TRANSLATOR.GetTranslation("UserControlAccueil.Accueil");
                DiaporamaMenu = App.TRANSLATOR.GetTranslation("UserControlAccueil.Diaporama");
                Tarifs_produitsMenu = App.TRANSLATOR.GetTranslation("UserControlAccueil.Tarifs_produits");
                ArchivesMenu = App.TRANSLATOR.GetTranslation("UserControlAccueil.SaveArchives");
                MAJMenu = App.TRANSLATOR.GetTranslation("UserControlAccueil.MAJ");          
                VideoMenu = App.TRANSLATOR.GetTranslation("UserControlAccueil.Video");
                AideMenu = App.TRANSLATOR.GetTranslation("UserControlAccueil.Aide");
                // CondGen uses a key from a different translation group than the menu entries
                // above.
                CondGen = App.TRANSLATOR.GetTranslation("UserControlCondGen.Title");
            }
            catch (Exception ex)
            {
                App.SendExceptionToWebServiceLog(ex);
            }
        }
        #endregion Méthodes privées

        #region Evenements du control
       
        /// <summary>
        /// Evènement de chargement
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void UserControlHeaderPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Labels are filled again each time Loaded fires, so they stay null until the control
            // first enters the visual tree.
            chargementData();
        }

        /// <summary>
        /// Evènement push sur l'accueil
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">MouseButtonEventArgs</param>
        private void lblAccueil_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Each label handler raises the routed event for its entry with this control as
            // source, and does not mark the mouse event handled.
            RoutedEventArgs arg = new RoutedEventArgs(HomeEvent);
            this.RaiseEvent(arg);
        }

        /// <summary>
        /// Evènement push sur le diaporamae
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">MouseButtonEventArgs</param>
        private void lblDiaporama_MouseUp(object sender, MouseButtonEventArgs e)
        {
            RoutedEventArgs arg = new RoutedEventArgs(DiaporamaEvent);
            this.RaiseEvent(arg);
        }

        /// <summary>
        /// Evènement push sur les tarifs et produits
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">MouseButtonEventArgs</param>
        private void lblTarifs_produits_MouseUp(object sender, MouseButtonEventArgs e)
        {
            RoutedEventArgs arg = new RoutedEventArgs(ProductsPricesEvent);
            this.RaiseEvent(arg);
        }

        /// <summary>
        /// Evènement push sur la sauvegarde
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">MouseButtonEventArgs</param>
        private void lblArchives_MouseUp(object sender, MouseButtonEventArgs e)
        {
            RoutedEventArgs arg = new RoutedEventArgs(RecordsEvent);
            this.RaiseEvent(arg);
        }

        /// <summary>
        /// Evènement push sur les MAJ
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">MouseButtonEventArgs</param>
        private void lblMAJ_MouseUp(object sender, MouseButtonEventArgs e)
        {
            RoutedEventArgs arg = new RoutedEventArgs(UpdateEvent);
            this.RaiseEvent(arg);
        }

        /// <summary>
        /// Evènement push sur videos
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">MouseButtonEventArgs</param>
        private void lblVideo_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The Video label raises TutorialEvent, as lblArchives raises RecordsEvent and lblMAJ
            // raises UpdateEvent, so event names do not follow the label names.
            RoutedEventArgs arg = new RoutedEventArgs(TutorialEvent);
            this.RaiseEvent(arg);
        }

        /// <summary>
        /// Evèneùent push sur l'aide
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void lblAide_MouseUp(object sender, EventArgs e)
        {
            // The wider EventArgs parameter still lets this method serve as a MouseUp handler
            // through delegate parameter contravariance.
            RoutedEventArgs arg = new RoutedEventArgs(HelpEvent);
            this.RaiseEvent(arg);
        }

        /// <summary>
        /// Holds the fullscreen CondGen viewer while it is on screen; null means none is shown, and
        /// ucVisuFull_Close resets it so the next click builds a new one.
        /// </summary>
        private UserControlVisuFullscreenCondGen _ucVisuFullscreenCondGen;
        /// <summary>
        /// Evènement push sur les CGVentes
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void lblCondGen_MouseUp(object sender, EventArgs e)
        {                       
            // Path of a help file beside the executable; it is used only when
            // App.ENVIRONNEMENT.Cgs is null or empty.
            string filename = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, App.CDG_FILE);
            String cgFile = App.ENVIRONNEMENT.Cgs;
            // A non-empty Cgs value selects the in-app viewer and the local file is the fallback;
            // when neither is available the click does nothing.
            if (cgFile != null && cgFile.Length > 0)
            {
                // The main window is looked up on each click, and its grdVisuFullscreenCondGen
                // grid hosts the viewer.
                WindowMain mw = App.Current.MainWindow as WindowMain;
                // While a viewer is already open, further clicks do nothing, so at most one viewer
                // sits in the grid.
                if (_ucVisuFullscreenCondGen == null)
                {
                    Grid grd = mw.grdVisuFullscreenCondGen;
                    _ucVisuFullscreenCondGen = new UserControlVisuFullscreenCondGen();
                    // Subscribing to Close before adding the viewer lets its close request remove
                    // it from the grid and clear the field.
                    _ucVisuFullscreenCondGen.Close += new RoutedEventHandler(ucVisuFull_Close);
                    grd.Children.Add(_ucVisuFullscreenCondGen);
                    // One-way bindings to the grid's ActualWidth and ActualHeight make the viewer
                    // track the grid's rendered size, including later resizes.
                    Binding oWidth = new Binding("ActualWidth");
                    oWidth.Source = grd;
                    oWidth.Mode = BindingMode.OneWay;
                    BindingOperations.SetBinding(this._ucVisuFullscreenCondGen, UserControlVisuFullscreenCondGen.WidthProperty, oWidth);
                    Binding oHeighth = new Binding("ActualHeight");
                    oHeighth.Source = grd;
                    oHeighth.Mode = BindingMode.OneWay;
                    BindingOperations.SetBinding(this._ucVisuFullscreenCondGen, UserControlVisuFullscreenCondGen.HeightProperty, oHeighth);
                }
            }
            else if (File.Exists(filename))
                System.Windows.Forms.Help.ShowHelp(new System.Windows.Forms.Control(), filename, System.Windows.Forms.HelpNavigator.Topic, "{EE46A182-EB5E-4473-99B8-71E79BDF651A}.htm");            
        }

        /// <summary>
        /// Handler for the viewer's Close routed event, attached once per viewer instance in
        /// lblCondGen_MouseUp.
        /// </summary>
        private void ucVisuFull_Close(object sender, RoutedEventArgs e)
        {
            // Returns early on a Close that arrives after the viewer was already removed.
            if (_ucVisuFullscreenCondGen == null)
                return;

            // The grid is fetched again from the main window rather than stored, matching the
            // lookup in lblCondGen_MouseUp.
            WindowMain mw = App.Current.MainWindow as WindowMain;
            Grid grd = mw.grdVisuFullscreenCondGen;
            // Removing the viewer and clearing the field go together; leaving the field set would
            // stop lblCondGen_MouseUp from showing a viewer again.
            grd.Children.Remove(_ucVisuFullscreenCondGen);
            _ucVisuFullscreenCondGen = null;

        }

        /// <summary>
        /// Méthode relachant les objets
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void userControlHeaderPage_Unloaded(object sender, RoutedEventArgs e)
        {
            // Assigning Content runs OnContentChanged above, whose check looks at the previous
            // content.
            this.Content = null;
        }

        #region Propriétés du menu diaporama
        private static void OnDiaporamaMenuEnabledChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            try
            {
                // A source of another type leaves UC null, and the resulting exception is
                // swallowed by the empty catch.
                UserControlHeaderPage UC = source as UserControlHeaderPage;

                // Worked values: Enabled false gives 0 whatever Activated holds; Enabled true with
                // Activated false gives 1; both true give 2.
                UC.DiaporamaMenuState = !UC.DiaporamaMenuEnabled ? 0 : UC.DiaporamaMenuActivated ? 2 : 1;
            }
            catch { }
        }
        private static void OnDiaporamaMenuActivatedChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            try
            {
                UserControlHeaderPage UC = source as UserControlHeaderPage;

                // Same formula as the Enabled callback, so the state matches both flags whichever
                // of them changed last.
                UC.DiaporamaMenuState = !UC.DiaporamaMenuEnabled ? 0 : UC.DiaporamaMenuActivated ? 2 : 1;
            }
            catch { }
        }
        /// <summary>
        /// Registered as DiaporamaMenuState's change callback; its body is empty, so a state change
        /// triggers no further work here.
        /// </summary>
        private static void OnDiaporamaMenuStateChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
        }
        #endregion
        #endregion

    }
}
