using System;

namespace ELDETO
{
    /// <summary>
    /// Measure parameters.
    /// </summary>
    public sealed class Measure
    {
        /// <summary>
        /// Gets or sets the edge to generate clocks.
        /// </summary>
        public CIClockEdge ClockEdge { get; set; }

        /// <summary>
        /// Gets or sets the clock source.
        /// </summary>
        public CIClockSource ClockSource { get; set; }

        /// <summary>
        /// Gets or sets the external clock frequency rate in Hertz.
        /// </summary>
        /// <exception cref="JYDriverException">
        /// Thrown when set(SolbeNorCode.CannotCall).
        /// </exception>
        public double ExternalClockRate { get; set; }

        /// <summary>
        /// Gets or sets the Measure type.
        /// </summary>
        /// <exception cref="JYDriverException">
        /// Thrown when set(SolbeNorCode.CannotCall).
        /// </exception>
        public MeasureType Type { get; set; }

        /// <summary>
        /// Initializes a new instance of the Measure class with given parameters.
        /// </summary>
        internal Measure(
            MeasureType type = MeasureType.SinglePeriodMSR,
            CIClockEdge edge = CIClockEdge.Rising,
            CIClockSource source = CIClockSource.Internal)
        {
            this.Type = type;
            this.ClockEdge = edge;
            this.ClockSource = source;
            // Zero means unset; ReadMeasure rejects it when the clock source is external.
            ExternalClockRate = 0;
        }
    }
}
