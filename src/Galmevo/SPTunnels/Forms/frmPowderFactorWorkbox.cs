/*
 * Shows a blast's powder factor (explosive mass divided by rock volume) for a shape picked either
 * as a set of holes or as one unformatted polyline, and draws that shape in the 3D view. The
 * window receives notifications: a selection change feeds SetSelection, which gathers the input
 * and hands it to the blast's PowderFactorCalculator. That calculator fills the shared _Hull list
 * and returns volume and mass, which UpdateScreenData shows and AfterRender draws. Blast must be
 * set before Load, because Load can already run a calculation through it. Closing is coordinated
 * with the tool, which owns the window's lifetime.
 */
using OpenTK.Graphics.OpenGL;
using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Windows.Forms;
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Tools;
using QuateLio;
using System.Collections.Generic;
using Galmevo.SPTunnels.Classes;
using System.Linq;
using Galmevo.SPTunnels.Properties;
using System.ComponentModel;


namespace Galmevo.SPTunnels.Forms
{
    public class frmPowderFactorWorkbox : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck, INotifyObserver
    {

        /// <summary>
        /// Holes picked in hole mode, kept free of duplicates by SetSelection and emptied whenever
        /// polygon mode calculates.
        /// </summary>
        List<SPTHole> _CornerHoles = new List<SPTHole>();

        /// <summary>
        /// One list instance for the life of the form: the calculator writes into it and
        /// AfterRender reads it, so replacing the field instead of filling it would break that
        /// link.
        /// </summary>
        List<T3DVector> _Hull = new List<T3DVector>();

        /// <summary>
        /// Volume and mass stay in stored units and are converted only when written to the labels.
        /// </summary>
        double _RockVolume;

        double _ExplosiveMass;

        /// <summary>
        /// Set only in polygon mode and dropped by Mode2Calc.
        /// </summary>
        PolylineClass _Polygon;

        IPowderFactorOwner _Blast;

        ToolManager _ToolManager;

        SPTPowderFactorTool _Tool;

        Color POLYGON_COLOR = Color.Blue;

        UserInterfacePrefsMgr _UIPrefs;

        private IContainer components;

