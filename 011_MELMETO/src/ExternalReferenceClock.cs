/*
 * Holds the terminal and frequency that ReferenceClock.Commit sends when an external reference
 * clock is selected; both are plain settable values with no range checks.
 */
namespace MELMETO
{
    /// <summary>
    /// 采集卡时钟同步信息
    /// </summary>
    public sealed class ExternalReferenceClock
    {
        private ExternalReferenceClockTerminal _terminal;

        private double _frequency;
        /// <summary>
        ///获取时钟源类型
        /// </summary>
        public ExternalReferenceClockTerminal Terminal
        {
            get { return _terminal; }
            set { _terminal = value; }
        }

        /// <summary>
        ///获取时钟脉冲的频率，单位是赫兹
        /// </summary>
        public double Frequency
        {
            get { return _frequency; }
            set { _frequency = value; }
        }

        /// <summary>
        /// Internal, so only this assembly creates instances, such as the one ReferenceClock builds
        /// in its constructor.
        /// </summary>
        internal ExternalReferenceClock()
        {
            //初始化参数，默认 CLK_IN 端子，10MHz
            Terminal = ExternalReferenceClockTerminal.CLK_IN;
            Frequency = 10e6;
        }
    }
}
