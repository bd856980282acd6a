/*
 * Holds one raw record of three integer readings, time, pitch and roll, with no logic of its own.
 */
namespace Galmevo.SPCommon
{
    public class BoretrakRawRecType
    {
        private int _Time;
        private int _Pitch;
        private int _Roll;

        /// <summary>
        /// Each property stores and returns its int unchanged, with no range check; an unset one
        /// reads as zero.
        /// </summary>
        public int Time
        {
            get
            {
                return _Time;
            }
            set
            {
                _Time = value;
            }
        }
        public int Pitch
        {
            get
            {
                return _Pitch;
            }
            set
            {
                _Pitch = value;
            }
        }
        public int Roll
        {
            get
            {
                return _Roll;
            }
            set
            {
                _Roll = value;
            }
        }
    }
}
