using System;
using Zenrotix.TelriTia.ServiceClient;
using Zenrotix.TelriTia.ServiceClient.Service;
using NorroVel.HPTnetDiag;
using Zenrotix.Tools;
using System.Diagnostics;
using System.IO;

namespace NorroVel.HPTnetDiag
{
    /// <summary>
    /// Classe fournissant des méthodes statiques permettant de tester l'accès à différents éléments réseaux
    /// </summary>
    public class ControlPointAccess
    {
        #region Constantes

        /// <summary>
        /// Préfixe ajouté avant le mot de passe ifourni par l'utilisateur avant son envoi au service web d'appel
        /// </summary>
        private const string PREFIXE_APPEL_SERVICE_PASSWORD = "V1_";

        /// <summary>
        /// Suffixe ajouté après le mot de passe ifourni par l'utilisateur avant son envoi au service web d'appel
        /// </summary>
        private const string SUFFIXE_APPEL_SERVICE_PASSWORD = "_V1";

        #endregion

        #region Attributs

        /// <summary>
        /// Service web client
        /// </summary>
        private static NorroVelServiceClient _Service;

        #endregion

        #region Constructeur

        /// <summary>
        /// Constructeur privé (la classe ne contient que des méthodes statiques à usage fonctionnel)
        /// </summary>
        private ControlPointAccess()
        {
        }

        #endregion

        #region Implementation of ControlPointAccess

        #region Méthodes de contrôle

        /// <summary>
        ///  Appel de la méthode de contrôle d'accès à l'espace disque
        /// </summary>
        /// <param name="sCheckText">Message de retour du contrôle</param>
        /// <param name="oSettings">Parametres de controle</param>
        /// <returns>Flag de résultat du contrôle d'accès à l'espace disque</returns>
        public static bool hardDriveSizeControl(ref string sCheckText, DiagSettings oSettings)
        {          
            // Both the returned text and the settings are ignored; the check always runs against
            // the first fixed drive that has a WINDOWS folder at its root.
            return hardDriveSizeControl();
        }

        /// <summary>
        /// Méthode de contrôle d'accès à l'espace disque
        /// </summary>
        /// <returns>Flag de résultat du contrôle</returns>
        private static bool hardDriveSizeControl()
        {
            double percentageOccupied;

            DriveInfo[] allDrives = DriveInfo.GetDrives();

            foreach (DriveInfo d in allDrives)
            {
                // Only the first fixed drive that has a WINDOWS folder at its root is measured. A
                // fixed drive without one, or with no readable root, is skipped or throws, because
                // no try/catch guards this loop.
                if (d.DriveType == DriveType.Fixed && d.RootDirectory.GetDirectories("WINDOWS").Length > 0)
                {
                    //this is used to calculate the free space left on your disk and see if it's enough to save image files
                    percentageOccupied = ((double)(d.TotalSize - d.AvailableFreeSpace) / (double)d.TotalSize) * 100;

                    // Passes at 70% used or less. Example: a 500 GB disk with 150 GB free is 70%
                    // used and passes, while 140 GB free is 72% used and fails.
                    return percentageOccupied <= 70;
                }
            }
            // Returns false when no fixed drive with a WINDOWS folder is found.
            return false;
        }

        /// <summary>
        /// Méthode alternative de contrôle d'accès à l'espace disque
        /// </summary>
        /// <param name="path">Path de fichier contenenant le repertoire de contrôle</param>
        /// <returns></returns>
        public static bool hardDriveSizeControl(string path)
        {
            try
            {
                DriveInfo aDrive;
                double percentageOccupied;
                // Only the first character of the path is used as the drive letter, so the path
                // must start with a letter such as "D:\...". A null or empty path throws here, and
                // the catch below turns that into false.
                aDrive = new DriveInfo(path[0].ToString());
                // Network and removable drives always fail this check, even when they have space.
                if (aDrive.DriveType == DriveType.Fixed)
                {
                    //this is used to calculate the free space left on your disk and see if it's enough to save image files
                    percentageOccupied = ((double)(aDrive.TotalSize - aDrive.AvailableFreeSpace) / (double)aDrive.TotalSize) * 100;

                    // Uses the same 70% occupancy threshold as the parameterless overload.
                    return (percentageOccupied <= 70);                  
                }

                return false;
            }
            catch{}

            return false;     
        }

