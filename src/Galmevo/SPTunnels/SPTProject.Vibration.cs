using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.SPTunnels.Entities;

namespace Galmevo.SPTunnels
{
    public partial class SPTProject
    {
        /// <summary>
        /// Counts the holes of the MSW round that the vibration models leave out (empty, not
        /// drilled or abandoned) and warns when there are any; true when holes were left out.
        /// </summary>
        public bool CheckForIgnoredHoles(Form form, DesignStateType? designState)
        {
            if (_MswBlast == null) { _MswBlast = OpenBlast(this._CurrentRound); }
            int ignoreCount = _MswBlast.Holes().OfType<SPTHole>().Count(x => !x.IsAvailableForVibModels(designState));
            if (ignoreCount == 0)
                return false;

            if (ignoreCount == 1)
                XtraMessageBox.Show(form, "There was one hole ignored because it was empty, not drilled or abandoned", "Warning processing blast holes", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
                XtraMessageBox.Show(form, string.Format("There were {0} holes ignored because they were empty, not drilled or abandoned", ignoreCount), "Warning processing blast holes", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return true;
        }
    }
}
