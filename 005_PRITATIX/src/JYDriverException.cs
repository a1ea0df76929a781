/*
 * Carries a driver error code and, for errors the library raises itself, a JYDriverExceptionPublic
 * name. The constructors chain into one another, so ErrorCode and the message are set in one
 * place. ExceptionName stays UnKnown unless an enum-taking constructor is used; in that case
 * ErrorCode holds the enum's integer value.
 */
using System;

namespace PRITATIX
{
    /// <summary>
    /// Exception thrown by the 5310 tasks. The thread exception manager chains them through
    /// FollowingException.
    /// </summary>
    public sealed class JYDriverException : System.ApplicationException
    {
        public JYDriverException FollowingException { get; set; }
        public int ErrorCode;
        public JYDriverExceptionPublic ExceptionName = JYDriverExceptionPublic.UnKnown;

        /// <summary>
        /// Builds the message by concatenation, with no string.Format step, and leaves
        /// ExceptionName as UnKnown.
        /// </summary>
        public JYDriverException(int errorCode)
            : base("Driver internal error, ErrorCode=" + errorCode)
        {
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// Chains with no args, so the message still passes through string.Format.
        /// </summary>
        public JYDriverException(JYDriverExceptionPublic exceptionCode)
            : this(exceptionCode, "Driver exception, ExceptionName=" + Enum.GetName(typeof(JYDriverExceptionPublic), exceptionCode))
        {
        }

        public JYDriverException(string msg, JYDriverExceptionPublic exceptionCode)
            : this(exceptionCode, msg)
        {
        }

        public JYDriverException(JYDriverExceptionPublic exceptionCode, string msg, params object[] args)
            : this((int)exceptionCode, msg, args)
        {
            this.ExceptionName = exceptionCode;
        }

        /// <summary>
        /// msg passes through string.Format, so literal braces in it must be doubled.
        /// </summary>
        public JYDriverException(int errorCode, string msg, params object[] args)
            : this(string.Format(msg, args), null)
        {
            // ErrorCode is assigned after the base message is built, because the (string,
            // Exception) constructor that this chains to leaves it at 0.
            this.ErrorCode = errorCode;
        }

        public JYDriverException(string msg, Exception innerException)
            : base(msg, innerException)
        {
        }
    }
}
