/*
 * Holds one raw station reading: horizontal and vertical angles and range alongside easting,
 * northing and elevation. It is tagged with the station ID and name, a reading ID, a record number
 * and a profile number.
 */
using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>One raw reading of a survey station.</summary>
    public class RPTSurveyStationRaw
    {
        public int StationID { get; set; }
        public int ReadingID { get; set; }
        public int RecNum { get; set; }
        public string StationName { get; set; }
        public int Profile { get; set; }
        public double HorAngle { get; set; }
        public double VerAngle { get; set; }
        public double Range { get; set; }
        public double Easting { get; set; }
        public double Northing { get; set; }
        public double Elevation { get; set; }
    }
}
