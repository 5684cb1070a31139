namespace Zentevik.EvvaVex.Private.Services.Config
{
    using Zentevik.EvvaVex.Private.Base.DataAccess.InformationModels;
    using Zentevik.EvvaVex.Private.Base.Utilities.Config;
    using Zentevik.EvvaVex.Private.InformationModels;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

    /// <summary>
    /// The configuration data dictionary factory.
    /// </summary>
    public class ConfigDataDictionaryFactory : IGetDataDictionary
    {
        private static IDataDictionary dictionary;

        /// <summary>
        /// Gets the dictionary.
        /// </summary>
        /// <value>The dictionary.</value>
        public static IDataDictionary Dictionary
        {
            get
            {
                // The dictionary is created lazily and shared by every instance; the check is not
                // locked, so two first callers may each build one.
                if (dictionary == null)
                {
                    string fileName = ConfigRepositoryInitParameters.DataDictionaryIndexFile;
                    // If no index file is configured, the same built-in default path as
                    // ConfigDataRepository is used.
                    if (fileName == null)
                    {
                        fileName = "InformationModels/Config/ConfigDataDictionaryIndex.apf";
                    }

                    // The index file is resolved against the information-model resource assembly.
                    dictionary = DataDictionaryFactory.CreateDataDictionary(null, fileName, InfoModelResourceLocator.assembly);
                }

                return dictionary;
            }
        }

        #region IGetDataDictionary Members

        /// <summary>
        /// Gets the dictionary.
        /// </summary>
        /// <value>The dictionary.</value>
        /// <returns>
        /// A dictionary of type IDataDictionary.
        /// </returns>
        IDataDictionary IGetDataDictionary.Dictionary
        {
            get
            {
                // The explicit interface member forwards to the static property, so all instances
                // return the same dictionary.
                return Dictionary;
            }
        }

        /// <summary>
        /// Gets the data dictionary id issuer.
        /// </summary>
        /// <value>The data dictionary id issuer.</value>
        public virtual string DataDictionaryIdIssuer
        {
            get
            {
                // Reading any id property forces the dictionary to load on first use.
                return Dictionary.DataDictionaryIdIssuer;
            }
        }

        /// <summary>
        /// Gets the data dictionary id modality.
        /// </summary>
        /// <value>The data dictionary id modality.</value>
        public virtual string DataDictionaryIdModality
        {
            get
            {
                return Dictionary.DataDictionaryIdModality;
            }
        }

        /// <summary>
        /// Gets the data dictionary id version.
        /// </summary>
        /// <value>The data dictionary id version.</value>
        public virtual string DataDictionaryIdVersion
        {
            get
            {
                return Dictionary.DataDictionaryIdVersion;
            }
        }

        #endregion
    }
}
