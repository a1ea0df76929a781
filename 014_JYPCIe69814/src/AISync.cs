namespace JYPCIe69814
{
    public sealed class AISync
    {
        public SyncTopology Topology { get; set; }
        public SyncTriggerRouting TriggerRouting { get; set; }

        /// <summary>
        /// Defaults to a card working on its own, with no trigger routed.
        /// </summary>
        internal AISync(JYPCIe69814AITask task)
        {
            Topology = SyncTopology.Independent;
            TriggerRouting = SyncTriggerRouting.NONE;
        }
    }
}
