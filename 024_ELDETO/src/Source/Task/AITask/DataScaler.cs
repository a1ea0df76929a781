/*
 * Turns raw 32-bit ADC counts into physical values, one channel at a time, choosing the conversion
 * from each channel's input type in TaskConfiguration. It has two matching paths: managed 2D
 * arrays where a row is one sample and a column is the channel's position in the task, and
 * unmanaged pointers to interleaved buffers with the same row layout. Each sample goes through the
 * driver's UD_AI_2401_Scale32 using the channel's AdRange and wChanCfg from the shared
 * APIParameters. Bridge readings are then divided by 1000, thermocouple readings go through
 * ADC_to_Thermo with a cold-junction temperature, and RTD resistance is converted linearly to
 * degrees. A negative driver code is raised through TaskParamChecker.CheckErrCode, which stops
 * mid-buffer with earlier outputs already written.
 */
using System;
using ELDETO.AITask;

namespace ELDETO.Source.Task.AITask
{
    class DataScaler
    {
        /// <summary>
        /// Set by the dispatchers just before each ScaleVoltageData call and read inside it; true
        /// makes that call divide results by 1000.
        /// </summary>
        private bool halffullbrigeflag;
        private APIParameters apiParam;
        private TaskConfiguration taskConfig;
        /// <summary>
        /// Used to raise driver errors as exceptions with localized messages.
        /// </summary>
        private TaskParamChecker taskCheck;

        internal DataScaler(APIParameters apiParam, TaskConfiguration taskConfig, TaskParamChecker taskCheck)
        {
            this.apiParam = apiParam;
            this.taskConfig = taskConfig;
            this.taskCheck = taskCheck;
        }

        internal void ScaleSingleRawData(uint[] rawBuf, ref double[] outBuf)
        {
            // The flat array is treated as one sample row with one column per channel, so it must
            // hold at least Channels.Count values or the column indexing will overrun.
            uint[,] srcBuf = new uint[1, rawBuf.Length];
            double[,] dTempBuf = new double[1, rawBuf.Length];
            // Buffer.BlockCopy counts bytes: 4 per uint in, 8 per double out, so outBuf must have
            // room for rawBuf.Length doubles.
            Buffer.BlockCopy(rawBuf, 0, srcBuf, 0, rawBuf.Length * 4);
            ScaleRawData(srcBuf, ref dTempBuf);
            Buffer.BlockCopy(dTempBuf, 0, outBuf, 0, rawBuf.Length * 8);
        }

        internal void ScaleRawData(uint[,] rawBuf, ref double[,] outBuf)
        {
            // Columns are scaled one channel at a time, so each channel's conversion covers every
            // row before the next channel starts.
            for (int i = 0; i < taskConfig.Channels.Count; i++)
            {
                ScaleSingleChannelData(i, rawBuf, ref outBuf);
            }
        }

        internal void ScaleRawData(IntPtr rawBuf, IntPtr outBuf, int samplesPerChannel)
        {
            // Both pointers must address interleaved buffers of samplesPerChannel × Channels.Count
            // elements, 4 bytes each raw and 8 bytes each output.
            for (int i = 0; i < taskConfig.Channels.Count; i++)
            {
                ScaleSingleChannelData(i, rawBuf, outBuf, samplesPerChannel);
            }
        }

        private void ScaleSingleChannelData(int chnIndex, IntPtr rawBuf, IntPtr outBuf, int samplesPerChannel)
        {
            // Input types not listed leave this channel's output untouched.
            switch (taskConfig.Channels[chnIndex].InType)
            {
                case ChannelInType.VoltAbove2D5:
                case ChannelInType.VoltBelow2D5:
                    // The flag must be set before the call since ScaleVoltageData reads it instead
                    // of taking it as a parameter.
                    halffullbrigeflag = false;
                    ScaleVoltageData(chnIndex, rawBuf, outBuf, samplesPerChannel);
                    break;
                case ChannelInType.Current:
                    ScaleCurrentData(chnIndex, rawBuf, outBuf, samplesPerChannel);
                    break;
                case ChannelInType.ThermoCouple:
                case ChannelInType.ThermoCoupleDifferential:
                    ScaleThermoData(chnIndex, rawBuf, outBuf, samplesPerChannel);
                    break;
                case ChannelInType.RTD2Wire:
                case ChannelInType.RTD3Wire:
                case ChannelInType.RTD4Wire:
                    ScaleRTDData(chnIndex, rawBuf, outBuf, samplesPerChannel);
                    break;
                case ChannelInType.HalfBridge:
                case ChannelInType.HalfBridge120Ohm:
                case ChannelInType.HalfBridge350Ohm:
                    halffullbrigeflag = true;
                    ScaleVoltageData(chnIndex, rawBuf, outBuf, samplesPerChannel);
                    break;
                case ChannelInType.FullBridge:
                case ChannelInType.FullBridge120Ohm:
                case ChannelInType.FullBridge350Ohm:
                    halffullbrigeflag = true;
                    ScaleVoltageData(chnIndex, rawBuf, outBuf, samplesPerChannel);
                    break;
                case ChannelInType.Resistor:
                    ScaleResistorData(chnIndex, rawBuf, outBuf, samplesPerChannel);
                    break;
            }
        }

