/*
 * Plain holder pairing a port number, line number and row index.
 */
namespace JalvaVio.DIO
{
    public class DIOPortLine
    {
        public int PortNum { get; set; }

        public int LineNum { get; set; }

        public int RowIndex { get; set; }
    }
}
