namespace Zentevik.EvvaVex.Private.Base.Utilities.DataAccess
{
    /// <summary>
    /// The outcome of a comparison.
    /// </summary>
    public enum CompareResult
    {
        /// <summary>
        /// The first value is less than the second.
        /// </summary>
        IsLess,

        /// <summary>
        /// The values are equal.
        /// </summary>
        IsEqual,

        /// <summary>
        /// The first value is greater than the second.
        /// </summary>
        IsGreater
    }

    /// <summary>
    /// Compares values.
    /// </summary>
    public static class CompareUtil
    {
        /// <summary>
        /// Compares two strings ordinally; null equals null and is less than any string.
        /// </summary>
        /// <param name="first">The first string.</param>
        /// <param name="second">The second string.</param>
        /// <returns>The outcome.</returns>
        public static CompareResult Compare(string first, string second)
        {
            int result = string.CompareOrdinal(first, second);
            return result < 0 ? CompareResult.IsLess : result > 0 ? CompareResult.IsGreater : CompareResult.IsEqual;
        }
    }
}
