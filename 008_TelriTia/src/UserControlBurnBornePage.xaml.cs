/*
 * Runs a kiosk CD/DVD burn of an order's images on a worker thread and reflects its progress on
 * this page. Loading the page starts the thread, which fills a CDburner from CmdCtx, then loops:
 * it waits for a disc, burns it, and ejects it on failure, until the burner has nothing left. The
 * worker and the UI share plain bool flags: the buttons set stop and detect requests that the
 * worker polls, and the worker sets waiting and terminated states that the buttons read. Every
 * screen change from the worker goes through a synchronous Dispatcher.Invoke, so the worker blocks
 * until the UI method, including any error message box, returns.
 */
using Zenrotix.Tools.CDburner;
using Zenrotix.Tools.CDburner.Imapi2;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.TelriTia.Tools;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Threading;

namespace TelriTia
{
    #region class UserControlBurnBornePage
    /// <summary>
    /// Logique d'interaction pour UserControlBurnBornePage.xaml
    /// </summary>
    public partial class UserControlBurnBornePage : System.Windows.Controls.Page, CDburner.IProgress
    {
        /// <summary>
        /// Owner page: it wraps every message box in a lock, receives the cancel and next
        /// notifications, and its isDlgLocked state decides whether an unload stops the burn.
        /// </summary>
        public UserControlImprBorneLock UCparent { get; set; }
        /// <summary>
        /// Order to burn; it is handed to the worker when the thread starts, so it has to be set
        /// before the page is loaded.
        /// </summary>
        public CommandeContext CmdCtx { get; set; }

        public UserControlBurnBornePage()
        {
            InitializeComponent();
        }

        ~UserControlBurnBornePage()
        {
        }

        #region Page events
        private void UserControlBurnBornePage_Loaded(object sender, RoutedEventArgs e)
        {
            // A page that already has a worker is being loaded again, so the running burn and its
            // screen state are kept instead of being reset and restarted.
            if (m_thread != null) return;

            Header.Visibility = Visibility.Hidden;
            rowBandeau.Height = new GridLength(5.0);
            recBordure.Stroke = Brushes.DarkBlue;
            recBordure.StrokeThickness = 0.0;

            btnBurnStop.Content = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.btnBurnCancel", "Cancel burn");
            btnSuivant.Content = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.btnBurnStart", "Start burn");
            labelBurnStatus.Text = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.labelBurnStatus.Text.Start", "Please wait.\n\nCD/DVD burn process is preparing data...\n");
            lblMediaDetectedLabel.Content = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.lblMediaDetectedLabel.Content", "Media detected");
            lblMediaCountRequiredLabel.Content = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.lblMediaCountRequiredLabel.Content", "Media count required");
            lblBurnElapsedTimeLabel.Content = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.lblBurnElapsedTimeInfo.Content", "Elapsed time");
            lblBurnEstimatedTimeLabel.Content = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.lblBurnEstimatedTimeLabel.Content", "Estimated time");
            lblMediaDetectedInfo.Content = "-";
            lblBurnElapsedTimeInfo.Content = "-";
            lblBurnEstimatedTimeInfo.Content = "-";
            lblMediaCountRequiredInfo.Content = "-";
            prgBar.Value = 0.0;
            // Start burn stays hidden until the worker reaches its first wait for a disc.
            btnSuivant.Visibility = Visibility.Hidden;

            // The labels above are reset before the worker starts, because the worker's first
            // Invoke can overwrite them at once.
            threadStart();
        }

