using System;
using System.ComponentModel;
using System.IO;

namespace NorroVel.HPTnetDiag
{
    /// <summary>
    /// Classe encapsulant les paramètres de diagnostic
    /// </summary>
    public class DiagSettings
    {
        #region Constantes

        /// <summary>
        /// Chemin de la page de paramètres du service web
        /// </summary>
        private const string ALVIRIO_PARAM_PROTOCOL_ASMX = "/ALVIRIOParamProtocol.asmx";

        /// <summary>
        /// Chemin de l'hébergement de l'ADETIC utilisé par défaut
        /// </summary>
        private const string DEFAULT_ADETIC_ADDRESS = "203.0.113.10";

        #endregion

        #region Proxy

        private bool _PROXY_USE;

        /// <summary>
        /// True si le proxy est utilisé
        /// </summary>
        [DisplayName("Use proxy")]
        [Category("Proxy"), DefaultValue(false)]
        [Description("True if a proxy server is used to access the Internet.")]
        public bool PROXY_USE
        {
            get { return _PROXY_USE; }
            set { _PROXY_USE = value; }
        }

        /// <summary>
        /// String settings start empty rather than null, so callers can compare them with ""
        /// (photographerAccessControl does this for FTP_SERVER).
        /// </summary>
        private string _PROXY_SERVER = "";

        /// <summary>
        /// Nom du serveur proxy
        /// </summary>
        [DisplayName("Server")]
        [Category("Proxy")]
        [DefaultValue("")]
        [Description("Proxy server name")]
        public string PROXY_SERVER
        {
            get { return _PROXY_SERVER; }
            set { _PROXY_SERVER = value; }
        }

        /// <summary>
        /// This property shows the same display name, "Server", as PROXY_SERVER in the property
        /// grid.
        /// </summary>
        private string _PROXY_DOMAIN = "";

        /// <summary>
        /// Domaine du serveur proxy
        /// </summary>
        [DisplayName("Server")]
        [Category("Proxy"), DefaultValue("")]
        [Description("Proxy domain name")]
        public string PROXY_DOMAIN
        {
            get { return _PROXY_DOMAIN; }
            set { _PROXY_DOMAIN = value; }
        }

        /// <summary>
        /// Keep this default in step with the DefaultValue attribute so the property grid does not
        /// show the value as changed.
        /// </summary>
        private int _PROXY_PORT = 8080;

        /// <summary>
        /// Port du proxy
        /// </summary>
        [DisplayName("Port")]
        [Category("Proxy"), DefaultValue(8080)]
        [Description("Proxy port")]
        public int PROXY_PORT
        {
            get { return _PROXY_PORT; }
            set { _PROXY_PORT = value; }
        }

        private string _PROXY_LOGIN = "";

        /// <summary>
        /// Login d'accès au proxy
        /// </summary>
        [DisplayName("Login")]
        [Category("Proxy"), DefaultValue("")]
        [Description("Proxy user login")]
        public string PROXY_LOGIN
        {
            get { return _PROXY_LOGIN; }
            set { _PROXY_LOGIN = value; }
        }

        private string _PROXY_PASSWORD = "";

        /// <summary>
        /// Mot de passe d'accès au proxy
        /// </summary>
        [DisplayName("Password")]
        [Category("Proxy"), DefaultValue("")]
        [PasswordPropertyText(true)]
        [Description("Proxy user password")]
        public string PROXY_PASSWORD
        {
            get { return _PROXY_PASSWORD; }
            set { _PROXY_PASSWORD = value; }
        }

        #endregion

        #region FTP

        private string _FTP_PROTO = "";

        /// <summary>
        /// Protocole utilisé
        /// </summary>
        [DisplayName("Protocol")]
        [Category("FTP"), DefaultValue("")]
        [Description("FTP protocol")]
        public string FTP_PROTO
        {
            get { return _FTP_PROTO; }
            set { _FTP_PROTO = value; }
        }

        private string _FTP_SERVER = "";

        /// <summary>
        /// Nom du serveur FTP
        /// </summary>
        [DisplayName("Server")]
        [Category("FTP")]
        [DefaultValue("")]
        [Description("FTP Server name")]
        public string FTP_SERVER
        {
            get { return _FTP_SERVER; }
            set { _FTP_SERVER = value; }
        }

        private string _FTP_LOGIN = "";

        /// <summary>
        /// Login d'accès au serveur
        /// </summary>
        [DisplayName("Login")]
        [Category("FTP"), DefaultValue("")]
        [Description("FTP user login")]
        public string FTP_LOGIN
        {
            get { return _FTP_LOGIN; }
            set { _FTP_LOGIN = value; }
        }

        private string _FTP_PASSWORD = "";

