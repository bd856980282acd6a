using System.Collections.Generic;
using System.Windows.Forms;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Locates the laser's station by the new resection method (pairs of circles through the known stations).</summary>
    public static class frmNewResectionDlg
    {
        public static bool Execute(IWin32Window owner, IEnumerable<SPSurveyStationClass> known, SPSurveyStationClass station, SPSurveyStationClass blastCopy)
        {
            return frmResectionDlg.Resect(owner, known, station, blastCopy, true);
        }
    }
}
