/*
 * Bit flags: a writer's mask combines levels; a line passes if its bit is set.
 */
using System;
namespace FenteNor.Cafe.Logging
{
    [Flags]
    public enum LogLevel
    {
        None = 0,
        Protocol = 1,
        Errors = 2,
        Warnings = 4,
        EnterLeave = 8,
        Info = 16,
        Verbose = 32,
    }
}
