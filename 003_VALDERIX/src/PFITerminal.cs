/*
 * Names the sixteen PFI terminals with codes 0 to 15, matching the PFI codes in the other terminal
 * enums.
 */
namespace VALDERIX
{
    public enum PFITerminal
    {
        PFI0 = 0,
        PFI1 = 1,
        PFI2 = 2,
        PFI3 = 3,
        PFI4 = 4,
        PFI5 = 5,
        PFI6 = 6,
        PFI7 = 7,

        PFI8 = 8,
        PFI9 = 9,
        PFI10 = 10,
        PFI11 = 11,
        PFI12 = 12,
        PFI13 = 13,
        PFI14 = 14,
        PFI15 = 15
    }
}
