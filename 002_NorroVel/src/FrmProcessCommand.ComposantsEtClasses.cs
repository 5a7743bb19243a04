/*
 * Builds the order-processing window and declares the helper types its background workers use.
 * InitializeComponent lays out a read-only log grid, start and stop buttons and a log-to-file
 * checkbox, and wires six BackgroundWorkers, each with DoWork, ProgressChanged and
 * RunWorkerCompleted handlers. Worker code hands MessageThread objects to the form through
 * AddMessageBase and then calls ReportProgress(0), so the form's ProgressChanged handler runs on
 * the UI side; a MessageThread can also write itself to the "ServiceProcess" log.
 * SurveillanceBaseCtx holds one worker run's state: an FTP client (none for local orders), order
 * statuses passed in as the worker argument, and bytes read from an embedded resource. Its
 * image-loading step is guarded by a form flag that a finally block sets, which releases other
 * runs polling that flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zenrotix.TelriTia.ServiceClient.Service;
using log4net;
using System.ServiceModel;
using System.IO;
using System.Drawing;
using Zenrotix.Tools;
using System.Reflection;
using System.Threading;
using System.Net.NetworkInformation;
using System.Collections;
using Zenrotix.PayPalNVPLibrary;
using System.ServiceProcess;
using System.Management;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using System.Linq;

namespace NorroVel
{
    public partial class FrmProcessCommand : Form
    {
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(FrmProcessCommand));
        /// <summary>
        /// Named logger used only by MessageThread.WriteToFileLog, so file-log messages go to the
        /// "ServiceProcess" logger rather than the class logger.
        /// </summary>
        private static readonly ILog LOGGER_SERVICE = LogManager.GetLogger("ServiceProcess");
        private static bool _DONT_WAIT_LONGER_BGBASE1 = false;
        private static bool _DONT_WAIT_LONGER_BGBASE2 = false;

        /// <summary>
        /// Computed once when the type initialises. It is empty unless the setting is non-empty and
        /// names an existing directory; otherwise it is "BooksExtraData" next to that directory,
        /// e.g. "D:\Orders\Pending" gives "D:\Orders\BooksExtraData". With a trailing separator,
        /// "D:\Orders\Pending\" gives "D:\Orders\Pending\BooksExtraData", because GetDirectoryName
        /// then only strips the separator.
        /// </summary>
        private static String _ZoneTextesCommandesAlbumPath
            = (Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH != null && Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH != "" && Directory.Exists(Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH)
            ) ? Path.Combine(Path.GetDirectoryName(Properties.Settings.Default.ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH), "BooksExtraData") : "";

        /// <summary>
        /// The grid's BeginInit/EndInit and SuspendLayout/ResumeLayout bracket all property changes
        /// so layout runs once at the end. The stop button starts disabled. The fill weights
        /// 20/20/60 split the fill width between date, command and event, while the status image
        /// column sizes to its content.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmProcessCommand));
            this.dgvLogProcess = new DataGridView();
            this.clmDate = new DataGridViewTextBoxColumn();
            this.clmCmd = new DataGridViewTextBoxColumn();
            this.clmEvent = new DataGridViewTextBoxColumn();
            this.clmEtat = new DataGridViewImageColumn();
            this.btnArreter = new Button();
            this.btnDemarrer = new Button();
            this.bgwSurveillanceBase = new BackgroundWorker();
            this.bgwSurveillanceTireuse = new BackgroundWorker();
            this.chkEnregistrerDansLog = new CheckBox();
            this.bgwNettoyageServeurFTP = new BackgroundWorker();
            this.bgwSurveillanceFusionAlbum = new BackgroundWorker();
            this.bgwSurveillanceBorne = new BackgroundWorker();
            this.bgwSurveillanceBaseCmdToDownload = new BackgroundWorker();
            ((ISupportInitialize)(this.dgvLogProcess)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvLogProcess
            // 
            this.dgvLogProcess.AllowUserToAddRows = false;
            this.dgvLogProcess.AllowUserToDeleteRows = false;
            this.dgvLogProcess.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvLogProcess.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.dgvLogProcess.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLogProcess.Columns.AddRange(new DataGridViewColumn[] { this.clmDate, this.clmCmd, this.clmEvent, this.clmEtat });
            this.dgvLogProcess.Location = new Point(12, 12);
            this.dgvLogProcess.Name = "dgvLogProcess";
            this.dgvLogProcess.ReadOnly = true;
            this.dgvLogProcess.RowHeadersVisible = false;
            this.dgvLogProcess.Size = new Size(637, 407);
            this.dgvLogProcess.TabIndex = 0;
            // 
            // clmDate
            // 
            this.clmDate.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.clmDate.FillWeight = 20F;
            this.clmDate.HeaderText = "#Date";
            this.clmDate.MaxInputLength = 10;
            this.clmDate.Name = "clmDate";
            this.clmDate.ReadOnly = true;
            // 
            // clmCmd
            // 
            this.clmCmd.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.clmCmd.FillWeight = 20F;
            this.clmCmd.HeaderText = "#Commande";
            this.clmCmd.MaxInputLength = 20;
            this.clmCmd.Name = "clmCmd";
            this.clmCmd.ReadOnly = true;
            // 
            // clmEvent
            // 
            this.clmEvent.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.clmEvent.FillWeight = 60F;
            this.clmEvent.HeaderText = "#Evénement";
            this.clmEvent.MaxInputLength = 1000;
            this.clmEvent.Name = "clmEvent";
            this.clmEvent.ReadOnly = true;
            // 
            // clmEtat
            // 
            this.clmEtat.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.clmEtat.HeaderText = "#Etat";
            this.clmEtat.Name = "clmEtat";
            this.clmEtat.ReadOnly = true;
            this.clmEtat.Width = 39;
            // 
            // btnArreter
            // 
            this.btnArreter.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnArreter.BackColor = Color.Transparent;
            this.btnArreter.Enabled = false;
            this.btnArreter.Location = new Point(493, 425);
            this.btnArreter.Name = "btnArreter";
            this.btnArreter.Size = new Size(75, 23);
            this.btnArreter.TabIndex = 1;
            this.btnArreter.Text = "#Arrêter";
            this.btnArreter.UseVisualStyleBackColor = false;
            this.btnArreter.Click += new EventHandler(this.btnArreter_Click);
            // 
            // btnDemarrer
            // 
            this.btnDemarrer.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnDemarrer.BackColor = Color.Transparent;
            this.btnDemarrer.Location = new Point(574, 425);
            this.btnDemarrer.Name = "btnDemarrer";
            this.btnDemarrer.Size = new Size(75, 23);
            this.btnDemarrer.TabIndex = 2;
            this.btnDemarrer.Text = "#Démarrer";
            this.btnDemarrer.UseVisualStyleBackColor = false;
            this.btnDemarrer.Click += new EventHandler(this.btnDemarrer_Click);
            // 
            // bgwSurveillanceBase
            // 
            this.bgwSurveillanceBase.WorkerReportsProgress = true;
            this.bgwSurveillanceBase.WorkerSupportsCancellation = true;
            this.bgwSurveillanceBase.DoWork += new DoWorkEventHandler(this.bgwSurveillanceBase_DoWork);
            this.bgwSurveillanceBase.ProgressChanged += new ProgressChangedEventHandler(this.bgwSurveillanceBase_ProgressChanged);
            this.bgwSurveillanceBase.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgwSurveillanceBase_RunWorkerCompleted);
            // 
            // bgwSurveillanceTireuse
            // 
            this.bgwSurveillanceTireuse.WorkerReportsProgress = true;
            this.bgwSurveillanceTireuse.WorkerSupportsCancellation = true;
            this.bgwSurveillanceTireuse.DoWork += new DoWorkEventHandler(this.bgwSurveillanceTireuse_DoWork);
            this.bgwSurveillanceTireuse.ProgressChanged += new ProgressChangedEventHandler(this.bgwSurveillanceTireuse_ProgressChanged);
            this.bgwSurveillanceTireuse.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgwSurveillanceTireuse_RunWorkerCompleted);
            // 
            // chkEnregistrerDansLog
            // 
            this.chkEnregistrerDansLog.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.chkEnregistrerDansLog.AutoSize = true;
            this.chkEnregistrerDansLog.BackColor = Color.Transparent;
            this.chkEnregistrerDansLog.Location = new Point(12, 429);
            this.chkEnregistrerDansLog.Name = "chkEnregistrerDansLog";
            this.chkEnregistrerDansLog.Size = new Size(253, 17);
            this.chkEnregistrerDansLog.TabIndex = 3;
            this.chkEnregistrerDansLog.Text = "#Enregistrer les messages dans un fichier de log";
            this.chkEnregistrerDansLog.UseVisualStyleBackColor = false;
            // 
            // bgwNettoyageServeurFTP
            // 
            this.bgwNettoyageServeurFTP.WorkerReportsProgress = true;
            this.bgwNettoyageServeurFTP.WorkerSupportsCancellation = true;
            this.bgwNettoyageServeurFTP.DoWork += new DoWorkEventHandler(this.bgwNettoyageServeurFTP_DoWork);
            this.bgwNettoyageServeurFTP.ProgressChanged += new ProgressChangedEventHandler(this.bgwNettoyageServeurFTP_ProgressChanged);
            this.bgwNettoyageServeurFTP.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgwNettoyageServeurFTP_RunWorkerCompleted);
            // 
            // bgwSurveillanceFusionAlbum
            // 
            this.bgwSurveillanceFusionAlbum.WorkerReportsProgress = true;
            this.bgwSurveillanceFusionAlbum.WorkerSupportsCancellation = true;
            this.bgwSurveillanceFusionAlbum.DoWork += new DoWorkEventHandler(this.bgwSurveillanceFusionAlbum_DoWork);
            this.bgwSurveillanceFusionAlbum.ProgressChanged += new ProgressChangedEventHandler(this.bgwSurveillanceFusionAlbum_ProgressChanged);
            this.bgwSurveillanceFusionAlbum.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgwSurveillanceFusionAlbum_RunWorkerCompleted);
            // 
            // bgwSurveillanceBorne
            // 
            this.bgwSurveillanceBorne.WorkerReportsProgress = true;
            this.bgwSurveillanceBorne.WorkerSupportsCancellation = true;
            this.bgwSurveillanceBorne.DoWork += new DoWorkEventHandler(this.bgwSurveillanceBorne_DoWork);
            this.bgwSurveillanceBorne.ProgressChanged += new ProgressChangedEventHandler(this.bgwSurveillanceBorne_ProgressChanged);
            this.bgwSurveillanceBorne.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgwSurveillanceBorne_RunWorkerCompleted);
            // 
            // bgwSurveillanceBaseCmdToDownload
            // 
            this.bgwSurveillanceBaseCmdToDownload.WorkerReportsProgress = true;
            this.bgwSurveillanceBaseCmdToDownload.WorkerSupportsCancellation = true;
            this.bgwSurveillanceBaseCmdToDownload.DoWork += new DoWorkEventHandler(this.bgwSurveillanceBaseCmdToDownload_DoWork);
            this.bgwSurveillanceBaseCmdToDownload.ProgressChanged += new ProgressChangedEventHandler(this.bgwSurveillanceBaseCmdToDownload_ProgressChanged);
            this.bgwSurveillanceBaseCmdToDownload.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgwSurveillanceBaseCmdToDownload_RunWorkerCompleted);
            // 
            // FrmProcessCommand
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(661, 460);
            this.Controls.Add(this.chkEnregistrerDansLog);
            this.Controls.Add(this.btnDemarrer);
            this.Controls.Add(this.btnArreter);
            this.Controls.Add(this.dgvLogProcess);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmProcessCommand";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "#Traitement des commandes";
            this.FormClosing += new FormClosingEventHandler(this.FrmProcessCommand_FormClosing);
            ((ISupportInitialize)(this.dgvLogProcess)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Carries one log entry from a worker thread to the form; only WriteToFileLog changes its
        /// state after construction.
        /// </summary>
        internal class MessageThread
        {
            private String _Message;
            private StatutMessage _Statut;
            private Exception _Exception;
            private String _Commande;
            private Boolean _FichierLogSeulement;
            public String Message { get { return _Message; } }
            public StatutMessage Statut { get { return _Statut; } }
            public Exception Exception { get { return _Exception; } }
            public String Commande { get { return _Commande; } }
            public Boolean FichierLogSeulement { get { return _FichierLogSeulement; } }

            /// <summary>
            /// These overloads default the command to "" rather than null, so WriteToFileLog still
            /// prefixes it and the message gains a leading space: "" and "X" give " X".
            /// </summary>
            public MessageThread(String message, StatutMessage statut, Exception exception) : this(message, statut, exception, "") { }
            public MessageThread(String message, StatutMessage statut) : this(message, statut, null) { }
            /// <summary>
            /// The flag is assigned after chaining because every chained constructor ends by
            /// storing false.
            /// </summary>
            public MessageThread(String message, StatutMessage statut, Boolean fichierLogSeulement) : this(message, statut, null) { _FichierLogSeulement = fichierLogSeulement; }
            public MessageThread(String message, StatutMessage statut, Exception exception, String commande) : this(message, statut, exception, commande, false) { }
            public MessageThread(String message, StatutMessage statut, Exception exception, String commande, Boolean fichierLogSeulement)
            {
                _Message = message;
                _Statut = statut;
                _Exception = exception;
                _Commande = commande;
                _FichierLogSeulement = fichierLogSeulement;
            }
            /// <summary>
            /// The prefixed text is stored back into _Message, so Message reads the prefixed form
            /// afterwards and each further call prefixes it again. Only a null command skips the
            /// prefix.
            /// </summary>
            public void WriteToFileLog()
            {
                if (_Commande != null)
                {
                    _Message = _Commande + " " + _Message;
                }

                // Each level checks its Is*Enabled flag before logging. The exception is passed
                // only for ERROR, FATAL and WARN; DEBUG and INFO drop it, and any other status is
                // logged as Info.
                switch (_Statut)
                {
                    case StatutMessage.DEBUG: if (LOGGER_SERVICE.IsDebugEnabled) LOGGER_SERVICE.Debug(_Message); break;
                    case StatutMessage.ERROR: if (LOGGER_SERVICE.IsErrorEnabled) LOGGER_SERVICE.Error(_Message, _Exception); break;
                    case StatutMessage.FATAL: if (LOGGER_SERVICE.IsFatalEnabled) LOGGER_SERVICE.Fatal(_Message, _Exception); break;
                    case StatutMessage.INFO: if (LOGGER_SERVICE.IsInfoEnabled) LOGGER_SERVICE.Info(_Message); break;
                    case StatutMessage.WARN: if (LOGGER_SERVICE.IsWarnEnabled) LOGGER_SERVICE.Warn(_Message, _Exception); break;
                    default: if (LOGGER_SERVICE.IsInfoEnabled) LOGGER_SERVICE.Info(_Message); break;
                }

            }
        }
        /// <summary>
        /// Pairs the base status and the album status of one order; SurveillanceBaseCtx keeps these
        /// in a SortedList keyed by int.
        /// </summary>
        internal class CmdStatuts
        {
            #region accesseurs
            private String _statutCmdBase;
            public String statutCmdBase
            {
                set { _statutCmdBase = value; }
                get { return _statutCmdBase; }
            }

            private String _statutCmdAlbum;
            public String statutCmdAlbum
            {
                set { _statutCmdAlbum = value; }
                get { return _statutCmdAlbum; }
            }
            #endregion

            public CmdStatuts(String statutBase, String statutAlbum)
            {
                _statutCmdBase = statutBase;
                _statutCmdAlbum = statutAlbum;
            }
        }

        /// <summary>
        /// Static, so every instance of the form shares one queue.
        /// </summary>
        static private MailToUnlockList g_mailToUnlockList = new MailToUnlockList();
        /// <summary>
        /// First-in, first-out queue of paths. Each operation locks the instance, so pushes and
        /// pops from different threads don't interleave.
        /// </summary>
        private class MailToUnlockList
        {
            private List<string> m_arrPath = new List<string>();

            public void pathPush(string path)
            {
                lock (this)
                {
                    m_arrPath.Add(path);
                }
            }

            /// <summary>
            /// Returns the oldest path, or null when the queue is empty; RemoveAt(0) shifts every
            /// remaining entry down.
            /// </summary>
            public string pathPop()
            {
                lock (this)
                {
                    if (m_arrPath.Count == 0) return null;

                    string v = m_arrPath[0];
                    m_arrPath.RemoveAt(0);
                    return v;
                }
            }
        }
        /// <summary>
        /// FTP client tied to a worker. During transfers its progress callback returns false as
        /// soon as that worker has a pending cancellation.
        /// </summary>
        public class SurveillanceBaseFTPClient : Zenrotix.Tools.FTPClient
        {
            private BackgroundWorker m_bgw;

            public SurveillanceBaseFTPClient(BackgroundWorker bgw, string proto, string server, string login, string password)
                : base(proto, server, login, password)
            {
                m_bgw = bgw;
            }

            /// <summary>
            /// Cancellation is read from the worker given to the constructor, not from the bgw
            /// argument, which is only passed through to the base class.
            /// </summary>
            protected override bool onDnUpProgress(String sFileLocal, String sFileServeur, Object bgw)
            {
                if (m_bgw.CancellationPending)
                {
                    return false;
                }
                return base.onDnUpProgress(sFileLocal, sFileServeur, bgw);
            }
        }

        private partial class SurveillanceBaseCtx
        {
            private FrmProcessCommand m_frmCmd;
            private BackgroundWorker m_bgWorker;
            /// <summary>
            /// True for local orders: doWork_init then creates no FTP client and leaves m_ftp null.
            /// </summary>
            private Boolean m_bCmdLocale;

            private FTPClient m_ftp;
            private StatutFTP m_statFtp;
            /// <summary>
            /// Replaced in doWork_init by the worker argument when that argument has this exact
            /// type.
            /// </summary>
            private SortedList<int, FrmProcessCommand.CmdStatuts> m_statutsCommande;
            private byte[] m_key;
            
                
            public SurveillanceBaseCtx(FrmProcessCommand frmCmd, BackgroundWorker bgWorker, Boolean bCmdLocale)
            {
                m_frmCmd = frmCmd;
                m_bgWorker = bgWorker;
                m_bCmdLocale = bCmdLocale;
            }

            /// <summary>
            /// Every logging helper hands the message to the form and then calls ReportProgress(0);
            /// the percentage is always 0 and only triggers ProgressChanged. Here bLogOnly defaults
            /// to true, so by default the message is only meant for the file log.
            /// </summary>
            private void AddLogSurveillanceBaseInfo(String message, Boolean bLogOnly = true)
            {
                m_frmCmd.AddMessageBase(new MessageThread(message, StatutMessage.INFO, bLogOnly));
                m_bgWorker.ReportProgress(0);
            }

            private void AddLogSurveillanceBaseError(String message, Boolean bLogOnly = true)
            {
                m_frmCmd.AddMessageBase(new MessageThread(message, StatutMessage.ERROR, bLogOnly));
                m_bgWorker.ReportProgress(0);
            }

            private void AddLogSurveillanceBaseError(String message, Exception exc, Boolean bLogOnly = true)
            {
                m_frmCmd.AddMessageBase(new MessageThread(message, StatutMessage.ERROR, exc, "", bLogOnly));
                m_bgWorker.ReportProgress(0);
            }

            /// <summary>
            /// The overloads that take a command set no log-only flag, so their messages are not
            /// marked file-only, and WriteToFileLog prefixes the command.
            /// </summary>
            private void AddLogSurveillanceBaseInfo(String message, String cmd)
            {
                m_frmCmd.AddMessageBase(new MessageThread(message, StatutMessage.INFO, null, cmd));
                m_bgWorker.ReportProgress(0);
            }
            private void AddLogSurveillanceBaseError(String message, String cmd)
            {
                m_frmCmd.AddMessageBase(new MessageThread(message, StatutMessage.ERROR, null, cmd));
                m_bgWorker.ReportProgress(0);
            }
            private void AddLogSurveillanceBaseError(String message, Exception exc, String cmd)
            {
                m_frmCmd.AddMessageBase(new MessageThread(message, StatutMessage.ERROR, exc, cmd));
                m_bgWorker.ReportProgress(0);
            }
            private void AddLogSurveillanceBaseWarn(String message, String cmd)
            {
                m_frmCmd.AddMessageBase(new MessageThread(message, StatutMessage.WARN, null, cmd));
                m_bgWorker.ReportProgress(0);
            }
            private void AddLogSurveillanceBaseWarn(String message, Exception exc, String cmd)
            {
                m_frmCmd.AddMessageBase(new MessageThread(message, StatutMessage.WARN, exc, cmd));
                m_bgWorker.ReportProgress(0);
            }

            private Boolean doWork_toCancel
            {
                get
                {
                    return m_bgWorker.CancellationPending;
                }
            }
            /// <summary>
            /// Has to run before the other doWork steps, which use the FTP client, the status list
            /// and the key. The FTP client is built from the photographer's protocol, server, login
            /// and password. Without a valid argument the status list stays empty.
            /// </summary>
            private void doWork_init(System.ComponentModel.DoWorkEventArgs e)
            {

                if (m_bCmdLocale)
                {
                    m_ftp = null;
                }
                else
                {
                    m_ftp = new SurveillanceBaseFTPClient(m_bgWorker, m_frmCmd._Photographe.ProtoFtp,
                        m_frmCmd._Photographe.ServeurFtpOrHttp, m_frmCmd._Photographe.LoginFtp, m_frmCmd._Photographe.PasswordFtp);
                }
                m_statFtp = StatutFTP.NONE;
                m_statutsCommande = new SortedList<int, CmdStatuts>();

                if (e.Argument != null && e.Argument is SortedList<int, CmdStatuts>)
                {
                    m_statutsCommande = e.Argument as SortedList<int, CmdStatuts>;

                }

                using (Stream streamKey = (Assembly.Load("NorroVel").GetManifestResourceStream("NorroVel.mycard.jpg")))
                {
                    m_key = Util.Read(streamKey);
                }
            }
            /// <summary>
            /// Runs the loading once for the form. A non-local run does no loading itself and polls
            /// every 250 ms until a local run sets the flag, or until its own cancellation. A local
            /// run gathers distinct image ids, asks the service for their MD5 values, loads the
            /// images, then downloads only those AlbumsHelper reports as out of date.
            /// </summary>
            private void doWork_chargementImagesFondsEtCouv(System.ComponentModel.DoWorkEventArgs e)
            {
                if (m_frmCmd.m_bImagesFondsEtCouvInit) return;

                try
                {
                    if (!m_bCmdLocale)
                    {
                        while (!m_frmCmd.m_bImagesFondsEtCouvInit)
                        {
                            if (doWork_toCancel) break;
                            Thread.Sleep(250);
                        }
                        return;
                    }

                    // Nothing is loaded unless options are loaded and the album or template option
                    // is on.
                    if (!m_frmCmd._OptionsChargees || (!m_frmCmd._Options.OptionAlbum && !m_frmCmd._Options.OptionTemplate))
                    {
                        return;
                    }
                    // A failed connection returns without logging, but the finally block still
                    // marks the images as initialised.
                    if (!m_frmCmd.ConnectToService()) return;

                    List<int> lstVignIds = new List<int>();

                    if (m_frmCmd._ListFondAlbum != null && m_frmCmd._ListFondAlbum.Count > 0)
                    {
                        foreach (FondAlbum fondalbum in m_frmCmd._ListFondAlbum)
                        {
                            if (!lstVignIds.Contains(fondalbum.ImageHD.VignetteId))
                                lstVignIds.Add(fondalbum.ImageHD.VignetteId);
                        }
                    }

                    if (m_frmCmd._ListCouleurMatiere != null && m_frmCmd._ListCouleurMatiere.Count > 0)
                    {
                        foreach (CouleurMatiere fondsCouv in m_frmCmd._ListCouleurMatiere)
                        {
                            // Cover images may be null and are skipped; background images are not
                            // checked for null.
                            if (fondsCouv.ImageCouvHD != null && !lstVignIds.Contains(fondsCouv.ImageCouvHD.VignetteId))
                                lstVignIds.Add(fondsCouv.ImageCouvHD.VignetteId);
                        }
                    }

                    SortedList<int, string> lMD5 = new SortedList<int, string>();
                    // The service is queried only when there are ids; otherwise an empty MD5 list
                    // goes to ListeImagesAMettreAJour.
                    if (lstVignIds.Count > 0)
                        lMD5 = new SortedList<int, string>(m_frmCmd._Service.GetVignettesMD5(m_frmCmd._Demandeur, lstVignIds.ToArray()));
                    AddLogSurveillanceBaseInfo(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.ChargementImagesAlbum"), false);


                    AlbumsHelper.ChargerImages();


                    AddLogSurveillanceBaseInfo(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.FinChargementImagesAlbum"), false);
                    AddLogSurveillanceBaseInfo(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.VerificationMAJImagesAlbum"), false);
                    List<int> lstVignettes = AlbumsHelper.ListeImagesAMettreAJour(lMD5);
                    foreach (int vignid in lstVignettes)
                    {
                        int iNbEssai = 0;
                        Boolean bVignetteRecue = false;
                        Boolean dlOk = false;
                        Zenrotix.TelriTia.ServiceClient.Service.Vignette vignette = null;
                        // Each image gets at most three attempts, and every exception is swallowed
                        // so the next attempt runs. If MettreAJourImage throws after a successful
                        // fetch, bVignetteRecue is already true, so the later attempts retry the
                        // update with the same vignette instead of fetching again.
                        while (iNbEssai < 3 && !dlOk && !doWork_toCancel)
                        {
                            try
                            {
                                if (!bVignetteRecue)
                                {
                                    // The first attempt uses the current connection and later
                                    // attempts reconnect first. If reconnecting fails, the
                                    // vignette keeps its earlier value and the attempt still
                                    // counts.
                                    if (iNbEssai == 0 || m_frmCmd.ConnectToService())
                                    {
                                        vignette = m_frmCmd._Service.GetVignette(m_frmCmd._Demandeur, vignid);
                                    }
                                }

                                if (vignette != null && vignette.Image != null && vignette.Image.Length > 0)
                                {
                                    bVignetteRecue = true;
                                    AlbumsHelper.MettreAJourImage(vignette);
                                    dlOk = true;
                                }
                            }
                            catch
                            {
                            }
                            iNbEssai++;
                        }
                        // Cancellation stops the remaining downloads, but the end-of-check message
                        // below is still logged.
                        if (doWork_toCancel)
                            break;
                    }
                    AddLogSurveillanceBaseInfo(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.FinVerificationMAJImagesAlbum"), false);
                }
                catch (Exception exc)
                {
                    // Anything thrown outside the retry loop, including by GetVignettesMD5 or
                    // ChargerImages, is logged as a lost service connection, with the exception,
                    // to the file log only.
                    AddLogSurveillanceBaseError(m_frmCmd._Translator.GetTranslation("FrmProcessCommand.Message.ConnexionAuServiceWebPerdue"), exc);
                }
                finally
                {
                    // Set even after an early return, a caught failure or a cancelled loop, so
                    // waiting workers are released and later calls return at once.
                    m_frmCmd.m_bImagesFondsEtCouvInit = true;
                }
            }
        }
    }
}
