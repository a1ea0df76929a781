/*
 * Orders log severities, with implicit values from 0 (DEBUG) to 4 (FATAL).
 */
namespace VALDERIX
{
    public enum JYLogLevel
    {
        DEBUG,
        INFO,
        WARN,
        ERROR,
        FATAL
    }
}