        /// <summary>
        ///  Appel de la méthode de contrôle d'accès à l'ADETIC
        /// </summary>
        /// <param name="sCheckText">Message de retour du contrôle</param>
        /// <param name="oSettings">Parametres de controle</param>
        /// <returns>Flag de résultat du contrôle d'accès à l'ADETIC</returns>
        public static bool AccessControl(ref string sCheckText, DiagSettings oSettings)
        {
            // Pings the address returned by ADETIC_ADDRESS, which always gives the fixed default
            // whatever the settings hold.
            return pingServer(oSettings.ADETIC_ADDRESS);

        }

        /// <summary>
        /// Appel de la méthode de contrôle d'accès au routeur
        /// </summary>
        /// <param name="adresse">Adresse du routeur</param>
        /// <returns>Flag de résultat du contrôle d'accès au routeur</returns>
        public static bool routeurAccessControl(string adresse)
        {
            return pingServer(adresse);
        }

        /// <summary>
        ///  Appel de la méthode de contrôle d'accès à internet
        /// </summary>
        /// <param name="sCheckText">Message de retour du contrôle</param>
        /// <param name="oSettings">Parametres de controle</param>
        /// <returns>Flag de résultat du contrôle d'accès à internet</returns>
        public static bool internetAccessControl(ref string sCheckText, DiagSettings oSettings)
        {
            // Reachability is judged by pinging a single public host, so a network that blocks
            // ICMP reports no internet even when HTTP works.
            return pingServer("www.google.fr");
        }

        /// <summary>
        ///  Appel de la méthode de contrôle d'accès à internet
        /// </summary>
        /// <returns>Flag de résultat du contrôle d'accès à internet</returns>
        public static bool internetAccessControl()
        {
            return pingServer("www.google.fr");
        }

        /// <summary>
        ///  Appel de la méthode de contrôle d'accès à internet avec le Firwall
        /// </summary>
        /// <param name="sCheckText">Message de retour du contrôle</param>
        /// <param name="oSettings">Parametres de controle</param>
        /// <returns>Flag de résultat du contrôle d'accès à internet</returns>
        public static bool noInternetSecurityAccessControl(ref string sCheckText, DiagSettings oSettings)
        {
            // Inverted on purpose: this check passes when the internet host does not answer the
            // ping.
            return !internetAccessControl(ref sCheckText, oSettings);
        }

        /// <summary>
        ///  Appel de la méthode de contrôle d'accès à internet avec le Firwall
        /// </summary>
        /// <returns>Flag de résultat du contrôle d'accès à internet</returns>
        public static bool noInternetSecurityAccessControl()
        {
            return !internetAccessControl();
        }

        /// <summary>
        /// Ping d'un serveur
        /// </summary>
        /// <param name="server">Server à tester</param>
        /// <returns>Ping OK or KO</returns>
        private static bool pingServer(string server)
        {
            Process processing = null;
            // Starts as failure, so any exception before the exit code is read gives false.
            int exitCode = 1;

            // only a single host name or address is passed to ping
            if (string.IsNullOrEmpty(server) || server.StartsWith("-") || server.IndexOfAny(new char[] { ' ', '\t', '"', '/' }) >= 0)
            {
                // The server string goes straight onto the ping.exe command line. Empty values,
                // leading dashes (which ping would read as options), spaces, tabs, quotes and
                // slashes are rejected so that only one host argument can be passed.
                return false;
            }

            try
            {
                // ping the server
                processing = System.Diagnostics.Process.Start(
                    new ProcessStartInfo("ping.exe", server)
                    {
                        WindowStyle = ProcessWindowStyle.Hidden
                    });

                // Polls every 100 ms until ping exits. There is no overall limit; the wait lasts
                // as long as ping.exe runs with its default count and timeout.
                int timeout = 100;

                do
                {
                    // wait up to 100 milliseconds to let the process terminate
                    processing.WaitForExit(timeout);
                }
                while (!processing.HasExited);

                // grab exit code
                exitCode = processing.ExitCode;
                // Close is also called in finally, so the process handle is closed twice on the
                // success path.
                processing.Close();
              
            }
            catch (Exception e)
            {
                Console.WriteLine("ControlPointAccess : pingServer : Exception " + e.Message + " - " + e.StackTrace);
            }
            finally
            {
                // Releases the process handle even when Start or the wait throws.
                if (processing != null)
                    processing.Close();
            }

            // return success if exit code is success
            return (exitCode == 0);
        }

