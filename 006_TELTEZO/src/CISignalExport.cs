/*
 * Keeps a per-channel map from export destination to the name of the CI signal to route there, and
 * turns that map into native routing calls on the device. Add only records entries in the map;
 * nothing reaches the hardware until Arm, which runs before a CI counting task starts and routes
 * each entry. Clear, ClearAll and Reset disconnect native routes and drop map entries, removing
 * entries only after the disconnect calls succeed. The device handle and channel index are fixed
 * at construction, and the channel selects the native source number for each signal.
 */
using System;
using System.Collections.Generic;

namespace TELTEZO
{
    /// <summary>
    /// 此类用来设置CI计数通道输出信号的配置信息
    /// </summary>
    public class CISignalExport
    {
        #region 构造函数
        /// <summary>
        /// The dictionary starts empty, so a new export object routes nothing when armed.
        /// </summary>
        internal CISignalExport(JY5320Device _devHandle, int channel)
        {
            devHandle = _devHandle;
            _channel = channel;
            Destination = new Dictionary<SignalExportDestination, String>();
        }
        #endregion


        #region 内部属性
        /// <summary>
        /// Keyed by destination, so a destination can carry only one signal while one signal may go
        /// to many destinations; the value is the enum name from ToString, which Arm parses back.
        /// </summary>
        internal Dictionary<SignalExportDestination, String> Destination { get; }
        #endregion


        #region 公开方法
        /// <summary>
        /// 添加一个输出信号配置到配置集合中
        /// </summary>
        /// <param name="source">输出的信号</param>
        /// <param name="destination">输出信号到的目的地</param>
        public void Add(CISignalExportSource source, SignalExportDestination destination)
        {
            // A destination already in the map is rejected rather than overwritten, and the
            // message names the signal it already carries.
            if (Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                    string.Format("Set signal export failed because the {0} has already been set to export {1} signal", Enum.GetName(typeof(SignalExportDestination), destination), Destination[destination]));
            }

            Destination.Add(destination, source.ToString());
        }


        /// <summary>
        /// 添加一组输出信号的配置到配置集合中
        /// </summary>
        /// <param name="source">输出的信号</param>
        /// <param name="destinations">输出信号到的目的地</param>
        public void Add(CISignalExportSource source, List<SignalExportDestination> destinations)
        {
            // Entries are added one at a time. If the third destination is already taken, the
            // first two stay added when the exception is thrown. A destination listed twice fails
            // on its second occurrence.
            for (int i = 0; i < destinations.Count; i++)
            {
                if (Destination.ContainsKey(destinations[i]))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                        string.Format("Set signal export failed because the {0} has already been set to export {1} signal", Enum.GetName(typeof(SignalExportDestination), destinations[i]), Destination[destinations[i]]));
                }

                Destination.Add(destinations[i], source.ToString());
            }
        }


        /// <summary>
        /// 将集合中指定的输出信号的配置移除
        /// </summary>
        /// <param name="destination">输出信号到的目的地</param>
        public void Clear(SignalExportDestination destination)
        {
            // Clearing a destination that was never added throws instead of doing nothing.
            if (!Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                    string.Format("Clear signal export failed because there is no signal route to {0}.", Enum.GetName(typeof(SignalExportDestination), destination)));
            }


            // The native route is disconnected first and the entry is removed only on success, so
            // a failed call leaves the map as it was.
            int errorCode = JY5320Import.TELTEZO_DisconnectSignalRouting(devHandle.Handle, (Int32)destination);

            if (errorCode != SolbeNor.Sucess)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }

            Destination.Remove(destination);
        }


        /// <summary>
        /// 清除所有的输出信号配置集合
        /// </summary>
        public void ClearAll()
        {
            // The first failed disconnect throws out of the loop before Destination.Clear runs, so
            // every entry stays in the map, including entries whose routes were already
            // disconnected.
            foreach (SignalExportDestination item in Destination.Keys)
            {
                int errorCode = JY5320Import.TELTEZO_DisconnectSignalRouting(devHandle.Handle, (Int32)item);

                if (errorCode != SolbeNor.Sucess)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }
            }

            Destination.Clear();
        }
        #endregion


        #region 内部方法
        /// <summary>
        /// 在启动CI计数任务前将输出信号的配置集合按要求配置
        /// </summary>
        internal void Arm()
        {
            // Routes every entry in turn; any native failure throws and stops the remaining
            // entries from being routed.
            foreach (SignalExportDestination item in Destination.Keys)
            {
                CISignalExportSource exportSource;
                // Values that do not parse back to a CISignalExportSource name are skipped without
                // error.
                if (!Enum.TryParse(Destination[item], out exportSource))
                {
                    continue;
                }

                // Starts at 0 and keeps that value for a channel other than 0 or 1, because the
                // lookup below assigns only for those two.
                int SourceSignal = 0;
                GetSourceSignalForChannel(exportSource, ref SourceSignal);

                int errorCode = JY5320Import.TELTEZO_SignalRouting(devHandle.Handle, SourceSignal, (Int32)item);
                if (errorCode != SolbeNor.Sucess)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }
            }
        }


        /// <summary>
        /// 在输出信号的配置集合重置 主要用于任务的终止
        /// </summary>
        internal void Reset()
        {
            // Uses the same disconnect-then-clear steps as ClearAll, applied when the task is
            // reset.
            foreach (SignalExportDestination item in Destination.Keys)
            {
                int errorCode = JY5320Import.TELTEZO_DisconnectSignalRouting(devHandle.Handle, (Int32)item);

                if (errorCode != SolbeNor.Sucess)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }
            }

            Destination.Clear();
        }
        #endregion


        #region 私有方法
        private void GetSourceSignalForChannel(CISignalExportSource source, ref int sourceSignal)
        {
            // Maps signal and channel to a native source number: SampleClock gives 37 on channel 0
            // and 41 on channel 1, and any other source gives 39 and 43.
            if (source == CISignalExportSource.SampleClock)
            {
                switch (_channel)
                {
                    case 0:
                        sourceSignal = 37;
                        break;
                    case 1:
                        sourceSignal = 41;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (_channel)
                {
                    case 0:
                        sourceSignal = 39;
                        break;
                    case 1:
                        sourceSignal = 43;
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion


        #region 私有字段
        private readonly JY5320Device devHandle;
        private readonly int _channel;
        #endregion
    }
}
