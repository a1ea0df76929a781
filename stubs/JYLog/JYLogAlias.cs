// Compiled into every driver part (Directory.Build.targets): the parts call the logger as a bare
// class, JYLog.Print(...), so the stand-in's namespace is kept behind an extern alias.
extern alias JYLogLib;
global using JYLog = JYLogLib::JYLog.JYLog;
