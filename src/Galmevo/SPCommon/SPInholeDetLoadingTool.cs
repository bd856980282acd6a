/*
 * A design tool that assigns the detonator product and primer chosen in its workbox to holes
 * clicked on the view. OnClick turns grid snapping off and creates the workbox once, then shows
 * it. Where the owner supports it, OnClick also turns on in-hole delay numbers and makes layer 2
 * visible. A left click finds the nearest hole and, inside one undo transaction, either adds an
 * initiation point near the bottom of the hole or overwrites the first existing point. It then
 * invalidates hookup and timing, refreshes the views and updates the workbox quantities. Page Up
 * and Page Down step the workbox selection.
 */
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraBars;

using Galmevo.EVLibrary;
using QuateLio;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// The Blasthole inhole det loading tool
    /// </summary>
    public class SPInholeDetLoadingTool : BaseTool
    {

        /// <summary>
        /// Created on the first OnClick, hidden rather than disposed by Closing, and forgotten by
        /// ClearProject.
        /// </summary>
        private Forms.frmInholeDetLoadingWorkbox _Workbox;

        /// <summary>
        /// Default constructor
        /// </summary>
        public SPInholeDetLoadingTool()
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stInholeDetLoadingTool;
            _ToolHint = StrResources.stInholeDetLoadingToolHint;
        }

        /// <summary>
        /// Constructor for global tools
        /// </summary>
        public SPInholeDetLoadingTool(BarButtonItem button)
            : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stInholeDetLoadingTool;
            _ToolHint = StrResources.stInholeDetLoadingToolHint;
        }

        /// <summary>
        /// Cursor used with this tool
        /// </summary>
        public override Cursor Cursor
        {
            get
            {
                Stream cursorStream = new MemoryStream(Properties.Resources.InholeDetLoading);
                return new Cursor(cursorStream);
            }
        }

        /// <summary>
        /// Populate the popup menu with options specific to this tool
        /// </summary>
        /// <param name="popup">The popup menu to write into</param>
        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();
            // Add the common entries
            BarItem item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseTool);
            item.ItemClick += new ItemClickEventHandler(this.mnuClose_Click);
            popup.AddItem(item);
            popup.AddItem(_Manager._BarManager.Items["mnuViewAll"]); //this one has to be added first, for some reason
            popup.AddItem(_Manager._BarManager.Items["mnuZoomAllTool"]);
            popup.AddItem(_Manager._BarManager.Items["mnuZoomInTool"]);
            popup.AddItem(_Manager._BarManager.Items["mnuZoomOutTool"]);
            popup.AddItem(_Manager._BarManager.Items["mnuUndoZoomTool"]);           

            SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
            SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");
            item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseMenu);
            popup.AddItem(item).BeginGroup = true;
        }

        /// <summary>
        /// Open the default hole settings box when the hole drop button is clicked
        /// </summary>
        public override void OnClick()
        {

            _Manager.EditView.SnapToGrid = false;

            if (_Workbox == null)
            {
                _Workbox = new Forms.frmInholeDetLoadingWorkbox();
                // The owner falls back to the application main form when the manager has no parent
                // form.
                _Workbox.Owner = _Manager._ParentForm ?? Calnoza.WinForms.AppUtils.MainForm;
                _Workbox.Tool = this;
            }
            _Workbox.Show();

            // The delay-number display is turned on only for owners that implement
            // IHoleVisibilityOwner; other owners are left as they are.
            if(_Manager.EntityOwner is IHoleVisibilityOwner)
            {
                (_Manager.EntityOwner as IHoleVisibilityOwner).HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.InholeDelayNumbers, true);
            }

            EnsureLayerVisible(2, true);

        }

        public override void Closing()
        {
            if (_Workbox != null) _Workbox.Hide();
        }



        public override void KeyDown(KeyEventArgs e)
        {
            // Keys are ignored until the workbox has been created by OnClick.
            if (_Workbox == null)
                return;

            // Keys.Next is Page Down and moves the selection by -1; Keys.Prior is Page Up and
            // moves it by +1.
            if (e.KeyCode == Keys.Next)
            {
                _Workbox.MoveSelection(-1);
            }
            else if (e.KeyCode == Keys.Prior)
            {
                _Workbox.MoveSelection(1);
            }
        }

        public override void MouseDown(MouseEventArgs e)
        {
            base.MouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            BaseHole hole;
            // Owners that implement INodeOwner run their own nearest-hole search. Otherwise the
            // static search in SPLeadinTool is used, with holesOnly set and toes not checked.
            if (_Manager.EntityOwner is INodeOwner) hole = (_Manager.EntityOwner as INodeOwner).FindNearestHole(_Manager.EditView, e.X, e.Y);
            else hole = SPLeadinTool.FindNearestNode(_Manager, e.X, e.Y, true, false) as BaseHole;
            // The same sound plays on a miss, when no product is selected, and on success.
            if (hole == null)
            {
                SoundManager.PlaySound("EndTie.WAV");
                return;
            }
            // A product is required before any change is made; the primer is read without a check
            // and stored as given.
            var sel = _Workbox.SelectedProduct;
            if (sel == null)
            {
                SoundManager.PlaySound("EndTie.WAV");
                return;
            }
            var prim = _Workbox.SelectedPrimer;
            // The hole is marked for edit undo before its loading changes, so the whole change is
            // undone as one step.
            _Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stInholeDetLoading);
            _Manager.EntityOwner.UndoManager.MarkForEditUndo(hole);
            var loading = hole.Loading;
            // With no initiation points a new one is created. Otherwise only the first point's
            // product and primer are replaced, and any further points are left untouched.
            if (loading.NumInitPoints == 0)
            {
                var pt = new InitiationPoint(loading, sel);
                pt.Primer = prim;
                if (loading.NumDecks > 1)
                {
                    // With several decks, the point goes into the last deck, raised 0.1 above the
                    // hole bottom when that deck is longer than 0.1. For example, a hole length of
                    // 12 with a last deck of 3 gives depth 11.9, while a last deck of 0.05 gives
                    // depth 12.
                    var deck = loading.Decks[loading.NumDecks - 1];
                    var subdrill = deck.Length > .1 ? 0.1 : 0.0;
                    pt.Depth = hole.Length - subdrill;
                    pt.Primer = prim;
                    loading.AddInitPt(pt, loading.NumDecks - 1);
                }
                else
                {
                    // With a single deck, the point sits at the full hole length in deck 0.
                    pt.Depth = hole.Length;
                    pt.Primer = prim;
                    loading.AddInitPt(pt, 0);
                }
            }
            else
            {
                loading.InitPoints[0].Selector = sel;
                loading.InitPoints[0].Primer = prim;
            }

            hole.Invalidate(UndoOperation.UndoOperationType.Edit);
            _Manager.EntityOwner.UndoManager.CommitTransaction();
            // The owner is flagged dirty and hookup and timing are invalidated only after the
            // transaction commits, and the views are then refreshed.
            _Manager.EntityOwner.IsDirty = true;
            _Manager.EntityOwner.Invalidate(SPInvalidationSet.INVLD_HOOKUP);
            _Manager.EntityOwner.Invalidate(SPInvalidationSet.INVLD_TIMING);
            _Manager.EntityOwner.RefreshViews();
            SoundManager.PlaySound("EndTie.WAV");
            // Workbox quantities are recalculated last, after the hole loading has changed.
            _Workbox.SetQuantities();
        }

        public override void ClearProject()
        {
            // The reference is dropped without closing the form; the next OnClick creates a new
            // workbox.
            _Workbox = null;
        }
    }
}
