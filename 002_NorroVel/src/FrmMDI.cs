using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using log4net;
using NorroVel.BorneManager;
using NorroVel.HPTnetDiag;
using NorroVel.OrdersManager;
using NorroVel.Properties;
using Zenrotix.ALVIRIOShop;
using Zenrotix.Tools;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVel
{
    /// <summary>
    /// Main window of the back office: an MDI container whose menu and toolbar open every window
    /// of the program. It keeps one service connection and hands it to the windows it opens, and
    /// it hosts the order retrieval service (FrmProcessCommand) behind its toolbar button.
    /// </summary>
    public partial class FrmMDI : Form
    {
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(FrmMDI));

        private Translator _Translator;
        private NorroVelServiceClient _Service;
        private Demandeur _Demandeur;
        private FrmProcessCommand _FrmProcessCommand;

        private Image _IconServiceOk;
        private Image _IconServiceKo;
        private Image _IconDiagnosticOk;
        private Image _IconDiagnosticKo;
        private Image _IconDiagnosticOff;
        private string _DiagnosticText = "";

        public FrmMDI()
        {
            InitializeComponent();

            _Translator = CreateTranslator();
            _Translator.Translation(this);

            _IconServiceOk = _Translator.GetDataImage(_Translator.GetTranslation("FrmMDI.ServiceRapatriementCmdsToolStripButton.IconOk"));
            _IconServiceKo = _Translator.GetDataImage(_Translator.GetTranslation("FrmMDI.ServiceRapatriementCmdsToolStripButton.IconKo"));
            _IconDiagnosticOk = _Translator.GetDataImage(_Translator.GetTranslation("FrmMDI.toolStripDiagnostics.IconDiagnosticOk"));
            _IconDiagnosticKo = _Translator.GetDataImage(_Translator.GetTranslation("FrmMDI.toolStripDiagnostics.IconDiagnosticKo"));
            _IconDiagnosticOff = _Translator.GetDataImage(_Translator.GetTranslation("FrmMDI.toolStripDiagnostics.IconDiagnosticOff"));
            ServiceRapatriementCmdsToolStripButton.Image = _IconServiceKo;
            toolStripDiagnostics.Image = _IconDiagnosticOff;

            ConnectToService();
        }

        /// <summary>
        /// Same translation folder as Program.Main: the language folder from the settings, else
        /// its English subfolder when no translation file is found there.
        /// </summary>
        private static Translator CreateTranslator()
        {
            string resxPath = Program.GetRessourcePath();
            bool translationFounded = false;
            try
            {
                translationFounded = Directory.GetFiles(resxPath, Settings.Default.RESX_BASE_NAME + "*.resources").Length > 0;
            }
            catch
            {
            }
            if (!translationFounded && Directory.Exists(Path.Combine(resxPath, "English")))
                resxPath = Path.Combine(resxPath, "English");

            Translator translator = new Translator(resxPath, Settings.Default.RESX_BASE_NAME);
            translator.SetResourceManagerGraphique(ResourcesGraphiques.ResourceManager);
            return translator;
        }

        /// <summary>
        /// Opens the service with the stored account (PASSWORD read back with the setup key).
        /// </summary>
        private bool ConnectToService()
        {
            try
            {
                ServicePointManager.Expect100Continue = false;
                if (_Service == null || _Service.State != System.ServiceModel.CommunicationState.Created)
                    _Service = new NorroVelServiceClient();
                _Service.Open();

                string password = Util.XOR(Settings.Default.PASSWORD, FrmPrefetch.KEY_READ_CONFIG);
                _Demandeur = new Demandeur();
                _Demandeur.Login = Settings.Default.LOGIN;
                _Demandeur.Password = Util.CrypterMotDePasseAppelService(_Demandeur.Login, password);
                _Demandeur.TypeDemandeur = Demandeur.Profil.PPS;
                if (_Service.Login(_Demandeur, _Demandeur.Login, password))
                    return true;
                MessageBox.Show(this, _Translator.GetTranslationDflt("FrmMDI.Message.InfoEchecConnexion", "The account of the setup is refused by the service."),
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO MDI1", ex);
                MessageBox.Show(this, _Translator.GetTranslationDflt("FrmMDI.Message.InfoServiceInjoignable", "The service cannot be reached:") + "\n" + ex.Message,
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }

        private void FrmMDI_Load(object sender, EventArgs e)
        {
            _FrmProcessCommand = new FrmProcessCommand(_Service, _Translator, _Demandeur);
            _FrmProcessCommand.BoutonServiceRapatriement = ServiceRapatriementCmdsToolStripButton;
            _FrmProcessCommand.IconeOk = _IconServiceOk;
            _FrmProcessCommand.IconeKo = _IconServiceKo;

            if (Settings.Default.RUN_SERVICE_RAPATRIEMENT_CMDS)
                _FrmProcessCommand.Start();

            if (HPTupdMode() == "start")
                OpenUpdater(FrmUpdater.UpdateMode.Start);

            timerDiagnostics.Interval = Math.Max(10, Settings.Default.WAIT_REFRESH_DIAGNOSTICS) * 1000;
            timerDiagnostics.Start();
            RunDiagnostics();
        }

        private void FrmMDI_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_FrmProcessCommand != null && _FrmProcessCommand.IsRunning)
            {
                if (MessageBox.Show(this, _Translator.GetTranslationDflt("FrmMDI.Message.InfoQuitterServiceActif", "Order retrieval is running. Stop it and quit?"),
                    Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }
                _FrmProcessCommand.Stop();
            }
            timerDiagnostics.Stop();

            if (HPTupdMode() == "stop")
                OpenUpdater(FrmUpdater.UpdateMode.Stop);

            // FrmProcessCommand only hides on close, so it is disposed instead.
            if (_FrmProcessCommand != null)
                _FrmProcessCommand.Dispose();
        }

        private static string HPTupdMode()
        {
            return (Settings.Default.UPDATE_NORROVEL_MODE ?? "").ToLower();
        }

        #region Public members used by the child windows

        /// <summary>
        /// Brings forward the child window of this type if one is open.
        /// </summary>
        /// <returns>true when such a window was already open</returns>
        public bool SearchForm(Type type)
        {
            foreach (Form frm in MdiChildren)
            {
                if (frm.GetType() == type)
                {
                    if (frm.WindowState == FormWindowState.Minimized)
                        frm.WindowState = FormWindowState.Normal;
                    frm.Activate();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Asked before a kiosk account is created or switched on: the photographer confirms the
        /// new kiosk.
        /// </summary>
        public bool newKioskOkMsg(Form frm)
        {
            return MessageBox.Show(frm,
                _Translator.GetTranslationDflt("FrmMDI.Message.InfoNouvelleBorne", "A new kiosk is going to be activated on this account. Continue?"),
                _Translator.GetTranslationDflt("FrmMDI.Message.TitreNouvelleBorne", "New kiosk"),
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        }

        /// <summary>
        /// Sends an error met while calling the service to the service's error log, one entry per
        /// level of inner exception (as the kiosk does), and writes it to the program's log.
        /// </summary>
        public static void SendExceptionToWebServiceLog(NorroVelServiceClient service, Demandeur demandeur, Exception exception)
        {
            if (LOGGER.IsErrorEnabled) LOGGER.Error("Exception", exception);
            if (service == null || service.State != System.ServiceModel.CommunicationState.Opened)
                return;
            string modulename = Assembly.GetExecutingAssembly().FullName;
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            int level = 0;
            for (Exception ex = exception; ex != null; ex = ex.InnerException, level++)
            {
                try
                {
                    service.AddErrorLogInfo(demandeur, modulename, version, ex.Message, ex.StackTrace, level);
                }
                catch
                {
                    break;
                }
            }
        }

        #endregion

        #region Opening windows

        /// <summary>Shows a window as a child of this one, or brings forward the one already open</summary>
        private void ShowChild(Type type, Func<Form> create)
        {
            if (SearchForm(type))
                return;
            Form frm = null;
            try
            {
                frm = create();
            }
            catch (Exception ex)
            {
                ShowOpenError(ex);
                return;
            }
            frm.MdiParent = this;
            frm.Show();
        }

        /// <summary>Shows a window as a dialog of this one (wizards and editors)</summary>
        private void ShowDialogForm(Func<Form> create)
        {
            Form frm;
            try
            {
                frm = create();
            }
            catch (Exception ex)
            {
                ShowOpenError(ex);
                return;
            }
            // A failure while it is shown (its Load...) comes as a thread exception, not from ShowDialog
            System.Threading.ThreadExceptionEventHandler failed = (s, e) => { ShowOpenError(e.Exception); frm.BeginInvoke(new Action(frm.Close)); };
            Application.ThreadException += failed;
            using (frm)
                frm.ShowDialog(this);
            Application.ThreadException -= failed;
        }

        private void ShowOpenError(Exception ex)
        {
            if (LOGGER.IsErrorEnabled) LOGGER.Error("ERRNO MDI2", ex);
            MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void OpenUpdater(FrmUpdater.UpdateMode mode)
        {
            ShowDialogForm(() => new FrmUpdater(_Service, _Demandeur, _Translator, mode));
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDialogForm(() => new FrmNewConsumerWizard(_Service, _Demandeur, _Translator, FrmCatalogueConsommateurs.TYPECONSOMMATEUR));
        }

        private void newBorneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (newKioskOkMsg(this))
                ShowDialogForm(() => new FrmNewConsumerWizard(_Service, _Demandeur, _Translator, FrmCatalogueConsommateurs.TYPEBORNE));
        }

        private void nouveauTirageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDialogForm(() => new FrmTirageWizard(_Service, _Demandeur, _Translator));
        }

        private void nouvelAlbumToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDialogForm(() => new FrmAlbumWizard(_Service, _Demandeur, _Translator));
        }

        private void nouveauCanalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDialogForm(() => new FrmChannel(_Service, _Demandeur, _Translator));
        }

        private void nouvelAssistantCDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDialogForm(() => new FrmAssistantWizard(_Service, _Demandeur, _Translator, this));
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDialogForm(() => new FrmPrefetch(_Translator));
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void catalogueTiragesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowChild(typeof(FrmCatalogueTirages), () => new FrmCatalogueTirages(_Service, _Demandeur, _Translator));
        }

        private void catalogueAlbumsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowChild(typeof(FrmCatalogueAlbums), () => new FrmCatalogueAlbums(_Service, _Demandeur, _Translator));
        }

        private void catalogueGammeAlbumsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowChild(typeof(FrmCatalogueGammeAlbum), () => new FrmCatalogueGammeAlbum(_Service, _Demandeur, _Translator));
        }

        private void selectionGammeAlbumToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDialogForm(() => new FrmGammeAlbumWizard(_Service, _Demandeur, _Translator));
        }

        private void catalogueCanauxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowChild(typeof(FrmCatalogueChannels), () => new FrmCatalogueChannels(_Service, _Demandeur, _Translator));
        }

        private void catalogueClientsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowChild(typeof(FrmCatalogueConsommateursCons), () => new FrmCatalogueConsommateursCons(_Service, _Demandeur, _Translator));
        }

        private void catalogueBornesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowChild(typeof(FrmCatalogueConsommateursBorne), () => new FrmCatalogueConsommateursBorne(_Service, _Demandeur, _Translator));
        }

        private void catalogueAssistantsCDMenuItem_Click(object sender, EventArgs e)
        {
            ShowChild(typeof(FrmCatalogueAssistants), () => new FrmCatalogueAssistants(_Service, _Demandeur, _Translator));
        }

        private void catalogueGroupesProduitsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDialogForm(() => new FrmCatalogueGroupeProduit(_Service, _Demandeur, _Translator, FrmCatalogueGroupeProduit.TypeProduit.Tirages));
        }

        private void catalogueGroupesProduitsTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDialogForm(() => new FrmCatalogueGroupeProduit(_Service, _Demandeur, _Translator, FrmCatalogueGroupeProduit.TypeProduit.Templates));
        }

        private void serviceDeTraitementsDesCommandesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _FrmProcessCommand.Show();
            if (_FrmProcessCommand.WindowState == FormWindowState.Minimized)
                _FrmProcessCommand.WindowState = FormWindowState.Normal;
            _FrmProcessCommand.Activate();
        }

        private void ServiceRapatriementCmdsToolStripButton_Click(object sender, EventArgs e)
        {
            if (_FrmProcessCommand.IsRunning)
                _FrmProcessCommand.Stop(true);
            else
                _FrmProcessCommand.Start();
        }

        private void ALVIRIOOrderManagerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowChild(typeof(FrmMainOrdersManager), () => new FrmMainOrdersManager(_Translator));
        }

        private void GestionBornesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowChild(typeof(FrmMainBorneManager), () =>
            {
                Photographe photographe = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);
                return new FrmMainBorneManager(_Translator, _Service.GetBornesParModeComm(_Demandeur, photographe.Id, 'L'), _Service, _Demandeur);
            });
        }

        private void ALVIRIOShopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowChild(typeof(FrmMainShop), () => new FrmMainShop(_Translator, _Service, _Demandeur,
                Settings.Default.QSS_PATH,
                Settings.Default.TEMP_DIR,
                Path.Combine(Settings.Default.TEMP_DIR, FrmProcessCommand._LOCALE_FILES_DIRECTORY),
                Settings.Default.LOGIN,
                Settings.Default.PASSWORD,
                Settings.Default.PRINTER,
                FrmPrefetch.KEY_READ_CONFIG));
        }

        private void PrintManagerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDialogForm(() => new FrmMainPrintManager(_Translator));
        }

        private void messageGeneralToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDialogForm(() => new FrmMessage(_Service, _Demandeur, _Translator));
        }

        private void uninstallPackageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDialogForm(() => new FrmUninstallLangue(_Translator));
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenUpdater(FrmUpdater.UpdateMode.Manual);
        }

        #endregion

        #region Display and windows menus

        private void toolBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStrip.Visible = toolBarToolStripMenuItem.Checked;
        }

        private void statusBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            statusStrip.Visible = statusBarToolStripMenuItem.Checked;
        }

        private void bigIconsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStrip.ImageScalingSize = new Size(32, 32);
            bigIconsToolStripMenuItem.Checked = true;
            smallIconsToolStripMenuItem.Checked = false;
        }

        private void smallIconsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStrip.ImageScalingSize = new Size(16, 16);
            bigIconsToolStripMenuItem.Checked = false;
            smallIconsToolStripMenuItem.Checked = true;
        }

        private void cascadeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.Cascade);
        }

        private void tileHorizontalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileHorizontal);
        }

        private void tileVerticalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileVertical);
        }

        private void arrangeIconsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.ArrangeIcons);
        }

        private void closeAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (Form childForm in MdiChildren)
                childForm.Close();
        }

        #endregion

        #region Diagnostics

        private void timerDiagnostics_Tick(object sender, EventArgs e)
        {
            RunDiagnostics();
        }

        private void RunDiagnostics()
        {
            if (bgwDiagnostics.IsBusy)
                return;
            DiagSettings settings = new DiagSettings();
            settings.ALVIRIO_PHOT_LOGIN = Settings.Default.LOGIN;
            settings.ALVIRIO_PHOT_PASSWORD = Util.XOR(Settings.Default.PASSWORD, FrmPrefetch.KEY_READ_CONFIG);
            bgwDiagnostics.RunWorkerAsync(settings);
        }

        /// <summary>
        /// The checks that concern this installation: the service, its database, the account and
        /// the account's FTP server (filled in from the account by the account check).
        /// </summary>
        private void bgwDiagnostics_DoWork(object sender, DoWorkEventArgs e)
        {
            DiagSettings settings = (DiagSettings)e.Argument;
            StringBuilder sb = new StringBuilder();
            string text = "";
            bool ok = true;
            ok &= DiagLine(sb, "FrmMDI.Diagnostics.WebService", "Web service", ControlPointAccess.webServicesAccessControl(ref text, settings));
            ok &= DiagLine(sb, "FrmMDI.Diagnostics.DataBase", "Database", ControlPointAccess.dataBaseServicesAccessControl(ref text, settings));
            ok &= DiagLine(sb, "FrmMDI.Diagnostics.Photographer", "Account", ControlPointAccess.photographerAccessControl(ref text, settings));
            if (!string.IsNullOrEmpty(settings.FTP_SERVER))
                ok &= DiagLine(sb, "FrmMDI.Diagnostics.Ftp", "FTP server", ControlPointAccess.ftpAccessControl(ref text, settings));
            e.Result = new object[] { ok, sb.ToString() };
        }

        private bool DiagLine(StringBuilder sb, string key, string dflt, bool ok)
        {
            sb.AppendLine(_Translator.GetTranslationDflt(key, dflt) + " : " + (ok ? "OK" : "KO"));
            return ok;
        }

        private void bgwDiagnostics_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                toolStripDiagnostics.Image = _IconDiagnosticKo;
                _DiagnosticText = e.Error.Message;
            }
            else
            {
                object[] result = (object[])e.Result;
                toolStripDiagnostics.Image = (bool)result[0] ? _IconDiagnosticOk : _IconDiagnosticKo;
                _DiagnosticText = (string)result[1];
            }
            toolStripDiagnostics.ToolTipText = _DiagnosticText;
        }

        private void toolStripDiagnostics_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, _DiagnosticText, _Translator.GetTranslationDflt("FrmMDI.Diagnostics.Title", "Diagnostics"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            RunDiagnostics();
        }

        #endregion
    }
}
