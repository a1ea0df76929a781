/*
 * Holds the edge-counting settings for one counter channel, which by default counts up from zero.
 */
namespace VALDERIX
{
    public sealed class EdgeCounting
    {
        public int InitialCount { get; set; }
        public CountDirection Direction { get; set; }
        public EdgeType ActiveEdge { get; set; }
        public PauseTrigger Pause { get; set; }
        public EdgeCountingOutEvent OutEvent { get; set; }
        // Terminals
        public InputTerminal InputTerminal { get; set; }
        public InputTerminal DirTerminal { get; set; }
        internal EdgeCounting(uint channelID)
        {
            InitialCount = 0;
            Direction = CountDirection.Up;
            Pause = new PauseTrigger();
            OutEvent = new EdgeCountingOutEvent();

            // Default terminals for the source, gate, aux and out lines are looked up by channel
            // ID and cast to the matching terminal enums. Gate goes to the pause trigger, aux to
            // the direction input, and out to the output event.
            InputTerminal = (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Source, channelID);
            Pause.Terminal = (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Gate, channelID);
            DirTerminal = (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Aux, channelID);
            OutEvent.Terminal = (IOTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Out, channelID);
        }
    }
}
