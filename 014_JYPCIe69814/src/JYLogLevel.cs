// The log levels are the logging library's own.
extern alias JYLogLib;
global using JYLogLevel = JYLogLib::JYLog.JYLogLevel;
