/*
 * Reduces a byte array to 16 bits by taking its MD5 digest and running a CRC-16 over those 16
 * bytes, using a 0xFFFF start value and the reflected 0xA001 polynomial.
 */
using System.Security.Cryptography;

namespace JalnoTia
{
    static class HashCalculator
    {
        static ushort CRC16(byte[] data)
        {
            int size = data.Length;
            // An empty array returns 0 without running the CRC. GetHashCode never reaches this
            // branch, because an MD5 digest is always 16 bytes.
            if (size > 0)
            {
                ushort crc = 0xFFFF;
                for (int i = 0; i < size; i++)
                {
                    crc ^= data[i];

                    for (int j = 0; j < 8; j++)
                    {
                        crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                    }
                }

                return crc;
            }
            return 0;
        }

        public static ushort GetHashCode(byte[] data)
        {
            MD5CryptoServiceProvider md5CSP = new MD5CryptoServiceProvider();
            byte[] hash = md5CSP.ComputeHash(data);
            return CRC16(hash);
        }
    }
}
