/*
 * Exception type for compression failures, with the usual empty, message and inner-exception
 * constructors.
 */
using System;
using System.Runtime.Serialization;

namespace com.dranelio.twilight.shared.compression
{
    [Serializable]
    public sealed class CompressionException : Exception
    {
        public CompressionException() { }
        public CompressionException(string message) : base(message) { }
        /// <summary>
        /// The serialization runtime calls this when rebuilding the exception; it can be private
        /// because the class is sealed.
        /// </summary>
        private CompressionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public CompressionException(string message, Exception innerException) : base(message, innerException) { }
    }
}
