/*
 * Records which signal should drive each PXI trigger line, and applies or removes those routes on
 * the device. Add only fills the Destination map, keyed by trigger line with the source name
 * stored as text. The internal Arm call parses each name back to AISignalExportSource and routes
 * it through the device handle. Clear, ClearAll and Reset disconnect routes on the device and drop
 * them from the map, so the map is this object's only record of the lines it routes. Each trigger
 * line holds one source, while one source may feed several lines.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SOLLEREL
{
    /// <summary>
    /// 表示AI数字输出信号相关的属性。通过PXI总线输出数字信号
    /// </summary>
    /// <remarks>
    ///	    允许七个模块的AI输出信号同时连接到一个触发总线上.
    ///
    ///		发送数字触发时序：
    ///		<para>AIDevice1.SignalExport.Clear()</para>
    ///		<para>AIDevice1.SignalExport.Add(AISignalExportSource.sampleTrigger, new List&lt;SignalExportDestination&gt; { SignalExportDestination.PXI_TRIG4, SignalExportDestination.PXI_TRIG5 });</para>
    ///		<para>AIDevice2.SignalExport.Clear()</para>
    ///		<para>AIDevice2.SignalExport.Add(AISignalExportSource.sampleTrigger, new List&lt;SignalExportDestination&gt; { SignalExportDestination.PXI_TRIG4, SignalExportDestination.PXI_TRIG5});</para>
    /// </remarks>
    public class AISignalExport
    {
        /// <summary>
        /// Supplies the handle that every native routing and disconnect call here uses.
        /// </summary>
        private readonly JY6302Device Device;

        internal AISignalExport(JY6302Device device)
        {
            this.Device = device;
            this.Destination = new Dictionary<SignalExportDestination, String>();
        }

        /// <summary>
        /// Maps a trigger line to the name of the source to export; a key's presence marks the line
        /// as taken.
        /// </summary>
        internal Dictionary<SignalExportDestination, String> Destination { get; }

        /// <summary>
        /// 驱动数字输出信号（不能将一个输出信号同时连接多个PXI_TRIG）
        /// </summary>
        /// <param name="source">数字信号的来源（参见AIDigitalTriggerSource）</param>
        /// <param name="destination">数字信号目标PXI_TRIG端口</param>
        public void Add(AISignalExportSource source, SignalExportDestination destination)
        {
            // A second Add for the same line throws and names the source already on it, instead of
            // replacing it.
            if (this.Destination.ContainsKey(destination) == true)
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid, string.Format("Set signal export failed because the {0} has already been set to export {1} signal", Enum.GetName(typeof(SignalExportDestination), destination), this.Destination[destination]));
            }
            this.Destination.Add(destination, source.ToString());
        }

        /// <summary>
        /// 驱动数字输出信号（不能将一个输出信号同时连接多个PXI_TRIG）
        /// </summary>
        /// <param name="source">数字信号的来源（参见AIDigitalTriggerSource）</param>
        /// <param name="destinations">数字信号目标PXI_TRIG端口的列表</param>
        public void Add(AISignalExportSource source, List<SignalExportDestination> destinations)
        {
            // Lines are added one at a time, so if a later line is already taken, the earlier
            // lines from this list stay in the map.
            for (int i = 0; i < destinations.Count; ++i)
            {
                if (this.Destination.ContainsKey(destinations[i]) == true)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid, string.Format("Set signal export failed because the {0} has already been set to export {1} signal", Enum.GetName(typeof(SignalExportDestination), destinations[i]), this.Destination[destinations[i]]));
                }
                this.Destination.Add(destinations[i], source.ToString());
            }
        }

        /// <summary>
        /// 取消驱动数字输出信号到指定的PXI_TRIG端口
        /// </summary>
        /// <param name="destination">指定的PXI_TRIG端口</param>
        public void Clear(SignalExportDestination destination)
        {
            if (this.Destination.ContainsKey(destination) == false)
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid, string.Format("Clear signal export failed because there is no signal route to {0}.", Enum.GetName(typeof(SignalExportDestination), destination)));
            }
            // Disconnects on the device before removing the entry; if the native call fails, it
            // throws and the entry remains.
            int error = JY6302Import.SOLLEREL_DisconnectSignalRouting(this.Device.Handle, (int)destination);
            if (error != 0)
            {
                throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error, MethodBase.GetCurrentMethod()));
            }
            this.Destination.Remove(destination);
        }

        /// <summary>
        /// 取消驱动所有数字输出信号
        /// </summary>
        public void ClearAll()
        {
            var desPort = this.Destination.Keys;
            // Stops at the first failed disconnect, leaving the whole map in place, including
            // lines already disconnected.
            foreach (var destination in desPort)
            {
                int error = JY6302Import.SOLLEREL_DisconnectSignalRouting(this.Device.Handle, (int)destination);
                if (error != 0)
                {
                    throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error, MethodBase.GetCurrentMethod()));
                }
            }
            // The map is cleared only after every disconnect has succeeded.
            this.Destination.Clear();
        }

        /// <summary>
        /// 选择要输出的对应的信号
        /// </summary>
        internal void Arm()
        {
            foreach (var destination in this.Destination.Keys)
            {
                AISignalExportSource source;
                // A stored name that does not parse back to the enum is skipped without error. The
                // first failing route call throws, and later lines are not routed.
                if (Enum.TryParse(this.Destination[destination], out source))
                {
                    var error = JY6302Import.SOLLEREL_SignalRouting(this.Device.Handle, (int)destination, (int)source);
                    if (error != 0)
                    {
                        throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error, MethodBase.GetCurrentMethod()));
                    }
                }
            }
        }

        /// <summary>
        /// 释放所有连接的信号
        /// </summary>
        internal void Reset()
        {
            var desPort = this.Destination.Keys;
            // Runs the same disconnect-then-clear sequence as ClearAll.
            foreach (var destination in desPort)
            {
                int error = JY6302Import.SOLLEREL_DisconnectSignalRouting(this.Device.Handle, (int)destination);
                if (error != 0)
                {
                    throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error, MethodBase.GetCurrentMethod()));
                }
            }
            this.Destination.Clear();
        }
    }
}
