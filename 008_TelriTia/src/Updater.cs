/*
 * Runs a software-update dialog. It connects both buttons of a UCUpdater control to one click
 * handler and binds the control's log box to the Logs property of a NetFileUpdate. The update then
 * moves through a connection test, a version search and a background download. Each button's Tag
 * holds an ENUM_ACTION, and every step rewrites these tags and the button texts, so what a click
 * does depends on the state the previous step left. Every visible string goes through
 * GetTranslation, which falls back to a built-in default.
 */
using System;
using System.Windows.Controls;
using Zenrotix.Tools;
using Zenrotix.TelriTia.Tools;
using System.ComponentModel;
using log4net;
using System.Windows;

namespace TelriTia
{
    /// <summary>
    /// An instance holds one NetFileUpdate and at most one live download worker. The constructor
    /// must finish before any click, because it sets the first button tags that the click handler
    /// dispatches on.
    /// </summary>
    public class Updater
    {
        // Paramètres Serveur FTP
        private string _FTPProto = "";
        /// <summary>
        /// These values are copied into NetFileUpdate only once, in the constructor. Changing the
        /// properties afterwards does not rebuild _netUpdater or change the connection it already
        /// holds.
        /// </summary>
        private string _FTPServer = "";
        private string _FTPLogin = "";
        private string _FTPPassword = "";

        public string FTPProto { get { return this._FTPProto; } set { this._FTPProto = value; } }
        public string FTPServer { get { return this._FTPServer; } set { this._FTPServer = value; } }
        public string FTPLogin { get { return this._FTPLogin; } set { this._FTPLogin = value; } }
        public string FTPPassword { get { return this._FTPPassword; } set { this._FTPPassword = value; } }
        // Interface Utilisateur
        private UCUpdater _uiUpdater;

        /// <summary>
        /// Both the Suivant and the Action button feed the same handler, which picks its work from
        /// the clicked element's Tag rather than from which event fired.
        /// </summary>
        public UCUpdater UIUpdater
        {
            get { return this._uiUpdater; }
            set
            {
                // The old control is unsubscribed before the new one is subscribed. Swapping
                // controls therefore leaves the old buttons inert, and assigning the same control
                // twice does not register the handler twice.
                if (this._uiUpdater != null)
                {
                    this._uiUpdater.ButtonSuivantClick -= new RoutedEventHandler(this.uiDownload_ButtonClick);
                    this._uiUpdater.ButtonActionClick -= new RoutedEventHandler(this.uiDownload_ButtonClick);
                }
                this._uiUpdater = value;
                if (this._uiUpdater != null)
                {
                    this._uiUpdater.ButtonSuivantClick += new RoutedEventHandler(this.uiDownload_ButtonClick);
                    this._uiUpdater.ButtonActionClick += new RoutedEventHandler(this.uiDownload_ButtonClick);
                }
            }
        }
        // Traduction
        private Translator translator;

        /// <summary>
        /// The setter forwards the translator to _netUpdater when it exists, so both use the same
        /// translator. The constructor assigns the field directly, before _netUpdater exists, and
        /// copies it across explicitly afterwards.
        /// </summary>
        public Translator Translator { get { return this.translator; } set { this.translator = value; if (this._netUpdater != null) { this._netUpdater.Translator = value; } } }

        // Net Updater
        private NetFileUpdate _netUpdater;

        public NetFileUpdate NetUpdater { get { return this._netUpdater; } set { this._netUpdater = value; } }

        // Worker de téléchargement
        private BackgroundWorker bgw_download;

        /// <summary>
        /// The worker is non-null only while a download is running. It is created when the download
        /// starts and cleared in RunWorkerCompleted, and the CancelDownload action relies on that
        /// null check.
        /// </summary>
        public BackgroundWorker DownloadWorker { get { return this.bgw_download; } set { this.bgw_download = value; } }

        // Flag installation en cours
        private bool _bEncoursInstallation;

