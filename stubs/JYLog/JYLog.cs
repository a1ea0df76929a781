// Stand-in for the maker's driver logging library JYLog (not served by any registry):
// every line the drivers log is written to the console's error stream.
using System;

namespace JYLog
{
    public enum JYLogLevel
    {
        DEBUG,
        INFO,
        WARN,
        ERROR,
        FATAL
    }

    public static class JYLog
    {
        public static void Print(string msg)
        {
            // Device finalizers log while the AppDomain unloads, when the error stream is already closed.
            try
            {
                Console.Error.WriteLine(msg);
            }
            catch (NotSupportedException)
            {
            }
        }

        public static void Print(string format, params object[] args)
        {
            Print(args == null || args.Length == 0 ? format : string.Format(format, args));
        }

        public static void Print(Enum level, string format, params object[] args)
        {
            Print(level + ": " + format, args);
        }
    }
}

namespace JYLog.UserObj
{
}
