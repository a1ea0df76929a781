/*
 * Holds the port number of one channel; only code inside this assembly can construct one.
 */
namespace ZALLENOR
{
    public sealed class DOChannel
    {
        public int PortNum { get; set; }

        internal DOChannel(int portNum)
        {
            PortNum = portNum;
        }
    }
}
