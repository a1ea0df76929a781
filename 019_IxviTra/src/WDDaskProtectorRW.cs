// 015 JalnoTia checks its card with WDDaskProtectorRW98x4, which stays internal.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("JalnoTia")]

namespace IxviTra
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Base for card checks. ReadCheckCode registers the card, then reads a constant block, a
    /// serial block and a two-byte check value through the subclass's ReadEEPROM. It accepts the
    /// card only if the hash of the first two blocks, XORed with the card type, equals the check
    /// value.
    /// </summary>
    internal abstract class WDDaskProtectorRW
    {
        /// <summary>
        /// ReadCheckCode reads its layout from these fields. Subclasses that declare fields with
        /// the same names hide them, so their constructors must copy values here, or ReadCheckCode
        /// sees the defaults (0, and 2 for the check count).
        /// </summary>
        internal byte EERPOMConstStartAddress;
        internal byte EEPROMConstEndAddress;
        internal byte EEPROMSNStartAddress;
        internal byte EEPROMSNEndAddress;
        internal byte EEPROMConstCount;
        internal byte EEPROMSNCount;
        internal byte EEPROMCheckStartAddress;
        internal byte EEPROMCheckCount = 2;
        /// <summary>
        /// Each native entry point is bound twice, to WD-Dask.dll and to WD-Dask64.dll. The
        /// wrappers below pick one by Environment.Is64BitProcess, so the DLL matching the process
        /// bitness must be loadable.
        /// </summary>
        [DllImport("WD-Dask.dll", EntryPoint="WD_Register_Card")]
        private static extern short WD_Register_Card_X86(ushort CardType, ushort card_num);
        [DllImport("WD-Dask.dll", EntryPoint="WD_Release_Card")]
        private static extern short WD_Release_Card_X86(ushort CardNumber);
        [DllImport("WD-Dask64.dll", EntryPoint="WD_Register_Card")]
        private static extern short WD_Register_Card_X64(ushort CardType, ushort card_num);
        [DllImport("WD-Dask64.dll", EntryPoint="WD_Release_Card")]
        private static extern short WD_Release_Card_X64(ushort CardNumber);
        internal abstract byte ReadEEPROM(ushort wCardNumber, byte starting, byte numberOfElements, out byte[] readBytes);
        protected static short WD_Register_Card(ushort CardType, ushort card_num)
        {
            if (Environment.Is64BitProcess)
            {
                return WD_Register_Card_X64(CardType, card_num);
            }
            return WD_Register_Card_X86(CardType, card_num);
        }

        protected static short WD_Release_Card(ushort CardNumber)
        {
            if (Environment.Is64BitProcess)
            {
                return WD_Release_Card_X64(CardNumber);
            }
            return WD_Release_Card_X86(CardNumber);
        }

        public virtual ushort ReadCheckCode(ushort cardType, ushort cardNum)
        {
            short num = 0;
            ushort wCardNumber = 0;
            ushort num3 = 0;
            // A negative result means no card was registered. Otherwise the result is the handle
            // used for every later read and for the release.
            num = WD_Register_Card(cardType, cardNum);
            if (num < 0)
            {
                throw new Exception("未找到指定硬件！");
            }
            wCardNumber = (ushort) num;
            try
            {
                // Holds the constant block followed by the serial block. Its size comes from the
                // same counts passed to ReadEEPROM, which returns arrays of exactly those lengths.
                byte[] dst = new byte[this.EEPROMConstCount + this.EEPROMSNCount];
                byte[] src = null;
                num = this.ReadEEPROM(wCardNumber, this.EERPOMConstStartAddress, this.EEPROMConstCount, out src);
                if (num < 0)
                {
                    throw new Exception("读取保护信息失败！");
                }
                Array.Copy(src, 0, dst, 0, src.Length);
                byte[] buffer3 = null;
                num = this.ReadEEPROM(wCardNumber, this.EEPROMSNStartAddress, this.EEPROMSNCount, out buffer3);
                if (num < 0)
                {
                    throw new Exception("读取保护信息失败！");
                }
                Array.Copy(buffer3, 0, dst, src.Length, buffer3.Length);
                byte[] buffer4 = null;
                num = this.ReadEEPROM(wCardNumber, this.EEPROMCheckStartAddress, this.EEPROMCheckCount, out buffer4);
                if (num < 0)
                {
                    throw new Exception("读取保护信息失败！");
                }
                // Example: a hash of 0x1234 with cardType 0x0002 gives 0x1236. The check bytes
                // must then hold buffer4[0] = 0x36 and buffer4[1] = 0x12, low byte first.
                num3 = HashCalculator.GetHashCode(dst);
                num3 = (ushort) (num3 ^ cardType);
                if ((buffer4[1] != ((byte) ((num3 >> 8) & 0xff))) || (buffer4[0] != ((byte) (num3 & 0xff))))
                {
                    throw new Exception("Not support device!");
                }
            }
            finally
            {
                // Runs on success and after any exception thrown once registration succeeded, so
                // the handle is released on every path out of the try block.
                WD_Release_Card(wCardNumber);
            }
            return num3;
        }
    }
}