        private void btnBurnStop_Click(object sender, RoutedEventArgs e)
        {
            using (new UserControlImprBorneLock_InDlg(UCparent))
            {
                // While no disc is being processed the button means cancel: the whole job is
                // dropped by aborting the worker, with nothing to eject.
                if (burnWaitingMedia)
                {
                    if (MessageBox.Show(
                            App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.CancelConfirmMessage", "Do you really want to abandon the burning of CD/DVD?"),
                            App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.CancelConfirmTitle", "Photo&Book burning process"),
                            MessageBoxButton.YesNo) != MessageBoxResult.Yes) return;
                    // The message box is modal but the worker keeps running, so detection may have
                    // begun while it was open; in that case the cancel is not applied.
                    if (!burnWaitingMedia) return;
                    threadStop();
                    // Lets the owner leave this page after the cancel.
                    UCparent.OnImprBorneLockCancel(this);
                    return;
                }

                // Otherwise a disc is being detected or burned, so the button only asks for a
                // stop, which the burner picks up through the IProgress callbacks.
                if (MessageBox.Show(
                        App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.StopConfirmMessage", "Do you really want to stop the burning process?"),
                        App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.StopConfirmTitle", "Photo&Book burning process"),
                        MessageBoxButton.YesNo) != MessageBoxResult.Yes) return;
                btnBurnStop.Visibility = Visibility.Hidden;
                // Hiding the button first keeps a second stop request from being sent for the same
                // disc.
                burnStopAsk();
            }
        }

        private void btnSuivant_Click(object sender, RoutedEventArgs e)
        {
            // Once uiBurnDone has run, this button moves on to the next step; before that it is
            // Start burn, which requests an immediate disc detection.
            if (burnTerminated)
            {
                UCparent.OnImprBorneLockNext(this);
                return;
            }
            // Hidden so that a second click cannot queue another detection while this one is
            // pending.
            btnSuivant.Visibility = Visibility.Hidden;
            burnNewMedia();
        }

        private void UserControlBurnBornePage_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void UserControlBurnBornePage_Unloaded(object sender, RoutedEventArgs e)
        {
            // When the owner reports isDlgLocked the unload is ignored, so the worker and the
            // owner link survive while the page is briefly unloaded.
            if ((UCparent != null) && UCparent.isDlgLocked) return;
            // Aborts the worker before UCparent is cleared, because the worker's UI callbacks use
            // UCparent.
            threadStop();
            UCparent = null;
            WpfUtil.WPFclean(this);
        }
        #endregion

