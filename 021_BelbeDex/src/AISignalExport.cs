/*
 * Keeps a per-card table of signal routes, each destination terminal mapped to the one source
 * exported to it, and sends each new route to the driver with JY9702Core_ExportSignal. A
 * destination can hold only one route, and adding one already in the table throws
 * SignalExportDestinationInvalid. ClearAll resets the card's GPIO through the driver and then
 * empties the table. It skips the driver call when nothing is recorded. Instances are created only
 * inside the assembly, each bound to one card ID.
 */
using System.Collections.Generic;
using System.Linq;

namespace BelbeDex
{
    /// <summary>
    /// 导出信号
    /// </summary>
    public class AOSignalExport
    {
        private readonly int _cardId;
        /// <summary>
        /// Keyed by destination, so a terminal maps to a single source while one source may feed
        /// many terminals.
        /// </summary>
        private readonly Dictionary<SignalExportDestination, AOSignalExportSource> _routeMapping;

        /// <summary>
        /// 添加路由：把导出信号source路由到停靠点destination
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        public void Add(AOSignalExportSource source, SignalExportDestination destination)
        {
            if (_routeMapping.ContainsKey(destination))
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.SignalExportDestinationInvalid, "SignalExportDestinationInvalid。");
            }

            // The route is recorded before the driver call, so if the call fails the destination
            // stays in the table and later Add calls for it are refused until ClearAll.
            _routeMapping.Add(destination,source);
            var errorCode = BelbeDexImport.JY9702Core_ExportSignal(_cardId, (int) source, (int) destination);

                if (errorCode != 0)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }
           
        }

        /// <summary>
        /// 添加路由：把导出信号source路由到停靠点destinations
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destinations"></param>
        public void Add(AOSignalExportSource source, List<SignalExportDestination> destinations)
        {
            // Every destination is checked against the existing table before any is routed, so one
            // already-taken terminal rejects the whole list with nothing sent.
            if (destinations.Any(destination => _routeMapping.ContainsKey(destination)))
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.SignalExportDestinationInvalid, "SignalExportDestinationInvalid。");
            }

            foreach (var destination in destinations)
            {
                _routeMapping.Add(destination, source);
                CheckErrorCode(BelbeDexImport.JY9702Core_ExportSignal(_cardId, (int) source, (int) destination), "JY9702Core_ExportSignal failed.");
            }
               
        }

        /// <summary>
        /// 清除全部路由
        /// </summary>
        public void ClearAll()
        {
            // An empty table means no route was ever sent, so the GPIO reset is skipped.
            if (_routeMapping.Count == 0)
            {
                return;
            }
            // The table is cleared only after the reset succeeds; if the reset throws, the
            // recorded routes remain.
            CheckErrorCode(BelbeDexImport.JY9702Core_ResetGPIO(_cardId), "JY9702Core_ResetGPIO failed.");
            _routeMapping.Clear();
          
        }

        internal AOSignalExport(int cardId)
        {
            _cardId = cardId;
            _routeMapping = new Dictionary<SignalExportDestination, AOSignalExportSource>(10);
        }

        private static void CheckErrorCode(int errorCode, string errorMessage)
        {
            if (errorCode == 0) return;
            var message = SolbeNor.GetErrorCodeMessage(errorCode);
            // Prefers the driver's message for the code and falls back to the caller's text when
            // that message is null or empty.
            throw new JYDriverException(errorCode, string.IsNullOrEmpty(message) ? errorMessage : message);
        }
    }

    /// <summary>
    /// 导出信号源
    /// </summary>
    public enum AOSignalExportSource
    {
        /// <summary>
        /// 任务触发，设置触发后开始生成波形
        /// </summary>
        StartTrig=1,

      
    }
}
