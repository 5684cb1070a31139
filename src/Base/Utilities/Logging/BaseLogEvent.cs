namespace Zentevik.EvvaVex.Private.Base.Utilities.Logging
{
    /// <summary>
    /// A log event, logged under its name while it is on.
    /// </summary>
    public class BaseLogEvent
    {
        /// <summary>
        /// Whether the event is logged.
        /// </summary>
        public bool isOn = true;

        /// <summary>
        /// Gets the name of the event.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; private set; }

        /// <summary>
        /// Initializes the event.
        /// </summary>
        /// <param name="oid">The OID of the event's group.</param>
        /// <param name="id">The id within the OID.</param>
        /// <param name="name">The name.</param>
        /// <returns>This event.</returns>
        public BaseLogEvent Init(int oid, int id, string name)
        {
            this.Name = name;
            return this;
        }
    }
}
