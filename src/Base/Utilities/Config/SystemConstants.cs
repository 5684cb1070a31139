namespace Zentevik.EvvaVex.Private.Base.Utilities.Config
{
    /// <summary>
    /// System wide constants.
    /// </summary>
    public static class SystemConstants
    {
        /// <summary>
        /// The default configuration file name.
        /// </summary>
        public const string configurationFileName = "Configuration.xml";
    }
}
