namespace Zentevik.EvvaVex.Private.Base.FileRepository
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    using Zentevik.EvvaVex.Private.Base.DataAccess.DataItem;
    using Zentevik.EvvaVex.Private.Interfaces.Utilities;
    using Zentevik.EvvaVex.Public.Exceptions;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

    /// <summary>
    /// Loads, caches and saves the XML file of the repository of a broker context.
    /// </summary>
    public class FileDataAdministration : IBrokerContext
    {
        /// <summary>
        /// The administrations by broker context.
        /// </summary>
        private static readonly Dictionary<string, FileDataAdministration> administrations = new Dictionary<string, FileDataAdministration>();

        /// <summary>
        /// The broker context of the administration.
        /// </summary>
        protected string brokerContext;

        /// <summary>
        /// The tick count at creation.
        /// </summary>
        protected int before;

        /// <summary>
        /// The name of the file.
        /// </summary>
        private string fileName;

        /// <summary>
        /// The dictionary whose tags are kept on load; null keeps every tag.
        /// </summary>
        private IDataDictionary dictionary;

        /// <summary>
        /// Whether the backup is read when the file cannot be.
        /// </summary>
        private bool restoreOnFailure;

        /// <summary>
        /// Gets or sets the broker context; setting it registers this administration for it.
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
                lock (administrations)
                {
                    administrations[value] = this;
                }
            }
        }

        /// <summary>
        /// Gets the data object loaded from the file.
        /// </summary>
        /// <value>The cached data object.</value>
        public IPersistentDataObject Cache { get; private set; }

        /// <summary>
        /// Gets the administration registered for a broker context.
        /// </summary>
        /// <param name="brokerContext">The broker context.</param>
        /// <returns>The administration.</returns>
        /// <exception cref="FailException">No administration is registered for the context.</exception>
        public static FileDataAdministration GetAdministration(string brokerContext)
        {
            lock (administrations)
            {
                FileDataAdministration administration;
                if (!administrations.TryGetValue(brokerContext, out administration))
                {
                    throw new FailException("No administration for broker context " + brokerContext);
                }

                return administration;
            }
        }

        /// <summary>
        /// Sets up the file and loads it into the cache.
        /// </summary>
        /// <param name="file">The file name.</param>
        /// <param name="dictionary">The dictionary whose tags are kept; null keeps every tag.</param>
        /// <param name="restoreOnFailure">Whether the backup is read when the file cannot be.</param>
        public virtual void Init(string file, IDataDictionary dictionary, bool restoreOnFailure)
        {
            this.fileName = file;
            this.dictionary = dictionary;
            this.restoreOnFailure = restoreOnFailure;
            this.SetupAdministrationObject();
            this.Cache = this.LoadPersistentData();
        }

        /// <summary>
        /// Copies the file to its backup, then writes the cache to the file.
        /// </summary>
        public virtual void SaveCache()
        {
            if (File.Exists(this.fileName))
            {
                File.Copy(this.fileName, this.fileName + ".bak", true);
            }

            Write(this.fileName, this.Cache);
        }

        /// <summary>
        /// Reads the file, or its backup when the file cannot be read and restore on failure is on.
        /// </summary>
        /// <returns>The data object read.</returns>
        protected virtual IPersistentDataObject LoadPersistentData()
        {
            try
            {
                return this.Read(this.fileName);
            }
            catch (Exception) when (this.restoreOnFailure)
            {
                return this.Read(this.fileName + ".bak");
            }
        }

        /// <summary>
        /// Creates the file holding an empty data object when it does not exist yet.
        /// </summary>
        protected virtual void SetupAdministrationObject()
        {
            if (!File.Exists(this.fileName))
            {
                Write(this.fileName, DataItemsFactoryUtil.CreateIDataObject(null));
            }
        }

        /// <summary>
        /// Writes a data object to an XML file.
        /// </summary>
        /// <param name="file">The file name.</param>
        /// <param name="data">The data object.</param>
        private static void Write(string file, IPersistentDataObject data)
        {
            new XDocument(new XElement(
                "DataObject",
                data.GetTags().Select(tag => new XElement(
                    "Attribute",
                    new XAttribute("Tag", tag.ToString("X8", CultureInfo.InvariantCulture)),
                    data.GetString(tag).Select(value => new XElement("Value", value)))))).Save(file);
        }

        /// <summary>
        /// Reads a data object from an XML file.
        /// </summary>
        /// <param name="file">The file name.</param>
        /// <returns>The data object, holding only the tags the dictionary defines.</returns>
        private IPersistentDataObject Read(string file)
        {
            IPersistentDataObject data = DataItemsFactoryUtil.CreateIDataObject(this.dictionary);
            foreach (XElement attribute in XDocument.Load(file).Root.Elements("Attribute"))
            {
                uint tag = uint.Parse((string)attribute.Attribute("Tag"), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                data.SetString(tag, attribute.Elements("Value").Select(value => value.Value).ToArray());
            }

            return data;
        }
    }
}