        /// <summary>
        ///  Appel de la méthode de contrôle d'accès FTP
        /// </summary>
        /// <param name="sCheckText">Message de retour du contrôle</param>
        /// <param name="oSettings">Parametres de controle</param>
        /// <returns>Flag de résultat du contrôle d'accès FTP</returns>
        public static bool ftpAccessControl(ref string sCheckText, DiagSettings oSettings)
        {
            // Uses the FTP settings as they are when the check runs. photographerAccessControl can
            // fill them from the photographer record, so the order in which checks run matters.
            return ftpAccessControl(oSettings.FTP_PROTO, oSettings.FTP_SERVER, oSettings.FTP_LOGIN, oSettings.FTP_PASSWORD);
        }

        /// <summary>
        /// Méthode de contrôle d'accès FTP
        /// </summary>
        /// <param name="proto">Protocole</param>
        /// <param name="server">Nom du serveur</param>
        /// <param name="login">Login</param>
        /// <param name="password">Mot de passe</param>
        /// <returns></returns>
        public static bool ftpAccessControl(string proto, string server, string login, string password)
        {
            bool bFtpOK = false;
            // The FTP client is built outside the try, so an exception from its constructor is not
            // caught here.
            Zenrotix.Tools.FTPClient ftpClient = new FTPClient(proto, server, login, password);

            try
            {
                ((NetFileTransfer)ftpClient).TryConnection();
                // Success means only that TryConnection did not throw; no transfer is attempted.
                bFtpOK = true;
            }
            catch (Exception e)
            {
                Console.WriteLine("ControlPointAccess : ftpAccessControl : Exception " + e.Message + " - " + e.StackTrace);
            }
            return bFtpOK;
        }

        #region Controles ALVIRIO

        /// <summary>
        ///  Appel de la méthode de contrôle d'accès au service ALVIRIO
        /// </summary>
        /// <param name="sCheckText">Message de retour du contrôle</param>
        /// <param name="oSettings">Parametres de controle</param>
        /// <returns>Flag de résultat du contrôle d'accès au service ALVIRIO</returns>
        public static bool alvirioServiceAccessControl(ref string sCheckText, DiagSettings oSettings)
        {
            return alvirioServiceAccessControl(oSettings.ALVIRIO_SERVICE_NAME);
        }

        /// <summary>
        /// Méthode de contrôle d'accès au service ALVIRIO
        /// </summary>
        /// <param name="serviceName">Nom du service ALVIRIO</param>
        /// <returns>Flag de résultat du contrôle</returns>
        private static bool alvirioServiceAccessControl(string serviceName)
        {
            bool bServiceHPTOK = false;

            try
            {
                // instance the ALVIRIO Services.
                System.ServiceProcess.ServiceController alvirioService = new System.ServiceProcess.ServiceController();
                // An empty or unknown service name makes the Status read throw, and the catch
                // turns that into false.
                alvirioService.ServiceName = @serviceName;

                // get service status. if it's "running"
                bServiceHPTOK = (alvirioService.Status == System.ServiceProcess.ServiceControllerStatus.Running);

            }
            catch (Exception e)
            {
                Console.WriteLine("ControlPointAccess : alvirioServiceAccessControl : Exception " + e.Message + " - " + e.StackTrace);
            }

            return bServiceHPTOK;
        }

        /// <summary>
        /// Appel le service ALVIRIO (sans paramètre)
        /// </summary>
        /// <returns>Flag de résultat de connexion au service ALVIRIO</returns>
        private static bool ConnectToService()
        {
            // Only returned when an exception is caught; every other path returns directly.
            bool bConnectOk = false;

            try
            {
                //Si pas créé, il le crée.
                if (_Service == null)
                {
                    _Service = new NorroVelServiceClient();
                }

                //S'il n'est pas ouvert, il l'ouvre.
                if (_Service.State != System.ServiceModel.CommunicationState.Opened)
                {
                    // A client that is Faulted, Closed or Closing cannot be opened again, so a new
                    // one replaces it. Only a client in the Created state is opened again here.
                    if (_Service.State != System.ServiceModel.CommunicationState.Created)
                    {
                        _Service = new NorroVelServiceClient();
                    }

                    _Service.Open();

                }

                if (_Service.State != System.ServiceModel.CommunicationState.Opened)
                {
                    return false;
                }

                //Test.
                string version = _Service.GetVersion();
                // The link counts as up only if GetVersion returns a non-empty string.
                return (version != null) && (version != "");
            }
            catch (Exception) { }

            return bConnectOk;
        }

