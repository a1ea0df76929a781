/*
 * Reads one card model's check data, whose EEPROM returns 32-bit words, for the inherited
 * ReadCheckCode. The constant block spans 0x00–0x1F (32 bytes), the serial block 0x74–0x7F (12
 * bytes), and the check value is two bytes at 0x70, so the hash covers 44 bytes. ReadEEPROM
 * unpacks each word into up to four bytes in a fixed order.
 */
namespace IxviTra
{
    using System;
    using System.Runtime.InteropServices;

    internal class WDDaskProtectorRW98x6 : WDDaskProtectorRW
    {
        /// <summary>
        /// These fields hide the base fields. The constructor copies them into base so the
        /// inherited ReadCheckCode uses this layout.
        /// </summary>
        internal byte EERPOMConstStartAddress;
        internal byte EEPROMConstEndAddress = 0x1f;
        internal byte EEPROMConstCount = 0;
        [DllImport("WD-Dask.dll", EntryPoint="WD_Set_EEPROM_Data")]
        private static extern short WD_Set_EEPROM_Data_X86(ushort wCardNumber, byte offset, uint eData);
        [DllImport("WD-Dask.dll", EntryPoint="WD_Get_EEPROM_Data")]
        private static extern short WD_Get_EEPROM_Data_X86(ushort wCardNumber, byte offset, ref uint eData);
        [DllImport("WD-Dask64.dll", EntryPoint="WD_Set_EEPROM_Data")]
        private static extern short WD_Set_EEPROM_Data_X64(ushort wCardNumber, byte offset, uint eData);
        [DllImport("WD-Dask64.dll", EntryPoint="WD_Get_EEPROM_Data")]
        private static extern short WD_Get_EEPROM_Data_X64(ushort wCardNumber, byte offset, ref uint eData);
        internal static short WD_Set_EEPROM_Data(ushort wCardNumber, byte offset, uint eData)
        {
            if (Environment.Is64BitProcess)
            {
                return WD_Set_EEPROM_Data_X64(wCardNumber, offset, eData);
            }
            return WD_Set_EEPROM_Data_X86(wCardNumber, offset, eData);
        }

        internal static short WD_Get_EEPROM_Data(ushort wCardNumber, byte offset, ref uint eData)
        {
            if (Environment.Is64BitProcess)
            {
                return WD_Get_EEPROM_Data_X64(wCardNumber, offset, ref eData);
            }
            return WD_Get_EEPROM_Data_X86(wCardNumber, offset, ref eData);
        }
        internal byte EEPROMSNStartAddress = 0x74;
        internal byte EEPROMSNEndAddress = 0x7f;
        internal byte EEPROMSNCount = 0;
        internal byte EEPROMCheckStartAddress = 0x70;
        internal byte EEPROMCheckCount = 2;

        public WDDaskProtectorRW98x6()
        {
            // 0x1F − 0x00 + 1 = 32, and 0x7F − 0x74 + 1 = 12.
            this.EEPROMConstCount = (byte) ((this.EEPROMConstEndAddress - this.EERPOMConstStartAddress) + 1);
            this.EEPROMSNCount = (byte) ((this.EEPROMSNEndAddress - this.EEPROMSNStartAddress) + 1);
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
            uint eData = 0;
            ushort num3 = 0;
            ushort num4 = 0;
            int num5 = 0;
            int num6 = 0;
            byte num7 = 0;
            readBytes = new byte[num];
            // Number of words to read: a quarter of the byte count, but at least one. That is 8
            // words for 32 bytes, 3 for 12 bytes and 1 for the 2 check bytes.
            num = (byte) (num / 4);
            num = (byte) ((num > 0) ? num : 1);
            num5 = 0;
            while (num5 < num)
            {
                // Word offsets step by 2 from starting, e.g. 0, 2, 4 … 14 for the constant block.
                // The returned status is not examined.
                WD_Get_EEPROM_Data(wCardNumber, (byte) (starting + (2 * num5)), ref eData);
                num3 = (ushort) (eData & ((uint) 0xffff));
                num4 = (ushort) ((eData >> 0x10) & 0xffff);
                // Bytes come out high half first, each half low byte first. For example, word
                // 0xAABBCCDD yields 0xBB, 0xAA, 0xDD, 0xCC.
                num7 = (byte) (num4 & 0xff);
                readBytes[num6] = num7;
                num6++;
                // Stops as soon as numberOfElements bytes are filled, so the 2-byte check read
                // takes only the high half of its word.
                if (num6 >= numberOfElements)
                {
                    break;
                }
                num7 = (byte) ((num4 >> 8) & 0xff);
                readBytes[num6] = num7;
                num6++;
                if (num6 >= numberOfElements)
                {
                    break;
                }
                num7 = (byte) (num3 & 0xff);
                readBytes[num6] = num7;
                num6++;
                if (num6 >= numberOfElements)
                {
                    break;
                }
                num7 = (byte) ((num3 >> 8) & 0xff);
                readBytes[num6] = num7;
                num6++;
                num5++;
            }
            // Returns the number of bytes filled. For the check read this is 2, and the first of
            // those bytes is the one the base class compares with the hash's low byte.
            return (byte) num6;
        }
    }
}
