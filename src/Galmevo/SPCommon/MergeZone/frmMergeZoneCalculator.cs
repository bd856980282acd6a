using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.MergeZone
{
    /// <summary>The merge zone calculator window; the hole view objects read its display choice.</summary>
    public class frmMergeZoneCalculator : XtraForm
    {
        /// <summary>True draws each hole's cell as an outline (Delaunay view) rather than filled.</summary>
        public static bool SHOW_DELAUNAY = false;
    }
}
