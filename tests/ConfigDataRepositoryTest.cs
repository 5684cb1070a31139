/*
 * Tests drive the file-based configuration service as a caller would: write an XML file, pass its
 * path to ConfigDataRepository.Init, read or change the cached data through
 * ConfigDataRepositoryConnection, then persist it with ConfigDataAdministration.SaveCache. Each
 * test gets its own temporary folder and administration from the constructor, and Dispose resets
 * the static default file, standard error and the folder. Parallel runs are turned off because
 * tests share that static state and a system-wide named mutex.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Zentevik.EvvaVex.Private.Services.Config.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading;

    using Xunit;
    using Zentevik.EvvaVex.Private.Base.DataAccess.DataItem;
    using Zentevik.EvvaVex.Private.Base.Utilities.Config;
    using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;
    using Zentevik.EvvaVex.Public.Exceptions;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

    /// <summary>
    /// The configuration service as a caller uses it: administration, repository, Init, connection, SaveCache.
    /// </summary>
    public sealed class ConfigDataRepositoryTest : IDisposable
    {
        /// <summary>
        /// Tags 0x30010003 and 0x30010005 are defined by the dictionary, but 0x30010007 is not, so
        /// loads keep only the first two; 0x30010005 carries two values.
        /// </summary>
        private const string Content = "<DataObject><Attribute Tag=\"30010003\"><Value>a.xml</Value></Attribute>"
            + "<Attribute Tag=\"30010005\"><Value>one</Value><Value>two</Value></Attribute>"
            + "<Attribute Tag=\"30010007\"><Value>other</Value></Attribute></DataObject>";

        /// <summary>
        /// A random name gives each test instance separate files, including any .bak written beside
        /// them.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        /// <summary>
        /// Captured so Dispose can restore standard error after a test redirects it to a log.
        /// </summary>
        private readonly TextWriter error = Console.Error;

        private readonly ConfigDataAdministration administration;

        public ConfigDataRepositoryTest()
        {
            Directory.CreateDirectory(this.folder);
            this.administration = new ConfigDataAdministration();
        }

        public void Dispose()
        {
            this.administration.Dispose();
            // Clears the static default so a later test does not inherit it.
            ConfigRepositoryInitParameters.ConfigurationFile = null;
            Console.SetError(this.error);
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void DictionaryFactoryGivesTheShippedDictionary()
        {
            IGetDataDictionary factory = new ConfigDataDictionaryFactory();

            Assert.Equal(new[] { "Zentevik.EvvaVex", "Config", "1.0" }, new[] { factory.DataDictionaryIdIssuer, factory.DataDictionaryIdModality, factory.DataDictionaryIdVersion });
            Assert.Same(ConfigDataDictionaryFactory.Dictionary, factory.Dictionary);
            // Scans the 32 tags 0x30010000 to 0x3001001F and keeps the ones the dictionary
            // defines, which must be exactly four.
            uint[] defined = Enumerable.Range(0x30010000, 32).Select(tag => (uint)tag).Where(factory.Dictionary.IsDefined).ToArray();
            Assert.Equal(new uint[] { 0x30010003, 0x30010004, 0x30010005, 0x30010006 }, defined);
        }

        [Fact]
        public void InitLoadsOnlyTheConfiguredAttributes()
        {
            new ConfigDataRepository().Init(InitData(this.Write("c.xml", Content)));

            IDataObject data = new ConfigDataRepositoryConnection().GetDataObject();
            // 0x30010007 from the file is absent because the dictionary does not define it.
            Assert.Equal(new uint[] { 0x30010003, 0x30010005 }, data.GetTags());
            Assert.Equal(new[] { "one", "two" }, data.GetString(0x30010005));
        }

        [Fact]
        public void SaveCacheWritesTheCachedDataAndKeepsTheBackup()
        {
            string file = this.Write("c.xml", Content);
            new ConfigDataRepository().Init(InitData(file));
            // Init must release the global mutex; a left-held mutex would block later loads and
            // saves.
            AssertMutexFree();

            // 0x30010006 is defined but not in the file, so after saving it must come back as a
            // third tag.
            new ConfigDataRepositoryConnection().GetDataObject().SetString(0x30010006, "0");
            this.administration.SaveCache();
            AssertMutexFree();

            // The backup holds the content from before the save, so SaveCache copies the old file
            // aside before writing.
            Assert.Equal(Content, File.ReadAllText(file + ".bak"));
            // A fresh administration and repository load the saved file from disk rather than
            // reusing the cache that was just written.
            using (new ConfigDataAdministration())
            {
                new ConfigDataRepository().Init(InitData(file));
                IDataObject data = new ConfigDataRepositoryConnection().GetDataObject();
                Assert.Equal(new uint[] { 0x30010003, 0x30010005, 0x30010006 }, data.GetTags());
                Assert.Equal(new[] { "one", "two" }, data.GetString(0x30010005));
                Assert.Equal(new[] { "0" }, data.GetString(0x30010006));
            }
        }

        [Fact]
        public void InitWithoutUsableFileAttributeUsesTheDefault()
        {
            string defaultFile = Path.Combine(this.folder, "Default.xml");
            ConfigRepositoryInitParameters.ConfigurationFile = defaultFile;
            StringWriter log = new StringWriter();
            Console.SetError(log);

            new ConfigDataRepository().Init(null);
            Assert.Empty(new ConfigDataRepositoryConnection().GetDataObject().GetTags());
            // With no file attribute at all, Init creates the default file and writes an empty
            // data object as its last line.
            Assert.Equal("<DataObject />", File.ReadAllText(defaultFile).Split('\n').Last());

            // A missing attribute and an attribute with two paths both make Init fall back to the
            // default and log it.
            foreach (IDataObject initializationData in new[] { InitData(null), InitData("x.xml", "y.xml") })
            {
                // Cleared so each pass only checks its own log output.
                log.GetStringBuilder().Clear();
                new ConfigDataRepository().Init(initializationData);
                Assert.Contains("Default " + defaultFile + " used", log.ToString());
            }
        }

        [Fact]
        public void InitAgainNeedsTheSameFile()
        {
            ConfigDataRepository repository = new ConfigDataRepository();
            repository.Init(InitData(this.Write("c.xml", Content)));

            // Repeating Init with the same path is accepted; a different path on the same
            // repository throws.
            repository.Init(InitData(Path.Combine(this.folder, "c.xml")));
            Assert.Throws<FailException>(() => repository.Init(InitData(this.Write("d.xml", Content))));
        }

        [Fact]
        public void InitOfAnUnreadableFileReadsTheBackupUnlessRestoreIsOff()
        {
            string file = this.Write("c.xml", "not xml");
            this.Write("c.xml.bak", Content);

            // The unreadable file is skipped and the backup is loaded, still filtered to defined
            // tags.
            new ConfigDataRepository().Init(InitData(file));
            Assert.Equal(new uint[] { 0x30010003, 0x30010005 }, new ConfigDataRepositoryConnection().GetDataObject().GetTags());

            IDataObject noRestore = InitData(file);
            // With 0x30015006 set to "0", Init throws instead of falling back to the backup, and
            // must still release the mutex.
            noRestore.SetString(0x30015006, "0");
            Assert.Throws<FailException>(() => new ConfigDataRepository().Init(noRestore));
            AssertMutexFree();

            IDataObject noResource = InitData(file);
            // Naming a resource that does not exist also makes Init throw.
            noResource.SetString(0x30015004, "Missing.apf");
            Assert.Throws<FailException>(() => new ConfigDataRepository().Init(noResource));
        }

        /// <summary>
        /// InitData(null) binds null to the params array itself, so no 0x30015003 attribute is set.
        /// </summary>
        private static IDataObject InitData(params string[] file)
        {
            IDataObject initializationData = DataItemsFactoryUtil.CreateIDataObject(null);
            if (file != null)
            {
                initializationData.SetString(0x30015003, file);
            }

            return initializationData;
        }

        private static void AssertMutexFree()
        {
            bool free = false;
            // A new thread is used because a mutex is reentrant for its owner; on the test thread
            // WaitOne could succeed even if that thread still held it.
            Thread thread = new Thread(() =>
            {
                using (Mutex mutex = new Mutex(false, "Global\\PII_FileBasedConfigRepositorySynchronizer"))
                {
                    // A zero timeout returns at once, so a held mutex fails the test instead of
                    // hanging it.
                    free = mutex.WaitOne(0);
                    if (free)
                    {
                        mutex.ReleaseMutex();
                    }
                }
            });
            thread.Start();
            thread.Join();
            Assert.True(free);
        }

        private string Write(string name, string content)
        {
            string file = Path.Combine(this.folder, name);
            File.WriteAllText(file, content);
            return file;
        }
    }
}