        #region Thread
        /// <summary>
        /// Worker running ThreadBurnProcess; null when none has been started or after threadStop.
        /// </summary>
        private Thread m_thread;
        private void threadStart()
        {
            threadStop();
            Thread t = new Thread(new ParameterizedThreadStart(ThreadBurnProcess));
            // The worker runs in a multithreaded apartment; the burner objects it creates live on
            // that thread.
            t.SetApartmentState(ApartmentState.MTA);
            t.Start(CmdCtx);
            m_thread = t;
        }
        private void threadStop()
        {
            if (m_thread == null) return;
            try
            {
                // Abort raises ThreadAbortException inside the worker, and the catch blocks in
                // ThreadBurnProcess rethrow it rather than treating it as a burn error.
                if (m_thread.IsAlive) m_thread.Abort();
            }
            catch (Exception ex)
            {
                App.LOGGER.Error("UserControlBurnBornePage.threadStop failed", ex);
            }
            // Cleared even if Abort failed, so the next Loaded or threadStart does not take the
            // page for one that is still busy.
            m_thread = null;            
        }
        /// <summary>
        /// Worker body. env is the CmdCtx captured by threadStart. Any failure outside the per-disc
        /// loop ends the job with a single error box passed a null burner.
        /// </summary>
        private void ThreadBurnProcess(object env)
        {
            CommandeContext ctx = (CommandeContext)env;
            try
            {
                using (CDburner burner = new CDburner())
                {
                    // get close media / verification level parameters
                    try
                    {
                        // CloseMedia is set before the verification level is parsed, so a bad
                        // level setting still leaves it applied.
                        burner.CloseMedia = global::TelriTia.Properties.Settings.Default.CDBURN_CLOSEMEDIA;
                        string val = global::TelriTia.Properties.Settings.Default.CDBURN_VERIFLEVEL;
                        // Matching ignores case. An empty setting or "None" gives None, and
                        // "Quick" or "Full" select those levels. Any other text, such as "fast",
                        // throws; the catch below only logs it, and the burner keeps its own
                        // default level.
                        if (string.IsNullOrEmpty(val) || string.Compare(val, "None", true) == 0) burner.VerificationLevel = CDburner.BurnVerif.None;
                        else if (string.IsNullOrEmpty(val) || string.Compare(val, "Quick", true) == 0) burner.VerificationLevel = CDburner.BurnVerif.Quick;
                        else if (string.IsNullOrEmpty(val) || string.Compare(val, "Full", true) == 0) burner.VerificationLevel = CDburner.BurnVerif.Full;
                        else throw new Exception("Invalid verification level (" + val + "), it should be none, quick or full");
                    }
                    catch (Exception ex)
                    {
                        App.LOGGER.Error("UserControlBurnBornePage.ThreadBurnProcess.Init", ex);
                    }

                    // add all media to burn
                    if ((ctx.TypeCommande == Commande.TypeCommande.MC) || (ctx.TypeCommande == Commande.TypeCommande.NASTiragePapier))
                    {
                        // MC and NASTiragePapier orders burn the flat list of selected images,
                        // each added with its path and file name.
                        foreach (ImageFile f in ctx.ImagesSelectionnees)
                        {
                            burner.MediaAdd(new CDburner.MediaFile(f.Path, f.Filename));
                        }
                    }
                    // Tirage orders burn one file for every format entry of every image group, so
                    // an image ordered in three formats is added three times.
                    if (ctx.TypeCommande == Commande.TypeCommande.Tirage)
                    {
                        foreach (ImageTirageGroupData grpData in ctx.ImagesSelectionneesTirage)
                        {
                            foreach (ImageTirageData imgData in grpData.LstFormats)
                            {
                                burner.MediaAdd(new CDburner.MediaFile(imgData.ImageFile.Path, imgData.ImageFile.Filename));
                            }
                        }
                    }
                    // An order with no files ends here; the outer catch shows the error, and
                    // uiBurnDone is never reached.
                    if (!burner.MediaToBurn) throw new Exception("Nothing to burn !!");

                    // process all burnable media
                    while (burner.MediaToBurn)
                    {
                        // Each disc has its own try, so one failed disc shows an error and the
                        // loop goes on while burner.MediaToBurn stays true.
                        try
                        {
                            // wait for media
                            threadBurnWaitForNewMedia(burner);
                            // burn media
                            try
                            {
                                // A stop asked after the disc was detected, or any Burn result
                                // other than Ok, is turned into an exception so that the eject
                                // path below runs.
                                if ( m_burnStopAsked || (burner.Burn(this) != CDburner.BurnRet.Ok)) throw new eCDburner("Burn process stopped by user");
                            }
                            catch
                            {
                                // The last disc is marked with MediaToBurnCancelLast, then the
                                // drive ejects it; a failure here is only logged so the original
                                // error still reaches the user.
                                try
                                {
                                    // eject media
                                    burner.MediaToBurnCancelLast();
                                    burner.ActiveDrive.EjectMedia();
                                }
                                catch (Exception e)
                                {
                                    App.LOGGER.Error("UserControlBurnBornePage.ThreadBurnProcess.EjectMedia", e);
                                }
                                // Rethrows the burn error and not the eject error.
                                throw;
                            }
                        }
                        catch (Exception ex)
                        {
                            // An abort from threadStop must leave the thread and is never shown as
                            // a burn error.
                            if (ex is ThreadAbortException) throw;
                            // This blocks until the user closes the error box, then the loop waits
                            // for a new disc.
                            threadBurnError(burner, ex);
                        }
              
                    }

                    // stop done
                    threadBurnDone(burner);
                }
            }
            catch (Exception ex)
            {
                App.LOGGER.Error("UserControlBurnBornePage.ThreadBurnProcess", ex);
                // A ThreadAbortException is logged too, then rethrown with no error box.
                if (ex is ThreadAbortException) throw;
                threadBurnError(null, ex);
            }
        }
        #endregion

