/*
 * Runs the kiosk home page. It lays out the product buttons, handles language choice, shows a
 * slideshow when the page is idle, and waits for the customer's photo source before handing
 * control to the process controller. A product click records the product type and starts a
 * one-second polling timer. That timer looks for a new removable drive or WPD device, and a
 * Bluetooth drop-folder watcher may run alongside it. On success, goNextStep builds the main
 * window's order context and raises NextStepEvent. The two timers and the watcher are shared by
 * every path, and each stop restarts the slideshow timer. Unloaded detaches all of them, and
 * hidden corner gestures close the main window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

using System.Threading;
using System.IO;

using static Zenrotix.TelriTia.ServiceClient.Service.Photographe;
using static Zenrotix.TelriTia.ServiceClient.Service.Commande;

using Zenrotix.TelriTia.Tools;
using Zenrotix.TelriTia.ServiceClient;

using TelriTia.ProcessController;

using System.Windows.Markup;
using System.Windows.Threading;
using FacebookGraphAPI;

// Import PnB
using PBclientUtil = Zenrotix.TelriTia.Tools.PBclientUtil;

namespace TelriTia
{
    /// <summary>
    /// Logique d'interaction pour Accueil.xaml
    /// </summary>
    // Ne pas utiliser IDisposable : le Dispose de la page n'est pas appelé quand on change de page
    public partial class PageAccueilBorne : Page, IUCFacebookButton
    {
        private const int MAX_WAIT_TIME_SECONDS = 60;

        #region delegate

        /// <summary>
        /// Signature used to marshal the end of the background image load back onto the dispatcher
        /// thread.
        /// </summary>
        public delegate void BackgroundWorkerEndDelegate();

        #endregion

        /// <summary>
        /// A System.Timers timer raises Elapsed on a thread-pool thread, so its handler must go
        /// through the Dispatcher to touch controls.
        /// </summary>
        private System.Timers.Timer _TimerAffichageDiaporama;

        /// <summary>
        /// Created in the constructor only when BLUETOOTH_ON is set, and left null if that is off
        /// or the folder could not be prepared. Its Created handler is attached only while media
        /// detection is shown.
        /// </summary>
        private FileSystemWatcher _FSWBluetooth;

        #region private - for detection USB key

        /// <summary>
        /// A DispatcherTimer, so Tick runs on the UI thread. Its Tag holds the DateTime at which
        /// detection started, or null to switch off the detection timeout.
        /// </summary>
        private DispatcherTimer _TimerDetectionMedia;

        /// <summary>
        /// Written by both press handlers and read on release of the bottom-left rectangle to
        /// measure a long press.
        /// </summary>
        private DateTime _TimeMouseDown;  // in total second for lock screen button
        /// <summary>
        /// Counters and press times for the tap sequence that alternates between the top-left and
        /// bottom-right rectangles in pgAccueilBorne_PreviewMouseUp.
        /// </summary>
        private int _NbClickTop;
        private DateTime _TimeMouseDownTop;
        private int _NbClickBottom;
        private DateTime _TimeMouseDownBottom;
        private DateTime _LastTimeMouseUp;

        /// <summary>
        /// Device list from the previous tick, passed by ref to WPDutils so only newly appearing
        /// devices are returned.
        /// </summary>
        private String[] m_prevWPDdevices;

        /// <summary>
        /// Drive list from the previous tick, passed by ref to MediaUtils so only newly inserted
        /// media are returned.
        /// </summary>
        private List<MediaUtils.PBDriveInfo> m_prevMedias;
        #endregion

        #region progression

        /// <summary>
        /// Signature for Progres, invoked through the Dispatcher with the formatted progress text
        /// as its single argument.
        /// </summary>
        private delegate void MontrerProgres(String texte);

        #endregion

        //   .oooooo..o             .                           .   
        //  d8P'    `Y8           .o8                         .o8   
        // Y88bo.       .ooooo.  .o888oo oooo  oooo  oo.ooooo.  .o888oo 
        //  `"Y8888o.  d88' `88b   888   `888  `888   888' `88b   888   
        //      `"Y88b 888ooo888   888    888   888   888   888   888   
        // oo     .d8P 888    .o   888 .  888   888   888   888   888 . 
        // 8""88888P'  `Y8bod8P'   "888" `V88V"V8P'  888bod8P'   "888" 
        //                                           888             
        //                                          o888o                                                                   

        public PageAccueilBorne()
        {
            // Must run first so the named XAML controls used below exist.
            InitializeComponent();

            // Makes this page the IUCFacebookButton callback target of the detection control, and
            // routes its Close to the same handler used on timeout and success.
            this.ucDetectionMediaAmovible.Interface = this;
            this.ucDetectionMediaAmovible.Close += new RoutedEventHandler(ucDetectionMediaAmovible_Close);

            // Ticks once per second. Tag starts null so no timeout applies until
            // DisplayAndStartMediaDetect stamps it.
            this._TimerDetectionMedia = new System.Windows.Threading.DispatcherTimer();
            this._TimerDetectionMedia.Tag = null;
            this._TimerDetectionMedia.Tick += new EventHandler(TimerDetectionMedia_Tick);
            this._TimerDetectionMedia.Interval = new System.TimeSpan(0, 0, 1);


            // Fires every 30 s and keeps firing, because AutoReset is true, until the handler
            // finds images and stops it.
            this._TimerAffichageDiaporama = new System.Timers.Timer();
            this._TimerAffichageDiaporama.Interval = 30000; // 30s default
            this._TimerAffichageDiaporama.AutoReset = true;
            this._TimerAffichageDiaporama.Elapsed += new System.Timers.ElapsedEventHandler(TimerAffichageDiaporama_Elapsed);

            // Init Type et Index
            PageCommandeCdIndex.CD = PageCommandeCdIndex.Choix.UNDEF;
            // Both choices are reset to UNDEF each time the page is built, so a new session starts
            // without earlier selections.
            PageCommandeCdIndex.Index = PageCommandeCdIndex.Choix.UNDEF;

            if (Properties.Settings.Default.BLUETOOTH_ON)
            {
                String strBluetoothTransfertDirectory = Properties.Settings.Default.BLUETOOTH_TRANSFER_DIRECTORY;

                try
                {
                    // The folder is created first because FileSystemWatcher rejects a directory
                    // that does not exist.
                    if (!Directory.Exists(strBluetoothTransfertDirectory))
                    {
                        Directory.CreateDirectory(strBluetoothTransfertDirectory);
                    }

                    this._FSWBluetooth = new FileSystemWatcher(strBluetoothTransfertDirectory);
                    // Events stay off here and are enabled only while detection is displayed.
                    this._FSWBluetooth.EnableRaisingEvents = false;
                }
                catch (Exception ex)
                {
                    App.LOGGER.Error("Bluetooth folder (" + strBluetoothTransfertDirectory + ")", ex);
                    // A null watcher makes every later Bluetooth check skip, so a bad folder
                    // disables Bluetooth for this page without blocking it.
                    _FSWBluetooth = null;
                }
            }

            try
            {
                // Collects, waits for finalizers, then collects again so objects released by those
                // finalizers are reclaimed too. Any failure is only logged.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
            catch (Exception ex)
            {
                App.LOGGER.Error("GC collect", ex);
            }
        }

        /// <summary>
        /// Pulls the three button captions and the child controls' texts from the current
        /// translator. It runs at load and again after a language change.
        /// </summary>
        private void Translate()
        {
            btnAlbumsPhoto.Content = App.TRANSLATOR.GetTranslation("PageAccueilBorne.btnAlbumsPhoto.Content");
            btnTiragesPhoto.Content = App.TRANSLATOR.GetTranslation("PageAccueilBorne.btnTiragesPhoto.Content");
            btnTemplatesPhoto.Content = App.TRANSLATOR.GetTranslation("PageAccueilBorne.btnTemplatesPhoto.Content");

            this.ucDetectionMediaAmovible.Translate();
            this.ucRetirerMedia.Translate();
        }

        /// <summary>
        /// Shows the detection control, stamps the start time used by the timeout, and pauses the
        /// slideshow. The EnableRaisingEvents check stops the Created handler from being attached
        /// twice when detection restarts while already active, for example after a Facebook cancel.
        /// </summary>
        private void DisplayAndStartMediaDetect()
        {
            this.ucDetectionMediaAmovible.Visibility = Visibility.Visible;

            this._TimerDetectionMedia.Tag = DateTime.Now;
            this._TimerDetectionMedia.Start();
            this._TimerAffichageDiaporama.Stop();

            // Bluetooth
            if ((this._FSWBluetooth != null) && (!this._FSWBluetooth.EnableRaisingEvents))
            {
                this._FSWBluetooth.Created += new FileSystemEventHandler(_FSWBluetooth_Created);
                this._FSWBluetooth.EnableRaisingEvents = true;
            }
        }

        /// <summary>
        /// Created is raised on a watcher thread, so the work is run synchronously on the UI thread
        /// through the application Dispatcher.
        /// </summary>
        private void _FSWBluetooth_Created(object sender, FileSystemEventArgs e)
        {
            App.Current.Dispatcher.Invoke(new Action(InvokeSelectionImageBluetooth));
        }

        /// <summary>
        /// Builds the same context as goNextStep for the chosen product type and raises
        /// NextStepEvent. It then closes detection and detaches the watcher so further files in the
        /// folder trigger nothing.
        /// </summary>
        private void InvokeSelectionImageBluetooth()
        {
            if (App.Current.MainWindow is WindowMain)
            {
                WindowMain wnd = App.Current.MainWindow as WindowMain;
                wnd.ResetController();

                if (this.ucDetectionMediaAmovible.TypeProduit == PageChoixAlbum.TypeProduit.PHOTOBOOK)
                {
                    wnd.Context = new CommandeContext(TypeCommande.ALBUM);
                    wnd.FiltresAlbums = new FilterAlbumContext();
                }
                else if (this.ucDetectionMediaAmovible.TypeProduit == PageChoixAlbum.TypeProduit.PRINTS)
                {
                    wnd.Context = new CommandeContext(TypeCommande.TIRAGE);
                    wnd.FiltresProduits = new FilterContext();
                }
                else if (this.ucDetectionMediaAmovible.TypeProduit == PageChoixAlbum.TypeProduit.TEMPLATES)
                {
                    wnd.Context = new CommandeContext(TypeCommande.TEMPLATE);
                    wnd.FiltresTemplates = new FilterTemplateContext();
                }

                // Event to notify the background to start next step
                this.RaiseEvent(new RoutedEventArgs(AbstractProcessController.NextStepEvent));
            }

            // The event arguments are null here, and the close handler does not read them.
            this.ucDetectionMediaAmovible_Close(this, null);

            if ((this._FSWBluetooth != null) && (this._FSWBluetooth.EnableRaisingEvents))
            {
                this._FSWBluetooth.EnableRaisingEvents = false;
                this._FSWBluetooth.Created -= new FileSystemEventHandler(_FSWBluetooth_Created);
            }
        }

        /// <summary>
        /// Rebuilds the page state on every visit: controller reset, language display, product
        /// layout, translations, slideshow and the first-time image load.
        /// </summary>
        private void pgAccueilBorne_Loaded(object sender, RoutedEventArgs e)
        {
            WindowMain wnd = App.Current.MainWindow as WindowMain;

            wnd.ResetController();

            // With a current language, only its flag is shown, and the hand cursor appears only
            // when there is another language to switch to. Without one, the picker opens directly
            // if more than one language exists.
            if (App.LANGUE_COURANTE != null)
            {
                this.imgLangueCourante.Source = App.LANGUE_COURANTE.ImageLangue;
                // affichage image seule
                this.imgLangueCourante.Visibility = Visibility.Visible;

                // cursor
                imgLangueCourante.Cursor = (App.LANGUES != null && App.LANGUES.Count > 1) ? Cursors.Hand : Cursors.No;
                // Laché en attente de choix     
                this.ucChoixLangue.Visibility = Visibility.Hidden;
            }
            else
            {
                this.imgLangueCourante.Visibility = Visibility.Hidden;
                this.ucChoixLangue.Visibility = (App.LANGUES != null && App.LANGUES.Count > 1) ? Visibility.Visible : Visibility.Hidden;
            }

            // A product family counts as available only when its list exists and is not empty.
            bool bAvailableAlbums = App.ENVIRONNEMENT.Albums != null && App.ENVIRONNEMENT.Albums.Count > 0;
            bool bAvailableTirages = App.ENVIRONNEMENT.Tirages != null && App.ENVIRONNEMENT.Tirages.Count > 0;
            bool bAvailableTemplates = App.ENVIRONNEMENT.Templates != null && App.ENVIRONNEMENT.Templates.Count > 0;


            // Buttons are collected in the fixed order albums, prints, templates. Unavailable ones
            // are hidden and take no grid cell.
            List<Button> lButton = new List<Button>();
            if (bAvailableAlbums)
                lButton.Add(btnAlbumsPhoto);
            else
                btnAlbumsPhoto.Visibility = Visibility.Hidden;
            if (bAvailableTirages)
                lButton.Add(btnTiragesPhoto);
            else
                btnTiragesPhoto.Visibility = Visibility.Hidden;
            if (bAvailableTemplates)
                lButton.Add(btnTemplatesPhoto);
            else
                btnTemplatesPhoto.Visibility = Visibility.Hidden;

            // The second column gets width only for two or more buttons, and the second row only
            // for three. For example, albums and templates give Count 2, column 1*, row 0.
            GridLengthConverter gl_converter = new GridLengthConverter();
            col2Products.Width = (lButton.Count > 1 ? (GridLength)gl_converter.ConvertFromString("1*") : (GridLength)gl_converter.ConvertFromString("0"));
            row2Products.Height = (lButton.Count > 2 ? (GridLength)gl_converter.ConvertFromString("1*") : (GridLength)gl_converter.ConvertFromString("0"));

            // Position in the list picks the cell: 0 goes to (0,0), 1 to (0,1), and 2 to row 1
            // spanning both columns and centred. With all three products, templates sits alone
            // centred on the second row.
            int i = 0;
            foreach (Button btn in lButton)
            {
                int indexRow = 0;
                int indexColumn = 0;
                int span = 1;
                if (i == 1)
                {
                    indexRow = 0;
                    indexColumn = 1;
                }
                if (i == 2)
                {
                    indexRow = 1;
                    indexColumn = 0;
                    span = 2;
                }
                Grid.SetColumn(btn, indexColumn);
                Grid.SetRow(btn, indexRow);
                Grid.SetColumnSpan(btn, span);
                btn.HorizontalAlignment = ((span == 2) ? HorizontalAlignment.Center : HorizontalAlignment.Stretch);

                btn.Visibility = Visibility.Visible;
                i++;
            }

            Translate();

            // When Start returns false no removal prompt is active, so the slideshow timer starts
            // now. Otherwise ucRetirerMedia_Close starts it later.
            if (!this.ucRetirerMedia.Start())
            {
                this._TimerAffichageDiaporama.Start();
            }

            // BackGroundInit
            if ((App.CONNECTED) && (!App.IMAGES_LOADED))
            {
                this.IsEnabled = false;
                // Show the Loading UserControl
                pgbLoading.Visibility = Visibility.Visible;

                // Stop thread on exit
                App.Current.Exit += new ExitEventHandler(Current_Exit);

                // Start passes no argument, so InitImages receives null. The thread is created
                // without IsBackground, so it is a foreground thread.
                Thread worker = new Thread(InitImages);
                worker.Start();

                // Handle resize
                BackupHelper.HandleAutoLoad(this);
            }
            else
            {
                // Handle resize
                BackupHelper.HandleAutoLoad(this);
            }

        }

        /// <summary>
        /// On application exit, if Backgroung thread still alive thru exception !
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Current_Exit(object sender, ExitEventArgs e)
        {
            // Only raises the shared flag. It does not stop the worker thread itself.
            App.CLOSING = true;
        }

        /// <summary>
        /// End of bakkground process for images downloading
        /// </summary>
        private void InitImagesEnd()
        {
            // Hide the Loading UserControl
            pgbLoading.Visibility = Visibility.Hidden;
            // Set Flag for Images loaded
            App.IMAGES_LOADED = true;

            // Re-enables the page disabled in pgAccueilBorne_Loaded.
            this.IsEnabled = true;

            // Handle resize
            BackupHelper.HandleAutoLoad(this);
        }

        /// <summary>
        /// Load Image from Backgound thread
        /// </summary>
        private void InitImages(object env)
        {
            // Runs on the worker thread. LoadDataImages receives this page so it can report
            // through Progression. On success InitImagesEnd is invoked on the UI thread.
            try
            {
                App myApp = (App)App.Current;
                myApp.LoadDataImages(this);
                //end of thread
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new BackgroundWorkerEndDelegate(InitImagesEnd));
            }
            catch (Exception e)
            {
                // Hide the Loading UserControl and unlock the page, images stay not loaded
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new BackgroundWorkerEndDelegate(delegate { pgbLoading.Visibility = Visibility.Hidden; this.IsEnabled = true; }));
                // On failure the page is unlocked but IMAGES_LOADED stays false, so the next
                // connected visit tries the load again.
                App.SendExceptionToWebServiceLog(e);
                if (App.LOGGER.IsErrorEnabled)
                    App.LOGGER.Error(" InitImages : Exception ! ", e);
            }

        }

        /// <summary>
        /// Must run on the UI thread because it writes a control's text.
        /// </summary>
        private void Progres(String texte)
        {
            pgbLoading.txtProgression.Text = texte;
        }

        /// <summary>
        /// Safe to call from the worker thread. For texte "Photos", valeur 3 and maximum 10 it
        /// shows "Photos - 3 / 10". Invoke is synchronous, so the caller waits until the text is
        /// set.
        /// </summary>
        public void Progression(String texte, int valeur, int maximum)
        {
            // Mettre à jour la barre de progression via le thread de dessin (dispatcher) car c'est un composent graphique (voir aussi TelechargeCliche)
            MontrerProgres mp = new MontrerProgres(Progres);
            this.Dispatcher.Invoke(DispatcherPriority.Normal, mp, texte + " - " + valeur + " / " + maximum);
        }

        /// <summary>
        /// User control event for Language selection process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucChoixLangue_EventLangueSelectionChanged(object sender, LangueSelectionEventArgs e)
        {
            // The language is applied only when its resource file exists on disk and differs from
            // the current one. In every case the picker is then hidden and the flag shown, so a
            // missing file or the same choice acts as a cancel.
            if (e != null && e.SelectedLangue != null)
            {
                // Recheck now if resource file is present on local filesystem
                if (File.Exists(e.SelectedLangue.ResourcesFile))
                {
                    string strPathResourceFile = e.SelectedLangue.PathResourcesFile;

                    if ((App.LANGUE_COURANTE == null) || (App.LANGUE_COURANTE != e.SelectedLangue))
                    {
                        // The new translator is built and installed before the old one's resources
                        // are released, so App.TRANSLATOR never refers to a released translator.
                        TelriTiaTranslator oNewTranslator = new TelriTiaTranslator(strPathResourceFile);
                        TelriTiaTranslator oOldTranslator = App.TRANSLATOR;
                        // Replace new Translator
                        App.TRANSLATOR = oNewTranslator;
                        // Change Singleton (backoffice uses this)
                        App.LANGUE_COURANTE = e.SelectedLangue;
                        // Refresh image 
                        this.imgLangueCourante.Source = e.SelectedLangue.ImageLangue;

                        // Must remove old isolation storage (resources in .resx)
                        // Release isolated store resources dynamically so we can have smaller footprint
                        oOldTranslator.TranslatorManager.ReleaseAllResources();
                        // Update Application Setting
                        // Application Config Default properties access thru Settings.Default
                        string strConfigurationFilename = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "TelriTia.exe.config");
                        // Calculate relative path of resources
                        strPathResourceFile = e.SelectedLangue.PathResourcesFile.Replace(System.Windows.Forms.Application.StartupPath + System.IO.Path.DirectorySeparatorChar, "");
                        // Set the ressource path So TelriTiaTranslator can retrieve including Picture file.
                        PBclientUtil.SetApplicationSettings(strConfigurationFilename, "TelriTia", "RESOURCE_PATH", strPathResourceFile);
                        // Translate the page
                        Translate();
                    }
                }
            }

            // Reached for every call, including a null or missing selection.
            ucChoixLangue.Visibility = Visibility.Hidden;
            imgLangueCourante.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Click on lagnguage icone
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgLangueCourante_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the picker only when there is more than one language, matching the cursor
            // chosen at load.
            if (App.LANGUES != null && App.LANGUES.Count > 1)
            {
                // select language with cancel enable
                ucChoixLangue.Visibility = Visibility.Visible;
                imgLangueCourante.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Records the product type read later by goNextStep, KioskBackupDetection and the
        /// Bluetooth path. It empties the temporary folders and then starts waiting for media.
        /// </summary>
        private void btnAlbumsPhoto_Click(object sender, RoutedEventArgs e)
        {
            this.ucDetectionMediaAmovible.TypeProduit = PageChoixAlbum.TypeProduit.PHOTOBOOK;

            App.CleanTempFolders();

            this.DisplayAndStartMediaDetect();
        }

        /// <summary>
        /// Same sequence as the albums button, for prints.
        /// </summary>
        private void btnTiragesPhoto_Click(object sender, RoutedEventArgs e)
        {
            this.ucDetectionMediaAmovible.TypeProduit = PageChoixAlbum.TypeProduit.PRINTS;

            App.CleanTempFolders();

            this.DisplayAndStartMediaDetect();
        }

        /// <summary>
        /// Same sequence as the albums button, for templates.
        /// </summary>
        private void btnTemplatesPhoto_Click(object sender, RoutedEventArgs e)
        {
            this.ucDetectionMediaAmovible.TypeProduit = PageChoixAlbum.TypeProduit.TEMPLATES;

            App.CleanTempFolders();

            this.DisplayAndStartMediaDetect();
        }

        /// <summary>
        /// Gives the anonymous method below a concrete delegate type so Dispatcher.Invoke can take
        /// it.
        /// </summary>
        private delegate void DisplayImagesDelegate();

        #region TIMER

        /// <summary>
        /// Runs on a thread-pool thread every interval. Once the scroller's folder has images, it
        /// shows the scroller at Render priority and stops the timer until ucDefileImages_Close
        /// restarts it. With an empty folder it simply fires again next interval. Exceptions are
        /// sent to the web service log and not rethrown.
        /// </summary>
        private void TimerAffichageDiaporama_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (!this.ucDefileImages.IsFolderEmpty())
                {
                    base.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, (PageAccueilBorne.DisplayImagesDelegate)delegate
                    {
                        ucDefileImages.Visibility = Visibility.Visible;
                        this._TimerAffichageDiaporama.Stop();
                    });
                }
            }
            catch (Exception ex)
            {
                App.SendExceptionToWebServiceLog(ex);
            }
        }

        /// <summary>
        /// The timeout is checked first. If DELAY_INSERT_MEDIA_S is 60 and the tick comes 61 s
        /// after the stamp in Tag, detection closes. A null Tag, set by OnFacebookStart, skips this
        /// check.
        /// </summary>
        private void TimerDetectionMedia_Tick(object sender, EventArgs e)
        {
            if ((this._TimerDetectionMedia.Tag != null) && (this._TimerDetectionMedia.Tag is DateTime))
            {
                DateTime prevTick = (DateTime)this._TimerDetectionMedia.Tag;
                TimeSpan ts = DateTime.Now.Subtract(prevTick);

                if (ts.TotalSeconds > Properties.Settings.Default.DELAY_INSERT_MEDIA_S)
                {
                    this.ucDetectionMediaAmovible_Close(sender, null);
                    return;
                }
            }

            // Filled by GetNewMediaAmovible through ref and then handed to the WPD search.
            List<MediaUtils.PBDriveInfo> currMedias = null;


            // Only the first new drive that is ready is used. If a kiosk backup was loaded from
            // it, goNextStep is skipped because the backup already set up the session. Either way
            // detection closes.
            foreach (MediaUtils.PBDriveInfo medPresent in MediaUtils.GetNewMediaAmovible(ref this.m_prevMedias, ref currMedias, false, false))
            {
                if (medPresent.IsReady)
                {
                    // Detect if a kiosk backup is present if yes switch to normal backup import
                    if (!this.KioskBackupDetection(medPresent) && App.Current.MainWindow is WindowMain)
                    {
                        // Next
                        this.goNextStep();
                    }

                    // Stop
                    this.ucDetectionMediaAmovible_Close(sender, null);
                    return;
                }
            }

            // Devices are tried in turn. A device whose OpenDevice throws is logged and the next
            // one is tried, and the first that opens moves on to the next step.
            foreach (String devID in WPDutils.GetNewDevices(ref this.m_prevWPDdevices, currMedias, false))
            {
                try
                {
                    WPDutils.OpenDevice(devID);

                    // pas besoin de CurrentDirectory pour WPD 
                    App.LOGGER.Info(" TimerDetectionMedia_Tick : WPD device detected : " + devID);

                    if (App.Current.MainWindow is WindowMain)
                    {
                        // Next
                        this.goNextStep();
                    }

                    // Stop
                    this.ucDetectionMediaAmovible_Close(sender, null);
                    break;
                }
                catch (Exception ex)
                {
                    App.SendExceptionToWebServiceLog(ex);
                    if (App.LOGGER.IsErrorEnabled)
                        App.LOGGER.Error(" TimerDetectionMedia_Tick : Exception ! ", ex);
                }
            }
        }

        #endregion TIMER

        /// <summary>
        /// Detect a kiosk backup folder at the volume root and load it
        /// </summary>
        /// <param name="dInfo"></param>
        /// <returns></returns>
        private bool KioskBackupDetection(MediaUtils.PBDriveInfo dInfo)
        {
            // pour une raison quelconque, ceci est null en sortie de page ou quand le backoffice est ouvert
            if (!(App.Current.MainWindow is WindowMain))
                return false;

            WindowMain wndM = App.Current.MainWindow as WindowMain;
            TypeCommande typeCde;

            // Any product type other than PHOTOBOOK or TEMPLATES maps to TIRAGE.
            if (ucDetectionMediaAmovible.TypeProduit == PageChoixAlbum.TypeProduit.PHOTOBOOK)
                typeCde = TypeCommande.ALBUM;
            else if (ucDetectionMediaAmovible.TypeProduit == PageChoixAlbum.TypeProduit.TEMPLATES)
                typeCde = TypeCommande.TEMPLATE;
            else
                typeCde = TypeCommande.TIRAGE;


            // The backup is looked up on the drive for the current photographer and for the order
            // type derived above.
            string p = BackupHelper.KioskSavePathDetect(dInfo.Name, App.ENVIRONNEMENT.Photographe.Id, typeCde);

            // rien à faire
            if (string.IsNullOrEmpty(p))
                return false;

            // The marker sits beside the backup. For p "X\save" it is "X\save.ldd".
            string loadedMarker = p + ".ldd";

            // le fichier on existe car déjà traité par la backup de kiosk
            if (File.Exists(loadedMarker))
                return false;

            // The controller is reset before the load so the backup starts from a fresh process.
            wndM.ResetController();
            // tenter le chargement
            if (!wndM.KioskBackupLoad(p))
                return false;

            // indiquer que la dernière session a bien été chargé
            using (new FileStream(loadedMarker, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
            { }

            return true;
        }

        /// <summary>
        /// Resets the controller, installs a fresh order context and matching filter for the chosen
        /// product type, then raises the routed NextStepEvent. For a type outside the three cases
        /// the event is still raised, with no new context set.
        /// </summary>
        private void goNextStep()
        {
            // pour une raison quelconque, ceci est null en sortie de page ou quand le backoffice est ouvert
            if (!(App.Current.MainWindow is WindowMain))
                return;

            // Call Backgound Controller 
            WindowMain wnd = App.Current.MainWindow as WindowMain;
            wnd.ResetController();

            if (this.ucDetectionMediaAmovible.TypeProduit == PageChoixAlbum.TypeProduit.PHOTOBOOK)
            {
                wnd.Context = new CommandeContext(TypeCommande.ALBUM);
                wnd.FiltresAlbums = new FilterAlbumContext();
            }
            else if (this.ucDetectionMediaAmovible.TypeProduit == PageChoixAlbum.TypeProduit.PRINTS)
            {
                wnd.Context = new CommandeContext(TypeCommande.TIRAGE);
                wnd.FiltresProduits = new FilterContext();
            }
            else if (this.ucDetectionMediaAmovible.TypeProduit == PageChoixAlbum.TypeProduit.TEMPLATES)
            {
                wnd.Context = new CommandeContext(TypeCommande.TEMPLATE);
                wnd.FiltresTemplates = new FilterTemplateContext();
            }

            // Event to notify the background to start next step
            this.RaiseEvent(new RoutedEventArgs(AbstractProcessController.NextStepEvent));
        }

        /// <summary>
        /// Closing the scroller re-arms the slideshow so it reappears after the next idle interval.
        /// </summary>
        private void ucDefileImages_Close(object sender, RoutedEventArgs e)
        {
            this._TimerAffichageDiaporama.Start();
        }

        /// <summary>
        /// Common exit of every detection path: timeout, media found, Bluetooth file, Facebook
        /// import and the control's own Close event. Tag is left unchanged, and the next
        /// DisplayAndStartMediaDetect overwrites it.
        /// </summary>
        private void ucDetectionMediaAmovible_Close(object sender, RoutedEventArgs e)
        {
            // Cacher le UC de sélection des Médias
            this.ucDetectionMediaAmovible.Hide();

            // Arreter le timer de temporisation de sélection
            this._TimerDetectionMedia.Stop();

            // Ré-afficher la diapo
            this._TimerAffichageDiaporama.Start();
        }

        /// <summary>
        /// Stops both timers, detaches their handlers and nulls them, and does the same for the
        /// watcher and the detection control's links. The page keeps no timer or event source after
        /// it leaves.
        /// </summary>
        private void pgAccueilBorne_Unloaded(object sender, RoutedEventArgs e)
        {
            // Timer
            if (this._TimerAffichageDiaporama != null)
            {
                this._TimerAffichageDiaporama.Stop();
                this._TimerAffichageDiaporama.Elapsed -= new System.Timers.ElapsedEventHandler(TimerAffichageDiaporama_Elapsed);
                this._TimerAffichageDiaporama = null;
            }

            if (this._TimerDetectionMedia != null)
            {
                this._TimerDetectionMedia.Stop();
                this._TimerDetectionMedia.Tick -= new EventHandler(TimerDetectionMedia_Tick);
                this._TimerDetectionMedia = null;
            }

            // clean	
            this.ucDetectionMediaAmovible.Interface = null;
            this.ucDetectionMediaAmovible.Close -= new RoutedEventHandler(ucDetectionMediaAmovible_Close);

            if (this._FSWBluetooth != null)
            {
                if (this._FSWBluetooth.EnableRaisingEvents)
                {
                    this._FSWBluetooth.EnableRaisingEvents = false;
                    this._FSWBluetooth.Created -= new FileSystemEventHandler(_FSWBluetooth_Created);
                }

                this._FSWBluetooth = null;
            }

            try
            {
                // Removes the Exit subscription added during the first-time image load. Any error
                // is only logged.
                App.Current.Exit -= new ExitEventHandler(Current_Exit);
            }
            catch (Exception ex)
            {
                App.LOGGER.Error("PageAccueilBorne unload", ex);
            }
            
            WpfUtil.WPFclean(this);
        }

        /// <summary>
        /// Closes the main window when the press on the bottom-left rectangle lasted at least 5 s.
        /// </summary>
        private void rectBottomLeft_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            this._TimeMouseDown = DateTime.Now;
        }

        private void rectBottomLeft_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            TimeSpan ts = DateTime.Now.Subtract(_TimeMouseDown);
            if (ts.TotalSeconds >= 5)
            {
                App.Current.MainWindow.Close();
            }
        }

        /// <summary>
        /// Besides the shared press time, records a separate press time for each corner rectangle
        /// so each tap's length can be measured on release.
        /// </summary>
        private void pgAccueilBorne_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            this._TimeMouseDown = DateTime.Now;
            if (sender == this.rectTopLeft)
                this._TimeMouseDownTop = DateTime.Now;
            if (sender == this.rectBottomRight)
                this._TimeMouseDownBottom = DateTime.Now;
        }

        /// <summary>
        /// Closes the main window after the taps top-left, bottom-right, top-left, bottom-right,
        /// each under 500 ms. Counts go Top 1, Bottom 1, Top 2, then Bottom 2, which triggers the
        /// close. A top tap counts only when the counts are equal and a bottom tap only when it
        /// trails, so repeating one corner adds nothing. More than 1 s since the last quick tap
        /// resets both counts before this release is counted.
        /// </summary>
        private void pgAccueilBorne_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            TimeSpan ts0 = DateTime.Now.Subtract(this._LastTimeMouseUp);
            if (ts0.TotalMilliseconds > 1000)
            {
                this._NbClickTop = 0;
                this._NbClickBottom = 0;
            }
            if (sender == this.rectTopLeft)
            {
                TimeSpan ts = DateTime.Now.Subtract(this._TimeMouseDownTop);
                if (ts.TotalMilliseconds < 500)
                {
                    if (this._NbClickTop == this._NbClickBottom)
                    {
                        this._NbClickTop++;
                    }
                    this._LastTimeMouseUp = DateTime.Now;
                }
            }
            if (sender == this.rectBottomRight)
            {
                TimeSpan ts = DateTime.Now.Subtract(this._TimeMouseDownBottom);
                if (ts.TotalMilliseconds < 500)
                {
                    if (this._NbClickTop > this._NbClickBottom)
                    {
                        this._NbClickBottom++;
                    }
                    this._LastTimeMouseUp = DateTime.Now;
                }
            }
            if (this._NbClickBottom == 2)
            {
                App.Current.MainWindow.Close();
            }
        }

        #region IUCFacebookButton Membres

        /// <summary>
        /// A cancelled Facebook import returns to waiting for media with a fresh timeout stamp,
        /// then unlocks the debounced button.
        /// </summary>
        void IUCFacebookButton.OnFacebookCancel()
        {
            // Restart medias detection
            DisplayAndStartMediaDetect();
            // Unlock the button
            TelriTia.DebounceButton.ClickRestart();
        }

        /// <summary>
        /// Clears the timeout stamp and stops polling so media detection and its timeout pause
        /// while the Facebook import runs.
        /// </summary>
        void IUCFacebookButton.OnFacebookStart()
        {
            this._TimerDetectionMedia.Tag = null;
            this._TimerDetectionMedia.Stop();
            // Unlock the button
            TelriTia.DebounceButton.ClickRestart();
        }

        /// <summary>
        /// Moves to the next step and closes detection first. A null graph means the import was
        /// cancelled. Otherwise the result goes to the main window's content if that content
        /// implements IUCFacebookButton, or is stored in facebookRoot if it does not. Every branch
        /// unlocks the debounced button.
        /// </summary>
        void IUCFacebookButton.OnFacebookImportOk(FacebookGraph graph, FacebookAlbums albums)
        {
            // Next
            goNextStep();
            this.ucDetectionMediaAmovible_Close(this, null);

            // Fb canceled
            if (graph == null)
            {
                // Unlock the button
                TelriTia.DebounceButton.ClickRestart();
                return;
            }

            IUCFacebookButton oFacebook = App.Current.MainWindow.Content as IUCFacebookButton;
            if (null == oFacebook)
            {
                App.Current.facebookRoot = albums;
                // Unlock the button
                TelriTia.DebounceButton.ClickRestart();
                return;
            }

            oFacebook.OnFacebookImportOk(graph, albums);
            // Unlock the button
            TelriTia.DebounceButton.ClickRestart();
        }

        /// <summary>
        /// Gives the Facebook control this page as its caller.
        /// </summary>
        Page IUCFacebookButton.FacebookCallingPage()
        {
            return this;
        }

        #endregion

        /// <summary>
        /// Continue slideshow and media detection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucRetirerMedia_Close(object sender, RoutedEventArgs e)
        {
            // Closing the media removal prompt starts the slideshow that pgAccueilBorne_Loaded
            // left stopped while the prompt was shown.
            this._TimerAffichageDiaporama.Start();
        }

    }
}
