/*
 * Log levels with implicit values, from DEBUG as 0 to FATAL as 4.
 */
namespace PRITATIX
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
