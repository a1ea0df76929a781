/*
 * Drives counter channel 0 through the USB62401Import GPTC calls, either as a free-running counter
 * or as a one-shot measurement. Start checks that no DI/DO line on the device handle is reserved,
 * configures the DIO port, builds mode, source and polarity words from Counter or Measure, enables
 * counting, then marks every DI/DO line reserved. Stop disables and clears the counter and
 * releases those lines. ReadCounter needs a started task in Counter mode, while ReadMeasure starts
 * the task itself, polls until the count settles, converts it to seconds and stops again.
 */
using System;
using System.Linq;

namespace ELDETO
{
    /// <summary>
    /// 功能型计数器的采集类.<para />
    /// Function counter task.
    /// </summary>
    public sealed class ELDETOCITask
    {
        /// <summary>
        /// Upper bound for ReadMeasure's polling loop, checked by CheckTimeOut after each pair of
        /// reads.
        /// </summary>
        private const int TimeOutMillisec = 10000;

        private ELDETODevice _deviceHandle;
        private int _channel;
        /// <summary>
        /// Set true only at the end of a successful Start and false in Stop; ReadCounter refuses to
        /// run while false, and ReadMeasure calls Start when it is false.
        /// </summary>
        private bool _isStart;
        private I18nEntity i18n;
        /// <summary>
        /// Passed as the starting count to UD_GPTC_Setup_N during Start, so a change only takes
        /// effect at the next Start; ReadMeasure forces it to 0.
        /// </summary>
        private uint _initCount;

        /// <summary>
        /// Initializes a new instance of the CITask class.
        /// </summary>
        /// <param name="boardNum">The number of the board.</param>
        public ELDETOCITask(int boardNum)
        {
            this.i18n = I18nEntity.GetInstance(this);
            this._deviceHandle = ELDETODevice.GetInstance((ushort)boardNum);
            this._channel = 0;

            // Both Measure and Counter are created here, so InitGPTCCtrlParams can read whichever
            // one matches a Mode set later.
            this.Mode = CIMode.Counter;
            this.Measure = new Measure(
                MeasureType.SinglePeriodMSR,
                CIClockEdge.Rising,
                CIClockSource.Internal);
            this.Counter = new Counter();
        }

        /// <summary>
        /// Gets or sets the counter mode(Measure or Counter).
        /// </summary>
        public CIMode Mode { get; set; }

        /// <summary>
        /// Gets or sets the counter.<para />
        /// When Mode set to CIMode.Measure, null.
        /// </summary>
        public Counter Counter { get; set; }

        /// <summary>
        /// Gets or sets the measure.<para />
        /// When Mode set to CIMode.Counter, null.
        /// </summary>
        public Measure Measure { get; set; }
        public uint InitCount
        {
            get
            {
                return _initCount;
            }
            set
            {
                _initCount = value;
            }
        }

        /// <summary>
        /// Start the counter.
        /// </summary>
        public void Start()
        {
            // The order matters: reservation is checked before any hardware call, and the flags
            // and _isStart are set only after every driver call succeeds, so a failing call throws
            // with the lines still unreserved.
            StartTaskCheck();
            ConfigChannel();
            ConfigGPTC();
            StartCITask();
            SetAllStatus(_deviceHandle.DILineReserved, true);
            SetAllStatus(_deviceHandle.DOLineReserved, true);
            _isStart = true;
        }

        private void StartCITask()
        {
            // Writes 0 and then 1 to control item 2 (Stop writes 0 to the same item); either
            // failure throws with the start-failure label.
            int err;

            // 配置好才能启动
            err = USB62401Import.UD_GPTC_Control(this._deviceHandle.CardID, (ushort)this._channel, 2, 0);
            CheckErrCode(err, "CIParam.StartCIFail");
            err = USB62401Import.UD_GPTC_Control(this._deviceHandle.CardID, (ushort)this._channel, 2, 1);
            CheckErrCode(err, "CIParam.StartCIFail");
        }

        private void StartTaskCheck()
        {
            // Also trips on flags left by this task's own earlier Start, so calling Start twice
            // without Stop throws here.
            if (!this.IsAllNotReserved(this._deviceHandle.DILineReserved)
                || !this.IsAllNotReserved(this._deviceHandle.DOLineReserved))
            {
                throw new JYDriverException(
                    JYDriverExceptionPublic.HardwareResourceReserved,
                    i18n.GetStr("CIParam.ChannelReserved"));
            }
        }

        private void ConfigChannel()
        {
            // The value is stored on the shared device handle before being passed to
            // UD_DIO_2401_Config.
            _deviceHandle.wPart1Cfg = 1;
            int err = USB62401Import.UD_DIO_2401_Config(this._deviceHandle.CardID, _deviceHandle.wPart1Cfg);
            CheckErrCode(err, "CIParam.ConfigChannelFail");
        }

