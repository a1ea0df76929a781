using System;

namespace AlsaDex
{
    /// <summary>
    /// Exception raised by the driver. ErrorCode holds the driver's return code, or the value of
    /// ExceptionName when the task raises it itself.
    /// </summary>
    public sealed class JYDriverException : ApplicationException
    {
        public int ErrorCode;
        public JYDriverExceptionPublic ExceptionName = JYDriverExceptionPublic.UnKnown;

        public JYDriverException(int errorCode)
            : this(errorCode, "Driver internal error, ErrorCode=" + errorCode)
        {
        }

        public JYDriverException(JYDriverExceptionPublic exceptionName)
            : this(exceptionName, "Driver exception, ExceptionName=" + exceptionName)
        {
        }

        public JYDriverException(JYDriverExceptionPublic exceptionName, string msg)
            : this((int)exceptionName, msg)
        {
            this.ExceptionName = exceptionName;
        }

        public JYDriverException(int errorCode, string msg)
            : base(msg)
        {
            this.ErrorCode = errorCode;
        }

        public JYDriverException(string msg, Exception innerException)
            : base(msg, innerException)
        {
        }
    }
}
