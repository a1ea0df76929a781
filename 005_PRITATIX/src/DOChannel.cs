/*
 * Holds one digital output port number; only this assembly can construct it.
 */
namespace PRITATIX
{
    public sealed class DOChannel
    {
        
        public int PortNum { set; get; }

        internal DOChannel(int portNum)
        {
            this.PortNum = portNum;
        }
    }
}
