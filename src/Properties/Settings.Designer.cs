namespace ProComm.Properties
{
    /// <summary>
    /// User settings, kept between runs by Save().
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public Settings()
        {
            // Mono saves a setting that still holds its default as an empty value: each value is
            // assigned before a save so that it is written as it is.
            SettingsSaving += (sender, e) =>
            {
                foreach (global::System.Configuration.SettingsPropertyValue value in PropertyValues)
                {
                    value.PropertyValue = value.PropertyValue;
                }
            };
        }

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// "Light" or "Full"; any other value writes no log.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Light")]
        public string LogLevel
        {
            get { return ((string)(this["LogLevel"])); }
            set { this["LogLevel"] = value; }
        }

        /// <summary>
        /// The unlock code as BitConverter packs its 4 bytes; the default is 12 34 56 78.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2018915346")]
        public uint UnlockCode
        {
            get { return ((uint)(this["UnlockCode"])); }
            set { this["UnlockCode"] = value; }
        }
    }
}
