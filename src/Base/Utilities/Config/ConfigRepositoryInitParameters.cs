namespace Zentevik.EvvaVex.Private.Base.Utilities.Config
{
    /// <summary>
    /// Defaults for initializing the configuration repository; null until a caller sets them.
    /// </summary>
    public static class ConfigRepositoryInitParameters
    {
        /// <summary>
        /// Gets or sets the configuration file name.
        /// </summary>
        /// <value>The configuration file name.</value>
        public static string ConfigurationFile { get; set; }

        /// <summary>
        /// Gets or sets the data dictionary index file name.
        /// </summary>
        /// <value>The data dictionary index file name.</value>
        public static string DataDictionaryIndexFile { get; set; }

        /// <summary>
        /// Gets or sets the CLSID of the logging class.
        /// </summary>
        /// <value>The CLSID of the logging class.</value>
        public static string SimpleLoggingCLSID { get; set; }
    }
}
