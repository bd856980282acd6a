/*
 * Handles the main form's menu commands for firing calculations, ties, product data, EBS tools and
 * the report designer, and upgrades saved toolbar layouts. Most handlers return when no project is
 * open, pass the work to the project or its EBSUtils, then call RefreshViews so the views show the
 * change. The logger and field report handlers keep one floating window each in a form field: the
 * first click creates it, and later clicks show it again if it was hidden. The toolbar helpers
 * find a bar item's link by reference, which lets the layout upgrade add items without creating
 * duplicates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Calnoza.Utils;
using Calnoza.WinForms;
using Cosmos.Authentication;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraSplashScreen;
using Fis.Updater;
using Galmevo.CommonDesign;
using static Galmevo.CommonDesign.BlastContext;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCosmos;
using Galmevo.SPReporting;
using QuateLio;
using static Galmevo.CommonDesign.CDDefinitions;
using static Galmevo.ShotPlus.Properties.StrResources;
using static System.Windows.Forms.MessageBoxButtons;
using static System.Windows.Forms.MessageBoxIcon;
using static System.Windows.Forms.DialogResult;


using frmAllOrSelectedDlg = Galmevo.SPCommon.Forms.frmAllOrSelectedDlg;
namespace Galmevo.ShotPlus
{
    partial class SPMainForm
    {
		#region Menu item click handlers

		/// <summary>
		/// Runs a chain of checks before the firing summary opens: negative program times for
		/// ikon2Det or Agile blasters, invalid Dragon IDs, then duplicate IDs. Cancel on the first
		/// check or a bad Dragon ID ends the handler without opening the window.
		/// </summary>
		private void mnuCalculationsLoggers_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;

			// Validation runs before any check here and before the summary window can attach to
			// the project.
			_Project.ValidateEBS();

			// Loop through the encoders to see if any contain a negative delay, if so ask for confirmation
			if (_Project.SPDefaultValues.EBSBlasterModel == EBSBlasterType.ikon2Det || _Project.SPDefaultValues.EBSBlasterModel == EBSBlasterType.Agile)
			{
				var encoderInfos = _Project.GetEncoderInfo();
				// Each encoder is listed at most once, because the inner loop breaks at its first
				// init point with a negative program time. The IDs are shown one-based: EncoderId
				// 2 is listed as GIDName followed by 3.
				List<string> groupsWithNoDelay = new List<string>();
				foreach (var info in encoderInfos)
				{
					// Null entries from GetEncoderInfo are skipped rather than passed to
					// EncoderInitPoints.
					if (info == null)
						continue;

					var initPoints = _Project.EncoderInitPoints(info);
					foreach (var point in initPoints)
					{
						if (point.InitPt.ProgramTime < 0)
						{
							groupsWithNoDelay.Add($"{_Project.GIDName}{info.EncoderId + 1}");
							break;
						}
					}
				}
				// The warning appears only when at least one group was found. OK continues to the
				// next checks, and Cancel abandons the whole command.
				if (groupsWithNoDelay.Count > 0 && XtraMessageBox.Show(ParentForm,
					string.Format(stGIDsHasNoDelay, string.Join(",", groupsWithNoDelay), _Project.GIDName),
						string.Format(strGIDDelays, _Project.GIDName), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
					return;
			}
			// Because of the break below, only the first SPEBSLeadin is validated. Leadins of
			// other types are passed over until one is found.
			if (_Project.SPDefaultValues.IsDragonDet() && _Project.Leadins.Count() > 0)
			{
				foreach (var leadin in _Project.Leadins)
				{
					if (leadin is SPEBSLeadin)
					{
						string firstbadLeadinName;
						// ValidEBSIds returns the first bad leadin name through its out parameter,
						// and that name is put into the error message before the handler returns.
						if (!(leadin as SPEBSLeadin).ValidEBSIds(out firstbadLeadinName))
						{
							XtraMessageBox.Show(string.Format(Properties.StrResources.stBadDragonIds, firstbadLeadinName));
							return;
						}
						else
						{
							break;
						}
					}
				}
			}

			// The duplicate check is skipped for Unitronic and Dragon blasters. Relabelling is
			// offered only when ikon reload is supported or LoggerII is allowed. If the user
			// answers No, the summary window still opens.
			if (CheckForDuplicateIDs() && !_Project.SPDefaultValues.IsUnitronic() && !_Project.SPDefaultValues.IsDragonDet())
			{
				if (_Project.SPDesignData.SupportIkonReload || SPFeatures.AllowLoggerII)
				{
					if (MessageBox.Show(this, Properties.StrResources.stPlanHasDuplIds, Properties.StrResources.stDuplIds, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						// The form repaints and pending messages are processed before the relabel
						// dialog opens.
						Refresh();
						Application.DoEvents();
						frmRelabelDuplsDlg.Execute(this, _Project);
						if (_EBSFiringSummaryWindow != null)
							_EBSFiringSummaryWindow._ShownOnce = true;
					}
				}
			}
			Refresh();
			Application.DoEvents();
			// Application.DoEvents can process messages that close the form, so disposal is
			// checked before a window is created or shown on it.
			if (!IsDisposed)
			{
				// The window is owned by this form, attached to the project as a view before it is
				// shown, and registered with FloatingWindowManager. If it is already open but
				// hidden, it is shown again rather than created a second time.
				if (_EBSFiringSummaryWindow == null)
				{
					if (_Project != null)
					{
						_EBSFiringSummaryWindow = new frmEBSFiringSummary();
						_EBSFiringSummaryWindow.Owner = this;
						_Project.AttachView(_EBSFiringSummaryWindow.Viewer);
						_EBSFiringSummaryWindow.Show(this);
						FloatingWindowManager.AddWindow(_EBSFiringSummaryWindow);
						
					}
				}
				else if (!_EBSFiringSummaryWindow.Visible)
					_EBSFiringSummaryWindow.Show(this);
			}
		}

		/// <summary>
		/// Uses the same single-instance pattern as the firing summary, but runs no validation
		/// first.
		/// </summary>
		private void mnuCalculationsFieldReport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;
			if (_EBSFieldReportWindow == null)
			{
				if (_Project != null)
				{
					_EBSFieldReportWindow = new frmEBSFieldReport();
					_EBSFieldReportWindow.Owner = this;
					_Project.AttachView(_EBSFieldReportWindow.Viewer);
                    _EBSFieldReportWindow.Show(this);
					FloatingWindowManager.AddWindow(_EBSFieldReportWindow);

				}
			}
			else if (!_EBSFieldReportWindow.Visible)
				_EBSFieldReportWindow.Show(this);
		}


		private void mnuToolsTiesShowPalette_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// The palette is synced with the current resources before its dock becomes visible, so
			// it opens with current data.
			ucISPalette1.Sync(BlastContext.Context.Resources);
			dockISPalette.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
		}

		private void mnuToolsTiesFlipTies_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			_Project.FlipSelectedTies();
			_Project.RefreshViews();
		}

		private void mnuToolsTiesDeleteTieUp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			bool isSelection;
			// Execute returns true when the user confirms. isSelection then chooses between
			// deleting tie-ups in the selection only and deleting all of them.
			if (frmAllOrSelectedDlg.Execute(this, out isSelection, Properties.StrResources.stDeleteTieUpSelection, Properties.StrResources.stTies))
			{
				_Project.DeleteTieUp(isSelection);
				_Project.RefreshViews();
				SetStatus(Properties.StrResources.stAfterDeleteTieUp);
			}
		}
		
		/// <summary>
		/// Resources are reloaded first and the pick lists are invalidated afterwards, so the lists
		/// rebuild from the new data. The Refresh Product List command below only invalidates the
		/// lists.
		/// </summary>
		private void mnuToolsProductsReadFreshData_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			Context.Resources.UpdateResources();
			Context.PickLists.InvalidateLists();
		}

		private void mnuToolsProductsRefreshProductList_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			Context.PickLists.InvalidateLists();
		}

        private void mnuToolsProductsUpdateProducts_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CheckForBMSProductSubstitution(false);
        }

		/// <summary>
		/// As an async void event handler, this lets any exception from the awaited task surface on
		/// the UI synchronization context rather than being returned to a caller.
		/// </summary>
		private async void mnuToolsProductsRefreshProducts_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			await GetProductsAndRefreshDockPanel();
		}

		/// <summary>
		/// Builds a wireframe cube of side 200 centred on the origin on the default layer. It draws
		/// square polygons at z=-100 and z=100, three middle squares on the planes z=0, y=0 and
		/// x=0, and four two-point polylines for the vertical edges.
		/// </summary>
		private void GenerateTestCube()
		{
			PolylineClass line = new PolylineClass(PolylineClassType.Polygon);
			line.Layer = this._Project.LayerManager.DefaultLayer;
			line.CoordsList.Add(new T3DVector(-100.0, -100.0, -100.0));
			line.CoordsList.Add(new T3DVector(-100.0, 100.0, -100.0));
			line.CoordsList.Add(new T3DVector(100.0, 100.0, -100.0));
			line.CoordsList.Add(new T3DVector(100.0, -100.0, -100.0));
			this._Project.AddEntity(line, false);

			line = new PolylineClass(PolylineClassType.Polygon);
			line.Layer = this._Project.LayerManager.DefaultLayer;
			line.CoordsList.Add(new T3DVector(-100.0, -100.0, 100.0));
			line.CoordsList.Add(new T3DVector(-100.0, 100.0, 100.0));
			line.CoordsList.Add(new T3DVector(100.0, 100.0, 100.0));
			line.CoordsList.Add(new T3DVector(100.0, -100.0, 100.0));
			this._Project.AddEntity(line, false);

			line = new PolylineClass(PolylineClassType.Polygon);
			line.Layer = this._Project.LayerManager.DefaultLayer;
			line.CoordsList.Add(new T3DVector(-100.0, -100.0, 0.0));
			line.CoordsList.Add(new T3DVector(-100.0, 100.0, 0.0));
			line.CoordsList.Add(new T3DVector(100.0, 100.0, 0.0));
			line.CoordsList.Add(new T3DVector(100.0, -100.0, 0.0));
			this._Project.AddEntity(line, false);

			line = new PolylineClass(PolylineClassType.Polygon);
			line.Layer = this._Project.LayerManager.DefaultLayer;
			line.CoordsList.Add(new T3DVector(-100.0, 0.0, -100.0));
			line.CoordsList.Add(new T3DVector(-100.0, 0.0, 100.0));
			line.CoordsList.Add(new T3DVector(100.0, 0.0, 100.0));
			line.CoordsList.Add(new T3DVector(100.0, 0.0, -100.0));
			this._Project.AddEntity(line, false);

			line = new PolylineClass(PolylineClassType.Polygon);
			line.Layer = this._Project.LayerManager.DefaultLayer;
			line.CoordsList.Add(new T3DVector(0.0, -100.0, -100.0));
			line.CoordsList.Add(new T3DVector(0.0, -100.0, 100.0));
			line.CoordsList.Add(new T3DVector(0.0, 100.0, 100.0));
			line.CoordsList.Add(new T3DVector(0.0, 100.0, -100.0));
			this._Project.AddEntity(line, false);

			// Each of the four polylines joins a bottom corner to the matching top corner along z.
			line = new PolylineClass(PolylineClassType.Polyline);
			line.Layer = this._Project.LayerManager.DefaultLayer;
			line.CoordsList.Add(new T3DVector(-100.0, -100.0, 100.0));
			line.CoordsList.Add(new T3DVector(-100.0, -100.0, -100.0));
			this._Project.AddEntity(line, false);

			line = new PolylineClass(PolylineClassType.Polyline);
			line.Layer = this._Project.LayerManager.DefaultLayer;
			line.CoordsList.Add(new T3DVector(-100.0, 100.0, 100.0));
			line.CoordsList.Add(new T3DVector(-100.0, 100.0, -100.0));
			this._Project.AddEntity(line, false);

			line = new PolylineClass(PolylineClassType.Polyline);
			line.Layer = this._Project.LayerManager.DefaultLayer;
			line.CoordsList.Add(new T3DVector(100.0, 100.0, 100.0));
			line.CoordsList.Add(new T3DVector(100.0, 100.0, -100.0));
			this._Project.AddEntity(line, false);

			line = new PolylineClass(PolylineClassType.Polyline);
			line.Layer = this._Project.LayerManager.DefaultLayer;
			line.CoordsList.Add(new T3DVector(100.0, -100.0, 100.0));
			line.CoordsList.Add(new T3DVector(100.0, -100.0, -100.0));
			this._Project.AddEntity(line, false);
		}

		private void mnuTestEBSHoleView_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			dockEBSHoleView.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
		}

		/// <summary>
		/// Opens the surface product picker, limited to pyrotechnics when
		/// SPFeatures.PyrotechnicsOnly is set, and shows the chosen name in a message box.
		/// </summary>
		private void barButtonItem4_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			string productName;
			frmSelectSurfaceProduct.Execute(this, _Project.PickLists, false, SPFeatures.PyrotechnicsOnly, out productName);

			XtraMessageBox.Show(this, productName);
		}

		private void mnuTestReport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{

		}
		/// <summary>
		/// Fills the project with a dense test scene and zooms to all of it. It adds 100×100 =
		/// 10,000 points, 100 z levels × 20 nested squares = 2,000 polylines, and 100 × 10 = 1,000
		/// text entities, each group on a layer fetched by ID.
		/// </summary>
		private void TestScalePrinting()
		{
			T3DVector holedir;
			T3DVector dir2;

			for (double x = 0.0;x < 100.0;x++)
			{
				for (double y = 0.0;y < 100.0;y++)
				{
					PointClass point = new PointClass(new T3DVector(x, y, 0), this._Project.LayerManager.LayerByID(21));
					this._Project.AddEntity(point);
					point.InvalidateDisplay();
				}
			}
			for (double z = 0.0;z < 100.0;z++)
			{
				for (double x = 0.0;x < 20.0;x++)
				{
					PolylineClass line = new PolylineClass(PolylineClassType.Polyline);
					line.Layer = this._Project.LayerManager.LayerByID(20);
					// The square grows by x on every side. At x=5, its corners run from (-5,-5) to
					// (105,105) at the current z.
					line.CoordsList.Add(new T3DVector(-x, -x, z));
					line.CoordsList.Add(new T3DVector(100.0 + x, -x, z));
					line.CoordsList.Add(new T3DVector(100.0 + x, 100.0 + x, z));
					line.CoordsList.Add(new T3DVector(-x, 100.0 + x, z));
					this._Project.AddEntity(line);
					line.InvalidateDisplay();
				}
			}
			holedir = new T3DVector(0, 1, 0);
			dir2 = new T3DVector(0, 0, 1);
			for (int x = 0;x < 100;x++)
			{
				for (double y = 0.0;y < 10.0;y++)
				{
					// The inner loop variable y is used as the z coordinate, so each label "text
					// x" is stacked ten times at x=120.
					TextClass text = new TextClass(new T3DVector(120, x, y), dir2, holedir, this._Project.LayerManager.LayerByID(7));
					text.Text = "text " + x;
					this._Project.AddEntity(text);
					text.InvalidateDisplay();
				}
			}
			this._Project.RefreshViews();
			glControl1.ZoomAll();
		}

		/// <summary>
		/// The EBS tool handlers below share one pattern: return if no project is open, pass this
		/// form as the owner to an EBSUtils method, then refresh the views.
		/// </summary>
		private void mnuToolsEBSDeprogramEBS_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;
			_Project.EBSUtils.DeProgramEBS2(this);
			_Project.RefreshViews();
		}

		private void mnuToolsTiesDeprogramManuallySetHoles_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;
			_Project.EBSUtils.DeProgramEBS(this, false);
			_Project.RefreshViews();
		}

		private void mnuToolsEBSCLearFlags_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;
			_Project.EBSUtils.ClearIkonFlags(this, true);
			_Project.RefreshViews();
		}

		private void mnuToolsTiesConvertPyroToEBS_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;
			_Project.EBSUtils.ConvertPyro(this);
			_Project.RefreshViews();
		}

		private void mnuToolsTiesAddSubtractTime_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;
			_Project.EBSUtils.AddSubtractTime(this);
			_Project.RefreshViews();
		}

		private void mnuToolsTiesReprogramEBS_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;
			_Project.EBSUtils.ReApplyTools(this);
			_Project.RefreshViews();

		}

        private void mnuToolsEBSOptions_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;
			_Project.EBSUtils.EditEBSOptions(this);
			_Project.RefreshViews();
		}

		private void mnuToolsEBSAdjustIntervals_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;
			_Project.EBSUtils.AdjustIntervals(this);
			_Project.RefreshViews();
		}

        /// <summary>
        /// Captures the screen to a temporary .jpg, stores its path on the project for the report
        /// editor, and deletes the file once the editor closes.
        /// </summary>
        private void mnuToolsReportDesigner_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
			if (_Project == null)
				return;
            // ChangeExtension only rewrites the path string returned by GetTempFileName. The .jpg
            // itself is written by SaveScreenBitmapToFile.
            string fileName = Path.ChangeExtension(Path.GetTempFileName(), "jpg");
            try
            {
                SaveScreenBitmapToFile(fileName);
                AppUtils.LogInfo($"Saving screen bitmap: {fileName}");
            }
            catch (Exception ex)
            {
                AppUtils.LogError($"Error saving screen bitmap: {ex.Message}");
                // If the capture fails, the project receives an empty file name, and the editor
                // still opens.
                fileName = "";
            }
            try
            {
                _Project.MainWindowBitmapFilename = fileName;
                frmReportEditorDlg.Execute(this, _Project);
            }
            finally
            {
                // The finally block removes the bitmap even when the editor throws.
                SafeDelete(fileName);
            }

        }
		#endregion

		#region Toolbar handling
		/// <summary>
		/// Linear search that compares items by reference and returns null when the item has no
		/// link in the collection.
		/// </summary>
		private DevExpress.XtraBars.BarItemLink GetItemLink(DevExpress.XtraBars.BarItemLinkCollection links, DevExpress.XtraBars.BarItem item)
		{
			foreach (DevExpress.XtraBars.BarItemLink link in links)
				if (link.Item == item)
					return link;
			return null;
		}


		private void RemoveBarItemIfExists(DevExpress.XtraBars.BarItemLinkCollection links, DevExpress.XtraBars.BarItem item)
		{
			DevExpress.XtraBars.BarItemLink link = GetItemLink(links, item);
			if (link != null)
				links.Remove(link);
		}

		/// <summary>
		/// The item is inserted at position 0 only when it has no link yet, so running an upgrade
		/// twice does not duplicate it.
		/// </summary>
		private void EnsureBarItemExists(DevExpress.XtraBars.BarItemLinkCollection links, DevExpress.XtraBars.BarItem item)
		{
			DevExpress.XtraBars.BarItemLink link = GetItemLink(links, item);
			if (link == null)
				links.Insert(0, item);
		}

		/// <summary>
		/// Only the case that matches the current LayoutVersion runs. Cases 3, 4, 6 and 7 also
		/// require the saved layout to be exactly one version older; the other cases apply whatever
		/// the saved version was. For example, a layout saved as "5" and loaded under "6" gets
		/// barLegendEdit at index 13 unless it is already linked.
		/// </summary>
		private void barManager1_LayoutUpgrade(object sender, DevExpress.Utils.LayoutUpgradeEventArgs e)
		{
			var layoutVersion = barManager1.LayoutVersion;
			switch (layoutVersion)
			{
				case "2":
					{
						// Add appends at the end of the Help menu, and nothing checks whether the
						// item is already there.
						mnuHelp.ItemLinks.Add(mnuHelpCheckTranslation);
						break;
					}
				case "3":
					if (e.PreviousVersion == "2")
					{
						// insert help contents at first
						mnuHelp.ItemLinks.Insert(0, mnuHelpContents);
					}
					break;
				case "4":
					if (e.PreviousVersion == "3")
					{
						barViewTools.ItemLinks.Add(mnuSnapToObject);
                    }
					break;
				case "6":
					if (e.PreviousVersion == "5" && GetItemLink(barViewTools.ItemLinks, barLegendEdit) == null)
                    {
						// The fixed index places the legend button at position 13 of barViewTools,
						// so that list must be long enough to take it at that position.
						barViewTools.ItemLinks.Insert(13, barLegendEdit);
					}
					break;
				case "7":
					if (e.PreviousVersion == "6" && GetItemLink(barBlastDesignTools.ItemLinks, mnuFillPolygonWizard) == null)
                    {
						barBlastDesignTools.ItemLinks.Insert(12, mnuFillPolygonWizard);
					}
					break;
				case "8":
					// The bar is looked up by its name and removed by index.
					var avi = barManager1.Bars["AVI recorder"];
					if (avi != null)
						barManager1.Bars.RemoveAt(barManager1.Bars.IndexOf(avi));

					// ToList takes a snapshot of the items before the loop changes them. Every
					// item with its own Glyph has both its normal and disabled image-list indexes
					// cleared to -1.
					var itemsWithGlyph = barManager1.Items.OfType<DevExpress.XtraBars.BarItem>().Where(x => x.Glyph != null).ToList();
					foreach (var item in itemsWithGlyph)
						item.ImageIndex = item.ImageIndexDisabled = -1;
					break;
                case "9":
                    EnsureBarItemExists(barBlastIqTools.ItemLinks, mnuCosmosExportDrillPlan);
                    EnsureBarItemExists(barBlastIqTools.ItemLinks, mnuCosmosImportDrillPlan);
					break;
                case "10":
                    // The filter and search panel is docked on the right in auto-hide, and the
                    // grid button is ensured on the view toolbar.
                    this.dockManager1.AddPanel(DevExpress.XtraBars.Docking.DockingStyle.Right, this.dockFilterAndSearch);
                    this.dockFilterAndSearch.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
                    EnsureBarItemExists(barViewTools.ItemLinks, mnuViewGrid);
					break;
				case "11":
                    EnsureBarItemExists(barSurveyTools.ItemLinks, mnuGammaProfileTool);

					break;
				case "12":
					EnsureBarItemExists(barBlastDesignTools.ItemLinks, mnuVolumeOverviewTool);
					break;
				case "13":
					EnsureBarItemExists(barLoadingTools.ItemLinks, mnuEncodingPathTool);
					// The encoding path tool is linked into the loading toolbar but kept
					// invisible, and its dock panel is added at the top in a hidden state.
					mnuEncodingPathTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
					this.dockManager1.AddPanel(DevExpress.XtraBars.Docking.DockingStyle.Top, this.dockEncodingPath);
					this.dockEncodingPath.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
					break;
				case "14":
					EnsureBarItemExists(barStandardButtons.ItemLinks, mnuFilePrintView);
					EnsureBarItemExists(barStandardButtons.ItemLinks, mnuPrintMgrTool);
					break;
				case "16":
					EnsureBarItemExists(barStatus.ItemLinks, mnuVolumeCalculatorMode3);
					// After the volume calculator mode button is added to the status bar, the bar
					// named "mnuVolumeCalculator" is removed if it still exists.
					DevExpress.XtraBars.Bar _bVolumeCalculatorToolbar = this.barManager1.Bars["mnuVolumeCalculator"];
					if (_bVolumeCalculatorToolbar != null)
						this.barManager1.Bars.RemoveAt(this.barManager1.Bars.IndexOf(_bVolumeCalculatorToolbar));

					break;
			}
		}
		#endregion

	}
}
