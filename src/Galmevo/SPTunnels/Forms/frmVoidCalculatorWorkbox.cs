/*
 * Measures how much of a rock area is void, in one of three modes picked by radio buttons: a
 * firing hole paired with a void hole, a convex hull around picked corner holes, or a picked
 * polygon outline. Selection-change notifications reach SetSelection, which stores the picked
 * entities, reruns the mode's calculation, refreshes the labels and posts
 * NotificationVoidCalcChanged. Each calculation fills _Polygon and the two area fields;
 * UpdateScreenData formats them and AfterRender draws _Polygon in the GL view. Blast must be set
 * before the form loads, because Load calls UpdateEnableState, which reads _Blast.HoleTypeVoid,
 * and closing is routed through Tool when it is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Calnoza.WinForms;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Tools;
using QuateLio;
using SPTunnels.Classes;

namespace Galmevo.SPTunnels.Forms
{
    public partial class frmVoidCalculatorWorkbox : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck, INotifyObserver
    {
        /// <summary>
        /// Areas in model units, converted only for display; each mode calculation sets both to
        /// zero before it starts, and a rock area near zero shows the ratio as not available.
        /// </summary>
        private double _RockArea;
        private double _VoidArea;

        /// <summary>
        /// Mode 1 picks: a selected hole goes into _VoidHole or _FiringHole by IsVoidHole, so a
        /// later pick of the same kind replaces the earlier one.
        /// </summary>
        private SPTHole _VoidHole;
        private SPTHole _FiringHole;
        private IVoidCalculatorOwner _Blast;

        private ToolManager _ToolManager;
        private SPTVoidCalculatorTool _Tool;

        System.Drawing.Color POLYGON_COLOR = System.Drawing.Color.Blue;

        private UserInterfacePrefsMgr _UIPrefs = null;


        /// <summary>
        /// _CornerHoles collects mode 2 picks until Reset; _VoidHoles is cleared before each
        /// CalculateVoidRatio call, which gets it as an argument.
        /// </summary>
        private List<SPTHole> _CornerHoles;
        private List<SPTHole> _VoidHoles;

        /// <summary>
        /// _Polygon is the shape measured and drawn; _VoidOutline keeps the last picked mode 3
        /// polygon so Mode4Calc can rebuild _Polygon whenever that mode is recalculated.
        /// </summary>
        private List<T3DVector> _Polygon = new List<T3DVector>();
        private List<T3DVector> _VoidOutline = new List<T3DVector>();

        public frmVoidCalculatorWorkbox()
        {
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
            _CornerHoles = new List<SPTHole>();
            _VoidHoles = new List<SPTHole>();
        }

        // Public properties

        public IVoidCalculatorOwner Blast
        {
            get { return _Blast; }
            set { _Blast = value; }
        }

        public ToolManager ToolManager
        {
            set { _ToolManager = value; }
        }

        public SPTVoidCalculatorTool Tool
        {
            set { _Tool = value; }
        }

        private void frmVoidCalculatorWorkbox_Load(object sender, EventArgs e)
        {
            _UIPrefs.RememberForm(UIPrefsFormResize.SizeOnly);

            NotificationMgr.RegisterObserver(this);

            labelUnitStr1.Text = UnitsMgr.UnitStr(UnitType.Area);
            labelUnitStr2.Text = UnitsMgr.UnitStr(UnitType.Area);
            // The handler recalculates for whichever radio is checked, not only checkEdit1, so
            // this gives the first results and labels.
            checkEdit1_CheckedChanged(sender, e);
            UpdateEnableState();
        }

        private void frmVoidCalculatorWorkbox_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If tool closing, close and carry on (don't call tool close again)
            if (_Tool == null) return;

            // If the tool is not already closing us down, we call it's Close method
            // this will then re-call us to close
            //
            if (!_Tool.IsClosing)
            {
                // Close the tool and get out. Do not save layout etc, this is done by the tool close
                _Tool.Close();
                e.Cancel = true;
                this.Hide();     // Hide mainform so it doesn't flash up
                AppUtils.MainForm.Focus();  // ...otherwise focus goes back into worksheet
                return;
            }

            // Save screen layout
            _UIPrefs.Save();

            // Unregistering happens only on the real close, so a hidden form whose close was
            // cancelled still receives notifications until the tool closes it.
            NotificationMgr.UnRegisterObserver(this);
        }

        /// <summary>
        /// The three radio handlers do the same thing: DoCalculation reads the checked state
        /// itself, so it does not matter which button raised the event.
        /// </summary>
        private void checkEdit1_CheckedChanged(object sender, EventArgs e)
        {
            DoCalculation();
            UpdateEnableState();
        }

        private void checkEdit2_CheckedChanged(object sender, EventArgs e)
        {
            DoCalculation();
            UpdateEnableState();
        }

        private void checkEdit3_CheckedChanged(object sender, EventArgs e)
        {
            DoCalculation();
            UpdateEnableState();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            Reset();
            UpdateScreenData();

            // Posting the notification lets observers pick up the cleared polygon and picks.
            NotificationMgr.PostNotification(new NotificationVoidCalcChanged());
            UpdateEnableState();
        }

        private void Reset()
        {
            _VoidHole = null;
            _FiringHole = null;
            _CornerHoles.Clear();
            _VoidHoles.Clear();
            _Polygon.Clear();
            _VoidOutline.Clear();
        }

        /// <summary>
        /// Each qualifying selected entity triggers its own recalculation and notification, so
        /// selecting three holes in mode 2 posts three notifications; in mode 1 the last void hole
        /// and last firing hole in the selection win.
        /// </summary>
        private void SetSelection()
        {
            foreach (BaseEntity obj in _Blast.Selected())
            {
                if (obj is SPTHole)
                {
                    if (checkEdit1.Checked)
                    {
                        if ((obj as SPTHole).IsVoidHole())
                            _VoidHole = (obj as SPTHole);
                        else
                            _FiringHole = (obj as SPTHole);
                        Mode1Calc();
                        UpdateScreenData();
                        NotificationMgr.PostNotification(new NotificationVoidCalcChanged());
                    }
                    else if (checkEdit2.Checked)
                    {
                        // The IndexOf check keeps the corner list free of duplicates when the same
                        // hole is selected again.
                        if (_CornerHoles.IndexOf(obj as SPTHole) == -1)
                            _CornerHoles.Add(obj as SPTHole);
                        Mode2Calc();
                        UpdateScreenData();
                        NotificationMgr.PostNotification(new NotificationVoidCalcChanged());
                    }
                }

                // This test is separate from the hole branch and takes only polylines of type
                // Polygon; its coordinates replace any earlier outline.
                if (checkEdit3.Checked && obj is PolylineClass && (obj as PolylineClass).PolylineType == PolylineClassType.Polygon)
                {
                    _VoidOutline.Clear();
                    _VoidOutline.AddRange((obj as PolylineClass).CoordsList);
                    Mode4Calc();
                    UpdateScreenData();
                    NotificationMgr.PostNotification(new NotificationVoidCalcChanged());
                }
            }
        }

        private void UpdateScreenData()
        {
            string txt;
            string txt2;

            // Hole diameters show no decimals in metric units and two decimals otherwise.
            string numFmt = "f0";
            if (!UnitsMgr.IsMetric)
                numFmt = "f2";

            if (_FiringHole != null)
                txt = string.Format(SPTunnels.Properties.strResources.stVoidCalcHole1, _FiringHole.HoleID, UnitsMgr.Convert(_FiringHole.Diameter, QuateLio.UnitType.Diameter).ToString(numFmt), UnitsMgr.UnitStr(QuateLio.UnitType.Diameter));
            else
                txt = SPTunnels.Properties.strResources.stVoidCalcFiring + SPTunnels.Properties.strResources.stVoidCalcNoHoleSelected;

            if (_VoidHole != null)
                txt2 = string.Format(SPTunnels.Properties.strResources.stVoidCalcHole2, _VoidHole.HoleID, UnitsMgr.Convert(_VoidHole.Diameter, QuateLio.UnitType.Diameter).ToString(numFmt), UnitsMgr.UnitStr(QuateLio.UnitType.Diameter));
            else
                txt2 = SPTunnels.Properties.strResources.stVoidCalcVoid + SPTunnels.Properties.strResources.stVoidCalcNoHoleSelected;

            labelMode1Description.Text = txt + Environment.NewLine + txt2;
            labelMode1Description.Visible = checkEdit1.Checked;

            labelVoidArea.Text = UnitsMgr.Convert(_VoidArea, QuateLio.UnitType.Area).ToString("f3");
            labelRockArea.Text = UnitsMgr.Convert(_RockArea, QuateLio.UnitType.Area).ToString("f3");

            // The guard avoids dividing by a zero rock area; for example a void area of 0.05 and a
            // rock area of 2.0 give "2.5%".
            if (Math.Abs(_RockArea) < 1e-6)
                labelVoidRatio.Text = SPTunnels.Properties.strResources.stVoidCalcNotAvailable;
            else
                labelVoidRatio.Text = string.Format("{0:f1}%", 100 * _VoidArea / _RockArea);
        }

        private void DoCalculation()
        {
            // If no radio is checked, no calculation runs and the labels show the previous areas.
            if (checkEdit1.Checked)
                Mode1Calc();
            else if (checkEdit2.Checked)
                Mode2Calc();
            else if (checkEdit3.Checked)
                Mode4Calc();
            UpdateScreenData();
        }

        /// <summary>
        /// Needs both holes; with either missing, or when TwoCircleTangent returns false, the
        /// polygon stays empty and both areas stay zero.
        /// </summary>
        private void Mode1Calc()
        {
            _Polygon.Clear();
            _RockArea = 0F;
            _VoidArea = 0F;
            if (_FiringHole == null || _VoidHole == null)
                return;

            double x1, y1, x2, y2, x3, y3, x4, y4;

            // Each diameter is scaled by 0.001 and halved to give a radius, so a diameter of 102
            // becomes 0.051.
            if (GeometricCalculations.TwoCircleTangent(_FiringHole.Coords.X, _FiringHole.Coords.Y, _FiringHole.Diameter * 0.001 / 2, _VoidHole.Coords.X, _VoidHole.Coords.Y, _VoidHole.Diameter * 0.001 / 2, out x1, out y1, out x2, out y2, out x3, out y3, out x4, out y4))
            {
                // The six points run tangent point, firing centre, tangent point, then tangent
                // point, void centre, tangent point, which outlines the band joining the two
                // circles.
                _Polygon.Add(new T3DVector(x1, y1, 0));
                _Polygon.Add(new T3DVector(_FiringHole.Coords));
                _Polygon.Add(new T3DVector(x2, y2, 0));
                _Polygon.Add(new T3DVector(x4, y4, 0));
                _Polygon.Add(new T3DVector(_VoidHole.Coords));
                _Polygon.Add(new T3DVector(x3, y3, 0));

                // The void area is the area of the void hole's circle.
                _RockArea = GeometricCalculations.IncludedArea(_VoidHole.Coords.X, _VoidHole.Coords.Y, _VoidHole.Diameter * 0.001 / 2, _FiringHole.Coords.X, _FiringHole.Coords.Y, _FiringHole.Diameter * 0.001 / 2);
                _VoidArea = Math.PI * GeometricCalculations.Sqr(_VoidHole.Diameter / 1000 / 2);
            }
        }

        private void Mode2Calc()
        {
            _Polygon.Clear();
            _VoidHoles.Clear();
            _RockArea = 0F;
            _VoidArea = 0F;

            List<T3DVector> coords = new List<T3DVector>();
            foreach (SPTHole aHole in _CornerHoles)
                coords.Add(aHole.Coords);

            // At least three corner holes are needed for a hull; with fewer, the areas stay zero
            // and nothing is drawn.
            if (coords.Count < 3)
                return;

            List<T3DVector> convexHull = new List<T3DVector>();
            GeometricCalculations.CreateConvexHull(coords, convexHull);

            _Polygon.Clear();
            _Polygon.AddRange(convexHull);
            // The blast measures rock and void areas inside the hull and fills _VoidHoles.
            _Blast.CalculateVoidRatio(_Polygon, _VoidHoles, out _RockArea, out _VoidArea);
        }

        /// <summary>
        /// This loads _Polygon from the last void outline picked in SetSelection before
        /// calculating the areas.
        /// </summary>
        private void Mode4Calc()
        {
            _Polygon.Clear();
            _VoidHoles.Clear();
            _RockArea = 0F;
            _VoidArea = 0F;
            _Polygon.AddRange(_VoidOutline);
            // With no outline picked, _Polygon is empty and is still passed to CalculateVoidRatio.
            _Blast.CalculateVoidRatio(_Polygon, _VoidHoles, out _RockArea, out _VoidArea);
        }

        /// <summary>
        /// Draws _Polygon twice, shifted by the view origin: a stippled fill pushed back by a
        /// positive offset, then an outline pulled forward by a negative offset so it stays visible
        /// over the fill. An empty _Polygon draws nothing.
        /// </summary>
        public void AfterRender(EVOpenGLControl glControl)
        {
            GL.Color3(POLYGON_COLOR);
            GL.Enable(EnableCap.PolygonStipple);
            GL.PolygonStipple(OpenGLPolygonStipple.Stipple25);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.Enable(EnableCap.PolygonOffsetFill);
            GL.PolygonOffset(1.0f, 1.0f);
            GL.Begin(PrimitiveType.Polygon);
            foreach (T3DVector coord in _Polygon)
            {
                GL.Vertex3(coord.X - glControl.Origin.X, coord.Y - glControl.Origin.Y, coord.Z - glControl.Origin.Z);
            }
            GL.End();

            GL.Disable(EnableCap.PolygonOffsetFill);
            GL.Disable(EnableCap.PolygonStipple);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);

            GL.Enable(EnableCap.PolygonOffsetLine);
            GL.PolygonOffset(-1.0f, -1.0f);
            GL.Begin(PrimitiveType.Polygon);
            foreach (T3DVector coord in _Polygon)
            {
                GL.Vertex3(coord.X - glControl.Origin.X, coord.Y - glControl.Origin.Y, coord.Z - glControl.Origin.Z);
            }
            GL.End();

            // Restores fill mode and disables offset and stipple so later drawing is unaffected.
            GL.Disable(EnableCap.PolygonOffsetLine);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
        }

        /// <summary>
        /// The warning label and the hole-type button stay visible unless at least one entry in
        /// HoleTypeVoid is true.
        /// </summary>
        private void UpdateEnableState()
        {
            labelNoVoidHoles.Visible = true;
            btnSetHoleTypes.Visible = true;
            foreach (bool isVoid in _Blast.HoleTypeVoid)
            {
                if (isVoid)
                {
                    labelNoVoidHoles.Visible = false;
                    btnSetHoleTypes.Visible = false;
                    break;
                }
            }
        }

        /// <summary>
        /// There is one translation view, and ShowTranslationView ignores the index it is given.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            Show();
        }

        /// <summary>
        /// Selection changes feed picks into the calculation; preference changes refresh the unit
        /// labels and reformat the values in the new units.
        /// </summary>
        public void Notification(NotificationMessage anObject)
        {
            if (anObject is NotificationSelectionChanged)
            {
                SetSelection();
            }
            else if (anObject is NotifyPreferencesUpdated)
            {
                labelUnitStr1.Text = UnitsMgr.UnitStr(UnitType.Area);
                labelUnitStr2.Text = UnitsMgr.UnitStr(UnitType.Area);
                UpdateScreenData();
            }
        }

        private void btnSetHoleTypes_Click(object sender, EventArgs e)
        {
            AppSettingsMgr.EditDataCaption(Properties.strResources.stEditHoleTypes, SPTBlast.OPTION_PAGE_HOLE_TYPES, _Blast);
            // After editing the hole types, this checks again whether any type is now marked void.
            UpdateEnableState();
        }
    }
}