        private void ScaleSingleChannelData(int chnIndex, uint[,] rawBuf, ref double[,] outBuf)
        {
            switch (taskConfig.Channels[chnIndex].InType)
            {
                case ChannelInType.VoltAbove2D5:
                case ChannelInType.VoltBelow2D5:
                    halffullbrigeflag = false;
                    ScaleVoltageData(chnIndex, rawBuf, ref outBuf);
                    break;
                case ChannelInType.Current:
                    ScaleCurrentData(chnIndex, rawBuf, ref outBuf);
                    break;
                case ChannelInType.ThermoCouple:
                case ChannelInType.ThermoCoupleDifferential:
                    ScaleThermoData(chnIndex, rawBuf, ref outBuf);
                    break;
                case ChannelInType.RTD2Wire:
                case ChannelInType.RTD3Wire:
                case ChannelInType.RTD4Wire:
                    ScaleRTDData(chnIndex, rawBuf, ref outBuf);
                    break;
                case ChannelInType.HalfBridge:
                case ChannelInType.HalfBridge120Ohm:
                case ChannelInType.HalfBridge350Ohm:
                    halffullbrigeflag = true;
                    ScaleVoltageData(chnIndex, rawBuf, ref outBuf);
                    break;
                case ChannelInType.FullBridge:
                case ChannelInType.FullBridge120Ohm:
                case ChannelInType.FullBridge350Ohm:
                    halffullbrigeflag = true;
                    ScaleVoltageData(chnIndex, rawBuf, ref outBuf);
                    break;
                case ChannelInType.Resistor:
                    ScaleResistorData(chnIndex, rawBuf, ref outBuf);
                    break;
            }
        }

        private void ScaleVoltageData(int chnIndex, uint[,] rawBuf, ref double[,] outBuf)
        {
            // Channel configuration is looked up by hardware channel id, while the AD range is
            // looked up by the channel's position in the task.
            var pChanCfg = apiParam.wChanCfg[taskConfig.AiChannelId[chnIndex]];
            var pAdRange = apiParam.AdRanges[chnIndex];
            for (var i = 0; i < rawBuf.GetLength(0); ++i)
            {
                var ret = USB62401Import.UD_AI_2401_Scale32(apiParam.ModuleNum, pAdRange, pChanCfg, rawBuf[i, chnIndex], out double physicval);
                taskCheck.CheckErrCode(ret, "AITask.ScaleToPhysicDataFail");

                // Bridge channels share this path with plain voltage; only the division by 1000
                // differs.
                if (halffullbrigeflag == true)
                {
                    outBuf[i, chnIndex] = physicval / 1000;
                }
                else
                {
                    outBuf[i, chnIndex] = physicval;
                }
            }
        }

        unsafe private void ScaleVoltageData(int chnIndex, IntPtr rawBuf, IntPtr outBuf, int samplesPerChannel)
        {
            var pChanCfg = apiParam.wChanCfg[taskConfig.AiChannelId[chnIndex]];
            var pAdRange = apiParam.AdRanges[chnIndex];
            for (var i = 0; i < samplesPerChannel; ++i)
            {
                // Element index is sample × channel count + channel position: with 3 channels,
                // sample 2 of channel 1 is element 7, byte 28 of the raw buffer and byte 56 of the
                // output.
                var ret = USB62401Import.UD_AI_2401_Scale32(apiParam.ModuleNum, pAdRange, pChanCfg, *((uint*)((int*)rawBuf + i * taskConfig.Channels.Count + chnIndex)), out double physicval);
                taskCheck.CheckErrCode(ret, "AITask.ScaleToPhysicDataFail");

                if (halffullbrigeflag == true)
                {
                    *((double*)((long*)outBuf + i * taskConfig.Channels.Count + chnIndex)) = physicval / 1000;
                }
                else
                {
                    *((double*)((long*)outBuf + i * taskConfig.Channels.Count + chnIndex)) = physicval;
                }
            }
        }

