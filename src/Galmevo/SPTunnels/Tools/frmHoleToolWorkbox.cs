namespace Galmevo.SPTunnels.Tools
{
    /// <summary>
    /// The hole tool workbox. Only its hole type choice is present here: the hole tool view models
    /// store which kind of hole type name they hold (a standard hole type or a custom pattern).
    /// </summary>
    public partial class frmHoleToolWorkbox : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Standard: HoleTypeNameIndex picks from the blast's hole type names; Custom: it picks from
        /// the custom patterns (CustomPatternName).
        /// </summary>
        public enum HoleTypeType { Standard, Custom }
    }
}
