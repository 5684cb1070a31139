namespace Zentevik.EvvaVex.Private.Services.Config
{
    using Zentevik.EvvaVex.Private.Base.Utilities.Logging;

    /// <summary>
    /// Class LogEvent
    /// </summary>
    public sealed class LogEvent : BaseLogEvent
    {
        #region Constants

        /// <summary>
        /// OID of the configuration log events.
        /// </summary>
        private const int OID = 10070;

        #endregion // Constants

        #region Explicit constructors

        /// <summary>
        /// Private member.
        /// </summary>
        private LogEvent()
        {
        }

        #endregion Explicit constructors

        #region Member variables

        /// <summary>
        /// Unknown event
        /// </summary>
        internal static readonly BaseLogEvent unKnown = new LogEvent().Init(OID, 0, "UNKNOWN");

        /// <summary>
        /// Repository events
        /// </summary>
        internal static readonly BaseLogEvent repository = new LogEvent().Init(OID, 1, "REPOSITORY");

        /// <summary>
        /// Repository connect/disconnect events
        /// </summary>
        internal static readonly BaseLogEvent repositoryConnection = new LogEvent().Init(OID, 2, "REPOSITORYCONNECTION");

        #endregion
    }
}
