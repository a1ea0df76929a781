/*
 * Records which CO signal each export destination should carry for one channel and applies that
 * record to the device through native routing calls. Add changes only the map. Arm, run before a
 * CO task starts, creates the native routes, while Clear, ClearAll and Reset disconnect routes and
 * then drop map entries. The native source number for each signal depends on the channel index
 * given at construction alongside the device handle.
 */
using System;
using System.Collections.Generic;

namespace TELTEZO
{
    /// <summary>
    /// 此类负责输出信号的配置读取
    /// </summary>
    public class COSignalExport
    {
        #region 构造函数
        internal COSignalExport(JY5320Device _devHandle,int channel)
        {
            devHandle = _devHandle;
            _channel = channel;

            // Starts empty, so Arm on a new object makes no native calls.
            Destination = new Dictionary<SignalExportDestination, String>();
        }
        #endregion


        #region 内部属性
        /// <summary>
        /// Holds one entry per destination, with the signal's enum name stored as text; Arm parses
        /// that name back into a COSignalExportSource.
        /// </summary>
        internal Dictionary<SignalExportDestination, String> Destination { get; }
        #endregion


        #region 公开方法
        /// <summary>
        /// 添加一个输出信号配置到配置集合中
        /// </summary>
        /// <param name="source">输出的信号</param>
        /// <param name="destination">输出信号到的目的地</param>
        public void Add(COSignalExportSource source, SignalExportDestination destination)
        {
            // Adding to a destination that already has a signal throws, names that signal, and
            // leaves the existing entry unchanged.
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
        public void Add(COSignalExportSource source, List<SignalExportDestination> destinations)
        {
            // No check runs before the loop, so destinations ahead of a taken one are kept when it
            // throws, and a destination repeated within the list fails on its second copy.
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
            // Throws when the destination has no entry, so clearing the same destination twice
            // fails the second time.
            if (!Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                    string.Format("Clear signal export failed because there is no signal route to {0}.", Enum.GetName(typeof(SignalExportDestination), destination)));
            }

            // The entry is removed only after the native disconnect returns success.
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
            // A failure on any key throws before Destination.Clear runs, leaving all entries in
            // place, even those whose routes were already disconnected.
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
        /// 在启动CO计数任务前将输出信号的配置集合按要求配置
        /// </summary>
        internal void Arm()
        {
            // Each entry becomes one native routing call; the first error stops the loop and
            // throws.
            foreach (SignalExportDestination item in Destination.Keys)
            {
                COSignalExportSource exportSource;
                // An entry whose text is not a COSignalExportSource name is passed over.
                if (!Enum.TryParse(Destination[item], out exportSource))
                {
                    continue;
                }
                // Channels other than 0 and 1 leave this at its initial 0, because the lookup
                // assigns only for those two.
                int SourceSignal=0;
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
            // Disconnects and forgets every route when the task stops, and fails the same way
            // ClearAll does.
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
        private void GetSourceSignalForChannel(COSignalExportSource source,ref int sourceSignal)
        {
            // Output maps to 38 on channel 0 and 42 on channel 1; every other source maps to 39
            // and 43.
            if (source == COSignalExportSource.Output)
            {
                switch (_channel)
                {
                    case 0:
                        sourceSignal = 38;
                        break;
                    case 1:
                        sourceSignal = 42;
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
