namespace Zentevik.EvvaVex.Public.Exceptions
{
    using System;

    /// <summary>
    /// Thrown when an operation of the framework fails.
    /// </summary>
    public class FailException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the FailException class.
        /// </summary>
        /// <param name="message">The message.</param>
        public FailException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the FailException class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="cause">The exception that caused the failure.</param>
        public FailException(string message, Exception cause)
            : base(message, cause)
        {
        }
    }
}
