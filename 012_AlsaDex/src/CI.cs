namespace AlsaDex
{
    public sealed class CITimebase
    {
        public CITimebaseSource Source { get; set; }
    }

    /// <summary>
    /// Level-based pause of edge counting; ActivePolarity None leaves pausing off.
    /// </summary>
    public sealed class PauseTrigger
    {
        public LevelPolarity ActivePolarity { get; set; } = LevelPolarity.None;

        public InputTerminal Terminal { get; set; }
    }

    /// <summary>
    /// Output event of edge counting, raised when the count reaches Threshold.
    /// </summary>
    public sealed class EdgeCountingOutEvent
    {
        public LevelPolarity IdleState { get; set; } = LevelPolarity.LowLevel;

        public uint Threshold { get; set; } = uint.MaxValue;

        public IOTerminal Terminal { get; set; }
    }

    /// <summary>
    /// Routes of one counter's signals, armed at Start and removed at Stop. No caller adds a
    /// route, so there is none to connect.
    /// </summary>
    public class CISignalExport
    {
        private readonly AlsaDexDevice _devHandle;

        private readonly int _channel;

        internal CISignalExport(AlsaDexDevice devHandle, int channel)
        {
            _devHandle = devHandle;
            _channel = channel;
        }

        internal void Arm()
        {
        }

        internal void Reset()
        {
        }
    }
}
