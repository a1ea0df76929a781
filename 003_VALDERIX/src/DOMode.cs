using System;

namespace VALDERIX
{
    /// <summary>
    /// The mode of digital output task.
    /// </summary>
    public enum DOMode
    {
        /// <summary>
        /// The DO task generates a finite amount of samples.
        /// </summary>
        Finite = 0,
        /// <summary>
        /// The DO task generates samples continuously, wrapping around the buffer.
        /// </summary>
        ContinuousWrapping = 1,
        /// <summary>
        /// The DO task generates samples continuously without wrapping around the buffer.
        /// </summary>
        ContinuousNoWrapping = 2,
        /// <summary>
        /// On-Demand digital output generation.
        /// </summary>
        Single = 3,
        OnDemand = Single,
    }
}
