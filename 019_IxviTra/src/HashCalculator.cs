/*
 * Reduces any byte array to a 16-bit value: GetHashCode hashes the input with MD5 and then runs
 * the private CRC16 over the 16-byte digest.
 */
using System;
using System.Security.Cryptography;

namespace IxviTra
{
    static class HashCalculator
    {
        /// <summary>
        /// Reflected CRC-16 with start value 0xFFFF, polynomial 0xA001 and no final XOR, the Modbus
        /// parameters.
        /// </summary>
        static UInt16 CRC16(byte[] data)
        {
            int NbByte = data.Length;

            if(NbByte > 0)
            {
                UInt16 wCRCWord = 0xFFFF;    //CRC-16为0xFFFF，CRC-32为0xFFFFFFFF
                for(int i = 0; i < NbByte; ++ i)
                {
                    wCRCWord ^= (byte)data[i];

                    for(int j = 0; j < 8; ++ j)
                    {
                        // Each byte is XORed into the low end, then shifted out bit by bit,
                        // folding in the polynomial whenever a 1 drops off.
                        if ((wCRCWord & 0x0001) != 0) //如果最低位为1
                            wCRCWord = (UInt16)((wCRCWord >> 1) ^ 0xA001);
                        else
                            wCRCWord = (UInt16)(wCRCWord >> 1);
                    }
                }

                return wCRCWord;
            }

            // An empty array yields 0, not 0xFFFF; GetHashCode never gets here because the digest
            // is always 16 bytes.
            return 0;
        }

        public static UInt16 GetHashCode(byte[] data)
        {
            MD5CryptoServiceProvider md5CSP = new MD5CryptoServiceProvider();

            byte[] outputByte= md5CSP.ComputeHash(data);  //返回长度为16字节的byte数组

            UInt16 crc16code = CRC16(outputByte);

            return crc16code;
        }
    }
}
