namespace JYUSB67230
{
    /// <summary>
    /// Counter edge for JYUSB67230CITask.Polarity; Falling adds bit 8 to the control word.
    /// </summary>
    public enum CIEdge
    {
        Rising = 0,
        Falling = 1
    }
}
