namespace Zentevik.EvvaVex.Private.Base.DataAccess.DataItem
{
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

    /// <summary>
    /// Creates data objects.
    /// </summary>
    public static class DataItemsFactoryUtil
    {
        /// <summary>
        /// Creates a new empty data object.
        /// </summary>
        /// <param name="dictionary">The dictionary whose tags the data object keeps; null keeps every tag.</param>
        /// <returns>The data object.</returns>
        public static IPersistentDataObject CreateIDataObject(IDataDictionary dictionary)
        {
            return new PersistentDataObject(dictionary);
        }
    }
}
