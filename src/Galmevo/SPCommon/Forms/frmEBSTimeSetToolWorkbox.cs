/*
 * Sets the program time of the EBS detonators in the selected holes. The holes are sorted by ID,
 * and each gets the start time plus one increment more than the hole before it, all in one undo
 * transaction. Increments can be negative, and each time written is clamped at zero. The workbox
 * is hidden rather than closed when the user closes it.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The workbox of the EBS time set tool: "Set" gives the EBS detonators of the selected holes
    /// the entered program time, each further hole (in hole ID order) the increment more, as one
    /// undo step.
    /// </summary>
    public class frmEBSTimeSetToolWorkbox : XtraForm
    {
        private readonly SPBaseBlast _Blast;
        private readonly SPEBSTimeSetTool _Tool;
        private readonly NumericUpDown spnTime = new NumericUpDown { DecimalPlaces = 1, Maximum = 100000 };
        /// <summary>
        /// A negative increment is allowed, so times can count down along the hole ID order.
        /// </summary>
        private readonly NumericUpDown spnIncrement = new NumericUpDown { DecimalPlaces = 1, Minimum = -100000, Maximum = 100000 };

        public frmEBSTimeSetToolWorkbox(SPBaseBlast blast, SPEBSTimeSetTool tool)
        {
            _Blast = blast;
            _Tool = tool;
            Text = StrResources.stEBSTimeSetTool;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Size = new Size(240, 150);
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            table.Controls.Add(new Label { Text = "Time (ms)", AutoSize = true });
            table.Controls.Add(spnTime);
            table.Controls.Add(new Label { Text = "Increment (ms)", AutoSize = true });
            table.Controls.Add(spnIncrement);
            var btnSet = new Button { Text = "Set" };
            btnSet.Click += (s, e) => SetTimes();
            table.Controls.Add(btnSet);
            Controls.Add(table);
            FormClosing += (s, e) =>
            {
                // Closing by the user only hides the workbox; the tool closes it for good.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Hide();
                }
            };
        }

        private void SetTimes()
        {
            // Only selected holes whose loading contains EBS take part; other holes do not use up
            // an increment.
            var holes = _Blast.Selected().OfType<BaseHole>().Where(h => h.Loading.ContainsEBS()).ToList();
            if (holes.Count == 0)
                return;
            // Sorting by hole ID fixes which hole gets which time, whatever the selection order
            // was.
            holes.Sort(BaseHole.BaseHoleIDComparisonEx);
            double time = (double)spnTime.Value;
            _Blast.UndoManager.BeginTransaction(StrResources.stEBSTimeSetTool);
            foreach (BaseHole hole in holes)
            {
                _Blast.UndoManager.MarkForEditUndo(hole);
                foreach (InitiationPoint init in hole.Loading.InitPoints)
                {
                    if (init.Selector != null && init.Selector.IsEBS())
                        init.ProgramTime = System.Math.Max(0, time);
                }
                hole.SetHorizonToManual(0);
                hole.Invalidate(UndoOperation.UndoOperationType.Edit);
                // The increment is read from the control for each hole, and every hole moves the
                // time on even if none of its init points are EBS.
                time += (double)spnIncrement.Value;
            }
            _Blast.UndoManager.CommitTransaction();
            _Blast.RefreshViews(false);
        }
    }
}
