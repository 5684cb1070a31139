namespace Zentevik.EvvaVex.Private.Services.Config.Example
{
    using System;

    using Zentevik.EvvaVex.Private.Base.DataAccess.DataItem;
    using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Exceptions;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

    /// <summary>
    /// Starts the configuration service on a file and shows what it holds.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Loads the configuration file given (else the default one), prints the data dictionary id
        /// and every attribute, and saves the file.
        /// </summary>
        /// <param name="args">The configuration file name, optional.</param>
        /// <returns>0, or 1 when the initialization fails.</returns>
        private static int Main(string[] args)
        {
            ConfigDataAdministration administration = new ConfigDataAdministration();
            try
            {
                ConfigDataRepository repository = new ConfigDataRepository();
                IDataObject initializationData = DataItemsFactoryUtil.CreateIDataObject(null);
                if (args.Length > 0)
                {
                    initializationData.SetString(0x30015003, args[0]);
                }

                repository.Init(initializationData);

                IGetDataDictionary factory = new ConfigDataDictionaryFactory();
                Console.WriteLine("Data dictionary: {0} {1} {2}", factory.DataDictionaryIdIssuer, factory.DataDictionaryIdModality, factory.DataDictionaryIdVersion);

                IDataObject data = new ConfigDataRepositoryConnection().GetDataObject();
                foreach (uint tag in data.GetTags())
                {
                    Console.WriteLine("{0:X8}: {1}", tag, string.Join(", ", data.GetString(tag)));
                }

                administration.SaveCache();
                return 0;
            }
            catch (FailException e)
            {
                Console.WriteLine("{0}: {1}", e.Message, e.InnerException?.Message);
                return 1;
            }
            finally
            {
                administration.Dispose();
            }
        }
    }
}
