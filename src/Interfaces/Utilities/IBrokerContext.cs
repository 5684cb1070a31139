namespace Zentevik.EvvaVex.Private.Interfaces.Utilities
{
    /// <summary>
    /// A part of a repository that belongs to a broker context.
    /// </summary>
    public interface IBrokerContext
    {
        /// <summary>
        /// Gets or sets the broker context.
        /// </summary>
        /// <value>The broker context.</value>
        string BrokerContext { get; set; }
    }
}
