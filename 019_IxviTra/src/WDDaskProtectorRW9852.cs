/*
 * Reads one card model's check data byte by byte through an I2C EEPROM call, for the inherited
 * ReadCheckCode. The constructor fixes the layout: the constant and serial blocks both cover
 * 0xE0–0xEF, 16 bytes each, and the check value sits at 240 (0xF0). As a result, the 32-byte hash
 * input is the same 16 bytes read twice.
 */
namespace IxviTra
{
    using System;
    using System.Runtime.InteropServices;

    internal class WDDaskProtectorRW9852 : WDDaskProtectorRW
    {
        [DllImport("WD-Dask.dll", EntryPoint="P9842_I2C_EERead")]
        private static extern uint P9842_I2C_EERead_X86(ushort wCardNumber, uint eeBank, uint eeAdd);
        [DllImport("WD-Dask.dll", EntryPoint="P9842_I2C_EEWrite")]
        private static extern void P9842_I2C_EEWrite_X86(ushort wCardNumber, uint eeBank, uint eeAddr, uint eeData);
        [DllImport("WD-Dask64.dll", EntryPoint="P9842_I2C_EERead")]
        private static extern uint P9842_I2C_EERead_X64(ushort wCardNumber, uint eeBank, uint eeAdd);
        [DllImport("WD-Dask64.dll", EntryPoint="P9842_I2C_EEWrite")]
        private static extern void P9842_I2C_EEWrite_X64(ushort wCardNumber, uint eeBank, uint eeAddr, uint eeData);
        /// <summary>
        /// Always reads bank 0 and keeps only the low 8 bits of the 32-bit result.
        /// </summary>
        private static byte P9842_I2C_EERead(ushort wCardNumber, byte eeAddr)
        {
            if (Environment.Is64BitProcess)
            {
                return (byte) (P9842_I2C_EERead_X64(wCardNumber, 0, (uint) eeAddr) & 0xff);
            }
            return (byte) (P9842_I2C_EERead_X86(wCardNumber, 0, (uint) eeAddr) & 0xff);
        }

        private static void P9842_I2C_EEWrite(ushort wCardNumber, byte eeAddr, byte eeData)
        {
            if (Environment.Is64BitProcess)
            {
                P9842_I2C_EEWrite_X64(wCardNumber, 0, (uint) eeAddr, eeData);
            }
            else
            {
                P9842_I2C_EEWrite_X86(wCardNumber, 0, (uint) eeAddr, eeData);
            }
        }
        /// <summary>
        /// These fields hide the base fields of the same names, and the base method reads only its
        /// own copies.
        /// </summary>
        internal byte EERPOMConstStartAddress = 0xe0;
        internal byte EEPROMConstEndAddress = 0xef;
        internal byte EEPROMConstCount;
        internal byte EEPROMSNStartAddress = 0xe0;
        internal byte EEPROMSNEndAddress = 0xef;
        internal byte EEPROMSNCount;
        internal byte EEPROMCheckStartAddress = 240;
        internal byte EEPROMCheckCount = 2;

        public WDDaskProtectorRW9852()
        {
            // 0xEF − 0xE0 + 1 = 16. The cast to byte would wrap if an end address were below its
            // start.
            this.EEPROMConstCount = (byte) ((this.EEPROMConstEndAddress - this.EERPOMConstStartAddress) + 1);
            this.EEPROMSNCount = (byte) ((this.EEPROMSNEndAddress - this.EEPROMSNStartAddress) + 1);
            // Copying into base is what makes this layout visible to the inherited ReadCheckCode.
            base.EEPROMCheckCount = this.EEPROMCheckCount;
            base.EEPROMCheckStartAddress = this.EEPROMCheckStartAddress;
            base.EEPROMConstCount = this.EEPROMConstCount;
            base.EEPROMConstEndAddress = this.EEPROMConstEndAddress;
            base.EEPROMSNCount = this.EEPROMSNCount;
            base.EEPROMSNEndAddress = this.EEPROMSNEndAddress;
            base.EEPROMSNStartAddress = this.EEPROMSNStartAddress;
            base.EERPOMConstStartAddress = this.EERPOMConstStartAddress;
        }

        internal override byte ReadEEPROM(ushort wCardNumber, byte starting, byte numberOfElements, out byte[] readBytes)
        {
            byte num = numberOfElements;
            int index = 0;
            readBytes = new byte[num];
            // numberOfElements is a byte, so this rejects only 0. The empty array is already
            // assigned to readBytes before the throw.
            if (num <= 0)
            {
                throw new Exception("length must be greater than 0.");
            }
            for (index = 0; index < num; index++)
            {
                // The sum is cast to byte, so an address range running past 0xFF wraps to 0x00.
                readBytes[index] = P9842_I2C_EERead(wCardNumber, (byte) (starting + ((byte) index)));
            }
            // Returns the number of bytes read, which is never negative, so the caller's status
            // checks pass whenever no exception is thrown.
            return (byte) index;
        }
    }
}
