/*
 * Validates analog-input task calls before they reach the device, throwing JYDriverException with
 * a message looked up by key in the I18nEntity whenever a rule fails. Every check reads live state
 * from the shared TaskConfiguration and device handle, so a result reflects the configuration at
 * the moment of the call. Whether a task is running is judged solely from the device's AIReserved
 * flag. StartTaskCheck, ReadDataCheck and ReadSingleDataCheck run smaller checks in a fixed order,
 * so the first failing rule decides which error the caller sees. DataScaler also uses CheckErrCode
 * here to turn negative driver return codes into exceptions.
 */
using System.Linq;
using ELDETO.AITask;
using ELDETO.Source.Task.AITask;
using System;
using VALDERIX;

namespace ELDETO.AITask
{
    class TaskParamChecker
    {
        /// <summary>
        /// Shared configuration read by every check; the AddChannelCheck overloads also clear its
        /// channel list when an id is out of range.
        /// </summary>
        TaskConfiguration taskConfig;
        /// <summary>
        /// Device handle whose AIReserved flag stands for a running task and whose channel count
        /// and sample-rate limits bound the checks below.
        /// </summary>
        ELDETODevice _deviceHandle;
        /// <summary>
        /// Message source; each exception text is built from a key passed to GetStr or GetFStr.
        /// </summary>
        I18nEntity i18n;

        internal I18nEntity I18n { get; }

        internal TaskParamChecker(ELDETODevice _deviceHandle, TaskConfiguration taskConfig, I18nEntity i18n)
        {
            this.taskConfig = taskConfig;
            this._deviceHandle = _deviceHandle;
            this.i18n = i18n;
        }

        /// <summary>
        /// Channel ranges must lie within [-25, 25] with high strictly above low: (-25, 25) passes,
        /// (-30, 5) fails.
        /// </summary>
        private const double MAX_CHANNEL_RANGEHI = 25;
        private const double MIN_CHANNEL_RANGELOW = -25;
        /// <summary>
        /// Seconds of data the local buffer must hold at the adjusted sample rate before a task may
        /// start.
        /// </summary>
        private const double MIN_AI_BUF_TIME = 0.5;
        /// <summary>
        /// Throws IncorrectCallOrder when AIReserved is clear, for calls that need a started task;
        /// CheckIfTaskNotRun below is the mirror for calls that must not run while it is reserved.
        /// </summary>
        internal void CheckIfTaskRunning()
        {
            if (!_deviceHandle.AIReserved)
            {
                throw new JYDriverException(SolbeNorCode.IncorrectCallOrder,
                    i18n.GetStr("AITask.ForbiddenWhenNotRunning"));
            }
        }

        internal void CheckIfTaskNotRun()
        {
            if (_deviceHandle.AIReserved)
            {
                throw new JYDriverException(SolbeNorCode.IncorrectCallOrder,
                    i18n.GetStr("AITask.ForbiddenWhenRunning"));
            }
        }

        internal void AddChannelCheck(int chnID, double rangeHigh, double rangeLow)
        {
            // Accepted ids are [-1, DiffChannelCount - 1], so -1 passes here while the array
            // overload rejects it. A bad id clears the whole channel list before throwing.
            if (chnID >= _deviceHandle.DiffChannelCount || chnID < -1)
            {
                taskConfig.ClearChannels();
                throw new JYDriverException(SolbeNorCode.ErrorParam,
                    i18n.GetFStr("AIParam.WrongParamRange", "ChannelId", string.Format("[-1, {0}]", _deviceHandle.DiffChannelCount - 1)));
            }

            // The running check comes after the id check, so a bad id clears the channels even on
            // a running task, while a running task or bad range with a valid id throws without
            // clearing.
            CheckIfTaskNotRun();

            CheckChannelRange(rangeHigh, rangeLow);
        }

        internal void AddChannelCheck(int[] chnIDs, double rangeHigh, double rangeLow)
        {
            // One bad id rejects the whole array and clears the configured channels; an empty
            // array passes this test.
            if (chnIDs.Any((chnId) => chnId >= _deviceHandle.DiffChannelCount || chnId < 0))
            {
                taskConfig.ClearChannels();
                throw new JYDriverException(
                    SolbeNorCode.ErrorParam,
                    i18n.GetFStr("AIParam.WrongParamRange", "ChannelId", string.Format("[0, {0}]", _deviceHandle.DiffChannelCount - 1)));
            }

            CheckIfTaskNotRun();

            CheckChannelRange(rangeHigh, rangeLow);
        }

        internal void CheckAIModeIsNot(params AIMode[] notExpectAIMode)
        {
            // Throws when the current mode equals any listed mode; called with no modes it never
            // throws.
            if (notExpectAIMode.Any((unexpectMode) => unexpectMode == taskConfig._acquireMode))
            {
                throw new JYDriverException(SolbeNorCode.CannotCall, i18n.GetFStr("AITask.InvalidInMode"), taskConfig._acquireMode.ToString());
            }
        }

