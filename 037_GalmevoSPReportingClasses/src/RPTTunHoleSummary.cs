using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>The summary of the holes of a tunnel blast.</summary>
    public class RPTTunHoleSummary
    {
    }
}
