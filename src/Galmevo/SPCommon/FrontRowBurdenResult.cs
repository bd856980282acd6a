/*
 * Carries numeric results for one hole, keyed by HoleID; DisplayVolume passes Volume through
 * UnitsMgr.Convert with the PF unit type and leaves the stored Volume unconverted.
 */
using System;
using System.Text;

namespace Galmevo.SPCommon
{
    internal class FrontRowBurdenResult
    {
        public string HoleID { get; set; }
        public double BenchHeight { get; set; }
        public double MinVolume { get; set; }
        public double Volume { get; set; }
        public double MaxVolume { get; set; }

        public double DisplayVolume
        {
            get => QuateLio.UnitsMgr.Convert(Volume, QuateLio.UnitType.PF);
        }

    }
}
