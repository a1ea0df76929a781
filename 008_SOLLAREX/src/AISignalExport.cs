/*
 * Keeps the AI signals to export, with each destination mapped to a source stored as its enum
 * name, and applies them to the card. Arm routes every entry whose name parses, and Reset
 * disconnects every destination and empties the map. An error code from the card library raises
 * JYDriverException, with a message built from the code and the current method.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SOLLAREX
{
    /// <summary>
    /// 表示AI数字输出信号相关的属性。通过PXI总线输出数字信号
    /// </summary>
    public sealed class AISignalExport
    {
        private readonly JY6301Device Device;

        internal AISignalExport(JY6301Device device)
        {
            this.Device = device;
            this.Destination = new Dictionary<SignalExportDestination, String>();
        }

        /// <summary>
        /// Keyed by destination; the source is kept as its enum name and parsed back in Arm.
        /// </summary>
        internal Dictionary<SignalExportDestination, String> Destination { get; }

        /// <summary>
        /// 选择要输出的对应的信号
        /// </summary>
        internal void Arm()
        {
            foreach (var destination in this.Destination.Keys)
            {
                AISignalExportSource source;
                // This Enum.TryParse overload is case-sensitive and also accepts numeric strings.
                // An entry that fails to parse is skipped without a driver call.
                if (Enum.TryParse(this.Destination[destination], out source))
                {
                    // Destination is passed before source in this routing call.
                    var error = JY6301Import.SOLLAREX_SignalRouting(this.Device.Handle, (int)destination, (int)source);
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
            // Disconnects every key, including those that Arm skipped. Clear runs only after all
            // disconnects succeed.
            foreach (var destination in this.Destination.Keys)
            {
                int error = JY6301Import.SOLLAREX_DisconnectSignalRouting(this.Device.Handle, (int)destination);
                if (error != 0)
                {
                    throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error, MethodBase.GetCurrentMethod()));
                }
            }
            this.Destination.Clear();
        }
    }
}
