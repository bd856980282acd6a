/*
 * Internal timer contract: run immediately, or change the interval with a TimeSpan.
 */
using System;

namespace Calnoza.Utils
{
    internal interface IActionTimer
    {
        void RunNow();
        void Change(TimeSpan interval1);
    }
}
