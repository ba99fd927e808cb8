namespace LogIt.Properties {
    /// <summary>
    ///   The user settings, saved per user by the settings provider.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        ///   Minutes between two pop-ups of the Log window.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public int popupInterval {
            get {
                return ((int)(this["popupInterval"]));
            }
            set {
                this["popupInterval"] = value;
            }
        }
    }
}
