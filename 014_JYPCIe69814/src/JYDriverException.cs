/*
 * Defines a driver exception that carries an integer code and, when built from a
 * JYDriverExceptionPublic value, that enum value too; the enum constructors chain down to the
 * message constructor, each level setting one field.
 */
using System;

namespace JYPCIe69814
{
	public sealed class JYDriverException : System.ApplicationException
	{
		public int ErrorCode;

		public JYDriverExceptionPublic ExceptionName;

		/// <summary>
		/// ExceptionName keeps its default here, so only ErrorCode identifies the failure.
		/// </summary>
		public JYDriverException(int errorCode): base("Driver internal error, " + "ErrorCode=" + errorCode)
		{
			this.ErrorCode = errorCode;
		}

		public JYDriverException(JYDriverExceptionPublic exceptionCode): this(exceptionCode, "Driver exception, " + string.Concat("ExceptionName=", Enum.GetName(typeof(JYDriverExceptionPublic), exceptionCode)), new object[0])
		{
		}

		public JYDriverException(string msg, JYDriverExceptionPublic exceptionCode): this(exceptionCode, msg, new object[0])
		{
		}

		public JYDriverException(JYDriverExceptionPublic exceptionCode, string msg, params object[] args): this((int)exceptionCode, msg, args)
		{
			this.ExceptionName = exceptionCode;
		}

		/// <summary>
		/// The message always goes through string.Format, even with no args, so any literal braces
		/// in msg must be doubled.
		/// </summary>
		public JYDriverException(int errorCode, string msg, params object[] args): this(string.Format(msg, args), null)
		{
			this.ErrorCode = errorCode;
		}

		public JYDriverException(string msg, Exception innerException): base(msg, innerException)
		{
		}

		public JYDriverException FollowingException
		{
			get;
			set;
		}
	}
}
