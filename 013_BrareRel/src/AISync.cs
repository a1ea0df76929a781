namespace BrareRel
{
    /// <summary>
    /// Multi-card sync settings. 018's AISync routes over PXI trigger lines; this card syncs over
    /// its SSI bus, so it has its own signal terminals.
    /// </summary>
    public sealed class AISync
    {
        public SyncTopology Topology { get; set; }
        public SyncSignalTernimal SyncPulseRouting { get; set; }
        public SyncSignalTernimal TriggerExport { get; set; }
        public SyncSignalTernimal TimeBaseExport { get; set; }

        public AISync()
        {
            this.Topology = SyncTopology.Independent;
            this.SyncPulseRouting = SyncSignalTernimal.NONE;
            this.TriggerExport = SyncSignalTernimal.NONE;
            this.TimeBaseExport = SyncSignalTernimal.NONE;
        }
    }

    public enum SyncSignalTernimal
    {
        NONE = 0,
        SSI,
    }

    public enum TimeBaseSource
    {
        Internal = 0,
        SSI,
    }
}
