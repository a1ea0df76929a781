/*
 * Configures the digital glitch filters on PFI terminals through the device handle. PFISetting
 * only owns a PFIFilter built from the same handle and PXIe flag. Enable checks the minimum pulse
 * width and asks the driver to turn filtering on for one terminal, while Disable turns it off; the
 * array overloads and DisableAll repeat those single-terminal calls.
 */
using System;
using System.Linq;
namespace ZALLENOR
{
    public class PFISetting
    {
        private IntPtr _deviceHandle;
        private bool _isPXIeDevice;
        private PFIFilter _filter;
        internal PFISetting(IntPtr deviceHandle,bool isPXIeDevice)
        {
            this._deviceHandle = deviceHandle;
            this._isPXIeDevice = isPXIeDevice;
            this._filter = new PFIFilter(deviceHandle,isPXIeDevice);
        }
       
        public PFIFilter Filter { get { return this._filter; } }
    }

    public class PFIFilter
    {
        private IntPtr _deviceHandle;
        private bool _isPXIeDevice;
        internal PFIFilter(IntPtr deviceHandle,bool isPXIeDevice)
        {
            this._deviceHandle = deviceHandle;
            this._isPXIeDevice = isPXIeDevice;
        }
        /// <summary>
        /// Receives the width the driver actually applied on each Enable or Disable call; this
        /// class stores it but never reads it.
        /// </summary>
        private int _actualMinPulseWidth;
        /// <summary>
        /// 启用和设置数字滤波功能;
        /// </summary>
        /// <param name="terminal">需要滤波的PFI通道</param>
        /// <param name="minPulseWidth">需要滤除的脉冲缘的最大宽度(单位：10ns);范围[8,522240];</param>
        public void Enable(PFITerminal terminal, int minPulseWidth)
        {
            // The range is checked before any driver call; with the documented 10 ns unit, 8 means
            // 80 ns and 522240 means about 5.22 ms.
            if (minPulseWidth < 8 || minPulseWidth > 522240)// 该处做了配置值检测
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, 
                    string.Format("The valid range of the minimum pulse width is from {0} to {1}", 8, 522240));
            }
            int ret = JY5500Import.ZALLENOR_SetPFIFilter(this._deviceHandle, (Int32)terminal, true, minPulseWidth, out _actualMinPulseWidth);
            if (ret != JYDriver.SUCCESS)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }            
        }

        public void Enable(PFITerminal[] terminals, int minPulseWidth)
        {
            // Terminals are set one at a time, so a failure stops the loop and the earlier
            // terminals stay filtered.
            foreach (PFITerminal terminal in terminals)
            {
                this.Enable(terminal, minPulseWidth);
            }
        }

        public void Enable(PFITerminal[] terminals, int[] minPulseWidth)
        {
            // Lengths are compared before any terminal is touched, so a mismatch leaves every
            // filter unchanged.
            if (terminals.Length != minPulseWidth.Length)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter,"The length of array: terminals must be equal to the array: minPulseWidth.");
            }
            for (int i = 0; i < terminals.Length; i++)
            {
                this.Enable(terminals[i], minPulseWidth[i]);
            }
        }

        /// <summary>
        /// 禁用数字滤波功能;
        /// </summary>
        /// <param name="terminal">需要滤波的PFI通道</param>
        public void Disable(PFITerminal terminal)
        {
            // When the enable flag is false, the width argument is 8, the lowest value Enable
            // accepts.
            int ret = JY5500Import.ZALLENOR_SetPFIFilter(this._deviceHandle, (Int32)terminal, false, 8, out this._actualMinPulseWidth);
            if (ret != JYDriver.SUCCESS)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
        }

        public void Disable(PFITerminal[] terminals)
        {
            foreach (PFITerminal terminal in terminals)
            {
                this.Disable(terminal);
            }
        }
        /// <summary>
        /// 禁用全部数字滤波功能;
        /// </summary>
        public void DisableAll()
        {
            // Visits every value defined in PFITerminal in enum order and stops at the first
            // driver failure.
            foreach (PFITerminal item in Enum.GetValues(typeof(PFITerminal)))
            {
                this.Disable(item);
            }
        }

    }
}
