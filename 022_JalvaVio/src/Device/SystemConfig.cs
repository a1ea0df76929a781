/*
 * Defines the delegate that returns device names and enums for digital I/O configuration style and
 * supported device types.
 */
using System.Collections.Generic;

namespace JalvaVio.Device
{
    /// <summary>
    /// Returns the names as a list of strings.
    /// </summary>
    internal delegate List<string> GetDeviceList();

    /// <summary>
    /// Implicit values are 0, 1 and 2 in the order written.
    /// </summary>
    public enum DIOConfigType
    {
        CannotConfig,
        ConfigByPort,
        ConfigByLine,
    }

    /// <summary>
    /// No member has an explicit value, so each one's number is its position: JYUSB61902 is 0 and
    /// Simulation is 12. Inserting or reordering members shifts every later number, which matters
    /// wherever these numbers are stored or compared.
    /// </summary>
    public enum SupportDeviceType
    {
        JYUSB61902,
        JYUSB61903,
        JYPXIe5510,
        JYUSB5510,
        JYPCIe5510,
        IxviTra,
        JalnoTia,
        JYPXI62206,
        JYUSB61210,
        ELDETO,
        BrareRel,
        JYPXI62022,
        Simulation,
        JYPXIe5515,
        JYPCIe5515,
        OBNORIA,
        JYPXIe6301,
        JYPXIe6302,
        JYPCIe6301,
        JYPCIe6302,
        JYPCIe5211,
        JYPXIe5211,
        JYPXIe5315,
        JYPCIe5315,
        JYUSB5315,
        JYPXIe5312,
        JYPCIe5312,
        JYPXIe5511,
        JYPCIe5511,
        JYPXIe5516,
        JYPCIe5516,
        JYPXIe5711,
        JYPXIe5113,
        JYPCIe5711,
        AlsaDex,
        JYPCIe5113,
        BelbeDex,
        JYPCIe69814,
        ObroTix,
        JYPXIe5321,
        JYPXIe5322,
        JYPXIe5323,
        JYPXIe5324,
        JYPXIe9817,
        JYPXIe9817H,
        JYPXIe9818,
        JYPXIe9813,
        JYPXIe9815,
        JYPCIe9817,
        JYPCIe9817H,
        JYPCIe9818,
        JYPCIe9813,
        JYPCIe9815,
        JYPXIe9516,
        JYPCIe9516,
        JYPCIe5321,
        JYPCIe5322,
        JYPCIe5323,
        JYPCIe5324,
        JYPXIe69852,
        DradeNor,
        JYUSB67230,
    }
}