        #region Burn Waiting Status
        /// <summary>
        /// Set by the worker only while it sits between detection attempts; btnBurnStop_Click uses
        /// it to choose between cancelling the job and stopping a disc.
        /// </summary>
        private bool m_burnWaitingMedia = false;
        /// <summary>
        /// Set on the UI thread by uiBurnDone; it turns Start burn into the button that leaves the
        /// page.
        /// </summary>
        private bool m_burnTerminated = false;
        /// <summary>
        /// Set by the Start burn click and cleared by the worker when it acts on it.
        /// </summary>
        private bool m_burnDetectMediaAsked = false;
        /// <summary>
        /// Set by the stop button; the worker clears it at the start of each wait, and
        /// uiBurnWaitForNewMediaReset clears it after a failed detection.
        /// </summary>
        private bool m_burnStopAsked = false;
        private bool burnWaitingMedia
        {
            get { return m_burnWaitingMedia;  }
        }
        private bool burnTerminated
        {
            get { return m_burnTerminated; }
        }

        #endregion

        #region Burn Command
        /// <summary>
        /// Only raises the flag; the burner sees it on its next CanContinue or SignalProgress call,
        /// and the check before Burn sees it too.
        /// </summary>
        private void burnStopAsk()
        {
            m_burnStopAsked = true;
        }
        /// <summary>
        /// Consumed within about 300 ms by the polling loop in threadBurnWaitForNewMedia.
        /// </summary>
        private void burnNewMedia()
        {
            m_burnDetectMediaAsked = true;
        }
        #endregion