        /// <summary>
        /// Only uiInstall_ButtonClick reads this flag. When it is true, that handler ignores Close.
        /// </summary>
        public bool InstallationEnCours { get { return _bEncoursInstallation; } set { this._bEncoursInstallation = value; } }
        /// <summary>
        /// Constructeur de téléchargeur
        /// </summary>
        /// <param name="ftpProto"></param>
        /// <param name="ftpServer"></param>
        /// <param name="ftpLogin"></param>
        /// <param name="ftpPassword"></param>
        /// <param name="ui"></param>
        public Updater( string ftpProto, string ftpServer, string ftpLogin, string ftpPassword, UCUpdater ui)
        {
            // Paramètres de connexion FTP
            this.translator = App.TRANSLATOR;
            this.FTPProto = ftpProto;
            this.FTPServer = ftpServer;
            this.FTPLogin = ftpLogin;
            this.FTPPassword = ftpPassword;
            // This object must exist before the binding below, because it is the binding source
            // for the log box.
            this._netUpdater = new NetFileUpdate(this.FTPProto, this.FTPServer, this.FTPLogin, this.FTPPassword);
            this._netUpdater.Translator = this.Translator;
            // Interface utilisateur
            this.UIUpdater = ui;

            // Binding de la TextBox du log de NetUpdater
            System.Windows.Data.BindingOperations.ClearBinding(this.UIUpdater.TxtLog, TextBox.TextProperty);
            System.Windows.Data.Binding b = new System.Windows.Data.Binding("Logs");
            b.Source = this._netUpdater;
            // OneWay makes the log box follow Logs, and typing in the box never writes back into
            // NetFileUpdate.
            b.Mode = System.Windows.Data.BindingMode.OneWay;
            this.UIUpdater.TxtLog.SetBinding(TextBox.TextProperty, b);

            // Calls that pass only a key and a default resolve to the two-argument overload, so
            // their text never goes through String.Format and any literal braces are kept.
            this.UIUpdater.Titre = GetTranslation("UCUpdater.Title", "Mise à jour");

            this.UIUpdater.TexteBoutonSuivant = GetTranslation("UCUpdater.btnNext.Suivant", "Suivant");
            // Starting state: Next starts the update and Fin closes the dialog, so before the
            // first click no other action is reachable.
            this.UIUpdater.BtnNext.Tag = ENUM_ACTION.Download;
            this.UIUpdater.TexteBoutonAction = GetTranslation("UCUpdater.btnFin.Annuler", "Annuler");
            this.UIUpdater.BtnFin.Tag = ENUM_ACTION.Close;
        }

        #region Fonctions liées aux traductions
        /// <summary>
        /// Fonction de récuperation d'une chaine traduite
        /// </summary>
        /// <param name="key">Clé de traduction</param>
        /// <param name="defaultValue">Valeur par défaut</param>
        /// <returns></returns>
        public string GetTranslation(string key, string defaultValue)
        {
            // Only a null result falls back to defaultValue. That covers both a missing translator
            // and a key the translator does not return.
            string result = null;
            if (this.translator != null)
            {
                result = this.translator.GetTranslation(key);
            }

            if (result != null)
                return result;
            return defaultValue;
        }
        /// <summary>
        /// Fonction de récuperation d'une chaine traduite
        /// </summary>
        /// <param name="key">Clé de traduction</param>
        /// <param name="defaultValue">Valeur par défaut</param>
        /// <param name="args">arguments</param>
        /// <returns></returns>
        public string GetTranslation(string key, string defaultValue, params object[] args)
        {
            // The chosen text is used as a composite format string. For example, with no
            // translation, "Version: {0}" and the argument "2.1" give "Version: 2.1". A translated
            // text with no {0} drops the argument. A text whose placeholder index exceeds the
            // argument count makes String.Format throw FormatException.
            string result = null;
            if (this.translator != null)
            {
                result = this.translator.GetTranslation(key);
            }

            return String.Format(result == null ? defaultValue : result, args);
        }
        #endregion
        #region Fonctions liées aux boutons
        /// <summary>
        /// Fonction de paramétrage des boutons
        /// </summary>
        /// <param name="btn"></param>
        /// <param name="enabled"></param>
        /// <param name="visible"></param>
        /// <param name="texte"></param>
        /// <param name="tag"></param>
        public void SetButton(Button btn, bool enabled, bool visible, string texte, object tag)
        {
            // This method replaces the button's Tag as well as its look, so it also changes what
            // the next click on that button does.
            btn.IsEnabled = enabled;
            // Hidden, not Collapsed, is used, so the invisible button still keeps its place in the
            // layout.
            btn.Visibility = visible ? Visibility.Visible : Visibility.Hidden;
            btn.Content = texte;
            btn.Tag = tag;
        }
        #endregion
        #region Fonctions liées au téléchargement C#

