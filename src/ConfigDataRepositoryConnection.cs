namespace Zentevik.EvvaVex.Private.Services.Config
{
    using Zentevik.EvvaVex.Private.Base.FileRepository;

    /// <summary>
    /// Class ConfigDataRepositoryConnection
    /// </summary>
    public class ConfigDataRepositoryConnection : FileDataRepositoryConnection
    {
        /// <summary>
        /// Initializes a new instance of the ConfigDataRepositoryConnection class
        /// </summary>
        public ConfigDataRepositoryConnection()
        {
            // The connection uses the same "CONFIG" broker context as the repository and the
            // administration, which ties them together.
            brokerContext = "CONFIG";
        }
    }
}
