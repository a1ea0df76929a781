namespace VALDERIX
{
    /// <summary>
    /// Specifies the equipment synchronization topology.
    /// </summary>
    public enum SyncTopology
    {
        //
        // 摘要:
        //     All devices in the synchronization group are of equal position, there is no
        //     master in the group. After one equipment triggers the interrupt, others all respond
        //     to this trigger and generate external trigger signals to start the next cycle.
        Independent = 0,
        //
        // 摘要:
        //     Identifies the board as the clock master within a MultiFunction synchronization
        //     group.
        Master = 1,
        //
        // 摘要:
        //     Identifies the board as a slave within a MultiFunction synchronization group.
        Slave = 2
    }
}
