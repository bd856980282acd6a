/*
 * Plain public fields for one survey station: name, ID, elevation, instrument height, three target
 * heights and a comment.
 */
namespace Galmevo.SPCommon
{
    public class SPSurveyStationDesignData
    {
        public double _Elevation;
        public string _Name;
        public int _ID;
        public double _InstrumentHeight;
        public double _TargetHeight1;
        public double _TargetHeight2;
        public double _TargetHeight3;
        public string _Comment;
    }
}
