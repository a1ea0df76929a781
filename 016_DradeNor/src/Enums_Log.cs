/*
 * Declares enums for log severity, recording file format and finite or infinite record mode.
 */
namespace DradeNor
{
    public enum JYLogLevel
    {
        DEBUG = 0,
        INFO = 1,
        WARN = 2,
        ERROR = 3,
        FATAL = 4
    }

    public enum FileFormat
    {
        Binary = 0,
    }

    public enum RecordMode
    {
        Finite = 0,
        Infinite = 1
    }
}
