namespace Zentevik.EvvaVex.Private.Services.Config
{
    using System;
    using System.Security.AccessControl;
    using System.Threading;

    using Zentevik.EvvaVex.Private.Base.FileRepository;
    using Zentevik.EvvaVex.Private.Base.Utilities.Config;
    using Zentevik.EvvaVex.Private.Interfaces.Utilities;
    using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;

    /// <summary>
    /// Class that supports some mutex actions on the ConfigDataAdministration.
    /// </summary>
    public class ConfigDataAdministration : FileDataAdministration, IBrokerContext, IDisposable
    {
        /// <summary>
        /// The named mutex synchronizing access to the configuration files.
        /// </summary>
        protected Mutex namedConfigMutex;

        /// <summary>
        /// Mutex name
        /// </summary>
        protected string mutexName = "Global\\PII_FileBasedConfigRepositorySynchronizer";

        /// <summary>
        /// Initializes a new instance of the ConfigDataAdministration class
        /// </summary>
        public ConfigDataAdministration()
        {
            // The broker context must be set before the base class uses it; every config class
            // here uses the same "CONFIG" value.
            brokerContext = "CONFIG";
            BrokerContext = brokerContext;
            this.before = Environment.TickCount;
            // The mutex is created in the constructor, so every load, setup and save below can
            // assume it is non-null until Dispose.
            this.CreateNewMutex();
        }

        /// <summary>
        /// Create a new mutex
        /// </summary>
        private void CreateNewMutex()
        {
            bool mutexCreated = false;
            try
            {
                MutexSecurity mutexSecurity = new MutexSecurity();
                // Granting Modify and Synchronize to everyone lets processes running under other
                // accounts wait on and release the same global mutex.
                MutexAccessRule rule = new MutexAccessRule(ConfigUtil.EveryOne, MutexRights.Modify | MutexRights.Synchronize, AccessControlType.Allow);
                mutexSecurity.AddAccessRule(rule);
                // The "Global\\" prefix makes the mutex visible across sessions; if it already
                // exists, this call opens it instead of creating it.
                this.namedConfigMutex = new Mutex(false, this.mutexName, out mutexCreated, mutexSecurity);
            }
            catch (UnauthorizedAccessException)
            {
                // The mutex exists but this account cannot open it with the requested rights, so
                // it is opened with only ReadPermissions and ChangePermissions to change its access list.
                this.namedConfigMutex = Mutex.OpenExisting(this.mutexName, MutexRights.ReadPermissions | MutexRights.ChangePermissions);

                MutexSecurity mutexSecurity = this.namedConfigMutex.GetAccessControl();
                string userName = Environment.UserDomainName + "\\" + Environment.UserName;
                MutexAccessRule rule = new MutexAccessRule(userName, MutexRights.Modify | MutexRights.Synchronize, AccessControlType.Deny);
                // Any Deny rule for the current user is removed first, because a Deny entry would
                // override the Allow rule added next.
                mutexSecurity.RemoveAccessRule(rule);
                rule = new MutexAccessRule(userName, MutexRights.Modify | MutexRights.Synchronize, AccessControlType.Allow);
                mutexSecurity.AddAccessRule(rule);
                this.namedConfigMutex.SetAccessControl(mutexSecurity);

                // The handle is closed and opened again because the first handle only carries
                // ReadPermissions and ChangePermissions and cannot wait on or release the mutex.
                this.namedConfigMutex.Close();
                this.namedConfigMutex = Mutex.OpenExisting(this.mutexName, MutexRights.Modify | MutexRights.Synchronize);
            }
        }

        /// <summary>
        /// Loads the persistent data.
        /// </summary>
        /// <returns>Persistent object.</returns>
        protected override IPersistentDataObject LoadPersistentData()
        {
            IPersistentDataObject pdo = null;

            try
            {
                try
                {
                    // An abandoned mutex is still owned by this thread once the exception is
                    // thrown, so it is ignored and the load continues.
                    this.namedConfigMutex.WaitOne();
                }
                catch (AbandonedMutexException)
                {
                }

                pdo = base.LoadPersistentData();
            }
            finally
            {
                // ReleaseMutex is only valid when this thread owns the mutex, so this depends on
                // WaitOne having returned or thrown AbandonedMutexException.
                this.namedConfigMutex.ReleaseMutex();
            }

            return pdo;
        }

        /// <summary>
        /// Setups the administration object.
        /// </summary>
        protected override void SetupAdministrationObject()
        {
            try
            {
                try
                {
                    // Setup and load take the same system-wide lock, so no other process can write
                    // the files in between.
                    this.namedConfigMutex.WaitOne();
                }
                catch (AbandonedMutexException)
                {
                }

                base.SetupAdministrationObject();
            }
            finally
            {
                this.namedConfigMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Actual save of the administration to disk.
        /// </summary>
        public override void SaveCache()
        {
            try
            {
                try
                {
                    // Saving under the mutex keeps a concurrent load in another process from
                    // reading a half-written file.
                    this.namedConfigMutex.WaitOne();
                }
                catch (AbandonedMutexException)
                {
                }

                base.SaveCache();
            }
            finally
            {
                this.namedConfigMutex.ReleaseMutex();
            }
        }

        #region IDisposable implementation

        /// <summary>
        /// Implemented Dispose ConfigDataAdministration
        /// </summary>
        public void Dispose()
        {
            // Dispose can be called more than once; the null check and reset stop a second Close.
            if (this.namedConfigMutex != null)
            {
                this.namedConfigMutex.Close();
                this.namedConfigMutex = null;
            }
        }

        #endregion IDisposable implementation
    }
}
