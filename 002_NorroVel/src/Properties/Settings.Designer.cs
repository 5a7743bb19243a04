namespace NorroVel.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("slop")]
        public string LOGIN {
            get {
                return ((string)(this["LOGIN"]));
            }
            set {
                this["LOGIN"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("The Slop Shop")]
        public string SHOP_NAME {
            get {
                return ((string)(this["SHOP_NAME"]));
            }
            set {
                this["SHOP_NAME"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NorroVel")]
        public string RESX_BASE_NAME {
            get {
                return ((string)(this["RESX_BASE_NAME"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PASSWORD_PLACEHOLDER")]
        public string PASSWORD {
            get {
                return ((string)(this["PASSWORD"]));
            }
            set {
                this["PASSWORD"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("calibration.jpg")]
        public string FILENAME_CALIBRATION {
            get {
                return ((string)(this["FILENAME_CALIBRATION"]));
            }
            set {
                this["FILENAME_CALIBRATION"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("bandeau.jpg")]
        public string FILENAME_BANDEAU {
            get {
                return ((string)(this["FILENAME_BANDEAU"]));
            }
            set {
                this["FILENAME_BANDEAU"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ALVIRIO.exe.config")]
        public string CONFIG_FILE_ALVIRIO {
            get {
                return ((string)(this["CONFIG_FILE_ALVIRIO"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NorroVel.exe.config")]
        public string CONFIG_FILE_LABO {
            get {
                return ((string)(this["CONFIG_FILE_LABO"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Setup TelriTia")]
        public string REP_ALVIRIO_INSTALL {
            get {
                return ((string)(this["REP_ALVIRIO_INSTALL"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public decimal ORDER_MANAGER_TIME_WAIT_READ {
            get {
                return ((decimal)(this["ORDER_MANAGER_TIME_WAIT_READ"]));
            }
            set {
                this["ORDER_MANAGER_TIME_WAIT_READ"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int ORDER_MANAGER_TIME_WAIT_DEL {
            get {
                return ((int)(this["ORDER_MANAGER_TIME_WAIT_DEL"]));
            }
            set {
                this["ORDER_MANAGER_TIME_WAIT_DEL"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\QSS\\tmp")]
        public string TEMP_DIR {
            get {
                return ((string)(this["TEMP_DIR"]));
            }
            set {
                this["TEMP_DIR"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PRINTER {
            get {
                return ((string)(this["PRINTER"]));
            }
            set {
                this["PRINTER"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\QSS\\order")]
        public string ORDER_MANAGER_CMD_PATH {
            get {
                return ((string)(this["ORDER_MANAGER_CMD_PATH"]));
            }
            set {
                this["ORDER_MANAGER_CMD_PATH"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\QSS\\archive")]
        public string ORDER_MANAGER_ARCH_PATH {
            get {
                return ((string)(this["ORDER_MANAGER_ARCH_PATH"]));
            }
            set {
                this["ORDER_MANAGER_ARCH_PATH"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\QSS\\Order")]
        public string QSS_PATH {
            get {
                return ((string)(this["QSS_PATH"]));
            }
            set {
                this["QSS_PATH"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data\\alvirio.resources")]
        public string ALVIRIO_RESX {
            get {
                return ((string)(this["ALVIRIO_RESX"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data")]
        public string REP_DATA_GRAVURE {
            get {
                return ((string)(this["REP_DATA_GRAVURE"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Languages")]
        public string REP_RESX_GRAVURE {
            get {
                return ((string)(this["REP_RESX_GRAVURE"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Translation")]
        public string REP_RESX {
            get {
                return ((string)(this["REP_RESX"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("help.chm")]
        public string ALVIRIO_HELP_FILE {
            get {
                return ((string)(this["ALVIRIO_HELP_FILE"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data\\InstallTelriTia.exe")]
        public string EXE_SETUP_ALVIRIO {
            get {
                return ((string)(this["EXE_SETUP_ALVIRIO"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CONFIG_VALID {
            get {
                return ((bool)(this["CONFIG_VALID"]));
            }
            set {
                this["CONFIG_VALID"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        public int WAIT_REFRESH_DIAGNOSTICS {
            get {
                return ((int)(this["WAIT_REFRESH_DIAGNOSTICS"]));
            }
            set {
                this["WAIT_REFRESH_DIAGNOSTICS"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CALL_UPGRADE {
            get {
                return ((bool)(this["CALL_UPGRADE"]));
            }
            set {
                this["CALL_UPGRADE"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://alvirio1.labservice.example/alvirio/ALVIRIOProtocol.asmx")]
        public string URL_ALVIRIO_CONSUMER {
            get {
                return ((string)(this["URL_ALVIRIO_CONSUMER"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\Program Files\\HighPhotoTransfer\\NorroVel2\\Data\\calibration.jpg")]
        public string IMAGE_CALIBRATION {
            get {
                return ((string)(this["IMAGE_CALIBRATION"]));
            }
            set {
                this["IMAGE_CALIBRATION"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\Program Files\\HighPhotoTransfer\\NorroVel2\\Data\\bandeau.jpg")]
        public string IMAGE_BANDEAU {
            get {
                return ((string)(this["IMAGE_BANDEAU"]));
            }
            set {
                this["IMAGE_BANDEAU"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MAGASIN_SECURISE {
            get {
                return ((bool)(this["MAGASIN_SECURISE"]));
            }
            set {
                this["MAGASIN_SECURISE"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FTP_SERVER {
            get {
                return ((string)(this["FTP_SERVER"]));
            }
            set {
                this["FTP_SERVER"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FTP_LOGIN {
            get {
                return ((string)(this["FTP_LOGIN"]));
            }
            set {
                this["FTP_LOGIN"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FTP_PASSWORD {
            get {
                return ((string)(this["FTP_PASSWORD"]));
            }
            set {
                this["FTP_PASSWORD"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\QSS\\Printed")]
        public string ORDER_MANAGER_CMD_TIREES_PATH {
            get {
                return ((string)(this["ORDER_MANAGER_CMD_TIREES_PATH"]));
            }
            set {
                this["ORDER_MANAGER_CMD_TIREES_PATH"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ORDER_MANAGER_EZ_CONTROLER_A_PURGER_PATH {
            get {
                return ((string)(this["ORDER_MANAGER_EZ_CONTROLER_A_PURGER_PATH"]));
            }
            set {
                this["ORDER_MANAGER_EZ_CONTROLER_A_PURGER_PATH"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\qss\\WorkFlow\\PJPOut")]
        public string ORDER_MANAGER_EZ_CONTROLER_DEST_PATH {
            get {
                return ((string)(this["ORDER_MANAGER_EZ_CONTROLER_DEST_PATH"]));
            }
            set {
                this["ORDER_MANAGER_EZ_CONTROLER_DEST_PATH"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        public int ORDER_MANAGER_CANAL_VISUALISATION_IMAGES_ALBUMS {
            get {
                return ((int)(this["ORDER_MANAGER_CANAL_VISUALISATION_IMAGES_ALBUMS"]));
            }
            set {
                this["ORDER_MANAGER_CANAL_VISUALISATION_IMAGES_ALBUMS"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\qss\\WorkFlow\\PJPin")]
        public string ORDER_MANAGER_EZ_CONTROLER_PJP_AUTO_PATH {
            get {
                return ((string)(this["ORDER_MANAGER_EZ_CONTROLER_PJP_AUTO_PATH"]));
            }
            set {
                this["ORDER_MANAGER_EZ_CONTROLER_PJP_AUTO_PATH"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\qss\\WorkFlow\\PJPin")]
        public string ORDER_MANAGER_EZ_CONTROLER_PJP_MANUEL_PATH {
            get {
                return ((string)(this["ORDER_MANAGER_EZ_CONTROLER_PJP_MANUEL_PATH"]));
            }
            set {
                this["ORDER_MANAGER_EZ_CONTROLER_PJP_MANUEL_PATH"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\qss\\WorkFlow\\BooksArriveIn")]
        public string ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH {
            get {
                return ((string)(this["ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH"]));
            }
            set {
                this["ORDER_MANAGER_CMD_ALBUMS_NON_VALIDEES_PATH"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\qss\\WorkFlow\\BookConstruction")]
        public string ORDER_MANAGER_CMD_ALBUMS_FUSION_PATH {
            get {
                return ((string)(this["ORDER_MANAGER_CMD_ALBUMS_FUSION_PATH"]));
            }
            set {
                this["ORDER_MANAGER_CMD_ALBUMS_FUSION_PATH"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("TelriTia.exe.config")]
        public string CONFIG_FILE_TELRITIA {
            get {
                return ((string)(this["CONFIG_FILE_TELRITIA"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("English")]
        public string REP_RESX_CURRENT_LANGAGE {
            get {
                return ((string)(this["REP_RESX_CURRENT_LANGAGE"]));
            }
            set {
                this["REP_RESX_CURRENT_LANGAGE"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ORDER_MANAGER_EZ_CONTROLER {
            get {
                return ((bool)(this["ORDER_MANAGER_EZ_CONTROLER"]));
            }
            set {
                this["ORDER_MANAGER_EZ_CONTROLER"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\QSS\\BookOrder")]
        public string ORDER_MANAGER_CMD_ALBUMS_PATH {
            get {
                return ((string)(this["ORDER_MANAGER_CMD_ALBUMS_PATH"]));
            }
            set {
                this["ORDER_MANAGER_CMD_ALBUMS_PATH"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int DELAY_REFRESH_KIOSK_MANAGER {
            get {
                return ((int)(this["DELAY_REFRESH_KIOSK_MANAGER"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PRINT_ORDER_BORDEREAU_CMD {
            get {
                return ((bool)(this["PRINT_ORDER_BORDEREAU_CMD"]));
            }
            set {
                this["PRINT_ORDER_BORDEREAU_CMD"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IMG_PH_ROOT_FOLDER {
            get {
                return ((string)(this["IMG_PH_ROOT_FOLDER"]));
            }
            set {
                this["IMG_PH_ROOT_FOLDER"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int DELAY_REFRESH_KIOSK_MANAGER_IMG {
            get {
                return ((int)(this["DELAY_REFRESH_KIOSK_MANAGER_IMG"]));
            }
            set {
                this["DELAY_REFRESH_KIOSK_MANAGER_IMG"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1.00")]
        public decimal GALLERY_COEFF {
            get {
                return ((decimal)(this["GALLERY_COEFF"]));
            }
            set {
                this["GALLERY_COEFF"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RUN_SERVICE_RAPATRIEMENT_CMDS {
            get {
                return ((bool)(this["RUN_SERVICE_RAPATRIEMENT_CMDS"]));
            }
            set {
                this["RUN_SERVICE_RAPATRIEMENT_CMDS"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EXPRESS_ON {
            get {
                return ((bool)(this["EXPRESS_ON"]));
            }
            set {
                this["EXPRESS_ON"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LIVE")]
        public string PAYPAL_ENVIRONNMENT {
            get {
                return ((string)(this["PAYPAL_ENVIRONNMENT"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int ORDER_MANAGER_FOLDER_LIMIT {
            get {
                return ((int)(this["ORDER_MANAGER_FOLDER_LIMIT"]));
            }
            set {
                this["ORDER_MANAGER_FOLDER_LIMIT"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ORDER_MANAGER_FOLDER_PURGE_NBDAYS {
            get {
                return ((int)(this["ORDER_MANAGER_FOLDER_PURGE_NBDAYS"]));
            }
            set {
                this["ORDER_MANAGER_FOLDER_PURGE_NBDAYS"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ORDER_MANAGER_SEARCH_MODE {
            get {
                return ((int)(this["ORDER_MANAGER_SEARCH_MODE"]));
            }
            set {
                this["ORDER_MANAGER_SEARCH_MODE"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ORDER_MANAGER_WAIT_PATH {
            get {
                return ((string)(this["ORDER_MANAGER_WAIT_PATH"]));
            }
            set {
                this["ORDER_MANAGER_WAIT_PATH"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ORDER_MANAGER_WAIT_ENABLED {
            get {
                return ((bool)(this["ORDER_MANAGER_WAIT_ENABLED"]));
            }
            set {
                this["ORDER_MANAGER_WAIT_ENABLED"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ORDER_DONT_PRINT_NOTE_FOR_KIOSK {
            get {
                return ((bool)(this["ORDER_DONT_PRINT_NOTE_FOR_KIOSK"]));
            }
            set {
                this["ORDER_DONT_PRINT_NOTE_FOR_KIOSK"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("auto")]
        public string UPDATE_PBBORNE_MODE {
            get {
                return ((string)(this["UPDATE_PBBORNE_MODE"]));
            }
            set {
                this["UPDATE_PBBORNE_MODE"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("start")]
        public string UPDATE_NORROVEL_MODE {
            get {
                return ((string)(this["UPDATE_NORROVEL_MODE"]));
            }
            set {
                this["UPDATE_NORROVEL_MODE"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string KIOSK_TICKET_LOGO {
            get {
                return ((string)(this["KIOSK_TICKET_LOGO"]));
            }
            set {
                this["KIOSK_TICKET_LOGO"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ORDER_MANAGER_MERGE_ONLY {
            get {
                return ((bool)(this["ORDER_MANAGER_MERGE_ONLY"]));
            }
            set {
                this["ORDER_MANAGER_MERGE_ONLY"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ORDER_MERGE_NOPAGENUMBER {
            get {
                return ((bool)(this["ORDER_MERGE_NOPAGENUMBER"]));
            }
            set {
                this["ORDER_MERGE_NOPAGENUMBER"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FTP_PROTO {
            get {
                return ((string)(this["FTP_PROTO"]));
            }
            set {
                this["FTP_PROTO"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ORDER_MANAGER_AUTO_MERGE {
            get {
                return ((bool)(this["ORDER_MANAGER_AUTO_MERGE"]));
            }
            set {
                this["ORDER_MANAGER_AUTO_MERGE"] = value;
            }
        }
    }
}
