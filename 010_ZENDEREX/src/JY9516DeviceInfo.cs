using System;
using System.Runtime.InteropServices;

namespace ZENDEREX
{
    public sealed class JY9516DeviceInfo : IComparable<JY9516DeviceInfo>
    {
        #region private fields
        private FirmDriveInfo _firmDriveInfo;
        #endregion

        #region private methods
        /// <summary>
        /// Copies the first SizeOf(T) bytes of the buffer. A shorter buffer makes Marshal.Copy
        /// throw.
        /// </summary>
        private static T ByteToStructure<T>(byte[] dataBuffer)
        {
            object structure = null;
            int size = Marshal.SizeOf(typeof(T));

            IntPtr allocIntPtr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(dataBuffer, 0, allocIntPtr, size);
                structure = Marshal.PtrToStructure(allocIntPtr, typeof(T));
            } finally
            {
                Marshal.FreeHGlobal(allocIntPtr);
            }
            return (T)structure;
        }
        #endregion

        #region internal methods
        /// <summary>
        /// Initializes a new instance of the <see cref="JY9516DeviceInfo"/> class.
        /// Get device information of the opened device.
        /// </summary>
        internal JY9516DeviceInfo(IntPtr hDevice)
        {
            // The buffer is sized to exactly one FirmDriveInfo, so ByteToStructure reads it whole.
            var infoBytes = new byte[Marshal.SizeOf(typeof(FirmDriveInfo))];
            var result = JY9516Import.ZENDEREX_GetDeviceInfo(hDevice, infoBytes);
            if (result != SolbeNor.Success)
            {
                throw new Exception(SolbeNor.GetErrorCodeMessage(result, System.Reflection.MethodInfo.GetCurrentMethod()));
            }

            this._firmDriveInfo = ByteToStructure<FirmDriveInfo>(infoBytes);
        }

        internal JY9516DeviceInfo(FirmDriveInfo info)
        {
            this._firmDriveInfo = info;
        }
        #endregion

        #region public properties

        /// <summary>
        /// Gets the product ID of the device.
        /// </summary>
        public int PID
        {
            get
            {
                return this._firmDriveInfo.PID;
            }
        }

        /// <summary>
        /// Get the chassis slot number
        /// </summary>
        public int SlotNum
        {
            get
            {
                return this._firmDriveInfo.slotNum;
            }
        }

        /// <summary>
        /// Gets the alias name of the device
        /// </summary>
        public string AliasName
        {
            get
            {
                return this._firmDriveInfo.aliasName;
            }
        }

        /// <summary>
        /// Gets the serial number of the device
        /// </summary>
        public string SN
        {
            get
            {
                return this._firmDriveInfo.serialNumber;
            }
        }

        /// <summary>
        /// Get the hardware version of the device
        /// </summary>
        public int HardwareVersion
        {
            get
            {
                // Drops the first character and parses the rest. For example, "A2" gives 2. Text
                // that is not numeric gives -1, and an empty string throws in Remove.
                if (int.TryParse(this._firmDriveInfo.HardwareVer.Remove(0, 1), out int result))
                {
                    return result;
                }
                return -1;
            }
        }

        /// <summary>
        /// Get the firmware version of the device as an integer, or -1 when it cannot be parsed.
        /// </summary>
        internal int FirmwareVersionInt
        {
            get
            {
                // Parsed the same way as the hardware version. The result is compared against
                // CompatibleFirmware as an integer.
                if (int.TryParse(this._firmDriveInfo.FirmwareVer.Remove(0, 1), out int result))
                {
                    return result;
                }
                return -1;
            }
        }

        /// <summary>
        /// Get the firmware version of the device
        /// </summary>
        public string FirmwareVersion
        {
            get
            {
                // A -1 has every bit set, so it formats as v3.7.7.
                var versionInt = this.FirmwareVersionInt;
                return string.Format("v{0}.{1}.{2}",
                    (versionInt & 0b11000000) >> 6,
                    (versionInt & 0b00111000) >> 3,
                    (versionInt & 0b00000111));

            }
        }

        /// <summary>
        /// Indicates whether the device is plugged in PXIe port.
        /// </summary>
        internal bool IsPXIeDevice
        {
            get
            {
                // An exact, case-sensitive comparison.
                return this._firmDriveInfo.PlatformType == "PXIe";
            }
        }

        /// <summary>
        /// Gets a value indicates whether current device is support IEPE.
        /// </summary>
        public bool IEPEAvailable
        {
            get
            {
                // These three PIDs report no IEPE support; every other PID reports support.
                if (
                    this.PID == 0xF516 ||
                    this.PID == 0xE516 ||
                    this.PID == 0xFB16)
                {
                    return false;
                }

                return true;
            }
        }
        #endregion
        public int CompareTo(JY9516DeviceInfo other)
        {
            // A null other sorts before this one. A null AliasName on this instance throws.
            if (other == null)
                return 1;
            else
                return this.AliasName.CompareTo(other.AliasName);
        }
    }
}
