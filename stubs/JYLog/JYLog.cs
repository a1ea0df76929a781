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
            Console.Error.WriteLine(msg);
        }

        public static void Print(string format, params object[] args)
        {
            Console.Error.WriteLine(args == null || args.Length == 0 ? format : string.Format(format, args));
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
