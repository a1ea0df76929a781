/*
 * Input terminal configuration for AI: RSE is 0, Differential is 1.
 */
namespace VALDERIX
{
    public enum AITerminal : int
    {
        RSE = 0,
        Differential = 1,
    }
}
