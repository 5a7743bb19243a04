/*
 * Starts and hosts the WPF application. The static constructor shows a startup window, then
 * prepares cursors, settings, the local environment, image extensions and languages. The instance
 * constructor then connects to the web service, loads the catalogue into the shared ENVIRONNEMENT,
 * merges the style dictionaries and opens the main window. Most state lives in public static
 * fields that the rest of the program reads, so the static setup must finish before the instance
 * constructor runs. In kiosk mode the class also registers a TCP remoting listener, manages order
 * folders and triggers self-updates. Helpers for exe-folder resources, printers, price lists,
 * logos and CD burning share the same settings and connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Zenrotix.TelriTia.ServiceClient.Service;
using System.Windows.Media.Imaging;
using System.Security.Cryptography;
using Zenrotix.Tools;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Data;
using Zenrotix.InterComm;
using Constantes = Zenrotix.InterComm.Constantes;
using Zenrotix.TelriTia.Tools;
using System.ComponentModel;
using System.Threading;
using System.Windows.Input;
using TelriTia.Printer.TM200;
using TelriTia.AssistantCD;
using System.ServiceModel;
using System.Xml.Serialization;
using System.Net;
using System.Net.Security;
using System.Windows.Controls;
using System.Diagnostics;
using Microsoft.Win32;
using System.Management;
using System.IO.Packaging;
using Microsoft.Win32.SafeHandles;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using log4net.Config;

using System.Runtime.Remoting; 
using System.Runtime.Remoting.Channels; 
using System.Runtime.Remoting.Channels.Tcp; 
using System.Windows.Interop;

using System.IO.IsolatedStorage;

using System.IO.Compression;
using System.Security.Cryptography.X509Certificates;

using Zenrotix.Tools.CDburner;

using System.Windows.Media.Animation;
using log4net;
using System.Windows.Controls.Primitives;

using PortableDeviceApiLib;
using FacebookGraphAPI;

using System.Runtime.Remoting.Channels.Ipc;

namespace TelriTia
{
    /// <summary>
    /// Classe principale de l'application
    /// </summary>
    public partial class App : Application, IRemoteApp
    {
        public const string KEY_READ_CONFIG = "YOUR_CONFIG_KEY"; // clé de décryptage du fichier de config
        public const string TUTORIAL_FLASH = "tutoriel.exe";
        public const string REPERTOIRE_SAUVEGARDE_COMMANDE = "BackupTelriTia";
        /// <summary>
        /// Holds a bare file name until InitLanguages finds the current language folder. It then
        /// becomes the full path of the license.chm file inside that folder, so readers get a
        /// different value depending on whether a current language was matched.
        /// </summary>
        public static string CDG_FILE = "license.chm";
        /// <summary>
        /// TelriTia ou BORNE
        /// </summary>
        public static ParamHelper.ApplicationTarget MODE = ParamHelper.ApplicationTarget.UNDEF;
        /// <summary>
        /// Local ou Internet
        /// </summary>
        public static ParamHelper.KioskType KIOSK_TYPE = ParamHelper.KioskType.UNDEF;
        /// <summary>
        /// Ensemble des variables d'environnement de l'application (Photographe, adresse du magasin, adresse du domicile du client....)
        /// </summary>
        public static Environnment ENVIRONNEMENT = null;

        /// <summary>
        /// Extensions autorisées pour les images.
        /// </summary>
        private static ArrayList FILE_EXT = null;

        /// <summary>
        /// Extensions autorisées pour les images RAW.
        /// </summary>
        private static ArrayList FILERAW_EXT = null;

        /// <summary>
        /// Both cursors are assigned in the static constructor before any window can use them. Each
        /// one falls back to the standard Hand cursor when its embedded image cannot be loaded, so
        /// neither is left null once startup has passed that point.
        /// </summary>
        public static System.Windows.Input.Cursor OpenHandCursor;
        public static System.Windows.Input.Cursor ClosedHandCursor;

        public static string FILENAME_IMAGE_CALIBRATION = "calibration.jpg";

        /// <summary>
        /// Accès au WebService, null sinon
        /// </summary>
        public static NorroVelServiceClient SERVICE_CLIENT = null;
        /// <summary>
        /// Les informations qui concerne l'utilisateur demandeur du service
        /// </summary>
        public static Demandeur SERVICE_ID = null;

        /// <summary>
        /// Connexion effectuée ?
        /// </summary>
        public static bool CONNECTED = false;

        /// <summary>
        ///  Pour le Kiosk - Cette variable permettra d'éviter de lancer la fenêtre de débogage à chaque fois
        /// </summary>
        public static bool IMAGES_LOADED = false;

        /// <summary>
        /// Pour le Kiosk - Cette variable permettra de savoir si c'est la première commande Couleur
        /// </summary>
        public static bool PREMIERE_COMMANDE_COLOREE = false;

        public static bool CLOSING = false;

        /// <summary>
        /// Une exception de type OutOfMemory a été rencontrée
        /// </summary>
        public static bool EXCEPTION_OUTOFMEMORY = false;

        /// <summary>
        /// Arrêt de l'application suite à une erreur
        /// </summary>
        public static bool ARRET_SUITE_ERREUR = false;

        #region LOG4NET
        /// <summary>
        /// One logger is shared by every method here. Static field initialisers run before the body
        /// of the static constructor, so this logger already exists when the static constructor
        /// logs its first message.
        /// </summary>
        public static readonly log4net.ILog LOGGER = log4net.LogManager.GetLogger(typeof(System.Windows.Forms.Form));
        #endregion

        #region MULTI-LANGUES
        /// <summary>
        /// Liste des différentes langues de l'application
        /// </summary>
        public static List<Langue> LANGUES = null;
        /// <summary>
        /// Langue courante pour l'IHM
        /// </summary>
        public static Langue LANGUE_COURANTE = null;

        /// <summary>
        /// Set by InitLanguages to the first matching .resources file in the resource folder it
        /// chose. It stays null if InitLanguages throws before reaching that step.
        /// </summary>
        public static string FILENAME_RESSOURCE = null;
        #endregion MULTI-LANGUES

        #region Traducteurs
        /// <summary>
        /// Built by InitLanguages. The instance constructor treats a null value here as a fatal
        /// language problem and ends the run through its error handler.
        /// </summary>
        public static TelriTiaTranslator TRANSLATOR = null;
        #endregion

        #region checkVersion
        /// <summary>
        /// Folder names for the two update paths. Update() combines REPERTOIRE_UPDATE with the
        /// system temp folder. The kiosk TEMP and INSTALL folders are resolved the same way by
        /// GetSoftUpdateTempPath and GetSoftUpdateInstallPath. SHUTDOWN_UPDATE becomes true once an
        /// updater has been launched, and BorneCheckForHPTupdate refuses to start another one while
        /// it is set.
        /// </summary>
        public static string REPERTOIRE_UPDATE_FTP = "PBUpdate";
        public static string REPERTOIRE_UPDATE = "_Update_TelriTia_";
        public static string REPERTOIRE_BORNE_UPDATE_TEMP = @"_Update_PB_Kiosk_\" + "Temp";
        public static string REPERTOIRE_BORNE_UPDATE_INSTALL = @"_Update_PB_Kiosk_\" + "Install";
        public static bool SHUTDOWN_UPDATE = false;
        #endregion

        /// <summary>
        /// The service client is reused across ConnectToService calls. It is replaced only when it
        /// is in neither the Created nor the Opened state, and every call copies it into
        /// SERVICE_CLIENT.
        /// </summary>
        private Zenrotix.TelriTia.ServiceClient.Service.NorroVelServiceClient _Access = null;
        /// <summary>
        /// Rebuilt on every ConnectToService call from the login and password passed in, so after a
        /// series of calls it describes the last caller.
        /// </summary>
        private Zenrotix.TelriTia.ServiceClient.Service.Demandeur _Demandeur = null;
        /// <summary>
        /// Worker that runs Listen in kiosk mode. OwnExit stops the listener only if this worker
        /// still reports itself busy.
        /// </summary>
        private static BackgroundWorker _HTPLabHandle;

        /// <summary>
        /// The remoting channel registered by Listen. It is null whenever registration did not
        /// succeed, so StopHTPLabHandle only unregisters a channel that was really registered.
        /// </summary>
        public static TcpChannel channel;

        public static int NBTextureAlbum
        {
            get { return _NBTextureAlbum; }
            set { _NBTextureAlbum = value; }
        }
        private static int _NBTextureAlbum = 0;
        public static int NBFormatAlbum
        {
            get { return _NBFormatAlbum; }
            set { _NBFormatAlbum = value; }
        }
        private static int _NBFormatAlbum = 0;
        public static BackgroundWorker HTPLabHandle
        {
            get { return App._HTPLabHandle; }
            set { App._HTPLabHandle = value; }
        }

        #region Chargement initial de l'interface graphique
        // Attention, il s'agit bien d'un constructeur statique (cf. circuit d'init du programme).
        // Attention, bien que ce constructeur tourne en tâche de fond, l'interface graphique reste bloquée
        //   au démarrage du programme le temps que celui ci soit terminé (pas de multithreading).

        internal static WindowStartup StartWindow
        {
            get { return App._StartWindow; }
        }
        /// <summary>
        /// Created in the static constructor and closed, then set to null, just before the main
        /// window is shown. LoadData and logoServiceLoad dereference StartWindow without a check,
        /// so they need to run while it still exists.
        /// </summary>
        private static WindowStartup _StartWindow = null;

        /// <summary>
        /// remarque technique : Ceci est un constructeur statique, donc le premier à s'exécuter
        /// lors du démarrage de l'application.
        /// </summary>
        static App()
        {
            // effectuer toutes les initialisations qui sont nécessaires à un affichage prompt de StartWindow.

            if (LOGGER.IsInfoEnabled)
                LOGGER.Info("START");

            // The startup window is shown before any slow work so the user sees progress during a
            // startup that runs on the UI thread. Progress goes from 0 to 8 here and from 9 to 99
            // in the instance constructor and LoadData.
            _StartWindow = new WindowStartup();
            StartWindow.Show();
            StartWindow.Progression(0);

            StartWindow.Progression(1);

            #region Curseur du 'drag and scroll'
            // Loads the drag-and-scroll cursor from an embedded PNG, with its hotspot at pixel
            // (16,12). Any failure, such as a missing resource stream, is logged and the cursor
            // falls back to the standard hand.
            try
            {
                Stream Cur = Assembly.GetExecutingAssembly().GetManifestResourceStream("TelriTia.Images.open_hand.png");
                System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(Cur);
                OpenHandCursor = CursorHelper.CreateCursor(bmp, 16, 12);
                StartWindow.Progression(2);
            }
            catch (Exception ex)
            {
                LOGGER.Debug("App : Chargement Curseur openhand : EXCEPTION ! ", ex);
                OpenHandCursor = System.Windows.Input.Cursors.Hand;
            }

            try
            {
                Stream Cur = Assembly.GetExecutingAssembly().GetManifestResourceStream("TelriTia.Images.closed_hand.png");
                System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(Cur);
                // The closed-hand cursor uses a hotspot at pixel (13,13), so the grab point stays
                // near the centre of the image while dragging.
                ClosedHandCursor = CursorHelper.CreateCursor(bmp, 13, 13);
                StartWindow.Progression(3);
            }
            catch (Exception ex)
            {
                LOGGER.Debug("App : Chargement Curseur openhand : EXCEPTION ! ", ex);
                ClosedHandCursor = System.Windows.Input.Cursors.Hand;
            }
            #endregion

            #region Attributs des fichiers sont nettoyés dans le dossier de l'application
            // Resets every file under the startup folder, recursively, to normal attributes.
            // Read-only or hidden flags then cannot block later writes, deletions or updates in
            // that tree.
            try
            {
                string[] files = System.IO.Directory.GetFiles(System.Windows.Forms.Application.StartupPath,
                "*.*", System.IO.SearchOption.AllDirectories);

                foreach (string file in files)
                {
                    // Each file has its own try, so one locked or inaccessible file does not stop
                    // the others from being reset.
                    try
                    {
                        System.IO.File.SetAttributes(file, System.IO.FileAttributes.Normal);
                    }
                    catch
                    { }
                }
                StartWindow.Progression(4);
            }
            catch (Exception ex)
            {
                SendExceptionToWebServiceLog(ex);
                if (LOGGER.IsErrorEnabled)
                    LOGGER.Info("ERROR : App : static", ex);
            }
            #endregion

            // The order matters. InitParameters sets MODE before LoadEnv and InitLanguages run,
            // and InitLanguages uses MODE to decide whether a language folder must also contain
            // keyboard.csv.
            InitParameters();
            StartWindow.Progression(5);

            LoadEnv();
            StartWindow.Progression(6);

            // Une seule fois au démarrage de l'application, on calcule les extensions d'imager autorisées.
            AuthorizedExtension();
            StartWindow.Progression(7);

            #region Chargement des langages
            // A failure here is only logged. If it happens before the translator is built,
            // TRANSLATOR stays null and the instance constructor stops the program with its
            // generic error message.
            try
            {
                InitLanguages();
            }
            catch (Exception ex)
            {
                LOGGER.Debug("App.InitLanguages : EXCEPTION ! ", ex);
                OpenHandCursor = System.Windows.Input.Cursors.Hand;
            }
            #endregion

            // The remoting listener is started only for the kiosk target. Its worker finishes once
            // registration is done, while the registered channel stays active.
            if (MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                LancerHTPLabHandle();
            }
            StartWindow.Progression(8);
        }

        /// <summary>
        /// Caches the detail-view choice. It stays null until the property getter first reads it
        /// from the settings.
        /// </summary>
        protected bool? m_ImageList_ShowDetailView = null;

        /// <summary>
        ///  Lancement de l'application
        /// </summary>
        public App()
            : base()
        {
            // Check : only one instance is running !
            Process[] res = Process.GetProcessesByName("TelriTia");
            // Counts running processes that carry this executable's name. A count above one means
            // another copy is already running, so this one shuts down.
            if (res.Length > 1)
            {
                // Shutdown only schedules the end of the application and does not stop the
                // constructor, so the explicit return is needed to skip all remaining startup
                // work.
                Current.Shutdown();
                return;
            }
            // Process Init

            this.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);

            #region Borne
            // A pending kiosk update in "start" mode is applied before anything else. A true
            // result means a shutdown has already been queued, so the constructor stops here and
            // loads nothing.
            if (MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                if (BorneCheckForHPTupdate("start"))
                {
                    // Shutdown in progress
                    return;
                }

                // <Startup Devices Load> 
                try
                {
                    // Device loading failures are logged but do not stop startup.
                    App.Current.startupDevicesLoad();
                }
                catch (Exception ex)
                {
                    LOGGER.Info("ERROR : App : startupDevicesLoad :", ex);
                }
                // </Startup Devices Load> 
            }
            #endregion

            try
            {
                // Throwing here sends control to the catch at the end of the constructor. That
                // catch shows an untranslated message, because TRANSLATOR is null, and then shuts
                // down.
                if (TRANSLATOR == null) // Si le language command n''est pas valide
                    throw new ESys("Problem with language file !");

                #region Sepia
                InitSepiaColors();
                StartWindow.Progression(9);
                #endregion

                #region Vérification et corrections de l'environnement

                // Works on the environment that LoadEnv read from disk, before LoadData may
                // replace ENVIRONNEMENT with a freshly fetched one.
                CheckEnv();
                #endregion

                #region Connexion au WebService
                // Account setup runs when a new account is forced or when both login and password
                // are empty. For example, LOGIN "x" with an empty PASSWORD skips this block and
                // goes straight to the authenticated connection below.
                if (TelriTia.Properties.Settings.Default.CREATE_NEW_ACCOUNT ||
                    (((TelriTia.Properties.Settings.Default.LOGIN == null || TelriTia.Properties.Settings.Default.LOGIN == "")
                       && (TelriTia.Properties.Settings.Default.PASSWORD == null || TelriTia.Properties.Settings.Default.PASSWORD == ""))))
                {
                    // Pas encore connecté
                    bool bErreurConnexion = ConnectToService(false);
                    // On ouvre la fênetre de création de login apres avoir vérifier la connexion
                    if (bErreurConnexion)
                    {
                        // ConnectToService(false) returned true, meaning the channel opened. The
                        // next step reuses credentials from an earlier installation before asking
                        // the user to create an account.
                        bool login_exists = false;
                        // test si une installation antérieure contient les logins et mots de passe valides
                        login_exists = SearchForExistingAccount();

                        // A throwaway window becomes MainWindow so that the Windows Forms wizard
                        // has a WPF owner. It is closed again after ShutdownMode is switched to
                        // explicit.
                        if (!login_exists)
                        {
                            // Destroy das windows app apres la création de login
                            App.Current.MainWindow = new Window();

                            // Pour Créer un login
                            FrmAssistantNewConsumerWizard wizard = new FrmAssistantNewConsumerWizard(SERVICE_CLIENT, TRANSLATOR, "ACCOUNT_ASSISTANT_CD", "");
                            // Blocks until the wizard closes. Only an OK result counts as an
                            // account having been created.
                            System.Windows.Forms.DialogResult rep = System.Windows.Forms.WPFInteropExtensions.ShowDialog(wizard, Current.MainWindow);
                            login_exists = rep == System.Windows.Forms.DialogResult.OK;
                        }

                        // Sortie du programme apres la Création du login
                        if (TelriTia.Properties.Settings.Default.CREATE_NEW_ACCOUNT)
                        {
                            // Reached only when the setting still reads true.
                            // SearchForExistingAccount rewrites it to False in the config file and
                            // reloads the settings, so a copied account lets startup continue.
                            // Otherwise the run ends here.
                            Current.Shutdown();
                            return;
                        }
                    }
                    else // Erreur Connexion 
                    {
                        // The channel could not be opened, so there is no way to create or check
                        // an account and the application ends.
                        Current.Shutdown();
                        return;
                    }
                }

                // Meme valeur CONNECTED est privé de lecture seule pour les autres 
                // classes et nous ne pouvons pas changer sa valeur car le Init()
                // de la classe parente appelé plus haut lance des dialogues dans 
                // les classes filles
                // Nous somme censé être connecté pour le restant,
                // cet autre appel est pour récupère l'accès au service _Access.
                CONNECTED = ConnectToService(true);
                #endregion
                StartWindow.Progression(12);
                // LoadData(false) fetches the whole catalogue but then loads the cached images
                // without comparing MD5 sums with the server. Without a connection, only the
                // cached images are loaded.
                if (CONNECTED)
                {
                    // Chargement atemporel...
                    LoadData(false);
                }
                else
                {
                    // Chargement atemporel...
                    AlbumHelper.ChargerImages();
                    AlbumHelper.ChargerImagesDeco();
                }
                StartWindow.Progression(99);

                // Switching to explicit shutdown first keeps the application alive while the
                // placeholder window and the startup window are closed. Otherwise closing them
                // could end the run before the main window exists.
                Current.ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown;
                if (Current.MainWindow != null)
                {
                    Current.MainWindow.Close();
                    Current.MainWindow = null;
                }

                // Dictionaries are merged in this order. When two of them define the same key, WPF
                // uses the one added later, so Param.xaml overrides the style and template files.
                ResourceDictionary Common = new ResourceDictionary();
                Common.Source = new Uri("/TelriTia;component/Styles/Common.xaml", UriKind.RelativeOrAbsolute);
                Current.Resources.MergedDictionaries.Add(Common);

                ResourceDictionary Brushes = new ResourceDictionary();
                Brushes.Source = new Uri("/TelriTia;component/Styles/Brushes.xaml", UriKind.RelativeOrAbsolute);
                Current.Resources.MergedDictionaries.Add(Brushes);

                ResourceDictionary Template = new ResourceDictionary();
                Template.Source = new Uri("/TelriTia;component/Templates/DataTemplates.xaml", UriKind.RelativeOrAbsolute);
                Current.Resources.MergedDictionaries.Add(Template);

                ResourceDictionary Templates = new ResourceDictionary();
                Templates.Source = new Uri("/TelriTia;component/Templates/ControlTemplates.xaml", UriKind.RelativeOrAbsolute);
                Current.Resources.MergedDictionaries.Add(Templates);

                ResourceDictionary TemplatesProductBar = new ResourceDictionary();
                TemplatesProductBar.Source = new Uri("/TelriTia;component/Templates/ProductBarTemplates.xaml", UriKind.RelativeOrAbsolute);
                Current.Resources.MergedDictionaries.Add(TemplatesProductBar);

                ResourceDictionary Param = new ResourceDictionary();
                Param.Source = new Uri("/TelriTia;component/Parameters/Param.xaml", UriKind.RelativeOrAbsolute);
                Current.Resources.MergedDictionaries.Add(Param);

                // The startup window is closed and the field cleared, so StartWindow returns null
                // from this point on.
                if (StartWindow != null)
                {
                    StartWindow.Close();
                    _StartWindow = null;
                }

                Current.MainWindow = new WindowMain();
                Current.MainWindow.Show();
                // From now on, closing the main window ends the application.
                Current.ShutdownMode = System.Windows.ShutdownMode.OnMainWindowClose;

                // MODE is recomputed from the same setting InitParameters used. kioskInit runs
                // only after the main window is shown, and any exception it throws reaches the
                // catch below, which shuts the application down.
                if (TelriTia.Properties.Settings.Default.MODE_BORNE)
                {
                    MODE = ParamHelper.ApplicationTarget.BORNE;
                    kioskInit();
                }
                else
                {
                    MODE = ParamHelper.ApplicationTarget.STANDARD;
                }
            }
            catch (Exception ex)
            {
                // Any startup failure is logged, then explained in a message box. The message is
                // translated when possible and falls back to fixed English text, with the
                // exception message appended as the reason. The box is owned by the main window
                // when one exists, and the application then shuts down.
                SendExceptionToWebServiceLog(ex);
                if (LOGGER.IsErrorEnabled)
                    LOGGER.Info("ERROR : App ", ex);

                string Title = "";
                string Message = "";
                if (TRANSLATOR != null)
                {
                    Message = TRANSLATOR.GetTranslation("App.Message.InfoErreurNonGeree");
                    Title = TRANSLATOR.GetTranslation("App.Message.TitreErreurNonGeree");
                }

                if (string.IsNullOrEmpty(Message))
                {
                    Message = "An error occured !\r\nPlease contact your photograph if this problem persists.\r\nThe program will now close.";
                }
                if (string.IsNullOrEmpty(Title))
                {
                    Title = "Error";
                }
                Message = Message + "\n\nReason: " + ex.Message;

                if (Current != null && Current.MainWindow != null)
                    MessageBox.Show(Current.MainWindow, Message, Title, MessageBoxButton.OK, MessageBoxImage.Error);
                else
                    MessageBox.Show(Message, Title, MessageBoxButton.OK, MessageBoxImage.Error);
                if (Current != null)
                    Current.Shutdown();
            }
        }

        /// <summary>
        /// Called at StartUp to create dirs and clean old content in Kiosk mode
        /// </summary>
        private void kioskInit()
        {
            // The consumer's mode character decides the kiosk type. 'O' gives OFFLINE and 'L'
            // gives LOCAL, and both need local order folders. 'I' gives INTERNET. Any other value
            // throws.
            if ((ENVIRONNEMENT.Consommateur.BorneModeCommunication == 'L') || (ENVIRONNEMENT.Consommateur.BorneModeCommunication == 'O'))
            {
                KIOSK_TYPE = ENVIRONNEMENT.Consommateur.BorneModeCommunication == 'O' ?
                    ParamHelper.KioskType.OFFLINE : ParamHelper.KioskType.LOCAL;
                // Check / Create Dir
                List<string> lst = new List<string>();
                string orderPath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Orders");
                lst.Add(orderPath);
                // In offline mode the Ready subfolder is not created; the Orders and Archive
                // folders are created in both cases.
                if (ENVIRONNEMENT.Consommateur.BorneModeCommunication != 'O')    // never needed in Offline Mode
                    lst.Add(System.IO.Path.Combine(orderPath, "Ready"));
                lst.Add(System.IO.Path.Combine(orderPath, "Archive"));
                foreach (string str in lst)
                {
                    if (!Directory.Exists(str))
                    {
                        Directory.CreateDirectory(str);
                    }
                }

                // Archive Purge 14 days old
                try
                {
                    // A subfolder is purged when its last write time is more than 14 days old. A
                    // folder last written 15 days ago is deleted, while one written exactly 14
                    // days ago is kept. A folder that cannot be deleted is skipped silently.
                    string archivePath = System.IO.Path.Combine(orderPath, "Archive");
                    string[] subdirs = Directory.GetDirectories(archivePath);
                    foreach (string subdir in subdirs)
                    {
                        DirectoryInfo purgeDir = new DirectoryInfo(subdir);
                        TimeSpan span = DateTime.Now - purgeDir.LastWriteTime;
                        if (span.TotalDays > 14)
                        {
                            try
                            {
                                Directory.Delete(subdir, true);
                            }
                            catch { }
                        }
                    }
                }
                catch { }

                // Direct Purge 14 days old
                try
                {
                    // The Direct folder is never created here. If it is missing, GetDirectories
                    // throws and the outer empty catch skips this purge without affecting startup.
                    string archivePath = System.IO.Path.Combine(orderPath, "Direct");
                    string[] subdirs = Directory.GetDirectories(archivePath);
                    foreach (string subdir in subdirs)
                    {
                        DirectoryInfo purgeDir = new DirectoryInfo(subdir);
                        TimeSpan span = DateTime.Now - purgeDir.LastWriteTime;
                        if (span.TotalDays > 14)
                        {
                            try
                            {
                                Directory.Delete(subdir, true);
                            }
                            catch { }
                        }
                    }
                }
                catch { }

                // Last NumCmd
                PageRecapCommandeAlbum.InitNextNumCmd();
            }
            else if (ENVIRONNEMENT.Consommateur.BorneModeCommunication == 'I')
            {
                KIOSK_TYPE = ParamHelper.KioskType.INTERNET;
                // nothing for me
            }
            else
            {
                // An unset character ('\0') gets a message without the value. The exception
                // reaches the instance constructor's handler, which shows the error and shuts
                // down.
                if (ENVIRONNEMENT.Consommateur.BorneModeCommunication == Char.MinValue)
                    throw new Exception("Invalid kiosk type");
                else
                    throw new Exception("Invalid kiosk type (" + ENVIRONNEMENT.Consommateur.BorneModeCommunication + ")");
            }
        }
        #endregion chargement initial de l'interface graphique

        #region Nouvelle fonction qui gère l'initialisation des langues
        /// <summary>
        /// Fonction d'initialisation des ressources de langue
        /// </summary>
        static bool InitLanguages()
        {
            // PathResourceFile ends up as the folder of the wanted language, or an English
            // fallback. IsChangeLanguage records that the configured path was unusable, so no
            // language will be marked as current at the end.
            string PathResourceFile = "";
            bool IsChangeLanguage = false;
            if (!string.IsNullOrEmpty(TelriTia.Properties.Settings.Default.RESOURCE_PATH))
            {
                PathResourceFile = Path.GetFullPath(TelriTia.Properties.Settings.Default.RESOURCE_PATH);
                if (!File.Exists(PathResourceFile) && !Directory.Exists(PathResourceFile))
                {
                    // A configured path starting with a slash resolves to the drive root. When
                    // that does not exist, the leading character is dropped and the path is
                    // resolved again relative to the current folder.
                    if (PathResourceFile.StartsWith("\\") || PathResourceFile.StartsWith("/"))
                        PathResourceFile = Path.GetFullPath(TelriTia.Properties.Settings.Default.RESOURCE_PATH.Substring(1));
                }
                // A path ending in "french" with no such folder is lowercased and redirected to
                // "Français". For example, "C:\App\Languages\French" becomes
                // "c:\app\languages\Français".
                if ((PathResourceFile.ToLower().EndsWith(@"\french") || PathResourceFile.ToLower().EndsWith(@"/french")))
                {
                    if (!Directory.Exists(PathResourceFile))
                        PathResourceFile = PathResourceFile.ToLower().Replace("french", @"Français");
                }
                string frenchpath = Path.Combine(Path.Combine(System.Windows.Forms.Application.StartupPath, @"Languages"), @"Français");
                string frenchpath2 = Path.Combine(Path.Combine(System.Windows.Forms.Application.StartupPath, @"Languages"), @"French");
                // A "français" path is redirected to the startup Languages\French folder when that
                // folder exists. French is preferred over Français whenever both are present.
                if (PathResourceFile.ToLower().EndsWith(@"\français") || PathResourceFile.ToLower().EndsWith(@"/Français"))
                {
                    if (Directory.Exists(@frenchpath2))
                        PathResourceFile = frenchpath2;
                }
                // When both French folders exist, the Français one is deleted. Failures are
                // ignored so that startup continues.
                if (Directory.Exists(@frenchpath) && Directory.Exists(@frenchpath2))
                {
                    try
                    {
                        Directory.Delete(@frenchpath, true);
                    }
                    catch { }
                }
                // The setting may name the resource file itself; in that case its folder is used
                // instead.
                if (File.Exists(PathResourceFile))
                {
                    PathResourceFile = Path.GetDirectoryName(PathResourceFile);
                }
            }
            // If no valid folder remains, Languages\English under the startup folder is used when
            // it exists. IsChangeLanguage is set so the current language is cleared once the
            // translator has been built.
            if (!Directory.Exists(PathResourceFile))
            {
                string HomeDir = Path.Combine(System.Windows.Forms.Application.StartupPath, "Languages");
                string defaultFR = Path.Combine(HomeDir, @"English");
                if(Directory.Exists(defaultFR))
                    PathResourceFile = defaultFR;

                IsChangeLanguage = true;
            }

            LANGUES = new List<Langue>();
            LANGUE_COURANTE = null;

            string langDir = Path.Combine(System.Windows.Forms.Application.StartupPath, "Languages");
            // Every subfolder of Languages is a candidate language. It must contain the resource
            // file and Flag.gif. Outside STANDARD mode it must also contain keyboard.csv, so kiosk
            // installs list only languages that have an on-screen keyboard layout.
            if (Directory.Exists(langDir))
            {
                string[] alldirs = Directory.GetDirectories(langDir);
                Langue find_fr = null;
                bool isFrench = false;

                foreach (string alldir in alldirs)
                {
                    string lang_resource = Path.Combine(alldir, "TelriTia.resources");
                    string lang_flag = Path.Combine(alldir, "Flag.gif");
                    string lang_keyboard = Path.Combine(alldir, "keyboard.csv");
                    if (File.Exists(lang_resource) && File.Exists(lang_flag))
                    {
                        if ((MODE == ParamHelper.ApplicationTarget.STANDARD) || File.Exists(lang_keyboard))
                        {
                            Langue l = new Langue(Path.GetFileName(alldir), AlbumHelper.GetBitmapFrame(lang_flag), lang_resource);
                            if (l.LibelleLangue.ToLower() == "french")
                                isFrench = true;
                            if (l.LibelleLangue.ToLower() == "français")
                                find_fr = l;
                            // The current language is matched by comparing full folder paths
                            // case-insensitively. The same match also points CDG_FILE at that
                            // folder's license file.
                            if (alldir.ToLower() == PathResourceFile.ToLower())
                            {
                                LANGUE_COURANTE = l;
                                CDG_FILE = Path.Combine(alldir, "license.chm");
                            }
                            LANGUES.Add(l);
                        }
                    }
                }
                // on n'affiche pas la version "Français" si "French" est disponible
                if (isFrench && find_fr != null && LANGUE_COURANTE != find_fr)
                    LANGUES.Remove(find_fr);
            }
            string ResourceFilePath = "";
            // With no current language, the search starts in the startup folder. It then moves to
            // the raw RESOURCE_PATH setting when that folder holds exactly one matching resource
            // file. If the chosen folder still has none, it moves to Languages\English, or else to
            // the first language folder found.
            if (LANGUE_COURANTE != null)
                ResourceFilePath = LANGUE_COURANTE.PathResourcesFile;
            else
            {
                //Chercher si le fichier existe dans un autre dossier et cela en dernier recours n'importe quelle langue
                ResourceFilePath = System.Windows.Forms.Application.StartupPath;
                string[] resTofind;
                if (Directory.Exists(PathResourceFile))
                {
                    resTofind = Directory.GetFiles(TelriTia.Properties.Settings.Default.RESOURCE_PATH, "TelriTia*.resources");
                    if (resTofind.Length == 1)
                        ResourceFilePath = TelriTia.Properties.Settings.Default.RESOURCE_PATH;
                }
                resTofind = Directory.GetFiles(ResourceFilePath, "TelriTia*.resources");
                if (resTofind.Length < 1)
                {
                    string Languages = Path.Combine(ResourceFilePath, "Languages");
                    if (Directory.Exists(Languages))
                    {
                        string defaultFR = Path.Combine(Languages, @"English");
                        if (Directory.Exists(defaultFR))
                            ResourceFilePath = defaultFR;
                        else
                        {
                            string[] allLanguages = Directory.GetDirectories(Languages);
                            if (allLanguages.Length > 0)
                                ResourceFilePath = Path.Combine(Languages, allLanguages[0]);
                        }
                    }
                }
            }

            // The translator is built before the presence of a resource file is checked. A missing
            // file therefore still leaves TRANSLATOR set, but the method throws.
            TRANSLATOR = new TelriTiaTranslator(ResourceFilePath);

            // The first matching file becomes FILENAME_RESSOURCE. With none, ESys is thrown, which
            // the static constructor logs.
            string[] find_res = Directory.GetFiles(ResourceFilePath, "TelriTia*.resources");
            if (find_res.Length <= 0)
                throw new ESys("Languages files not found !");
            else
                FILENAME_RESSOURCE = find_res[0];
            //Si c'est une nouvelle langue on réinitialise les valeurs à zero
            if (IsChangeLanguage)
                LANGUE_COURANTE = null;
            return true;
        }
        #endregion

        /// <summary>
        /// Looks through Program Files for folders matching three name patterns, then searches them
        /// recursively for a specific config file name. The first file whose LOGIN and PASSWORD
        /// both pass the check below is copied into the local config. Each ConnectToService call
        /// made here overwrites SERVICE_CLIENT and SERVICE_ID.
        /// </summary>
        private bool SearchForExistingAccount()
        {
            string ProgramFiles = Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
            List<string> found = new List<string>();
            string[] d = Directory.GetDirectories(ProgramFiles, "Zenrotix");
            found.AddRange(d);
            string[] d2 = Directory.GetDirectories(ProgramFiles, "High*");
            found.AddRange(d2);
            string[] d3 = Directory.GetDirectories(ProgramFiles, "ALVIRIO*");
            found.AddRange(d3);
            List<string> search = new List<string>();
            foreach (string i in found)
            {
                string[] f = Directory.GetFiles(i, "ALVIRIO.exe.config", SearchOption.AllDirectories);
                search.AddRange(f);
            }
            for (int i = 0; i < search.Count; i++)
            {
                string login = "";
                string password = "";
                login = PBclientUtil.GetApplicationSettings(search[i], "LOGIN");
                password = PBclientUtil.GetApplicationSettings(search[i], "PASSWORD");
                if (login != null && login.Length > 0 && password != null && password.Length > 0)
                {
                    // Check if login is ok					
                    bool connect_ok = false;
                    // First tries an authenticated login with the found credentials. If that
                    // fails, the result of an unchecked channel open decides, negated.
                    if (ConnectToService(true, login, password))
                    {
                        connect_ok = true;
                    }
                    else
                    {
                        bool error = ConnectToService(false, login, password);
                        connect_ok = !error;
                    }
                    if (connect_ok)
                    {
                        // The credentials are written into the local config file and
                        // CREATE_NEW_ACCOUNT is set to False. Reload is needed so that
                        // Settings.Default, which the later ConnectToService(true) call reads,
                        // sees the new values.
                        string LocalConfiFile = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "TelriTia.exe.config");
                        PBclientUtil.SetApplicationSettings(LocalConfiFile, "TelriTia", "LOGIN", login);
                        PBclientUtil.SetApplicationSettings(LocalConfiFile, "TelriTia", "PASSWORD", password);
                        PBclientUtil.SetApplicationSettings(LocalConfiFile, "TelriTia", "CREATE_NEW_ACCOUNT", "False");
                        TelriTia.Properties.Settings.Default.Reload();
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Initalise les couleurs sepias à partir des fichiers de config
        /// </summary>
        private void InitSepiaColors()
        {
            // The sepia colours come from the language file as three decimal byte strings. For
            // example, "112" gives byte 112. A value above 255 or a non-numeric one makes
            // Convert.ToByte throw, and the catch restores both default sepia colours.
            try
            {
                //Le fichier de langue détermine les valeurs RGB du sepia
                string r = TRANSLATOR.GetTranslation("Effets.SepiaR");
                string g = TRANSLATOR.GetTranslation("Effets.SepiaG");
                string b = TRANSLATOR.GetTranslation("Effets.SepiaB");
                // Only the red entry is checked for presence. A missing green or blue entry ends
                // up in the catch and resets both colours to their defaults.
                if (r != null && r != "")
                {
                    byte bytR = Convert.ToByte(r);
                    byte bytG = Convert.ToByte(g);
                    byte bytB = Convert.ToByte(b);
                    ToolEffects.EffetSepiaDarkColor = System.Windows.Media.Color.FromRgb(bytR, bytG, bytB);
                }
                r = App.TRANSLATOR.GetTranslation("Effets.SepiaLightR");
                g = App.TRANSLATOR.GetTranslation("Effets.SepiaLightG");
                b = App.TRANSLATOR.GetTranslation("Effets.SepiaLightB");
                if (r != null && r != "")
                {
                    byte bytR = Convert.ToByte(r);
                    byte bytG = Convert.ToByte(g);
                    byte bytB = Convert.ToByte(b);
                    ToolEffects.EffetSepiaLightColor = System.Windows.Media.Color.FromRgb(bytR, bytG, bytB);
                }
            }
            catch
            {
                ToolEffects.RestaureCouleursSepiaParDefaut();
            }
        }

        #region Attributs statiques de l'application

        /// <summary>
        ///  Initialisation des parametres de l'apllication (Fichier de config)
        /// </summary>
        private static void InitParameters()
        {
            // MODE is assigned before LoadParameters. A failure in loading the parameters
            // therefore still leaves the target mode set, and the error is only written to the
            // console.
            try
            {
                if (TelriTia.Properties.Settings.Default.MODE_BORNE)
                {
                    MODE = ParamHelper.ApplicationTarget.BORNE;
                }
                else
                {
                    MODE = ParamHelper.ApplicationTarget.STANDARD;
                }
                ParamHelper.LoadParameters(MODE);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Chargement de l'environnement
        /// </summary>
        private static void LoadEnv()
        {
            // A photographer resolution of zero or less is replaced with 200 dpi, the same rule
            // LoadData applies to data fetched from the service.
            ENVIRONNEMENT = Environnment.Load();

            if (ENVIRONNEMENT != null && ENVIRONNEMENT.Photographe != null)
            {
                if (ENVIRONNEMENT.Photographe.ResolutionDpi <= 0)
                    ENVIRONNEMENT.Photographe.ResolutionDpi = 200;
            }
        }

        /// <summary>
        /// Verification de l'environnement
        /// </summary>
        private static void CheckEnv()
        {
            ENVIRONNEMENT.Check();
        }

        /// <summary>
        /// Sauvegarde de l'environnement
        /// </summary>
        private static void SaveEnv()
        {
            ENVIRONNEMENT.Save();
        }

        /// <summary>
        /// Fonction qui retourne la liste des extensions autorisées sous forme d'un tableau.
        /// Cela dit que l'utilisateur qui modifie le fichier config se doit d'avoir les bons formats...
        /// </summary>
        static void AuthorizedExtension()
        {
            // On initialise cette liste une bonne fois pour toute..
            FILE_EXT = new ArrayList();
            // The extension lists are rebuilt from scratch, with upper-case names that start with
            // a dot. The ten built-in formats go first, then the RAW list from the settings, then
            // the extra image list.
            FILERAW_EXT = new ArrayList();

            // Ensemble des formats reconnus qui permettent l'utilisation du selecteur de photo
            FILE_EXT.Add(".JPG");
            FILE_EXT.Add(".JPE");
            FILE_EXT.Add(".JPEG");
            FILE_EXT.Add(".JFIF");
            FILE_EXT.Add(".BMP");
            FILE_EXT.Add(".DIB");
            FILE_EXT.Add(".TIF");
            FILE_EXT.Add(".TIFF");
            FILE_EXT.Add(".GIF");
            FILE_EXT.Add(".PNG");
            // Entries may be separated by spaces, commas or semicolons. For example, "cr2,
            // nef;jpg" gives ".CR2" and ".NEF", which are added to both lists. ".JPG" already
            // exists in FILE_EXT, so it is only added to FILERAW_EXT.
            string[] rawList = TelriTia.Properties.Settings.Default.IMAGE_RAW_EXTENSION_LIST.Split(new char[] { ' ', ',', ';' });
            foreach (string strs in rawList)
            {
                string str = strs.Trim().ToUpper();
                if (!string.IsNullOrEmpty(str))
                {
                    if (str[0] != '.')
                    {
                        str = '.' + str;
                    }
                    if (FILE_EXT.Contains(str))
                    {
                        if (!FILERAW_EXT.Contains(str))
                            FILERAW_EXT.Add(str);
                    }
                    else
                    {
                        FILE_EXT.Add(str);
                        FILERAW_EXT.Add(str);
                    }
                }
            }

            // Extra non-RAW extensions from the settings are normalised the same way and added to
            // FILE_EXT only when they are not already there.
            string[] extensions = TelriTia.Properties.Settings.Default.IMAGE_EXTENSION_LIST.Split(new char[] { ' ', ',', ';' });
            foreach (string strs in extensions)
            {
                string str = strs.Trim().ToUpper();
                if (!string.IsNullOrEmpty(str))
                {
                    if (str[0] != '.')
                    {
                        str = '.' + str;
                    }
                    if (!FILE_EXT.Contains(str))
                        FILE_EXT.Add(str);
                }
            }
        }

        /// <summary>
        /// Méthode qui teste si l'extension du fichier passé en paramètre est reconnu par l'application.
        /// </summary>
        /// <param name="file">mettre un point devant l'extension image</param>
        /// <returns>vrai ou faux</returns>
        public static bool IsAuthorizedExtension(string file)
        {
            // Path.GetExtension keeps the dot, and the result is uppercased to match the stored
            // form. For example, "photo.jpeg" gives ".JPEG", which is accepted. A name with no
            // extension gives "", which is never in the list.
            return FILE_EXT.Contains(Path.GetExtension(file).ToUpper());
        }

        /// <summary>
        /// Méthode qui teste si l'extension du fichier passé en paramètre est reconnu par l'application comme un RAW image fichier.
        /// </summary>
        /// <param name="file">mettre un point devant l'extension image</param>
        /// <returns>vrai ou faux</returns>
        public static bool IsRawExtension(string file)
        {
            return FILERAW_EXT.Contains(Path.GetExtension(file).ToUpper());
        }

        /// <summary>
        /// Liste des extensions RAW image accepter
        /// </summary>
        /// <returns></returns>
        public static ArrayList RawExtensionList()
        {
            // Returns the live list rather than a copy, so any change made by a caller also
            // changes the result of IsRawExtension.
            return FILERAW_EXT;
        }

        /// <summary>
        /// Liste des extensions image accepter
        /// </summary>
        /// <returns></returns>
        public static ArrayList AuthorizedExtensionList()
        {
            return FILE_EXT;
        }

        /// <summary>
        /// Gère tous les messages d'alerte de changement de page sur l'interface utilisateur
        /// </summary>
        /// <param name="commandeEnvoyee">Variable qui dit si la commande est envoyée ou pas</param>
        /// <param name="fermeture">Fermeture de l'application ?</param>
        /// <param name="rea">Routed event Args</param>
        /// <param name="cea">cancel event args</param>
        public static void HandleMessageChangementPage(MenuHandler menuHandler, bool commandeEnvoyee, bool fermeture, RoutedEventArgs rea, System.ComponentModel.CancelEventArgs cea)
        {
            // The user is only asked when no error shutdown is in progress and the order has not
            // been sent. The question depends on whether the application is closing or going back
            // to the home page.
            if (!ARRET_SUITE_ERREUR && !commandeEnvoyee)
            {
                string Message = "";
                string Title = "";
                if (fermeture)
                {
                    Message = TRANSLATOR.GetTranslation("App.Message.InfoConfirmationFermeturePerteCommande");
                    Title = TRANSLATOR.GetTranslation("App.Message.TitreConfirmationFermeturePerteCommande");
                }
                else
                {
                    Message = TRANSLATOR.GetTranslation("App.Message.InfoConfirmationRetourPageAccueil");
                    Title = TRANSLATOR.GetTranslation("App.Message.TitreConfirmationRetourPageAccueil");
                }
                MessageBoxResult selectedResult = MessageBox.Show(Current.MainWindow, Message, Title, MessageBoxButton.YesNo);
                // Answering No cancels the window close, or marks the routed event handled so
                // navigation stays on the current page. Answering Yes clears data held by the page
                // being left.
                if (selectedResult == MessageBoxResult.No)
                {
                    if (fermeture)
                        cea.Cancel = true; // On annule l'evenement de fermeture
                    else
                        rea.Handled = true; // On reste sur cette page là...
                }
                else
                {
                    // Si on a quitté du recapitulatif, on vide les combobox box de sélection des adresses
                    if (Current.MainWindow.Content is PageRecapCommandeAlbum)
                    {
                        PageRecapCommandeAlbum prc = Current.MainWindow.Content as PageRecapCommandeAlbum;
                        prc.comboDataAdresseLivraison.Items.Clear();
                    }
                    if (Current.MainWindow.Content is PageCadrageTirage)
                    {
                        PageCadrageTirage pct = Current.MainWindow.Content as PageCadrageTirage;
                        try
                        {
                            // The bindings are removed before the two lists are emptied. Any
                            // failure is logged and does not stop the navigation.
                            BindingOperations.ClearBinding(pct.ucTirageFormat, UserControlTirageFormat.ListeTiragesProperty);
                            BindingOperations.ClearBinding(pct.ucTirageFormat, UserControlTirageFormat.ListeTiragesCommandesProperty);
                            pct.ucTirageFormat.ListeTirages.Clear();
                            pct.ucTirageFormat.ListeTiragesCommandes.Clear();
                        }
                        catch (Exception ex)
                        {
                            SendExceptionToWebServiceLog(ex);
                        }
                    }
                }
                // After the user has answered a closing prompt, the closing warning is turned off
                // so it is not shown a second time.
                if (fermeture)
                    menuHandler.ShowWarningOnClosing = false;
            }
            else
            {
                // During an error shutdown the closing warning is suppressed. When the order was
                // already sent and the app is closing, the warning flag is set to true.
                if (ARRET_SUITE_ERREUR)
                    menuHandler.ShowWarningOnClosing = false;
                else
                {
                    if (fermeture)
                        menuHandler.ShowWarningOnClosing = true;
                }
            }
        }

        /// <summary>
        /// Gère l'envoi d'exception au Web Service
        /// </summary>
        /// <param name="exception"></param>
        public static bool SendExceptionToWebServiceLog(Exception exception)
        {
            // Only sets the out-of-memory flag and writes the exception to the local log; nothing
            // is sent to the service here. The returned flag keeps its initial false value.
            bool log_sent = false;
            if (exception != null && (exception as System.OutOfMemoryException) != null)
                EXCEPTION_OUTOFMEMORY = true;

            LOGGER.Error("Exception", exception);
            return log_sent;
        }
        /// <summary>
        /// Sends the exception and every inner exception to the service, numbering them by depth.
        /// It does this only while connected with an opened client, and it always logs locally
        /// afterwards.
        /// </summary>
        public static void SendExceptionToWebServiceNew(string errId, Exception exception)
        {
            if (exception != null && (exception as System.OutOfMemoryException) != null)
                EXCEPTION_OUTOFMEMORY = true;
            if (CONNECTED && App.SERVICE_CLIENT != null && App.SERVICE_CLIENT.State == CommunicationState.Opened)
            {
                try
                {
                    string modulename = Assembly.GetExecutingAssembly().FullName;
                    string version = PageAccueil.GetVersion();
                    int level = 0;
                    Exception ex = exception;
                    // For an exception with one inner exception, two entries are sent: the outer
                    // one at level 0 and the inner one at level 1, both prefixed with errId. The
                    // first failed send ends the loop.
                    while (ex != null)
                    {
                        try
                        {
                            SERVICE_CLIENT.AddErrorLogInfo(SERVICE_ID, modulename, version, errId + ": " + ex.Message, ex.StackTrace, level);
                        }
                        catch { break; }

                        ex = ex.InnerException;
                        ++level;
                    }
                }
                catch { }
            }

            LOGGER.Error(errId + " (WebService logged)", exception);
        }
        #endregion

        #region Webservices
        /// <summary>
        /// Gets the total byte that the structure actually uses
        /// </summary>
        /// <param name="o">The structure</param>
        /// <returns>Total bytes that the structure uses</returns>
        public static long FindSize(object o)
        {
            // Measures the length of the BinaryFormatter serialisation of o. Any object that
            // cannot be serialised makes Serialize throw, and the method then returns 0.
            long size = 0;
            try
            {
                MemoryStream stream = new MemoryStream();
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, o);
                size = stream.Length;
                return size;
            }
            catch (System.Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
                return 0;
            }
        }


        /// <summary>
        /// Uses the login and password from the application settings. The callers in this class
        /// rely on SearchForExistingAccount having reloaded those settings first.
        /// </summary>
        public bool ConnectToService(bool verifierLogin)
        {
            return ConnectToService(verifierLogin, TelriTia.Properties.Settings.Default.LOGIN, TelriTia.Properties.Settings.Default.PASSWORD);
        }

        /// <summary>
        /// Met à jour une variable globale pour pointer sur l'adresse du WebService.
        /// Ceci est fait lors de l'application du fichier de configuration
        /// </summary>
        /// <param name="verifierLogin"></param>
        public bool ConnectToService(bool verifierLogin, string login, string password)
        {
            // The returned flag is true on success. With verifierLogin it holds the service's
            // Login result; without it, it tells whether the channel is open. Any exception makes
            // it false.
            bool erreurConnexion = false;
            try
            {
                // Both settings apply to the whole process. The certificate callback accepts only
                // certificates with no SSL policy errors, and the 100-Continue handshake is turned
                // off for every HTTP request.
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(
                    delegate (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
                    {
                        return sslPolicyErrors == SslPolicyErrors.None;
                    });
                System.Net.ServicePointManager.Expect100Continue = false;

                // A WCF client can only be opened from the Created state. A client found Faulted
                // or Closed is therefore replaced with a new one before Open is called.
                if (_Access == null) _Access = new NorroVelServiceClient();
                if (_Access.State != CommunicationState.Opened)
                {
                    if (_Access.State != CommunicationState.Created)
                    {
                        _Access = new NorroVelServiceClient();
                    }
                    _Access.Open();
                }

                // SendTimeout defaults to 1 minute, which can be too short
                BasicHttpBinding bindingaccess = (BasicHttpBinding)_Access.Endpoint.Binding;
                // The binding is assumed to be a BasicHttpBinding; any other type makes the cast
                // throw and the method return false. A timeout under five minutes, such as a
                // one-minute value, is raised to exactly five minutes.
                if (bindingaccess.SendTimeout.TotalMinutes < 5)
                {
                    bindingaccess.SendTimeout = new TimeSpan(0, 5, 0);
                }
                // remplissage du Demandeur
                _Demandeur = new Demandeur();
                _Demandeur.Version = PageAccueil.GetVersion();
                _Demandeur.Login = login; // Consommateur prend le login du photographe
                // The requester carries the password transformed together with the login, while
                // the raw login and password are passed to Login.
                _Demandeur.Password = Util.CrypterMotDePasseAppelService(_Demandeur.Login, password);
                _Demandeur.TypeDemandeur = Demandeur.Profil.METIER;

                if (verifierLogin)
                    erreurConnexion = _Access.Login(_Demandeur, login, password);
                else
                    erreurConnexion = _Access.State == CommunicationState.Opened;

                // The client and requester are published whatever the login result, so a failed
                // check still replaces SERVICE_CLIENT and SERVICE_ID.
                SERVICE_CLIENT = _Access;
                SERVICE_ID = _Demandeur;
            }
            catch (Exception ex)
            {
                erreurConnexion = false;
                if (LOGGER.IsErrorEnabled)
                    LOGGER.Info("ERROR : App : ConnectToService", ex);
            }

            return erreurConnexion;
        }

        /// <summary>
        /// Load all Data with the way of WebServices
        /// </summary>
        private void LoadData()
        {
            // The parameterless form also compares cached images with the server's MD5 sums and
            // downloads the ones that differ.
            LoadData(true);
        }
        private void LoadData(bool chargerImagesWebService)
        {
            try
            {
                // Does nothing unless a login succeeded and the client is open. In that case the
                // disk-loaded environment is kept as it is.
                if (CONNECTED && _Access.State == CommunicationState.Opened)
                {
                    // A new environment replaces the one LoadEnv read from disk. Every field is
                    // then filled from the service in the order below, and the progress bar
                    // advances after each step.
                    ENVIRONNEMENT = new Environnment();
                    ENVIRONNEMENT.Consommateur = _Access.GetConsumerByLogin(_Demandeur, _Demandeur.Login);
                    StartWindow.Progression(14);

                    // logo
                    try
                    {
                        // The logo and the price list each have their own try, so a failure in
                        // either one is logged without stopping the catalogue load.
                        Consommateur cl = ENVIRONNEMENT.Consommateur;
                        logoServiceLoad(cl);
                    }
                    catch (Exception ex)
                    {
                        LOGGER.Error("App: logoServiceLoad", ex);
                    }
                    StartWindow.Progression(15);

                    // Price List
                    try
                    {
                        Consommateur cl = ENVIRONNEMENT.Consommateur;
                        priceListServiceLoad(cl);
                    }
                    catch (Exception ex)
                    {
                        LOGGER.Error("App: priceListServiceLoad", ex);
                    }

                    // Récupération des adresses du consommateur
                    Adresse adresseCourante = _Access.GetAddress(_Demandeur, ENVIRONNEMENT.Consommateur.AdresseCouranteId);
                    ENVIRONNEMENT.AdresseDomicile = adresseCourante;

                    StartWindow.Progression(16);

                    Adresse adressefacturation;
                    // A billing address id of zero or less means there is none, so the billing
                    // address is set to null rather than fetched.
                    if (ENVIRONNEMENT.Consommateur.AdresseFacturationId > 0)
                    {
                        adressefacturation = _Access.GetAddress(_Demandeur, ENVIRONNEMENT.Consommateur.AdresseFacturationId);
                        ENVIRONNEMENT.AdresseFacturation = adressefacturation;
                    }
                    else
                        ENVIRONNEMENT.AdresseFacturation = null;

                    StartWindow.Progression(17);

                    ENVIRONNEMENT.AdressesLivraison = new List<Adresse>(_Access.GetConsumerShippingAddresses(_Demandeur, ENVIRONNEMENT.Consommateur.Id));

                    StartWindow.Progression(19);

                    // Récupération des messages 
                    List<MessagePhotographe> liste_msgs = new List<MessagePhotographe>(_Access.GetConsumerMessages(_Demandeur, ENVIRONNEMENT.Consommateur.Id));
                    ENVIRONNEMENT.Messages = liste_msgs;

                    StartWindow.Progression(21);

                    // Récupération des données du photographe
                    Photographe photographe = _Access.GetPhotographerById(_Demandeur, ENVIRONNEMENT.Consommateur.PhotographeId);
                    if (photographe != null)
                    {
                        if (photographe.ResolutionDpi <= 0)
                            photographe.ResolutionDpi = 200;
                    }
                    StartWindow.Progression(23);

                    ENVIRONNEMENT.Photographe = photographe;

                    // Récupération des données sur le magasin (coordonnées)
                    Adresse adressphotographe;
                    // Without a photographer or store address id, an empty address is stored, so
                    // readers of AdressePhotographe do not get null.
                    if (photographe != null && photographe.AdresseMagasinId > 0)
                    {
                        adressphotographe = _Access.GetAddress(_Demandeur, photographe.AdresseMagasinId);
                        ENVIRONNEMENT.AdressePhotographe = adressphotographe;
                    }
                    else // pas possible normalement...
                    {
                        ENVIRONNEMENT.AdressePhotographe = new Adresse();
                    }
                    StartWindow.Progression(25);

                    List<AlbumPhotographe> liste_albums = new List<AlbumPhotographe>(_Access.GetConsumerAlbums(_Demandeur, ENVIRONNEMENT.Consommateur.Id));
                    ENVIRONNEMENT.Albums = liste_albums;
                    StartWindow.Progression(27);

                    // Tarif des albums, on ne prend que les tarifs du type associé au consommateur
                    List<PrixAlbum> prixAlbumsCons = new List<PrixAlbum>(_Access.GetPhotographerAlbumsTarifs(_Demandeur, ENVIRONNEMENT.Consommateur.PhotographeId));
                    StartWindow.Progression(29);
                    
                    // Album prices are grouped by album id. A consumer whose tariff type is AUTRE
                    // keeps every price; otherwise only prices of the consumer's tariff type are
                    // kept. For example, two matching prices for album 7 give prixAlbums[7] with
                    // two entries.
                    SortedList<int, List<PrixAlbum>> prixAlbums = new SortedList<int, List<PrixAlbum>>();
                    foreach (PrixAlbum pa in prixAlbumsCons)
                    {
                        if (ENVIRONNEMENT.Consommateur.TypeTarif == Tarif.TypeTarif.AUTRE ||
                            pa.TypeDeTarif == ENVIRONNEMENT.Consommateur.TypeTarif )
                        {
                            if (!prixAlbums.ContainsKey(pa.AlbumId))
                            {
                                List<PrixAlbum> tofill = new List<PrixAlbum>();
                                tofill.Add(pa);
                                prixAlbums.Add(pa.AlbumId, tofill);
                            }
                            else
                                prixAlbums[pa.AlbumId].Add(pa);
                        }
                    }
                    StartWindow.Progression(31);
                    
                    ENVIRONNEMENT.PrixAlbums = prixAlbums;

                    ENVIRONNEMENT.GroupeTirages_Formats = new List<GroupeProduitPhotographe>(_Access.GetPhotographerProductGroups(_Demandeur, ENVIRONNEMENT.Consommateur.PhotographeId, GroupeProduitPhotographe.TypeGroupe.Tirages_Formats));
                    StartWindow.Progression(33);

                    ENVIRONNEMENT.GroupeTirages_TypePapier = new List<GroupeProduitPhotographe>(_Access.GetPhotographerProductGroups(_Demandeur, ENVIRONNEMENT.Consommateur.PhotographeId, GroupeProduitPhotographe.TypeGroupe.Tirages_Papiers));
                    StartWindow.Progression(35);

                    ENVIRONNEMENT.GroupeTemplates_Formats = new List<GroupeProduitPhotographe>(_Access.GetPhotographerProductGroups(_Demandeur, ENVIRONNEMENT.Consommateur.PhotographeId, GroupeProduitPhotographe.TypeGroupe.Template_Formats));
                    StartWindow.Progression(37);

                    ENVIRONNEMENT.GroupeTemplates_TypePapier = new List<GroupeProduitPhotographe>(_Access.GetPhotographerProductGroups(_Demandeur, ENVIRONNEMENT.Consommateur.PhotographeId, GroupeProduitPhotographe.TypeGroupe.Template_Papiers));
                    StartWindow.Progression(39);

                    // Liste des tirages
                    List<Tirage> tirages = new List<Tirage>(_Access.GetConsumerPrints(_Demandeur, ENVIRONNEMENT.Consommateur.Id));
                    ENVIRONNEMENT.Tirages = tirages;
                    StartWindow.Progression(41);

                    // Chargement des tirages, ne prend que les tarifs du type associé au consommateur
                    List<int> tirIds = new List<int>();
                    foreach (Tirage tir in tirages)
                    {
                        tirIds.Add(tir.Id);
                    }
                    StartWindow.Progression(42);

                    List<Tarif> prixTirages = new List<Tarif>(_Access.GetPrintsTarifs(_Demandeur, tirIds.ToArray()));
                    StartWindow.Progression(44);
                    
                    // Every print id gets an entry, possibly an empty list, holding the tariffs
                    // whose TirageId matches. A duplicate id from the service would make Add
                    // throw, and the outer catch would then abandon the rest of the load.
                    SortedList<int, List<Tarif>> TarifsTirages = new SortedList<int, List<Tarif>>();
                    foreach (int tirId in tirIds)
                    {
                        TarifsTirages.Add(tirId,
                            prixTirages.FindAll(
                            delegate (Tarif tarif) {
                                return tarif.TirageId == tirId;
                            }
                        ));
                    }
                    ENVIRONNEMENT.TarifsTirages = TarifsTirages;
                    StartWindow.Progression(45);

                    List<ImageTirage> imgTirages = new List<ImageTirage>(_Access.GetImageTirages(_Demandeur, false));
                    ENVIRONNEMENT.ImageTirages = imgTirages;
                    StartWindow.Progression(47);

                    List<Tirage> templates = new List<Tirage>(_Access.GetConsumerTemplates(_Demandeur, ENVIRONNEMENT.Consommateur.Id));
                    ENVIRONNEMENT.Templates = templates;
                    StartWindow.Progression(49);

                    // The template catalogue, its tariffs and its images are fetched only when the
                    // consumer has at least one template. Otherwise those environment fields keep
                    // their defaults.
                    if (templates != null && templates.Count > 0)
                    {
                        List<TemplateZenrotix> templatesZenrotix = new List<TemplateZenrotix>(_Access.GetTemplatesZenrotix(_Demandeur, false));
                        StartWindow.Progression(51);
                                
                        ENVIRONNEMENT.TemplatesZenrotix = PbUtil.FilterAvailableTemplatesZenrotixs(templatesZenrotix);
                        StartWindow.Progression(52);

                        List<int> tmplIds = new List<int>();
                        foreach (Tirage tir in templates)
                        {
                            tmplIds.Add(tir.Id);
                        }
                        StartWindow.Progression(53);

                        List<Tarif> prixTemplates = new List<Tarif>(_Access.GetPrintsTarifs(_Demandeur, tmplIds.ToArray()));
                        StartWindow.Progression(55);
                        
                        SortedList<int, List<Tarif>> TarifsTemplates = new SortedList<int, List<Tarif>>();
                        foreach (int tmplId in tmplIds)
                        {
                            TarifsTemplates.Add(tmplId,
                                prixTemplates.FindAll(
                                delegate (Tarif tarif) {
                                    return tarif.TirageId == tmplId;
                                }
                            ));
                        }
                        ENVIRONNEMENT.TarifsTemplates = TarifsTemplates;
                        StartWindow.Progression(56);

                        List<ImageTirage> imgTemplates = new List<ImageTirage>(_Access.GetImageTiragesTemplates(_Demandeur, false));
                        ENVIRONNEMENT.ImageTemplates = imgTemplates;
                    }
                    StartWindow.Progression(58);

                    // Calendar templates are requested only when at least one template is a
                    // monthly calendar page. A non-empty server list is then replaced by the
                    // result of GetAvailableTemplatesCalendrier.
                    if (ENVIRONNEMENT.Templates != null && ENVIRONNEMENT.Templates.Count > 0)
                    {
                        // need to know if server has templates of type calendar...
                        bool haveTemplatesCalendrier = false;
                        foreach (Tirage tirage in ENVIRONNEMENT.Templates)
                        {
                            if (tirage.TemplateCalendrierMois)
                            {
                                haveTemplatesCalendrier = true;
                                break;
                            }
                        }
                        StartWindow.Progression(59);

                        if (haveTemplatesCalendrier)
                        {
                            List<TemplateCalendrier> templatesCalendriers = new List<TemplateCalendrier>(_Access.GetTemplatesCalendrier(_Demandeur));
                            ENVIRONNEMENT.TemplatesCalendrier = templatesCalendriers;
                            StartWindow.Progression(61);

                            if (templatesCalendriers != null && templatesCalendriers.Count > 0)
                                ENVIRONNEMENT.TemplatesCalendrier = PbUtil.GetAvailableTemplatesCalendrier();
                        }
                    }
                    StartWindow.Progression(62);

                    List<Channel> channels = new List<Channel>(_Access.GetChannels(_Demandeur, ENVIRONNEMENT.Consommateur.PhotographeId));
                    ENVIRONNEMENT.Channels = channels;
                    StartWindow.Progression(64);

                    // Chargement des sous produits dépendant des albums
                    List<int> reliureIds = new List<int>();
                    List<int> couvertureIds = new List<int>();
                    List<int> couleurMatiereIds = new List<int>();

                    // Binding, cover and material-colour ids are collected without duplicates. The
                    // back material colour is added only when its id is positive.
                    foreach (AlbumPhotographe al in ENVIRONNEMENT.Albums)
                    {
                        if (!reliureIds.Contains(al.ReliureId)) reliureIds.Add(al.ReliureId);
                        if (!couvertureIds.Contains(al.CouvertureId)) couvertureIds.Add(al.CouvertureId);
                        if (!couleurMatiereIds.Contains(al.CouleurMatiereId)) couleurMatiereIds.Add(al.CouleurMatiereId);
                        if ((al.CouleurMatiereIdBack > 0) && (!couleurMatiereIds.Contains(al.CouleurMatiereIdBack)))
                            couleurMatiereIds.Add(al.CouleurMatiereIdBack);
                    }

                    List<Reliure> reliures = new List<Reliure>(_Access.GetReliuresParListe(_Demandeur, reliureIds.ToArray(), false));
                    ENVIRONNEMENT.Reliures = reliures;
                    StartWindow.Progression(66);
                
                    List<Couverture> couvertures = new List<Couverture>(_Access.GetCouverturesParListe(_Demandeur, couvertureIds.ToArray(), false));
                    ENVIRONNEMENT.Couvertures = couvertures;
                    StartWindow.Progression(68);

                    List<CouleurMatiere> couleurMatieres = new List<CouleurMatiere>(_Access.GetCouleurMatieresParListe(_Demandeur, couleurMatiereIds.ToArray(), false));
                    ENVIRONNEMENT.CouleursMatieres = couleurMatieres;
                    StartWindow.Progression(70);

                    // Chargement des fonds des albums
                    SortedList<int, List<Size>> ListeFamillesFonds = new SortedList<int, List<Size>>();
                    // Each distinct page size across all albums is kept in listessize. Each
                    // background family also gets its own distinct sizes, so one request is made
                    // per family and size pair.
                    List<Size> listessize = new List<Size>();
                    foreach (AlbumPhotographe al in ENVIRONNEMENT.Albums)
                    {
                        Size s = new Size(al.LargeurPage, al.HauteurPage);
                        if (!listessize.Contains(s))
                            listessize.Add(s);
                        if (!ListeFamillesFonds.ContainsKey(al.FamilleFondId))
                        {
                            List<Size> ls = new List<Size>();
                            ls.Add(s);
                            ListeFamillesFonds.Add(al.FamilleFondId, ls);
                        }
                        else
                        {
                            if (!ListeFamillesFonds[al.FamilleFondId].Contains(s))
                                ListeFamillesFonds[al.FamilleFondId].Add(s);
                        }
                    }
                    StartWindow.Progression(71);

                    // Backgrounds returned for a size are split in two. Non-default ones go to
                    // Fonds and default ones go to FondsUniques, both keyed by size. When two
                    // families share a size, their results are merged into the same list without
                    // adding an entry already present.
                    SortedList<Size, List<FondAlbum>> fonds = new SortedList<Size, List<FondAlbum>>(Environnment.ComparerSizeInstance);
                    SortedList<Size, List<FondAlbum>> fonds_uniques = new SortedList<Size, List<FondAlbum>>(Environnment.ComparerSizeInstance);
                    foreach (int famille in ListeFamillesFonds.Keys)
                    {
                        foreach (Size sizef in ListeFamillesFonds[famille])
                        {
                            List<FondAlbum> lf = new List<FondAlbum>(_Access.GetFondsAlbumParFamille(_Demandeur, famille, (int)sizef.Width, (int)sizef.Height, false));
                            // les non par défaut
                            if (!fonds.ContainsKey(sizef))
                            {
                                fonds.Add(sizef, lf.FindAll(
                                    delegate (FondAlbum f) {
                                        return f.FondParDefaut == false;
                                    }
                                ));
                            }
                            else
                            {
                                List<FondAlbum> fta = lf.FindAll(
                                    delegate (FondAlbum f) {
                                        return f.FondParDefaut == false;
                                    });
                                foreach (FondAlbum ffa in fta)
                                {
                                    if (!fonds[sizef].Contains(ffa))
                                        fonds[sizef].Add(ffa);
                                }
                            }

                            if (!fonds_uniques.ContainsKey(sizef))
                            {
                                fonds_uniques.Add(sizef, lf.FindAll(
                                    delegate (FondAlbum f) {
                                        return f.FondParDefaut == true;
                                    }
                                ));
                            }
                            else
                            {
                                List<FondAlbum> fta = lf.FindAll(
                                    delegate (FondAlbum f) {
                                        return f.FondParDefaut == true;
                                    });
                                foreach (FondAlbum ffa in fta)
                                {
                                    if (!fonds_uniques[sizef].Contains(ffa))
                                        fonds_uniques[sizef].Add(ffa);
                                }
                            }
                        }
                    }
                    StartWindow.Progression(73);

                    ENVIRONNEMENT.Fonds = fonds;
                    ENVIRONNEMENT.FondsUniques = fonds_uniques;

                    // Gammes 
                    SortedList<Size, List<GammeFond>> gammesfonds = new SortedList<Size, List<GammeFond>>(Environnment.ComparerSizeInstance);
                    // Ranges and page models are requested once per distinct page size. Because
                    // listessize has no duplicates, the Add calls cannot hit an existing key.
                    foreach (Size s in listessize)
                    {
                        List<GammeFond> lf = new List<GammeFond>(_Access.GetGammeFondsParFormat(_Demandeur, (int)s.Width, (int)s.Height, false));
                        gammesfonds.Add(s, lf);
                    }
                    ENVIRONNEMENT.GammesFond = gammesfonds;
                    StartWindow.Progression(75);

                    // Page Modeles
                    SortedList<Size, List<ModelePage>> pagemodeles = new SortedList<Size, List<ModelePage>>(Environnment.ComparerSizeInstance);
                    foreach (Size s in listessize)
                    {
                        List<ModelePage> lf = new List<ModelePage>(_Access.GetModelesPage(_Demandeur, (int)s.Width, (int)s.Height));
                        pagemodeles.Add(s, lf);
                    }
                    ENVIRONNEMENT.ModelesPage = pagemodeles;
                    StartWindow.Progression(77);

                    try
                    {
                        // Asks for the consumer's orders with 50 as the count argument. A failure
                        // leaves an empty list, so readers never get a stale or null history.
                        List<HistoConsoCommande> commandes = new List<HistoConsoCommande>(_Access.GetConsumerLastOrders(_Demandeur, ENVIRONNEMENT.Consommateur.Id, 50));
                        ENVIRONNEMENT.DernieresCommandes = commandes;
                        StartWindow.Progression(79);
                    }
                    catch (Exception ex)
                    {
                        List<HistoConsoCommande> commandes = new List<HistoConsoCommande>();
                        ENVIRONNEMENT.DernieresCommandes = commandes;
                        SendExceptionToWebServiceLog(ex);
                    }
                    // CGV
                    ENVIRONNEMENT.Cgs = _Access.GetConditionsGeneralesById(_Demandeur, ENVIRONNEMENT.Consommateur.PhotographeId);

                    // Conditions de ventes
                    ENVIRONNEMENT.ConditionsVente = _Access.GetConditionsVenteById(_Demandeur, ENVIRONNEMENT.Consommateur.PhotographeId);

                    StartWindow.Progression(81);

                    // Gathers every thumbnail id used by bindings, covers, colours, backgrounds,
                    // ranges, print and template images and calendars, without duplicates. The
                    // local cache is loaded, then refreshed against the server's MD5 sums.
                    if (chargerImagesWebService)
                    {
                        // Timestamps des images
                        List<int> listeVignetteId = new List<int>();
                        foreach (Reliure vi in ENVIRONNEMENT.Reliures)
                        {
                            if (!listeVignetteId.Contains(vi.Image.VignetteId)) listeVignetteId.Add(vi.Image.VignetteId);
                        }
                        foreach (Couverture vi in ENVIRONNEMENT.Couvertures)
                        {
                            if (!listeVignetteId.Contains(vi.Image.VignetteId)) listeVignetteId.Add(vi.Image.VignetteId);
                            if (!listeVignetteId.Contains(vi.ImageHD.VignetteId)) listeVignetteId.Add(vi.ImageHD.VignetteId);
                        }
                        foreach (CouleurMatiere vi in ENVIRONNEMENT.CouleursMatieres)
                        {
                            if (!listeVignetteId.Contains(vi.Image.VignetteId)) listeVignetteId.Add(vi.Image.VignetteId);
                        }
                        foreach (List<FondAlbum> liste_fonds in ENVIRONNEMENT.Fonds.Values)
                        {
                            foreach (FondAlbum fond in liste_fonds)
                            {
                                if (!listeVignetteId.Contains(fond.Image.VignetteId)) listeVignetteId.Add(fond.Image.VignetteId);
                            }
                        }
                        foreach (List<GammeFond> liste_gammes in ENVIRONNEMENT.GammesFond.Values)
                        {
                            foreach (GammeFond gamme in liste_gammes)
                            {
                                if (!listeVignetteId.Contains(gamme.Image.VignetteId)) listeVignetteId.Add(gamme.Image.VignetteId);
                                if (!listeVignetteId.Contains(gamme.ImageVisuAlbum.VignetteId)) listeVignetteId.Add(gamme.ImageVisuAlbum.VignetteId);
                            }
                        }
                        // <Images des Tirages And Templates>
                        StartWindow.Progression(83);

                        foreach (ImageTirage vi in ENVIRONNEMENT.ImageTirages)
                        {
                            if (!listeVignetteId.Contains(vi.ImageSD.VignetteId)) listeVignetteId.Add(vi.ImageSD.VignetteId);
                            if (!listeVignetteId.Contains(vi.ImageHD.VignetteId)) listeVignetteId.Add(vi.ImageHD.VignetteId);
                        }

                        if (ENVIRONNEMENT.ImageTemplates != null)
                        {
                            foreach (ImageTirage vi in ENVIRONNEMENT.ImageTemplates)
                            {
                                if (!listeVignetteId.Contains(vi.ImageSD.VignetteId)) listeVignetteId.Add(vi.ImageSD.VignetteId);
                                if (!listeVignetteId.Contains(vi.ImageHD.VignetteId)) listeVignetteId.Add(vi.ImageHD.VignetteId);
                            }
                        }
                        StartWindow.Progression(84);

                        if (ENVIRONNEMENT.TemplatesZenrotix != null)
                        {
                            List<TemplateZenrotix> templatesZenrotix = PbUtil.GetAvailableTemplatesZenrotixs();
                            foreach (TemplateZenrotix tn in templatesZenrotix)
                            {
                                if (tn.RectoSD != null && !listeVignetteId.Contains(tn.RectoSD.VignetteId))
                                    listeVignetteId.Add(tn.RectoSD.VignetteId);
                                // A verso thumbnail is added only when its id is positive; a recto
                                // is added whenever it exists.
                                if (tn.VersoSD != null && tn.VersoSD.VignetteId > 0 && !listeVignetteId.Contains(tn.VersoSD.VignetteId))
                                    listeVignetteId.Add(tn.VersoSD.VignetteId);
                            }
                        }
                        StartWindow.Progression(85);

                        if(ENVIRONNEMENT.TemplatesCalendrier != null)
                        {
                            foreach (TemplateCalendrier tn in ENVIRONNEMENT.TemplatesCalendrier)
                            {
                                if (tn.VisuelImage != null && !listeVignetteId.Contains(tn.VisuelImage.VignetteId))
                                    listeVignetteId.Add(tn.VisuelImage.VignetteId);
                                if(tn.Images != null)
                                {
                                    foreach (TemplateCalendrierImage tni in tn.Images)
                                    {
                                        if (!listeVignetteId.Contains(tni.PictIdSD.VignetteId))
                                            listeVignetteId.Add(tni.PictIdSD.VignetteId);
                                    }
                                }
                            }
                        }
                        StartWindow.Progression(86);

                        //</Images des Tirages And Templates>
                        AlbumHelper.ChargerImages();
                        StartWindow.Progression(88);

                        SortedList<int, string> retour = new SortedList<int, string>();
                        // The MD5 request is skipped when no ids were collected, and
                        // MettreAJourImages then receives an empty map.
                        if (listeVignetteId.Count > 0)
                        {
                            retour = new SortedList<int, string>(_Access.GetVignettesMD5(_Demandeur, listeVignetteId.ToArray()));
                        }
                        StartWindow.Progression(90);

                        AlbumHelper.MettreAJourImages(_Demandeur, _Access, retour);
                        StartWindow.Progression(92);

                        AlbumHelper.ChargerImagesDeco();
                        StartWindow.Progression(94);

                        // Decoration images are compared against the full decoration MD5 list,
                        // requested with a null argument.
                        SortedList<string, string> retour2 = new SortedList<string, string>(_Access.GetVignettesDecoMD5(_Demandeur, null));
                        StartWindow.Progression(96);

                        AlbumHelper.MettreAJourImagesDeco(_Demandeur, _Access, retour2);
                        StartWindow.Progression(98);
                        
                    }
                    else
                    {
                        AlbumHelper.ChargerImages();
                        StartWindow.Progression(96);
                        AlbumHelper.ChargerImagesDeco();
                        StartWindow.Progression(98);
                    }
                }
            }
            catch (Environnment.MacAddressException)
            {
                // A MAC address problem is rethrown so that the constructor's handler shows it and
                // shuts down. Every other failure is only logged and leaves the environment partly
                // filled.
                throw;
            }
            catch (Exception ex)
            {
                if (LOGGER.IsErrorEnabled)
                    LOGGER.Error("App : LoadData", ex);
            }
        }

        /// <summary>
        /// Check and Load the images which are not in sync.
        /// </summary>
        public bool LoadDataImages()
        {
            // Runs the same image synchronisation as LoadData, with no page for AlbumHelper to
            // report to.
            return (LoadDataImages(null));
        }
        /// <summary>
        /// Check and Load the images which are not in sync.
        /// </summary>
        public bool LoadDataImages(System.Windows.Controls.Page Pg)
        {
            try
            {
                // Without a connection nothing is synchronised, yet the method still returns true.
                // It returns false only after an exception.
                if (CONNECTED && _Access.State == CommunicationState.Opened)
                {
                    // Timestamps des images
                    List<int> listeVignetteId = new List<int>();
                    foreach (Reliure vi in ENVIRONNEMENT.Reliures)
                    {
                        if (!listeVignetteId.Contains(vi.Image.VignetteId)) listeVignetteId.Add(vi.Image.VignetteId);
                    }
                    foreach (Couverture vi in ENVIRONNEMENT.Couvertures)
                    {
                        if (!listeVignetteId.Contains(vi.Image.VignetteId)) listeVignetteId.Add(vi.Image.VignetteId);
                        if (!listeVignetteId.Contains(vi.ImageHD.VignetteId)) listeVignetteId.Add(vi.ImageHD.VignetteId);
                    }
                    foreach (CouleurMatiere vi in ENVIRONNEMENT.CouleursMatieres)
                    {
                        if (!listeVignetteId.Contains(vi.Image.VignetteId)) listeVignetteId.Add(vi.Image.VignetteId);
                    }
                    foreach (List<FondAlbum> liste_fonds in ENVIRONNEMENT.Fonds.Values)
                    {
                        foreach (FondAlbum fond in liste_fonds)
                        {
                            if (!listeVignetteId.Contains(fond.Image.VignetteId)) listeVignetteId.Add(fond.Image.VignetteId);
                        }
                    }
                    foreach (List<GammeFond> liste_gammes in ENVIRONNEMENT.GammesFond.Values)
                    {
                        foreach (GammeFond gamme in liste_gammes)
                        {
                            if (!listeVignetteId.Contains(gamme.Image.VignetteId)) listeVignetteId.Add(gamme.Image.VignetteId);
                            if (!listeVignetteId.Contains(gamme.ImageVisuAlbum.VignetteId)) listeVignetteId.Add(gamme.ImageVisuAlbum.VignetteId);
                        }
                    }
                    foreach (ImageTirage vi in ENVIRONNEMENT.ImageTirages)
                    {
                        if (!listeVignetteId.Contains(vi.ImageSD.VignetteId)) listeVignetteId.Add(vi.ImageSD.VignetteId);
                        if (!listeVignetteId.Contains(vi.ImageHD.VignetteId)) listeVignetteId.Add(vi.ImageHD.VignetteId);
                    }
                    if (ENVIRONNEMENT.ImageTemplates != null)
                    {
                        foreach (ImageTirage vi in ENVIRONNEMENT.ImageTemplates)
                        {
                            if (!listeVignetteId.Contains(vi.ImageSD.VignetteId)) listeVignetteId.Add(vi.ImageSD.VignetteId);
                            if (!listeVignetteId.Contains(vi.ImageHD.VignetteId)) listeVignetteId.Add(vi.ImageHD.VignetteId);
                        }
                    }
                    if (ENVIRONNEMENT.TemplatesZenrotix != null)
                    {
                        List<TemplateZenrotix> templatesZenrotix = PbUtil.GetAvailableTemplatesZenrotixs();
                        foreach (TemplateZenrotix tn in templatesZenrotix)
                        {
                            if (tn.RectoSD != null && !listeVignetteId.Contains(tn.RectoSD.VignetteId))
                                listeVignetteId.Add(tn.RectoSD.VignetteId);
                            if (tn.VersoSD != null && tn.VersoSD.VignetteId > 0 && !listeVignetteId.Contains(tn.VersoSD.VignetteId))
                                listeVignetteId.Add(tn.VersoSD.VignetteId);
                        }
                    }
                    if (ENVIRONNEMENT.TemplatesCalendrier != null)
                    {
                        foreach (TemplateCalendrier tn in ENVIRONNEMENT.TemplatesCalendrier)
                        {
                            if (tn.VisuelImage != null && !listeVignetteId.Contains(tn.VisuelImage.VignetteId))
                                listeVignetteId.Add(tn.VisuelImage.VignetteId);
                            if (tn.Images != null)
                            {
                                foreach (TemplateCalendrierImage tni in tn.Images)
                                {
                                    if (!listeVignetteId.Contains(tni.PictIdSD.VignetteId))
                                        listeVignetteId.Add(tni.PictIdSD.VignetteId);
                                }
                            }
                        }
                    }

                    AlbumHelper.ChargerImages();

                    SortedList<int, string> retour = new SortedList<int, string>();
                    if (listeVignetteId.Count > 0)
                    {
                        retour = new SortedList<int, string>(_Access.GetVignettesMD5(_Demandeur, listeVignetteId.ToArray()));
                    }
                    // The page is passed to both update calls so AlbumHelper can report against
                    // it; the collection steps above match LoadData.
                    AlbumHelper.MettreAJourImages(_Demandeur, _Access, retour, Pg);

                    AlbumHelper.ChargerImagesDeco();

                    SortedList<string, string> retour2 = new SortedList<string, string>(_Access.GetVignettesDecoMD5(_Demandeur, null));
                    AlbumHelper.MettreAJourImagesDeco(_Demandeur, _Access, retour2, Pg);

                }
                return true;
            }
            catch (Exception ex)
            {
                SendExceptionToWebServiceLog(ex);
                if (LOGGER.IsErrorEnabled)
                    LOGGER.Error("App : LoadDataImages", ex);
            }
            return false;
        }

        public bool UpdateCommandesData()
        {
            try
            {
                // Refreshes only shipping addresses, recent orders and the consumer record. The
                // result is false only when the shipping address request fails. When not
                // connected, it returns true without doing anything.
                if (CONNECTED && _Access.State == CommunicationState.Opened)
                {
                    ENVIRONNEMENT.AdressesLivraison = new List<Adresse>(_Access.GetConsumerShippingAddresses(_Demandeur, ENVIRONNEMENT.Consommateur.Id));
                    try
                    {
                        List<HistoConsoCommande> commandes = new List<HistoConsoCommande>(_Access.GetConsumerLastOrders(_Demandeur, ENVIRONNEMENT.Consommateur.Id, 50));
                        ENVIRONNEMENT.DernieresCommandes = commandes;
                    }
                    catch (Exception ex)
                    {
                        List<HistoConsoCommande> commandes = new List<HistoConsoCommande>();
                        ENVIRONNEMENT.DernieresCommandes = commandes;
                        SendExceptionToWebServiceLog(ex);
                    }

                    // Récupération des données du consommateur
                    try
                    {
                        Consommateur conso = _Access.GetConsumer(_Demandeur, ENVIRONNEMENT.Consommateur.Id);
                        // The consumer is replaced only by a record with a positive id, so a null
                        // or blank answer keeps the current data.
                        if (conso != null && conso.Id > 0)
                            ENVIRONNEMENT.Consommateur = conso;
                    }
                    catch (Exception ex)
                    {
                        SendExceptionToWebServiceLog(ex);
                    }

                    return true;
                }
            }

            catch (Exception ex)
            {
                SendExceptionToWebServiceLog(ex);
                return false;
            }
            return true;
        }
        #endregion

        #region HTPLabHandle
        private static void LancerHTPLabHandle()
        {
            // The worker runs Listen once and then completes. The remoting channel it registers
            // stays active after the worker finishes.
            App.HTPLabHandle = new BackgroundWorker();
            App.HTPLabHandle.DoWork += new DoWorkEventHandler(Listen);
            App.HTPLabHandle.RunWorkerAsync();
        }

        private static void StopHTPLabHandle()
        {
            App.HTPLabHandle.CancelAsync();

            // The channel is released only when Listen registered it: the kiosk side is
            // uninitialised, the channel is unregistered and the field is cleared.
            if (App.channel != null)
            {
                RemoteOperation.BorneUninit();
                ChannelServices.UnregisterChannel(App.channel);
                App.channel = null;
            }

        }
        #endregion HTPLabHandle

        // The retrieved window reference points to the element window.
        WindowMain GetWindowMain(object element)
        {
            // Climbs the logical parents until it reaches a WindowMain or an element with no
            // parent. It returns null when the element is not a FrameworkElement or sits outside a
            // WindowMain.
            FrameworkElement e = element as FrameworkElement;
            while (e != null && e.Parent != null && !(e is WindowMain))
            {
                // Keep looking through successive parents. 
                e = e.Parent as FrameworkElement;
            }
            if (e is WindowMain)
            {
                return e as WindowMain;
            }
            else
            {
                return null;
            }
        }

        static void Listen(object sender, DoWorkEventArgs info)
        {
            try
            {
                // Opens a TCP channel on the fixed operation port and publishes RemoteOperation as
                // a singleton under a fixed name. The kiosk side is initialised with the current
                // App before the type is exposed.
                channel = new TcpChannel(Constantes.OPERATION_PORT);
                try
                {
                    ChannelServices.RegisterChannel(channel, false);
                }
                catch
                {
                    // Clearing the field on failure keeps StopHTPLabHandle from unregistering a
                    // channel that was never registered. The rethrow is caught below and logged as
                    // a warning.
                    channel = null;
                    throw;
                }
                RemoteOperation.BorneInit(Current);
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteOperation), Constantes.OPERATION_NAME, System.Runtime.Remoting.WellKnownObjectMode.Singleton);
            }
            catch (Exception e)
            {
                LOGGER.Warn(e);
            }
        }

        /// <summary>
        /// delegué de l'application
        /// Dans cette fonction, il est possible de capturer les
        /// exceptions non attrapées dans l'application
        /// et de notifier que celles ci contiennent un code de
        /// grande importance.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // User errors (EUser) shown over a window are not logged; they appear as a warning
            // with their own text. Every other exception is logged and recorded before the user
            // sees the generic failure text.
            Window win = null;
            if (Current != null)
                win = Current.MainWindow;

            #region handle Exceptions
            if ((e.Exception as EUser) == null || win == null)
            {
                if (e.Exception as System.ComponentModel.Win32Exception != null)
                {
                    System.ComponentModel.Win32Exception win32Ex = e.Exception as System.ComponentModel.Win32Exception;
                    LOGGER.Debug("APPLICATION UNHANDLED EXCEPTION (System.ComponentModel.Win32Exception) : ", e.Exception);
                    LOGGER.Debug(" -> ErrorCode : " + win32Ex.ErrorCode);
                    int printer_tm200_last_error = TelriTia.Printer.TM200.Printer.GetLastError();
                    // A Win32Exception is ignored silently when its error code is 0, when the
                    // printer library's last error is 0, or when the code equals one fixed value.
                    // The exception is marked handled and no message is shown.
                    if (win32Ex.ErrorCode == 0 ||
                        printer_tm200_last_error == 0 ||
                        win32Ex.ErrorCode == -2147467259)
                    {
                        LOGGER.Debug(" -> GetLastError : " + printer_tm200_last_error + " -> ignored...");
                        e.Handled = true;
                        return;
                    }
                    else
                        LOGGER.Debug(" -> GetLastError : " + printer_tm200_last_error);
                }
                LOGGER.Debug("APPLICATION UNHANDLED EXCEPTION : ", e.Exception);
                SendExceptionToWebServiceLog(e.Exception);
            }
            // Without an application or main window the exception is left unhandled, so WPF's
            // default handling takes over.
            if (win == null)
            {
                LOGGER.Debug(" -> No current application or main window !");
                return;
            }

            // avoid the message box "Unhandled exception"
            e.Handled = true;

            // minimum info for user
            MessageBoxImage icon;
            string msg = null;
            if ((e.Exception as EUser) != null)
            {
                icon = MessageBoxImage.Warning; // instead of MessageBoxImage.Exclamation
                msg = e.Exception.Message;
            }
            else
            {
                icon = MessageBoxImage.Error;
                msg = "The last operation done has failed with the following error:\n\n" + e.Exception.Message;
            }
            // Marking the exception handled keeps the application running. The user only sees this
            // message box, titled with the main window's title.
            MessageBox.Show(win, msg, win.Title, MessageBoxButton.OK, icon);

            #endregion
        }

        /// <summary>
        /// Handle the closing Windows
        /// </summary>
        private void OwnExit(object sender, ExitEventArgs e)
        {
            // sauvegarde du fichier de configuration
            if (ENVIRONNEMENT != null)
                ENVIRONNEMENT.Save();

            // The environment is saved before the listener is stopped, and the listener is stopped
            // only while its worker still reports itself busy.
            if (App.HTPLabHandle != null && App.HTPLabHandle.IsBusy)
            {
                StopHTPLabHandle();
            }
        }

        public bool ImageList_ShowDetailView
        {
            get
            {
                // The value is read from the settings on first access and cached. Later reads use
                // the cache, even after the setter has rewritten the config file.
                if (m_ImageList_ShowDetailView == null)
                    m_ImageList_ShowDetailView = TelriTia.Properties.Settings.Default.IMAGELIST_DETAILSVIEW;
                return (bool)m_ImageList_ShowDetailView;
            }
            set
            {
                if (value == ImageList_ShowDetailView)
                    return;

                m_ImageList_ShowDetailView = value;

                // In kiosk mode the change is kept only in memory. Otherwise it is written
                // straight into the executable's config file, while the in-memory settings object
                // keeps its old value.
                if (TelriTia.Properties.Settings.Default.MODE_BORNE)
                    return;

                // on change la conf direct
                string LocalConfiFile = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "TelriTia.exe.config");
                PBclientUtil.SetApplicationSettings(LocalConfiFile, "TelriTia", "IMAGELIST_DETAILSVIEW", value.ToString());
            }
        }

        #region App.Current Static Wrapper

        /// <summary>
        /// Hides Application.Current with a typed version. It returns null when the running
        /// application is not an App.
        /// </summary>
        public new static App Current
        {
            get
            {
                return (System.Windows.Application.Current as App);
            }
        }

        public static void CleanTempFolders()
        {
            // bluetooth folder
            if (TelriTia.Properties.Settings.Default.BLUETOOTH_ON)
            {
                // When Bluetooth is enabled, the transfer folder is emptied, or created if it is
                // missing. File deletion errors are not caught and reach the caller; only a
                // failure to create the folder is logged.
                string bluetoothDir = TelriTia.Properties.Settings.Default.BLUETOOTH_TRANSFER_DIRECTORY;
                if (Directory.Exists(bluetoothDir))
                {
                    string[] btfiles = Directory.GetFiles(bluetoothDir);
                    if (btfiles.Length > 0)
                    {
                        for (int i = (btfiles.Length - 1); i > -1; i--)
                        {
                            File.Delete(btfiles[i]);
                        }
                    }
                }
                else
                {
                    try { Directory.CreateDirectory(bluetoothDir); }
                    catch (Exception ex) { LOGGER.Error("Bluetooth folder (" + bluetoothDir + ")", ex); }
                }
            }

            // temp app data folder
            Current.facebookRootClear();
            // The cached Facebook albums are released first, then the media temp folder is
            // cleaned. The web browser cache is cleared only in kiosk mode.
            MediaUtils.TempDirClean();

            // only on KIOSK
            if (MODE == ParamHelper.ApplicationTarget.BORNE)
            {
                // webbrowser cache
                try { FacebookGraph.WebBrowserCacheClear(); }
                catch (Exception ex) { LOGGER.Error("WebBrowser Cache Clear", ex); }
            }
        }
        public FacebookAlbums facebookRoot
        {
            get
            {
                return m_facebookRoot;
            }
            set
            {
                m_facebookRoot = value;
            }
        }
        public void facebookRootClear()
        {
            // The field is cleared before Dispose, so the property already returns null even if
            // Dispose throws. Calling this again is a no-op.
            FacebookAlbums root = m_facebookRoot;
            if (root == null)
                return;
            m_facebookRoot = null;
            root.Dispose();
        }
        FacebookGraphAPI.FacebookAlbums m_facebookRoot = null;



        public static bool facebookOk
        {
            get
            {
                // Facebook import is allowed only when the setting is on, the app is connected and
                // a photographer is loaded with a non-empty app secret. The app id must be
                // non-empty and must not start with '!'; for example, "!123" disables it.
                if (!TelriTia.Properties.Settings.Default.FACEBOOK_IMPORT || !CONNECTED
                    || ENVIRONNEMENT.Photographe == null)
                    return false;
                if (string.IsNullOrEmpty(ENVIRONNEMENT.Photographe.FacebookAppID) || ENVIRONNEMENT.Photographe.FacebookAppID[0] == '!')
                    return false;
                if (string.IsNullOrEmpty(ENVIRONNEMENT.Photographe.FacebookAppSecret))
                    return false;
                return true;
            }
        }

        public void startupDevicesLoad()
        {
            WPDutils.WPDstartupDevicesLoad(MediaUtils.startupMediasLoad());
        }

        /// <summary>
        /// Dans le cas d'un nom d'imprimante ne correspondant pas à une base de
        /// REGISTRE et pour l'eventuel cas d'un stockage/report FTP affichant
        /// un cas 'usager' comme 'HP [Lite]', pour trouve le vrai nom du système :
        ///  'HP_Deskjet_2510_series'
        /// </summary>
        /// <param name="imprName"></param>
        /// <returns>null = not found</returns>
        public static string FindPrinter(string imprName)
        {
            // Looks for an exact match first, ignoring case. It then compares only the last
            // segment of each installed name, so "printer a" matches a network name ending in
            // "\Printer A". It returns null when nothing matches, and a null argument throws.
            imprName = imprName.ToLower();
            System.Drawing.Printing.PrinterSettings.StringCollection instPrt = System.Drawing.Printing.PrinterSettings.InstalledPrinters;
            foreach (string prt in instPrt)
            {
                if (prt.ToLower() == imprName)
                    return prt;
            }
            foreach (string prt in instPrt)
            {
                string name = Path.GetFileName(prt);
                if (name.ToLower() == imprName)
                    return prt;
            }
            // not found
            return null;
        }

        /// <summary>
        /// Check Printers Availability FOR selected Tirage.
        /// </summary>
        /// <returns>bool</returns>
        public static bool IsTirageImprimanteBorneOk()
        {
            // Kiosk printing applies only to the kiosk target with a LOCAL or OFFLINE kiosk type.
            // Internet kiosks and the standard application always get false.
            if (MODE != ParamHelper.ApplicationTarget.BORNE)
                return false;
            if (KIOSK_TYPE != ParamHelper.KioskType.LOCAL && KIOSK_TYPE != ParamHelper.KioskType.OFFLINE)
                return false;
            return true;
        }

        public static bool IsTirageImprimanteOk(string imprName)
        {
            if (!IsTirageImprimanteBorneOk())
                return false;

            if (FindPrinter(imprName) == null)
                return false;

            return true;
        }

        public static bool IsTirageOk(Zenrotix.TelriTia.ServiceClient.Service.Tirage tir)
        {
            // A print with no kiosk printer needs no local printer and is always allowed.
            // Otherwise the Windows printer name must be installed.
            if (tir.ImprimanteBorneId == null)
                return true;
            return IsTirageImprimanteOk(tir.ImprimanteBorneNomWindows);
        }

        /// <summary>
        /// Returns Application exe file path
        /// </summary>
        static public string ExePath
        {
            get
            {
                return Process.GetCurrentProcess().MainModule.FileName;
            }
        }

        /// <summary>
        /// Returns Application exe file dir
        /// </summary>
        static public string ExeDir
        {
            get
            {
                return Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            }
        }

        /// <summary>
        /// Test if exe resource file exists with partial filename
        /// </summary>
        /// <param name="resid">Partial filename (without path)</param>
        /// <returns></returns>
        static public bool ExeResExists(string resid, out string path)
        {
            // Resolves resid against the executable's folder. The out path is filled even when the
            // file does not exist, and it is null only for an empty or null resid.
            if (string.IsNullOrEmpty(resid))
            {
                path = null;
                return false;
            }

            path = Path.Combine(App.ExeDir, resid);
            return File.Exists(path);
        }
        static public bool ExeResExists(string resid)
        {
            if (string.IsNullOrEmpty(resid))
            {
                return false;
            }

            string path = Path.Combine(App.ExeDir, resid);
            return File.Exists(path);
        }

        /// <summary>
        /// Test if exe image file exists with partial filename
        /// </summary>
        /// <param name="resid">Partial filename (without path)</param>
        /// <param name="path">Complete path</param>
        /// <returns>File exists</returns>
        static public bool ExeImageExists(string resid, out string path)
        {
            if (string.IsNullOrEmpty(resid))
            {
                path = null;
                return false;
            }

            // Tries resid + ".png", then resid + ".jpg", then resid with no extension. When none
            // exists, path holds the last candidate tried, the bare name in the executable's
            // folder.
            if (ExeResExists(resid + ".png", out path))
                return true;
            if (ExeResExists(resid + ".jpg", out path))
                return true;
            return ExeResExists(resid, out path);   // strange to have no extension :)
        }

        /// <summary>
        /// Test if exe image file exists and (if yes) Load the Image into img, if not, force void
        /// </summary>
        /// <param name="resid">Partial filename (without path)</param>
        /// <param name="img">GUI Image element</param>
        static public void ExeImageLoad(string resid, System.Windows.Controls.Image img)
        {
            try
            {
                string path;
                if (!ExeImageExists(resid, out path))
                    return;

                // The file is read into memory, so the image does not keep the file locked and the
                // file can later be deleted or replaced. Freezing makes the bitmap usable from
                // other threads. A missing file leaves the control unchanged.
                BitmapImage b = new BitmapImage();
                b.BeginInit();
                b.StreamSource = new MemoryStream(File.ReadAllBytes(path));
                b.EndInit();
                b.Freeze();
                img.Source = b;
                img.Stretch = System.Windows.Media.Stretch.Uniform;
            }
            catch (Exception ex)
            {
                App.LOGGER.Error("ExeImageLoad." + resid, ex);
            }
        }

        /// <summary>
        /// Test if exe image file exists and (if yes) Load the Image into img, if not, force void
        /// </summary>
        static public void ExeLogoLoad(System.Windows.Controls.Image imgLogo)
        {
            ExeImageLoad("pictLogo", imgLogo);
        }

        /// <summary>
        /// Test if exe image file exists and (if yes) Delete it
        /// </summary>
        /// <param name="resid">Partial filename (without path)</param>
        static public void ExeResDelete(string resid)
        {
            string path;
            if (ExeResExists(resid, out path))
                File.Delete(path);
        }

        /// <summary>
        /// Test if exe image file exists and (if yes) Delete it
        /// </summary>
        /// <param name="resid">Partial filename (without path)</param>
        static public void ExeImageDelete(string resid)
        {
            // All three variants, .png, .jpg and the bare name, are deleted when present.
            string path;
            if (ExeResExists(resid + ".png", out path))
                File.Delete(path);
            if (ExeResExists(resid + ".jpg", out path))
                File.Delete(path);
            if (ExeResExists(resid, out path))
                File.Delete(path);
        }

        /// <summary>
        /// Returns Image complete path
        /// </summary>
        /// <param name="resid">Contextual full filename (without path). Auto add extension (.png/.jpg)</param>
        static public string ExeImagePath(string resid)
        {
            // Returns a path even when no file exists. For example, "pictLogo.png" tries
            // "pictLogo.png.png" and "pictLogo.png.jpg", then returns the path of "pictLogo.png"
            // in the executable's folder, which logoServiceLoad uses as its write target.
            string ret;
            ExeImageExists(resid, out ret);
            return ret;
        }

        /// <summary>
        /// Returns Resorce complete path
        /// </summary>
        /// <param name="resid">Contextual full filename (without path).</param>
        static public string ExeResPath(string resid)
        {
            string ret;
            ExeResExists(resid, out ret);
            return ret;
        }
        #endregion

        #region net Update services

        public Assembly GetSoftAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }

        /// <summary>
        /// Both update folders sit under the user's temp folder. The install folder must hold the
        /// prepared executable before BorneCheckForHPTupdate will launch an update.
        /// </summary>
        public string GetSoftUpdateTempPath()
        {
            return Path.Combine(Path.GetTempPath(), REPERTOIRE_BORNE_UPDATE_TEMP);
        }

        public string GetSoftUpdateInstallPath()
        {
            return Path.Combine(Path.GetTempPath(), REPERTOIRE_BORNE_UPDATE_INSTALL);
        }

        public void SetSoftUpdateMode(string updateMode)
        {
            // A null mode is stored as an empty string, and the settings are saved only when the
            // value changes. A non-empty mode then checks at once for an update in "auto" mode.
            if (updateMode == null)
                updateMode = "";
            if (TelriTia.Properties.Settings.Default.USER_BORNE_UPDATE_MODE != updateMode)
            {
                TelriTia.Properties.Settings.Default.USER_BORNE_UPDATE_MODE = updateMode;
                TelriTia.Properties.Settings.Default.Save();
            }

            // Update for manual mode (auto should be occured into MyPage*)
            if (!string.IsNullOrEmpty(updateMode))
            {
                BorneCheckForHPTupdate("auto");
            }
        }
        /// <summary>
        /// Applies a prepared kiosk update only in kiosk mode, with no shutdown or restart already
        /// pending, and when the stored mode matches updateMode. The install folder must exist and
        /// the kiosk must not be busy. It returns true only after the updater was launched and a
        /// shutdown queued.
        /// </summary>
        public static bool BorneCheckForHPTupdate(string updateMode)
        {
            // Only Borne mode
            if (MODE != ParamHelper.ApplicationTarget.BORNE)
                return false;

            // Shutdown in progress ?
            if (App.SHUTDOWN_UPDATE || ARRET_SUITE_ERREUR || m_restart_asked)
            {
                return false;
            }

            // updateMode?
            try
            {
                // The comparison ignores case. For example, a stored "Auto" matches "auto", while
                // "start" does not, and then nothing happens.
                if (String.Compare(TelriTia.Properties.Settings.Default.USER_BORNE_UPDATE_MODE, updateMode, true) != 0)
                {
                    return false;
                }

                // Update must be cached
                string path = Current.GetSoftUpdateInstallPath();
                if (!Directory.Exists(path))
                {
                    return false;
                }

                // Are We Busy ?
                if (RemoteOperation.isBorneBusy())
                {
                    // The new version is already prepared in TEMP.

                    // DONT Shutdown, delay
                    return false;
                }

                // Verify App
                string fullPath = path + "\\" + "TelriTia.exe";
                // Without the executable the prepared folder is unusable. It is deleted so a later
                // download can start fresh, and no shutdown happens.
                if (!File.Exists(fullPath))
                {
                    // Whatever if no file, we will try latter
                    try
                    {
                        Directory.Delete(path, true);
                    }
                    catch { }
                    return false;
                }

                // Here the Soft Update occures : BUT WE SHUTDOWN IMMEDIATELY AFTER !      
                Zenrotix.Tools.NetFileUpdate.UpdaterLaunch(String.Compare(updateMode, "stop", true) == 0 ?
                    Zenrotix.Tools.NetFileUpdate.UpdaterMode.StopOnly : Zenrotix.Tools.NetFileUpdate.UpdaterMode.CopyAndStart,
                    App.Current.GetSoftAssembly(), path);
                // The flag blocks any other update or restart attempt until the application ends.
                // The updater is run in stop-only mode for "stop" and in copy-and-start mode
                // otherwise.
                SHUTDOWN_UPDATE = true;

                // Shutdown
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    // The shutdown is posted to the dispatcher, so the caller finishes its current
                    // work first. The constructor uses the true result to return at once.
                    Application.Current.Shutdown();
                }));

                return true;
            }
            catch (Exception ex)
            {
                LOGGER.Info("ERROR : App : BorneCheckForHPTupdate(" + updateMode + ") :", ex);
                return false;
            }
        }
        public static void Update()
        {
            // Launches the updater on the shared update folder in the temp directory and shuts
            // down immediately, with no busy check and no mode check.
            Zenrotix.Tools.NetFileUpdate.UpdaterLaunch(Zenrotix.Tools.NetFileUpdate.UpdaterMode.CopyAndStart,
                Assembly.GetExecutingAssembly(), Path.Combine(Path.GetTempPath(), App.REPERTOIRE_UPDATE));
            SHUTDOWN_UPDATE = true;
            Application.Current.Shutdown();
        }


        /// <summary>
        /// Makes Restart run only once and makes BorneCheckForHPTupdate refuse to start while a
        /// restart is pending.
        /// </summary>
        static bool m_restart_asked = false;
        public static bool RESTART_ASKED
        {
            get
            {
                return m_restart_asked;
            }
        }
        public static void Restart()
        {
            if (m_restart_asked)
                return;
            m_restart_asked = true;
            Zenrotix.Tools.NetFileUpdate.UpdaterLaunch(Zenrotix.Tools.NetFileUpdate.UpdaterMode.CopyAndStart,
                Assembly.GetExecutingAssembly(), null);
            Application.Current.Shutdown();
        }


        #endregion net Update services

        #region Logo Service

        public void logoServiceLoad(Consommateur conso)
        {
            string LogoPath;
            // The server is sent the MD5 of the local logo, or the marker "DELETED" when no logo
            // file exists. A null answer leaves the local file untouched.
            if (!App.ExeImageExists("pictLogo", out LogoPath))
                LogoPath = null;

            string md5 = null;
            if (LogoPath != null)
            {
                byte[] fileData = File.ReadAllBytes(LogoPath);
                md5 = Hash.GenererMD5(fileData);
            }
            else
                md5 = "DELETED";

            Vignette vign = _Access.GetPhotographerLogo(_Demandeur, conso.PhotographeId, md5);
            if (vign == null)
                return;
            // The startup window is reset before the old logo files are removed, and refreshed
            // after the new file is written.
            StartWindow.LogoReset();

            // si il subsiste encore un accès au PNG lors de sa suppression sous Dev !
            for (int i = 0; ; i++)
            {
                // Up to seven attempts are made, for i from 0 to 6. After each failure the loop
                // waits 100 ms and runs the garbage collector to free file handles. The seventh
                // failure is rethrown to LoadData, which logs it.
                try
                {
                    App.ExeImageDelete("pictLogo");

                    // An empty image means the logo should stay deleted. Otherwise it is written
                    // as pictLogo.png in the executable's folder.
                    if (vign.Image.Length != 0)
                        File.WriteAllBytes(App.ExeImagePath("pictLogo.png"), vign.Image);
                }
                catch (Exception)
                {
                    if (i > 5) throw;
                    Thread.Sleep(100);
                    // on libère les éventuels accès restants au fichier avant de réessayer
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                    continue;
                }
                break;
            }
            StartWindow.LogoUpdate();
        }

        #endregion Logo Service

        #region PriceList Service
        /// <summary>
        /// Apply the PriceList provided by the Service
        /// </summary>
        /// <param name="conso">The Customer data contained in Webservice</param>
        public void priceListServiceLoad(Consommateur conso)
        {
            // Works like the logo: the MD5 of the current price list file, or "DELETED" when there
            // is none, is sent to the service, and a null answer means nothing changes.
            string PriceListPath;

            // Find Any
            if (!App.ExeResExists(TelriTia.Properties.Settings.Default.USER_PRICELIST_FILE, out PriceListPath))
                PriceListPath = null;

            // calculate MD5
            string md5 = null;
            if (PriceListPath != null)
            {
                byte[] fileData = File.ReadAllBytes(PriceListPath);
                md5 = Hash.GenererMD5(fileData);
            }
            else
                md5 = "DELETED";

            Vignette pfl = _Access.GetPhotographerPriceList(_Demandeur, conso.PhotographeId, md5);
            if (pfl == null)
                return;
            // <-- WebService File Can Be Found

            // Remove :( save bugz)
            for (int i = 0; ; i++)
            {
                try
                {
                    // The old file is deleted only once. Clearing the path keeps a retry from
                    // trying to delete it again.
                    if (!string.IsNullOrEmpty(PriceListPath))
                    {
                        File.Delete(PriceListPath);
                        PriceListPath = null;
                    }

                    // Then Save new filename :)
                    string newPriceListName = "pfl-" + pfl.Nom;

                    // Remove
                    ExeResDelete(newPriceListName);

                    // Create or Remove acc. Data Content
                    if (pfl.Image.Length == 0)
                    {
                        // An empty file from the server removes the price list. The setting is
                        // cleared and saved, and the loop ends without writing a file.
                        TelriTia.Properties.Settings.Default.USER_PRICELIST_FILE = null;
                        TelriTia.Properties.Settings.Default.Save();
                        break;
                    }

                    // The file is named "pfl-" followed by the server's name and is written in the
                    // executable's folder. The setting is updated so that PriceListExists finds
                    // it.
                    File.WriteAllBytes(ExeResPath(newPriceListName), pfl.Image);

                    TelriTia.Properties.Settings.Default.USER_PRICELIST_FILE = newPriceListName;
                    TelriTia.Properties.Settings.Default.Save();
                }
                catch (Exception)
                {
                    if (i > 5) throw;
                    Thread.Sleep(100);
                    // on libère les éventuels accès restants au fichier avant de réessayer
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                    continue;
                }
                break;
            }
        }

        public static bool priceListExists(out string filePath)
        {
            // Both forms resolve the stored file name against the executable's folder. An empty or
            // null setting gives false.
            return App.ExeResExists(TelriTia.Properties.Settings.Default.USER_PRICELIST_FILE, out filePath);
        }
        public static bool PriceListExists
        {
            get
            {
                string filePath;
                return App.ExeResExists(TelriTia.Properties.Settings.Default.USER_PRICELIST_FILE, out filePath);
            }
        }

        #endregion PriceList Service

        #region CDburnOnKiosk

        public static bool CDburnOk(CommandeContext cmdCtx)
        {
            // On a kiosk that burns CDs itself, the answer is whether a drive is ready. Elsewhere
            // a CD is offered when it has a positive price and the order is not meant for the
            // kiosk printer.
            if (App.MODE == ParamHelper.ApplicationTarget.BORNE && App.ENVIRONNEMENT.Photographe.CDburnOnKiosk)
            {
                return CDburnerReady ? true : false;
            }

            // A CmdForImprimanteBorne value other than true allows the CD; a value of true refuses
            // it.
            if (App.ENVIRONNEMENT.Photographe.PrixCd > 0)
            {
                // IsCmdForImprimanteBorne != TRUE  = nothing else =  WebBuild  = FALSE...
                if (cmdCtx.CmdForImprimanteBorne != true)
                {
                    return true;
                }
                else
                {
                    return false;   // except printer connected within CdBurner Kiosk!
                }
            }
            return false;
        }

        public static bool CDburnOnKiosk
        {
            get
            {
                // True only on the kiosk target, when the photographer allows CD burning on the
                // kiosk and a burner drive was found.
                if (App.MODE != ParamHelper.ApplicationTarget.BORNE) return false;
                if (!App.ENVIRONNEMENT.Photographe.CDburnOnKiosk) return false;
                return CDburnerReady;
            }
        }

        public static bool? m_CDburnerReady;
        public static bool CDburnerReady
        {
            get
            {
                // The drive probe runs once and its result is cached in this public field. Setting
                // the field back to null makes the next read probe again.
                if (m_CDburnerReady != null)
                    return (bool)m_CDburnerReady;

                // test
                try
                {
                    using (Zenrotix.Tools.CDburner.CDburner cdburner = new Zenrotix.Tools.CDburner.CDburner())
                    {
                        // Ready means the burner reports an active drive. An exception during the
                        // probe is logged and cached as false, so the probe is not retried
                        // automatically.
                        m_CDburnerReady = cdburner.ActiveDrive != null;
                        if (TelriTia.Properties.Settings.Default.DEBUG)
                            LOGGER.Info("App.CDburnerReady = " + m_CDburnerReady);
                    }
                }
                catch (Exception ex)
                {
                    LOGGER.Error("App.CDburnerReady", ex);
                    m_CDburnerReady = false;
                }

                return (bool)m_CDburnerReady;
            }
        }

        #endregion
    }
}
