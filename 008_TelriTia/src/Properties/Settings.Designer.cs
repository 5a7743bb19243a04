namespace TelriTia.Properties {
    // Written in the form of the Visual Studio settings generator; the values ship in TelriTia.exe.config.
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DEBUG {
            get { return ((bool)(this["DEBUG"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MODE_BORNE {
            get { return ((bool)(this["MODE_BORNE"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CREATE_NEW_ACCOUNT {
            get { return ((bool)(this["CREATE_NEW_ACCOUNT"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LOGIN {
            get { return ((string)(this["LOGIN"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PASSWORD {
            get { return ((string)(this["PASSWORD"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Languages\\English")]
        public string RESOURCE_PATH {
            get { return ((string)(this["RESOURCE_PATH"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BORNE_SHOW_CURSOR {
            get { return ((bool)(this["BORNE_SHOW_CURSOR"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Orders\\Offline")]
        public string BORNE_OFFLINE_FOLDER {
            get { return ((string)(this["BORNE_OFFLINE_FOLDER"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public int BACKUP_AUTO_DELAY_S {
            get { return ((int)(this["BACKUP_AUTO_DELAY_S"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BLUETOOTH_ON {
            get { return ((bool)(this["BLUETOOTH_ON"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BLUETOOTH_NAME {
            get { return ((string)(this["BLUETOOTH_NAME"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BLUETOOTH_PASSKEY {
            get { return ((string)(this["BLUETOOTH_PASSKEY"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BLUETOOTH_TRANSFER_DIRECTORY {
            get { return ((string)(this["BLUETOOTH_TRANSFER_DIRECTORY"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IPHONE_ON {
            get { return ((bool)(this["IPHONE_ON"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CDBURN_CLOSEMEDIA {
            get { return ((bool)(this["CDBURN_CLOSEMEDIA"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("None")]
        public string CDBURN_VERIFLEVEL {
            get { return ((string)(this["CDBURN_VERIFLEVEL"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        public double DEBOUNCE_BUTTON_TIMEOUT {
            get { return ((double)(this["DEBOUNCE_BUTTON_TIMEOUT"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int DELAY_EJECT_MEDIA_S {
            get { return ((int)(this["DELAY_EJECT_MEDIA_S"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int DELAY_EJECT_MEDIA_SOUND_S {
            get { return ((int)(this["DELAY_EJECT_MEDIA_SOUND_S"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public int DELAY_INSERT_MEDIA_S {
            get { return ((int)(this["DELAY_INSERT_MEDIA_S"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5000")]
        public int DIAPORAMA_DELAY_MS {
            get { return ((int)(this["DIAPORAMA_DELAY_MS"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public int DIAPORAMA_ROTATION_MS {
            get { return ((int)(this["DIAPORAMA_ROTATION_MS"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool FACEBOOK_IMPORT {
            get { return ((bool)(this["FACEBOOK_IMPORT"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int FTP_TIMEOUT {
            get { return ((int)(this["FTP_TIMEOUT"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double GALLERY_COEFF {
            get { return ((double)(this["GALLERY_COEFF"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IMAGELIST_DETAILSVIEW {
            get { return ((bool)(this["IMAGELIST_DETAILSVIEW"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IMAGE_EXTENSION_LIST {
            get { return ((string)(this["IMAGE_EXTENSION_LIST"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IMAGE_RAW_EXTENSION_LIST {
            get { return ((string)(this["IMAGE_RAW_EXTENSION_LIST"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IMAGE_RECURSIVE_DISPLAY {
            get { return ((bool)(this["IMAGE_RECURSIVE_DISPLAY"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IMAGE_SELECTION_FIRST {
            get { return ((bool)(this["IMAGE_SELECTION_FIRST"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double IMAGE_THUMB_RATIO {
            get { return ((double)(this["IMAGE_THUMB_RATIO"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LIGHTNESS_DEFAULT {
            get { return ((int)(this["LIGHTNESS_DEFAULT"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PATH_EJECT_MEDIA_SOUND {
            get { return ((string)(this["PATH_EJECT_MEDIA_SOUND"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SANDBOX")]
        public string PAYPAL_ENVIRONNMENT {
            get { return ((string)(this["PAYPAL_ENVIRONNMENT"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1024")]
        public int PREVIEW_SIZE {
            get { return ((int)(this["PREVIEW_SIZE"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int PRINTER_BORNE_COPY_NUMBER {
            get { return ((int)(this["PRINTER_BORNE_COPY_NUMBER"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("72")]
        public double PRINTER_WIDTH_MM {
            get { return ((double)(this["PRINTER_WIDTH_MM"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SHOW_SCREEN_NAME_REF {
            get { return ((bool)(this["SHOW_SCREEN_NAME_REF"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SHOW_SCREEN_TEL {
            get { return ((bool)(this["SHOW_SCREEN_TEL"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public int WPD_DEVICES_MAX {
            get { return ((int)(this["WPD_DEVICES_MAX"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string WPD_DEVICE_EXCLUDED {
            get { return ((string)(this["WPD_DEVICE_EXCLUDED"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool WPD_ONENESS_DISABLED {
            get { return ((bool)(this["WPD_ONENESS_DISABLED"])); }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string USER_BORNE_UPDATE_MODE {
            get { return ((string)(this["USER_BORNE_UPDATE_MODE"])); }
            set { this["USER_BORNE_UPDATE_MODE"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string USER_PRICELIST_FILE {
            get { return ((string)(this["USER_PRICELIST_FILE"])); }
            set { this["USER_PRICELIST_FILE"] = value; }
        }
    }
}
