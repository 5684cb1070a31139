namespace Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject
{
    /// <summary>
    /// A data object: attributes, each a tag with one or more string values.
    /// </summary>
    public interface IDataObject
    {
        /// <summary>
        /// Gets the tags of the attributes held, in ascending order.
        /// </summary>
        /// <returns>The tags.</returns>
        uint[] GetTags();

        /// <summary>
        /// Gets the values of an attribute.
        /// </summary>
        /// <param name="tag">The tag of the attribute.</param>
        /// <returns>The values, or null when the attribute is absent.</returns>
        string[] GetString(uint tag);

        /// <summary>
        /// Sets the values of an attribute.
        /// </summary>
        /// <param name="tag">The tag of the attribute.</param>
        /// <param name="values">The values.</param>
        void SetString(uint tag, params string[] values);

        /// <summary>
        /// Sets every attribute of the source on this data object.
        /// </summary>
        /// <param name="source">The source data object.</param>
        void InitFrom(IDataObject source);
    }
}
