using System;
using System.Linq;

namespace MELMETO
{
    /// <summary>
    /// Represents the configurations of multi-module snychronous.
    /// </summary>
    public sealed class AISync
    {
        /// <summary>
        /// Gets or sets the topology of the multi-module synchronous topology.
        /// </summary>
        public SyncTopology Topology { get; set; }

        /// <summary>
        /// Gets the sync valid signal delays to device's sample clock(ref the user manual).
        /// The trigger of the sampling start position. When the trigger condition is met, 
        /// if the configured data length does not exceed the maximum data length, it will be adjusted
        /// forward from the beginning of the trigger condition point by (configured data length-9 clock sampling); 
        /// if the configured data length exceeds the maximum data length, it will be the same as the configured data length. 
        /// The number of data that can be gated is equal. 
        /// When acquiring slave PXIe-9811, 
        /// use the master PXIe-9811 sampling clock signal to sample the SyncValid signal and generates the SyncValidDelay signal.
        /// </summary>
        public int SyncDelaySamplesNum
        {
            get
            {
                // Returns 9 for a master or slave card and 0 for an independent card, so the
                // 9-sample delay applies only with synchronization.
                if (Topology == SyncTopology.Independent)
                    return 0;
                return 9;
            }
        }

        /// <summary>
        /// Gets or sets the external trigger source signal of the multi-module synchronous topology.
        /// </summary>
        public SyncTriggerRouting TriggerRouting { get; set; }

        /// <summary>
        /// Gets or sets the pulse export destination for the multi-module synchronous topology.
        /// </summary>
        public SyncPulseRouting PulseRouting { get; set; }

        private bool _commited;

        /// <summary>
        /// The owning task provides the device handle, the sample rate, the clock and the trigger
        /// settings that Commit applies.
        /// </summary>
        private readonly JY9818AITask _taskHandle;

        #region Private API

        internal AISync(JY9818AITask task)
        {
            _taskHandle = task;
            _commited = false;

            Topology = SyncTopology.Independent;
            TriggerRouting = SyncTriggerRouting.NONE;
            PulseRouting = SyncPulseRouting.NONE;
        }

        /// <summary>
        /// Save the above configurations to device.
        /// </summary>
        public void Commit()
        {
            // Commit arms the signal exports, programs the rate and the clock, and then sets the
            // topology and routing only once for each AISync instance.
            int error = 0;

            // Arm first.
            _taskHandle.SignalExport.Arm();

            // Set sample rate.
            double actualSampleRate = 0;
            // Validation.
            if (_taskHandle.SampleRate > 125E6 || _taskHandle.SampleRate < 2E3)
            {
                // The rate must be between 2 kS/s and 125 MS/s; anything outside that range is
                // rejected here before the driver is called.
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "SampleRate Invalid");
            }
            error = JY9818Import.MELMETO_AI_SetSampleRate(_taskHandle.Device.Handle, _taskHandle.SampleRate, out actualSampleRate);
            if (error < 0)
            {
                throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
            }
            // The task's rate is overwritten with the rate the hardware actually achieved, so a
            // later read reports the real rate and not the requested one.
            _taskHandle.SampleRate = actualSampleRate;

            // Set sample clock.
            error = JY9818Import.MELMETO_AI_SetSampleClock(_taskHandle.Device.Handle, (Int32)_taskHandle.SampleClock.Source, _taskHandle.SampleClock.External.ExpectedRate);
            if (error < 0)
            {
                throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
            }

