/*
 * Driver error codes as negative int constants from -10001 to -10008, with 0 meaning no error.
 */
namespace OBNORIA
{
    /// <summary>
    /// 驱动函数操作错误码. Constants, as ThrowException switches on them.
    /// </summary>
    internal static class SolbeNorCode
    {
        public const int NoError = 0;
        public const int TimeOut = -10001;
        public const int ErrorParam = -10002;
        public const int IncorrectCallOrder = -10003;
        public const int CannotCall = -10004;
        public const int UserBufferError = -10005;
        public const int BufferOverflow = -10006;
        public const int BufferDownflow = -10007;
        public const int HardwareResourceReserved = -10008;
    }
}
