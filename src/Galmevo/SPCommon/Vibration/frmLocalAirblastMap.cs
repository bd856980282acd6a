using System.Windows.Forms;

namespace Galmevo.SPCommon.Vibration
{
    /// <summary>The airblast (dB) map: the vibration map window in its airblast mode.</summary>
    public static class frmLocalAirblastMap
    {
        public static void Execute(IWin32Window owner, SPBlast blast)
        {
            frmLocalVibrationMap.Execute(owner, blast, true);
        }
    }
}