        private void ConfigGPTC()
        {
            ushort ciMode;
            ushort srcCtr;
            ushort polCtr;
            // The three words go to UD_GPTC_Setup_N together with _initCount; the last two
            // arguments are passed as zero.
            this.InitGPTCCtrlParams(out ciMode, out srcCtr, out polCtr);

            // 传入连续模式时，第三个参数为0
            int err = USB62401Import.UD_GPTC_Setup_N(this._deviceHandle.CardID, (ushort)this._channel, ciMode, srcCtr, polCtr, this._initCount, 0, 0);
            CheckErrCode(err, "CIParam.ConfigureCIFail");

            // 如果是外部计数模式
            if (CountDirection.External != this.Counter.CountDirection)
            {
                // Only an internal direction is written as control item 1; an External direction
                // is instead folded into the source word by InitGPTCCtrlParams.
                err = USB62401Import.UD_GPTC_Control(
                    this._deviceHandle.CardID,
                    (ushort)this._channel,
                    1,
                    (ushort)this.Counter.CountDirection);
                CheckErrCode(err, "CIParam.ConfigureCIFail");
            }

            // 门控设置,由Setup函数中设置为外部门控
            if ((CIMode.Counter == this.Mode) &&
                (CIGateSource.Internal == this.Counter.GateSource))
            {
                // Control item 0 is written only for Counter mode with an internal gate; Measure
                // mode and an external gate skip it.
                err = USB62401Import.UD_GPTC_Control(this._deviceHandle.CardID, (ushort)_channel, 0, 1);
                CheckErrCode(err, "CIParam.ConfigureCIFail");
            }
        }

