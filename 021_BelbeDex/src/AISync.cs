/*
 * Holds the multi-board sync settings for an analog output task and, on Commit, sends the driver
 * sequence for the chosen role using the task's card ID. The properties can be changed freely, and
 * nothing reaches the hardware until Commit is called. With the default Independent topology,
 * Commit sends nothing. A master exports its start trigger and a sync pulse onto the chosen PXI
 * trigger lines and then sends a software trigger. A slave is told which PXI line carries the
 * pulse.
 */
using System.Threading;

namespace BelbeDex
{
    /// <summary>
    /// 多机同步配置
    /// </summary>
    public sealed class AISync
    {
        private readonly BelbeDexAOTask _taskHandle;

        /// <summary>
        /// 同步拓扑
        /// </summary>
        public SyncTopology Topology { set; get; }

        /// <summary>
        /// 触发路由引脚
        /// </summary>
        public SyncTriggerRouting TriggerRouting { set; get; }

        /// <summary>
        /// 脉冲路由引脚
        /// </summary>
        public SyncPulseRouting PulseRouting { set; get; }

        /// <summary>
        /// Defaults are no sync, trigger on PXI_Trig0 and pulse on PXI_Trig1; the master exports
        /// its pulse on its PulseRouting and a slave listens on its own PulseRouting, so the two
        /// are set to the same line.
        /// </summary>
        internal AISync(BelbeDexAOTask task)
        {
            _taskHandle = task;
            Topology = SyncTopology.Independent;
            TriggerRouting = SyncTriggerRouting.PXI_Trig0;
            PulseRouting = SyncPulseRouting.PXI_Trig1;
        }

        private static void CheckErrorCode(int errorCode, string errorMessage)
        {
            if (errorCode == 0) return;
            var message = SolbeNor.GetErrorCodeMessage(errorCode);
            throw new JYDriverException(errorCode, string.IsNullOrEmpty(message) ? errorMessage : message);
        }


        /// <summary>
        /// 提交多机同步
        /// </summary>
        public void Commit()
        {
          


            if (Topology == SyncTopology.Master)
            {
                // The codes are joined with the non-short-circuit |, so every call runs left to
                // right even after one fails, and the check throws if any code was nonzero,
                // reporting the OR'd value.
                CheckErrorCode(
                   
                     BelbeDexImport.JY9702Core_AWG_ConfigMultiBoardSync(_taskHandle.Device.CardID, (int)Topology) 
                   | BelbeDexImport.JY9702Core_AWG_SetSyncClkMode(_taskHandle.Device.CardID, 1)
                   | BelbeDexImport.JY9702Core_ExportSignal(_taskHandle.Device.CardID, (int)AOSignalExportSource.StartTrig, (int)TriggerRouting)
                   | BelbeDexImport.JY9702Core_ExportSignal(_taskHandle.Device.CardID, 4, (int)PulseRouting)
                   | BelbeDexImport.JY9702Core_AWG_ConfigPll(_taskHandle.Device.CardID)
                   | BelbeDexImport.JY9702Core_AWG_HardwareSyncClkOutPre(_taskHandle.Device.CardID)
                   | BelbeDexImport.JY9702Core_AWG_ClkSyncSendSoftwareTrigger(_taskHandle.Device.CardID)
                    , "Master Card Sync Commit failed.");
                // Blocks the calling thread for 200 ms after the master sequence before Commit
                // returns.
                Thread.Sleep(200);
            }
            // These are separate checks on the enum, so any topology other than Master or Slave
            // sends nothing.
            if (Topology ==  SyncTopology.Slave)
            {
                CheckErrorCode(
                                BelbeDexImport.JY9702Core_AWG_ConfigMultiBoardSync(_taskHandle.Device.CardID, (int)Topology)
                              | BelbeDexImport.JY9702Core_AWG_SetSyncClkMode(_taskHandle.Device.CardID, 1)
                              | BelbeDexImport.JY9702Core_AWG_SetSlaveSamplaClkSyncTrigger(_taskHandle.Device.CardID,(int) PulseRouting)
                              | BelbeDexImport.JY9702Core_AWG_ConfigPll(_taskHandle.Device.CardID)
                              | BelbeDexImport.JY9702Core_AWG_HardwareSyncClkOutPre(_taskHandle.Device.CardID)
                                , "Slave Card Sync Commit failed.");
            }
        }
    }
}
