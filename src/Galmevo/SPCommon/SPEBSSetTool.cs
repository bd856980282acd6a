/*
 * Sets the EBS time of one hole per click, taking each time from the shared EBS toolbar. It works
 * with any entity owner that exposes hole visibility, but strata horizon timing is considered only
 * when the owner is an SPBlast. A Ctrl+click copies a hole's existing time into the toolbar
 * instead of changing the hole. A plain click gives the hole the next toolbar time in its own undo
 * transaction. Activation shows the toolbar's dock panel, and closing saves the toolbar defaults
 * and hides the panel.
 */
using System;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using System.IO;

using Galmevo.SPCommon.Forms;

using Galmevo.CommonDesign;
using Calnoza.WinForms;

using Galmevo.RMLibrary;
using Calnoza.Utils;
using Galmevo.SPCommon.Properties;
using QuateLio;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;

namespace Galmevo.SPCommon
{
    public class SPEBSSetTool : BaseTool
    {        
        /// <summary>
        /// Source of the times; only the two-argument constructor sets it.
        /// </summary>
        private ucEBSToolBar _ToolBar;

        public SPEBSSetTool() : base()
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stEBSSetTool;
            _ToolHint = StrResources.stEBSSetToolHint;
        }

        public SPEBSSetTool(BarButtonItem button, ucEBSToolBar toolbar) : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stEBSSetTool;
            _ToolHint = StrResources.stEBSSetToolHint;
            _ToolBar = toolbar;
        }    

        public override Cursor Cursor
        {
            get
            {
                MemoryStream ms = new MemoryStream(Resources.SPEBSSetTool);
                return new Cursor(ms);
            }
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();

            BarItem item;

            item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseTool);
            item.ItemClick += mnuClose_Click;
            popup.AddItem(item);

            item = new BarButtonItem(_Manager._BarManager, StrResources.stEBSOptionsMnu);
            item.ItemClick += new ItemClickEventHandler(mnuEBSOptions_Click);
            popup.AddItem(item);

            SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
            SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");

            item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseMenu);
            popup.AddItem(item);
        }

        private void mnuEBSOptions_Click(object sender, EventArgs e)
        {
            // Opens the EBS group of the application settings for editing.
            Calnoza.WinForms.AppSettingsMgr.EditData("EBS");
        }

        public override void OnClick()
        {
            base.OnClick();

            _ToolBar.Sync();

            (_ToolBar.Parent.Parent as DockPanel).Visibility = DockVisibility.Visible;
            (_Manager.EntityOwner as IHoleVisibilityOwner).HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.InholeNominal, true);
            (_ToolBar.Parent.Parent as DockPanel).Visibility = DockVisibility.Visible;
            EnsureLayerVisible((int)SPLayerType.Holes, true);
         
            // Tells listeners whether the toolbar is in hole view, so they can update to match.
            NotificationMgr.PostNotification(new NotifyEBSToolState(_ToolBar.DisplayHoleView));
        }

        public override void MouseDown(MouseEventArgs e)
        {
            IHoleVisibilityOwner ho = _Manager.EntityOwner as IHoleVisibilityOwner;
            if (ho == null)
            {
                return;
            }

            bool linChartvisble = ho.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint) && !ho.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar);
            BaseNode node = SPLeadinTool.FindNearestNode(_Manager, e.Location.X, e.Location.Y, true, linChartvisble);
            if (node == null)
            {
                return;
            }

            BaseHole hole = node as BaseHole;

            // strata stays false for owners that are not an SPBlast. For a blast it also needs a
            // non-zero active horizon.
            bool strata = false;
            if (_Manager.EntityOwner is SPBlast)
            {
                SPBlast blast = _Manager.EntityOwner as SPBlast;

                strata = SPFeatures.StrataBlasting && blast.SPDesignData.EBSStrataTiming && blast.ActiveHorizon != 0;
            }
            if (e.Button == MouseButtons.Left && node != null && node is BaseHole)
            {
                // Ctrl+click only reads: a defined, non-negative time goes into the toolbar. Any
                // other time does nothing, because the else branch is skipped.
                if (IsControlDown())
                {                    
                    double time = node.ProgramTime;

                    if (strata)
                    {
                        time = hole.GetHorizonEBSFirstTime(((node.Owner) as SPBlast).ActiveHorizon);
                    }

                    if (time != ISResource.EBS_UNDEF_TIME && time >= 0)
                    {
                        _ToolBar.SetTime(time);
                        return;
                    }
                }         
                else if (hole != null)
                {
                    // Each click is one undo step that covers the edit to this hole.
                    _Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stUndoEBSSet);
                    _Manager.EntityOwner.UndoManager.MarkForEditUndo(hole);

                    // A non-strata click on a blast resets the shared active horizon to 0 before
                    // the hole's horizon is set to manual.
                    if (!strata && BlastContext.Context is SPBlast)
                    {
                        BlastContext.Context.ActiveHorizon = 0;	// For none strata always set hm
                    }
                    hole.SetHorizonToManual(BlastContext.Context.ActiveHorizon);

                    bool last = false;

                    // Only one hole is set, so the last flag filled in by GetNextTime is not
                    // checked.
                    hole.ProgramTime = _ToolBar.GetNextTime(ref last, hole.Loading.MaxOffset);
                    _Manager.EntityOwner.UndoManager.CommitTransaction();
                    // After the commit, the hole and its owner are invalidated for timing and the
                    // views refreshed. A hover notice is then posted so the hover display shows
                    // the new time.
                    hole.Invalidate(SPInvalidationSet.INVLD_TIMING);
                    hole.InvalidateDisplay();
                    _Manager.EntityOwner.Invalidate(SPInvalidationSet.INVLD_TIMING);
                    hole.Owner.RefreshViews(false);
                    NotificationMgr.PostNotification(new NotifyMouseOverHole(hole));
                }
            }
        }


        public override void MouseMove(MouseEventArgs e)
        {
            base.MouseMove(e);
            IHoleVisibilityOwner ho = _Manager.EntityOwner as IHoleVisibilityOwner;
            if (ho == null)
            {
                return;
            }
            bool linChartvisble = ho.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint) && !ho.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar);
            BaseNode node = SPLeadinTool.FindNearestNode(_Manager, e.Location.X, e.Location.Y, true, linChartvisble);

            // Hover notices work as in the row tool but accept any BaseHole; a node that is not a
            // hole posts nothing.
            if (node != null && node is BaseHole)
            {
                NotificationMgr.PostNotification(new NotifyMouseOverHole(node as BaseHole));
            }

            if (node == null)
            {
                NotificationMgr.PostNotification(new NotifyMouseOverHole(null));
            }
        }

        public override void Closing()
        {
            base.Closing();
            // Saves the toolbar defaults before hiding its panel and reporting the tool as off.
            _ToolBar.SaveDefaults();
            (_ToolBar.Parent.Parent as DockPanel).Visibility = DockVisibility.Hidden;
            NotificationMgr.PostNotification(new NotifyEBSToolState(false));
        }
    }
}
