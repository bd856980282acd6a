/*
 * Numbered log levels, with Error at 4, numerically after Debug.
 */
using System;

namespace Calnoza.Utils.IO
{
    public enum LogLevel
    {
        Exception = 0,
        Warning = 1,
        Information = 2,
        Debug = 3,
        Error = 4,
    }
}
