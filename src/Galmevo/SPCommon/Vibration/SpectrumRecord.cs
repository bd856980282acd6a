namespace Galmevo.SPCommon.Vibration
{
    /// <summary>One point of the frequency spectrum of a predicted ground vibration: frequency in Hz and its amplitude.</summary>
    internal class SpectrumRecord
    {
        public double _frequency;
        public double _amplitude;

        public SpectrumRecord(double frequency, double amplitude)
        {
            _frequency = frequency;
            _amplitude = amplitude;
        }
    }
}
