using System;

namespace VALDERIX
{
    /// <summary>
    /// JY驱动器异常基类
    /// </summary>
    public sealed class JYDriverException : System.ApplicationException
    {
        /// <summary>
        /// No constructor sets this; it stays null unless a caller assigns it.
        /// </summary>
        public JYDriverException FollowingException { get; set; }
        public int ErrorCode = 0;
        public JYDriverExceptionPublic ExceptionName = JYDriverExceptionPublic.UnKnown;

        /// <summary>
        /// 按ErrorCode构造异常，此异常的ExceptionName为UnKnown
        /// </summary>
        /// <param name="errorCode">向驱动申请数据时返回的ErrorCode</param>
        public JYDriverException(int errorCode)
            : base("Driver internal error, ErrorCode=" + errorCode)
        {
            // ExceptionName keeps its UnKnown default on this path.
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// 按异常名称构造异常，此异常包含相应的ExceptionName
        /// </summary>
        /// <param name="exceptionCode">异常名称</param>
        public JYDriverException(JYDriverExceptionPublic exceptionCode)
            : this(exceptionCode, "Driver exception, ExceptionName=" + Enum.GetName(typeof(JYDriverExceptionPublic), exceptionCode))
        {
        }

        /// <summary>
        /// 按错误信息及异常名称构造异常
        /// </summary>
        /// <param name="msg">异常信息</param>
        /// <param name="exceptionCode">异常名称</param>
        public JYDriverException(string msg, JYDriverExceptionPublic exceptionCode)
            : this(exceptionCode, msg)
        {
        }

        /// <summary>
        /// ErrorCode becomes the numeric value of the enum. ExceptionName is assigned only after
        /// the chained constructors run, because they leave it UnKnown.
        /// </summary>
        public JYDriverException(JYDriverExceptionPublic exceptionCode, string msg, params object[] args)
            : this((int)exceptionCode, msg, args)
        {
            this.ExceptionName = exceptionCode;
        }

        /// <summary>
        /// 按ErrorCode、错误信息及错误信息的参数构造异常，返回的JYDriverException.ExceptionName是一个未知值
        /// </summary>
        /// <param name="errorCode">向驱动申请数据时返回的ErrorCode</param>
        /// <param name="msg">出错信息</param>
        public JYDriverException(int errorCode, string msg, params object[] args)
            : this(args == null || args.Length == 0 ? msg : string.Format(msg, args), null)
        {
            // msg passes through string.Format only when args are given; otherwise it is used as is.
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// 按自定义错误信息及内部异常类型构造异常
        /// </summary>
        /// <param name="msg">出错信息</param>
        /// <param name="innerException">内部异常类型</param>
        public JYDriverException(string msg, Exception innerException)
            : base(msg, innerException)
        {
        }
    }
}
