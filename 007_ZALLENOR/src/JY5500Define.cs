namespace ZALLENOR
{
    /// <summary>
    /// The driver's return code for success.
    /// </summary>
    public enum TER
    {
        ZALLENOR_SUCCESS = 0,
    }

    /// <summary>
    /// Return codes the device class compares against.
    /// </summary>
    public static class JYDriver
    {
        public const int SUCCESS = 0;
        public const int FAILURE = -1;
    }

    /// <summary>
    /// The six DO ports and the eight lines of each.
    /// </summary>
    public static class ZALLENOR_DO_Define
    {
        public const int Port0 = 0;
        public const int Port1 = 1;
        public const int Port2 = 2;
        public const int Port3 = 3;
        public const int Port4 = 4;
        public const int Port5 = 5;
        public const int PointNumPerPort = 8;
    }
}
