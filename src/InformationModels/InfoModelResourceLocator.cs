namespace Zentevik.EvvaVex.Private.InformationModels
{
    using System.Reflection;

    /// <summary>
    /// Locates the information-model resources.
    /// </summary>
    public static class InfoModelResourceLocator
    {
        /// <summary>
        /// The assembly holding the information-model resources: this library.
        /// </summary>
        public static readonly Assembly assembly = typeof(InfoModelResourceLocator).Assembly;
    }
}
