/*
 * Modal dialog that spaces holes round a circle of a given radius or along a line of a given
 * length, either by hole count or by a target spacing, and shows the spacing that choice actually
 * gives. Execute puts the geometry into private fields before ShowDialog, so the Load handler can
 * read them when it sets defaults. Each option or editor change reruns UpdateEnableState and
 * CalcAchievedSpacing, which keep _HoleSpacing and the hole-count editor in step for Execute to
 * read back on OK.
 */
using System;
using System.Windows.Forms;
using QuateLio;
using Galmevo.SPTunnels.Properties;
using System.Reflection.Emit;
using Calnoza.WinForms;
using Galmevo.WinForms;

using Label = System.Windows.Forms.Label;
using TextBox = System.Windows.Forms.TextBox;
using Button = System.Windows.Forms.Button;

namespace Galmevo.SPTunnels.Forms
{
    public partial class frmAddHolesToLines : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
    {
        #region Public types
        /// <summary>
        /// Execute casts radioCircleAngleMode.SelectedIndex straight to this enum, so the values
        /// must stay in the same order as the radio items.
        /// </summary>
        public enum CircleAngleMode
        {
            Outwards = 0,
            Inwards = 1,
            AngleAndBearing = 2
        }
        #endregion

        #region Constructors and destructor
        public frmAddHolesToLines()
        {
            InitializeComponent();

            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// On OK returns true with _HoleSpacing, which is already in internal units, and the start
        /// angle converted from display units by ConvertExternal; on cancel returns false with
        /// zeros and Outwards.
        /// </summary>
        public static bool Execute(IWin32Window owner, bool circleMode, double radius,
            double lineLength, bool closedPolygon,
            out int numHoles, out double holeSpacing, out double startAngle, out CircleAngleMode circleAngleMode)
        {
            using (frmAddHolesToLines form = new frmAddHolesToLines())
            {
                form._Radius = radius;
                form._LineLength = lineLength;
                form._ClosedPolygon = closedPolygon;
                form._CircleMode = circleMode;

                if (form.ShowDialog(owner) == DialogResult.OK)
                {
                    numHoles = Convert.ToInt32(form.editNumberOfHoles.Value);
                    holeSpacing = form._HoleSpacing;
                    startAngle = UnitsMgr.ConvertExternal(Convert.ToDouble(form.editStartAngle.Value), UnitType.Bearing);
                    circleAngleMode = (CircleAngleMode)form.radioCircleAngleMode.SelectedIndex;

                    return true;
                }
                else
                {
                    numHoles = 0;
                    holeSpacing = 0.0;
                    startAngle = 0.0;
                    circleAngleMode = CircleAngleMode.Outwards;

                    return false;
                }
            }
        }
        #endregion

        #region Private member variables
        private bool _CircleMode;
        private double _Radius;
        private double _LineLength;
        private bool _ClosedPolygon;
        /// <summary>
        /// Internal-unit spacing from the last successful CalcAchievedSpacing; a failed calculation
        /// leaves the earlier value, 0 at first.
        /// </summary>
        private double _HoleSpacing;

        private UserInterfacePrefsMgr _UIPrefs;
        #endregion

        #region Private member methods
        /// <summary>
        /// In line mode the full-length check fixes the method: checked selects hole count,
        /// unchecked selects spacing, and the other radio is disabled. In circle mode the user's
        /// radio choice is kept. Setting Checked can raise the CheckedChanged handlers, which call
        /// back in here; the repeat pass assigns the same values.
        /// </summary>
        private void UpdateEnableState()
        {
            checkFullLengthOfLine.Enabled = !_CircleMode;

            if (!_CircleMode)
            {
                radioHoleSpacing.Checked = !checkFullLengthOfLine.Checked;
                radioHoleSpacing.Enabled = !checkFullLengthOfLine.Checked;

                radioNumberHoles.Checked = checkFullLengthOfLine.Checked;
                radioNumberHoles.Enabled = checkFullLengthOfLine.Checked;
            }

            labelControl1.Enabled = radioNumberHoles.Checked;
            editNumberOfHoles.Enabled = radioNumberHoles.Checked;

            labelControl2.Enabled = radioHoleSpacing.Checked;
            editHoleSpacing.Enabled = radioHoleSpacing.Checked;

            labelUnitStr1.Enabled = radioHoleSpacing.Checked;


            // The achieved spacing is shown only when it can differ from what was typed: in circle
            // mode or when a count fills the whole line.
            labelControl4.Visible = _CircleMode || checkFullLengthOfLine.Checked;
            labelAchievedSpacing.Visible = _CircleMode || checkFullLengthOfLine.Checked;

            groupCircleOptions.Enabled = _CircleMode;
        }

        private void frmAddHolesToLines_Load(object sender, EventArgs e)
        {
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
            
            UIEditControlsMgr.SetUIEditors(this);

            // The default spacing of 1 or 3 is in the display length unit; CalcAchievedSpacing
            // converts it with ConvertExternal.
            editNumberOfHoles.Value = 5;
            editStartAngle.Value = 0;
            editHoleSpacing.Value = UnitsMgr.IsMetric ? 1 : 3;

            // UpdateEnableState below overrides the count and spacing controls from the radios, so
            // only labelControl6 and editStartAngle keep these states.
            labelControl1.Enabled = _CircleMode;
            labelControl6.Enabled = _CircleMode;
            editNumberOfHoles.Enabled = _CircleMode;
            editStartAngle.Enabled = _CircleMode;

            labelControl2.Enabled = !_CircleMode;
            editHoleSpacing.Enabled = !_CircleMode;
            labelUnitStr1.Enabled = !_CircleMode;

            if (!_CircleMode)
            {
                Text = strResources.stAddHolesAlongLine;
            }

            labelUnitStr1.Text = UnitsMgr.UnitStr(UnitType.Length);

            UpdateEnableState();
            CalcAchievedSpacing();
        }

        private Int32 NumberOfHoles()
        {
            return Convert.ToInt32(editNumberOfHoles.EditValue);
        }

        /// <summary>
        /// In spacing mode it also picks the hole count whose even spacing is closest to the
        /// requested one and writes it to editNumberOfHoles, the count Execute returns. Any
        /// exception, such as Convert.ToInt32 overflowing on a zero spacing, shows xx and leaves
        /// _HoleSpacing as it was.
        /// </summary>
        private void CalcAchievedSpacing()
        {
            double holeSpacing;
            try
            {
                int n;
                double d;

                if (_CircleMode)
                {
                    if (radioNumberHoles.Checked)
                    {
                        // Example: radius 2 gives a circumference of 12.566, so 5 holes are 2.513
                        // apart.
                        holeSpacing = (2 * Math.PI * _Radius) / NumberOfHoles();
                    }
                    else
                    {
                        d = UnitsMgr.ConvertExternal(Convert.ToDouble(editHoleSpacing.Value), UnitType.Length);

                        // Floor gives the largest count whose spacing is not below d; one more
                        // hole is taken if that spacing is closer to d. Example: circumference
                        // 12.566 and d 3 give 4 holes at 3.142 (off 0.142) against 5 at 2.513 (off
                        // 0.487), so 4. If d exceeds the circumference n is 0, the division gives
                        // infinity and n becomes 1.
                        n = Convert.ToInt32(Math.Floor((2 * Math.PI * _Radius) / d));

                        if (Math.Abs((2 * Math.PI * _Radius) / n - d) >
                            Math.Abs((2 * Math.PI * _Radius) / (n + 1) - d))
                        {
                            n++;
                        }

                        holeSpacing = (2 * Math.PI * _Radius) / n;

                        editNumberOfHoles.Value = n;
                    }
                }
                else
                {
                    if (radioNumberHoles.Checked)
                    {
                        // A closed polygon has as many gaps as holes, an open line one fewer; one
                        // hole on an open line divides by zero, giving infinity.
                        if (_ClosedPolygon)
                        {
                            holeSpacing = _LineLength / NumberOfHoles();
                        }
                        else
                        {
                            holeSpacing = _LineLength / (NumberOfHoles() - 1);
                        }
                    }
                    else
                    {
                        d = UnitsMgr.ConvertExternal(Convert.ToDouble(editHoleSpacing.Value), UnitType.Length);

                        // Treats the line as open, n holes with n-1 gaps. Convert.ToInt32 rounds
                        // length/d to the nearest gap count, then one more gap is taken if closer
                        // to d. Example: length 10, d 3 gives 3 gaps at 3.33 (off 0.33) against 4
                        // at 2.5 (off 0.5), so 4 holes at 3.33.
                        n = Convert.ToInt32(_LineLength / d) + 1;

                        if (Math.Abs(_LineLength / (n - 1) - d) >
                            Math.Abs(_LineLength / n - d))
                        {
                            n++;
                        }

                        holeSpacing = _LineLength / (n - 1);

                        editNumberOfHoles.Value = n;
                    }
                }

                _HoleSpacing = holeSpacing;

                labelAchievedSpacing.Text = UnitsMgr.DisplayStrWithUnits(holeSpacing, UnitType.Length, "f2");
            }
            catch (Exception)
            {
                labelAchievedSpacing.Text = "xx";
            }
        }

        private void editHoleSpacing_EditValueChanged(object sender, EventArgs e)
        {
            CalcAchievedSpacing();
        }

        /// <summary>
        /// Also raised when CalcAchievedSpacing writes a count in spacing mode; the recalculation
        /// finds the same count.
        /// </summary>
        private void editNumberOfHoles_EditValueChanged(object sender, EventArgs e)
        {
            CalcAchievedSpacing();
        }

        /// <summary>
        /// Enable states come first because UpdateEnableState may switch the radios that
        /// CalcAchievedSpacing branches on.
        /// </summary>
        private void radioNumberHoles_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
            CalcAchievedSpacing();
        }

        private void radioHoleSpacing_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
            CalcAchievedSpacing();
        }

        private void checkFullLengthOfLine_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
            CalcAchievedSpacing();
        }
        #endregion

        #region IFormTranslationCheck implementation
        public int GetNumTranslationViews() { return 1; }

        public void ShowTranslationView(int view)
        {
            Show();
        }
        #endregion

        /// <summary>
        /// Preferences registered in the Load handler are saved on every close, OK or cancel.
        /// </summary>
        private void frmAddHolesToLines_FormClosing(object sender, FormClosingEventArgs e)
        {
            _UIPrefs.Save();
        }
    }
}
