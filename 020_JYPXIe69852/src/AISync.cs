namespace JYPXIe69852
{
    public sealed class AISync
    {
        public SyncTopology Topology { get; set; }
        public SyncTriggerRouting TriggerRouting { get; set; }

        /// <summary>
        /// Defaults to a card working on its own, with no trigger routed.
        /// </summary>
        internal AISync(JYPXIe69852AITask task)
        {
            Topology = SyncTopology.Independent;
            TriggerRouting = SyncTriggerRouting.NONE;
        }
    }
}
