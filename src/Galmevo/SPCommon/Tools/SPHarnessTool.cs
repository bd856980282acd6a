/*
 * Lets the user draw a harness path by clicking vertices in the view and hands the finished path
 * to the blast as a harness. OnClick first gets the HarnessDesignData settings from
 * frmAddHarnessDlg and closes the tool if that dialog is declined. Left clicks snap and collect
 * world vertices, and AfterRender draws them plus the cursor as a rubber-band polyline.
 * Double-click or Finish entry commits the path and keeps the tool open, closing commits any
 * pending path first, and cancel discards it. Holding V or H locks x or y to the last click.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Calnoza;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using OpenTK.Graphics.OpenGL;
using Galmevo.SPCommon.Properties;
using DevExpress.XtraBars;
using QuateLio;
using Galmevo.CommonDesign;
using Galmevo.WinForms;
using Calnoza.WinForms;
using QuateLio;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Classes;

namespace Galmevo.SPCommon.Tools
{
    /// <summary>
    /// Settings passed by reference to frmAddHarnessDlg; defaults are the base harness name, no
    /// cord resource and a closed path.
    /// </summary>
    public class HarnessDesignData
    {
        public string HarnessName { get; set; }
        public ISResource CordResource { get; set; }
        public bool ClosedPath { get;  set; }

        public HarnessDesignData()
        {
            this.HarnessName = StrResources.stHarness;
            this.CordResource = null;
            this.ClosedPath = true;
        }
    }

    public class SPHarnessTool : BaseTool
    {
        /// <summary>
        /// The click that brings the vertex count to this limit commits the path and closes the
        /// tool.
        /// </summary>
        private const int MAX_POINTS = 1000;
        private bool _Active = false;
        private readonly List<Point> _Points = new List<Point>();
        /// <summary>
        /// World vertices in click order; cleared after every commit or cancel.
        /// </summary>
        private readonly List<T3DVector> _Coords = new List<T3DVector>();
        private T3DVector _CurrentCoords = new T3DVector();
        private HarnessDesignData _HarnessData = new HarnessDesignData();
        private readonly PolarVector _Vector = new PolarVector();
        /// <summary>
        /// Screen location of the last click, used as the anchor for V and H locking.
        /// </summary>
        private Point _MouseStart;
        /// <summary>
        /// Passed to the settings dialog; only the button constructor sets it, so the default
        /// constructor leaves it false.
        /// </summary>
        private bool _WireOnly;

        public SPHarnessTool()
            : base()
        {
            this._ToolType = ToolMode.Design;
            this._ToolName = StrResources.stHarnessTool;
            this._ToolHint = StrResources.stHarnessToolHint;
        }

        public SPHarnessTool(BarButtonItem button, bool wireOnly)
            : base(button)
        {
            this._ToolType = ToolMode.Design;
            this._ToolName = StrResources.stHarnessTool;
            this._ToolHint = StrResources.stHarnessToolHint;
            this._WireOnly = wireOnly;
        }

        public override Cursor Cursor
        {
            get
            {
                System.IO.Stream s = new System.IO.MemoryStream(Properties.Resources.HarnessTool);
                return new Cursor(s);
            }
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();

            BarItem mnuItem = new BarButtonItem(_Manager._BarManager, StrResources.stCloseTool);
            mnuItem.ItemClick += new ItemClickEventHandler(mnuClose_Click);
            popup.AddItem(mnuItem);

            mnuItem = new BarButtonItem(_Manager._BarManager, StrResources.stFinishEntry);
            mnuItem.ItemClick += new ItemClickEventHandler(mnuFinishEntry_Click);
            popup.AddItem(mnuItem);

            mnuItem = new BarButtonItem(_Manager._BarManager, StrResources.stCancelEntry);
            mnuItem.ItemClick += new ItemClickEventHandler(mnuCancelEntry_Click);
            popup.AddItem(mnuItem);

            _mnuCoords = new BarCheckItem(_Manager._BarManager, false);
            _mnuCoords.Caption = StrResources.stCoordsBox;
            _mnuCoords.ItemClick += new ItemClickEventHandler(mnuCoords_Click);
            popup.AddItem(_mnuCoords);
            SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
            SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");

            mnuItem = new BarButtonItem(this._Manager._BarManager, StrResources.stCloseMenu);
            popup.AddItem(mnuItem);
        }

        public override void OnClick()
        {
            // The default name appends the blast's current harness count, so with three harnesses
            // it is the base text followed by 3.
            _HarnessData.HarnessName = StrResources.stHarness + (_Manager.EntityOwner as SPBaseBlast).HarnessCount().ToString();
			if (!frmAddHarnessDlg.Execute(AppUtils.MainForm, this._WireOnly, ref _HarnessData))
			{
				_Manager.CloseTool(this);
				return;
			}

			EnsureLayerVisible((int)Layers.Nonel, false);
			EnsureLayerVisible((int)Layers.Wire,true);
			EnsureLayerVisible((int)Layers.Cord, true);
		}

		public override void MouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                var coords = new T3DVector();
                var x = e.X;
                var y = e.Y;
                // V keeps the last click's screen x, giving a vertical leg, and H keeps its y. The
                // anchor is the raw click location, not the locked one.
                if (IsKeyPressed(Keys.V)) x = _MouseStart.X;
                if (IsKeyPressed(Keys.H)) y = _MouseStart.Y;
                this._Manager.EditView.ScreenToWorld(x, y, coords);

                // Object snapping runs first, and grid snapping is applied to its result.
                SnapToTarget(x, y, coords);
                _Manager.EditView.SnapPointToGrid(coords);

                _Coords.Add(coords);

                _CurrentCoords.AssignData(coords);
                _MouseStart = e.Location;
                _Vector.AssignStart(coords);
                this._Active = true;
                SetProgressStatus(0, StrResources.stEndEBSTimingLineTool);

                if (_Coords.Count == MAX_POINTS)
                    mnuClose_Click(null, e);
            }
        }

        /// <summary>
        /// Shows a join hint while hovering over a joinable entity, unless Ctrl is held. A grip of
        /// -1 means joining along the entity, so the join point is computed from the cursor;
        /// otherwise the reference point is the grip's position.
        /// </summary>
        public override void MouseStill(MouseEventArgs e)
        {
            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
                return;

            base.MouseStill(e);

            if (AllowSnap && _TargetObject != null && !IsControlDown())
                if (_TargetObject.CanJoin(_TargetGrip))
                {
                    _Manager.EditView.ViewCursor = Cursors.Cross;
                    if (_TargetGrip == -1)
                    {
                        SetProgressStatus(0, StrResources.stJoinPossible);
                        var coords = new T3DVector();
                        _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, coords);
                        _TargetObject.Join(e.Location.X, e.Location.Y, _TargetGrip, ref coords);
                        this._Manager.SetMouseRefPoint(coords, true);
                    }
                    else
                    {
                        SetProgressStatus(0, StrResources.stJoinPossibleGrip);
                        this._Manager.SetMouseRefPoint(_TargetObject.Entity.GetGrip(_TargetGrip), true);
                    }
                }
        }

        /// <summary>
        /// Pressing Ctrl restores the tool cursor and clears the join hint; KeyUp puts the cross
        /// cursor back when a join is still possible.
        /// </summary>
        public override void KeyDown(KeyEventArgs e)
        {
            if (_Manager != null && _Manager.EditView != null && _Manager.EntityOwner != null)
                if (e.Control)
                {
                    _Manager.EditView.ViewCursor = Cursor;
                    SetProgressStatus(0, "");
                }
        }

        public override void KeyUp(KeyEventArgs e)
        {
            if (_Manager != null && _Manager.EditView != null && _Manager.EntityOwner != null)
            {
                if (!e.Control)
                    if (AllowSnap && _TargetObject != null && _TargetObject != null && _TargetObject.CanJoin(_TargetGrip))
                        _Manager.EditView.ViewCursor = Cursors.Cross;
                _Manager.EditView.RefreshViewImmediate(null);
            }
        }

        /// <summary>
        /// Runs only while points are being entered, with the same V/H locking. The status shows
        /// the length and angles of the leg from the last click to the cursor, with the vertical
        /// angle shifted by π/2.
        /// </summary>
        public override void MouseMove(MouseEventArgs e)
        {
            if (_Active)
            {
                _TargetObject = null;

                var x = e.X;
                var y = e.Y;
                if (IsKeyPressed(Keys.V)) x = _MouseStart.X;
                if (IsKeyPressed(Keys.H)) y = _MouseStart.Y;
                _Manager.EditView.ScreenToWorld(x, y, _CurrentCoords);


                _Vector.AssignEnd(_CurrentCoords);

                _Manager.EditView.RefreshViewImmediate(null);
                SetProgressStatus(0,
                    UIEditControlsMgr.ShowVector("", _Vector.Length, _Vector.HorzAngle(), _Vector.VertAngle() - Math.PI / 2.0));
            }
        }

        /// <summary>
        /// Closing commits any pending path before resetting, so clicked vertices are not lost;
        /// AddEntity skips paths with fewer than two points.
        /// </summary>
        protected override void mnuClose_Click(object sender, EventArgs e)
        {
            AddEntity();
            _Active = false;
            _Points.Clear();
            _Coords.Clear();
            _Manager.CloseTool(this);
            _Manager.EditView.RefreshViewImmediate(null);
        }

        private void mnuCancelEntry_Click(object sender, EventArgs e)
        {
            OnCancelEntry(false);
        }

        /// <summary>
        /// While entering, cancel drops the collected vertices without committing; when idle, only
        /// Escape closes the tool.
        /// </summary>
        public override void OnCancelEntry(bool esc)
        {
            if (_Active)
            {
                _Active = false;
                _Points.Clear();
                _Coords.Clear();
                SetProgressStatus(0, "");
                _Manager.EditView.RefreshViewImmediate(null);
            }
            else
            {
                if (esc)
                {
                    _Manager.CloseTool(this);
                    _Manager.EditView.RefreshViewImmediate(null);
                }
            }
        }

        /// <summary>
        /// Commits the path and resets for the next harness while keeping the tool open.
        /// </summary>
        private void mnuFinishEntry_Click(object sender, EventArgs e)
        {
            AddEntity();
            _Active = false;
            _Points.Clear();
            _Coords.Clear();
            SetProgressStatus(0, "");
            _Manager.EditView.RefreshViewImmediate(null);
        }

        public override void DoubleClick(EventArgs e)
        {
            mnuFinishEntry_Click(this, e);
        }

        /// <summary>
        /// Adds a vertex without snapping. It does not move _CurrentCoords, so the preview's last
        /// leg still ends at the previous cursor position.
        /// </summary>
        public override void MarkPoint(T3DVector coords)
        {
            _Coords.Add(coords);
            _Active = true;
        }

        /// <summary>
        /// Increments the trailing number of a name: Harness3 becomes Harness4 and Harness9 becomes
        /// Harness10. Names without trailing digits, or whose digits overflow int, come back
        /// unchanged.
        /// </summary>
        private string IncrementHarness(string harnessName)
        {
            if (harnessName == "")
                return harnessName;

            string text = harnessName;
            int i = text.Length - 1;
            while (i >= 0 && Char.IsDigit(text[i]))
                i--;
            int result;
            if (int.TryParse(text.Substring(i + 1), out result))
                return text.Substring(0, i + 1) + (result + 1).ToString();

            return harnessName;
        }

        /// <summary>
        /// RemoveDuplicates runs first with a 0.1 tolerance, and at least two vertices must remain.
        /// The harness is added through BlastContext.Context rather than the manager's owner, and
        /// the name advances only for closed paths.
        /// </summary>
        private void AddEntity()
        {
            EVGeometricAlgor.RemoveDuplicates(_Coords, 0.1);
            if (_Coords.Count < 2)
                return;

            (BlastContext.Context as SPBaseBlast).AddHarness(_Coords, _HarnessData);
            if (_HarnessData.ClosedPath)
                _HarnessData.HarnessName = IncrementHarness(_HarnessData.HarnessName);
        }

        public override void AfterRender(EVOpenGLControl glcontrol)
        {
            if (!_Active)
                return;

            // Screen points are rebuilt each frame from world vertices so the preview follows view
            // changes; the cursor is appended as the final, moving vertex.
            _Points.Clear();

            float x1, y1;
            foreach (var coords in _Coords)
            {
                _Manager.EditView.WorldToScreen(coords, out x1, out y1);
                _Points.Add(new Point(Convert.ToInt32(x1), Convert.ToInt32(y1)));
            }

            _Manager.EditView.WorldToScreen(_CurrentCoords, out x1, out y1);
            _Points.Add(new Point(Convert.ToInt32(x1), Convert.ToInt32(y1)));

            // Closed paths draw with state 2 and open paths with state 1.
            var bounceState = _HarnessData.ClosedPath ? 2 : 1;
            _Manager.EditView.DrawPolyline(_Points, bounceState);
        }

        public override void Closing()
        {
            base.Closing();
        }

        public override bool ToolBusy()
        {
            return _Active;
        }
    }
}
