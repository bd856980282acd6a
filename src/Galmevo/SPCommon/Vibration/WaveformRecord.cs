namespace Galmevo.SPCommon.Vibration
{
    /// <summary>
    /// One sample of a predicted ground vibration waveform (a line of WAVE.TXT): time in seconds, the
    /// radial, transverse and vertical particle velocities and the average and maximum envelopes. A
    /// class, so the prediction window can respace the sample times in place.
    /// </summary>
    internal class WaveformRecord
    {
        public double _time;
        public double _radial;
        public double _transverse;
        public double _vertical;
        public double _avgEnvelope;
        public double _maxEnvelope;

        public WaveformRecord(double time, double radial, double transverse, double vertical, double avgEnvelope, double maxEnvelope)
        {
            _time = time;
            _radial = radial;
            _transverse = transverse;
            _vertical = vertical;
            _avgEnvelope = avgEnvelope;
            _maxEnvelope = maxEnvelope;
        }
    }
}
