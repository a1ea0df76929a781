using System;
using System.Reflection;

namespace ZENDEREX
{
    /// <summary>
    /// Represents the settings of multi-device synchronization.
    /// </summary>
    public sealed class Sync
    {
        #region private fields
        /// <summary>
        /// Error code of the driver function.
        /// </summary>
        private int _result;
        /// <summary>
        /// The lock status of PLLsynchronized
        /// </summary>
        private bool _pllSynchronized;
        /// <summary>
        /// The lock status of ADC synchronized
        /// </summary>
        private bool _adcSynchronized;

        private readonly IntPtr _hanlde = IntPtr.Zero;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Sync"/> class.
        /// </summary>
        internal Sync(IntPtr deviceHanlde)
        {
            //Synchronization is independent by default.
            this._hanlde = deviceHanlde;
            // Defaults to an independent topology with PXI_Trig0 as the trigger terminal.
            this.Topology = SyncTopology.Independent;
            this.TriggerRoutingTerminal = SyncTriggerTerminal.PXI_Trig0;
        }

        #region public properties
        /// <summary>
        /// Gets or sets the synchronization topology.
        /// </summary>
        public SyncTopology Topology { get; set; }

        /// <summary>
        /// Gets or sets the trigger routing terminal position where to connect the ADC trigger signal. 
        /// This property only effect to slave devices when the synchronization topology is PXI_Trig_Based,
        ///  and only effect to master device when the synchronization topology is PXI_SatrStar_Base.
        /// </summary>
        public SyncTriggerTerminal TriggerRoutingTerminal { get; set; }

        /// <summary>
        /// Gets the device synchronization status, this property returns whether both the PLL and the ADC are synchronized.
        /// </summary>
        public bool Synchronized
        {
            // Queries the driver on every read, with no caching. A failure is reported as
            // InterError; the driver code appears only in the message.
            get
            {
                this._result = JY9516Import.ZENDEREX_AI_CheckSyncStatus(this._hanlde,
                    out _pllSynchronized, out _adcSynchronized);
                if (this._result != 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InterError,
                        SolbeNor.GetErrorCodeMessage(this._result, MethodInfo.GetCurrentMethod()));
                }
                // True only when both the PLL and the ADC report lock.
                return _pllSynchronized && _adcSynchronized;
            }
        }
        #endregion
    }
}