        /// <summary>
        /// Same driver scaling as voltage, stored unchanged with no bridge division.
        /// </summary>
        private void ScaleCurrentData(int chnIndex, uint[,] rawBuf, ref double[,] outBuf)
        {
            var pChanCfg = apiParam.wChanCfg[taskConfig.AiChannelId[chnIndex]];
            var pAdRange = apiParam.AdRanges[chnIndex];
            for (var i = 0; i < rawBuf.GetLength(0); ++i)
            {
                var ret = USB62401Import.UD_AI_2401_Scale32(apiParam.ModuleNum, pAdRange, pChanCfg, rawBuf[i, chnIndex], out double physicval);
                taskCheck.CheckErrCode(ret, "AITask.ScaleToPhysicDataFail");

                outBuf[i, chnIndex] = physicval;
            }
        }

        unsafe private void ScaleCurrentData(int chnIndex, IntPtr rawBuf, IntPtr outBuf, int samplesPerChannel)
        {
            var pChanCfg = apiParam.wChanCfg[taskConfig.AiChannelId[chnIndex]];
            var pAdRange = apiParam.AdRanges[chnIndex];
            for (var i = 0; i < samplesPerChannel; ++i)
            {
                var ret = USB62401Import.UD_AI_2401_Scale32(apiParam.ModuleNum, pAdRange, pChanCfg, *((uint*)((int*)rawBuf + i * taskConfig.Channels.Count + chnIndex)), out double physicval);
                taskCheck.CheckErrCode(ret, "AITask.ScaleToPhysicDataFail");

                *((double*)((long*)outBuf + i * taskConfig.Channels.Count + chnIndex)) = physicval;
            }
        }

        private void ScaleThermoData(int chnIndex, uint[,] rawBuf, ref double[,] outBuf)
        {
            var chnId = taskConfig.AiChannelId[chnIndex];
            var pChanCfg = apiParam.wChanCfg[chnId];
            var pAdRange = apiParam.AdRanges[chnIndex];
            // The channel's ThermoType is passed to ADC_to_Thermo as a UInt16 code.
            var pThermoType = (UInt16)taskConfig.Channels[chnIndex].ThermoType;
            // Row counter running across all cold-junction runs; the number of rows scaled is the
            // sum of scaleColdCounts, not the row count of the buffer.
            var offset = 0;
            for (var j = 0; j < apiParam.scaleColdCounts.Count; j++)
            {
                // Each run of rows shares one cold-junction temperature: counts {3, 2} with
                // temperatures {25.1, 25.3} scale rows 0–2 with 25.1 and rows 3–4 with 25.3.
                var tempCold = apiParam.scaleColdJunc[j];
                for (int i = 0; i < apiParam.scaleColdCounts[j]; i++)
                {
                    var ret = USB62401Import.UD_AI_2401_Scale32(apiParam.ModuleNum, pAdRange, pChanCfg, rawBuf[offset, chnIndex], out double volValue);
                    taskCheck.CheckErrCode(ret, "AITask.ScaleToPhysicDataFail");

                    // Two driver calls per sample: the first gives the scaled ADC value, the
                    // second turns it into a temperature with the cold-junction value; either
                    // failing throws.
                    ret = USB62401Import.ADC_to_Thermo(pThermoType, volValue, tempCold, out double tempValue);
                    taskCheck.CheckErrCode(ret, "AITask.AdcToTempFail");

                    outBuf[offset, chnIndex] = tempValue;
                    offset++;
                }
            }
        }

        unsafe private void ScaleThermoData(int chnIndex, IntPtr rawBuf, IntPtr outBuf, int samplesPerChannel)
        {
            var chnId = taskConfig.AiChannelId[chnIndex];
            var pChanCfg = apiParam.wChanCfg[chnId];
            var pAdRange = apiParam.AdRanges[chnIndex];
            var pThermoType = (UInt16)taskConfig.Channels[chnIndex].ThermoType;
            var offset = 0;
            // As in the managed overload, the run lengths in scaleColdCounts decide how many rows
            // are written, and samplesPerChannel is not used.
            for (var j = 0; j < apiParam.scaleColdCounts.Count; j++)
            {
                var tempCold = apiParam.scaleColdJunc[j];
                for (int i = 0; i < apiParam.scaleColdCounts[j]; i++)
                {
                    var ret = USB62401Import.UD_AI_2401_Scale32(apiParam.ModuleNum, pAdRange, pChanCfg, *((uint*)((int*)rawBuf + offset * taskConfig.Channels.Count + chnIndex)), out double volValue);
                    taskCheck.CheckErrCode(ret, "AITask.ScaleToPhysicDataFail");

                    ret = USB62401Import.ADC_to_Thermo(pThermoType, volValue, tempCold, out double tempValue);
                    taskCheck.CheckErrCode(ret, "AITask.AdcToTempFail");

                    *((double*)((long*)outBuf + offset * taskConfig.Channels.Count + chnIndex)) = tempValue;

                    offset++;
                }
            }
        }