        public frmPowderFactorWorkbox()
        {
            InitializeComponent();
            // The prefs manager is bound to this form after the controls exist; Load asks it to
            // remember position and size, and the closing teardown saves them.
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// Mode2Calc, Mode4Calc and SetSelection dereference this owner without a null check, so it
        /// has to be assigned first.
        /// </summary>
        public IPowderFactorOwner Blast
        {
            set
            {
                _Blast = value;
            }

            get 
            {
                return _Blast;
            }
        }

        public ToolManager ToolManager
        {
            set
            {
                _ToolManager = value;
            }
        }

        /// <summary>
        /// Its IsClosing flag decides in FormClosing whether the window only hides or really tears
        /// down.
        /// </summary>
        public SPTPowderFactorTool Tool
        {
            set
            {
                _Tool = value;
            }
        }

        private void frmPowderFactorWorkbox_Load(object sender, EventArgs e)
        {
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
            // Registration is undone only in the teardown branch of FormClosing.
            NotificationMgr.RegisterObserver(this);
            labelUnitStr1.Text = UnitsMgr.UnitStr(UnitType.DeckWeight);
            labelUnitStr2.Text = UnitsMgr.UnitStr(UnitType.Area);
            labelUnitStr3.Text = UnitsMgr.UnitStr(UnitType.Volume);
            // Runs the mode handler once so the labels show a result before any check state
            // changes.
            checkEdit2_CheckedChanged(sender, e);
            UpdateEnableState();
        }
        /// <summary>
        /// The tool and this window close together. If the tool is not already closing, the window
        /// asks it to close and only hides itself. The real teardown (saving prefs and
        /// unregistering) runs only on the pass where the tool reports IsClosing. When no tool is
        /// set, neither step runs.
        /// </summary>
        private void frmPowderFactorWorkbox_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_Tool == null)
                return;
            if (!_Tool.IsClosing)
            {
                _Tool.Close();
                e.Cancel = true;
                this.Hide();
                AppUtils.MainForm.Focus();
            }
            else
            {
                _UIPrefs.Save();
                NotificationMgr.UnRegisterObserver(this);
            }
        }
        /// <summary>
        /// Both check editors are radio buttons in group 0, so switching mode raises CheckedChanged
        /// on each of them, and the calculation runs twice, each time by the current checked state.
        /// </summary>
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
            // Observers are told the calculation changed, so views that show the hull can redraw.
            NotificationMgr.PostNotification(new NotificationVoidCalcChanged());
            UpdateEnableState();
        }

        /// <summary>
        /// Clears the inputs and the hull. The stored volume and mass are not changed here.
        /// </summary>
        void Reset()
        {
            _CornerHoles.Clear();
            _Polygon = null;
            _Hull.Clear();
        }

        /// <summary>
        /// Adds to the current pick from the blast's selection, according to the checked mode. The
        /// calculation and the change notice run once per accepted item, not once per selection.
        /// </summary>
        void SetSelection()
        {
            // With neither mode checked, a selection change adds nothing.
            if (checkEdit2.Checked)
            {
                foreach (var anItem in _Blast.Selected())
                    if (anItem is SPTHole)
                    {
                        // A hole already in the list is not added again, so reselecting a hole
                        // does not count it twice.
                        if (_CornerHoles.IndexOf(anItem as SPTHole) == -1)
                            _CornerHoles.Add(anItem as SPTHole);
                        // The calculation runs on every hole accepted so far, including one
                        // already in the list, so picking three holes at once calculates with 1,
                        // then 2, then 3 holes.
                        Mode2Calc();
                        UpdateScreenData();
                        NotificationMgr.PostNotification(new NotificationVoidCalcChanged());
                    }
            }
            else if (checkEdit3.Checked)
            {
                foreach (var anItem in _Blast.Selected())
                    if (anItem is PolylineClass && (anItem as PolylineClass).PolylineType == PolylineClassType.Unformatted)
                    {
                        // Each matching polyline replaces the one before it and is calculated in
                        // turn, so the last one in the selection is the one that stays.
                        _Polygon = anItem as PolylineClass; 
                        Mode4Calc();
                        UpdateScreenData();
                        NotificationMgr.PostNotification(new NotificationVoidCalcChanged());
                    }
            }

        }

        private void UpdateScreenData()
        {
            // Mass and volume are shown with three decimals in the user's units.
            labelExplosiveMass.Text = UnitsMgr.Convert(_ExplosiveMass, UnitType.DeckWeight).ToString("f3");
            labelRockVolume.Text = UnitsMgr.Convert(_RockVolume, UnitType.Volume).ToString("f3");

            // A near-zero volume shows a message instead of dividing. Otherwise the ratio is mass
            // over volume in stored units, e.g. 120 / 60 gives "2.00".
            if (Math.Abs(_RockVolume) < 0.000001)
                labelPowderFactor.Text = strResources.stPowderFactorCalcNotAvailable;
            else
                labelPowderFactor.Text = string.Format("{0:f2}", _ExplosiveMass / _RockVolume); ;
        }

        /// <summary>
        /// If neither mode is checked, only the labels are refreshed from the stored values.
        /// </summary>
        private void DoCalculation()
        {
            if (checkEdit2.Checked)
                Mode2Calc();
            else if(checkEdit3.Checked)
                Mode4Calc();
            UpdateScreenData();
        }


        /// <summary>
        /// Corner-hole mode discards any picked polygon, so only one source feeds the calculator.
        /// The hull is filled by the calculator and then used for drawing.
        /// </summary>
        private void Mode2Calc()
        {
            _Polygon = null;
            // The hole coordinates are passed as a lazy projection, and the out parameters
            // overwrite volume and mass on every call.
            _Blast.PowderFactorCalculator(_CornerHoles.Select(x => x.Coords), _Hull, out _RockVolume, out _ExplosiveMass);
        }

        /// <summary>
        /// Polygon mode discards the corner holes. With no polygon picked, volume, mass and hull
        /// keep their previous values.
        /// </summary>
        private void Mode4Calc()
        {
            // Because the holes are cleared here, switching back to hole mode starts from an empty
            // pick.
            _CornerHoles.Clear();
            if (_Polygon != null)
            {
                _Blast.PowderFactorCalculator(_Polygon.CoordsList, _Hull, out _RockVolume, out _ExplosiveMass);
            }
        }

        /// <summary>
        /// Draws the hull as a stippled blue fill with an outline on top. Coordinates are taken
        /// relative to the control origin. An empty hull emits a Begin/End pair with no vertices
        /// and draws nothing.
        /// </summary>
        public void AfterRender(EVOpenGLControl glControl)
        {
            // This one colour is used by both the fill pass and the outline pass.
            GL.Color3(POLYGON_COLOR);

            GL.Enable(EnableCap.PolygonStipple);
            GL.PolygonStipple(OpenGLPolygonStipple.Stipple25 );

            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill );

            // A positive offset pushes the fill back in depth, so the outline drawn later at the
            // same vertices is not hidden by the fill.
            GL.Enable(EnableCap.PolygonOffsetFill);
            GL.PolygonOffset(1.0f, 1.0f);
            // Every vertex is shifted by the control origin, so the hull is drawn in the same
            // frame as the rest of the view.
            GL.Begin(PrimitiveType.Polygon);
            foreach (var aVector in _Hull)
                GL.Vertex3(aVector.X - glControl.Origin.X, aVector.Y - glControl.Origin.Y, aVector.Z - glControl.Origin.Z);
            GL.End();
            GL.Disable(EnableCap.PolygonOffsetFill);

            GL.Disable(EnableCap.PolygonStipple);

            // The second Polygon pass in Line mode draws the outline over the same vertices as the
            // fill.
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);

            GL.Enable(EnableCap.PolygonOffsetLine);
            // A negative offset pulls the outline toward the viewer, the opposite of the fill
            // pass.
            GL.PolygonOffset(-1.0f, -1.0f);
            GL.Begin(PrimitiveType.Polygon);
            foreach (var aVector in _Hull)
                GL.Vertex3(aVector.X - glControl.Origin.X, aVector.Y - glControl.Origin.Y, aVector.Z - glControl.Origin.Z);
            GL.End();
            GL.Disable(EnableCap.PolygonOffsetLine);

            // Leaves polygon mode as Fill, so later drawing is not left in line mode.
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill );

        }
        private void UpdateEnableState()
        {
        }

        /// <summary>
        /// The window offers a single translation view, and ShowTranslationView ignores the index
        /// it is given and just shows the form.
        /// </summary>
        public int GetNumTranslationViews() => 1;

        /// <summary>
        /// These explicit interface members route straight to the Form's own Close, Hide and
        /// Location.
        /// </summary>
        void IFormTranslationCheck.Close() => base.Close();

        public void ShowTranslationView(int view) => Show();

        /// <summary>
        /// Selection changes extend the pick. A preferences update refreshes the unit captions and
        /// the value labels.
        /// </summary>
        public void Notification(NotificationMessage anObject)
        {
            // Any other message type is ignored.
            if (anObject is NotificationSelectionChanged)
                SetSelection();
            else if(anObject is NotifyPreferencesUpdated)
            {
                labelUnitStr1.Text = UnitsMgr.UnitStr(UnitType.DeckWeight);
                labelUnitStr2.Text = UnitsMgr.UnitStr(UnitType.Area );
                labelUnitStr3.Text = UnitsMgr.UnitStr(UnitType.Volume );
                // The values are shown again so that they match the new unit captions.
                UpdateScreenData();
            }
        }

        /// <summary>
        /// Disposes the designer's component container, if there is one, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout, fonts and captions come from the form's resources. The click, check and form
        /// events are wired here. Both check editors are set as radio buttons in the same group,
        /// and checkEdit3 is left out of the tab order.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmPowderFactorWorkbox));
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelRockVolume = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelExplosiveMass = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelPowderFactor = new DevExpress.XtraEditors.LabelControl();
            this.btnReset = new DevExpress.XtraEditors.SimpleButton();
            this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit3 = new DevExpress.XtraEditors.CheckEdit();
            this.labelUnitStr3 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl3.Appearance.Font")));
            this.labelControl3.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // labelRockVolume
            // 
            this.labelRockVolume.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelRockArea.Appearance.Font")));
            this.labelRockVolume.Appearance.Options.UseFont = true;
            this.labelRockVolume.Appearance.Options.UseTextOptions = true;
            this.labelRockVolume.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelRockVolume, "labelRockVolume");
            this.labelRockVolume.Name = "labelRockVolume";
            // 
            // labelUnitStr1
            // 
            this.labelUnitStr1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelUnitStr1.Appearance.Font")));
            this.labelUnitStr1.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelUnitStr1, "labelUnitStr1");
            this.labelUnitStr1.Name = "labelUnitStr1";
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl6.Appearance.Font")));
            this.labelControl6.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // labelExplosiveMass
            // 
            this.labelExplosiveMass.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelExplosiveMass.Appearance.Font")));
            this.labelExplosiveMass.Appearance.Options.UseFont = true;
            this.labelExplosiveMass.Appearance.Options.UseTextOptions = true;
            this.labelExplosiveMass.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelExplosiveMass, "labelExplosiveMass");
            this.labelExplosiveMass.Name = "labelExplosiveMass";
            // 
            // labelUnitStr2
            // 
            this.labelUnitStr2.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelUnitStr2.Appearance.Font")));
            this.labelUnitStr2.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelUnitStr2, "labelUnitStr2");
            this.labelUnitStr2.Name = "labelUnitStr2";
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl9.Appearance.Font")));
            this.labelControl9.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelControl9, "labelControl9");
            this.labelControl9.Name = "labelControl9";
            // 
            // labelPowderFactor
            // 
            this.labelPowderFactor.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelPowderFactor.Appearance.Font")));
            this.labelPowderFactor.Appearance.Options.UseFont = true;
            this.labelPowderFactor.Appearance.Options.UseTextOptions = true;
            this.labelPowderFactor.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelPowderFactor, "labelPowderFactor");
            this.labelPowderFactor.Name = "labelPowderFactor";
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.Name = "btnReset";
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // checkEdit2
            // 
            resources.ApplyResources(this.checkEdit2, "checkEdit2");
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.Caption = resources.GetString("checkEdit2.Properties.Caption");
            this.checkEdit2.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEdit2.Properties.RadioGroupIndex = 0;
            this.checkEdit2.CheckedChanged += new System.EventHandler(this.checkEdit2_CheckedChanged);
            // 
            // checkEdit3
            // 
            resources.ApplyResources(this.checkEdit3, "checkEdit3");
            this.checkEdit3.Name = "checkEdit3";
            this.checkEdit3.Properties.Caption = resources.GetString("checkEdit3.Properties.Caption");
            this.checkEdit3.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEdit3.Properties.RadioGroupIndex = 0;
            this.checkEdit3.TabStop = false;
            this.checkEdit3.CheckedChanged += new System.EventHandler(this.checkEdit3_CheckedChanged);
            // 
            // labelUnitStr3
            // 
            this.labelUnitStr3.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelUnitStr3.Appearance.Font")));
            this.labelUnitStr3.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelUnitStr3, "labelUnitStr3");
            this.labelUnitStr3.Name = "labelUnitStr3";
            // 
            // frmPowderFactorWorkbox
            // 
            this.Appearance.Options.UseTextOptions = true;
            this.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelUnitStr3);
            this.Controls.Add(this.checkEdit3);
            this.Controls.Add(this.checkEdit2);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.labelPowderFactor);
            this.Controls.Add(this.labelControl9);
            this.Controls.Add(this.labelUnitStr2);
            this.Controls.Add(this.labelExplosiveMass);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.labelUnitStr1);
            this.Controls.Add(this.labelRockVolume);
            this.Controls.Add(this.labelControl3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPowderFactorWorkbox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPowderFactorWorkbox_FormClosing);
            this.Load += new System.EventHandler(this.frmPowderFactorWorkbox_Load);
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        void IFormTranslationCheck.Hide() => base.Hide();

        Point IFormTranslationCheck.Location { get => Location; set => Location = value; }

        /// <summary>
        /// Designer-created controls: the labelUnitStr fields hold unit captions, the
        /// labelRockVolume, labelExplosiveMass and labelPowderFactor fields hold the values, and
        /// checkEdit2 and checkEdit3 pick the mode.
        /// </summary>
        private LabelControl labelControl3;
        private LabelControl labelRockVolume;
        private LabelControl labelUnitStr1;
        private LabelControl labelControl6;
        private LabelControl labelExplosiveMass;
        private LabelControl labelUnitStr2;
        private LabelControl labelControl9;
        private LabelControl labelPowderFactor;
        private SimpleButton btnReset;
        private CheckEdit checkEdit2;
        private CheckEdit checkEdit3;
        private LabelControl labelUnitStr3;
    }
}
