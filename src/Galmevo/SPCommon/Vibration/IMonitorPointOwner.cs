/*
 * Declares what an owner of monitor points exposes: the points themselves and a project transform.
 */
using System.Collections.Generic;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Vibration
{
    public interface IMonitorPointOwner
    {
        IEnumerable<SPMonitorPointClass> GetMonitorPoints();

        T3DTransform ProjectTransform { get; }
    }
}