        internal void CheckAIModeIs(params AIMode[] expectAIModes)
        {
            // Throws unless the current mode is among those listed; called with no modes it always
            // throws.
            if (!expectAIModes.Any((expectAIMode) => expectAIMode == taskConfig._acquireMode))
            {
                throw new JYDriverException(SolbeNorCode.CannotCall, i18n.GetFStr("AITask.InvalidInMode"), taskConfig._acquireMode.ToString());
            }
        }

        internal void CheckSampleRate()
        {
            // Zero is accepted; only a negative rate or one above the device's single-channel
            // maximum fails.
            if (taskConfig._adjustedSampleRate < 0
                || taskConfig._adjustedSampleRate > _deviceHandle.MaxSampleRateSingleChannel)
            {
                throw new JYDriverException(
                    SolbeNorCode.ErrorParam,
                    i18n.GetFStr("AIParam.WrongParamRange", "SampleRate", string.Format("[{0},{1}]", _deviceHandle.MinSampleRateSingleChannel, _deviceHandle.MaxSampleRateSingleChannel)));
            }
        }

        /// <summary>
        /// 检查AD所需内存是否满足时钟采集
        /// </summary>
        private void CheckSamplesToAcquire()
        {
            // Only finite acquisition is checked against the driver's preallocated memory; other
            // modes return without querying the driver.
            if (AIMode.Finite != taskConfig._acquireMode)
            {
                return;
            }

            uint bfSize;
            short ret = USB62401Import.UD_AI_InitialMemoryAllocated(_deviceHandle.CardID, out bfSize);
            // Bytes needed are samples × channels × 4; for example 10000 samples on 4 channels
            // need 160000 bytes.
            uint needSize = (uint)(taskConfig._samplesToAcquire * taskConfig.Channels.Count * sizeof(int));
            // bfSize is multiplied by 1024 and must exceed the need strictly: for 160000 bytes it
            // must be at least 157, since 156 × 1024 = 159744. A failing driver call also fails
            // the check, and the message reports bfSize.
            checkCondition(ret == SolbeNorCode.NoError && bfSize * 1024 > needSize, SolbeNorCode.ErrorParam, "AIParam.DaskBufNotEnough", bfSize.ToString());
        }

        internal void CheckErrCode(int errCode, string errLabel, params string[] errorParam)
        {
            // Only negative codes are treated as errors; zero and positive codes return normally.
            if (errCode < SolbeNorCode.NoError)
            {
                throw new JYDriverException(errCode, i18n.GetFStr(errLabel, errorParam));
            }
        }

        /// <summary>
        /// Generic assertion: throws with the given code and formatted message when condition is
        /// false.
        /// </summary>
        internal void checkCondition(bool condition, int errCode, string errLabel, params string[] errorParam)
        {
            if (!condition)
            {
                throw new JYDriverException(errCode, i18n.GetFStr(errLabel, errorParam));
            }
        }

        internal void CheckChannelConfiguration()
        {
            // Validates the stored channel list rather than new input: empty fails first, then
            // each channel in order, stopping at the first bad one and clearing nothing.
            if (taskConfig.Channels.Count <= 0)
            {
                throw new JYDriverException(SolbeNorCode.ErrorParam, i18n.GetStr("AIParam.EmptyChannel"));
            }

            foreach (var channel in taskConfig.Channels)
            {
                int channelID = channel.ChannelID;
                if (channelID < 0 || channelID >= _deviceHandle.DiffChannelCount)
                {
                    throw new JYDriverException(
                        SolbeNorCode.ErrorParam,
                        i18n.GetFStr("AIParam.WrongParamRange", "ChannelId", string.Format("[0, {0}]", _deviceHandle.DiffChannelCount - 1)));
                }

                // Each stored channel's range must pass the same rule as when it was added, e.g.
                // high 10, low -10 passes.
                CheckChannelRange(channel.RangeHigh, channel.RangeLow);
            }
        }

        private void CheckChannelRange(double rangeHigh, double rangeLow)
        {
            // Equal bounds fail as well, e.g. high 5 and low 5.
            if (rangeHigh <= rangeLow)
            {
                throw new JYDriverException(
                    JYDriverExceptionPublic.ErrorParam,
                    i18n.GetStr("AIParam.InvalidChannelHiLow"));
            }

            if (rangeHigh > MAX_CHANNEL_RANGEHI || rangeLow < MIN_CHANNEL_RANGELOW)
            {
                throw new JYDriverException(
                    JYDriverExceptionPublic.ErrorParam,
                    i18n.GetFStr("AIParam.WrongParamRange", "RangeHi/RangeLow", string.Format("[{0}, {1}]", MIN_CHANNEL_RANGELOW, MAX_CHANNEL_RANGEHI)));
            }
        }

        internal void CheckBufferSize(CircularBufferEx<short> _localBuffer)
        {
            // Needs at least 512 elements and whole frames of one value per channel: with 3
            // channels, 1023 elements pass while 1024 fail.
            if (_localBuffer == null
                || _localBuffer.NumOfElement < 512
                || _localBuffer.NumOfElement % taskConfig.Channels.Count != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError,
                    "SingleRawBuffer size not right.");
            }
        }