        /// <summary>
        /// Fonction de demarrage de téléchargement de la mise à jour
        /// </summary>
        public void LancerTelechargementMiseAJour()
        {
            // This is the public entry point. It does the same as a click on a button tagged
            // Download.
            this.DemarrerTelechargementMiseAJour();
        }

        /// <summary>
        /// Fonction appellée pour le déclenchement du téléchargement
        /// </summary>
        private void DemarrerTelechargementMiseAJour()
        {
            // On desactive les boutons pendant les testes de connexions
            this.UIUpdater.BoutonSuivantEnabled = false;
            // Both buttons are disabled first. Each exit path below re-enables only the buttons it
            // offers. The connection test and the version search run synchronously on the caller's
            // thread, and only the download itself moves to the worker.
            this.UIUpdater.BoutonActionEnabled = false;
            // Test de connexion 
            this._netUpdater.LogAdd(GetTranslation("UCUpdater.TestConnexion", "Test de connexion..."));
            Exception exTestCo = null;
            // TestConnection can fail without supplying an exception, hence the null check before
            // the details line is logged.
            if (this._netUpdater.TestConnection(out exTestCo))
            {
                // test de connexion réussi
                this._netUpdater.LogAdd(GetTranslation("UCUpdater.TestConnexionReussi", "Connexion OK."));
            }
            else
            {
                // echec test de connexion
                this._netUpdater.LogAdd(GetTranslation("UCUpdater.TestConnexionEchoue", "Echec de la connexion."));
                if (exTestCo != null)
                {
                    this._netUpdater.LogAdd(GetTranslation("UCUpdater.TelechargementEchoueDetails", "Details:\n{0}", exTestCo.Message));
                }
                // Test de connexion échoué
                this.UIUpdater.BtnFin.Content = GetTranslation("UCUpdater.btnFin.Annuler", "Annuler");
                // After a failed connection only Fin comes back, as Close. Next stays disabled, so
                // this run offers no retry.
                this.UIUpdater.BtnFin.Tag = ENUM_ACTION.Close;
                this.UIUpdater.BoutonActionEnabled = true;
                return;
            }

            // Recherche de mise à jour
            // Log de la recherche
            string RecherchMAJ = GetTranslation("UCUpdater.RechercheMiseAJour", "Recherche de mise à jour...");
            this._netUpdater.LogAdd(RecherchMAJ);
            // Annulation de l'affichage de l'installation
            this.UIUpdater.BtnFin.Content = GetTranslation("UCUpdater.btnFin.Annuler", "Annuler");
            // Fin is retagged CancelDownload here but stays disabled until the worker is started.
            // If no update turns up, the branch below overwrites this tag with Close.
            this.UIUpdater.BtnFin.Tag = ENUM_ACTION.CancelDownload;

            // Affichage version actuelle ( trop rapide , illisible)
            this._netUpdater.LogAdd(GetTranslation("UCUpdater.VersionActuelle", "Version actuelle : {0}", this._netUpdater.SoftsToUpdate[0].SoftCurrentVersion));
            // Recherche nouvelle version
            bool bNouvelleVersion = true;
            // An exception during the search is handled like finding no new version. It is logged,
            // and the flow falls through to the close-only state.
            try
            {
                this._netUpdater.SoftVersionSearch();
                if (!this._netUpdater.ToUpdate)
                {
                    this._netUpdater.LogAdd(GetTranslation("UCUpdater.PasDeNouvelleVersion", "Pas de nouvelle version."));
                    bNouvelleVersion = false;
                }
            }
            catch (Exception exVersion)
            {
                this._netUpdater.LogAdd(GetTranslation("UCUpdater.VersionCheckError", "New version check error:\n{0}", exVersion.Message));
                bNouvelleVersion = false;
            }
            // s'il n'y a pas de mise à jour
            if (!bNouvelleVersion)
            {
                // activation bouton quitter
                this.UIUpdater.BoutonSuivantEnabled = true;
                // Next is enabled but hidden, so Fin, relabelled as the close button and tagged
                // Close, is the only usable control.
                this.UIUpdater.BoutonSuivantVisibility = Visibility.Hidden;
                this.UIUpdater.TexteBoutonAction = GetTranslation("UCUpdater.btnFin.Quitter", "Fermer");
                this.UIUpdater.BoutonActionEnabled = true;
                this.UIUpdater.BoutonActionVisibility = Visibility.Visible;
                this.UIUpdater.BtnFin.Tag = ENUM_ACTION.Close;
                // Fin traitement => On sort ;-)
                return;
            }

            this._netUpdater.LogAdd(GetTranslation("UCUpdater.NouvelleVersion", "Nouvelle version disponible."));
            this._netUpdater.LogAdd(GetTranslation("UCUpdater.NouvelleVersionDetail", "Version: {0}", this._netUpdater.SoftsToUpdate[0].SoftServerVersion));
            // The size text is whatever SoftVolumeFormat returns, inserted into the {0} slot.
            this._netUpdater.LogAdd(GetTranslation("UCUpdater.TailleMiseAJour", "Taille de la mise à jour : {0}", this._netUpdater.SoftVolumeFormat()));
            // lancement du téléchargement
            this._netUpdater.LogAdd(GetTranslation("UCUpdater.DemarrageTelechargement", "Démarrage du téléchargement..."));
            // A fresh worker is built for each run, with progress and cancellation enabled. All
            // three handlers are attached before RunWorkerAsync, so no event is missed.
            this.bgw_download = new BackgroundWorker();
            this.bgw_download.WorkerReportsProgress = true;
            this.bgw_download.WorkerSupportsCancellation = true;
            this.bgw_download.DoWork += new DoWorkEventHandler(this.bgw_download_DoWork);
            this.bgw_download.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgw_download_RunWorkerCompleted);
            this.bgw_download.ProgressChanged += new ProgressChangedEventHandler(this.bgw_download_ProgressChanged);
            // on affiche la progress bar
            this.UIUpdater.PbInstall.Visibility = Visibility.Visible;
            this.bgw_download.RunWorkerAsync();
            // Fin is re-enabled only once the worker is running. It still carries CancelDownload,
            // so clicking it during the download requests cancellation.
            this.UIUpdater.BoutonActionEnabled = true;
        }

