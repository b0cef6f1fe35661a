using System;
using System.Runtime.Serialization;

namespace AdifUtilities
{
    /// <summary>
    /// Exception Type specifically designed for
    /// AdifIoReader derived classes to wrap the
    /// standard exception types by augmenting
    /// the description with the offset in the 
    /// ADIF stream that caused the exception.
    /// </summary>
    [Serializable()]
    public class AdifReaderException : Exception, ISerializable
    {
        /// <summary>
        /// Exception constructor, simple
        /// </summary>
        public AdifReaderException() : base() { }

        /// <summary>
        /// Exception constructor with a standard message
        /// </summary>
        /// <param name="message">the exception message</param>
        public AdifReaderException(string message) : base(message) { }

        /// <summary>
        /// Exception constructor with a standard message
        /// and an inner exception
        /// </summary>
        /// <param name="message">the exception message</param>
        /// <param name="innerException">the inner exception wrapped, typically AdifException</param>
        public AdifReaderException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Deserializing constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected AdifReaderException(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
    }
}
