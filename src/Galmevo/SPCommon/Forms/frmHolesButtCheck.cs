/*
 * Finds every pair of holes in the blast whose toe points lie closer in 3D than a distance the
 * user enters. Each pair is listed with its distance and kept in _Found, in the same order as the
 * list box. Selecting an entry selects both holes in the blast and redraws the view. The form is
 * owned by the main form. When the user closes it while it is visible, it hides instead, so the
 * instance and its last results stay available for reuse.
 */
using System;
using System.Collections.Generic;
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
    /// Butt check: lists the pairs of holes whose butts (toes) lie closer together than a given
    /// distance; picking a pair selects both holes in the view. A user close only hides the tool.
    /// </summary>
    public class frmHolesButtCheck : XtraForm
    {
        private readonly Form _MainForm;
        private readonly SPBlast _Blast;
        private readonly EVOpenGLControl _View;
        private readonly NumericUpDown _MinDistance = new NumericUpDown { Location = new Point(130, 10), Width = 80, DecimalPlaces = 2, Maximum = 1000, Value = 1 };
        private readonly ListBox _Pairs = new ListBox { Location = new Point(12, 42), Size = new Size(296, 200) };
        /// <summary>
        /// Matches _Pairs.Items index for index while pairs are found. When none are found, the
        /// list box holds a single message line with no entry here.
        /// </summary>
        private readonly List<Tuple<SPHole, SPHole>> _Found = new List<Tuple<SPHole, SPHole>>();

        public frmHolesButtCheck(Form mainForm, SPBlast blast, EVOpenGLControl view)
        {
            _MainForm = mainForm;
            _Blast = blast;
            _View = view;
            Text = StrResources.stButtCheckToolName;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            Owner = mainForm;
            ClientSize = new Size(320, 254);
            var check = new Button { Text = "Check", Location = new Point(220, 9), Width = 88 };
            check.Click += (s, e) => CheckButts();
            _Pairs.SelectedIndexChanged += (s, e) => SelectPair();
            Controls.AddRange(new Control[] { new Label { Text = "Min. distance (" + UnitsMgr.UnitStr(UnitType.Length) + "):", Location = new Point(12, 13), AutoSize = true }, _MinDistance, check, _Pairs });
        }

        private void CheckButts()
        {
            // The spinner holds a value in the length display unit. ConvertExternal turns it into
            // the unit that Distance3D results are compared in.
            double minDistance = UnitsMgr.ConvertExternal((double)_MinDistance.Value, UnitType.Length);
            var holes = _Blast.Nodes.OfType<SPHole>().ToList();
            _Found.Clear();
            _Pairs.Items.Clear();
            // Each unordered pair is tested once because j starts after i. n holes need n(n-1)/2
            // tests; for example, 100 holes give 4950.
            for (int i = 0; i < holes.Count; i++)
                for (int j = i + 1; j < holes.Count; j++)
                {
                    double distance = T3DVector.Distance3D(holes[i].ToePt, holes[j].ToePt);
                    // The test is strictly less than, so butts exactly at the minimum distance are
                    // not listed.
                    if (distance < minDistance)
                    {
                        _Found.Add(Tuple.Create(holes[i], holes[j]));
                        _Pairs.Items.Add(holes[i].HoleID + " - " + holes[j].HoleID + ": " + UnitsMgr.DisplayStrWithUnits(distance, UnitType.Length, "F2"));
                    }
                }
            // The message is added as a list item, which SelectPair must skip.
            if (_Found.Count == 0)
                _Pairs.Items.Add("No butts closer than the minimum distance.");
        }

        private void SelectPair()
        {
            // Checking the index against _Found also ignores a click on the no-pairs message,
            // whose index 0 has no pair when _Found is empty.
            if (_Pairs.SelectedIndex < 0 || _Pairs.SelectedIndex >= _Found.Count)
                return;
            var pair = _Found[_Pairs.SelectedIndex];
            _Blast.SelectRange(new BaseEntity[] { pair.Item1, pair.Item2 }, true);
            _View.RefreshViewImmediate(null);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Only user closes are turned into a hide. Other close reasons, such as the owner form
            // closing, go ahead and close the form.
            if (e.CloseReason == CloseReason.UserClosing && Visible)
            {
                e.Cancel = true;
                Hide();
                // Focus returns to the main form so work continues there.
                _MainForm?.Focus();
            }
        }
    }
}
