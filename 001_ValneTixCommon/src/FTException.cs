using System;

namespace ValneTix.Common
{
    /// <summary>
    /// Application exception carrying an FTErrorCode for the UI to turn into text.
    /// </summary>
    public class FTException : Exception
    {
        public FTException()
        {
        }

        public FTException(FTErrorCode code)
            : base(code.ToString())
        {
            ErrorCode = code;
        }

        public FTException(FTErrorCode code, Exception inner)
            : base(code.ToString(), inner)
        {
            ErrorCode = code;
        }

        protected FTException(string message)
            : base(message)
        {
        }

        public FTErrorCode ErrorCode { get; private set; }
    }

    /// <summary>
    /// A value failed validation.
    /// </summary>
    public class FTValidationException : FTException
    {
        public FTValidationException(FTErrorCode code)
            : base(code)
        {
        }

        protected FTValidationException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// A validation failure whose text is built by the thrower and shown as it is.
    /// </summary>
    public class FTValidationExceptionWithMessage : FTValidationException
    {
        public FTValidationExceptionWithMessage(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// A database operation failed.
    /// </summary>
    public class FTDatabaseException : FTException
    {
        public FTDatabaseException()
        {
        }

        public FTDatabaseException(FTErrorCode code)
            : base(code)
        {
        }

        public FTDatabaseException(FTErrorCode code, Exception inner)
            : base(code, inner)
        {
        }
    }
}
