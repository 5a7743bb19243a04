/*
 * Runs a dialog that checks a remote server for newer versions of this executable and of a second
 * program, downloads them and installs them. The constructor takes the server protocol, address
 * and login from the record returned by GetPhotographer. Load then calls startUpdate, which
 * registers both programs on the shared NetFileUpdate and starts the BackgroundWorker. DoWork
 * tests the connection, compares versions and downloads, and hands back true, false or an
 * Exception through e.Result, which RunWorkerCompleted uses to set the buttons. btnInstall_Click
 * moves the second program's files into a folder beside this executable, then launches the
 * self-updater and exits. UpdateMode.Stop runs the whole flow without the user: it installs right
 * after the download and exits when there is nothing to do.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Zenrotix.Tools;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVel
{
    public partial class FrmUpdater : Form
    {
        /// <summary>
        /// Download folders sit under the user's temp directory. The install folder for the second
        /// program sits beside this executable, so it moves whenever the executable is run from
        /// somewhere else.
        /// </summary>
        public static string PathHPTupdateDownload { get { return Path.Combine(Path.GetTempPath(), "_Net_Updater_\\ALVIRIOUpdate"); } }
        public static string PathTelriTiaUpdateDownload { get { return Path.Combine(Path.GetTempPath(), "_Net_Updater_\\PBUpdate"); } }
        public static string PathTelriTiaUpdateInstall { get { return Path.Combine(PathHPTasm, "_PBUpdate_For_Kiosks_"); } }
        public static string PathHPTasm { get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); } }

        /// <summary>
        /// Manual is the default. Stop makes RunWorkerCompleted and btnInstall_Click act on their
        /// own: they install after a download and call Application.Exit when nothing is left to do.
        /// </summary>
        public enum UpdateMode {
            Manual,
            Start,
            Stop,
        }

        /// <summary>
        /// Holds the log text, the list of programs to update and the transfer counters. Both the
        /// worker thread and the UI thread read it.
        /// </summary>
        private NetFileUpdate _netUpdater;
        private Zenrotix.TelriTia.ServiceClient.Service.NorroVelServiceClient _Service;
        private Zenrotix.TelriTia.ServiceClient.Service.Demandeur _Demandeur;
        private Zenrotix.TelriTia.ServiceClient.Service.Photographe _Photograph;
        private Zenrotix.Tools.Translator _Translator;
        /// <summary>
        /// Both are filled by startUpdate on every run. btnInstall_Click reads their ToUpdate flags
        /// to decide what to install.
        /// </summary>
        private NetFileUpdate.SoftToUpdate _softALVIRIO;
        private NetFileUpdate.SoftToUpdate _softPB;
        private UpdateMode _updMode = UpdateMode.Manual;
        /// <summary>
        /// Created again by each startUpdate. It measures the whole run, including the connection
        /// test and the version search, not just the transfer.
        /// </summary>
        private Stopwatch m_swTotalTime = null;

        public FrmUpdater(Zenrotix.TelriTia.ServiceClient.Service.NorroVelServiceClient service, Zenrotix.TelriTia.ServiceClient.Service.Demandeur demandeur, Zenrotix.Tools.Translator translator, UpdateMode updMode)
        {
            // InitializeComponent must run before _Translator.Translation(this), so that the
            // controls it is given already exist.
            InitializeComponent();
            _Service = service;
            _Demandeur = demandeur;
            _Translator = translator;
            _updMode = updMode;
            _Translator.Translation(this);

            // This is a synchronous service call on the UI thread, so construction waits for it
            // and fails if it throws.
            _Photograph = _Service.GetPhotographer(_Demandeur, _Demandeur.Login);

            string proto;
            string server;
            string login;
            string password;

            // When ServeurFtpForUpdate is non-empty, all four settings come from the dedicated
            // update group. Otherwise all four come from the general group, so the two groups are
            // never mixed.
            if (!string.IsNullOrEmpty(server = _Photograph.ServeurFtpForUpdate))
            {
                proto = _Photograph.ProtoFtpForUpdate;
                login = _Photograph.LoginFtpForUpdate;
                password = _Photograph.PasswordFtpForUpdate;
            }
            else
            {
                proto = _Photograph.ProtoFtp;
                server = _Photograph.ServeurFtpOrHttp;
                login = _Photograph.LoginFtp;
                password = _Photograph.PasswordFtp;
            }

            _netUpdater = new NetFileUpdate(proto, server, login, password);
            _netUpdater.Translator = _Translator;
            // Subscribing here means even the log lines written by Reset in startUpdate reach
            // txtLogs.
            _netUpdater.PropertyChanged += _netUpdater_PropertyChanged;
        }

        /// <summary>
        /// While the worker runs, this event is raised from DoWork on the worker thread, where
        /// txtLogs must not be touched. The log is therefore sent through ReportProgress with -1,
        /// and ProgressChanged shows it on the UI thread while leaving the progress bar alone. When
        /// the worker is idle, the call already comes from the UI thread and writes the text
        /// directly.
        /// </summary>
        void _netUpdater_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (bgwUpdater.IsBusy) {
                bgwUpdater.ReportProgress(-1, _netUpdater.Logs);
            }
            else
                txtLogsUpdate(_netUpdater.Logs);
        }

        /// <summary>
        /// Replaces the whole box with the full log each time instead of appending. It turns "\n"
        /// into "\r\n" because a multiline TextBox only breaks lines on CR LF. Putting the caret at
        /// the end with no selection scrolls to the latest line.
        /// </summary>
        private void txtLogsUpdate(string txt)
        {
            txtLogs.Text = (txt + "\n").Replace("\n", "\r\n");
            txtLogs.SelectionLength = 0;
            txtLogs.SelectionStart = txtLogs.Text.Length;
        }

        #region Boutons
        private void FrmUpdater_Load(object sender, EventArgs e)
        {
            // The check starts as soon as the form opens, with no user action.
            startUpdate();
        }

        /// <summary>
        /// Also called by btnRetry_Click. Throwing while the worker is busy prevents RunWorkerAsync
        /// from being called twice, which BackgroundWorker does not allow.
        /// </summary>
        private void startUpdate()
        {
            txtLogs.Focus();

            if (bgwUpdater.IsBusy)
                throw new Exception("FrmUpdater.startUpdate(): background worker is running !");

            progBar.Value = 0;
            // Reset comes before the two SoftAdd calls, so a retry registers both programs again
            // on a freshly reset updater.
            _netUpdater.Reset();

            // Ajout des softs à mettre à jour
            _softALVIRIO = _netUpdater.SoftAdd(
                Assembly.GetExecutingAssembly().GetName(),
                "ALVIRIOUpdate",
                PathHPTupdateDownload);

            // The second program is identified by the path of its executable inside the install
            // folder, while this program is identified by its assembly name.
            _softPB = _netUpdater.SoftAdd(
                PathTelriTiaUpdateInstall + "\\TelriTia.exe",
                "PBUpdate",
                PathTelriTiaUpdateDownload);

            btnCancel.Text = _netUpdater.GetTranslation("FrmUpdater.btnCancel.Text", "Annuler");
            btnInstall.Enabled = false;
            // Both buttons stay disabled until RunWorkerCompleted decides which one applies.
            btnRetryCheck.Enabled = false;

            m_swTotalTime = new Stopwatch();
            m_swTotalTime.Start();

            progBar.Enabled = true;
            bgwUpdater.RunWorkerAsync();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing goes through FrmUpdater_FormClosing, which may ask for confirmation.
            this.Close();
        }

        private void FrmUpdater_FormClosing(object sender, FormClosingEventArgs e)
        {
            // With no work running and nothing waiting to install, the form closes without a
            // prompt. This is why the install paths disable btnInstall before calling
            // Application.Exit.
            if (!bgwUpdater.IsBusy && !btnInstall.Enabled)
                return;

            // The prompt is skipped for system shutdown and Task Manager, where the user cannot
            // answer.
            if (e.CloseReason == CloseReason.WindowsShutDown ||
                e.CloseReason == CloseReason.TaskManagerClosing)
                return;

            // Any answer other than Yes keeps the form open.
            if (MessageBox.Show(_Translator.GetTranslationDflt(
                "FrmUpdater.Message.ClosingConfirm",
                "Voulez-vous mettre fin au processus de mise à jour ?"),
                this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                e.Cancel = true;
        }

        #endregion

        #region Update

        #region background worker

        private void bgwUpdater_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // A string user state is the full log sent by _netUpdater_PropertyChanged.
            if (e.UserState is string)
                txtLogsUpdate((string)e.UserState);

            // progression
            if (e.ProgressPercentage >= 0)
            {
                // A value of -1 marks a log-only report. Anything 0 or above must stay within the
                // bar's default 0–100 range.
                progBar.Value = e.ProgressPercentage;

                // rate
                var rateEff = _netUpdater.DnUpByteTransfertPerSec;
                var rateReal = _netUpdater.DnUpByteRealPerSec;
                if (rateEff.HasValue || rateReal.HasValue)
                {
                    string txtRate = "";

                    if (rateReal.HasValue)
                    {
                        // Remaining bytes are clamped at zero. Dividing by bytes per second gives
                        // seconds, and dividing again by 86400 gives a fraction of a day for
                        // estimatedTime. For example, 5,000,000 bytes left at 250,000 B/s is 20 s,
                        // or about 0.000231 day.
                        double dataDownloadLeft = ((double)_netUpdater.FileTotalLength - (double)_netUpdater.FileCurrentLength);
                        if (dataDownloadLeft < 0d) dataDownloadLeft = 0d;
                        double estimatedTime = dataDownloadLeft / rateReal.Value / (24 * 60 * 60);
                        txtRate = _netUpdater.GetTranslation("FrmUpdater.TimeStaying", "Temps: {0}", NetFileTransfer.estimatedTime(estimatedTime));
                    }

                    if (rateEff.HasValue)
                    {
                        // The time and the rate are joined with " / ", and either one can appear
                        // alone. When neither rate has a value, lblRate keeps its previous text.
                        if (!string.IsNullOrEmpty(txtRate)) txtRate += " / ";
                        txtRate += _netUpdater.GetTranslation("FrmUpdater.Rate", "Débit: {0}", NetFileTransfer.rate(rateEff.Value, NetFileTransfer.StepRateUnit.Second));
                    }

                    lblRate.Text = txtRate;
                }
            }
        }

        private void bgwUpdater_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and must not touch controls. Every failure is caught and
            // stored in e.Result, so RunWorkerCompleted sees true when downloaded, false when
            // nothing is newer, or the Exception.
            try
            {
                #region Test connexion

                _netUpdater.LogAdd(_netUpdater.GetTranslation(
                    "FrmUpdater.TestConnexion", "Test de connexion..."));
                Exception ex = null;
                if (!_netUpdater.TestConnection(out ex))
                {
                    _netUpdater.LogAdd(_netUpdater.GetTranslation(
                        "FrmUpdater.TestConnexionEchoue", "Echec de la connexion."));
                    // The exception from TestConnection is rethrown so the catch below stores it
                    // as the result.
                    throw ex;
                }
                _netUpdater.LogAdd(_netUpdater.GetTranslation(
                        "FrmUpdater.TestConnexionReussi", "Connexion OK."));

                #endregion

                #region Recherche de mise à jour

                _netUpdater.LogAdd("\n"+_netUpdater.GetTranslation(
                     "FrmUpdater.RechercheMiseAJour", "Recherche de mise à jour..."));

                // affichage des versions locales
                foreach (NetFileUpdate.SoftToUpdate soft in _netUpdater.SoftsToUpdate)
                    _netUpdater.LogAdd("- " + Path.GetFileName(soft.SoftName) + ": " + 
                        _netUpdater.GetTranslation("FrmUpdater.VersionActuelle", "Version actuelle : {0}", soft.SoftCurrentVersion));

                // recherche de la version du serveur 
                _netUpdater.SoftVersionSearch();
                _netUpdater.LogAdd("\n" + _netUpdater.GetTranslation("FrmUpdater.RechercheMiseAJourDone", "Recherche de mise à jour terminée :"));
                // affichage de note recherche
                {
                    // Set when at least one registered program has ToUpdate after
                    // SoftVersionSearch.
                    bool newVersion = false;
                    foreach (NetFileUpdate.SoftToUpdate soft in _netUpdater.SoftsToUpdate)
                    {
                        if (!soft.ToUpdate)
                            _netUpdater.LogAdd("- " + Path.GetFileName(soft.SoftName) + ": " + 
                                _netUpdater.GetTranslation("FrmUpdater.PasDeNouvelleVersion", "Pas de nouvelle version."));
                        else
                        {
                            newVersion = true;
                            _netUpdater.LogAdd("- " + Path.GetFileName(soft.SoftName) + ": " + 
                                _netUpdater.GetTranslation("FrmUpdater.NouvelleVersion", "Nouvelle version disponible : {0}", soft.SoftServerVersion));
                        }
                    }
                    if (!newVersion)
                    {
                        // False stops here before the size line and the download.
                        // RunWorkerCompleted treats it as "nothing to install".
                        e.Result = false;
                        return;
                    }

                    // Taille de la mise à jour
                    _netUpdater.LogAdd(_netUpdater.GetTranslation("FrmUpdater.TailleMiseAJour", "Taille de la mise à jour : {0}", _netUpdater.SoftVolumeFormat()));
                }

                #endregion

                #region Téléchargement

                _netUpdater.LogAdd("\n"+_netUpdater.GetTranslation("FrmUpdater.DemarrageTelechargement", "Démarrage du téléchargement..."));
                // The download is given the worker itself. The true result is set only if this
                // call returns without throwing.
                _netUpdater.SoftUpdateDownload(bgwUpdater);
                e.Result = true;

                #endregion
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork, so controls can be updated here. The worker is no
        /// longer busy at this point.
        /// </summary>
        private void bgwUpdater_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            m_swTotalTime.Stop();

            progBar.Value = 100;
            progBar.Enabled = false;

            {
                long ellapseTime = m_swTotalTime.ElapsedMilliseconds;
                long fileSize = _netUpdater.FileTotalLength;

                // calcul du temps de descente
                string txtRate = "";
                if (ellapseTime > 0)
                {
                    // Milliseconds become seconds and then a fraction of a day, the same unit
                    // ProgressChanged passes to estimatedTime.
                    double estimatedTime = ellapseTime / 1000d / (24 * 60 * 60); // chiffre d'origine : en secondes
                    txtRate = _netUpdater.GetTranslation("FrmUpdater.TimeStaying", "Temps: {0}", NetFileTransfer.estimatedTime(estimatedTime));
                }
                // calcul du debit
                if (fileSize > 0 && ellapseTime > 0)
                {
                    if (!string.IsNullOrEmpty(txtRate)) txtRate += " / ";
                    // Average bytes per second over the whole run. For example, 12,000,000 bytes
                    // in 48,000 ms gives 12,000,000 / 48,000 × 1000 = 250,000 B/s.
                    double rate = (double)fileSize / (double)ellapseTime * 1000;
                    txtRate += _netUpdater.GetTranslation("FrmUpdater.Rate", "Débit: {0}", NetFileTransfer.rate(rate, NetFileTransfer.StepRateUnit.Second));
                }
                // The live rate label is cleared, and the run summary goes into the log instead.
                lblRate.Text = "";
                // Affichage du taux
                if (!string.IsNullOrEmpty(txtRate))
                    _netUpdater.LogAdd(txtRate);
            }

            if (e.Result is Exception)
            {
                _netUpdater.LogAdd("\n"+_netUpdater.GetTranslation("FrmUpdater.TelechargementEchoue", "Téléchargement échoué."));
                _netUpdater.LogAdd(_netUpdater.GetTranslation("FrmUpdater.TelechargementEchoueDetails", "Details:\n{0}", (e.Result as Exception).Message));
                btnCancel.Text = _netUpdater.GetTranslation("FrmUpdater.btnCancel.Close.Text", "Fermer");
                btnInstall.Enabled = false;
                btnRetryCheck.Enabled = true;
                return;
            }

            // Reached with false, meaning no newer version. In Stop mode the application exits at
            // once.
            if (!e.Result.Equals(true))
            {
                btnCancel.Text = _netUpdater.GetTranslation("FrmUpdater.btnCancel.Close.Text", "Fermer");
                btnInstall.Enabled = false;
                btnRetryCheck.Enabled = true;

                // Fermer automatiquement sans mise à jour
                if (_updMode == UpdateMode.Stop)
                    Application.Exit();
                return;
            }

            _netUpdater.LogAdd("\n"+_netUpdater.GetTranslation("FrmUpdater.TelechargementTermine", "Téléchargement terminé."));
            // Enabling install also makes FrmUpdater_FormClosing ask for confirmation before
            // closing.
            btnInstall.Enabled = true;

            // Installer automatiquement la mise à jour
            if (_updMode == UpdateMode.Stop)
                btnInstall_Click(sender, null);
        }

        #endregion

        /// <summary>
        /// Also called directly in Stop mode with null EventArgs, which this handler never reads.
        /// The second program is handled first because ALVIRIOUpdate ends the application.
        /// </summary>
        private void btnInstall_Click(object sender, EventArgs e)
        {
            try
            {
                _netUpdater.LogAdd("\n"+_netUpdater.GetTranslation("FrmUpdater.DemarrageInstallation", "Installation :"));

                // Mise à jour du Kiosque
                if (_softPB.ToUpdate)
                {
                    _netUpdater.LogAdd("- TelriTia: " + _netUpdater.GetTranslation(
                        "FrmUpdater.PBinstall", "Mise à disposition pour les bornes de la mise à jour: {0}", _softPB.SoftServerVersion));

                    // Replaces the whole install folder with the downloaded one.
                    MoveDirectory(PathTelriTiaUpdateDownload, PathTelriTiaUpdateInstall);

                    NorroVel.BorneManager.FrmMainBorneManager.UpdateChangeInc(); // Notification mise à jour borne dispo
                    // Cleared so that a second click does not try to move the already moved
                    // download folder again. If the move throws, the flag stays set and Install
                    // can be retried.
                    _softPB.ToUpdate = false;
                }

                // Mise à jour du ALVIRIO
                if (_softALVIRIO.ToUpdate)
                {
                    _netUpdater.LogAdd("- NorroVel: " + _netUpdater.GetTranslation(
                        "FrmUpdater.HPTinstall", "Installation de la mise à jour: {0}", _softALVIRIO.SoftServerVersion));

                    // Disabled before ALVIRIOUpdate calls Application.Exit, so
                    // FrmUpdater_FormClosing closes without prompting.
                    btnInstall.Enabled = false;
                    ALVIRIOUpdate();
                }
                else if (_updMode == UpdateMode.Stop)
                {
                    btnInstall.Enabled = false;
                    Application.Exit();
                }

                _netUpdater.LogAdd("\n"+_netUpdater.GetTranslation("FrmUpdater.InstallTermine", "Installation terminée."));
            }
            catch (Exception ex)
            {
                // Install stays available for another attempt. Any ToUpdate flags that were not
                // cleared tell the next click what is still pending.
                btnInstall.Enabled = true;
                _netUpdater.LogAdd("\n"+_netUpdater.GetTranslation("FrmUpdater.InstallEchoue",
                    "L'installation a échouée.\nDetails:\n{0}", ex.Message));
                return;
            }

            btnInstall.Enabled = false;
            btnRetryCheck.Enabled = true;
            btnCancel.Text = _netUpdater.GetTranslation("FrmUpdater.btnCancel.Close.Text", "Fermer");
        }

        #region Update MISC

        /// <summary>
        /// Stop mode asks for a silent updater and other modes ask for an interactive one. The
        /// updater is given this assembly and the download folder.
        /// </summary>
        public void ALVIRIOUpdate()
        {
            // Lancement du programme de mise à jour avec en parametre le process de la soft actuelle
            // Fermeture de la soft actuelle pour que la MAJ se fasse (fichier en cours d'utilisation)
            NetFileUpdate.UpdaterLaunch(
                _updMode == UpdateMode.Stop ? NetFileUpdate.UpdaterMode.Silent : NetFileUpdate.UpdaterMode.Interactive,
                Assembly.GetExecutingAssembly(),
                PathHPTupdateDownload);

            Application.Exit();
        }

        private void btnRetry_Click(object sender, EventArgs e)
        {
            startUpdate();
        }

        /// <summary>
        /// Makes up to 5 attempts: c counts down before each one, and the catch rethrows once it
        /// reaches 0, leaving at most four 200 ms pauses. The destination is deleted first so old
        /// files never remain. Directory.Move only works within one volume, so the path roots are
        /// compared case-insensitively. Other drives copy and then delete instead, and a failed
        /// copy removes the partial destination before retrying.
        /// </summary>
        private void MoveDirectory(string pathSource, string pathDest)
        {
            // Try 5 times before exception
            int c = 5;
            while (true)
            {
                c--;

                try
                {
                    if (Directory.Exists(pathDest))
                        Directory.Delete(pathDest, true);

                    if (Path.GetPathRoot(pathSource).ToLower() == Path.GetPathRoot(pathDest).ToLower())
                        Directory.Move(pathSource, pathDest);
                    else
                    {
                        try
                        {
                            CopyAll(pathSource, pathDest);
                        }
                        catch
                        {
                            DeleteDirectory(pathDest);
                            throw;
                        }
                        // DeleteDirectory swallows its own failures, so the source can remain even
                        // though the move counts as successful.
                        DeleteDirectory(pathSource);
                    }

                    break;
                }
                catch
                {
                    if (c <= 0) throw;
                    System.Threading.Thread.Sleep(200);
                    continue;
                }
            }
        }

        // http://stackoverflow.com/questions/58744/best-way-to-copy-the-entire-contents-of-a-directory-in-c-sharp
        public static void CopyAll(string src, string dest)
        {
            if (!Directory.Exists(dest))
                Directory.CreateDirectory(dest);

            foreach (string file in Directory.GetFiles(src))
                File.Copy(file, Path.Combine(dest, Path.GetFileName(file)), true);

            foreach (string subdir in Directory.GetDirectories(src))
                CopyAll(subdir, Path.Combine(dest, Path.GetFileName(subdir)));
        }

        /// <summary>
        /// Uses the same five attempts and 200 ms pauses as MoveDirectory, but stops silently after
        /// the last failure, so callers are not told. A missing path counts as success.
        /// </summary>
        private void DeleteDirectory(string path)
        {
            // Try 5 times before giving up
            int c = 5;
            while (true)
            {
                c--;

                try
                {
                    if (Directory.Exists(path))
                        Directory.Delete(path, true);

                    break;
                }
                catch
                {
                    if (c <= 0) break;
                    System.Threading.Thread.Sleep(200);
                    continue;
                }
            }
        }

        #endregion
        #endregion
    }
}
