/*
 * Exception raised when a proxy exchange fails; the message constructors are internal, so only
 * this assembly throws it, and the protected one rebuilds it during deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Limilabs.Proxy.Exceptions
{
    /// <summary>
    /// Represents exceptions when we work with proxy.
    /// </summary>
    [Serializable]
    public class ProxyException : Exception
    {
        #region Constructors

        internal ProxyException(string message) : base(message)
        {
        }

        /// <summary>
        /// Builds the message with String.Format, as HttpResponse does with the server's status
        /// line, so args must match the placeholders in format.
        /// </summary>
        internal ProxyException(string format, params object[] args) : base(String.Format(format, args))
        {
        }

        internal ProxyException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected ProxyException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion
    }
}
