/*
 * Rejects a device whose firmware or hardware version is not in the driver's allow-lists, throwing
 * an InitializeFailed exception that lists the accepted versions. Firmware is checked first, so a
 * device that fails both checks reports only the firmware mismatch.
 */
using System;
using System.Linq;

namespace ZENDEREX
{
    internal static class CompatibilityCheck
    {
        /// <summary>
        /// Generate the firmware version string by the integer number version data.
        /// </summary>
        private static string VersionInt2Str(int versionInt)
        {
            // The packed byte splits into bits 7-6, 5-3 and 2-0; for example, 0b10011101 gives 2,
            // 3 and 5, which formats as "v2.3.5".
            return string.Format("v{0}.{1}.{2}",
                (versionInt & 0b11000000) >> 6,
                (versionInt & 0b00111000) >> 3,
                (versionInt & 0b00000111));
        }

        /// <summary>
        /// The firmware version that the current driver support to run.
        /// </summary>
        public static int[] CompatibleFirmware = new int[1]
            {
                0b01010011
            };

        /// <summary>
        /// The hardware version that the current driver support to run.
        /// </summary>
        public static int[] CompatibleHardware = new int[4]
            {
                0,
                1,
                2,
                3
            };

        public static void Check(JY9516DeviceInfo deviceInfo)
        {
            // A firmware version that cannot be parsed reads as -1, which is not in the list, so
            // it fails here.
            if (!CompatibleFirmware.Contains(deviceInfo.FirmwareVersionInt))
            {
                string errMsg = string.Format("The ZENDEREX driver being used now is not compatible with the firmware of the device, please use JYDM to update the firmware. 正在使用的JY9516驱动与当前设备的固件不兼容，请使用JYDM更新固件。");
                string availabeVersion = "Compatible firmware versions include: ";
                foreach (var firwareInt in CompatibleFirmware)
                {
                    availabeVersion += string.Format("{0},", VersionInt2Str(firwareInt));
                }

                // Drops the comma left after the last listed version.
                availabeVersion = availabeVersion.Substring(0, availabeVersion.Length - 1);
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, errMsg + availabeVersion);
            }

            // Hardware versions are compared as plain numbers but shown with an "A" prefix; a
            // failed parse gives -1, which fails this check.
            if (!CompatibleHardware.Contains(deviceInfo.HardwareVersion))
            {
                string errMsg = string.Format("The ZENDEREX driver being used now is not compatible with this device. 正在使用的JY9516驱动与当前设备硬件不兼容。");
                string availabeVersion = "Compatible hardware versions include: ";
                foreach (var hardwareV in CompatibleHardware)
                {
                    availabeVersion += string.Format("A{0},", hardwareV);
                }

                availabeVersion = availabeVersion.Substring(0, availabeVersion.Length - 1);
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, errMsg + availabeVersion);
            }
        }
    }
}
