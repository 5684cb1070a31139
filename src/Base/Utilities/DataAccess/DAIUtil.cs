namespace Zentevik.EvvaVex.Private.Base.Utilities.DataAccess
{
    using System.Globalization;

    using Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataObject;

    /// <summary>
    /// Reads typed values from data objects.
    /// </summary>
    public static class DAIUtil
    {
        /// <summary>
        /// Gets the single value of an attribute as a number.
        /// </summary>
        /// <param name="dataObject">The data object.</param>
        /// <param name="tag">The tag of the attribute.</param>
        /// <param name="defaultValue">The value returned when the attribute does not hold one number.</param>
        /// <returns>The number, or the default.</returns>
        public static ushort GetUInt16Value(IDataObject dataObject, uint tag, ushort defaultValue)
        {
            string[] values = dataObject.GetString(tag);
            ushort value;
            if (values != null && values.Length == 1 && ushort.TryParse(values[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }

            return defaultValue;
        }
    }
}
