/*
 * Drives a WPF home page. On load it resets the main window's controller and fills the shop and
 * version text. The first time through, it loads images on a worker thread while the page stays
 * disabled behind a progress overlay. It then hands the page to BackupHelper.HandleAutoLoad,
 * either after loading ends or at once if App.IMAGES_LOADED is already true. It builds an Updater
 * from the photographer's FTP settings, and its MenuHandler items open the language and update
 * pop-ups. Each pop-up disables the Accueil, InfoPhotographe and Connection panels until it
 * closes.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Reflection;

using Zenrotix.TelriTia.ServiceClient;
using Zenrotix.TelriTia.Tools;

namespace TelriTia
{
    [Serializable]
    public class ComparerSize : IComparer<Size>
    {
        public int Compare(Size x, Size y)
        {
            // Returns the sign of the first differing dimension, and 0 only when both Width and
            // Height are equal.
            if (x.Width != y.Width)
                return x.Width.CompareTo(y.Width);
            else if (x.Height != y.Height)
                return x.Height.CompareTo(y.Height);
            else
                return 0;
        }
    }

    /// <summary>
    /// Interaction logic for PageAccueil.xaml
    /// </summary> 
    public partial class PageAccueil : System.Windows.Controls.Page, IMenuHandler
    {
        /// <summary>
        /// Returned through IMenuHandler, so the menu's language and update entries reach this
        /// page's handlers; it is cleared on unload.
        /// </summary>
        private MenuHandler _menuHandler;
        /// <summary>
        /// Created in PageAccueil_Loaded, so it stays null until the page has loaded once.
        /// </summary>
        private Updater _updater;

        #region MagasinProperty
        /// <summary>
        /// Dependency property so the XAML can bind to the shop label that chargementData sets.
        /// </summary>
        public static DependencyProperty MagasinProperty =
            DependencyProperty.Register("Magasin", typeof(string), typeof(PageAccueil), new UIPropertyMetadata(null));
        public string Magasin
        {
            get
            {
                return ((string)GetValue(MagasinProperty));
            }
            private set
            {
                SetValue(MagasinProperty, value);
            }
        }
        #endregion

        #region VersionProperty
        /// <summary>
        /// Holds the translated "Version" label plus the assembly version; it is rebuilt by
        /// chargementData after a language change.
        /// </summary>
        public static DependencyProperty VersionProperty =
            DependencyProperty.Register("Version", typeof(string), typeof(PageAccueil), new UIPropertyMetadata(null));
        public string Version
        {
            get
            {
                return ((string)GetValue(VersionProperty));
            }
            private set
            {
                SetValue(VersionProperty, value);
            }
        }
        #endregion

        public PageAccueil()
        {
            InitializeComponent();

            _menuHandler = new MenuHandler();
            // Wires both menu items to this page; each handler marks the routed event handled
            // after opening its pop-up.
            _menuHandler.SelectionLangue = new MenuHandler.MenuItemHandler(SelectionLangueHandler);
            _menuHandler.MiseAJour = new MenuHandler.MenuItemHandler(MiseAJourHandler);

            try
            {
                // A full collection, then waiting for finalizers, then collecting again also
                // reclaims objects that were freed only once their finalizers ran.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                System.GC.Collect();

                // The logo load sits in the same try, so a failure here is logged under the same
                // "GC collect" message.
                App.ExeLogoLoad(imgLogo);
            }
            catch (Exception ex)
            {
                App.LOGGER.Error("GC collect", ex);
            }
        }

        internal static string GetVersion()
        {
            var sRet = "";
            try
            {
                Assembly asm = Assembly.GetExecutingAssembly();
                System.Version version = asm.GetName().Version;
                sRet = version.ToString(3);
            }
            catch (Exception)
            {
                sRet = "";
            }
            return sRet;
        }

        private void SelectionLangueHandler(object sender, RoutedEventArgs e)
        {
            ShowPopUpSelectionLangue();
            e.Handled = true;
        }

        private void MiseAJourHandler(object sender, RoutedEventArgs e)
        {
            ShowPopUpMiseAJour();
            e.Handled = true;
        }
        
        #region Chargement et cycle de vie
        /// <summary>
        /// Does nothing when App.ENVIRONNEMENT is null. It runs on every load and again after each
        /// language change to refresh translated text.
        /// </summary>
        private void chargementData()
        {
            if (App.ENVIRONNEMENT != null)
            {
                try
                {
                    Magasin = App.ENVIRONNEMENT.AdressePhotographe.Libelle;
                    Version = App.TRANSLATOR.GetTranslation("PageAccueil.Version") + " " + GetVersion();
                }
                catch (Exception ex)
                {
                    // Label errors are reported but do not stop the image-loading decision below.
                    App.SendExceptionToWebServiceLog(ex);
                }

                //Lancement du thread de chargement des images
                if (App.IMAGES_LOADED == false)
                {
                    // Disabling the page blocks input until InitImagesEnd or the failure path
                    // re-enables it.
                    this.IsEnabled = false;
                    pgbLoading.Visibility = Visibility.Visible;
                    // Sets App.CLOSING on application exit so code running in the background can
                    // see that shutdown has begun.
                    App.Current.Exit += new ExitEventHandler(Current_Exit);

                    // Images load on a separate thread. The page stays disabled with the progress
                    // overlay until InitImagesEnd runs on the UI thread or loading fails.
                    Thread worker = new Thread(new ParameterizedThreadStart(InitImages));
                    worker.Start();
                }
                // On est deja passe par la page accueil et on a ferme les images n'ouvre pas le pg.
                else 
                {
                    PageAccueil page = this;
                    // Images are already in memory, so the page goes straight to the auto-load
                    // step without the worker or the progress bar.
                    BackupHelper.HandleAutoLoad(page);
                }
            }
        }

        void Current_Exit(object sender, ExitEventArgs e)
        {
            App.CLOSING = true;
            return;
        }

        public delegate void BackgroundWorkerEndDelegate();
        private delegate void VoidDelegate();

        /// <summary>
        /// Runs on the UI thread through Dispatcher.Invoke. Setting IMAGES_LOADED here means later
        /// visits to this page skip reloading.
        /// </summary>
        void InitImagesEnd()
        {
            pgbLoading.Visibility = Visibility.Hidden;
            App.IMAGES_LOADED = true;
            this.IsEnabled = true;
            BackupHelper.HandleAutoLoad(this);
        }

        private void InitImages(object env)
        {
            try
            {
                // Temp folders are wiped only when no auto-save exists, which leaves in place
                // whatever an existing auto-save may rely on.
                if (BackupHelper.AutoSaveExists() == AutoSaveType.NONE)
                {
                    App.CleanTempFolders();
                }

                App app = (App)System.Windows.Application.Current;
                // Receives this page, which exposes Progression for status updates during the
                // load.
                app.LoadDataImages(this);

                // Invoke blocks the worker until InitImagesEnd has finished on the UI thread.
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new BackgroundWorkerEndDelegate(this.InitImagesEnd));
            }
            catch (Exception e)
            {
                App.SendExceptionToWebServiceLog(e);
                if (App.LOGGER.IsErrorEnabled)
                    App.LOGGER.Error(" InitImages : Exception ! ", e);
                // On failure the overlay is hidden and the page re-enabled, but IMAGES_LOADED
                // stays false and HandleAutoLoad is not called, so the next load tries again.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new VoidDelegate(() => { pgbLoading.Visibility = Visibility.Hidden; this.IsEnabled = true; }));
            }
        }

        private delegate void MontrerProgres(String texte);
        /// <summary>
        /// Runs on the UI thread only, because it writes to a control inside the progress overlay.
        /// </summary>
        private void Progres(string texte)
        {
            // nom de fichier - Nb fichiers
            pgbLoading.txtProgression.Text = texte;
        }


        /// <summary>
        /// Safe to call from the loading thread: it formats, for example, ("a.jpg", 3, 10) as
        /// "a.jpg - 3 / 10" and marshals it synchronously to Progres.
        /// </summary>
        public void Progression(string texte, int valeur, int maximum)
        {
            // envoi données pour afficher progess bar
            MontrerProgres prog = new MontrerProgres(this.Progres);
            this.Dispatcher.Invoke(DispatcherPriority.Normal, prog, texte + " - " + valeur.ToString() + " / " + maximum.ToString());
        }
        #endregion

        private void ShowPopUpSelectionLangue()
        {
            // Disables the three panels so the language pop-up behaves as modal.
            // choixLangue_EventLangueSelectionChanged re-enables them.
            Accueil.IsEnabled = false;
            InfoPhotographe.IsEnabled = false;
            Connection.IsEnabled = false;

            choixLangue.Visibility = System.Windows.Visibility.Visible;
        }

        private void ShowPopUpMiseAJour()
        {
            Accueil.IsEnabled = false;
            InfoPhotographe.IsEnabled = false;
            Connection.IsEnabled = false;
            // Relies on _updater having been built in PageAccueil_Loaded. The log is reset so each
            // opening shows only the new download's messages.
            _updater.NetUpdater.LogReset();

            ucUpdater.Visibility = System.Windows.Visibility.Visible;
            _updater.LancerTelechargementMiseAJour();
        }

        #region IMenuHandler Members

        bool IMenuHandler.HasSpecificMenuHandler()
        {
            // Becomes false after unload, once _menuHandler is set to null.
            return (_menuHandler != null);
        }

        MenuHandler IMenuHandler.GetSpecificMenuHandler()
        {
            return _menuHandler;
        }

        #endregion

        #region Gestion des evenements

        /// <summary>
        /// Fonction d'afichage de la page d'accueil
        /// </summary>
        private void PageAccueil_Loaded(object sender, RoutedEventArgs e)
        {
            WindowMain winMain = App.Current.MainWindow as WindowMain;
            // Casts the main window to WindowMain and calls ResetController before any data loads
            // on this page.
            winMain.ResetController();

            chargementData();

            // Mise à jour du sélecteur de langue
            if (App.LANGUE_COURANTE != null)
            {
                // Sélection de la langue connue
                Accueil.SelectionLangueImage = App.LANGUE_COURANTE.ImageLangue;
                // The selector stays clickable only when there is more than one language to choose
                // from.
                Accueil.SelectionLangueEnabled = (App.LANGUES.Count > 1);
                Accueil.SelectionLangueVisible = Visibility.Visible;

                // Ne pas afficher le pop-up de sélection de la langue
                choixLangue.Visibility = Visibility.Hidden;
            }
            else
            {
                // On cache le sélecteur de langue sur la page d'accueil
                Accueil.SelectionLangueEnabled = false;
                Accueil.SelectionLangueVisible = Visibility.Hidden;
                // With no current language, the pop-up opens straight away only if there is a real
                // choice. With one or no languages it stays hidden.
                if (App.LANGUES != null && App.LANGUES.Count > 1)
                {
                    choixLangue.Visibility = Visibility.Visible;
                }
                else
                {
                    choixLangue.Visibility = Visibility.Hidden;
                }
            }

            string proto, serveur, login, pwd;
            // The assignment happens inside the test. A non-empty update server selects the whole
            // dedicated update set (protocol, login, password); otherwise all four values come
            // from the general FTP settings.
            if (! string.IsNullOrEmpty(serveur = App.ENVIRONNEMENT.Photographe.ServeurFtpForUpdate))
            {
                proto = App.ENVIRONNEMENT.Photographe.ProtoFtpForUpdate;
                login = App.ENVIRONNEMENT.Photographe.LoginFtpForUpdate;
                pwd = App.ENVIRONNEMENT.Photographe.PasswordFtpForUpdate;
            }
            else
            {
                proto = App.ENVIRONNEMENT.Photographe.ProtoFtp;
                serveur = App.ENVIRONNEMENT.Photographe.ServeurFtpOrHttp;
                login = App.ENVIRONNEMENT.Photographe.LoginFtp;
                pwd = App.ENVIRONNEMENT.Photographe.PasswordFtp;
            }
            // A new Updater is built on every Loaded event, replacing any previous one.
            _updater = new Updater(proto, serveur, login, pwd, ucUpdater);

            // Registers this executable's assembly name, the remote update folder and a local
            // folder under the system temp path.
            _updater.NetUpdater.SoftAdd(
                Assembly.GetExecutingAssembly().GetName(),
                App.REPERTOIRE_UPDATE_FTP,
                Path.Combine(Path.GetTempPath(), App.REPERTOIRE_UPDATE));
        }

        private void choixLangue_EventLangueSelectionChanged(object sender, LangueSelectionEventArgs e)
        {
            // Ignores the selection unless its resources file exists on disk. Either way, the
            // pop-up is closed and the panels re-enabled at the end.
            if (e != null && e.SelectedLangue != null && File.Exists(e.SelectedLangue.ResourcesFile))
            {
                string resPath = e.SelectedLangue.PathResourcesFile;

                if (App.LANGUE_COURANTE == null || App.LANGUE_COURANTE != e.SelectedLangue)
                {
                    // The new translator is installed before the old one's resources are released,
                    // so App.TRANSLATOR always points to a usable translator.
                    TelriTiaTranslator traductionBis = new TelriTiaTranslator(resPath);
                    TelriTiaTranslator ancienneTraduction = App.TRANSLATOR;

                    App.TRANSLATOR = traductionBis;
                    App.LANGUE_COURANTE = e.SelectedLangue;
                    //CDG
                    App.CDG_FILE = System.IO.Path.Combine(App.LANGUE_COURANTE.PathResourcesFile, "license.chm");
                    // On affiche la langue selectionnéee
                    Accueil.SelectionLangueImage = e.SelectedLangue.ImageLangue;
                    Accueil.SelectionLangueEnabled = (App.LANGUES.Count > 1);
                    Accueil.SelectionLangueVisible = Visibility.Visible;

                    ancienneTraduction.TranslatorManager.ReleaseAllResources();

                    // On sauvegarde la langue dans le fichier de configuration
                    string configPathFilename = Path.Combine(System.Windows.Forms.Application.StartupPath, "TelriTia.exe.config");

                    // Stores the path relative to the startup folder, so "<startup>\Res\fr" is
                    // saved as "Res\fr" under RESOURCE_PATH in TelriTia.exe.config.
                    resPath = e.SelectedLangue.PathResourcesFile.Replace(System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar, "");
                    PBclientUtil.SetApplicationSettings(configPathFilename, "TelriTia", "RESOURCE_PATH", resPath);

                    // Update texts
                    chargementData();
                    if (_updater != null)
                    {
                        // Passes the new translator to the updater so that its messages also use
                        // the chosen language.
                        _updater.Translator = App.TRANSLATOR;
                    }
                    Connection.Retranslate();
                    InfoPhotographe.Retranslate();
                    Accueil.Retranslate();
                }
            }

            choixLangue.Visibility = Visibility.Hidden;

            Accueil.IsEnabled = true;
            InfoPhotographe.IsEnabled = true;
            Connection.IsEnabled = true;
        }

        private void ucUpdater_Close(object sender, RoutedEventArgs e)
        {
            // Hiding the updater pop-up restores the panels that ShowPopUpMiseAJour disabled.
            ucUpdater.Visibility = System.Windows.Visibility.Hidden;
            Accueil.IsEnabled = true;
            InfoPhotographe.IsEnabled = true;
            Connection.IsEnabled = true;
        }

        private void ucUpdater_RunInstall(object sender, RoutedEventArgs e)
        {
            // Starts installation through App.Update after the updater control raises RunInstall.
            App.Update();
        }
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            _menuHandler = null;
            try
            {
                // Removing the Exit handler detaches App.Current from this page once it is
                // unloaded; any error is only logged, so WPFclean still runs.
                App.Current.Exit -= new ExitEventHandler(Current_Exit);
            }
            catch (Exception ex)
            {
                App.LOGGER.Error("PageAccueil unload", ex);
            }
            Zenrotix.TelriTia.Tools.WpfUtil.WPFclean(this);
        }
        #endregion
    }
}