        internal void CheckSinglePointBufSize(double[] buf)
        {
            // A single-point read fills exactly one value per channel, so the length must equal
            // the channel count.
            if (buf == null || buf.Length != taskConfig.Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError,
                    "Invalid SingleRawBuffer size.");
            }
        }

        internal void ReadDataCheck(int samplePerChannel, int localBufLength, int availableSampleInBuf)
        {
            // The channel check must come before CheckSamplesPerChannel, which divides by
            // ChannelCount and would otherwise divide by zero.
            CheckAIModeIs(AIMode.Finite, AIMode.Continuous);

            CheckIfChannelConfigured();

            CheckSamplesPerChannel(samplePerChannel, localBufLength);

            CheckIfBufDataEnoughWhenTaskOver(samplePerChannel, availableSampleInBuf);
        }

        internal void CheckIfBufDataEnoughWhenTaskOver(int samplePerChannel, int availableSampleInBuf)
        {
            // Applies only after the task has stopped: while AIReserved is set a request larger
            // than the buffered count passes here; after stop it throws and reports how many
            // samples remain.
            if (!_deviceHandle.AIReserved
                && availableSampleInBuf < samplePerChannel)
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder,
                    i18n.GetFStr("AITask.ReadMoreDataWhenTaskOver", availableSampleInBuf.ToString()));
            }
        }

        internal void CheckSamplesPerChannel(int samplePerChannel, int localBufLength)
        {
            // Integer division gives whole frames per channel: a 1000-element buffer with 3
            // channels allows 1 to 333 samples per channel.
            int maxSamplePerChannel = localBufLength / taskConfig.ChannelCount;
            if (samplePerChannel > maxSamplePerChannel
                || samplePerChannel <= 0)
            {
                throw new JYDriverException(
                    JYDriverExceptionPublic.ErrorParam,
                    i18n.GetFStr("AIParam.WrongParamRange", "samplePerChannel", string.Format("(0, {0}]", maxSamplePerChannel)));
            }
        }

        internal void CheckBufLength(long bufRowCount, long bufColCount, int samplesPerChannel)
        {
            // Rows hold samples and columns hold channels; a larger buffer passes, a smaller one
            // in either dimension throws.
            if (bufRowCount < samplesPerChannel || bufColCount < taskConfig.ChannelCount)
            {
                throw new JYDriverException(
                SolbeNorCode.UserBufferError,
                i18n.GetFStr("AITask.InvalidBufSize", bufRowCount, bufColCount)
                );
            }
        }

        internal void CheckBufLength(long bufLength, int samplesPerChannel)
        {
            // An unconfigured task is reported as having no channels before the flat length is
            // split per channel below.
            CheckIfChannelConfigured();
            // Integer division drops any partial frame: length 10 with 4 channels gives 2 rows, so
            // a request for 3 samples fails.
            CheckBufLength(bufLength / taskConfig.Channels.Count,
                taskConfig.Channels.Count,
                samplesPerChannel);
        }

        internal void CheckIfChannelConfigured()
        {
            if (taskConfig.ChannelCount == 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                    i18n.GetStr("AIParam.EmptyChannel"));
            }
        }

        internal void StartTaskCheck(int bufLenInSamples)
        {
            // The order fixes which error wins: a running task or reserved trigger line fails
            // before buffer, channel and rate checks, and the driver memory query runs last.
            CheckIfAIReserved();
            CheckLocalBufferLength(bufLenInSamples);
            CheckIfChannelConfigured();
            CheckSampleRate();
            CheckSamplesToAcquire();
        }

        private void CheckIfAIReserved()
        {
            if (_deviceHandle.AIReserved)
            {
                JYLog.Print("AI已被占用！");
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall,
                    i18n.GetStr("AITask.TaskAlreadyStart"));
            }

            if (taskConfig.isDigitalTrigger() && _deviceHandle.DILineReserved[0])
            {
                throw new JYDriverException(
                    JYDriverExceptionPublic.HardwareResourceReserved,
                    i18n.GetStr("AITask.TrigPortReserved"));
            }
        }

        private void CheckLocalBufferLength(int bufLenInSamples)
        {
            // Minimum length is rate × 0.5 truncated to int: 1000 S/s needs 500 samples, and 1001
            // S/s also needs 500 because 500.5 truncates.
            if (bufLenInSamples < (int)(taskConfig._adjustedSampleRate * MIN_AI_BUF_TIME))
            {
                JYLog.Print("缓冲区设置太小！");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ErrorParam");
            }
        }

        public void ReadSingleDataCheck(int bufLength)
        {
            // A single-point read needs a running task in Single mode and at least one value per
            // channel: CheckBufLength(bufLength, 1) splits bufLength into rows, so 3 values for 4
            // channels give 0 rows and fail.
            CheckIfTaskRunning();

            CheckAIModeIs(AIMode.Single);

            CheckBufLength(bufLength, 1);
        }
    }
}
