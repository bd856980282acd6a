/*
 * Forwards the IFormTranslationCheck members Hide, Close and Location to the base form, and
 * defines a value type for one airblast waveform sample: time in seconds, plus pressure and
 * average and maximum envelope in pascals.
 */
using System.Drawing;
using Calnoza.WinForms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Vibration
{
    public partial class frmLocalAirblastPrediction : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Explicit implementation, so this member is reachable only through an
        /// IFormTranslationCheck reference and not as a public member of the form.
        /// </summary>
        void IFormTranslationCheck.Hide()
        {
            base.Hide();
        }

        void IFormTranslationCheck.Close()
        {
            base.Close();
        }

        Point IFormTranslationCheck.Location
        {
            get { return base.Location; }
            set { base.Location = value; }
        }
    }


    /// <summary>
    /// This record describes one sample of an airblast waveform record
    /// </summary>
    internal struct AirWaveformRecord
    {
        public double _time;        // s
        public double _pressure;    // Pa
        public double _avgEnvelope; // Pa
        public double _maxEnvelope; // Pa

        /// <summary>
        /// Arguments are stored as given, unchecked and in the same units as the fields.
        /// </summary>
        public AirWaveformRecord(double time, double pressure, double avgEnvelope, double maxEnvelope)
        {
            _time = time;
            _pressure = pressure;
            _avgEnvelope = avgEnvelope;
            _maxEnvelope = maxEnvelope;
        }
    }
}