        /// <summary>
        /// Appel le service ALVIRIO
        /// </summary>
        /// <param name="oSettings">Parametres de controle</param>
        /// <returns>Flag de résultat de connexion au service ALVIRIO</returns>
        private static bool ConnectToService(DiagSettings oSettings)
        {
            // Same logic as the parameterless overload. The settings are not read, so the endpoint
            // comes from the client's own configuration.
            bool bConnectOk = false;

            try
            {
                //Si pas créé, il le crée.
                if (_Service == null)
                {
                    _Service = new NorroVelServiceClient();
                }

                //S'il n'est pas ouvert, il l'ouvre.
                if (_Service.State != System.ServiceModel.CommunicationState.Opened)
                {
                    // A client that has left the Created state without reaching Opened cannot be
                    // reused, so a new one is built.
                    if (_Service.State != System.ServiceModel.CommunicationState.Created)
                    {
                        _Service = new NorroVelServiceClient();
                    }

                    // Open may throw on an unreachable endpoint; that is swallowed below and the
                    // method returns false.
                    _Service.Open();

                }

                if (_Service.State != System.ServiceModel.CommunicationState.Opened)
                {
                    return false;
                }

                //Test.
                string version = _Service.GetVersion();
                return (version != null) && (version != "");
            }
            catch (Exception) { }

            // Reached only when an exception was caught.
            return bConnectOk;
        }

        /// <summary>
        /// Permet de crypter le mot de passe passé en paramètre afin de le passer au service web
        /// </summary>
        /// <param name="login">Login du photographe</param>
        /// <param name="password">Mot de passe, qui nedoit pas être null</param>
        /// <returns>Mot de passe crypté. Renvoie null si le mot de passe passé en paramètre est null</returns>
        private static string CrypterMotDePasseAppelService(string login, string password)
        {
            if (password != null)
            {
                // Wraps the password in the V1 prefix and suffix. Example: "abc" becomes
                // "V1_abc_V1". The login is not used.
                return PREFIXE_APPEL_SERVICE_PASSWORD + password + SUFFIXE_APPEL_SERVICE_PASSWORD;
            }

            // A null password stays null and is not wrapped.
            return null;
        }

        /// <summary>
        /// Effectue la connexion au service ALVIRIO
        /// </summary>
        /// <param name="login">Login du photographe</param>
        /// <param name="password">Mot de passe du photographe</param>
        /// <returns>Flag de résultat de login au service</returns>
        private static bool LoginService(string login, string password)
        {
            bool bLogin = false;
            // Returns false when no client has been created yet. Callers must connect first.
            if (_Service != null)
            {
                Demandeur oDemandeur = new Demandeur();

                oDemandeur.Login = login;
                oDemandeur.Password = CrypterMotDePasseAppelService(login, password);
                oDemandeur.TypeDemandeur = Demandeur.Profil.None;

                // The requester object carries the wrapped password, but the plain login and
                // password are passed as separate arguments as well.
                bLogin = _Service.Login(oDemandeur, login, password);
            }

            return bLogin;
        }

        /// <summary>
        ///  Appel de la méthode de contrôle d'accès aux webservices
        /// </summary>
        /// <param name="sCheckText">Message de retour du contrôle</param>
        /// <param name="oSettings">Parametres de controle</param>
        /// <returns>Flag de résultat du contrôle d'accès aux webservices</returns>
        public static bool webServicesAccessControl(ref string sCheckText, DiagSettings oSettings)
        {
            bool bWSOK = false;

            try
            {
                bWSOK = ConnectToService(oSettings);
            }
            catch (Exception e)
            {
                Console.WriteLine("ControlPointAccess : webServiceAccessControl : Exception " + e.Message + " - " + e.StackTrace);
            }

            return bWSOK;
        }

        #region Controles Webservice ALVIRIO

