namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject
{
    using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;

    /// <summary>
    /// A data object that is kept in a file.
    /// </summary>
    public interface IPersistentDataObject : IDataObject
    {
    }
}
