namespace ObroTix
{
    /// <summary>
    /// 驱动函数操作错误码
    /// </summary>
    public static class SolbeNorCode
    {
        public static int NoError = 0;
        public static int ErrorParam = -10002;
        public static int IncorrectCallOrder = -10003;
        public static int UserBufferError = -10005;
        public static int BufferOverflow = -10006;
        public static int BufferSetupFailed = -10009;
    }
}
