/*
 * Holds advanced AI settings (a rate value and the double-sampling options) and the AI
 * signal-route table. AISignalExport keeps that table in memory and connects or disconnects the
 * routes through the driver. Add only records a source name for each destination and rejects a
 * destination that is already taken. Arm later parses each stored name back into a source and
 * connects it. Reset disconnects every route but keeps the table, while Clear and ClearAll
 * disconnect routes and also drop their entries. Any driver result other than success becomes a
 * JYDriverException carrying the driver's message.
 */
using System;
using System.Collections.Generic;
using JYLog;
namespace ZALLENOR
{
    /// <summary>
    /// AI的高级配置参数
    /// </summary>
    public sealed class AIAdvanced
    {
        /// <summary>
        /// Backs ConvertRate; the constructor sets it to -1, and the setter stores whatever it is
        /// given without a range check.
        /// </summary>
        private double _scanRate;
        /// <summary>
        /// Created by the constructor, so DSMode is non-null until a caller assigns something else.
        /// </summary>
        private DSMode _dsMode;

        /// <summary>
        /// 扫描频率
        /// </summary>
        public double ConvertRate { get { return _scanRate; } set { _scanRate = value; } }

        /// <summary>
        /// 双采样/平滑/快速设置
        /// </summary>
        public DSMode DSMode { get { return _dsMode; } set { _dsMode = value; } }

        /// <summary>
        /// Internal, so only the library itself creates these settings objects.
        /// </summary>
        internal AIAdvanced()
        {
            _scanRate = -1;
            _dsMode = new DSMode();
        }
    }

    /// <summary>
    /// 双采样相关配置参数
    /// </summary>
    public sealed class DSMode
    {

        /// <summary>
        /// 使能双采样
        /// </summary>
        public bool Enable { get; set; }

        /// <summary>
        /// 抑制的工频设置
        /// </summary>
        public PowerLineFrequency PowerLineFrequency { get; set; }

        /// <summary>
        /// Defaults are double sampling off and 50 Hz power-line rejection.
        /// </summary>
        internal DSMode()
        {
            Enable = false;
            PowerLineFrequency = PowerLineFrequency._50Hz;
        }
    }

    /// <summary>
    /// 信号到控件电路的连接,各个数值来自枚举型
    /// </summary>
    public class AISignalExport
    {
        /// <summary>
        /// Its Handle is passed to every routing call this class makes.
        /// </summary>
        private readonly JY5500Device devHandle;
        /// <summary>
        /// Keyed by destination, so each destination carries at most one source; the value is the
        /// source enum's ToString text, which Arm parses back.
        /// </summary>
        internal Dictionary<SignalExportDestination, string> Destination { get; }

        /// <summary>
        /// 单个输出对应单个输入，一一映射关系
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        /// <exception cref="JYDriverException"></exception>
        public void Add(AISignalExportSource source, SignalExportDestination destination)
        {

            // A destination already in the table is refused, and the message names the source it
            // currently carries.
            if (Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                string.Format("Set signal export failed because the {0} has already been set to export {1} signal", Enum.GetName(typeof(SignalExportDestination), destination), Destination[destination]));
            }
            // Only the table changes here; the hardware connection is made later by Arm.
            Destination.Add(destination, source.ToString());
        }

        /// <summary>
        /// 路由到不同输出端口
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destinations"></param>
        public void Add(AISignalExportSource source, List<SignalExportDestination> destinations)
        {
            // Entries are added one at a time, so if a later destination is already taken, the
            // earlier ones from this list stay recorded; a destination repeated within the list
            // fails on its second occurrence.
            for (int i = 0; i < destinations.Count; ++i)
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
        /// 清除信号在某个端口上的使用
        /// </summary>
        /// <param name="destination"></param>
        public void Clear(SignalExportDestination destination)
        {
            // The hardware route is disconnected first, and the entry is removed only after that
            // succeeds, so a failed disconnect leaves the entry in the table.
            if (Destination.ContainsKey(destination))
            {
                int ret = JY5500Import.ZALLENOR_DisconnectSignalRouting(devHandle.Handle, (int)destination);
                if ((int)TER.ZALLENOR_SUCCESS != ret)
                {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                }
                Destination.Remove(destination);
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                string.Format("Clear signal export failed because there is no signal route to {0}.", Enum.GetName(typeof(SignalExportDestination), destination)));
            }
        }

        /// <summary>
        /// 清除所有信号在端口上的使用。
        /// </summary>
        public void ClearAll()
        {
            // Destination.Clear runs only after every disconnect succeeds; a failure part way
            // leaves the whole table intact even though earlier routes are already disconnected.
            foreach (var item in Destination.Keys)
            {
                int ret = JY5500Import.ZALLENOR_DisconnectSignalRouting(devHandle.Handle, (int)item);
                if ((int)TER.ZALLENOR_SUCCESS != ret)
                {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                }
            }
            Destination.Clear();
        }

        /// <summary>
        /// 连接各个信号
        /// </summary>
        internal void Arm()
        {
            // Entries written by Add hold an enum's ToString text, which TryParse reads back; any
            // entry that fails to parse is skipped with no error.
            foreach (var item in Destination.Keys)
            {
                AISignalExportSource source;
                if (Enum.TryParse(Destination[item], out source))
                {
                    // Connects source to destination; the first failure throws, and routes
                    // connected earlier in this pass stay connected.
                    int ret = JY5500Import.ZALLENOR_SignalRouting(devHandle.Handle, (int)source, (int)item);
                    if ((int)TER.ZALLENOR_SUCCESS != ret)
                    {
                        throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                    }
                }
            }
        }

        /// <summary>
        /// 断开各个信号
        /// </summary>
        internal void Reset()
        {
            // This disconnects like ClearAll but keeps the map. It is called from Stop, so the
            // routes are rebuilt by Arm on the next Start.
            foreach (var item in Destination.Keys)
            {
                int ret = JY5500Import.ZALLENOR_DisconnectSignalRouting(devHandle.Handle, (int)item);
                if ((int)TER.ZALLENOR_SUCCESS != ret)
                {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                }
            }
        }

        /// <summary>
        /// The table starts empty, so Arm and Reset make no driver calls until Add is used.
        /// </summary>
        internal AISignalExport(JY5500Device _devHandle)
        {
            devHandle = _devHandle;
            Destination = new Dictionary<SignalExportDestination, string>();
        }
    }
}
