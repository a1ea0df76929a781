using System;

namespace MELMETO
{
    /// <summary>
    /// Exception raised by the driver. ErrorCode holds the driver's return code, or the value of
    /// ExceptionName when the task raises it itself.
    /// </summary>
    public sealed class JYDriverException : ApplicationException
    {
        public int ErrorCode;
        public JYDriverExceptionPublic ExceptionName = JYDriverExceptionPublic.UnKnown;

        /// <summary>
        /// The next exception a record thread raised after this one.
        /// </summary>
        public JYDriverException FollowingException { get; set; }

        public JYDriverException(JYDriverExceptionPublic exceptionName)
            : this(exceptionName, "Driver exception, ExceptionName=" + exceptionName)
        {
        }

        public JYDriverException(JYDriverExceptionPublic exceptionName, string msg, params object[] args)
            : this((int)exceptionName, args.Length == 0 ? msg : string.Format(msg, args))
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
