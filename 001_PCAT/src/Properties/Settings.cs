namespace PCAT.Properties
{
    /// <summary>
    /// PCAT's application-scoped settings, read from the program's configuration file.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static readonly Settings _default = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Gets the settings instance.
        /// </summary>
        public static Settings Default
        {
            get { return _default; }
        }

        /// <summary>
        /// Gets the factory mode unlock code. It has no default: without a value in the
        /// configuration file it is null, and no entered code matches it.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        public string PCAT
        {
            get { return (string)this["PCAT"]; }
        }
    }
}