        /// <summary>
        /// This runs on a pool thread and touches no UI. Success is stored as the boolean true and
        /// a failure as the caught exception, both in e.Result, so the completion handler can tell
        /// them apart instead of receiving a rethrown error.
        /// </summary>
        private void bgw_download_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this._netUpdater.SoftUpdateDownload(this.bgw_download);
                e.Result = true;
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }
        /// <summary>
        /// BackgroundWorker raises ProgressChanged on the thread that called RunWorkerAsync, here
        /// the UI thread, so the progress bar can be set directly. The percentage is whatever
        /// SoftUpdateDownload reports through the worker.
        /// </summary>
        private void bgw_download_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // MAJ du pourcentage de progression
            this.UIUpdater.PbInstall.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Both buttons are disabled first, and SetButton then re-enables only the ones that fit
        /// the outcome.
        /// </summary>
        private void bgw_download_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On desactive les buoutons
            this.UIUpdater.BoutonSuivantEnabled = false;
            this.UIUpdater.BoutonActionEnabled = false;

            // Success requires the result to be exactly the boolean true. When it is, Next becomes
            // Install, tagged RunInstallerCloseApp, and Fin returns to Close.
            if (!(e.Result is Exception) && e.Result.Equals(true))
            {
                // Téléchargement OK
                string telechargementTermine = GetTranslation("UCUpdater.TelechargementTermine", "Téléchargement terminé.");
                this._netUpdater.LogAdd(telechargementTermine);
                SetButton(this.UIUpdater.BtnNext, true, true, GetTranslation("UCUpdater.btnFin.Installer", "Installer"), ENUM_ACTION.RunInstallerCloseApp);
                SetButton(this.UIUpdater.BtnFin, true, true, GetTranslation("UCUpdater.btnFin.Annuler", "Annuler"), ENUM_ACTION.Close);
            }
            else
            {
                // Téléchargement KO
                string telechargementEchoue = GetTranslation("UCUpdater.TelechargementEchoue", "Téléchargement échoué.");
                this._netUpdater.LogAdd(telechargementEchoue);
                if (e.Result is Exception)
                {
                    this._netUpdater.LogAdd(GetTranslation("UCUpdater.TelechargementEchoueDetails", "Details:\n{0}", (e.Result as Exception).Message));
                }
                // On failure Next is hidden, disabled and untagged, so a click on it would match
                // no action, and Fin closes the dialog.
                SetButton(this.UIUpdater.BtnNext, false, false, "", null);
                SetButton(this.UIUpdater.BtnFin, true, true, GetTranslation("UCUpdater.btnFin.Annuler", "Annuler"), ENUM_ACTION.Close);
            }

            // Clearing the worker turns any later CancelDownload click into a no-op.
            this.bgw_download = null;
        }

        /// <summary>
        /// Fonction de click sur les boutons de l'interface de mise à jour
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uiDownload_ButtonClick(object sender, RoutedEventArgs e)
        {
            // The action comes from the OriginalSource's Tag, not from sender. An element whose
            // Tag is not an ENUM_ACTION is ignored, and that test also rejects a null Tag.
            FrameworkElement b = e.OriginalSource as FrameworkElement;
            if (b.Tag != null && b.Tag is ENUM_ACTION)
            {
                ENUM_ACTION eAction = (ENUM_ACTION)b.Tag;
                switch (eAction)
                {
                    case ENUM_ACTION.Download:
                        this.LancerTelechargementMiseAJour();
                        break;
                    case ENUM_ACTION.CancelDownload:
                        if (this.bgw_download != null)
                        {
                            this.bgw_download.CancelAsync();
                        }
                        break;
                    case ENUM_ACTION.Close:
                        // Close and RunInstallerCloseApp only raise routed events on the control.
                        // Closing the dialog or starting the installer is left to whoever handles
                        // UCUpdater.CloseEvent and RunInstallEvent.
                        RoutedEventArgs argsclose = new RoutedEventArgs(UCUpdater.CloseEvent);
                        this.UIUpdater.RaiseEvent(argsclose);
                        break;
                    case ENUM_ACTION.RunInstallerCloseApp:
                        RoutedEventArgs argsinst = new RoutedEventArgs(UCUpdater.RunInstallEvent);
                        this.UIUpdater.RaiseEvent(argsinst);
                        break;
                    default:
                        break;
                }

            }
        }
        /// <summary>
        /// Fonction de click sur les boutons de l'interface d'installation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uiInstall_ButtonClick(object sender, RoutedEventArgs e)
        {
            // This handler reacts only to Close, and it does nothing while InstallationEnCours is
            // true.
            FrameworkElement b = e.OriginalSource as FrameworkElement;

            if (b.Tag != null && b.Tag is ENUM_ACTION)
            {
                ENUM_ACTION eAction = (ENUM_ACTION)b.Tag;
                switch (eAction)
                {
                    case ENUM_ACTION.Close:
                        // Si l'installation est en cours on ne fait rien
                        if (this.InstallationEnCours)
                            return;
                        // Linstallation n'est pas en cours, on ferme l'interface
                        RoutedEventArgs argsclose = new RoutedEventArgs(UCUpdater.CloseEvent);
                        this.UIUpdater.RaiseEvent(argsclose);
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion


        // Actions du updater
        private enum ENUM_ACTION
        {
            /// <summary>
            /// No button tag in this class is set to None. A None tag would reach the default
            /// branch and do nothing.
            /// </summary>
            None,
            Download,
            CancelDownload,
            Close,
            RunInstallerCloseApp,
        };
    }
}
