/*
 * Lets the user draw encoder link paths between holes of the current blast, limited to the blast's
 * horizon, charge and encoder filters. A left click on a valid end hole starts a path in
 * DelayedMouseDown. Each later click calls Connect to link the previous node to the clicked one,
 * and the clicked node becomes the new start. MouseMove either tracks the cursor for the rubber
 * band that AfterRender draws or, in swipe mode, links holes as the cursor reaches them. The
 * handlers share _Started, _Node1, _Coords, _Dragging, _MultiTie and _SwipeMode, and ResetTool
 * returns them to the idle state with multi and swipe settings reloaded from the control panel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Text;

using Galmevo.SPCommon.Properties;
using QuateLio;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Calnoza.WinForms;
using C5;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPCommon
{
   /// <summary>
   /// Tool for creating SPEncoderLinks in a blast
   /// </summary>
   public class SPEncodingPathTool : BaseTool
   {
      /// <summary>
      /// A held left button counts as a drag only once the mouse moves more than this many pixels
      /// on either axis from the raw click point; e.g. moving from X 100 to X 106 exceeds 5 and
      /// sets _Dragging.
      /// </summary>
      private const int DRAG_TOLERANCE = 5;
      /// <summary>
      /// World position of the current path start, or its grade point when reference holes are
      /// shown; AfterRender projects it each frame as the fixed end of the rubber band.
      /// </summary>
      private T3DVector _Coords = new T3DVector();
      /// <summary>
      /// True from a valid start click until reset; it selects the cursor, enables the cancel item
      /// and decides whether a hole click starts or finishes a link.
      /// </summary>
      private Boolean _Started = false;
      /// <summary>
      /// Node the next link starts from; each successful connection moves it to the clicked hole so
      /// clicks can chain. ResetTool does not clear it.
      /// </summary>
      private BaseNode _Node1;
      protected BarCheckItem _mnuMulti;
      protected BarButtonItem _mnuCancel;
      protected BarButtonItem _mnuSingleHole;
      /// <summary>
      /// Cursor bitmaps are read from embedded resource streams in the constructors; the Cursor
      /// getter picks one by path and drag state.
      /// </summary>
      private Cursor _TieCursor;
      private Cursor _TieCursor2;
      private Cursor _TieCursor3;
      /// <summary>
      /// Set once a held left-button move passes DRAG_TOLERANCE; a finishing click while dragging
      /// is passed to Connect as multi, and the rubber band is drawn red.
      /// </summary>
      private Boolean _Dragging = false;
      /// <summary>
      /// Overwritten by WorldToScreen with the projected start node position; MouseMove only
      /// compares it with -1 before testing for a drag.
      /// </summary>
      private Int32 _XStart;
      private Int32 _YStart;
      /// <summary>
      /// Latest mouse position, the moving end of the rubber band.
      /// </summary>
      private Int32 _X;
      private Int32 _Y;
      private ucEncodingPathBar _ControlPanel;
      /// <summary>
      /// When set, links are made by moving over holes instead of clicking, and no rubber band is
      /// drawn.
      /// </summary>
      private Boolean _SwipeMode;
      protected BarCheckItem _mnuPalette;
      protected BarCheckItem _mnuSwipe;
      /// <summary>
      /// When set, every finishing click counts as done, so Connect also links visible holes lying
      /// along the segment.
      /// </summary>
      private Boolean _MultiTie;
      /// <summary>
      /// Raw mouse-down position, not projected, so drag distance is measured from where the user
      /// actually pressed.
      /// </summary>
      private int _XStartD;
      private int _YStartD;
            
      /// <summary>
      /// SPEncodingPathTool constructor
      /// </summary>
      public SPEncodingPathTool()
         : base()
      {
         _ToolType = ToolMode.Design;
         _ToolName = StrResources.stEncodingPathTool;
         _ToolHint = StrResources.stEncodingPathToolHint;         

         // One cursor for each state: the first is only loaded here, the second shows while a path
         // is pending, the third while dragging.
         _TieCursor = new Cursor(new MemoryStream(Resources.SPTieTool));
         _TieCursor2 = new Cursor(new MemoryStream(Resources.SPTieTool2));
         _TieCursor3 = new Cursor(new MemoryStream(Resources.SPTieTool3));
      }

      /// <summary>
      /// SPEncodingPathTool constructor
      /// </summary>
      public SPEncodingPathTool(BarButtonItem button, ucEncodingPathBar panel)
         : base(button)
      {
         _ToolType = ToolMode.Design;
         _ToolName = StrResources.stEncodingPathTool;
         _ToolHint = StrResources.stEncodingPathToolHint;

         _TieCursor = new Cursor(new MemoryStream(Resources.SPTieTool));
         _TieCursor2 = new Cursor(new MemoryStream(Resources.SPTieTool2));
         _TieCursor3 = new Cursor(new MemoryStream(Resources.SPTieTool3));

         _ControlPanel = panel;
         // While this tool is current, a palette selection change resets any path in progress
         // through ControlPanelItemChanged.
         _ControlPanel.ucISPaletteItemChanged += new ucISPaletteItemSelectedDelegate(ControlPanelItemChanged);
      }

      /// <summary>
      /// The tool cursor.
      /// </summary>
      public override Cursor Cursor
      {
         get
         {
            // Idle shows the arrow; a started path shows the second tie cursor, or the third while
            // a drag is under way.
            if (_Started)
            {
               if (_Dragging)
               {
                  return (_TieCursor3);
               }
               else
               {
                  return (_TieCursor2);
               }
            }
            else
            {
               return (Cursors.Arrow);
            }
         }
      }

      /// <summary>
      /// Populate the popup menu.
      /// </summary>
      /// <param name="popup">The popup menu.</param>
      public override void PopulatePopupMenu(PopupMenu popup)
      {
         // The menu is rebuilt on every popup, and the check and button items are stored in fields
         // so BeforePopup can set their state.
         popup.ClearLinks();
         BarItem item;

         // Add a close menu item
         item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseTool);
         item.ItemClick += new ItemClickEventHandler(this.mnuClose_Click);
         popup.AddItem(item);

         // Add a menu item to show or hide the controls palette
         _mnuPalette = new BarCheckItem(_Manager._BarManager, true);
         _mnuPalette.Caption = StrResources.stShowPanel;
         _mnuPalette.ItemClick += new ItemClickEventHandler(this.mnuData_Click);
         popup.AddItem(_mnuPalette);

         _mnuMulti = new BarCheckItem(_Manager._BarManager, true);
         _mnuMulti.Caption = StrResources.stMultiConnect;
         _mnuMulti.ItemClick += new ItemClickEventHandler(this.mnuMulti_Click);
         popup.AddItem(_mnuMulti);

         _mnuSwipe = new BarCheckItem(_Manager._BarManager, false);
         _mnuSwipe.Caption = StrResources.stTieToolSwipeMode;
         _mnuSwipe.ItemClick += new ItemClickEventHandler(_mnuSwipe_ItemClick);
         popup.AddItem(_mnuSwipe);

         _mnuSingleHole = new BarButtonItem(_Manager._BarManager, StrResources.stConnectSingleHole);
         _mnuSingleHole.ItemClick += new ItemClickEventHandler(_mnuSingleHole_ItemClick);
         popup.AddItem(_mnuSingleHole);

         // Add a menu item to allow user to cancel the entry (context menu only)
         _mnuCancel = new BarButtonItem(_Manager._BarManager, StrResources.stCancelEntry);
         _mnuCancel.ItemClick += new ItemClickEventHandler(this.mnuCancelEntry_Click);
         popup.AddItem(_mnuCancel);

         // Shared view commands are added by name from the manager's existing items.
         SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
         SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");

         // Add a close menu item
         item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseMenu);
         popup.AddItem(item);
      }

      /// <summary>
      /// Called just before a popup is shown, allow the tool to override.
      /// </summary>
      /// <param name="menu">The menu that will be displayed</param>
      public override void BeforePopup(PopupMenu menu)
      {
         // Relies on PopulatePopupMenu having run first to create _mnuCancel and _mnuSingleHole.
         _mnuCancel.Enabled = _Started;

         if (_mnuSwipe != null)
         {
            _mnuSwipe.Enabled = true;
            // Enabled is set true just above, so the check mark simply mirrors _SwipeMode.
            _mnuSwipe.Checked = _mnuSwipe.Enabled && _SwipeMode;
         }
         if (_mnuMulti != null)
         {
            _mnuMulti.Checked = _MultiTie;
            // Multi connect is greyed out while swipe mode is checked.
            _mnuMulti.Enabled = (!_mnuSwipe.Checked);
         }

         // The single-hole item appears only once a path has started on a hole that has no link
         // under the current filters.
         _mnuSingleHole.Visibility = SingleHoleOnly() ? BarItemVisibility.Always : BarItemVisibility.Never;
      }

      public void ControlPanelItemChanged()
      {
         // The panel can raise this while another tool is active, so only the current tool resets.
         if (Manager.CurrentTool == this)
         {
            ResetTool();
         }
      }

      // Cancel the operation, abort all processes associated with the process
      private void mnuCancelEntry_Click(object sender, EventArgs e)
      {
         OnCancelEntry(false);
      }

      // Show or hide the control panel
      private void mnuData_Click(object sender, EventArgs e)
      {
         // The panel's grandparent control is taken to be its hosting dock panel, which is shown
         // or hidden to match the check item.
         if (_mnuPalette.Checked)
         {
            ((_ControlPanel.Parent.Parent) as DevExpress.XtraBars.Docking.DockPanel).Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
         }
         else
         {
            ((_ControlPanel.Parent.Parent) as DevExpress.XtraBars.Docking.DockPanel).Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
         }
      }

      // Multi-tie toggle
      private void mnuMulti_Click(object sender, EventArgs e)
      {
         // The choice is also stored in the shared default values, not just in this tool.
         _MultiTie = _mnuMulti.Checked;

         BlastContext.Context.SPDefaultValues.AllowMultiTieConnect = _MultiTie;
         // Turning multi off clears any drag so the rubber band goes back to navy straight away.
         if (!_MultiTie)
         {
            _Dragging = false;
            _Manager.EditView.RefreshViewImmediate();
         }
         // The handler is detached while the panel's MultiConnect is set, so a change event raised
         // by that setter cannot reach ControlPanelItemChanged and reset a path in progress.
         _ControlPanel.ucISPaletteItemChanged -= new ucISPaletteItemSelectedDelegate(ControlPanelItemChanged);
         _ControlPanel.MultiConnect = _MultiTie;
         _ControlPanel.ucISPaletteItemChanged += new ucISPaletteItemSelectedDelegate(ControlPanelItemChanged);
      }

      private void _mnuSwipe_ItemClick(object sender, ItemClickEventArgs e)
      {
         _SwipeMode = _mnuSwipe.Checked;

         // Swipe mode sets the context's hole target radius to the auto-connect distance;
         // otherwise it is zero. Both the edit view and the other views are refreshed to show the
         // change.
         BlastContext.Context.HoleTargetRadius = _SwipeMode ? BlastContext.Context.SPDefaultValues.AutoConnectDist : 0.0;

         _Manager.EditView.RefreshViewImmediate();
         BlastContext.Context.RefreshViews(false);

         // Detached for the same reason as in mnuMulti_Click, so setting SwipeMode on the panel
         // cannot reset the tool.
         _ControlPanel.ucISPaletteItemChanged -= new ucISPaletteItemSelectedDelegate(ControlPanelItemChanged);
         _ControlPanel.SwipeMode = _SwipeMode;
         _ControlPanel.ucISPaletteItemChanged += new ucISPaletteItemSelectedDelegate(ControlPanelItemChanged);
      }

      private void _mnuSingleHole_ItemClick(object sender, ItemClickEventArgs e)
      {
         // The item is only visible when SingleHoleOnly is true, so _Node1 is expected to be an
         // unlinked SPHole here.
         SPHole hole = _Node1 as SPHole;
         SPBlast blast = (_Manager.EntityOwner as SPBlast);

         if (hole.IsLinked(blast.HorizonFilter, blast.ChargeFilter, blast.EncoderFilter))
         { // cant use this button to delete links
            return;
         }

         // A hole that reports links from another encoder under the same filters cannot join this
         // encoder; the user is told and the path is abandoned.
         if(hole.HasOtherEncoderLinks(blast.HorizonFilter, blast.ChargeFilter, blast.EncoderFilter))
         {
            XtraMessageBox.Show(string.Format(StrResources.stHoleAlreadyGID,BlastContext.Context.GIDName), string.Format(StrResources.stConfilictingGID, BlastContext.Context.GIDName), MessageBoxButtons.OK, MessageBoxIcon.Error);
            ResetTool();
            return;
         }

         _Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stUndoAddEncoderLink);

         // Passing null as the second hole makes a one-hole path; it runs inside its own undo
         // transaction and the tool resets afterwards.
         SPEncoderLink.AddLink(_Node1 as SPHole, null, blast.EncoderFilter, blast.HorizonFilter, blast.ChargeFilter, (SPTie.BendType)_ControlPanel.BendIndex);

         _Manager.EntityOwner.UndoManager.CommitTransaction();
         _Manager.EditView.RefreshViewImmediate();

         ResetTool();
      }

      /// <summary>
      /// To be called by the tool mgr when the user has cancelled this tool
      /// </summary>
      /// <param name="esc">An escape key cancelled the operation</param>
      public override void OnCancelEntry(Boolean esc)
      {
         ResetTool();
      }

      /// <summary>
      /// Restore the tool to it's unused state.
      /// </summary>
      public void ResetTool()
      {
         _Started = false;
         _Dragging = false;
         // The control panel is the source of the multi and swipe settings after each reset, which
         // replaces any menu toggle that was not pushed to the panel.
         _MultiTie = _ControlPanel.MultiConnect;
         _SwipeMode = _ControlPanel.SwipeMode;
         // _Started is already false, so Cursor returns the arrow here.
         _Manager.EditView.ViewCursor = Cursor;
         _Manager.EditView.RefreshViewImmediate();
         SetProgressStatus(0, StrResources.stStartPath);
      }

      /// <summary>
      /// Mouse clicked event
      /// </summary>
      public override void OnClick()
      {
         SPBlast blast = (_Manager.EntityOwner as SPBlast);

         blast.TraverseEncoderLinks();

         // With strata timing on and an active horizon, the panel takes over the blast's active
         // horizon and charge before syncing.
         if (blast.SPDesignData.EBSStrataTiming && blast.ActiveHorizon != 0)
         {
            _ControlPanel.Horizon = blast.ActiveHorizon;
            _ControlPanel.ChargeNum = blast.ActiveChargeNum;
         }

         ResetTool();
         _ControlPanel.Sync(_Manager.EntityOwner as SPBlast,this);
         EnsureLayerVisible(85, false); // make sure encoder layer is visible

         EnsureVisible(SPHoleVisibilityType.Charges, false); // make sure charges are visible

         (_ControlPanel.Parent.Parent as DevExpress.XtraBars.Docking.DockPanel).Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;

         // Applies the target radius that matches the swipe setting just reloaded by ResetTool.
         BlastContext.Context.HoleTargetRadius = _SwipeMode ? BlastContext.Context.SPDefaultValues.AutoConnectDist : 0.0;
         _Manager.EditView.RefreshViewImmediate();
         BlastContext.Context.RefreshViews(false);
      }

      /// <summary>
      /// SingleHoleOnly
      /// </summary>
      /// <returns>bool</returns>
      private Boolean SingleHoleOnly()
      {
         SPBlast blast = (_Manager.EntityOwner as SPBlast);

         // True only while a path is started, _Node1 is a hole, and that hole has no link under
         // the current horizon, charge and encoder filters.
         if (_Started && (_Node1 as SPHole) != null && !(_Node1 as SPHole).IsLinked(blast.HorizonFilter, blast.ChargeFilter, blast.EncoderFilter))
         {
            return true;
         }
         return false;
      }

      /// <summary>
      /// Ensure a hole depiction type is visible
      /// </summary>
      /// <param name="aType">SPHoleVisibilityType</param>
      /// <param name="refresh">Refresh</param>
      protected void EnsureVisible(SPHoleVisibilityType aType, Boolean refresh)
      {
         // ignore it if we are not in a blast
         if ((_Manager == null) || (_Manager.EntityOwner == null) || !(_Manager.EntityOwner as SPBlast != null))
         {
            return;
         }

         SPBlast tmpBlast = _Manager.EntityOwner as SPBlast;
         // Nothing is changed or refreshed when the type is already visible.
         if (!tmpBlast.HoleVisibilityMgr.IsVisible(aType))
         {
            tmpBlast.HoleVisibilityMgr.SetVisible(aType, true);
            // HideMessages on the panel is raised only for the duration of the refresh and lowered
            // again afterwards.
            if (refresh)
            {
               _ControlPanel.HideMessages = true;
               _Manager.EntityOwner.RefreshViews(false);
               _ControlPanel.HideMessages = false;
            }
         }
      }
            
      /// <summary>
      /// A notification from the tool manager that the tool is being finished.  Do any local cleanup necessary.
      /// </summary>
      public override void Closing()
      {
         // Clears path state without going through ResetTool, so the panel is not read while
         // closing.
         _Started = false;
         _Dragging = false;
         SetProgressStatus(0, "");

         (_ControlPanel.Parent.Parent as DevExpress.XtraBars.Docking.DockPanel).Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;

         if (BlastContext.Context != null)
         {
            // Each of the three display filter arguments is set to -1.
            BlastContext.Context.SetEncoderDisplayFilter(-1,- 1, -1);

            // The radius is only cleared when swipe mode had set it; otherwise it is already zero.
            if (_SwipeMode)
            {
               BlastContext.Context.HoleTargetRadius = 0.0;
               BlastContext.Context.RefreshViews(false);
            }
         }
      }

      /// <summary>
      /// After a delay that allows us to determine if a single or double mouse click has occurred, handle a single click event
      /// </summary>
      /// <param name="e">MouseEventArgs</param>
      public override void DelayedMouseDown(MouseEventArgs e, Boolean doubleClick)
      {
         BaseNode node;
         SPHole hole;
         SPBlast blast;
         Object ptr;
         Object ptr2;
         Boolean done;       

         if (e.Button == MouseButtons.Left)
         {
            // Clicks after the first in a sequence are ignored here; double clicks arrive through
            // the doubleClick flag.
            if (e.Clicks > 1)
            {
               return;
            }

            blast = _Manager.EntityOwner as SPBlast;
            // Reference holes are used when grade points are shown and collars hidden; both
            // picking and the path anchor then use grade points.
            Boolean showReferenceHoles = blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint) && !blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar);
            node = SPLeadinTool.FindNearestNode(_Manager, e.Location.X, e.Location.Y, false, showReferenceHoles);
            hole = node as SPHole;

            // A hole hidden for the current horizon and charge is treated as empty space.
            if (hole != null && blast != null && !hole.IsVisibleForEncoding(blast.HorizonFilter, blast.ChargeFilter))
            {
               node = null;
            }

            // A node that is not an SPHole skips both this branch and the hole branch below, so
            // such a click does nothing.
            if (node == null)
            {
               // Clicking empty space while idle selects the encoder path object under the cursor;
               // with Control held the selection is inverted instead.
               if (!_Started)
               {
                  // test pick an object so we can try and select it
                  if (_Manager.EditView.TestPickObject(e.Location.X, e.Location.Y, out ptr, out ptr2, false))
                  {
                     SPEncoderPathViewObj pathObj = ptr as SPEncoderPathViewObj;
                     if (pathObj != null)
                     {
                        var entity = pathObj.Entity;

                        if (!IsControlDown())
                        {
                           _Manager.EntityOwner.Select(entity);
                           SetProgressStatus(0, string.Format(StrResources.stObjectSelected, entity.GetStatusString()));
                           _ControlPanel.HideMessages = true;
                           _Manager.EntityOwner.RefreshViews(false);
                           _ControlPanel.HideMessages = false;
                        }
                        else
                        {
                           _Manager.EntityOwner.InvertSelection(entity);

                           String msg = entity.Selected ? StrResources.stObjectDeselected : StrResources.stObjectSelected;
                           SetProgressStatus(0, string.Format(msg, entity.GetStatusString()));
                           _ControlPanel.HideMessages = true;
                           _Manager.EntityOwner.RefreshViews(false);
                           _ControlPanel.HideMessages = false;
                        }

                        NotificationMgr.PostNotification(new NotificationSelectionChanged());
                     }
                  }
                  else
                  {
                     // An idle click on nothing pickable clears the blast selection.
                     blast.SelectNone();
                  }                  
               }

               // reset the tool no matter what
               ResetTool();
               return;
            }

            // mouse down over a node
            if (hole != null)
            {
               if (!_Started)
               {
                  // Status of the encoder named by the current filter; it is null when that
                  // encoder has no entry.
                  EncoderInfo gidStatus = blast.GetEncoderInfo().FirstOrDefault(x => x.EncoderId == blast.EncoderFilter);
                  // If the encoder already has locations, a new path cannot start on a hole
                  // outside it; the user must extend the existing path.
                  if (!(node as SPHole).IsLinked(blast.HorizonFilter, blast.ChargeFilter, blast.EncoderFilter) && gidStatus != null && (gidStatus.Locations.Count > 0))
                  {
                     XtraMessageBox.Show(string.Format(StrResources.stMustExtendGID, BlastContext.Context.GIDName), StrResources.stEncoderPathTool, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                     return;
                  }

                  // A hole that is linked but is not at an end of the path cannot start a new
                  // segment.
                  if ((node as SPHole).IsNotEndPath(blast.HorizonFilter, blast.ChargeFilter, blast.EncoderFilter))
                  {
                     XtraMessageBox.Show(string.Format(StrResources.stMustExtendGID, BlastContext.Context.GIDName), StrResources.stEncoderPathTool, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                     return;
                  }

                  if (gidStatus != null && gidStatus.Locations.Count > 0)
                  {
                     // An encoder already placed in another horizon or charge is rejected.
                     // HorizonNames is indexed by Horizon-1, so horizons are counted from 1.
                     if (gidStatus.Locations[0].Horizon != blast.HorizonFilter || gidStatus.Locations[0].ChargeNum != blast.ChargeFilter)
                     {
                        XtraMessageBox.Show(string.Format(StrResources.stGIDInUse, BlastContext.Context.SPDefaultValues.HorizonNames[gidStatus.Locations[0].Horizon-1] , BlastContext.Context.GIDName), string.Format(StrResources.stDuplicateGIDs, BlastContext.Context.GIDName));
                        ResetTool();
                        return;
                     }
                  }

                  // At least one charge is checked even when the horizon reports none.
                  int maxCh = Math.Max(1, BlastContext.Context.MaxChargesInHorizon(blast.HorizonFilter));
                  int links = 0;

                  // Sums link counts for every individual charge in the current horizon, passing
                  // -1 as the encoder argument; e.g. with maxCh 3, one link in charge 2 makes
                  // links 1.
                  for (int charge = 1; charge <= maxCh; charge++)
                  {
                     links += blast.CountEncoderLinks(-1, blast.HorizonFilter, charge);
                  }

                  // Drawing for all charges (filter 0) conflicts with existing per-charge links.
                  // OK clears those links in one undo step and Cancel just resets; either way no
                  // path starts.
                  if ((blast.ChargeFilter == 0) && (links > 0))
                  {
                     if (XtraMessageBox.Show(StrResources.stInvidChargeLayer, StrResources.stFilterConflict, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                     {
                        _Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stUndoEncoderpLink);
                        for (int charge = 1; charge <= maxCh; charge++)
                        {
                           blast.ClearEncoderLinks(-1, blast.HorizonFilter, charge);
                        }
                        _Manager.EntityOwner.UndoManager.CommitTransaction();
                        _ControlPanel.HideMessages = true;
                        _Manager.EntityOwner.RefreshViews(false);
                        _ControlPanel.HideMessages = false;
                        ResetTool();
                        return;
                     }
                     else
                     {
                        ResetTool();
                        return;
                     }
                  }

                  // The reverse conflict: a per-charge filter while the horizon has all-charge
                  // links (charge 0). It is handled the same way by clearing the charge-0 links.
                  if ((blast.ChargeFilter > 0) && (blast.CountEncoderLinks(-1, blast.HorizonFilter, 0) > 0))
                  {
                     if (XtraMessageBox.Show(StrResources.stLayerForAllCharges, StrResources.stFilterConflict, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                     {
                        _Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stUndoEncoderpLink);
                        blast.ClearEncoderLinks(-1, blast.HorizonFilter, 0);
                        _Manager.EntityOwner.UndoManager.CommitTransaction();
                        _ControlPanel.HideMessages = true;
                        _Manager.EntityOwner.RefreshViews(false);
                        _ControlPanel.HideMessages = false;
                        ResetTool();
                        return;
                     }
                     else
                     {
                        ResetTool();
                        return;
                     }
                  }

                  if ((node as SPHole).HasOtherEncoderLinks(blast.HorizonFilter, blast.ChargeFilter, blast.EncoderFilter))
                  {
                     XtraMessageBox.Show(string.Format(StrResources.stHoleAlreadyGID, BlastContext.Context.GIDName), string.Format(StrResources.stConfilictingGID, BlastContext.Context.GIDName), MessageBoxButtons.OK, MessageBoxIcon.Error);
                     ResetTool();                     
                     return;
                  }

                  // start a new tie path
                  _Started = true;
                  // Set after _Started is true so the getter returns the pending-path cursor.
                  _Manager.EditView.ViewCursor = Cursor;
                  SetProgressStatus(0, StrResources.stEndTie);

                  // The D copies keep the raw click point for drag detection, while WorldToScreen
                  // below replaces _XStart and _YStart with the node's projected position.
                  _XStart = e.Location.X;
                  _YStart = e.Location.Y;
                  _XStartD = e.Location.X;
                  _YStartD = e.Location.Y;
                  _Node1 = node;
                                    
                  // The anchor uses the grade point when reference holes are shown, matching what
                  // the user picked.
                  T3DVector c = node.Coords;
                  BaseHole h = node as BaseHole;
                  if (showReferenceHoles && h != null)
                  {
                     c = h.GradePt;
                  }
                  WorldToScreen(c, ref _XStart, ref _YStart);
                  _Coords.AssignData(c);
                  
                  // The sound listener is placed at the current view before playing the positional
                  // start sound at the node.
                  QuateLio.SoundManager.SetListener(_Manager.EditView.WorldViewer.ToSoundLocation(), _Manager.EditView.CentreView.ToSoundLocation(), _Manager.EditView.UpVector.ToSoundLocation());
                  QuateLio.SoundManager.PlaySound("StartTie.WAV", node.Coords.ToSoundLocation());

                  blast.SelectNone();
               }
               else // finish the current tie path
               {
                  // Clicking a linked hole that is not the head of its path does nothing, and the
                  // path stays open.
                  if (((hole.IsLinked(blast.HorizonFilter, blast.ChargeFilter, blast.EncoderFilter)) && ((hole.IsHeadOfPath(blast.HorizonFilter, blast.ChargeFilter, blast.EncoderFilter) == false))))
                  {
                     return;
                  }
                  // No second link is made between two holes that are already joined.
                  if (hole.IsConnected(_Node1 as SPHole, blast.HorizonFilter, blast.ChargeFilter, blast.EncoderFilter))
                  {
                     return; // exclude double connections to the hole
                  }
                  // A connection is done when the click ends a drag, is a double click, or multi
                  // mode is on; the same flag makes Connect link the holes in between.
                  done = _Dragging;
                  if (doubleClick || _MultiTie)
                  {
                     done = true;
                  }
                  _Dragging = false;
                  _XStart = -1;
                  // Returns true when intermediate holes were linked, which selects the multi-tie
                  // sound below.
                  Boolean showTieMessage = Connect(_Node1, node, done, (SPTie.BendType)_ControlPanel.BendIndex);
                  _Manager.EditView.RefreshViewImmediate();

                  // The clicked hole becomes the new start, so clicking with Control held chains
                  // further links from it.
                  _Node1 = node;
                  _XStart = e.Location.X;
                  _YStart = e.Location.Y;
                  _XStartD = e.Location.X;
                  _YStartD = e.Location.Y;
                  
                  T3DVector c = node.Coords;
                  BaseHole h = node as BaseHole;
                  if (showReferenceHoles && h != null)
                  {
                     c = h.GradePt;
                  }
                  WorldToScreen(c, ref _XStart, ref _YStart);
                  _Coords.AssignData(c);

                  // Swipe mode always resets here, and a done connection resets unless Control is
                  // held.
                  if ((done && !IsControlDown()) || _SwipeMode)
                  {
                     ResetTool();
                  }

                  if (showTieMessage)
                     QuateLio.SoundManager.PlaySound("MultiTie.WAV", node.Coords.ToSoundLocation());
                  else
                     QuateLio.SoundManager.PlaySound("EndTie.WAV", node.Coords.ToSoundLocation());

                  _ControlPanel.HideMessages = true;
                  _Manager.EntityOwner.RefreshViews(false);
                  _ControlPanel.HideMessages = false;
                  // If the target hole now sits inside a path rather than at an end, chaining from
                  // it stops.
                  if (hole.IsNotEndPath(blast.HorizonFilter, blast.ChargeFilter, blast.EncoderFilter))
                  {
                     _Node1 = null;
                     _Started = false;
                  }
               }
            }
         }
      }

      /// <summary>
      /// After rendering is complete, we have the opportunity to do some post rendering steps.
      /// </summary>
      public override void AfterRender(EVOpenGLControl glcontrol)
      {
         // The rubber band is drawn only for a pending path outside swipe mode.
         if (!_Started || _SwipeMode)
         {
            return;
         }

         List<Point> path = new List<Point>();
         Point p1;

         // Projected every frame, so the start point follows view changes.
         p1 = _Manager.EditView.WorldToScreen(_Coords);
         path.Add(p1);
         path.Add(new Point(_X, _Y));

         if (_Dragging)
         {
            _Manager.EditView.DrawPolyline(path, 1, Color.Red, (BaseLayer.LayerLineStyle)1);
         }
         else
         {
            _Manager.EditView.DrawPolyline(path, 1, Color.Navy, (BaseLayer.LayerLineStyle)1);
         }
      }

      /// <summary>
      /// Mouse move event.  
      /// </summary>
      /// <param name="e">MouseEventArgs</param>
      public override void MouseMove(MouseEventArgs e)
      {
         SPBlast blast = _Manager.EntityOwner as SPBlast;
         BaseNode node;
         SPHole hole;

         // Restores the swipe radius if something cleared it while swipe mode is on.
         if (_SwipeMode && BlastContext.Context.HoleTargetRadius == 0.0)
         {
            BlastContext.Context.HoleTargetRadius = BlastContext.Context.SPDefaultValues.AutoConnectDist;
         }

         if (_Started)
         {
            // In swipe mode, reaching a visible hole that is not the current node, is unlinked and
            // has no link under the filters joins it directly, with no intermediate holes, and it
            // becomes the new start.
            if (_SwipeMode)
            {
               // attempt to make a connection
               node = SPLeadinTool.FindNearestNode(_Manager, e.Location.X, e.Location.Y, false, false);
               hole = node as SPHole;
               if (hole != null && blast != null && hole.IsVisibleForEncoding(blast.HorizonFilter, blast.ChargeFilter))
               {
                  if ((node != null) && ((node != _Node1) && (!(node as SPHole).IsLinked(blast.HorizonFilter, blast.ChargeFilter, blast.EncoderFilter)) && !IsConnected(node)))
                  {
                     Connect(_Node1, node, false, (SPTie.BendType)_ControlPanel.BendIndex);
                     _Node1 = node;
                     _Manager.EditView.RefreshViewImmediate();
                     _XStart = e.Location.X;
                     _YStart = e.Location.Y;
                     _XStartD = e.Location.X;
                     _YStartD = e.Location.Y;

                     _X = e.Location.X;
                     _Y = e.Location.Y;

                     // Swipe mode always anchors at the hole coordinates, since FindNearestNode
                     // was called without reference holes.
                     T3DVector c = node.Coords;
                     BaseHole h = node as BaseHole;
                     WorldToScreen(c, ref _XStart, ref _YStart);
                     _Coords.AssignData(c);
                     QuateLio.SoundManager.PlaySound("EndTie.WAV", node.Coords.ToSoundLocation());

                     _ControlPanel.HideMessages = true;
                     _Manager.EntityOwner.RefreshViews(false);
                     _ControlPanel.HideMessages = false;
                  }
               }
            }
            else
            {
               // Drag detection needs the left button held and is measured from the raw click
               // point, not from the projected node.
               if (!_Dragging)
               {
                  if (e.Button == MouseButtons.Left)
                  {
                     if (_XStart > -1)
                     {
                        if ((Math.Abs(e.Location.X - _XStartD) > DRAG_TOLERANCE) ||
                            (Math.Abs(e.Location.Y - _YStartD) > DRAG_TOLERANCE))
                        {
                           _Dragging = true;
                           _Manager.EditView.ViewCursor = Cursor;
                        }
                     }
                  }
               }

               // Always tracks the cursor and redraws so the rubber band follows it.
               _X = e.Location.X;
               _Y = e.Location.Y;
                            
               _Manager.EditView.RefreshViewImmediate();
            }
         }
      }

      /// <summary>
      /// Mouse stopped moving event.  We can handle things like tips here
      /// </summary>
      /// <param name="e">MouseEventArgs</param>
      public override void MouseStill(MouseEventArgs e)
      {
         if ((_Manager == null) || (_Manager.EditView == null) || (_Manager.EntityOwner == null))
         {
            return;
         }

         base.MouseStill(e);

         // After the base handling, the still position is passed to SnapToTarget.
         SnapToTarget(e.Location);
      }

      /// <summary>
      /// Mouse button up event.  Called when user releases the left mouse button
      /// </summary>
      /// <param name="e">MouseEventArgs</param>
      public override void MouseUp(MouseEventArgs e)
      {
         /* MouseDown event handles point selecting */
      }

      /// <summary>
      /// Mouse button clicked event.  
      /// </summary>
      /// <param name="e">MouseEventArgs</param>
      public override void MouseClick(MouseEventArgs e)
      {
         /* MouseDown event handles point selecting */
      }

      private Boolean IsConnected(BaseNode node)
      {
         SPBlast blast = (_Manager.EntityOwner as SPBlast);
         SPHole hole = node as SPHole;
         // True when the hole has any previous or next link matching the current encoder, horizon
         // and charge filters.
         return blast != null && hole != null &&
            (hole.PrevEncoderLinks.Exists(l => l.Encoder == blast.EncoderFilter && l.Horizon == blast.HorizonFilter && l.ChargeNum == blast.ChargeFilter) ||
             hole.NextEncoderLinks.Exists(l => l.Encoder == blast.EncoderFilter && l.Horizon == blast.HorizonFilter && l.ChargeNum == blast.ChargeFilter));

      }

      private Boolean Connect(BaseNode node1, BaseNode node2, Boolean multi, SPTie.BendType bend)
      {
         // Linking a node to itself returns false before any undo transaction is opened.
         if (node1 == node2)
         {
            return false;
         }
         SPBlast blast = (_Manager.EntityOwner as SPBlast);

         // The transaction is aborted on an exception; on success it stays open until the finally
         // block commits it.
         _Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stUndoAddEncoderLink);

         try
         {
            // The distance array is sized to the node count, which fits node1, node2 and every
            // other node that could fall in between.
            Int32 count = blast.Nodes.Count;
            Double[] distances = new Double[count];
            List<BaseNode> nodes = new List<BaseNode>();

            Int32 crdCount = 1;

            // The direction lies in the XY plane only, with dz fixed at 0 so elevation is ignored.
            // E.g. node1 at (0,0) and node2 at (30,40) give len 50 and a unit direction of
            // (0.6,0.8).
            double dx = node2.Coords.X - node1.Coords.X;
            double dy = node2.Coords.Y - node1.Coords.Y;
            double dz = 0;

            double len = Math.Sqrt(dx * dx + dy * dy + dz * dz);

            // Coincident nodes give a zero direction instead of a division by zero.
            if (len != 0)
            {
               dx /= len;
               dy /= len;
               dz /= len;
            }
            else
            {
               dx = 0;
               dy = 0;
               dz = 0;
            }

            nodes.Add(node1);
            // Slot 0 holds node1 at distance 0; crdCount counts the filled slots.
            distances[crdCount - 1] = 0;

            if (multi)
            {
               // find nodes in between node1 and node2
               Double val, sqrDelta = BlastContext.Context.SPDefaultValues.AutoConnectDist * BlastContext.Context.SPDefaultValues.AutoConnectDist;
               for (int i = 0; i < count; i++)
               {
                  BaseNode node = blast.Nodes[i];
                  if (node != node1 && node != node2)
                  {
                     if (node.IsVisible() && node as SPHole != null)
                     {
                        double sx = node.Coords.X - node1.Coords.X;
                        double sy = node.Coords.Y - node1.Coords.Y;
                        double sz = 0;

                        // Squared length of the cross product with the unit direction, which
                        // equals the squared perpendicular distance from the line; the z terms are
                        // all zero. E.g. a hole at (15,22) gives 15*0.8 - 22*0.6 = -1.2, so 1.44,
                        // which is within an AutoConnectDist of 2 (4 squared).
                        val = Math.Pow(sx * dy - sy * dx, 2) + Math.Pow(sz * dx - sx * dz, 2) + Math.Pow(sy * dz - sz * dy, 2);
                        if (val <= sqrDelta)
                        {
                           // Projection along the line. For the hole above, 15*0.6 + 22*0.8 =
                           // 26.6, which lies strictly between 0 and 50, so it is kept at distance
                           // 26.6. With a zero direction every projection is 0 and no hole is
                           // added.
                           val = sx * dx + sy * dy + sz * dz;
                           if (val > 0 && val < len)
                           {
                              crdCount++;
                              nodes.Add(node);
                              distances[crdCount - 1] = val;
                           }
                        }
                     }
                  }
               }
            }
            // node2 closes the list at distance len.
            crdCount++;
            nodes.Add(node2);
            distances[crdCount - 1] = len;

            // sort tmp array by distance
            if (crdCount > 2)
            {
               // Selection sort that swaps distances and nodes together so the path runs from
               // node1 outward. len is reused as the swap temporary because its value is no longer
               // needed.
               for (int i = 0; i < crdCount - 1; i++)
               {
                  int j = i;
                  for (int k = i + 1; k < crdCount; k++)
                  {
                     if (distances[j] > distances[k])
                     {
                        j = k;
                     }
                  }
                  len = distances[i];
                  distances[i] = distances[j];
                  distances[j] = len;

                  BaseNode n = nodes[i];
                  nodes[i] = nodes[j];
                  nodes[j] = n;
               }
            }

            // Consecutive pairs are linked in sorted order. The first pair whose coordinates are
            // equal within 1E-2 shows a warning and stops linking, and links already added stay.
            for (int i = 0; i < crdCount - 1; i++)
            {
               if (nodes[i].Coords.Equals(nodes[i + 1].Coords, 1E-2))
               {
                  XtraMessageBox.Show(StrResources.stPathDuplHoles, StrResources.stWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  break;
               }               
               SPEncoderLink.AddLink(nodes[i] as SPHole, nodes[i + 1] as SPHole, blast.EncoderFilter, blast.HorizonFilter, blast.ChargeFilter, bend);
            }

            // Link data is traversed again once the new links exist.
            blast.TraverseEncoderLinks();

            // True only when at least one intermediate hole was found.
            return crdCount > 2;

         }
         catch
         {
            _Manager.EntityOwner.UndoManager.AbortTransaction();
            throw;
         }
         finally
         {
            // On the success path this is the commit of the transaction opened above.
            if (_Manager.EntityOwner.UndoManager.InTransaction())
            {  // make sure transaction is complete, in case it was started but never completed
               _Manager.EntityOwner.UndoManager.CommitTransaction();
            }
            // Timing is invalidated whether or not linking succeeded.
            _Manager.EntityOwner.Invalidate(SPInvalidationSet.INVLD_TIMING);
         }
      }

   }
}
