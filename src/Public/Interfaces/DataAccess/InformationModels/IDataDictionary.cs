namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels
{
    /// <summary>
    /// A data dictionary: its identity and the attribute tags it defines.
    /// </summary>
    public interface IDataDictionary
    {
        /// <summary>
        /// Gets the data dictionary id issuer.
        /// </summary>
        /// <value>The data dictionary id issuer.</value>
        string DataDictionaryIdIssuer { get; }

        /// <summary>
        /// Gets the data dictionary id modality.
        /// </summary>
        /// <value>The data dictionary id modality.</value>
        string DataDictionaryIdModality { get; }

        /// <summary>
        /// Gets the data dictionary id version.
        /// </summary>
        /// <value>The data dictionary id version.</value>
        string DataDictionaryIdVersion { get; }

        /// <summary>
        /// Tells whether the dictionary defines an attribute tag.
        /// </summary>
        /// <param name="tag">The attribute tag.</param>
        /// <returns>True when the tag is defined.</returns>
        bool IsDefined(uint tag);
    }
}