        /// <summary>
        /// Mot de passe d'accès au serveur FTP
        /// </summary>
        [DisplayName("Password")]
        [Category("FTP"), DefaultValue("")]
        [PasswordPropertyText(true)]
        [Description("FTP user password")]
        public string FTP_PASSWORD
        {
            get { return _FTP_PASSWORD; }
            set { _FTP_PASSWORD = value; }
        }

        #endregion

        #region Web service

        private string _WS_BASE_URL = "";

        /// <summary>
        /// Chemin de l'hébergement du Webservice
        /// </summary>
        [DisplayName("Webservice base path")]
        [Category("Web Service"), DefaultValue("")]
        [Description("URL Web services base path")]
        public string WS_BASE_URL
        {
            get { return _WS_BASE_URL; }
            set { _WS_BASE_URL = value; }
        }

        #endregion

        #region ALVIRIO

        private string _ALVIRIO_PHOT_LOGIN = "";

        /// <summary>
        /// Login d'accès au compte photographe
        /// </summary>
        [DisplayName("Photographer account")]
        [Category("ALVIRIO"), DefaultValue("")]
        [Description("Photographer account")]
        public string ALVIRIO_PHOT_LOGIN
        {
            get { return _ALVIRIO_PHOT_LOGIN; }
            set { _ALVIRIO_PHOT_LOGIN = value; }
        }

        private string _ALVIRIO_PHOT_PASSWORD = "";

        /// <summary>
        /// Mot de passe d'accès au compte photographe
        /// </summary>
        [DisplayName("Password")]
        [Category("ALVIRIO"), DefaultValue("")]
        [PasswordPropertyText(true)]
        [Description("Photographer password")]
        public string ALVIRIO_PHOT_PASSWORD
        {
            get { return _ALVIRIO_PHOT_PASSWORD; }
            set { _ALVIRIO_PHOT_PASSWORD = value; }
        }

        private string _ALVIRIO_SERVICE_NAME = "";

        /// <summary>
        /// Nom du projet écoute de demandes distantes
        /// </summary>
        [DisplayName("Service name")]
        [Category("ALVIRIO"), DefaultValue("")]
        [Description("Service name")]
        public string ALVIRIO_SERVICE_NAME
        {
            get { return _ALVIRIO_SERVICE_NAME; }
            set { _ALVIRIO_SERVICE_NAME = value; }
        }

        private EnumProfil _ALVIRIO_PROFIL = EnumProfil.Technician;

        /// <summary>
        /// Profil de l'utilisateur
        /// </summary>
        [DisplayName("Profile")]
        [Category("ALVIRIO"), DefaultValue("")]
        [Description("User profile")]
        public EnumProfil ALVIRIO_PROFIL
        {
            get { return _ALVIRIO_PROFIL; }
            set { _ALVIRIO_PROFIL = value; }
        }

        /// <summary>
        /// Built from the ProgramFiles folder of the running process, which for a 32-bit process on
        /// 64-bit Windows is the x86 folder.
        /// </summary>
        public static string DEFAULT_ALVIRIO_LAB2_BIN_PATH = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles), 
                                                                @"HighPhotoTransfer\NorroVel2\NorroVel.exe"); 
        private string _ALVIRIO_INSTALL_LABO = "";

        /// <summary>
        /// Path du logiciel ALVIRIO LABO installé
        /// </summary>
        [DisplayName("ALVIRIO Labo binary")]
        [Category("ALVIRIO"), DefaultValue("")]
        [Description("Fullpath to ALVIRIO Labo binary")]
        public string ALVIRIO_INSTALL_LABO
        {
            get { return _ALVIRIO_INSTALL_LABO; }
            set { _ALVIRIO_INSTALL_LABO = value; }
        }
        #endregion
              
        /// <summary>
        /// retourne l'URL complète du Webservice
        /// </summary>
        public string WS_COMPLETE_URL
        {
            get 
            {
                string PathWebService = "";
                PathWebService =  WS_BASE_URL + ALVIRIO_PARAM_PROTOCOL_ASMX;
                return PathWebService;
            }
        }

        /// <summary>
        /// retourne les informations sur le serveur ADETIC
        /// </summary>
        private string _ADETIC_ADDRESS = "";
        /// <summary>
        /// Read-only and always returns the constant; the _ADETIC_ADDRESS field is never read.
        /// </summary>
        public string ADETIC_ADDRESS
        {
            get { return DEFAULT_ADETIC_ADDRESS; }
        }

        public DiagSettings()
        {
            // Points the version check at the default install path unless the caller replaces it.
            _ALVIRIO_INSTALL_LABO = DEFAULT_ALVIRIO_LAB2_BIN_PATH;
        }
    }
}
