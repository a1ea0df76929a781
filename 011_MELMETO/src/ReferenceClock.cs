/*
 * Stores the reference clock choice for one device and, on Commit, sends it to the driver in a
 * single MELMETO_SetDeviceReferenceClock call. Source picks internal or external, External holds
 * the terminal and frequency, and JY9818Device switches IsCommitAllowed as tasks are added and
 * removed.
 */
using System;

namespace MELMETO
{
    /// <summary>
    /// 参考时钟类
    /// </summary>
    public sealed class ReferenceClock
    {
        private IntPtr _deviceHandle;
        private bool _isPXIeDevice;
        internal bool IsCommitAllowed { get; set; }

        /// <summary>
        /// 构造采集卡时钟同步信息
        /// </summary>
        /// <param name="deviceHandle">采集卡句柄</param>
        /// <param name="isPXIeDevice">是否是PXIe设备</param>
        internal ReferenceClock(IntPtr deviceHandle, bool isPXIeDevice)
        {
            _deviceHandle = deviceHandle;
            // The default source is Internal, so a Commit before any change selects the onboard
            // clock at 10e6.
            Source = ReferenceClockSource.Internal;
            _isPXIeDevice = isPXIeDevice;
            External = new ExternalReferenceClock();
            IsCommitAllowed = true;
        }

        private ReferenceClockSource _referenceClockSource;

        public ReferenceClockSource Source
        {
            get
            {
                return _referenceClockSource;
            }
            set
            {
                _referenceClockSource = value;
            }
        }
        /// <summary>
        /// 获取外部参考时钟的连接点位置的时钟参数
        /// </summary>
        public ExternalReferenceClock External { get; set; }

        /// <summary>
        /// 提交配置，将硬件设备配置为指定的源
        /// </summary>
        public void Commit()
        {
            // Checked before the task lock and regardless of Source, so a PXIe_Clk100 terminal on
            // a non-PXIe device throws even when Source is Internal.
            if (!_isPXIeDevice && External.Terminal == ExternalReferenceClockTerminal.PXIe_Clk100)
            {
                throw new JYDriverException(JYDriverExceptionPublic.NotSupportOperationForCurrentDevice, "Non-PXIe devices are only allowed to use the PXIe_Clk100");
            }

            if (!IsCommitAllowed)
            {
                throw new JYDriverException(-1, "Changing the reference clock configuration is not allowed at this time because at least one task is running.");
            }

            // Internal sends code 0 with 10e6. External sends the terminal as an int, with 100e6
            // for PXIe_Clk100 and External.Frequency otherwise, for example CLK_IN at its default
            // 10e6. External must not be null when this runs.
            int ret = JY9818Import.MELMETO_SetDeviceReferenceClock(_deviceHandle,
                Source == ReferenceClockSource.Internal ? JY9818Import.MELMETO_Onboard_10M : (int)External.Terminal,
                Source == ReferenceClockSource.Internal ? 10e6 :
                External.Terminal == ExternalReferenceClockTerminal.PXIe_Clk100 ? 100e6 : External.Frequency);
            if (ret != 0)
            {
                throw new JYDriverException(ret, "Config Timebase Failed. This may be due to an invalid clock parameter being commited. Shutdown and restart to recover.");
            }
        }
    }
}
