namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels
{
    /// <summary>
    /// Gives a data dictionary and its identity.
    /// </summary>
    public interface IGetDataDictionary
    {
        /// <summary>
        /// Gets the dictionary.
        /// </summary>
        /// <value>The dictionary.</value>
        IDataDictionary Dictionary { get; }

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
    }
}
