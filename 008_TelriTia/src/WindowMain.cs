/*
 * Main window of the application; it shows one page at a time through its Content. The constructor
 * creates three process controllers and registers class handlers for the routed menu events raised
 * by the header, the home screen and the account control. Each menu handler first offers the
 * action to the current page's specific MenuHandler. If that handler marks the event handled, the
 * window's default action is skipped. Loading an archive can be held behind a full-screen
 * sales-conditions overlay, which stores a callback until the user accepts. Closing asks for
 * confirmation and then deletes the autosave and temporary files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Shapes;
using Zenrotix.TelriTia.Tools;
using System.Windows.Threading;
using System.Diagnostics;
using Zenrotix.TelriTia.ServiceClient;
using TelriTia.Properties;

namespace TelriTia
{
    public partial class WindowMain : Window
    {
        #region Propriétés exposées

        // Le contexte de la commande en cours de création
        private CommandeContext _Context;
        /// <summary>
        /// Holds the order restored by recordsHandlerLoad. The constructor leaves it null, and the
        /// setter assigns without any check.
        /// </summary>
        public CommandeContext Context
        {
            get
            {
                return _Context;
            }
            set
            {
                _Context = value;
            }
        }

        // Les pages sont réutilisées plusieures fois et récupèrent leur contenu à partir des filtres suivant ce qui est sélectionné
        // Les tirages sont filtrés sur ces propriétés
        private FilterContext _FiltresProduits;
        /// <summary>
        /// Replacing this object also replaces what FiltresTemplates returns, because both
        /// properties use the same field.
        /// </summary>
        public FilterContext FiltresProduits
        {
            get
            {
                return _FiltresProduits;
            }
            set
            {
                _FiltresProduits = value;
            }
        }

        // Les albums sont filtrés sur ces propriétés
        private FilterAlbumContext _FiltresAlbums;
        public FilterAlbumContext FiltresAlbums
        {
            get
            {
                return _FiltresAlbums;
            }
            set
            {
                _FiltresAlbums = value;
            }
        }

        // Les templates sont filtrés sur la même propriété que pour les tirages
        public FilterTemplateContext FiltresTemplates
        {
            // This getter casts the shared field. It throws InvalidCastException while the field
            // still holds the plain FilterContext created by the constructor, until a
            // FilterTemplateContext has been assigned through either setter.
            get
            {
                // Shares its backing field with FiltresProduits, so setting either property
                // replaces the other.
                return (FilterTemplateContext)_FiltresProduits;
            }
            set
            {
                _FiltresProduits = value;
            }
        }

        #endregion Propriétés exposées

        /// <summary>
        /// The filters are built before the controllers, each controller receives this window, and
        /// RegisterEventManager is only called once all three exist. In BORNE mode the window
        /// becomes borderless, fixed-size and hidden from the taskbar. Unless BORNE_SHOW_CURSOR is
        /// set, it is also made topmost with no mouse cursor.
        /// </summary>
        public WindowMain()
        {
            InitializeComponent();

            _Context = null;
            _FiltresProduits = new FilterContext();
            _FiltresAlbums = new FilterAlbumContext();

            _PhotobookController = new TelriTia.ProcessController.PhotobookProcessController(this);
            _PrintController = new TelriTia.ProcessController.PrintProcessController(this);
            _TemplateController = new TelriTia.ProcessController.TemplateProcessController(this);

            _PhotobookController.RegisterEventManager();
            _PrintController.RegisterEventManager();
            _TemplateController.RegisterEventManager();

            addHandlerUserControlHeaderPage();
            addHandlerUserControlAccueil();

            if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                this.WindowStyle = System.Windows.WindowStyle.None;
                this.ResizeMode = System.Windows.ResizeMode.NoResize;
                this.ShowInTaskbar = false;
                if (!Settings.Default.BORNE_SHOW_CURSOR)
                {
                    this.Topmost = true;
                    this.Cursor = Cursors.None;
                }
            }
        }

        #region Les contrôleurs de processus

        // On sauvegarde chaque demande de commande en cours avec un objet processController associé

        private TelriTia.ProcessController.PrintProcessController _PrintController;
        private TelriTia.ProcessController.PhotobookProcessController _PhotobookController;
        private TelriTia.ProcessController.TemplateProcessController _TemplateController;

        #endregion Les contrôleurs de processus

        /// <summary>
        /// Class handlers registered on WindowMain run whenever one of these header events reaches
        /// a WindowMain. Header buttons on any hosted page therefore end up in this instance's
        /// handlers.
        /// </summary>
        private void addHandlerUserControlHeaderPage()
        {
            EventManager.RegisterClassHandler(typeof(WindowMain), TelriTia.UserControlHeaderPage.HomeEvent, new RoutedEventHandler(this.HomeHandler));
            EventManager.RegisterClassHandler(typeof(WindowMain), TelriTia.UserControlHeaderPage.DiaporamaEvent, new RoutedEventHandler(this.DiaporamaHandler));
            EventManager.RegisterClassHandler(typeof(WindowMain), TelriTia.UserControlHeaderPage.ProductsPricesEvent, new RoutedEventHandler(this.ProductsPricesHandler));
            EventManager.RegisterClassHandler(typeof(WindowMain), TelriTia.UserControlHeaderPage.RecordsEvent, new RoutedEventHandler(this.RecordsHandler));
            EventManager.RegisterClassHandler(typeof(WindowMain), TelriTia.UserControlHeaderPage.UpdateEvent, new RoutedEventHandler(this.UpdateHandler));
            EventManager.RegisterClassHandler(typeof(WindowMain), TelriTia.UserControlHeaderPage.TutorialEvent, new RoutedEventHandler(this.TutorialHandler));
            EventManager.RegisterClassHandler(typeof(WindowMain), TelriTia.UserControlHeaderPage.HelpEvent, new RoutedEventHandler(this.HelpHandler));
        }

        /// <summary>
        /// The home-screen events are caught when they reach a PageAccueil, and the account event
        /// when it reaches a UserControlMonCompte. Both still run this window's handlers.
        /// </summary>
        private void addHandlerUserControlAccueil()
        {
            EventManager.RegisterClassHandler(typeof(PageAccueil), TelriTia.UserControlAccueil.HomeEvent, new RoutedEventHandler(this.HomeHandler));
            EventManager.RegisterClassHandler(typeof(PageAccueil), TelriTia.UserControlAccueil.ProductsPricesEvent, new RoutedEventHandler(this.ProductsPricesHandler));
            EventManager.RegisterClassHandler(typeof(PageAccueil), TelriTia.UserControlAccueil.RecordsEvent, new RoutedEventHandler(this.RecordsHandler));
            EventManager.RegisterClassHandler(typeof(PageAccueil), TelriTia.UserControlAccueil.UpdateEvent, new RoutedEventHandler(this.UpdateHandler));
            EventManager.RegisterClassHandler(typeof(PageAccueil), TelriTia.UserControlAccueil.TutorialEvent, new RoutedEventHandler(this.TutorialHandler));
            EventManager.RegisterClassHandler(typeof(PageAccueil), TelriTia.UserControlAccueil.HelpEvent, new RoutedEventHandler(this.HelpHandler));
            EventManager.RegisterClassHandler(typeof(PageAccueil), TelriTia.UserControlAccueil.SelectionLangueEvent, new RoutedEventHandler(this.SelectionLangueHandler));

            EventManager.RegisterClassHandler(typeof(UserControlMonCompte), TelriTia.UserControlMonCompte.CompteUtilisateurEvent, new RoutedEventHandler(this.CompteUtilisateurHandler));
        }

        #region events

        #region Interne

        /// <summary>
        /// Process.GetProcessById throws when no process has that id, and any exception at all is
        /// taken here to mean the process is not running.
        /// </summary>
        private bool IsAlive(int processId)
        {
            try
            {
                Process.GetProcessById(processId);
                return true;
            }
            catch { }
            return false;
        }


        /// <summary>
        /// Opens the help web page with the system's default handler. Any failure to start it is
        /// ignored silently.
        /// </summary>
        private void ShowHelp()
        {
            try
            {
                System.Diagnostics.Process.Start("http://www.printhelp.example/help/");
            }
            catch { }
        }

        /// <summary>
        /// Nothing happens unless tutoriel.exe exists in the startup folder. With asynchrone false
        /// the UI thread blocks until the tutorial exits. Errors are sent to the web-service log
        /// rather than thrown.
        /// </summary>
        private void ShowTutorial(bool asynchrone)
        {
            try
            {
                if (System.IO.File.Exists(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "tutoriel.exe")))
                {
                    Process p = new Process();
                    p.StartInfo.WorkingDirectory = System.Windows.Forms.Application.StartupPath;
                    p.StartInfo.FileName = "tutoriel.exe";
                    p.Start();
                    if (!asynchrone)
                        p.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                App.SendExceptionToWebServiceLog(ex);
            }
        }


        /// <summary>
        /// The title stays unchanged when there is no translator or it has no App.Title entry.
        /// </summary>
        public void Translate()
        {
            if (App.TRANSLATOR != null)
                if (App.TRANSLATOR.GetTranslation("App.Title") != null)
                    this.Title = App.TRANSLATOR.GetTranslation("App.Title");
        }


        // réinitialisation des parametres liés au controller
        public void ResetController()
        {
            // Resets all three controllers in turn; the window's Context and filters are left as
            // they are.
            _PrintController.ResetController();
            _PhotobookController.ResetController();
            _TemplateController.ResetController();
        }

        // Méthode pour savoir si il y a une commande en cours
        public bool HasCommandeEnCours()
        {
            // Returns true as soon as any one of the three controllers reports a running process.
            return (_PhotobookController.IsProcessRunning() || _PrintController.IsProcessRunning() || _TemplateController.IsProcessRunning());
        }

        private void CompteUtilisateurHandler(object sender, RoutedEventArgs e)
        {
            // Unlike the menu handlers, this one replaces the page directly and gives the current
            // page no chance to intercept.
            this.Content = new PageParametrageAdresses();
            e.Handled = true;
        }

        // Méthode appelée lors du clique sur le bouton Famille d'accueil IMAGE ou l'icone History
        private void HomeHandler(object sender, RoutedEventArgs e)
        {
            // Closes any open sales-conditions overlay and drops its pending callback, while the
            // page that hosts it is still the Content.
            condVenteCancel();

            DebugInfo.LogDebugInfo("WindowMain : HomeHandler : sender : " + sender.GetType().ToString(), true);
            BackupHelper.DeleteAutoSave();
             
            // This delegation pattern repeats in every menu handler. If the page supplies its own
            // handler and that handler sets e.Handled, the default action is skipped. If it leaves
            // e.Handled false, the default action runs after it.
            if (this.Content is IMenuHandler)
            {
                IMenuHandler content = Content as IMenuHandler;
                if (content.HasSpecificMenuHandler())
                {
                    MenuHandler menu = content.GetSpecificMenuHandler();
                    if (menu.Home != null)
                    {
                        menu.Home(sender, e);
                        if (e.Handled)
                            return;
                    }
                    
                }
            }

            if (this.Content is Page)
            {
                Page pageCourante;
                try
                {
                    pageCourante = (this.Content as Page);
                    // Bindings are cleared before the page's CommandeContext is disposed, so the
                    // page is detached from its data first. A failure here is only logged.
                    BindingOperations.ClearAllBindings(pageCourante);
                }
                catch (Exception ex) { App.LOGGER.Debug("WindowMain : HomeHandler : ClearAllBindings -> EXCEPTION ! ", ex); }
                // Only a CommandeContext found in the page's DataContext is disposed; the window's
                // own Context property is not touched.
                CommandeContext ctx = (this.Content as Page).DataContext as CommandeContext;
                if (ctx != null)
                    ctx.Dispose();
            }
            BackupHelper.DeleteAutoSave();

            // A PageAccueil that is already shown is kept as is. Any other content, or none, is
            // replaced by a new PageAccueil.
            if (this.Content == null || !(this.Content is PageAccueil))
            {
                this.Content = new PageAccueil();
            }

            BackupHelper.DeleteAutoSave();
            e.Handled = true;
        }


        // Méthode appelée lors du clique sur le bouton Diaporama
        private void DiaporamaHandler(object sender, RoutedEventArgs e)
        {
            // There is no default slideshow action. Only a page-specific handler does anything,
            // and the event is marked handled either way.
            DebugInfo.LogDebugInfo("WindowMain : DiaporamaHandler : sender : " + sender.GetType().ToString(), true);
            if (this.Content is IMenuHandler)
            {
                IMenuHandler content = Content as IMenuHandler;
                if (content.HasSpecificMenuHandler())
                {
                    MenuHandler menu = content.GetSpecificMenuHandler();
                    if (menu.Diaporama != null)
                    {
                        menu.Diaporama(sender, e);
                        if (e.Handled)
                            return;
                    }
                }
            }
            e.Handled = true;
        }

        // Méthode appelée lors du clique sur le bouton de tarifs
        private void ProductsPricesHandler(object sender, RoutedEventArgs e)
        {
            condVenteCancel();

            DebugInfo.LogDebugInfo("WindowMain : ProductsPricesHandler ", true);

            if (this.Content is IMenuHandler)
            {
                IMenuHandler content = Content as IMenuHandler;
                if (content.HasSpecificMenuHandler())
                {
                    MenuHandler menu = content.GetSpecificMenuHandler();
                    if (menu.TarifsProduits != null)
                    {
                        menu.TarifsProduits(sender, e);
                        if (e.Handled)
                            return;
                    }
                }
            }

            // By default the current page is replaced with a new price list page.
            this.Content = new PageTarifs_produits();
            e.Handled = true;
        }

        // Méthode appelée lors du clique sur le bouton Archives
        private void RecordsHandler(object sender, RoutedEventArgs e)
        {
            condVenteCancel();

            DebugInfo.LogDebugInfo("WindowMain : RecordsHandler ", true);

            if (this.Content is IMenuHandler)
            {
                IMenuHandler content = Content as IMenuHandler;
                if (content.HasSpecificMenuHandler())
                {
                    MenuHandler menu = content.GetSpecificMenuHandler();
                    if (menu.Archives != null)
                    {
                        menu.Archives(sender, e);
                        if (e.Handled)
                            return;
                    }
                }
            }
            // Marked handled before any loading, so the event stops here even when the file dialog
            // is cancelled or loading fails.
            e.Handled = true;


            RecEventArgs ea = null;

            // argument nul -> on recherche la sauvegarde automatique
            if (e.OriginalSource is AutoSaveType)
            {
                // An AutoSaveType source loads the automatic backup directly, without consulting
                // the sales-conditions overlay.
                ea = new RecEventArgs();
            }
            else
            {
                // A WinForms open-file dialog is used here. Any result other than OK returns
                // without loading.
                System.Windows.Forms.OpenFileDialog openFileDialog = BackupHelper.CreateOpenFileDialog();
                System.Windows.Forms.DialogResult OpenDlgResult = openFileDialog.ShowDialog();
                if (OpenDlgResult != System.Windows.Forms.DialogResult.OK)
                    return;
                ea = new RecEventArgs(openFileDialog.FileName);
                // When the overlay is shown, ucCondVente_Accept later calls recordsHandlerLoad
                // with this same ea. A reject or cancel drops the load.
                if (condVenteShow(recordsHandlerLoad, ea))
                    return; // le chargement fichier sera appelé après accord des conditions de vente
            }
            recordsHandlerLoad(sender, ea);
        }

        /// <summary>
        /// A null or empty path means the automatic backup should be loaded. The parameterless
        /// constructor leaves the path null.
        /// </summary>
        private class RecEventArgs : System.EventArgs
        {
            private string m_archivePath;
            public string archivePath
            {
                get { return m_archivePath; }
            }

            public RecEventArgs(string archivePath)
            {
                this.m_archivePath = archivePath;
            }

            public RecEventArgs()
            {
            }

            public bool IsAutoLoad
            {
                get { return string.IsNullOrEmpty(m_archivePath); }
            }
        }

        /// <summary>
        /// Set false at the start of every load and true only at its last step. KioskBackupLoad
        /// reads it straight after its synchronous call.
        /// </summary>
        private bool m_bRecordsHandlerLoadOk;
        /// <summary>
        /// Skips the sales-conditions overlay. A null or empty filePath loads the automatic backup.
        /// </summary>
        public bool KioskBackupLoad(string filePath)
        {
            recordsHandlerLoad(this, new RecEventArgs(filePath));
            return m_bRecordsHandlerLoadOk;
        }
        private void recordsHandlerLoad(object sender, System.EventArgs e)
        {
            m_bRecordsHandlerLoadOk = false;

            // e must be a RecEventArgs. Any other type gives null here, and the next line then
            // throws NullReferenceException.
            RecEventArgs rea = e as RecEventArgs;

            CommandeContext ctxtChr = null;
            if (rea.IsAutoLoad)
            {
                ctxtChr = BackupHelper.AutoLoad();
            }
            else
            {
                ctxtChr = BackupHelper.Load(rea.archivePath);
            }

            // A backup that cannot be loaded shows an error box and leaves the success flag false.
            if (ctxtChr == null)
            {
                System.Windows.MessageBox.Show(Application.Current.MainWindow, App.TRANSLATOR.GetTranslation("App.Message.InfoErreurChargementSauvegarde"), App.TRANSLATOR.GetTranslation("App.Message.TitreErreurChargementSauvegarde"), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // construit un objet indiquant des anomalies rendant impossible le chargement
            var chkcmdres = CommandeContext.CheckCommande(ctxtChr);

            // A blocking anomaly always aborts the load. A non-blocking one lets the user choose,
            // and answering No aborts.
            if (chkcmdres.AnomalieBloquante)
            {
                System.Windows.MessageBox.Show(Application.Current.MainWindow, chkcmdres.TexteAnomalieBloquante, App.TRANSLATOR.GetTranslation("App.Message.ChargementCommande.AnomalieBloquante.Titre"), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (chkcmdres.AnomalieNonBloquante)
            {
                MessageBoxResult dr = System.Windows.MessageBox.Show(Application.Current.MainWindow, chkcmdres.TexteAnomalieNonBloquante, App.TRANSLATOR.GetTranslation("App.Message.ChargementCommande.AnomalieNonBloquante.Titre"), MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (dr == MessageBoxResult.No)
                    return;
            }

            // rechargement des données manquantes, images indisponibles ou prix à zéros
            ctxtChr.ReloadData(chkcmdres.ListeImagesManquantes);

            // The loaded order is stored on the application's main window, which need not be this
            // instance. If that window is not a WindowMain, the load ends here, after ReloadData
            // has already run, with the flag still false.
            if (!(App.Current.MainWindow is WindowMain))
                return;
            WindowMain mainwnd = App.Current.MainWindow as WindowMain;
            mainwnd.Context = ctxtChr;

            // Raised only once the main window's Context holds the restored order, so any handler
            // of RestoreEvent that reads Context sees it.
            this.RaiseEvent(new RoutedEventArgs(TelriTia.ProcessController.AbstractProcessController.RestoreEvent));

            m_bRecordsHandlerLoadOk = true;
        }

        // Méthode appelée lors du clique sur le bouton Mise à jour
        private void UpdateHandler(object sender, RoutedEventArgs e)
        {
            condVenteCancel();

            DebugInfo.LogDebugInfo("WindowMain : UpdateHandler ", true);

            if (this.Content is IMenuHandler)
            {
                IMenuHandler content = Content as IMenuHandler;
                if (content.HasSpecificMenuHandler())
                {
                    MenuHandler menu = content.GetSpecificMenuHandler();
                    if (menu.MiseAJour != null)
                    {
                        menu.MiseAJour(sender, e);
                        if (e.Handled)
                            return;
                    }
                }
            }
            
            // By default the application's update routine runs.
            App.Update();
            e.Handled = true;
        }

        // Méthode appelée lors du clique sur le bouton Video
        private void TutorialHandler(object sender, RoutedEventArgs e)
        {
            condVenteCancel();

            DebugInfo.LogDebugInfo("WindowMain : TutorialHandler ", true);
            if (this.Content is IMenuHandler)
            {
                IMenuHandler content = Content as IMenuHandler;
                if (content.HasSpecificMenuHandler())
                {
                    MenuHandler menu = content.GetSpecificMenuHandler();
                    if (menu.Video != null)
                    {
                        menu.Video(sender, e);
                        if (e.Handled)
                            return;
                    }
                }
            }
            // Starts the tutorial without waiting for it to exit, so the window stays responsive.
            ShowTutorial(true);
            e.Handled = true;
        }

        // Méthode appelée lors du clique sur le bouton Help
        private void HelpHandler(object sender, RoutedEventArgs e)
        {
            condVenteCancel();

            DebugInfo.LogDebugInfo("WindowMain : HelpHandler ", true);
            if (this.Content is IMenuHandler)
            {
                IMenuHandler content = Content as IMenuHandler;
                if (content.HasSpecificMenuHandler())
                {
                    MenuHandler menu = content.GetSpecificMenuHandler();
                    if (menu.Help != null)
                    {
                        menu.Help(sender, e);
                        if (e.Handled)
                            return;
                    }
                }
            }
            ShowHelp();
            e.Handled = true;
        }

        /// <summary>
        /// Unlike the other handlers, this one has no default action and never sets e.Handled
        /// itself. If the page does not handle the event, it keeps routing.
        /// </summary>
        private void SelectionLangueHandler(object sender, RoutedEventArgs e)
        {
            condVenteCancel();

            DebugInfo.LogDebugInfo("WindowMain : SelectionLangueHandler ", true);
            if (this.Content is IMenuHandler)
            {
                IMenuHandler content = Content as IMenuHandler;
                if (content.HasSpecificMenuHandler())
                {
                    MenuHandler menu = content.GetSpecificMenuHandler();
                    if (menu.SelectionLangue != null)
                    {
                        menu.SelectionLangue(sender, e);
                        if (e.Handled)
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// Shuts down when there is no environment, or when prints, albums and templates are all
        /// null or empty. For example, empty Tirages, two Albums and null Templates lets startup
        /// continue. There is no return after Shutdown, so parameters are still loaded and applied.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (App.ENVIRONNEMENT == null ||
                ((App.ENVIRONNEMENT.Tirages == null || App.ENVIRONNEMENT.Tirages.Count == 0) && (App.ENVIRONNEMENT.Albums == null || App.ENVIRONNEMENT.Albums.Count == 0) && (App.ENVIRONNEMENT.Templates == null || App.ENVIRONNEMENT.Templates.Count == 0)))
            {
                System.Windows.MessageBox.Show(this, App.TRANSLATOR.GetTranslation("App.Message.InfoErreurInitialisationAucuneDonnee"), App.TRANSLATOR.GetTranslation("App.Message.TitreErreurInitialisationAucuneDonnee"), MessageBoxButton.OK, MessageBoxImage.Error);
                App.Current.Shutdown(0);
            }

            // On récupère les paramètres depuis la config !!!!!!!!!!!!!!!!!
            ParamHelper.LoadParameters(App.MODE);
            ParamHelper.ApplyParameters();

            Translate();
        }

        /// <summary>
        /// The page's Closing handler runs first and may set e.Cancel itself. When the page has a
        /// Closing handler and ShowWarningOnClosing is false, no confirmation is asked.
        /// Confirmation is also skipped for an update shutdown, an error stop or a requested
        /// restart.
        /// </summary>
        private void WindowMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool demandeConfirmation = true;
            if (this.Content is IMenuHandler)
            {
                IMenuHandler content = Content as IMenuHandler;
                if (content.HasSpecificMenuHandler())
                {
                    MenuHandler menu = content.GetSpecificMenuHandler();
                    if (menu.Closing != null)
                    {
                        menu.Closing(sender, e);
                        if(!menu.ShowWarningOnClosing)
                            demandeConfirmation = false;
                    }

                }
            }


            // Answering No cancels the close and skips all cleanup.
            if (demandeConfirmation &&
                (!App.SHUTDOWN_UPDATE) && (!App.ARRET_SUITE_ERREUR) && (!App.RESTART_ASKED))
            {
                MessageBoxResult dr = System.Windows.MessageBox.Show(App.TRANSLATOR.GetTranslation("App.Message.InfoConfirmationFermeture"), App.TRANSLATOR.GetTranslation("App.Message.TitreConfirmationFermeture"), MessageBoxButton.YesNo);
                if (dr == MessageBoxResult.No)
                {
                    e.Cancel = true;
                    return;
                }
            }

            // Cleanup runs only when closing is neither cancelled nor caused by an error stop.
            if ((App.ARRET_SUITE_ERREUR == false) && (!e.Cancel))
            {
                // Suppression des fichiers temporaires créés pendant l'usage de l'application
                BackupHelper.DeleteAutoSave();
                // The temporary folder is the temp subfolder next to the path in the first
                // command-line argument.
                string dir = System.IO.Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]);
                string tmppath = System.IO.Path.Combine(dir, "temp");
                PBclientUtil.DeleteAllTempFile(tmppath);

               // Skipped when shutting down for an update.
               if (!App.SHUTDOWN_UPDATE)
                   App.BorneCheckForHPTupdate("stop");

            }
        }

        ///<summary> Fonction appellée lorsque la fenêtre est initialisée (avant rendu + onLoad) </summary>
        private void Window_Initialized(object sender, EventArgs e)
        {

                // The start page depends on the target: BORNE gets the kiosk home page, and every
                // other mode gets PageAccueil.
                if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
                {
                    this.Content = new PageAccueilBorne();
                }
                else
                {
                    this.Content = new PageAccueil();
                }
        }

        /// <summary>
        /// Ctrl+Shift+F5, with either side's keys, restarts the application. Using the preview
        /// event catches it before the focused control. Marking it handled stops it from going
        /// further.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F5)
            {
                if (e.KeyboardDevice.IsKeyDown(Key.RightShift) ||
                    e.KeyboardDevice.IsKeyDown(Key.LeftShift))
                {
                    if (e.KeyboardDevice.IsKeyDown(Key.RightCtrl) ||
                        e.KeyboardDevice.IsKeyDown(Key.LeftCtrl))
                    {
                        e.Handled = true;
                        App.Restart();
                    }
                }
            }
        }

        #endregion Interne

        #endregion events

        #region visu fullscreen conditions generales de vente

        // visu Fullscreen conditions generales de vente
        public System.Windows.Controls.Grid grdVisuFullscreenCondGen
        {
            // Looks for the host grid in three steps: by name in the page's name scope, then among
            // the direct children of the page's root Grid, then by creating it. A new grid spans
            // every row and column, so on a 3-column, 2-row page it gets ColumnSpan 3 and RowSpan
            // 2. A new grid is not registered in the name scope, so later calls find it through
            // the children scan. Content must be a Page whose Content is a Grid, otherwise an
            // exception is thrown.
            get
            {
                Page pageObj = (Content as Page);

                // méthode 0 : name
                Grid grdVisuFullscreenCondGen2 = pageObj.FindName("grdVisuFullscreenCondGen2") as Grid;
                if (grdVisuFullscreenCondGen2 != null) return grdVisuFullscreenCondGen2;
                // méthode 1 : creation dynamique
                Grid contentGrid = pageObj.Content as Grid;
                if (contentGrid == null)
                    throw new Exception("Page with invalid structure !");
                // recherche état intérieur grille page
                foreach (UIElement view_elem in contentGrid.Children)
                    if ((view_elem is FrameworkElement) &&
                        (String.Compare((view_elem as FrameworkElement).Name, "grdVisuFullscreenCondGen2") == 0))
                        return (view_elem as Grid);
                // sinon création dynamique
                grdVisuFullscreenCondGen2 = new Grid();
                grdVisuFullscreenCondGen2.Name = "grdVisuFullscreenCondGen2";
                contentGrid.Children.Add(grdVisuFullscreenCondGen2);
                Grid.SetColumnSpan(grdVisuFullscreenCondGen2, contentGrid.ColumnDefinitions.Count);
                Grid.SetRowSpan(grdVisuFullscreenCondGen2, contentGrid.RowDefinitions.Count);
                return grdVisuFullscreenCondGen2;
            }
        }

        /// <summary>
        /// Signature of the action deferred until the sales conditions are accepted;
        /// recordsHandlerLoad matches it.
        /// </summary>
        public delegate void condVenteAcceptCb(Object sender, System.EventArgs e);
        /// <summary>
        /// Once set, the flag stays true until condVenteReset is called, and condVenteShow returns
        /// false while it is true.
        /// </summary>
        private bool m_bCondVenteAccepted = false;
        private condVenteAcceptCb m_cbCondVente = null;
        private System.EventArgs m_cbCondVenteArgs = null;
        private UserControlVisuFullscreenCondVente m_ucVisuFullscreenCondVente = null;

        /// <summary>
        /// Clears the acceptance and any pending callback, but does not close an overlay that is
        /// currently shown.
        /// </summary>
        public void condVenteReset()
        {
            m_bCondVenteAccepted = false;
            m_cbCondVente = null;
            m_cbCondVenteArgs = null;
        }

        // returns 'true' if dialog is shown
        public bool condVenteShow(condVenteAcceptCb cb, System.EventArgs args)
        {
            // si l'utilisateur a déjà validé ne pas afficher la fenêtre
            if (m_bCondVenteAccepted || App.MODE == ParamHelper.ApplicationTarget.BORNE)
                return false;
            // si pas de conditions générales à afficher, ne pas afficher la fenêtre
            if (String.IsNullOrEmpty(App.ENVIRONNEMENT.ConditionsVente))
                return false;
            // A second call while the overlay is open replaces the stored callback and arguments.
            // It does not open a second overlay.
            m_cbCondVente = cb;
            m_cbCondVenteArgs = args;
            _condVenteOpen();
            return true;
        }

        /// <summary>
        /// The overlay's Width and Height are bound one way to the host grid's actual size, so it
        /// follows the grid when the window is resized.
        /// </summary>
        private void _condVenteOpen()
        {
            // fenêtre déjà prése
            if (m_ucVisuFullscreenCondVente != null)
                return;
            // affichage fenêtre cond vente
            {
                Grid dest = grdVisuFullscreenCondGen;
                m_ucVisuFullscreenCondVente = new UserControlVisuFullscreenCondVente();
                m_ucVisuFullscreenCondVente.Reject += this.ucCondVente_Reject;
                m_ucVisuFullscreenCondVente.Accept += this.ucCondVente_Accept;
                dest.Children.Add(m_ucVisuFullscreenCondVente);
                {
                    Binding bindActualWidth = new Binding("ActualWidth");
                    bindActualWidth.Source = dest;
                    bindActualWidth.Mode = System.Windows.Data.BindingMode.OneWay;
                    System.Windows.Data.BindingOperations.SetBinding(m_ucVisuFullscreenCondVente, FrameworkElement.WidthProperty, bindActualWidth);
                }
                {
                    Binding bindActualHeight = new Binding("ActualHeight");
                    bindActualHeight.Source = dest;
                    bindActualHeight.Mode = System.Windows.Data.BindingMode.OneWay;
                    System.Windows.Data.BindingOperations.SetBinding(m_ucVisuFullscreenCondVente, FrameworkElement.HeightProperty, bindActualHeight);
                }
            }
        }

        /// <summary>
        /// The host grid is looked up again from the current Content, so this must run while the
        /// page that received the overlay is still shown. This is why the menu handlers cancel
        /// before they replace the page.
        /// </summary>
        private void _condVenteClose()
        {
            if (m_ucVisuFullscreenCondVente == null)
                return;
            {
                Grid dest = grdVisuFullscreenCondGen;
                dest.Children.Remove(m_ucVisuFullscreenCondVente);
                m_ucVisuFullscreenCondVente = null;
            }
        }

        /// <summary>
        /// The state is cleared before the callback runs, so a callback that calls condVenteShow
        /// finds the conditions accepted. If no callback is pending, the acceptance is not
        /// recorded.
        /// </summary>
        private void ucCondVente_Accept(object sender, RoutedEventArgs e)
        {
            _condVenteClose();
            condVenteAcceptCb cb = m_cbCondVente;
            if (cb == null)
                return;
            m_bCondVenteAccepted = true;
            m_cbCondVente = null;
            System.EventArgs args = m_cbCondVenteArgs;
            m_cbCondVenteArgs = null;
            cb(sender, args);
        }

        /// <summary>
        /// Leaves m_bCondVenteAccepted unchanged, so an earlier acceptance stays in force.
        /// </summary>
        private void ucCondVente_Reject(object sender, RoutedEventArgs e)
        {
            _condVenteClose();
            m_cbCondVente = null;
            m_cbCondVenteArgs = null;
        }

        /// <summary>
        /// Passes null sender and arguments, which ucCondVente_Reject never reads.
        /// </summary>
        public void condVenteCancel()
        {
            ucCondVente_Reject(null, null);
        }


        #endregion visu fullscreen conditions generales de vente

    }
}