        #region Thread Updates
        private delegate void BurnDoneDelegate(CDburner burner);
        /// <summary>
        /// Synchronous: the worker waits here until the error box is closed.
        /// </summary>
        private void threadBurnError(CDburner burner, Exception ex)
        {
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new BurnErrorDelegate(uiBurnError), burner, ex);
        }
        private delegate void BurnErrorDelegate(CDburner burner, Exception ex);
        /// <summary>
        /// Called on the worker once burner.MediaToBurn is false, before the burner is disposed.
        /// </summary>
        private void threadBurnDone(CDburner burner)
        {
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new BurnDoneDelegate(uiBurnDone), burner);
        }

        private delegate void BurnWaitStartDelegate(CDburner burner);
        private delegate void BurnWaitEndDelegate(CDburner burner);
        /// <summary>
        /// Blocks the worker until burner.DetectMedia returns true. It tries at once, then every 10
        /// seconds, and also within 300 ms of a Start burn click; only a detection or an abort ends
        /// it. For example, a first failed try at 0 s is followed by automatic tries at about 10 s,
        /// 20 s, and so on, and a click at 4 s adds a try at about 4.3 s that restarts the 10
        /// second count.
        /// </summary>
        private void threadBurnWaitForNewMedia(CDburner burner)
        {
            // MinValue marks "never tried", which forces the first detection at once.
            DateTime lastDetectTime = DateTime.MinValue;
            TimeSpan waitDelay = TimeSpan.FromSeconds(10);
            // Clearing the stop flag here keeps a stop asked during the previous disc from
            // cancelling this one.
            m_burnWaitingMedia = true;
            m_burnStopAsked = false;
            try
            {
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new BurnWaitStartDelegate(uiBurnWaitForNewMediaStart), burner);
                while (true)
                {
                    // Compared in ticks: 10 seconds is 100,000,000 ticks since the last failed
                    // try.
                    if ((lastDetectTime == DateTime.MinValue) || ((DateTime.Now.Ticks - lastDetectTime.Ticks) >= waitDelay.Ticks))
                    {
                        // Waiting is false during detection, so a stop click now only raises the
                        // stop flag and does not abort the thread.
                        m_burnWaitingMedia = false;
                        if (burner.DetectMedia(this))
                            break;

                        m_burnWaitingMedia = true;
                        Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new BurnWaitEndDelegate(uiBurnWaitForNewMediaReset), burner);
                        lastDetectTime = DateTime.Now;
                        continue;
                    }

                    // A click from the UI is handled like a timed try, and it also restarts the 10
                    // second count.
                    if (m_burnDetectMediaAsked)
                    {
                        m_burnDetectMediaAsked = false;
                        m_burnWaitingMedia = false;
                        if (burner.DetectMedia(this))
                            break;

                        m_burnWaitingMedia = true;
                        Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new BurnWaitEndDelegate(uiBurnWaitForNewMediaReset), burner);
                        lastDetectTime = DateTime.Now;
                    }

                    // Sets how fast the loop notices a click, at the cost of about three wake-ups
                    // a second.
                    Thread.Sleep(300);
                }
            }
            finally
            {
                // In the finally so that an abort or a DetectMedia exception never leaves the page
                // in the waiting state.
                m_burnWaitingMedia = false;
            }
            // Reached only after a disc was detected; it switches the screen to its burning state.
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new BurnWaitEndDelegate(uiBurnWaitForNewMediaEnd), burner);


        }
        #endregion
        #region IProgress Callback methods
        /// <summary>
        /// Last task type and write action shown in the status text; uiBurnSignalProgress rebuilds
        /// the text only when one of them changes.
        /// </summary>
        private CDburner.ProgressData.TaskType m_prgTasktype = CDburner.ProgressData.TaskType._modanTaskTypeNone;
        private IMAPI_FORMAT2_DATA_WRITE_ACTION m_prgWriteAction = IMAPI_FORMAT2_DATA_WRITE_ACTION.CalibratingPower;

        /// <summary>
        /// The burner asks this to decide whether to go on; the stop flag is the only input.
        /// </summary>
        CDburner.BurnRet CDburner.IProgress.CanContinue(CDburner burner)
        {
            return (m_burnStopAsked) ? CDburner.BurnRet.StopRequested : CDburner.BurnRet.Ok;
        }

        /// <summary>
        /// Returns StopRequested without updating the screen once a stop is asked; otherwise it
        /// pushes the progress data to the UI and waits for that update.
        /// </summary>
        CDburner.BurnRet CDburner.IProgress.SignalProgress(CDburner burner, CDburner.ProgressData data)
        {
            if (m_burnStopAsked) return CDburner.BurnRet.StopRequested;

            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new BurnSignalProgressDelegate(uiBurnSignalProgress), burner, data);
            return CDburner.BurnRet.Ok;
        }

        /// <summary>
        /// Forwarded to the UI thread with the same synchronous Invoke as the other callbacks.
        /// </summary>
        void CDburner.IProgress.NewMediaDetected(CDburner burner)
        {
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new BurnWaitStartDelegate(uiBurnNewMediaDetected), burner);
        }

        /// <summary>
        /// Switches the stop button to Stop burn while the previous file system is being imported.
        /// </summary>
        void CDburner.IProgress.ImportFileSystemStarted(CDburner burner)
        {
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new BurnWaitStartDelegate(uiImportFileSystemStarted), burner);
        }

        private delegate void BurnSignalProgressDelegate(CDburner burner, CDburner.ProgressData data);

        #endregion
        #region UI Updates
        /// <summary>
        /// Runs on the UI thread; burner may be null when the error came from outside the per-disc
        /// loop.
        /// </summary>
        private void uiBurnError(CDburner burner, Exception ex)
        {
            using (new UserControlImprBorneLock_InDlg(UCparent))
            {
                string msg = ex.Message;
                // Adds one level of inner exception to the text; deeper levels are not shown.
                if (ex.InnerException != null) msg += "\n" + ex.InnerException.Message;
                MessageBox.Show(
                    App.TRANSLATOR.GetTranslationDflt(
                        "UserControlBurnBornePage.BurnErrorMessage",
                        "An error occured during burn process !\n\nError details:\n{0}",new object[]{msg}),
                    App.TRANSLATOR.GetTranslationDflt(
                        "UserControlBurnBornePage.BurnErrorTitle", 
                        "Photo&Book burning error"), 
                    MessageBoxButton.OK, 
                    MessageBoxImage.Error);
            }
        }

        private void uiBurnDone(CDburner burner)
        {
            // The flag is set before the button is shown, so the first click already goes to
            // OnImprBorneLockNext.
            m_burnTerminated = true;
            btnSuivant.Content = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.btnBurnTerminated", "Burn terminated"); 
            labelBurnStatus.Text = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.labelBurnStatus.Text.Terminated", "CD/DVD burn process is terminated.\nYour CD/DVD is(are) ready.\n\nClick on 'Burn terminated' to come back to home.\n") ; 
            lblBurnEstimatedTimeInfo.Content = "-";
            prgBar.Value = 100.0;
            btnSuivant.Visibility = Visibility.Visible;
            btnBurnStop.Visibility = Visibility.Hidden;
        }

        private void uiBurnWaitForNewMediaStart(CDburner burner)
        {
            lblBurnElapsedTimeInfo.Content = "-";
            lblBurnEstimatedTimeInfo.Content = "-";
            lblMediaDetectedInfo.Content = "-";
            // The required count is shown only when the burner reports it as available; otherwise
            // the label keeps its previous content.
            if (burner.MediaCountRequiredAvailable)
                lblMediaCountRequiredInfo.Content = string.Format("{0} {1}", burner.MediaCountRequired, burner.MediaDetectedLabel);
            btnBurnStop.Content = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.btnBurnCancel", "Cancel burn"); 
            btnSuivant.Content = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.btnBurnStart", "Start burn"); 
            labelBurnStatus.Text = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.labelBurnStatus.Text.NewMediaWait", "Please insert a new CD/DVD.\n\nClick on 'Start burn' when CD/DVD is ready.\n"); 
            btnSuivant.Visibility = Visibility.Visible;
            btnBurnStop.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Runs once a disc is found: Start burn is hidden, the stop button reads Stop burn, and
        /// the detected media label appears in both info fields.
        /// </summary>
        private void uiBurnWaitForNewMediaEnd(CDburner burner)
        {
            btnSuivant.Visibility = Visibility.Hidden;
            lblMediaDetectedInfo.Content = burner.MediaDetectedLabel;
            lblMediaCountRequiredInfo.Content = string.Format("{0} x {1}", burner.MediaCountRequired, burner.MediaDetectedLabel);
            labelBurnStatus.Text = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.labelBurnStatus.Text.BurnStart", "Please wait.\n\nCD/DVD burn process is starting...\n");
            // Resetting the cache makes the first progress report for this disc always rewrite the
            // status text.
            this.m_prgTasktype = CDburner.ProgressData.TaskType._modanTaskTypeNone;
            this.m_prgWriteAction = IMAPI_FORMAT2_DATA_WRITE_ACTION.CalibratingPower;
            btnBurnStop.Content = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.btnBurnStop", "Stop burn");
        }
        /// <summary>
        /// Runs after each failed detection and puts the page back into its waiting state.
        /// </summary>
        private void uiBurnWaitForNewMediaReset(CDburner burner)
        {
            labelBurnStatus.Text = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.labelBurnStatus.Text.NewMediaWait", "Please insert a new CD/DVD.\n\nClick on 'Start burn' when CD/DVD is ready.\n");
            btnSuivant.Visibility = Visibility.Visible;
            btnBurnStop.Content = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.btnBurnCancel", "Cancel burn");
            // A stop asked while detection ran applies to no disc, so it is dropped here.
            m_burnStopAsked = false;
            btnBurnStop.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Percent and times change on every report. The status text changes only when the task
        /// type or write action changes, so repeated Writing reports at 10 %, 11 %, 12 % set it
        /// once.
        /// </summary>
        private void uiBurnSignalProgress(CDburner burner, CDburner.ProgressData data)
        {
            this.prgBar.Value = data.percent;
            lblBurnElapsedTimeInfo.Content = data.elapsedTimeStr;
            lblBurnEstimatedTimeInfo.Content = data.remainingTimeStr;
            if ((this.m_prgTasktype == data.taskType) && (this.m_prgWriteAction == data.writeAction)) return;

            // Download reports show image creation and Upload reports show the burn phase; the
            // text built here is assigned even when the task type matches neither case.
            string WriteActionStr = null;
            switch (data.taskType)
            {
                case CDburner.ProgressData.TaskType.Download:
                    WriteActionStr = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.labelBurnStatus.Text.ImageCreation", "Please wait.\n\nImage creation is in progress...\n"); 
                    break;

                case CDburner.ProgressData.TaskType.Upload:
                    string dispStr = null;
                    switch (data.writeAction)
                    {
                        case IMAPI_FORMAT2_DATA_WRITE_ACTION.CalibratingPower:
                            dispStr = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.labelBurnStatus.Text.ImageBurn.CalibratingPower", "calibrating power");
                            break;

                        case IMAPI_FORMAT2_DATA_WRITE_ACTION.Finishing:
                            dispStr = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.labelBurnStatus.Text.ImageBurn.Completed", "completed");
                            break;

                        case IMAPI_FORMAT2_DATA_WRITE_ACTION.Finalization:
                            dispStr = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.labelBurnStatus.Text.ImageBurn.Finalization", "finalization");
                            break;
                        
                        case IMAPI_FORMAT2_DATA_WRITE_ACTION.Formatting:
                            dispStr = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.labelBurnStatus.Text.ImageBurn.FormattingMedia", "formatting media");
                            break;
                        
                        case IMAPI_FORMAT2_DATA_WRITE_ACTION.Initialization:
                            dispStr = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.labelBurnStatus.Text.ImageBurn.InitHardware", "initializing hardware");
                            break;
                        
                        case IMAPI_FORMAT2_DATA_WRITE_ACTION.ValidatingMedia:
                            dispStr = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.labelBurnStatus.Text.ImageBurn.ValidatingMedia", "validating media");
                            break;
                        case IMAPI_FORMAT2_DATA_WRITE_ACTION.Verifying:
                            dispStr = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.labelBurnStatus.Text.ImageBurn.Verifying", "verifying data");
                            break;
                        case IMAPI_FORMAT2_DATA_WRITE_ACTION.Writing:
                            dispStr = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.labelBurnStatus.Text.ImageBurn.Writing", "writing data");
                            break;
                        default:
                            dispStr = "??";
                            break;
                    }
                    // The translated phase name fills {0}; write actions not listed above show
                    // "??".
                    WriteActionStr = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.labelBurnStatus.Text.ImageBurn", "Please wait.\n\nBurn process is in progress, {0}...\n", dispStr); 
                    break;
            }
            labelBurnStatus.Text = WriteActionStr;
            // Saved after the text is set, so the next report with the same pair returns early.
            this.m_prgTasktype = data.taskType;
            this.m_prgWriteAction = data.writeAction;
        }

        /// <summary>
        /// Runs during burner.DetectMedia when a disc is found, before the wait loop ends.
        /// </summary>
        private void uiBurnNewMediaDetected(CDburner burner)
        {
            btnSuivant.Visibility = Visibility.Hidden;
            lblMediaDetectedInfo.Content = burner.MediaDetectedLabel;
            labelBurnStatus.Text = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.labelBurnStatus.Text.BurnStart", "Please wait.\n\nCD/DVD burn process is starting...\n");
            // Same reset as in uiBurnWaitForNewMediaEnd, so status text from a previous disc is
            // never kept.
            this.m_prgTasktype = CDburner.ProgressData.TaskType._modanTaskTypeNone;
            this.m_prgWriteAction = IMAPI_FORMAT2_DATA_WRITE_ACTION.CalibratingPower;
        }

        /// <summary>
        /// The button already allows a stop here, since a stop click is accepted while waiting is
        /// false.
        /// </summary>
        private void uiImportFileSystemStarted(CDburner burner)
        {
            btnBurnStop.Content = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.btnBurnStop", "Stop burn");
            labelBurnStatus.Text = App.TRANSLATOR.GetTranslationDflt("UserControlBurnBornePage.labelBurnStatus.Text.ImportFileSystem", "Please wait.\n\nImporting previous file system...\n");
        }
        #endregion
    }
    #endregion
}
