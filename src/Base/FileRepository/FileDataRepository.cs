namespace Zentevik.EvvaVex.Private.Base.FileRepository
{
    using Zentevik.EvvaVex.Private.Base.DataAccess.InformationModels;
    using Zentevik.EvvaVex.Private.InformationModels;
    using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

    /// <summary>
    /// A repository kept in one file, loaded and cached by the administration of its broker context.
    /// </summary>
    public abstract class FileDataRepository
    {
        /// <summary>
        /// Whether the file is XML; otherwise an application profile.
        /// </summary>
        protected static bool useXML;

        /// <summary>
        /// Whether attributes the data dictionary does not define are dropped on load.
        /// </summary>
        protected static bool filterNonConfiguredAttributes;

        /// <summary>
        /// The broker context of the repository.
        /// </summary>
        protected string brokerContext;

        /// <summary>
        /// The name of the file.
        /// </summary>
        protected string fileName;

        /// <summary>
        /// The name of the data dictionary index file.
        /// </summary>
        protected string dataDictionaryIndexFile;

        /// <summary>
        /// The bundle of the file.
        /// </summary>
        protected object fileBundle;

        /// <summary>
        /// Whether the repository is initialized.
        /// </summary>
        protected bool initialized;

        /// <summary>
        /// The tag of the file name in an initialization data object.
        /// </summary>
        protected uint fileAttribute;

        /// <summary>
        /// The tag of the data dictionary index file name in an initialization data object.
        /// </summary>
        protected uint dataDictionaryIndexFileAttribute;

        /// <summary>
        /// The tag of the restore on failure flag in an initialization data object.
        /// </summary>
        protected uint restoreOnFailureAttribute = 0x30015006;

        /// <summary>
        /// Gets or sets the broker context.
        /// </summary>
        /// <value>The broker context.</value>
        public string BrokerContext
        {
            get
            {
                return this.brokerContext;
            }

            set
            {
                this.brokerContext = value;
            }
        }

        /// <summary>
        /// Initializes the repository from an initialization data object.
        /// </summary>
        /// <param name="initializationData">The initialization data object.</param>
        public abstract void Init(IDataObject initializationData);

        /// <summary>
        /// Gets the properties.
        /// </summary>
        protected abstract void GetProperties();

        /// <summary>
        /// Gets the file name from an initialization data object.
        /// </summary>
        /// <param name="dataObject">The data object.</param>
        /// <returns>The file name.</returns>
        protected abstract string GetFileName(IDataObject dataObject);

        /// <summary>
        /// Gets the data dictionary index file name from an initialization data object.
        /// </summary>
        /// <param name="dataObject">The data object.</param>
        /// <returns>The data dictionary index file name.</returns>
        protected abstract string GetDataDictionaryIndexFileName(IDataObject dataObject);

        /// <summary>
        /// Loads the data dictionary and has the administration of the broker context set up and
        /// load the file.
        /// </summary>
        /// <param name="file">The file name.</param>
        /// <param name="indexFile">The data dictionary index file name.</param>
        /// <param name="restoreOnFailure">Whether the backup is read when the file cannot be.</param>
        protected void Init(string file, string indexFile, bool restoreOnFailure)
        {
            IDataDictionary dictionary = DataDictionaryFactory.CreateDataDictionary(null, indexFile, InfoModelResourceLocator.assembly);
            FileDataAdministration.GetAdministration(this.brokerContext).Init(file, filterNonConfiguredAttributes ? dictionary : null, restoreOnFailure);
            this.fileName = file;
            this.dataDictionaryIndexFile = indexFile;
            this.initialized = true;
        }
    }
}
