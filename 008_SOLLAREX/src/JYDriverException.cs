/*
 * Carries ErrorCode and, when built from a JYDriverExceptionPublic value, ExceptionName; otherwise
 * ExceptionName stays Unknown.
 */
using System;

namespace SOLLAREX
{
    /// <summary>
    /// Raised for errors found by the driver and for error codes returned by the card library.
    /// </summary>
    public sealed class JYDriverException : System.ApplicationException
    {
        public int ErrorCode;

        public JYDriverExceptionPublic ExceptionName = JYDriverExceptionPublic.Unknown;

        public JYDriverException(int errorCode)
            : base("Driver internal error, ErrorCode=" + errorCode)
        {
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// The enum's name becomes the message through concatenation. No args are passed, so the
        /// message is not formatted.
        /// </summary>
        public JYDriverException(JYDriverExceptionPublic exceptionCode)
            : this(exceptionCode, "Driver exception, ExceptionName=" + exceptionCode)
        {
        }

        public JYDriverException(JYDriverExceptionPublic exceptionCode, string msg, params object[] args)
            : this((int)exceptionCode, msg, args)
        {
            this.ExceptionName = exceptionCode;
        }

        /// <summary>
        /// string.Format runs only when args is non-null and non-empty, so a message passed without
        /// args stays unchanged even if it holds braces.
        /// </summary>
        public JYDriverException(int errorCode, string msg, params object[] args)
            : base(args == null || args.Length == 0 ? msg : string.Format(msg, args))
        {
            this.ErrorCode = errorCode;
        }
    }
}
