using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ZENDEREX
{
    /// <summary>
    /// Represents a ZENDEREX device.
    /// </summary>
    public class JY9516Device
    {
        #region constants and static fields
        /// <summary>
        /// The PID lists of the ZENDEREX devices that supported in the current driver module.
        /// </summary>
        static uint[] JY9516PID = new uint[]
        {
            0x00009516u, 0x0000A516u, 0x0000B516u, 0x0000F516u, 0x0000E516u, 0x0000FB16u
        };

        /// <summary>
        /// The numerical value of each range grade
        /// </summary>
        internal static double[] AIRagneGrade = new double[]
        {
            0.3125, 0.625, 1.25, 2.5, 5.0, 10.0
        };

        /// <summary>
        /// The memory size of allocated internal buffer is 512MB.
        /// </summary>
        public const ulong AIBufferSizeInBytes = 0x20000000;

        /// <summary>
        /// The maximum sampling rate of ZENDEREX is 256KHz.
        /// </summary>
        public const double MaxSampleRate = 256000d;

        /// <summary>
        /// The minimum sampling rate of ZENDEREX is 1/4096 of the max sampling rate.
        /// </summary>
        public const double MinSampleRate = MaxSampleRate / 4096d;

        /// <summary>
        /// The total number of channels in one device.
        /// </summary>
        public const int TotalNumberOfChannels = 16;

        /// <summary>
        /// The maximum input voltage is ±10V
        /// </summary>
        internal const double MaxInputVoltage = 10d;

        /// <summary>
        /// The static list of the instantiated <see cref="JY9516Device"/> object.
        /// </summary>
        private static List<JY9516Device> _listThisInst = null;
        #endregion

        #region private properties
        /// <summary>
        /// IDs of running tasks. A non-empty list marks the device as Reserved, and Release then
        /// leaves the handle open.
        /// </summary>
        private List<int> RuningTasks { get; }
        #endregion

        #region public properties
        /// <summary>
        /// Gets if the device is reserved.
        /// </summary>
        internal bool Reserved
        {
            get
            {
                return (this.RuningTasks.Count > 0);
            }
        }

        /// <summary>
        /// Gets the handle of the device.
        /// </summary>
        internal IntPtr Handle
        {
            get
            {
                return this._handle;
            }
        }

        /// <summary>
        /// Gets the ZENDEREX device information by searching from the system.
        /// </summary>
        public JY9516DeviceInfo Info
        {
            get
            {
                return this._info;
            }
        }

        /// <summary>
        /// Gets the status of the device when the device is opened.
        /// </summary>
        public DeviceStatus Status
        {
            get
            {
                return this._status;
            }
        }

        /// <summary>
        /// Gets the reference oscillator information of the device, which was created in the last open
        /// operation and saved in the <see cref="JY9516Device"/> class.
        /// </summary>
        public ReferenceClock ReferenceClock
        {
            get
            {
                return this._refClock;
            }
        }
        #endregion

        #region private fields
        private int _slotNumber = -1;
        private IntPtr _handle = IntPtr.Zero;
        private string _cardName;
        private JY9516DeviceInfo _info;
        private DeviceStatus _status;
        private ReferenceClock _refClock;
        #endregion

        #region private methods
        /// <summary>
        /// Initializes a new instance of the <see cref="JY9516Device"/> class by slot number.
        /// </summary>
        private JY9516Device(int slotNum)
        {
            IntPtr handle = IntPtr.Zero;
            int result = JY9516Import.ZENDEREX_Open(slotNum, out handle);
            if (result != 0)
            {
                // The handle stays zero, so the finalizer of this failed object skips
                // ZENDEREX_Close.
                this._handle = IntPtr.Zero;
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed,
                    SolbeNor.GetErrorCodeMessage(result, MethodInfo.GetCurrentMethod()));
            }

            this._slotNumber = slotNum;
            this._handle = handle;

            // Created before Init, so Reserved works in the finalizer even if Init or the
            // compatibility check throws afterwards.
            this.RuningTasks = new List<int>();

            this.Init();

            // Must come after Init, because Info is filled there. If the check throws, the opened
            // handle is closed only when the finalizer runs.
            CompatibilityCheck.Check(this.Info);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JY9516Device"/> class by device alias name.
        /// </summary>
        private JY9516Device(string cardName)
        {
            IntPtr handle = IntPtr.Zero;
            int result = JY9516Import.ZENDEREX_OpenByName(cardName, out handle);
            if (result != 0)
            {
                this._handle = IntPtr.Zero;
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed,
                    SolbeNor.GetErrorCodeMessage(result, MethodInfo.GetCurrentMethod()));
            }

            this._cardName = cardName;
            this._handle = handle;

            this.RuningTasks = new List<int>();

            this.Init();

            CompatibilityCheck.Check(this.Info);
        }

        /// <summary>
        /// To initialize the device.
        /// </summary>
        private void Init()
        {
            int result = 0;

            // Info, Status and ReferenceClock are built from the handle before ZENDEREX_Init.
            // ReferenceClock needs Info for the PXIe flag.
            this._info = new JY9516DeviceInfo(this._handle);
            this._status = new DeviceStatus(this._handle);
            this._refClock = new ReferenceClock(this._handle, this.Info.IsPXIeDevice);

            result = JY9516Import.ZENDEREX_Init(this._handle);
            if (result != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed,
                    SolbeNor.GetErrorCodeMessage(result, MethodInfo.GetCurrentMethod()));
            }

            //Power down the DAC to save power.
            result = JY9516Import.ZENDEREX_DAC_SetPowerDown(this._handle, true);
            if (result != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed,
                    SolbeNor.GetErrorCodeMessage(result, MethodInfo.GetCurrentMethod()));
            }

            //Set DAC output to 0V.
            result = JY9516Import.ZENDEREX_DAC_SetOutputVoltage(this._handle, 0);
            if (result != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed,
                    SolbeNor.GetErrorCodeMessage(result, MethodInfo.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Close the device instance.
        /// </summary>
        private int Release()
        {
            // Returns at once if the device is already closed or was never opened, so calling it
            // again does nothing.
            if (this._handle == IntPtr.Zero)
            {
                return 0;
            }
            int result = -1;
            // While tasks are running, the handle stays open and 0 is still returned.
            if (!this.Reserved)
            {
                result = JY9516Import.ZENDEREX_Close(this._handle);

                if (result != 0)
                {
                    throw new JYDriverException(result);
                }
                this._handle = IntPtr.Zero;
            }

            return 0;
        }

        /// <summary>
        /// Destruction of the instance of <see cref="JY9516Device"/> class, include release the native resources 
        /// associating with the device and release the control on the device. 
        /// </summary>
        ~JY9516Device()
        {
            this.Release();
        }

        /// <summary>
        /// Find out all ZENDEREX devices from the system and return there information.
        /// </summary>
        private static FirmDriveInfo[] ScanFirmDrive()
        {
            List<FirmDriveInfo> list = new List<FirmDriveInfo>();
            // One buffer of 32 entries is reused for every PID. Results are copied out before the
            // next scan overwrites it.
            IntPtr ptrInfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FirmDriveInfo)) * 32);
            foreach (var pid in JY9516PID)
            {
                // At most 32 devices are read per PID.
                var num = FirmDriveCoreImport.FirmDrive_ScanDevices(7722u, pid, ptrInfo, 32);
                if (num > 0)
                {
                    for (int i = 0; i < num; i++)
                    {
                        list.Add((FirmDriveInfo)Marshal.PtrToStructure(ptrInfo + Marshal.SizeOf(typeof(FirmDriveInfo)) * i, typeof(FirmDriveInfo)));
                    }
                }
            }
            Marshal.FreeHGlobal(ptrInfo);
            return list.ToArray();
        }
        #endregion

        #region public static methods
        /// <summary>
        /// Find out all ZENDEREX devices from the system filtering by device PID and return there information.
        /// </summary>
        public static JY9516DeviceInfo[] Scan()
        {
            var jy9516Info = ScanFirmDrive();
            List<JY9516DeviceInfo> info = new List<JY9516DeviceInfo>();
            for (int i = 0; i < jy9516Info.Length; i++)
            {
                info.Add(new JY9516DeviceInfo(jy9516Info[i]));
            }

            // Sorted by alias name through CompareTo.
            info.Sort();

            return info.ToArray();
        }

        /// <summary>
        /// Get the instance of ZENDEREX device by its slot number.
        /// </summary>
        public static JY9516Device GetInstance(int slotNum)
        {
            // Instances are cached per slot, so repeated calls share one object and handle. A
            // failed open is not cached. Lookup compares only the slot, so a device opened by name
            // is not found here.
            if (_listThisInst == null || !_listThisInst.Exists(t => t._slotNumber == slotNum))
            {
                JY9516Device newInst = null;
                try
                {
                    newInst = new JY9516Device(slotNum);
                }
                catch (Exception err)
                {
                    throw new JYDriverException(
                        string.Format("Board init failed，cardNum = {0}, Msg = {1}", slotNum, err.Message),
                        err);
                }

                if (_listThisInst == null)
                {
                    _listThisInst = new List<JY9516Device>();
                }

                _listThisInst.Add(newInst);
                return newInst;
            }
            else
            {
                return _listThisInst.Find(t => t._slotNumber == slotNum);
            }
        }

        /// <summary>
        /// Get the instance of ZENDEREX device by its alias name.
        /// </summary>
        public static JY9516Device GetInstance(string cardName)
        {
            // Lookup compares only the alias name, so a device opened by slot is not found here.
            if (_listThisInst == null || !_listThisInst.Exists(t => t._cardName == cardName))
            {
                JY9516Device newInst = null;
                try
                {
                    newInst = new JY9516Device(cardName);
                }
                catch (Exception err)
                {
                    JYLog.Print("Open device failed, cardName = {0}, Msg={1}", cardName, err.Message);
                    throw new JYDriverException(
                        string.Format("Open device failed, cardName = {0}, Msg = {1}", cardName, err.Message), err);
                }

                if (_listThisInst == null)
                {
                    _listThisInst = new List<JY9516Device>();
                }

                _listThisInst.Add(newInst);
                return newInst;
            }
            else
            {
                return _listThisInst.Find(t => t._cardName == cardName);
            }
        }

        /// <summary>
        /// Read the amplitude calibration coefficient of AI and AO from the EEPROM and refresh the 
        /// coefficient data of AI and AO in its internal buffer.
        /// </summary>
        public void RefreshCalibration()
        {
            int result = 0;

            // Clears only the valid flags for AI and DAC coefficients; it does not read any
            // coefficients here.
            result = JY9516Import.ZENDEREX_AI_ClearCalibrationCoefficientsValidFlag(this._handle);
            if (result != 0)
            {
                throw new Exception(SolbeNor.GetErrorCodeMessage(result, MethodInfo.GetCurrentMethod()));
            }

            result = JY9516Import.ZENDEREX_DAC_ClearCalibrationCoefficientsValidFlag(this._handle);
            if (result != 0)
            {
                throw new Exception(SolbeNor.GetErrorCodeMessage(result, MethodInfo.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Parse the actual sampling rate information from the sampling rate which you set.
        /// </summary>
        public static SampleInfo ParseSampleRate(double sampleRate, LPFMode filterMode)
        {
            // Only FMOD and the group delay are kept in the returned SampleInfo.
            double MCLK, FMOD, DCLK, groupDelay;
            int adcDec, fpgaDec, adcFilterType;
            bool fpgaSinc5Enabled;
            int result = JY9516Import.ZENDEREX_AI_ParseSampleRate(
                sampleRate, (int)filterMode,
                out MCLK, out FMOD, out DCLK, out adcDec, out fpgaDec,
                out adcFilterType, out fpgaSinc5Enabled, out groupDelay);
            if (result != 0)
            {
                throw new Exception(SolbeNor.GetErrorCodeMessage(result, MethodInfo.GetCurrentMethod()));
            }

            return new SampleInfo(sampleRate, filterMode, MCLK, FMOD, DCLK, adcDec, fpgaDec, (ADCFilterType)adcFilterType,
                fpgaSinc5Enabled, groupDelay);
        }
        #endregion
    }

    /// <summary>
    /// Holds the parts of the sample rate parse that callers can read.
    /// </summary>
    public sealed class SampleInfo
    {
        internal SampleInfo(double sampleRate, LPFMode filterMode,
            double mclk, double fmod, double dclk, int adcDec, int fpgaDec,
            ADCFilterType adcFilterType, bool fpgaSinc5Enabled, double groupDelay)
        {
            this.fMod = fmod;
            this.GroupDelay = groupDelay;
        }

        /// <summary>
        /// FMOD of ADC
        /// </summary>
        public double fMod { get; private set; }
        /// <summary>
        /// Delay time of one group of sampled data in the filter. 
        /// </summary>
        public double GroupDelay { get; private set; }
    }

    /// <summary>
    /// Reads board state through the handle of the device that created it.
    /// </summary>
    public sealed class DeviceStatus
    {
        #region private fields
        private IntPtr _deviceHandle;
        private double _FPGATemperature;
        #endregion
        internal DeviceStatus(IntPtr deviceHandle)
        {
            this._deviceHandle = deviceHandle;
        }

        public double Temperature
        {
            get
            {
                // Any status other than Success throws. Each read queries the driver again.
                if (JY9516Import.ZENDEREX_GetBoardTemperature(
                    this._deviceHandle, out this._FPGATemperature) != SolbeNor.Success)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.QueryTemperatureFailed,
                        "Query Board Temperature Failed.");
                }
                return this._FPGATemperature;
            }
        }
    }
}
