/*
 * Reports errors with a numeric ErrorCode. Every constructor except the inner-exception one routes
 * to (int, string), which sets ErrorCode. Messages are used as given, with no string.Format step,
 * so braces in them need no escaping.
 */
using System;

namespace ZALLENOR
{
    /// <summary>
    /// The exception every ZALLENOR task throws; ErrorCode holds the driver's code or the
    /// JYDriverExceptionPublic value.
    /// </summary>
    public sealed class JYDriverException : ApplicationException
    {
        public int ErrorCode = 0;

        public JYDriverException(int errorCode)
            : this(errorCode, "Driver internal error, ErrorCode=" + errorCode)
        {
        }

        /// <summary>
        /// Concatenation writes the enum value's name, or its number when the value has no name.
        /// </summary>
        public JYDriverException(JYDriverExceptionPublic exceptionCode)
            : this((int)exceptionCode, "Driver exception, ExceptionName=" + exceptionCode)
        {
        }

        public JYDriverException(JYDriverExceptionPublic exceptionCode, string msg)
            : this((int)exceptionCode, msg)
        {
        }

        public JYDriverException(int errorCode, string msg)
            : base(msg)
        {
            ErrorCode = errorCode;
        }

        /// <summary>
        /// ErrorCode keeps its initial 0 here.
        /// </summary>
        public JYDriverException(string msg, Exception innerException)
            : base(msg, innerException)
        {
        }
    }
}
