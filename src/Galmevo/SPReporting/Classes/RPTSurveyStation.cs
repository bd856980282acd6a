/*
 * Holds one survey station: its name, IDs and record number, instrument type, heights and
 * correction, its east, north and elevation position, and the list of its raw readings.
 */
using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>A survey station of the blast with its raw readings.</summary>
    public class RPTSurveyStation
    {
        public string StationName { get; set; }
        public int StationID { get; set; }
        public int DummyStationIndex { get; set; }
        public int RecNum { get; set; }
        public string InstrumentType { get; set; }
        public string DateCode { get; set; }
        public int FaceCode { get; set; }
        public double Height1 { get; set; }
        public double Height2 { get; set; }
        public double Height3 { get; set; }
        public double InstHeight { get; set; }
        public double Correction { get; set; }
        public double SurveyStEast { get; set; }
        public double SurveyStNorth { get; set; }
        public double SurveyStElevation { get; set; }
        /// <summary>
        /// Get-only and created empty with the station, so callers add RPTSurveyStationRaw readings
        /// to it after setting the station's fields; it is never null.
        /// </summary>
        public List<RPTSurveyStationRaw> RawData { get; } = new List<RPTSurveyStationRaw>();
    }
}
