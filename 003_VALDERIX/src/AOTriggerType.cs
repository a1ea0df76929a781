namespace VALDERIX
{
    /// <summary>
    /// Code 2 is unused, so Soft stays at 3 as in AITriggerType.
    /// </summary>
    public enum AOTriggerType : int
    {
        Immediate = 0,
        Digital = 1,
        Soft = 3,
        // The program's names for Immediate and Soft.
        None = Immediate,
        SwTrig = Soft,
    }
}