        private void ScaleRTDData(int chnIndex, uint[,] rawBuf, ref double[,] outBuf)
        {
            // RTD_PT100 uses 0.3851 Ω per degree from a 100 Ω base; any other ThermoType uses
            // 3.851 Ω per degree from 1000 Ω.
            double dToRRatio = (taskConfig.Channels[chnIndex].ThermoType == ThermoType.RTD_PT100) ? 0.3851 : 3.851;
            double baseR = (taskConfig.Channels[chnIndex].ThermoType == ThermoType.RTD_PT100) ? 100 : 1000;
            var pChanCfg = apiParam.wChanCfg[taskConfig.AiChannelId[chnIndex]];
            var pAdRange = apiParam.AdRanges[chnIndex];
            for (var i = 0; i < rawBuf.GetLength(0); ++i)
            {
                var ret = USB62401Import.UD_AI_2401_Scale32(apiParam.ModuleNum, pAdRange, pChanCfg, rawBuf[i, chnIndex], out double rMeasure);
                taskCheck.CheckErrCode(ret, "AITask.ScaleToPhysicDataFail");

                // The driver's scaled value is taken as resistance and converted to degrees.
                outBuf[i, chnIndex] = RValueToDegree(dToRRatio, baseR, rMeasure);
            }
        }
        unsafe private void ScaleRTDData(int chnIndex, IntPtr rawBuf, IntPtr outBuf, int samplesPerChannel)
        {
            double dToRRatio = (taskConfig.Channels[chnIndex].ThermoType == ThermoType.RTD_PT100) ? 0.3851 : 3.851;
            double baseR = (taskConfig.Channels[chnIndex].ThermoType == ThermoType.RTD_PT100) ? 100 : 1000;
            var pChanCfg = apiParam.wChanCfg[taskConfig.AiChannelId[chnIndex]];
            var pAdRange = apiParam.AdRanges[chnIndex];
            for (var i = 0; i < samplesPerChannel; ++i)
            {
                var ret = USB62401Import.UD_AI_2401_Scale32(apiParam.ModuleNum, pAdRange, pChanCfg, *((uint*)((int*)rawBuf + i * taskConfig.Channels.Count + chnIndex)), out double rMeasure);
                taskCheck.CheckErrCode(ret, "AITask.ScaleToPhysicDataFail");

                *((double*)((long*)outBuf + i * taskConfig.Channels.Count + chnIndex)) = RValueToDegree(dToRRatio, baseR, rMeasure);
            }
        }

        /// <summary>
        /// Linear conversion: 138.51 Ω on the 100 Ω base gives (138.51 − 100) / 0.3851 = 100
        /// degrees.
        /// </summary>
        private static double RValueToDegree(double dToRRatio, double baseR, double resist)
        {
            return (resist - baseR) / dToRRatio;
        }

        /// <summary>
        /// Resistance channels store the driver's scaled value as is.
        /// </summary>
        private void ScaleResistorData(int chnIndex, uint[,] rawBuf, ref double[,] outBuf)
        {
            var pChanCfg = apiParam.wChanCfg[taskConfig.AiChannelId[chnIndex]];
            var pAdRange = apiParam.AdRanges[chnIndex];
            for (var i = 0; i < rawBuf.GetLength(0); ++i)
            {
                var ret = USB62401Import.UD_AI_2401_Scale32(apiParam.ModuleNum, pAdRange, pChanCfg, rawBuf[i, chnIndex], out double physicval);
                taskCheck.CheckErrCode(ret, "AITask.ScaleToPhysicDataFail");

                outBuf[i, chnIndex] = physicval;
            }
        }

        /// <summary>
        /// Pointer twin of the managed resistor path, using the same interleaved indexing as the
        /// voltage path.
        /// </summary>
        unsafe private void ScaleResistorData(int chnIndex, IntPtr rawBuf, IntPtr outBuf, int samplesPerChannel)
        {
            var pChanCfg = apiParam.wChanCfg[taskConfig.AiChannelId[chnIndex]];
            var pAdRange = apiParam.AdRanges[chnIndex];
            for (var i = 0; i < samplesPerChannel; ++i)
            {
                var ret = USB62401Import.UD_AI_2401_Scale32(apiParam.ModuleNum, pAdRange, pChanCfg, *((uint*)((int*)rawBuf + i * taskConfig.Channels.Count + chnIndex)), out double physicval);
                taskCheck.CheckErrCode(ret, "AITask.ScaleToPhysicDataFail");

                *((double*)((long*)outBuf + i * taskConfig.Channels.Count + chnIndex)) = physicval;
            }
        }
    }
}
