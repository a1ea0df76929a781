using System.Linq;

namespace VALDERIX
{
    /// <summary>
    /// The reference clock for internal logic. It is used by all tasks of equipment.
    /// </summary>
    public enum ReferenceClockSource
    {
        //
        // 摘要:
        //     Specifies the onboard clock as the reference clock.
        Internal = 0,
        //
        // 摘要:
        //     Specifies a signal from the PXI backplane, PXI Express backplane, or front panel
        //     connector as the reference clock.
        External = 1
    }
}
