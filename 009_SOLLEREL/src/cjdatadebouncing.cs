/*
 * Manages cold junction data debouncing on the device: an on/off flag plus two thresholds, max
 * bounce and valid bounce. The constructor reads both thresholds from the device, and the setters
 * clamp new values into range locally. Nothing reaches the device until the internal Commit sends
 * the flag and both thresholds, in that order. Reset clears the device's debouncer and can block
 * for a second afterwards.
 */
using System;
using System.Threading;

namespace SOLLEREL
{
    /// <summary>
    /// JY6302测量的参考端数据去抖动。
    /// </summary>
    public sealed class CJDataDebouncing
    {
        /// <summary>
        /// Holds the latest native result code, shared by the constructor, Commit and Reset; it is
        /// read only right after each call.
        /// </summary>
        private Int32 _result;
        private readonly IntPtr _deviceHandle;
        private Boolean _enabled;

        internal CJDataDebouncing(IntPtr deviceHandle)
        {
            _deviceHandle = deviceHandle;
            // Starts disabled whatever the device's state; only the thresholds are read back.
            _enabled = false;

            _result = JY6302Import.SOLLEREL_GetCJMaxBounce(deviceHandle, out _maxBounce);
            if (_result != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InterError, String.Format("Get CJ debouncing max-debounce failed. Error code = {0}", _result));
            }

            // The native getter's value lands in _validBounce, the field behind ValidBounce.
            _result = JY6302Import.SOLLEREL_GetCJInvalidBounce(deviceHandle, out _validBounce);
            if (_result != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InterError, String.Format("Get CJ debouncing valid-debounce failed. Error code = {0}", _result));
            }
        }

        /// <summary>
        /// 获取或设置是否启用参考端debounce
        /// </summary>
        public Boolean Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        private Double _maxBounce;
        /// <summary>
        /// 获取或设置maxBounce(0.0078125 — 100)
        /// </summary>
        public Double MaxBounce
        {
            get
            {
                return _maxBounce;
            }
            set
            {
                // Out-of-range values are clamped, not rejected: 0.001 becomes 0.0078125 and 150
                // becomes 100.
                if (value < 0.0078125)
                {
                    _maxBounce = 0.0078125;
                }
                else if (value > 100.0)
                {
                    _maxBounce = 100.0;
                }
                else
                {
                    _maxBounce = value;
                }
            }
        }

        private Double _validBounce;
        /// <summary>
        /// 设置或设置validBounce（10—255.9921）
        /// </summary>
        public Double ValidBounce
        {
            get { return _validBounce; }
            set
            {
                // Clamps the same way: 5 becomes 10 and 300 becomes 255.9921.
                if (value < 10.0)
                {
                    _validBounce = 10.0;
                }
                else if (value > 255.9921)
                {
                    _validBounce = 255.9921;
                }
                else
                {
                    _validBounce = value;
                }
            }
        }

        /// <summary>
        /// 参考端数据debounce参数设置
        /// </summary>
        internal void Commit()
        {
            //maxBounce应该小于validBounce
            if ((Enabled == true) && (MaxBounce >= ValidBounce))
            {
                // The ordering check applies only when debouncing is enabled: max 50 with valid 20
                // throws, while max 20 with valid 50 passes. With debouncing off, any clamped pair
                // is sent.
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Max Bounce should be less than Valid Bounce.");
            }

            // Each step throws on failure, so a failed enable leaves both thresholds unsent.
            _result = JY6302Import.SOLLEREL_EnableCJDebouncedData(_deviceHandle, Enabled);
            if (_result != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InterError, String.Format("Enable/Disable CJ debounced data failed. Error code = {0}", _result));
            }
            _result = JY6302Import.SOLLEREL_SetCJMaxBounce(_deviceHandle, MaxBounce);
            if (_result != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InterError, String.Format("Set CJ max bounce failed. Error code = {0}", _result));
            }
            _result = JY6302Import.SOLLEREL_SetCJInvalidBounce(_deviceHandle, ValidBounce);
            if (_result != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InterError, String.Format("Set CJ invalid bounce failed. Error code = {0}", _result));
            }
        }

        
        /// <summary>
        /// 重置去抖动器。
        /// </summary>
        /// <param name="enableIntDelay">重置之后是否需要delay1S，默认为true。</param>
        public void Reset(Boolean enableIntDelay = true)
        {
            // Throws before the delay if the native reset fails.
            _result = JY6302Import.SOLLEREL_ResetDebouncer(_deviceHandle);
            if (_result != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InterError, String.Format("Reset CJ debouncer failed. Error code = {0}", _result));
            }
            // Blocks the calling thread for 1000 ms when requested.
            if (enableIntDelay) { Thread.Sleep(1000); }
        }
    }
}