        /// <summary>
        /// Méthode de contrôle d'accès aux services de BDD
        /// </summary>
        /// <param name="sCheckText">Message de retour du contrôle</param>
        /// <param name="oSettings">Paramèmetres de contrôle</param>
        /// <returns>Flag de résultat de contrôle</returns>
        public static bool dataBaseServicesAccessControl(ref string sCheckText, DiagSettings oSettings)
        {
            bool bDataBaseOK = false;
            try
            {
                // The database check first opens the web service connection, then asks it for the
                // database date.
                bDataBaseOK = ConnectToService(oSettings);
                if (bDataBaseOK == true)
                {
                    DateTime dtDB = _Service.GetDateDB();
                    // Convert.ToDateTime(null) is DateTime.MinValue, so the check fails only when
                    // the service returns that default date.
                    return (dtDB != Convert.ToDateTime(null));
                }
                else
                {
                    return false;
                }

            }
            catch (Exception e)
            {
                Console.WriteLine("ControlPointAccess : dataBaseServicesAccessControl : Exception " + e.Message + " - " + e.StackTrace);
            }

            return bDataBaseOK;

        }

        /// <summary>
        /// Méthode de contrôle d'accès à un compte photographe
        /// </summary>
        /// <param name="sCheckText">Message de retour du contrôle</param>
        /// <param name="oSettings">Paramèmetres de contrôle</param>
        /// <returns>Flag de résultat de contrôle</returns>
        public static bool photographerAccessControl(ref string sCheckText, DiagSettings oSettings)
        {
            bool bPhotOK = false;
            try
            {
                // Reuses the shared static client when it is already open; otherwise it tries to
                // connect once.
                if (_Service == null || _Service.State != System.ServiceModel.CommunicationState.Opened)
                {
                    ConnectToService(oSettings);
                }
                if (_Service != null && _Service.State == System.ServiceModel.CommunicationState.Opened)
                {
                    bPhotOK = LoginService(oSettings.ALVIRIO_PHOT_LOGIN, oSettings.ALVIRIO_PHOT_PASSWORD);

                    // When the login works and no FTP server is set, the FTP settings are filled
                    // from the photographer record. This changes the caller's settings object, and
                    // later FTP checks then use those values.
                    if (bPhotOK && oSettings.FTP_SERVER == "")
                    {
                        try
                        {
                            Zenrotix.TelriTia.ServiceClient.Service.Demandeur oD = new Zenrotix.TelriTia.ServiceClient.Service.Demandeur();
                            oD.Login = oSettings.ALVIRIO_PHOT_LOGIN;
                            oD.Password = CrypterMotDePasseAppelService(oD.Login, oSettings.ALVIRIO_PHOT_PASSWORD);
                            oD.TypeDemandeur = Zenrotix.TelriTia.ServiceClient.Service.Demandeur.Profil.None;

                            Zenrotix.TelriTia.ServiceClient.Service.Photographe photo = _Service.GetPhotographer(oD, oSettings.ALVIRIO_PHOT_LOGIN);

                            if (photo != null)
                            {
                                // All four FTP fields are overwritten together from the service's
                                // photographer record.
                                oSettings.FTP_SERVER = photo.ServeurFtpOrHttp;
                                oSettings.FTP_LOGIN = photo.LoginFtp;
                                oSettings.FTP_PASSWORD = photo.PasswordFtp;
                                oSettings.FTP_PROTO = photo.ProtoFtp;
                            }

                        }
                        catch (Exception)
                        {
                        }

                    }


                }

            }
            catch (Exception e)
            {
                Console.WriteLine("ControlPointAccess : photographerAccessControl : Exception " + e.Message + " - " + e.StackTrace);
            }

            return bPhotOK;
        }

        
        #endregion

        #endregion

        #region Controles ALVIRIO Labo

        /// <summary>
        /// Méthode de contrôle de la version du logiciel ALVIRIO Labo installé sur le poste
        /// </summary>
        /// <param name="sCheckText">Message de retour du contrôle</param>
        /// <param name="oSettings">Paramèmetres de contrôle</param>
        /// <returns>Flag de résultat de contrôle</returns>
        public static bool alvirioLaboVersionAccessControl(ref string sCheckText, DiagSettings oSettings)
        {
            bool bLabo = false;

            // A missing file gives false and leaves sCheckText unchanged.
            if (File.Exists(oSettings.ALVIRIO_INSTALL_LABO))
            {
                try
                {
                    FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(oSettings.ALVIRIO_INSTALL_LABO);
                    // On success, the message returned to the caller is the file's version string,
                    // which may be null if the file has no version resource.
                    sCheckText = versionInfo.FileVersion;
                    bLabo = true;
                }
                catch (Exception e)
                {
                    Console.WriteLine("ControlPointAccess : alvirioLaboVersionAccessControl : Exception " + e.Message + " - " + e.StackTrace);
                }
            }

            return bLabo;
        }

        #endregion        

        #endregion

        #endregion

    }
}
