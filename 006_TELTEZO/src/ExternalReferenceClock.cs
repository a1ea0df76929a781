/*
 * Holds the terminal chosen for an external reference clock, settable freely.
 */
namespace TELTEZO;

public sealed class ExternalReferenceClock
{
    private ExternalReferenceClockTerminal _terminal;
    public ExternalReferenceClockTerminal Terminal
    {
        get => _terminal;
        set => _terminal = value;
    }
}
