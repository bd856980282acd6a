/*
 * Holds one monitor's reading at firing: where it was, its distance, the PPV and airblast values,
 * and a NoTrigger flag. The second constructor sets all five values in one call, while the first
 * leaves them at their defaults for the setters.
 */
using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>A vibration reading taken at a monitor point when the blast fired.</summary>
    public class RPTMonitorPointActual
    {
        public string Location { get; set; }
        public double PPV { get; set; }
        public double Airblast { get; set; }
        public double Distance { get; set; }
        public bool NoTrigger { get; set; }

        public RPTMonitorPointActual()
        {
        }

        public RPTMonitorPointActual(string location, double pPV, double airblast, double distance, bool noTrigger)
        {
            Location = location;
            PPV = pPV;
            Airblast = airblast;
            Distance = distance;
            NoTrigger = noTrigger;
        }
    }
}
