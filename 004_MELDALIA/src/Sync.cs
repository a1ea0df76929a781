/*
 * Holds a synchronization topology and trigger routing as plain settable properties, starting at
 * Independent and PXI_Trig0; it makes no driver calls.
 */
namespace MELDALIA
{
    public sealed class Sync
    {
        public SyncTopology Topology { get; set; }

        public SyncTriggerRouting TriggerRouting { get; set; }

        internal Sync()
        {
            Topology = SyncTopology.Independent;
            TriggerRouting = SyncTriggerRouting.PXI_Trig0;
        }
    }
}
