/*
 * Holds the reference clock choice for one device handle and sends it to the driver only when
 * Commit is called; setting Source just stores the value. JY5113Device turns IsCommitAllowed off
 * and on as tasks register and leave, and Commit refuses to run while it is false.
 */
using System;
using JY5315;

namespace VALDERIX
{
    /// <summary>
    /// 参考时钟配置对象
    /// </summary>
    public sealed class ReferenceClock
    {
        // Fields
        private bool _isPXIeDevice;
        private IntPtr _deviceHandle;
        private ReferenceClockSource _referenceClockSource;

        /// <summary>
        /// Starts true; only JY5113Device changes it, from its running-task list.
        /// </summary>
        internal bool IsCommitAllowed { get; set; }

        # region Internal Contructor
        internal ReferenceClock(IntPtr deviceHandle, bool isPXIeDevice)
        {
            this._deviceHandle = deviceHandle;
            // Defaults to the internal source, so a Commit straight after construction passes the
            // PXIe check on any device.
            this.Source = ReferenceClockSource.Internal;
            this._isPXIeDevice = isPXIeDevice;
            External = new ExternalReferenceClock();
            this.IsCommitAllowed = true;
        }
        #endregion

        /// <summary>
        /// 参考时钟源配置：INTERNAL ，EXTERNAL
        /// Source only allow to change when there are not task exist on board.
        /// </summary>
        public ReferenceClockSource Source
        {
            set
            {
                //config Source
                _referenceClockSource = value;
            }
            get
            {
                return _referenceClockSource;
            }
        }

        /// <summary>
        /// 外参考时钟配置对象
        /// </summary>
        public ExternalReferenceClock External { get; set; }


        /// <summary>
        /// 提交参考时钟，设置外部时钟的方向及速率
        /// </summary>
        public void Commit()
        {
            // The PXIe check runs before the task check, so a non-PXIe device with a non-internal
            // source gets the parameter error even while tasks are running.
            if (!_isPXIeDevice && (Source != ReferenceClockSource.Internal))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Non-PXIe devices are only allowed to use the onboard clock");
            }
            if (!IsCommitAllowed)
            {
                throw new JYDriverException(-1, $"Changing the reference clock configuration is not allowed at this time because at least one task is running.");
            }
            else
            {
                // Only the source is sent: 0 for internal and 1 for any other value.
                // External.Terminal is not passed by this call.
                int err = JY5113Import.VALDERIX_SetDeviceReferenceClock(_deviceHandle, Source == ReferenceClockSource.Internal ? 0 : 1);
                if (err != 0)
                {
                    throw new JYDriverException(err, "Config Timebase Failed. This may be due to an invalid clock parameter being commited. Shutdown and restart to recover.");
                }
            }
        }
    }
}
