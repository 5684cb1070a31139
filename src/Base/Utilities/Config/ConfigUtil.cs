namespace Zentevik.EvvaVex.Private.Base.Utilities.Config
{
    using System.Security.Principal;

    /// <summary>
    /// Values shared by the configuration classes.
    /// </summary>
    public static class ConfigUtil
    {
        /// <summary>
        /// The identity of everyone (the world SID).
        /// </summary>
        public static readonly IdentityReference EveryOne = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
    }
}
