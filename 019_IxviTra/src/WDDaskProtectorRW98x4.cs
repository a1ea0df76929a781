/*
 * Checks a card model whose check value comes from its serial number, not from bytes read through
 * ReadEEPROM. ReadCheckCode is replaced: it reads the serial number twice, joins both reads,
 * hashes them, XORs the result with the card type and compares it with a 16-bit word read from the
 * EEPROM. The override neither registers nor releases a card. ReadEEPROM throws, so the inherited
 * check path cannot run on this class.
 */
namespace IxviTra
{
    using System;
    using System.Runtime.InteropServices;

    internal class WDDaskProtectorRW98x4 : WDDaskProtectorRW
    {
        [DllImport("WD-Dask.dll", EntryPoint="WD_GetSerialNumber")]
        private static extern short WD_GetSerialNumber_X86(ushort wCardNumber, byte[] SN, byte numToRead, out byte readCnt);
        [DllImport("WD-Dask.dll", EntryPoint="I2C_EEWriteEx3")]
        private static extern void I2C_EEWriteEx3_X86(ushort wCardNumber, uint ee_bank, uint banksize, uint ee_addr, uint ee_data, uint data_width);
        [DllImport("WD-Dask.dll", EntryPoint="I2C_EEReadEx3")]
        private static extern uint I2C_EEReadEx3_X86(ushort wCardNumber, uint ee_bank, uint banksize, uint ee_addr, uint data_width);
        [DllImport("WD-Dask64.dll", EntryPoint="WD_GetSerialNumber")]
        private static extern short WD_GetSerialNumber_X64(ushort wCardNumber, byte[] SN, byte numToRead, out byte readCnt);
        [DllImport("WD-Dask64.dll", EntryPoint="I2C_EEWriteEx3")]
        private static extern void I2C_EEWriteEx3_X64(ushort wCardNumber, uint ee_bank, uint banksize, uint ee_addr, uint ee_data, uint data_width);
        [DllImport("WD-Dask64.dll", EntryPoint="I2C_EEReadEx3")]
        private static extern uint I2C_EEReadEx3_X64(ushort wCardNumber, uint ee_bank, uint banksize, uint ee_addr, uint data_width);
        private static short WD_GetSerialNumber(ushort wCardNumber, byte[] SN, byte numToRead, out byte readCnt)
        {
            if (Environment.Is64BitProcess)
            {
                return WD_GetSerialNumber_X64(wCardNumber, SN, numToRead, out readCnt);
            }
            return WD_GetSerialNumber_X86(wCardNumber, SN, numToRead, out readCnt);
        }

        private static void I2C_EEWriteEx3(ushort wCardNumber, uint ee_bank, uint banksize, uint ee_addr, uint ee_data, uint data_width)
        {
            if (Environment.Is64BitProcess)
            {
                I2C_EEWriteEx3_X64(wCardNumber, ee_bank, banksize, ee_addr, ee_data, data_width);
            }
            else
            {
                I2C_EEWriteEx3_X86(wCardNumber, ee_bank, banksize, ee_addr, ee_data, data_width);
            }
        }

        private static uint I2C_EEReadEx3(ushort wCardNumber, uint ee_bank, uint banksize, uint ee_addr, uint data_width)
        {
            if (Environment.Is64BitProcess)
            {
                return I2C_EEReadEx3_X64(wCardNumber, ee_bank, banksize, ee_addr, data_width);
            }
            return I2C_EEReadEx3_X86(wCardNumber, ee_bank, banksize, ee_addr, data_width);
        }
        /// <summary>
        /// Hides the base field. Ten bytes per serial read give a 20-byte hash input.
        /// </summary>
        internal byte EEPROMSNCount = 10;
        /// <summary>
        /// Offset and start are added to form the EEPROM address of the check word: 1280 + 8 =
        /// 1288.
        /// </summary>
        internal short EEPROMCheckOffset = 1280;
        internal byte EEPROMCheckStartAddress = 8;
        internal byte EEPROMCheckCount = 2;

        public WDDaskProtectorRW98x4()
        {
            // Only these counts are copied to the base fields. The base addresses stay 0, which
            // this class never uses because it overrides ReadCheckCode.
            base.EEPROMCheckCount = this.EEPROMCheckCount;
            this.EEPROMConstCount = this.EEPROMConstCount;
            base.EEPROMSNCount = this.EEPROMSNCount;
        }

        public override ushort ReadCheckCode(ushort cardType, ushort cardNum)
        {
            ushort num = 0;
            ushort num2 = 0;
            // The card type value is what gets passed as the card number to the native calls
            // below.
            num = cardType;
            byte[] dst = new byte[this.EEPROMSNCount * 2];
            byte[] src = new byte[this.EEPROMSNCount];
            byte readCnt = 0;
            // A negative status from either read throws. readCnt, the byte count the call reports,
            // is not checked, so dst is filled from the whole src buffer.
            if (WD_GetSerialNumber(num, src, this.EEPROMSNCount, out readCnt) < 0)
            {
                throw new Exception("内部读取错误1！");
            }
            Array.Copy(src, 0, dst, 0, src.Length);
            if (WD_GetSerialNumber(num, src, this.EEPROMSNCount, out readCnt) < 0)
            {
                throw new Exception("内部读取错误2！");
            }
            Array.Copy(src, 0, dst, src.Length, src.Length);
            num2 = HashCalculator.GetHashCode(dst);
            num2 = (ushort) (num2 ^ cardType);
            // Reads one value of data_width 2 from bank 0 at address 1288 with bank size 0xD0. The
            // cast keeps its low 16 bits, which must exactly equal the XORed hash.
            if (((ushort) I2C_EEReadEx3(num, 0, 0xd0, (uint) (this.EEPROMCheckOffset + this.EEPROMCheckStartAddress), 2)) != num2)
            {
                throw new Exception("Not support device!");
            }
            return num2;
        }

        internal override byte ReadEEPROM(ushort wCardNumber, byte starting, byte numberOfElements, out byte[] readBytes)
        {
            throw new NotSupportedException();
        }
    }
}
