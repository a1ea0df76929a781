using System;

namespace SOLLEREL
{
    /// <summary>
    /// JY6302异常. 对于驱动中的错误，引发该异常；
    /// 对于由外部传入的(例如JY6302接口函数调用返回值)，引发该异常。
    /// </summary>
    public sealed class JYDriverException : System.ApplicationException
    {
        /// <summary>
        /// JY6302产生的错误码
        /// </summary>
        public Int32 ErrorCode;

        /// <summary>
        /// 获取或设置后续的异常。
        /// </summary>
        public JYDriverException FollowingException { get; set; }

        /// <summary>
        /// 异常描述
        /// </summary>
        public JYDriverExceptionPublic ExceptionName = JYDriverExceptionPublic.Unknown;

        /// <summary>
        /// 初始化一个新的实例。
        /// </summary>
        /// <param name="errorCode">JYDriverException的错误码</param>
        public JYDriverException(Int32 errorCode) : base("Driver internal error, ErrorCode=" + errorCode.ToString())
        {
            // ExceptionName stays Unknown on this path.
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// 初始化一个新的实例。
        /// </summary>
        /// <param name="exceptionCode">JYDriverException的错误码</param>
        public JYDriverException(JYDriverExceptionPublic exceptionCode)
            : this(exceptionCode, "Driver exception, ExceptionName=" + Enum.GetName(typeof(JYDriverExceptionPublic), exceptionCode))
        {
        }

        /// <summary>
        /// 初始化一个新的实例。
        /// </summary>
        /// <param name="msg">异常描述</param>
        /// <param name="exceptionCode">JYDriverException的错误码</param>
        public JYDriverException(string msg, JYDriverExceptionPublic exceptionCode)
            : this(exceptionCode, msg)
        {
        }

        /// <summary>
        /// 初始化一个新的实例。
        /// </summary>
        /// <param name="exceptionCode">JYDriverException的错误码</param>
        /// <param name="msg">异常描述</param>
        /// <param name="args">异常发生时附带的参数</param>
        public JYDriverException(JYDriverExceptionPublic exceptionCode, string msg, params object[] args)
            : this((Int32)exceptionCode,msg,args)
        {
            // The chain runs through the Int32 constructor down to the (msg, null) base, so
            // ErrorCode is the enum's numeric value. ExceptionName is set afterwards because that
            // path leaves it Unknown.
            this.ExceptionName = exceptionCode;
        }

        /// <summary>
        /// 初始化一个新的实例。
        /// </summary>
        /// <param name="errorCode">错误码</param>
        /// <param name="msg">异常描述</param>
        /// <param name="args">异常发生时附带的参数</param>
        public JYDriverException(Int32 errorCode, string msg, params object[] args)
            : this(args == null || args.Length == 0 ? msg : String.Format(msg, args), null)
        {
            // msg goes through String.Format only when args are given; otherwise it is used as is.
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// 初始化一个新的实例。
        /// </summary>
        /// <param name="msg">异常描述</param>
        /// <param name="innerException">内部异常对象</param>
        public JYDriverException(string msg, Exception innerException)
            : base(msg, innerException)
        {
        }
    }
}
