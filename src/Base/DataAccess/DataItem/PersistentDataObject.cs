namespace Zentevik.EvvaVex.Private.Base.DataAccess.DataItem
{
    using System.Collections.Generic;
    using System.Linq;

    using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

    /// <summary>
    /// A data object held in memory, optionally keeping only the tags a data dictionary defines.
    /// </summary>
    public class PersistentDataObject : IPersistentDataObject
    {
        /// <summary>
        /// The attributes by tag.
        /// </summary>
        private readonly SortedDictionary<uint, string[]> attributes = new SortedDictionary<uint, string[]>();

        /// <summary>
        /// The dictionary whose tags are kept; null keeps every tag.
        /// </summary>
        private readonly IDataDictionary dictionary;

        /// <summary>
        /// Initializes a new instance of the PersistentDataObject class.
        /// </summary>
        /// <param name="dictionary">The dictionary whose tags are kept; null keeps every tag.</param>
        public PersistentDataObject(IDataDictionary dictionary)
        {
            this.dictionary = dictionary;
        }

        /// <summary>
        /// Gets the tags of the attributes held, in ascending order.
        /// </summary>
        /// <returns>The tags.</returns>
        public uint[] GetTags()
        {
            return this.attributes.Keys.ToArray();
        }

        /// <summary>
        /// Gets the values of an attribute.
        /// </summary>
        /// <param name="tag">The tag of the attribute.</param>
        /// <returns>The values, or null when the attribute is absent.</returns>
        public string[] GetString(uint tag)
        {
            string[] values;
            return this.attributes.TryGetValue(tag, out values) ? values : null;
        }

        /// <summary>
        /// Sets the values of an attribute; a tag the dictionary does not define is dropped.
        /// </summary>
        /// <param name="tag">The tag of the attribute.</param>
        /// <param name="values">The values.</param>
        public void SetString(uint tag, params string[] values)
        {
            if (this.dictionary == null || this.dictionary.IsDefined(tag))
            {
                this.attributes[tag] = values;
            }
        }

        /// <summary>
        /// Sets every attribute of the source on this data object.
        /// </summary>
        /// <param name="source">The source data object.</param>
        public void InitFrom(IDataObject source)
        {
            foreach (uint tag in source.GetTags())
            {
                this.SetString(tag, source.GetString(tag));
            }
        }
    }
}
