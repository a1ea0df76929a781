using System;

namespace MELDALIA
{
    /// <summary>
    /// 设备抛出的异常.
    /// </summary>
    [Serializable]
    public sealed class JYDriverException : System.ApplicationException
    {
        /// <summary>
        /// 最后一个异常.
        /// </summary>
        public JYDriverException FollowingException { get; set; }

        /// <summary>
        /// 异常的错误码.
        /// </summary>
        public int ErrorCode;

        /// <summary>
        /// 异常的名称.
        /// </summary>
        public JYDriverExceptionPublic ExceptionName = JYDriverExceptionPublic.Unknown;

        /// <summary>
        /// 使用指定的异常错误码初始化新的实例.
        /// </summary>
        /// <param name="errorCode">异常错误码.</param>
        public JYDriverException(int errorCode)
            : base("Driver internal error, ErrorCode=" + errorCode)
        {
            // ExceptionName stays Unknown here; only the numeric code is recorded and shown in the
            // message.
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// 使用指定的异常错误码初始化新的实例.
        /// </summary>
        /// <param name="exceptionCode">异常错误码.</param>
        public JYDriverException(JYDriverExceptionPublic exceptionCode)
            : this(exceptionCode, "Driver exception, ExceptionName=" + Enum.GetName(typeof(JYDriverExceptionPublic), exceptionCode))
        {
        }

        /// <summary>
        /// 使用指定的错误讯息和对导致该异常的内部异常的引用来初始化JYDriverException类的新实例.
        /// </summary>
        /// <param name="msg">说明异常原因的错误讯息.</param>
        /// <param name="exceptionCode">导致该异常的异常原因.</param>
        public JYDriverException(string msg, JYDriverExceptionPublic exceptionCode)
            : this(exceptionCode, msg)
        {
        }

        /// <summary>
        /// 使用指定的错误讯息和对导致该异常的内部异常的引用来初始化JYDriverException类的新实例.
        /// </summary>
        /// <param name="msg">说明异常原因的错误讯息.</param>
        /// <param name="exceptionCode">导致该异常的异常原因.</param>
        /// <param name="args">错误讯息中的格式化对象.</param>
        public JYDriverException(JYDriverExceptionPublic exceptionCode, string msg, params object[] args)
            : this((int)exceptionCode, msg, args)
        {
            // The chain goes (enum) → (int) → (string, Exception). ErrorCode ends up as the enum's
            // integer value, and the name is set last, after the chain. Messages pass through
            // string.Format only when args are given; otherwise msg is used as is.
            this.ExceptionName = exceptionCode;
        }

        /// <summary>
        /// 使用指定的错误讯息和对导致该异常的内部异常的引用来初始化JYDriverException类的新实例.
        /// </summary>
        /// <param name="msg">说明异常原因的错误讯息.</param>
        /// <param name="errorCode">导致该异常的错误码.</param>
        /// <param name="args">错误讯息中的格式化对象.</param>
        public JYDriverException(int errorCode, string msg, params object[] args)
            : this(args == null || args.Length == 0 ? msg : string.Format(msg, args), null)
        {
            // The null argument selects the (string, Exception) overload, so these exceptions
            // carry no inner exception.
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// 使用指定的错误讯息和对导致该异常的内部异常的引用来初始化JYDriverException类的新实例.
        /// </summary>
        /// <param name="msg">说明异常原因的错误讯息.</param>
        /// <param name="innerException">导致该异常的异常.</param>
        public JYDriverException(string msg, Exception innerException)
            : base(msg, innerException)
        {
        }
    }
}
