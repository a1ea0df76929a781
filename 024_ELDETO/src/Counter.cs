namespace ELDETO
{
    public sealed class Counter
    {
        /// <summary>
        /// Initializes a new instance of the CounterCTR class.
        /// </summary>
        internal Counter()
        {
            // Counter defaults: start at 0, internal clock on the rising edge, internal gate
            // active high, counting up.
            InitialCount = 0;
            ClockSource = CIClockSource.Internal;
            ClockEdge = CIClockEdge.Rising;
            GateSource = CIGateSource.Internal;
            GatePolarity = CIPolarity.HighActive;
            CountDirection = CountDirection.Up;
            DirectionPolarity = CIPolarity.HighActive;
        }

        /// <summary>
        /// Gets or sets the edge to generate clocks.
        /// </summary>
        /// <exception cref="JYDriverException">
        /// Thrown when set(SolbeNorCode.CannotCall).
        /// </exception>
        public CIClockEdge ClockEdge { get; set; }

        /// <summary>
        /// Gets or sets the clock source.
        /// </summary>
        /// <exception cref="JYDriverException">
        /// Thrown when set(SolbeNorCode.CannotCall).
        /// </exception>
        public CIClockSource ClockSource { get; set; }

        /// <summary>
        /// Gets or sets the count direction.
        /// </summary>
        /// <exception cref="JYDriverException">
        /// Thrown when set(SolbeNorCode.CannotCall).
        /// </exception>
        public CountDirection CountDirection { get; set; }

        /// <summary>
        /// Gets or sets the direction control line polarity.
        /// </summary>
        /// <exception cref="JYDriverException">
        /// Thrown when set(SolbeNorCode.CannotCall).
        /// </exception>
        public CIPolarity DirectionPolarity { get; set; }

        /// <summary>
        /// Gets or sets the gate control line polarity.
        /// </summary>
        /// <exception cref="JYDriverException">
        /// Thrown when set(SolbeNorCode.CannotCall).
        /// </exception>
        public CIPolarity GatePolarity { get; set; }

        /// <summary>
        /// Gets or sets the gate source.
        /// </summary>
        /// <exception cref="JYDriverException">
        /// Thrown when set(SolbeNorCode.CannotCall).
        /// </exception>
        public CIGateSource GateSource { get; set; }

        /// <summary>
        /// Gets or sets the initial count.
        /// </summary>
        public uint InitialCount { get; set; }
    }
}
