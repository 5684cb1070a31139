namespace Zentevik.EvvaVex.Private.Services.Config
{
    using System;

    using Zentevik.EvvaVex.Private.Base.DataAccess.DataItem;
    using Zentevik.EvvaVex.Private.Base.FileRepository;
    using Zentevik.EvvaVex.Private.Base.Utilities.Config;
    using Zentevik.EvvaVex.Private.Base.Utilities.DataAccess;
    using Zentevik.EvvaVex.Private.Base.Utilities.Logging;
    using Zentevik.EvvaVex.Private.Interfaces.Config.Access;
    using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Exceptions;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

    /// <summary>
    /// Class ConfigDataRepository
    /// </summary>
    public class ConfigDataRepository : FileDataRepository, IConfigDataRepositoryInit
    {
        /// <summary>
        /// The default previously used, can be overruled by DataObject
        /// </summary>
        private string defaultDataDictionaryIndexFile;

        /// <summary>
        /// The default previously used, can be overruled by DataObject.
        /// </summary>
        private string defaultLoggingClsid;

        /// <summary>
        /// The default previously used, can be overruled by DataObject.
        /// </summary>
        private string defaultFileName;

        /// <summary>
        /// CLSID for the Logging class for the logging repository that handles the reported events.
        /// </summary>
        private string loggingClsid = "Zentevik.EvvaVex.Private.Base.Utilities.Log.Log";

        /// <summary>
        /// Attribute id of the CLSID of the logging repository that handles the reported events.
        /// </summary>
        private uint loggingClsidAttribute = 0x30015005;

        /// <summary>
        /// Initializes a new instance of the ConfigDataRepository class
        /// </summary>
        public ConfigDataRepository()
        {
            // The flag is checked first so the message string is not built when repository logging
            // is off.
            if (LogEvent.repository.isOn)
            {
                Log.LogInfo(LogEvent.repository, "ConfigDataRepository()");
            }

            this.defaultDataDictionaryIndexFile = "InformationModels/Config/ConfigDataDictionaryIndex.apf";
            brokerContext = "CONFIG";
            // Attribute ids used to read the file name and index file name from an initialization
            // data object.
            fileAttribute = 0x30015003;
            dataDictionaryIndexFileAttribute = 0x30015004;
            BrokerContext = brokerContext;

            // GetProperties runs before InitializationDefaults, so values set in
            // ConfigRepositoryInitParameters override the system default file name.
            this.GetProperties();

            this.InitializationDefaults();

            // Adaption to use ApplicationProfiles (AP) or eXtended Markup Language (XML)
            // Note: likely change needed from '.xml' to '.apf' extension!
            if (!FileDataRepository.useXML)
            {
                // Code to change the configuration file *.xml into *.apf
                int indexOfPeriod = fileName.LastIndexOf(".", StringComparison.InvariantCulture) + 1;
                // When the name has no period, indexOfPeriod is 0 and the suffix is the whole
                // name; for example, "xml" becomes "apf" with no period added.
                string suffix = fileName.Substring(indexOfPeriod);
                if (string.Compare(suffix, "xml", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    // Example: "settings.xml" becomes "settings.apf"; other extensions are left
                    // unchanged.
                    fileName = fileName.Substring(0, indexOfPeriod) + "apf";
                }
            }

            // Constructing does not initialize the repository; an Init call is still required.
            initialized = false;
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        protected override void GetProperties()
        {
            fileBundle = null;

            this.defaultFileName = SystemConstants.configurationFileName;
            // useXML is set to true here, so the .apf renaming in the constructor never happens
            // unless something later sets it to false.
            FileDataRepository.useXML = true;
            FileDataRepository.filterNonConfiguredAttributes = true;
        }

        /// <summary>
        /// Initializes the specified data object instance.
        /// </summary>
        /// <param name="initializationData">The data object instance.</param>
        /// <exception cref="FailException">Fail invoking Init().</exception>
        public override void Init(IDataObject initializationData)
        {
            lock (this)
            {
                try
                {
                    // Without a data object, the defaults are used and restore on failure stays
                    // on.
                    string fileName = defaultFileName;
                    string indexFileName = this.defaultDataDictionaryIndexFile;
                    string loggingClassCLSID = this.defaultLoggingClsid;
                    bool restoreOnFailure = true;

                    // Detect and handle arguments in IDataObject
                    if (initializationData != null)
                    {
                        fileName = GetFileName(initializationData);
                        indexFileName = GetDataDictionaryIndexFileName(initializationData);
                        loggingClassCLSID = GetLoggingClsid(initializationData);
                        restoreOnFailure = GetRestoreOnFailure(initializationData);
                    }

                    // Initialize
                    this.Init(fileName, indexFileName, loggingClassCLSID, restoreOnFailure);
                }
                catch (Exception e)
                {
                    // Any failure, including an identity mismatch, is logged and rethrown as
                    // FailException with the original exception as its cause.
                    Log.LogNonRecoverableError(LogEvent.repositoryConnection, "init() failed", e);
                    throw new FailException("init() failed", e);
                }
            }
        }

        /// <summary>
        /// Assigns the default file name, data dictionary index file and logging CLSID
        /// from ConfigRepositoryInitParameters when they are specified there.
        /// </summary>
        private void InitializationDefaults()
        {
            // Each parameter replaces its default only when it is non-null, so missing entries
            // keep the earlier value.
            string initParameter = ConfigRepositoryInitParameters.ConfigurationFile;
            if (initParameter != null)
            {
                defaultFileName = initParameter;
            }

            initParameter = ConfigRepositoryInitParameters.DataDictionaryIndexFile;
            if (initParameter != null)
            {
                this.defaultDataDictionaryIndexFile = initParameter;
            }

            initParameter = ConfigRepositoryInitParameters.SimpleLoggingCLSID;
            if (initParameter != null)
            {
                this.defaultLoggingClsid = initParameter;
            }
        }

        /// <summary>
        /// Gets the name of the file from dataObject if present, else the default file name.
        /// </summary>
        /// <param name="dataObject">The data object.</param>
        /// <returns>The fileName.</returns>
        protected override string GetFileName(IDataObject dataObject)
        {
            string suppliedFileName = null;

            string[] fileNameArray = dataObject.GetString(fileAttribute);
            if (fileNameArray != null)
            {
                // A name is only accepted when the attribute holds exactly one non-null value;
                // empty or multi-valued arrays fall back to the default.
                if (fileNameArray.Length == 1 && fileNameArray[0] != null)
                {
                    suppliedFileName = fileNameArray[0];
                }
            }

            if (suppliedFileName == null)
            {
                Log.LogInfo(LogEvent.repository, "File name not retrieved from DataObject passed. Default " + this.defaultFileName + " used");
                suppliedFileName = this.defaultFileName;
            }

            return suppliedFileName;
        }

        /// <summary>
        /// Gets the name of the data dictionary index file.
        /// </summary>
        /// <param name="dataObject">The data object.</param>
        /// <returns>The data dictionary index file name.</returns>
        protected override string GetDataDictionaryIndexFileName(IDataObject dataObject)
        {
            string suppliedFileName = null;

            string[] fileNameArray = dataObject.GetString(dataDictionaryIndexFileAttribute);
            if (fileNameArray != null)
            {
                suppliedFileName = fileNameArray.Length == 1 && fileNameArray[0] != null ? fileNameArray[0] : null;
            }

            if (suppliedFileName == null)
            {
                Log.LogInfo(LogEvent.repository, "Data Dictionary File name not retrieved from DataObject passed. Default dictionary " + this.defaultDataDictionaryIndexFile + " used.");
                suppliedFileName = this.defaultDataDictionaryIndexFile;
            }

            return suppliedFileName;
        }

        /// <summary>
        /// Gets the CLSID of the logging class from the dataObject if present, else the default one.
        /// </summary>
        /// <param name="dataObject">The dataObject specifying the parameters for initialization of this repository.</param>
        /// <returns>The logging class CLSID.</returns>
        private string GetLoggingClsid(IDataObject dataObject)
        {
            string suppliedCLSID = null;

            // The logging CLSID is read as a string attribute through its numeric attribute id.
            string[] clsidArray = dataObject.GetString(this.loggingClsidAttribute);
            if (clsidArray != null)
            {
                if (clsidArray.Length == 1 && clsidArray[0] != null)
                {
                    suppliedCLSID = clsidArray[0];
                }
            }

            if (suppliedCLSID == null)
            {
                Log.LogInfo(LogEvent.repository, "Logging repository CLSID not retrieved from DataObject passed. " + this.defaultLoggingClsid + " Default used");
                suppliedCLSID = this.defaultLoggingClsid;
            }

            return suppliedCLSID;
        }

        /// <summary>
        /// Gets a value indicating whether the attribute RestoreOnFailure is defined within the dataObject.
        /// </summary>
        /// <param name="dataObject">The dataObject specifying the parameters for initialization of this repository.</param>
        /// <returns>True or False.</returns>
        private bool GetRestoreOnFailure(IDataObject dataObject)
        {
            // A missing attribute yields 1, so restore on failure defaults to true; any value
            // other than 1 turns it off.
            return DAIUtil.GetUInt16Value(dataObject, restoreOnFailureAttribute, 1) == 1;
        }

        /// <summary>
        /// Initializes the specified file.
        /// </summary>
        /// <param name="file">The file name.</param>
        /// <param name="indexFile">The index file name.</param>
        /// <param name="logClsid">The CLSID of the logging class to find the logging repository.</param>
        /// <example>ConfigDataRepository.Init("test.xml", FileDataRepository.IndexFile, "IBDBIS");</example>
        public virtual void Init(string file, string indexFile, string logClsid)
        {
            this.Init(file, indexFile, logClsid, true);
        }

        /// <summary>
        /// Initializes the specified file.
        /// </summary>
        /// <param name="file">The file name.</param>
        /// <param name="indexFile">The index file name.</param>
        /// <param name="logClsid">The CLSID of the logging class to find the logging repository.</param>
        /// <param name="restoreOnFailure">RestoreOnFailure.</param>
        /// <example>ConfigDataRepository.Init("test.xml", FileDataRepository.IndexFile, "IBDBIS");</example>
        private void Init(string file, string indexFile, string logClsid, bool restoreOnFailure)
        {
            lock (this)
            {
                // Null arguments are replaced with defaults before the identity check, so a null
                // compares equal to an earlier default.
                if (file == null)
                {
                    file = this.defaultFileName;
                }

                if (indexFile == null)
                {
                    indexFile = this.defaultDataDictionaryIndexFile;
                }

                if (logClsid == null)
                {
                    logClsid = this.defaultLoggingClsid;
                }

                // Init is idempotent for the same file, index file and logging CLSID; asking for a
                // different identity after initialization fails.
                if (initialized)
                {
                    if (CompareUtil.Compare(file, this.fileName) == CompareResult.IsEqual
                        && CompareUtil.Compare(indexFile, this.dataDictionaryIndexFile) == CompareResult.IsEqual
                        && CompareUtil.Compare(logClsid, this.loggingClsid) == CompareResult.IsEqual)
                    {
                        return;
                    }
                    else
                    {
                        throw new FailException("FileDataRepository is already initialised with another identity.");
                    }
                }

                // loggingClsid is updated only after base.Init returns, so a failed base init
                // leaves the earlier value in place.
                base.Init(file, indexFile, restoreOnFailure);

                this.loggingClsid = logClsid;
            }
        }

        /// <summary>
        /// Copies the specified data object.
        /// </summary>
        /// <param name="dataObject">The data object.</param>
        /// <returns>Copy of dataObject.</returns>
        private IDataObject Copy(IDataObject dataObject)
        {
            IDataObject clone = null;
            if (dataObject != null)
            {
                clone = DataItemsFactoryUtil.CreateIDataObject(null);
                // The clone is a new data object filled from the source; a null input gives null.
                clone.InitFrom(dataObject);
            }

            return clone;
        }
    }
}
