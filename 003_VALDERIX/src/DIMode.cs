using System;
using System.Runtime.InteropServices;

namespace VALDERIX
{
    /// <summary>
    /// The mode of digital input task.
    /// </summary>
    public enum DIMode
    {
        //
        // 摘要:
        //     The DI task acquires a finite amount of samples.
        Finite = 0,
        //
        // 摘要:
        //     The DI task acquires samples continuously, whether or not they have been read.
        //     In this mode, you usually do not use an event to continuously write data to
        //     the buffer; rather, you usually allow the task to run out of loop space and automatically
        //     restart at the beginning of the buffer.
        Continuous = 1,
        //
        // 摘要:
        //     On-Demand digital input acquisition.
        Single = 2,
    }
}
