namespace Zentevik.EvvaVex.Private.Interfaces.Config.Access
{
    /// <summary>
    /// Initialization of a configuration data repository by file names.
    /// </summary>
    public interface IConfigDataRepositoryInit
    {
        /// <summary>
        /// Initializes the repository.
        /// </summary>
        /// <param name="file">The configuration file name.</param>
        /// <param name="indexFile">The data dictionary index file name.</param>
        /// <param name="logClsid">The CLSID of the logging class.</param>
        void Init(string file, string indexFile, string logClsid);
    }
}