        /// <summary>
        /// All three words start at zero, so a Mode outside Counter and Measure passes zeros to the
        /// setup call. In Counter mode the direction value lands in exactly one word: the source
        /// word when External, otherwise the polarity word.
        /// </summary>
        private void InitGPTCCtrlParams(out ushort ciMode, out ushort srcCtr, out ushort polCtr)
        {
            ciMode = 0;
            srcCtr = 0;
            polCtr = 0;

            switch (this.Mode)
            {
                case CIMode.Counter:
                    ciMode = (ushort)this.Mode;
                    srcCtr |= (ushort)this.Counter.ClockSource;
                    srcCtr |= (ushort)this.Counter.GateSource;
                    srcCtr |= (ushort)(CountDirection.External == this.Counter.CountDirection
                                        ? (ushort)this.Counter.CountDirection : 0);

                    polCtr |= (ushort)this.Counter.GatePolarity;
                    polCtr |= (ushort)(CountDirection.External == this.Counter.CountDirection
                                        ? 0 : (ushort)this.Counter.CountDirection);
                    polCtr |= (ushort)this.Counter.ClockEdge;
                    break;
                case CIMode.Measure:
                    ciMode = (ushort)this.Measure.Type;

                    // 测量模式时的计数方向需要固定
                    srcCtr |= (ushort)this.Measure.ClockSource;
                    // The constant 2 is ORed in regardless of the Measure settings.
                    srcCtr |= 2;
                    srcCtr |= 0;

                    polCtr |= (ushort)this.Measure.ClockEdge;
                    polCtr |= 0;
                    // ClockSource is ORed into the polarity word as well as the source word.
                    polCtr |= (ushort)(this.Measure.ClockSource);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Stops the counter.
        /// </summary>
        public void Stop()
        {
            // A no-op unless started. If either driver call fails, it throws before the lines are
            // released, and _isStart stays true.
            if (this._isStart)
            {
                int err = USB62401Import.UD_GPTC_Control(this._deviceHandle.CardID, (ushort)this._channel, 2, 0);
                CheckErrCode(err, "CIParam.StopCIFail");
                err = USB62401Import.UD_GPTC_Clear(this._deviceHandle.CardID, (ushort)this._channel);
                CheckErrCode(err, "CIParam.StopCIFail");
                SetAllStatus(this._deviceHandle.DILineReserved, false);
                SetAllStatus(_deviceHandle.DOLineReserved, false);
                _isStart = false;
            }
        }

        /// <summary>
        /// Read current value of counter.
        /// </summary>
        /// <param name="buf">The return value of counter.</param>
        /// <exception cref="JYDriverException">
        /// Thrown when <code>Mode</code> is not CIMode.Counter(SolbeNorCode.CannotCall).<para />
        /// Thrown when <code>buf</code> is invalid(SolbeNorCode.InvalidPara).
        /// </exception>
        public void ReadCounter(ref uint buf)
        {
            // The mode is checked before the running state, so a stopped task in Measure mode
            // reports the mode error.
            CheckModeIs(CIMode.Counter);
            if (!_isStart)
            {
                throw new JYDriverException(
                                JYDriverExceptionPublic.IncorrectCallOrder,
                                i18n.GetStr("CITask.ForbiddenWhenNotRunning"));
            }

            int err = USB62401Import.UD_GPTC_Read(this._deviceHandle.CardID, (ushort)this._channel, out buf);
            CheckErrCode(err, "CITask.ReadDataFail");
        }

        public void ReadMeasure(ref double measureValue)
        {
            CheckModeIs(CIMode.Measure);
            // Validated before any Start, so a bad external rate leaves the hardware untouched.
            if ((CIClockSource.External == this.Measure.ClockSource) &&
                (this.Measure.ExternalClockRate <= 0))
            {
                throw new JYDriverException(
                                JYDriverExceptionPublic.ErrorParam,
                                i18n.GetStr("CITask.InvalidExtClkFreq"));
            }

            // 忽略设置的初始值，均从零开始
            this.InitCount = 0;

            // 没有开始任务
            if (!this._isStart)
            {
                // Only a fresh Start uses the zero InitCount; if the task was already running, its
                // earlier count stays in effect.
                this.Start();
            }
            // Both start at zero so the loop body runs at least once.
            uint firstSample = 0;
            uint secondSample = 0;
            var startTime = DateTime.Now;
            double clkRate;

            // Exits only when two back-to-back reads match and are nonzero: 500 then 500 exits, 0
            // then 0 or 500 then 501 loops again. Any driver error or the 10 s timeout lands in
            // the catch, which stops the counter before rethrowing.
            try
            {
                // 两次取值相等且不为零时，退出读取
                while ((firstSample != secondSample) || (0 == firstSample))
                {
                    // 读取第一次值
                    int err = USB62401Import.UD_GPTC_Read(this._deviceHandle.CardID, (ushort)this._channel, out firstSample);
                    CheckErrCode(err, "CITask.ReadDataFail");
                    System.Threading.Thread.Sleep(0);   // 线程释放自己的CPU时间片

                    // 读取第二次值
                    err = USB62401Import.UD_GPTC_Read(this._deviceHandle.CardID, (ushort)this._channel, out secondSample);
                    CheckErrCode(err, "CITask.ReadDataFail");
                    CheckTimeOut(startTime);
                }
            }
            catch
            {
                this.Stop();
                throw;
            }

            // 内时基则为设备的时钟频率，外时基则为Measure.ExternalClockRate
            clkRate = (int)this.Measure.ClockSource == 0 ? this._deviceHandle.BoardClkRate : this.Measure.ExternalClockRate;
            // A ClockSource cast to 0 picks BoardClkRate, otherwise ExternalClockRate; for
            // example, a count of 20000 at 1,000,000 Hz gives 0.02.
            measureValue = secondSample / clkRate;
            // Each measurement ends stopped, so every ReadMeasure call reconfigures and restarts
            // the counter.
            this.Stop();
        }

        private void CheckTimeOut(DateTime startTime)
        {
            if ((DateTime.Now - startTime).TotalMilliseconds > TimeOutMillisec)
            {
                throw new JYDriverException(
                                SolbeNorCode.TimeOut,
                                i18n.GetStr("CITask.MeasureTimeOut"));
            }
        }

        /// <summary>
        /// 检查是处于指定模式.
        /// </summary>
        /// <param name="expectAIModes">指定支持的模式.</param>
        /// <exception cref="JYDriverException"></exception>
        internal void CheckModeIs(params CIMode[] expectAIModes)
        {
            // Throws CannotCall naming the current mode when Mode matches none of the arguments;
            // an empty argument list always throws.
            if (!expectAIModes.Any(expectAIMode => expectAIMode == this.Mode))
            {
                throw new JYDriverException(
                    SolbeNorCode.CannotCall,
                    i18n.GetFStr("CITask.InvalidInMode"),
                    this.Mode.ToString());
            }
        }

        /// <summary>
        /// 检查驱动库是否返回正确.
        /// </summary>
        /// <param name="errCode">错误码.</param>
        /// <param name="errLabel">主要错误.</param>
        /// <param name="param">附带相关参数.</param>
        private void CheckErrCode(int errCode, string errLabel, params object[] param)
        {
            // Codes below SolbeNorCode.NoError throw; that value and anything above it pass
            // silently.
            if (errCode < SolbeNorCode.NoError)
            {
                throw new JYDriverException(errCode, i18n.GetFStr(errLabel, param));
            }
        }

        /// <summary>
        /// Set every status in statusFlag. to status.
        /// </summary>
        /// <param name="statusFlag">An array of statusFlag represent DI/DO line status.</param>
        /// <param name="status">The status line will set to.</param>
        internal void SetAllStatus(bool[] statusFlag, bool status)
        {
            // Writes into the caller's array in place, which here is the device handle's DI or DO
            // reservation array.
            for (int i = 0; i < statusFlag.Length; i++)
            {
                statusFlag[i] = status;
            }
        }

        /// <summary>
        /// Check if all status in statusFlag arry are Not Reserved.
        /// </summary>
        internal bool IsAllNotReserved(bool[] statusFlag)
        {
            // Returns false at the first reserved flag; an empty array counts as all free.
            foreach (bool flag in statusFlag)
            {
                if (flag)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
