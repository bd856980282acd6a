using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Galmevo.EVLibrary.Forms
{
    /// <summary>
    /// Edits the radius and centre cross of the circles in a selection. The first circle's values
    /// are shown; a field left blank keeps each circle's own value.
    /// </summary>
    public class frmEditCircleDlg : Form
    {
        private readonly TextBox _Radius = new TextBox();
        private readonly CheckBox _CentreCross = new CheckBox();

        public frmEditCircleDlg(CircleClass first)
        {
            Text = Properties.strResources.st3DCircle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 110);
            Controls.Add(new Label { Text = Properties.strResources.stRadius, Location = new Point(10, 13), AutoSize = true });
            _Radius.Location = new Point(100, 10);
            _Radius.Width = 145;
            _Radius.Text = QuateLio.UnitsMgr.Convert(first.Radius, QuateLio.UnitType.Length).ToString("f3");
            Controls.Add(_Radius);
            _CentreCross.Text = "+";
            _CentreCross.Location = new Point(100, 40);
            _CentreCross.Checked = first.CentreCross;
            Controls.Add(_CentreCross);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(90, 75) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(172, 75) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// True when the user accepted; each circle of the group is marked for undo and changed.
        /// A radius that is not a positive number leaves the radii as they were.
        /// </summary>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> group)
        {
            List<CircleClass> circles = group.FindAll(e => e is CircleClass).ConvertAll(e => (CircleClass)e);
            if (circles.Count == 0) return false;
            using (var dlg = new frmEditCircleDlg(circles[0]))
            {
                if (dlg.ShowDialog(parent) != DialogResult.OK) return false;
                bool hasRadius = double.TryParse(dlg._Radius.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out double radius) && radius > 0;
                foreach (CircleClass c in circles)
                {
                    owner?.UndoManager.MarkForEditUndo(c);
                    if (hasRadius) c.Radius = QuateLio.UnitsMgr.ConvertExternal(radius, QuateLio.UnitType.Length);
                    c.CentreCross = dlg._CentreCross.Checked;
                    c.InvalidateDisplay();
                }
                owner?.RefreshViews();
                return true;
            }
        }
    }
}
