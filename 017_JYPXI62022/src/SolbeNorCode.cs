/*
 * Turns the needed JYDriverExceptionPublic members into int constants, so they can be compared
 * with integer codes or used as switch cases without a cast each time.
 */
namespace JYPXI62022
{
    /// <summary>
    /// 错误代码：NoError为0，其余与JYDriverExceptionPublic中同名的值相同。
    /// </summary>
    internal static class SolbeNorCode
    {
        public const int NoError = 0;
        public const int ErrorParam = (int)JYDriverExceptionPublic.ErrorParam;
        public const int CannotCall = (int)JYDriverExceptionPublic.CannotCall;
        public const int UserBufferError = (int)JYDriverExceptionPublic.UserBufferError;
        public const int HardwareResourceReserved = (int)JYDriverExceptionPublic.HardwareResourceReserved;
    }
}
