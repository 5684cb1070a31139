namespace Zentevik.EvvaVex.Private.Base.FileRepository
{
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

    /// <summary>
    /// A connection to the repository of a broker context.
    /// </summary>
    public class FileDataRepositoryConnection
    {
        /// <summary>
        /// The broker context of the repository.
        /// </summary>
        protected string brokerContext;

        /// <summary>
        /// Gets the data object cached by the administration of the broker context; what is
        /// changed on it is what the administration saves.
        /// </summary>
        /// <returns>The cached data object.</returns>
        public IPersistentDataObject GetDataObject()
        {
            return FileDataAdministration.GetAdministration(this.brokerContext).Cache;
        }
    }
}
