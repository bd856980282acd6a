using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The workbox of the markout tool: for the hole picked in the plan view, its markout at the
    /// collar (fore and back burden along its slice direction, left and right spacing across it,
    /// the nearest hole and the area of its region) as SPHole.CalculateMarkout works it out from
    /// the holes around it, and the same for every hole of the blast in the overview. "Add to plan"
    /// draws the picked hole's markout on the markout layers (area, rectangle, measurements, hole
    /// data); what is drawn while the box is open is one undo step, kept on OK and, on Cancel, kept
    /// or discarded as the user answers.
    /// </summary>
    public class frmMarkoutToolWorkbox : XtraForm
    {
        // The markout layers of the blast, in a group of their own (ids no other layer uses).
        private const int MARKOUT_GROUP = 9;
        private const int MARKOUT_GROUP_ORDER = 55;
        private const int LAYER_AREA = 72;
        private const int LAYER_RECTANGLE = 73;
        private const int LAYER_MEASUREMENTS = 74;
        private const int LAYER_HOLE_DATA = 75;

        private readonly LabelControl labelHole = new LabelControl();
        private readonly LabelControl labelForeBurden = new LabelControl();
        private readonly LabelControl labelBackBurden = new LabelControl();
        private readonly LabelControl labelLeftSpacing = new LabelControl();
        private readonly LabelControl labelRightSpacing = new LabelControl();
        private readonly LabelControl labelNearestHole = new LabelControl();
        private readonly LabelControl labelArea = new LabelControl();
        private readonly CheckEdit checkArea = new CheckEdit { Checked = true };
        private readonly CheckEdit checkRectangle = new CheckEdit { Checked = true };
        private readonly CheckEdit checkMeasurements = new CheckEdit { Checked = true };
        private readonly CheckEdit checkHoleData = new CheckEdit { Checked = true };
        private readonly GroupBox groupOverview = new GroupBox { Dock = DockStyle.Fill };
        private readonly ListView listOverview = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
        private readonly SimpleButton btnAddToPlan = new SimpleButton { Text = "Add to plan" };
        private readonly SimpleButton btnOK = new SimpleButton { Text = "OK" };
        private readonly SimpleButton btnCancel = new SimpleButton { Text = "Cancel" };

        private SPBlast _Blast;
        private SPHole _SelectedHole;
        private SPMarkoutRecord _Markout;
        private SPBHoleDelaunay _Delaunay;
        private bool _InTransaction;

        public frmMarkoutToolWorkbox()
        {
            Text = "Markout";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            ClientSize = new Size(620, 470);

            var table = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 4, Padding = new Padding(6), Height = 222 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            AddRow(table, "Hole", labelHole, "Nearest hole", labelNearestHole);
            AddRow(table, "Fore burden", labelForeBurden, "Back burden", labelBackBurden);
            AddRow(table, "Left spacing", labelLeftSpacing, "Right spacing", labelRightSpacing);
            AddRow(table, "Area", labelArea, null, null);
            AddRow(table, "", checkArea, "", checkRectangle);
            AddRow(table, "", checkMeasurements, "", checkHoleData);
            AddRow(table, "", btnAddToPlan, null, null);
            foreach (Control c in new Control[] { checkArea, checkRectangle, checkMeasurements, checkHoleData })
                c.Dock = DockStyle.Fill;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36, Padding = new Padding(4) };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            groupOverview.Controls.Add(listOverview);
            foreach (string column in new[] { "Hole", "Fore burden", "Back burden", "Left spacing", "Right spacing", "Nearest hole" })
                listOverview.Columns.Add(column, column == "Hole" ? 60 : 92);
            Controls.Add(groupOverview);
            Controls.Add(buttons);
            Controls.Add(table);

            listOverview.SelectedIndexChanged += (s, e) =>
            {
                if (listOverview.SelectedItems.Count == 1 && listOverview.SelectedItems[0].Tag != _SelectedHole)
                    SelectedHole = listOverview.SelectedItems[0].Tag as SPHole;
            };
            btnAddToPlan.Click += (s, e) => AddToPlan();
            btnOK.Click += (s, e) => { Finalise(false); Hide(); Owner?.Focus(); };
            btnCancel.Click += (s, e) => { Finalise(true); Hide(); Owner?.Focus(); };
            FormClosing += frmMarkoutToolWorkbox_FormClosing;
            // The tool hides the box when another tool is chosen: what was drawn is kept.
            VisibleChanged += (s, e) => { if (!Visible) Finalise(false); };
        }

        private static void AddRow(TableLayoutPanel table, string labelA, Control a, string labelB, Control b)
        {
            int row = table.RowCount++;
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            table.Controls.Add(new Label { Text = labelA, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            table.Controls.Add(a, 1, row);
            if (labelB != null) table.Controls.Add(new Label { Text = labelB, AutoSize = true, Anchor = AnchorStyles.Left }, 2, row);
            if (b != null) table.Controls.Add(b, 3, row);
        }

        public SPMarkoutTool Tool { get; set; }

        /// <summary>The hole whose markout is shown; setting it works the markout out again.</summary>
        public SPHole SelectedHole
        {
            get { return _SelectedHole; }
            set
            {
                _SelectedHole = value;
                _Markout = _SelectedHole != null ? CalculateMarkout(_SelectedHole, out _Delaunay) : null;
                ShowMarkout();
                foreach (ListViewItem item in listOverview.Items)
                    item.Selected = item.Tag == _SelectedHole;
            }
        }

        /// <summary>The texts that come from the resources; runs before the box is shown.</summary>
        public void Initialise()
        {
            Text = StrResources.stMarkoutTool;
            groupOverview.Text = StrResources.stMarkoutOverview;
            checkArea.Properties.Caption = StrResources.stMarkoutLayerArea;
            checkRectangle.Properties.Caption = StrResources.stMarkoutLayerRectangle;
            checkMeasurements.Properties.Caption = StrResources.stMarkoutLayerMeasurements;
            checkHoleData.Properties.Caption = StrResources.stMarkoutLayerHoleData;
        }

        /// <summary>Fills the overview from the current blast; its first selected hole is shown.</summary>
        public void InitialiseData()
        {
            _Blast = BlastContext.Context as SPBlast;
            listOverview.BeginUpdate();
            listOverview.Items.Clear();
            if (_Blast != null)
            {
                foreach (SPHole hole in _Blast.Holes().OfType<SPHole>().OrderBy(x => x, Comparer<SPHole>.Create(SPBaseBlast.CompareHoleID)))
                {
                    SPMarkoutRecord rec = CalculateMarkout(hole, out SPBHoleDelaunay delaunay);
                    var item = new ListViewItem(hole.HoleID) { Tag = hole };
                    item.SubItems.AddRange(new[] { LengthText(rec.FBurden), LengthText(rec.BBurden), LengthText(rec.LSpace), LengthText(rec.RSpace), LengthText(rec.NearestHoleDistance) });
                    listOverview.Items.Add(item);
                }
            }
            listOverview.EndUpdate();
            SelectedHole = _Blast?.Selected().OfType<SPHole>().FirstOrDefault();
        }

        /// <summary>
        /// The hole's markout at the collar among the holes within the markout search distance,
        /// as the hole's average data takes it (the hole is the triangulation's first point).
        /// </summary>
        private static SPMarkoutRecord CalculateMarkout(SPHole hole, out SPBHoleDelaunay delaunay)
        {
            delaunay = new SPBHoleDelaunay(hole.GetNearestHoleList(), 0.0);
            hole.CalculateMarkout(delaunay, hole.SliceDir, out SPMarkoutRecord markout);
            return markout;
        }

        // A value of -1 is one the markout did not find.
        private static string LengthText(double value)
        {
            return value < 0 ? "-" : UnitsMgr.DisplayStrWithUnits(value, UnitType.Length, "f2");
        }

        private void ShowMarkout()
        {
            SPMarkoutRecord m = _Markout ?? new SPMarkoutRecord();
            labelHole.Text = _SelectedHole == null ? "Pick a hole in the plan view" : _SelectedHole.HoleID;
            labelForeBurden.Text = LengthText(m.FBurden);
            labelBackBurden.Text = LengthText(m.BBurden);
            labelLeftSpacing.Text = LengthText(m.LSpace);
            labelRightSpacing.Text = LengthText(m.RSpace);
            var nearest = m.NearestHoleIndex >= 0 ? _Delaunay?.GetPt(m.NearestHoleIndex) as BHMarkoutPoint : null;
            labelNearestHole.Text = nearest == null ? LengthText(m.NearestHoleDistance) : nearest.HoleID + ", " + LengthText(m.NearestHoleDistance);
            labelArea.Text = m.Area < 0 ? "-" : UnitsMgr.DisplayStrWithUnits(m.Area, UnitType.Area, "f2");
            btnAddToPlan.Enabled = _SelectedHole != null && _Markout != null && (m.FBurden > 0 || m.BBurden > 0 || m.LSpace > 0 || m.RSpace > 0);
        }

        /// <summary>Draws the picked hole's markout on the checked markout layers.</summary>
        private void AddToPlan()
        {
            if (_Blast == null || _SelectedHole == null || _Markout == null)
                return;
            if (!_InTransaction)
            {
                _Blast.UndoManager.BeginTransaction(StrResources.stMarkoutToolTransaction);
                _InTransaction = true;
            }
            SPMarkoutRecord m = _Markout;
            T3DVector p = new T3DVector(_Delaunay.GetPt(0));
            // Along the slice direction (radians, clockwise from north) and to its left.
            double ax = Math.Sin(_SelectedHole.SliceDir), ay = Math.Cos(_SelectedHole.SliceDir);
            double lx = -ay, ly = ax;
            Func<double, double, T3DVector> at = (along, left) => new T3DVector(p.X + along * ax + left * lx, p.Y + along * ay + left * ly, p.Z);

            _Blast.LayerManager.EnsureGroupExists(MARKOUT_GROUP, StrResources.stMarkoutLayerGroup, MARKOUT_GROUP_ORDER);
            if (checkArea.Checked)
            {
                List<T3DVector> region = _Delaunay.GetRegion(0);
                if (region.Count > 2)
                    Add(new PolylineClass(PolylineClassType.Polygon, Layer(LAYER_AREA, StrResources.stMarkoutLayerArea, Color.Green), region.Select(v => new T3DVector(v.X, v.Y, p.Z)))
                        { DisplayText = UnitsMgr.DisplayStrWithUnits(m.Area, UnitType.Area, "f2") });
            }
            if (checkRectangle.Checked)
            {
                // Half the burden ahead and behind and half the spacing each side; a side with no
                // hole takes the other side's value.
                double fore = (m.FBurden > 0 ? m.FBurden : Math.Max(0, m.BBurden)) / 2, back = (m.BBurden > 0 ? m.BBurden : Math.Max(0, m.FBurden)) / 2;
                double left = (m.LSpace > 0 ? m.LSpace : Math.Max(0, m.RSpace)) / 2, right = (m.RSpace > 0 ? m.RSpace : Math.Max(0, m.LSpace)) / 2;
                Add(new PolylineClass(PolylineClassType.Polygon, Layer(LAYER_RECTANGLE, StrResources.stMarkoutLayerRectangle, Color.Blue),
                    new[] { at(fore, left), at(fore, -right), at(-back, -right), at(-back, left) }));
            }
            if (checkMeasurements.Checked)
            {
                ILayer layer = Layer(LAYER_MEASUREMENTS, StrResources.stMarkoutLayerMeasurements, Color.Red);
                foreach (var (value, end) in new[] { (m.FBurden, at(m.FBurden, 0)), (m.BBurden, at(-m.BBurden, 0)), (m.LSpace, at(0, m.LSpace)), (m.RSpace, at(0, -m.RSpace)) })
                    if (value > 0)
                        Add(new TaggedLineClass(p, end, layer, UnitsMgr.DisplayStrWithUnits(value, UnitType.Length, "f2")));
            }
            if (checkHoleData.Checked)
            {
                Add(new TextClass(p, Layer(LAYER_HOLE_DATA, StrResources.stMarkoutLayerHoleData, Color.Black))
                    { Text = string.Format("{0}: {1} / {2} x {3} / {4}", _SelectedHole.HoleID, LengthText(m.FBurden), LengthText(m.BBurden), LengthText(m.LSpace), LengthText(m.RSpace)) });
            }
            _Blast.IsDirty = true;
            _Blast.RefreshViews(false);
        }

        private ILayer Layer(int id, string name, Color color)
        {
            ILayer layer = _Blast.LayerManager.EnsureLayerExists(MARKOUT_GROUP, id, name, color, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false, true);
            layer.Visible = true;
            return layer;
        }

        private void Add(BaseEntity entity)
        {
            _Blast.AddEntity(entity, false);
            _Blast.UndoManager.MarkForAddUndo(entity);
        }

        /// <summary>
        /// Ends the undo step of what was drawn. On Cancel the user is asked: discard takes it back,
        /// any other answer keeps it.
        /// </summary>
        private void Finalise(bool cancelled)
        {
            if (!_InTransaction)
                return;
            _InTransaction = false;
            if (cancelled && MessageBoxEnh.Show(this, StrResources.stMarkoutOnCancel, StrResources.stConfirmation, null, MessageBoxIcon.Exclamation,
                    new MessageBoxEnhButton[]
                    { new MessageBoxEnhButton(StrResources.stMarkoutDiscardChanges, 1, StrResources.stMarkoutDiscardChanges, true, false),
                      new MessageBoxEnhButton(StrResources.stMarkoutSaveChanges, 2, StrResources.stMarkoutSaveChanges, false, false) }) == 1)
            {
                _Blast.UndoManager.AbortTransaction();
                _Blast.Invalidate(SPInvalidationSet.INVLD_ALL);
                _Blast.RefreshViews(false);
                return;
            }
            _Blast.UndoManager.CommitTransaction();
            _Blast.RefreshViews(false);
            _Blast.SetModified();
        }

        /// <summary>The close box is Cancel: the box hides, so the tool can show it again.</summary>
        private void frmMarkoutToolWorkbox_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing) return;
            e.Cancel = true;
            Finalise(true);
            Hide();
            Owner?.Focus();
        }
    }
}
