/*
 * Declares four exception types that derive directly from Exception and add no fields or logic of
 * their own. Every constructor only forwards to the base class. The types differ only by name, so
 * callers can catch each kind of failure separately. They all read Message and InnerException the
 * same way.
 */
using System;
using System.Runtime.Serialization;

namespace AdifUtilities
{
    /// <summary>
    /// The Serializable attribute and the protected serialization constructor together let the
    /// runtime's formatter serialize and rebuild instances of this type.
    /// </summary>
    [Serializable]
    public class FileOpenException : Exception
    {
        #region Constructors
        public FileOpenException()
        {
        }

        public FileOpenException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Wrapping the caught exception as innerException keeps its original stack trace reachable
        /// when this type is thrown in its place.
        /// </summary>
        public FileOpenException(string message, Exception innerException)
            : base(message, innerException)


        {
        }

        /// <summary>
        /// The formatter calls this constructor when deserializing. The base constructor restores
        /// the message and inner exception from info.
        /// </summary>
        protected FileOpenException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
        #endregion Constructors
    }


    [Serializable]
    public class AnalyzeException : Exception
	{
        #region Constructors
        public AnalyzeException()
		{
		}

		public AnalyzeException(string message)
			: base(message)
		{
		}

		public AnalyzeException(string message, Exception innerException)
			: base(message, innerException)


		{
		}

		protected AnalyzeException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{

		}
        #endregion Constructors
    }

    [Serializable]
    public class AdifWriterException : Exception
    {
        #region Constructors
        public AdifWriterException()
        {
        }

        public AdifWriterException(string message)
            : base(message)
        {
        }

        public AdifWriterException(string message, Exception innerException)
            : base(message, innerException)


        {
        }

        protected AdifWriterException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
        #endregion Constructors
    }

    public class AdifWriterFileExistsException : Exception
    {
        #region Constructors
        public AdifWriterFileExistsException()
        {
        }

        public AdifWriterFileExistsException(string message)
            : base(message)
        {
        }

        public AdifWriterFileExistsException(string message, Exception innerException)
            : base(message, innerException)


        {
        }

        protected AdifWriterFileExistsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
        #endregion Constructors
    }
}
