/*
 * Handles the cut editor's menu commands for the OpenGL view (grid display, snapping, grid
 * spacing), cut metrics, autoloading rules, help, the recent-files list, print hooks and country
 * product import. Most handlers change glControl1 or _CutDesign and then redraw, refresh enable
 * state or record undo state. The recent-files list is kept most-recent-first by
 * AddToMostRecentFiles, and each time the File menu asks for item data it is pruned of missing
 * files and rebuilt. When printing, BeforePrintRenderBeta draws the grid, PrintRenderBeta hands
 * drawing to _CutDesign, and AfterPrintRenderBeta adds the tie legend.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;

using OpenTK;
using OpenTK.Graphics.OpenGL;

using Cosmos.Products.Contracts.Get;


using evl = Galmevo.EVLibrary;
using acw = Calnoza.WinForms;
using rmlib = Galmevo.RMLibrary;
using smp = Galmevo.SPCommon.Properties;
using spc = Galmevo.SPCommon;
using spr = Galmevo.SPReporting;
using spt = Galmevo.SPTunnels;
using tsp = Galmevo.SPTunnels.Properties;
using ut = QuateLio;
using cp = Galmevo.SPTunnels.Properties.strResources;
using CalnozaUtils = Calnoza.Utils.CalnozaUtils;
using Galmevo.SPTunnels.Tools;

using Calnoza.WinForms;
using Galmevo.SPCommon.CountryResources;

namespace Galmevo.SPTunnels.Forms
{
    public partial class frmCutEditor : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck, INotifyObserver
    {
        private void mnuEditGradeLineObject_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The dialog edits the grade line shown in glControl1, so the view is redrawn straight
            // away to show the result.
            evl.frmEditGradeLine.Execute(this, glControl1);
            glControl1.RefreshViewImmediate(null);
        }

        private void mnuViewGridButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The menu check mark is read back from the control rather than toggled on its own, so
            // the two cannot get out of step.
            glControl1.ShowGrid = !glControl1.ShowGrid;
            glControl1.RefreshViewImmediate(null);
            mnuViewGrid.Checked = glControl1.ShowGrid;
            UpdateEnableState();

            // Observers are told that visibility changed, so other views can react to the grid
            // being shown or hidden.
            NotificationMgr.PostNotification(new spc.NotifyHoleVisibilityChanged());
        }

        private void mnuViewSnapToGrid_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Only the flag changes and there is no redraw, because snapping affects how input is
            // placed, not what is drawn.
            glControl1.SnapToGrid = !glControl1.SnapToGrid;
            UpdateEnableState();
        }

        private void repositoryItemSpinEdit4_EditValueChanged(object sender, EventArgs e)
        {
            // The spin value is in the user's display unit and is converted to the internal depth
            // unit before it is stored. That converted value is what gets saved under
            // "General/GridSpacing".
            glControl1.SimpleGridSpacing = ut.UnitsMgr.ConvertExternal(Convert.ToDouble((sender as SpinEdit).Value), ut.UnitType.Depth);
            AppUtils.UserData.SetDouble("General/GridSpacing", glControl1.SimpleGridSpacing);
            glControl1.RefreshViewImmediate(null);
        }

        private void mnuCalculationsCutMetrics_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // A MaxTunnelAdvance of zero yields -1 instead of dividing by zero. Otherwise the
            // value is the minimum inter-hole delay per unit of advance: a delay of 50 and an
            // advance of 2 give 25.
            double minDelay = _CutDesign.MaxTunnelAdvance == 0 ? -1 : _CutDesign.MinimumInterHoleDelay() / _CutDesign.MaxTunnelAdvance;

            XtraMessageBox.Show(
                string.Format(cp.stCutMetricMinimumDelay, ut.UnitsMgr.UnitStr(ut.UnitType.Depth), minDelay) +
                Environment.NewLine +
                string.Format(cp.stCutMetricCutArea, _CutDesign.CutArea(),
                ut.UnitsMgr.UnitStr(ut.UnitType.Area)));
        }

        private void mnuToolsHolesDrillAlignedWithLine_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _CutDesign.DrillHolesAlignedWithLines();
        }

        public int GetNumTranslationViews()
        {
            // The form offers a single translation view, so ShowTranslationView ignores its view
            // argument.
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            // The translation-check flag is set before the form is shown.
            _TransCheck = true;
            Show();
        }

        private void mnuToolsAutoloadingEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Both autoloading commands do nothing when no design is loaded. After a change they
            // call UndoStateChanged, so undo state reflects the edited rules.
            if (_CutDesign != null)
            {
                _CutDesign.EditRules();
                UndoStateChanged();
            }
        }

        private void mnuToolsAutoloadingClear_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_CutDesign != null)
            {
                _CutDesign.ClearRules();
                UndoStateChanged();
            }
        }

        #region frmCutEditor_HelpRequested

        private void AfterRender_VoidCalc(evl.EVOpenGLControl glControl)
        {
            // The pattern match binds the tool only when the active tool is the void calculator,
            // so any other tool skips this post-render step.
            if (_CutDesign != null && _ToolManager.CurrentTool is SPTVoidCalculatorTool tool)
            {
                tool.AfterRender(glControl);
            }
        }

        private void frmCutEditor_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // All three help entry points open the same fixed topic id, and only when a help
            // provider is set.
            if (AppUtils.Help_Provider != null)
                Help.ShowHelp(AppUtils.MainForm, AppUtils.Help_Provider.HelpNamespace, HelpNavigator.TopicId, 1092.ToString());
            // Marking the event handled stops the help request from passing on to parent controls,
            // even when no provider exists.
            hlpevent.Handled = true;
        }

        private void frmCutEditor_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            if (AppUtils.Help_Provider != null)
                Help.ShowHelp(AppUtils.MainForm, AppUtils.Help_Provider.HelpNamespace, HelpNavigator.TopicId, 1092.ToString());
            // Cancelling suppresses the default WinForms help-button handling, because help has
            // already been shown here.
            e.Cancel = true;
        }

        private void mnuHelpHelp_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (AppUtils.Help_Provider != null)
                Help.ShowHelp(AppUtils.MainForm, AppUtils.Help_Provider.HelpNamespace, HelpNavigator.TopicId, 1092.ToString());
        }
        #endregion

        #region Methods-Private MRU

        private void AddToMostRecentFiles(string name)
        {
            // GetDirectoryName strips the trailing separator from the temp path, so "C:\Temp\"
            // becomes "C:\Temp". A file such as "C:\Temp\a.cut" then matches and is not recorded,
            // while files in subfolders of the temp folder are still added.
            string drive = Path.GetDirectoryName(Path.GetTempPath());
            if (string.Equals(Path.GetDirectoryName(name), drive, StringComparison.OrdinalIgnoreCase))
                return;
            // An existing entry for the same path is removed so the file moves to the front
            // instead of appearing twice. The comparison is case-sensitive.
            for (int i = 0; i < _MRUFiles.Count; i++)
                if (_MRUFiles[i] == name)
                    _MRUFiles.RemoveAt(i);
            // The oldest entry, at the end, is dropped before inserting. For example, with a limit
            // of 4 and a full list, index 3 is removed and the new name goes in at index 0.
            if (_MRUFiles.Count >= MAX_RECENT_FILES)
                _MRUFiles.RemoveAt(_MRUFiles.Count - 1);
            _MRUFiles.Insert(0, name);
        }

        private void CheckMostRecentFiles()
        {
            if (_MRUFiles.Count == 0)
                return;
            // The loop runs backwards so that RemoveAt does not shift entries that have not been
            // checked yet.
            for (int i = _MRUFiles.Count - 1; i >= 0; i--)
                if (!File.Exists(_MRUFiles[i]))
                    _MRUFiles.RemoveAt(i);
        }

        private void PopulateMRUList(BarListItem list)
        {
            list.Strings.Clear();
            foreach (string s in _MRUFiles)
                list.Strings.Add(CalnozaUtils.LimitFilePathToNChars(s, 50));
        }


        private void mnuFile_GetItemData(object sender, EventArgs e)
        {
            // Runs every time the File menu requests its items, so deleted or moved files
            // disappear before the list is shown.
            CheckMostRecentFiles();
            PopulateMRUList(mnuFileRecentFiles);
        }
        #endregion

        #region IEditorHost implementation

        /// <summary>
        /// Called by the Print code to get this form to render to the printer or print preview.
        /// </summary>
        public void PrintRenderBeta(System.Drawing.Graphics gr, System.Drawing.Rectangle marginBounds,
            evl.IScalePrintViewport viewport, evl.IEntityOwner entityOwner, float pixelPerM)
        {
            // By not using a renderer we get full flexibility to render whatever we need to.
            // The downside is that we have to do things like handle the various clipping regions ourselves.
            _CutDesign.PrintRender(gr, marginBounds, viewport, pixelPerM);
        }

        public void BeforePrintRenderBeta(Graphics gr, RectangleF rect, evl.IScalePrintViewport viewport,
            float textSize, int logoHeight, bool screenPrint, int startY)
        {
            // The grid is printed only when it is visible on screen, so printed output matches the
            // view.
            if (glControl1.ShowGrid)
            {
                glControl1.PrintGrid(gr, rect, glControl1);
            }
        }

        public void AfterPrintRenderBeta(Graphics gr, RectangleF rect, evl.IScalePrintViewport viewport,
            float textSize, int logoHeight, bool screenPrint, int startY)
        {
            // display the Tie legend for frosted holes.
            if (_CutDesign.HoleVisibilityMgr.IsVisible(spc.SPHoleVisibilityType.SPHTFrosted))
            {
                // The legend uses a weight of 1.0 unless the collar layer exists, in which case it
                // takes that layer's line weight.
                float legendLineWeight = 1.0f;
                if (_CutDesign != null && _CutDesign.LayerManager != null)
                {
                    evl.ILayer layer = _CutDesign.LayerManager.LayerByID(evl.SPLayerDefs.COLLAR_LAYER);
                    if (layer != null)
                    {
                        legendLineWeight = layer.LineWeight;
                    }
                }
                // The viewport's black-and-white setting is passed through so the legend follows
                // the print colour mode.
                spc.SPTieLegend.PrintTieLegend(_CutDesign, gr, rect, viewport.BlackAndWhite, legendLineWeight,
                    textSize, false);
            }
        }

        #endregion

        #region XtraUserControl1_Load

        private void dockEBSControls_Click(object sender, EventArgs e)
        {

        }
        #endregion

        private evl.ILayer GetDimensionLayer()
        {
            // Returns null when there is no project, no layer manager, or no dimension layer.
            return _Project?.LayerManager?.LayerByID(evl.SPLayerDefs.TUN_DIMENSION_LAYER);
        }


        /// <summary>
        /// Load the necessary country attributes.
        /// </summary>
        public void LoadCountryResources(bool showResults = false)
        {
            // The import is skipped when the project does not use country resources or no country
            // code is set.
            if (!_Project.UseCountryResources || string.IsNullOrEmpty(CountrySupport.CountryCode))
                return;

            var srcProduct = CountrySupport.GetCachedCountryProdcuts();
            if (srcProduct == null)
                return;

            ((rmlib.RMResourceMgr)_CutDesign.Resources).ClearSiteResources();
            // UpdateProduct appends validation messages to this list and advances cnt by
            // reference. Deleted products are skipped.
            var messages = new List<string>();
            var cnt = 0;
            foreach (var srcItem in srcProduct.Products.Products)
            {
                if (srcItem.IsDeleted)
                    continue;
                CosmosProductMgr.UpdateProduct(_CutDesign.Resources, srcItem, messages, ref cnt, CountrySupport.CountryCodeToName(CountrySupport.CountryCode), Guid.Empty);
            }

            if (showResults)
            {
                if (messages.Count > 0)
                {
                    var txt = new StringBuilder();
                    // At most the first 20 messages are shown, which keeps the error box bounded.
                    for (int i = 0; i < Math.Min(messages.Count, 20); i++)
                    {
                        txt.AppendLine(messages[i]);
                    }

                    XtraMessageBox.Show(this, txt.ToString(), cp.stCosmosProductValidation, MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }

                // The summary always follows, and its format string is chosen by whether any
                // validation messages were produced. Both formats receive the imported count, the
                // message count and the country name.
                if (messages.Count == 0)
                {
                    XtraMessageBox.Show(this, string.Format(cp.stCosmosProductImported4, cnt, messages.Count, CountrySupport.CountryName), cp.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    XtraMessageBox.Show(this, string.Format(cp.stCosmosProductImported3, cnt, messages.Count, CountrySupport.CountryName), cp.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, not during
            // finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