            // Topology, routing and the PLL commit run only on the first Commit; later calls
            // update the rate and clock but do not reroute.
            if (!_commited)
            {
                if (Topology == SyncTopology.Master)
                {
                    error = JY9818Import.MELMETO_SetAISampleClkSyncTopology(_taskHandle.Device.Handle, (Int32)SyncTopology.Master);
                    if (error < 0)
                    {
                        throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
                    }

                    // Only export start trigger when in Start trigger mode.
                    if (_taskHandle.Trigger.Mode == AITriggerMode.Start && TriggerRouting != SyncTriggerRouting.NONE)
                    {
                        // The master exports its own start trigger on the shared line so the
                        // slaves receive the same event.
                        error = JY9818Import.MELMETO_SignalRouting(_taskHandle.Device.Handle, (Int32)AISignalExportSource.StartTrig, (Int32)TriggerRouting);
                        if (error < 0)
                        {
                            throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
                        }
                    }
                    else if (_taskHandle.Trigger.Mode == AITriggerMode.Reference && TriggerRouting != SyncTriggerRouting.NONE)
                    {
                        error = JY9818Import.MELMETO_SignalRouting(_taskHandle.Device.Handle, (Int32)AISignalExportSource.ReferenceTrig, (Int32)TriggerRouting);
                        if (error < 0)
                        {
                            throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
                        }
                    }

                    // This runs even when PulseRouting is NONE, in which case -1 is passed to the
                    // driver as the destination.
                    error = JY9818Import.MELMETO_SignalRouting(_taskHandle.Device.Handle, (Int32)AISignalExportSource.SyncTriggerOut, (Int32)PulseRouting);
                    if (error < 0)
                    {
                        throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
                    }
                }
                else if (Topology == SyncTopology.Slave)
                {
                    // A slave is always forced to a digital trigger so it follows the master's
                    // exported trigger; this overwrites whatever trigger type the caller set.
                    _taskHandle.Trigger.Type = AITriggerType.Digital;
                    if (TriggerRouting != SyncTriggerRouting.NONE)
                    {
                        // The cast is valid because SyncTriggerRouting and AIDigitalTriggerSource
                        // use the same line numbers.
                        _taskHandle.Trigger.Digital.Source = (AIDigitalTriggerSource)TriggerRouting;
                    }

                    // Slaves are configured with topology value 3, not with SyncTopology.Slave.
                    error = JY9818Import.MELMETO_SetAISampleClkSyncTopology(_taskHandle.Device.Handle, 3);
                    if (error < 0)
                    {
                        throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
                    }
                    if (_taskHandle.Trigger.Mode == AITriggerMode.Start && TriggerRouting != SyncTriggerRouting.NONE)
                    {
                        // The argument order is the reverse of the master's: here the shared line
                        // is the source and the card's start trigger is the destination.
                        error = JY9818Import.MELMETO_SignalRouting(_taskHandle.Device.Handle, (Int32)TriggerRouting, (Int32)AISignalExportSource.StartTrig);
                        if (error < 0)
                        {
                            throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
                        }
                    }
                    else if (_taskHandle.Trigger.Mode == AITriggerMode.Reference && TriggerRouting != SyncTriggerRouting.NONE)
                    {
                        error = JY9818Import.MELMETO_SignalRouting(_taskHandle.Device.Handle, (Int32)TriggerRouting, (Int32)AISignalExportSource.ReferenceTrig);
                        if (error < 0)
                        {
                            throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
                        }
                    }

                    // The sync pulse line is routed to destination 0 on the slave, taking
                    // PulseRouting as the source.
                    error = JY9818Import.MELMETO_SignalRouting(_taskHandle.Device.Handle, (Int32)PulseRouting, 0);
                    if (error < 0)
                    {
                        throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
                    }
                }
                else
                {
                    error = JY9818Import.MELMETO_SetAISampleClkSyncTopology(_taskHandle.Device.Handle, (Int32)SyncTopology.Independent);
                    if (error < 0)
                    {
                        throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
                    }
                }

                // The PLL configuration is committed after the topology is set, so the clock
                // settings apply to the chosen sync mode.
                error = JY9818Import.MELMETO_AI_CommitPLLConfiguration(_taskHandle.Device.Handle);
                if (error < 0)
                {
                    throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
                }

                // Set only after every step succeeds, so if any step throws, the next Commit
                // retries the whole setup.
                _commited = true;
            }
        }
        #endregion
    }
}
