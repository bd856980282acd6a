/*
 * Event handlers of the cut editor form connect its menus, dock panels and OpenGL view to the
 * design held in _CutDesign. Load wires the tool manager to the view, bar manager and
 * notifications, sizes the tie palette dock and hooks the after-render overlays. Shown then sets
 * up tools, saves the default bar layout to a temporary file, configures the grid and finally
 * creates or opens a design. FormClosing asks to save, unhooks observers and render callbacks,
 * stores preferences and deletes that temporary layout file. Most menu handlers call a method on
 * _CutDesign and then RefreshViews so the view redraws, and painting waits for the GL control's
 * Load to set _FormLoaded.
 */
namespace Galmevo.SPTunnels.Forms
{
    using System;
    using System.IO;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using C5;

    using QuateLio;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Docking;
    using DevExpress.XtraEditors.Repository;

    using EVLibrary;
    using SPCommon;
    using SPCommon.Forms;
    using SPCosmos;

    using Calnoza.WinForms;


    public partial class frmCutEditor : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck, System.ComponentModel.ISynchronizeInvoke, INotifyObserver
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void frmMain_Shown(object sender, EventArgs args)
        {
			// Runtime setup is skipped when the form runs in the designer or _TransCheck is set;
			// Load uses the same guard, so in those cases neither wiring nor file loading happens.
			if ((this.DesignMode == true) || (this._TransCheck == true))
				return;

			this.SetAllTools();

			this._ToolManager.SetStates();

			this.HideUnwantedOptions();

			// The layout is written only after tools are set and unwanted options hidden, so the
			// temporary file captures that adjusted layout; FormClosing deletes it.
			this._LayoutDefaultsRestore = Path.GetTempFileName();
			this.barManager1.SaveLayoutToXml(this._LayoutDefaultsRestore);

			this.UpdateEnableState();

			this.glControl1.ShowGrid = true;
			this.glControl1.GridMode = EVGridMode.Simple;
			// Grid spacing is read from user data with 1.0 as the fallback, and the status bar
			// field shows that value converted by UnitsMgr as a length rather than the raw stored
			// number.
			this.glControl1.SimpleGridSpacing = AppUtils.UserData.asDouble("General/GridSpacing", 1.0);
            this.mnuStatusGridSpacing.EditValue = UnitsMgr.Convert(this.glControl1.SimpleGridSpacing, UnitType.Length);

			// Loading the design comes last, after tools, layout and grid are in place; _NewMode
			// picks an empty design, otherwise OpenFile loads whatever path _FileName already
			// holds.
			if (this._NewMode)
				this.NewFile();
			else
				this.OpenFile();	
        }

        /// <summary>
        /// Handles the Load event of the frmMainForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        private void frmMainForm_Load(object sender, EventArgs e)
        {
			if ((this.DesignMode == true) || (this._TransCheck == true))
				return;

			// Set the form size
			this.ucISPalette1.ucISPaletteSizeChanged += this.ISPalette_SizeChanged;
			// The initial dock size fits one palette button with a border, and the height adds the
			// system caption height for the dock's title bar, e.g. 32x32 buttons give 40 wide and
			// 37 plus caption height high.
			this.dockISPalette.OriginalSize = new Size(this.ucISPalette1.ButtonWidth + 2 + 6,
				this.ucISPalette1.ButtonHeight + 2 + 3 + SystemInformation.CaptionHeight);

			// The tool manager is registered as an observer here, and FormClosing unregisters the
			// form itself rather than the tool manager.
			NotificationMgr.RegisterObserver(_ToolManager);

			// The tool manager works through glControl1 as its edit view; mnuViewZoomAll_ItemClick
			// later reaches the view through this property.
			_ToolManager.EditView = glControl1;

			_ToolManager._BarManager = this.barManager1;
			_ToolManager._ParentForm = this;
			// Initialise the glControl
			this.glControl1.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");
			// Three callbacks run after each render to draw overlays; the two legend callbacks
			// check the design's visibility flags themselves, and FormClosing removes only those
			// two.
			this.glControl1.AfterRender += AfterRender_HoleLegend;
			glControl1.AfterRender += AfterRender_TieLegend;
			glControl1.AfterRender += AfterRender_VoidCalc;

			this.glControl1.MinimumZoomSize = 1.0f;
			this.glControl1.GradeLineActive = true;
        }

        /// <summary>
        /// Called when [form closing].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
	        // When CheckSave returns false the close is cancelled and none of the cleanup below
	        // runs, so the form stays fully wired.
	        e.Cancel = !CheckSave();
			if (e.Cancel)
				return;

            // Unhooking the form and the render callbacks comes after the close is confirmed, so a
            // cancelled close leaves them intact.
            NotificationMgr.UnRegisterObserver(this);
            if (_CutDesign != null)
                _CutDesign.DeregisterModules();
            this.glControl1.AfterRender -= AfterRender_HoleLegend;
            this.glControl1.AfterRender -= AfterRender_TieLegend;

			// User preferences and UI preferences are written before the temporary layout file is
			// removed.
			this.SaveUserPreferences();
			this._UIPrefs.Save();

			// Delete the form layout file
			try
			{
				// The delete sits in a try with an empty catch, so a missing or locked temporary
				// file cannot stop the form from closing.
				if ((this._LayoutDefaultsRestore != "") && File.Exists(this._LayoutDefaultsRestore))
					File.Delete(this._LayoutDefaultsRestore);
			}
			catch {}
		}

        /// <summary>
        /// Handles the ItemClick event of the mnuFileExit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The instance containing the event data.</param>
        private void mnuFileExit_ItemClick(object sender, ItemClickEventArgs args)
        {
			// Close raises FormClosing, so the save prompt and cleanup there still apply when
			// exiting from the menu.
			this.Close();
		}

        /// <summary>
        /// Updates the enabled state when the File menu pops up
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuFile_Popup(object sender, EventArgs e)
        {
            // The enabled state is recomputed each time a menu opens, so its items reflect the
            // design as it is at that moment.
            this.UpdateEnableState();
        }

        /// <summary>
        /// Updates the enabled state when the Edit menu pops up
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuEdit_Popup(object sender, EventArgs e)
        {
            this.UpdateEnableState();
        }

        /// <summary>
        /// Updates the enabled state when the Window menu pops up
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuWindow_Popup(object sender, EventArgs e)
        {
            this.UpdateEnableState();
        }

        /// <summary>
        /// Handles the ItemClick event of the mnuFileNew control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        private void mnuFileNew_ItemClick(object sender, ItemClickEventArgs e)
        {
			// NewFile runs only when CloseFile returns true; otherwise the current design stays
			// open.
			if (this.CloseFile())
				this.NewFile();
        }

        /// <summary>
        /// Handles the ItemClick event of the mnuFileOpen control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        private void mnuFileOpen_ItemClick(object sender, ItemClickEventArgs e)
        {
			// CheckSave runs before the dialog; a false result means no dialog is shown and
			// nothing is opened.
			if (this.CheckSave())
			{
				using (OpenFileDialog dlg = new OpenFileDialog())
				{
					dlg.DefaultExt = ".spc2";
					dlg.Filter = Properties.strResources.stShotplusCutFilter;
					dlg.FilterIndex = 0;
					dlg.CheckFileExists = true;
					dlg.CheckPathExists = true;
					dlg.InitialDirectory = this.CutTemplateDirectory();
					dlg.RestoreDirectory = true;
					if (dlg.ShowDialog() == DialogResult.OK)
					{
						// OpenFile takes no argument and works from _FileName, so the field is set
						// first; cancelling the dialog leaves it unchanged.
						this._FileName = dlg.FileName;
						this.OpenFile();
					}
				}
			}
        }

        /// <summary>
        /// Handles the ItemClick event of the mnuFileSave control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        private void mnuFileSave_ItemClick(object sender, ItemClickEventArgs e)
        {
			if (this.FinishAllEdits())
			{
				// A blank name or any extension other than .SPC2 (compared upper-cased, so case
				// does not matter) routes through Save As, e.g. "cut.dxf" becomes "cut.SPC2" and
				// the Save As dialog opens.
				if ((this._FileName == "") || (Path.GetExtension(this._FileName).ToUpper() != ".SPC2"))
				{
					if (Path.GetExtension(this._FileName).ToUpper() != ".SPC2")
						this._FileName = Path.ChangeExtension(this._FileName, ".SPC2");
				
					// Save As is called directly with the same arguments; it calls FinishAllEdits
					// again and proposes the design title, not _FileName, as the file name.
					this.mnuFileSaveAs_ItemClick(sender, e);
				}
				else
					this.SaveFile();
			}
        }

        /// <summary>
        /// Handles the ItemClick event of the mnuFileSaveAs control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        private void mnuFileSaveAs_ItemClick(object sender, ItemClickEventArgs e)
        {
			if (this.FinishAllEdits())
			{
				this.saveFileDialog1.Title = Properties.strResources.stSPCSaveCaption;
				this.saveFileDialog1.Filter = Properties.strResources.stShotplusCutFilter;
				this.saveFileDialog1.DefaultExt = "SPC2";
				this.saveFileDialog1.AddExtension = true;
				this.saveFileDialog1.FilterIndex = 0;
				this.saveFileDialog1.CheckPathExists = true;
				this.saveFileDialog1.InitialDirectory = this.CutTemplateDirectory();
				this.saveFileDialog1.RestoreDirectory = true;

				// The dialog's suggested name is the design header's title rather than the current
				// path.
				this.saveFileDialog1.FileName = this._CutDesign.FileHeader.Title;

				if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
				{
					// The extension is forced to .SPC2 whatever the user typed, e.g. "plan.txt"
					// becomes "plan.SPC2".
					this._FileName = Path.ChangeExtension(this.saveFileDialog1.FileName, ".SPC2");

                    AddToMostRecentFiles(_FileName);

					if (this._FileName != "")
                    {
						// A fresh Guid is assigned before writing, so the design saved under the
						// new name does not keep the Guid it had before Save As.
						this._CutDesign.Guid = Guid.NewGuid();
						this.SaveFile();
                    }

					// Caption and modified state are refreshed after the save so the title bar
					// shows the new name.
					this.SetFormCaption();
					this.SetModified();
				}
			}
        }

        /// <summary>
        /// Handles the ListItemClick event of the mnuFileRecentFiles control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:DevExpress.XtraBars.ListItemClickEventArgs"/> instance containing the event data.</param>
        private void mnuFileRecentFiles_ListItemClick(object sender, ListItemClickEventArgs e)
        {
           if (this.CheckSave())
            {
                // e.Index is used directly as an index into _MRUFiles, so the recent-files list
                // must keep the same order as that collection.
                this._FileName = this._MRUFiles[e.Index];
                this.OpenFile();
            }
        }

        /// <summary>
        /// Handles the ItemClick event of the mnuFileClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        private void mnuFileClose_ItemClick(object sender, ItemClickEventArgs e)
        {
			// The result of CloseFile is not used here; whether the design actually closes is
			// decided inside CloseFile.
			this.CloseFile();
        }

        private void printingSystem1_StartPrint(object sender, DevExpress.XtraPrinting.PrintDocumentEventArgs e)
        {
        }

        private void printingSystem1_EndPrint(object sender, EventArgs e)
        {
        }

        private void mnuViewLayerManager_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.dockLayerManager.Visibility = DockVisibility.Visible;
        }

        private void mnuViewVisibilityManager_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.dockViewDataMgr.Visibility = DockVisibility.Visible;
        }

        private void mnuTieTool_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Shows the same palette dock as mnuToolsTiesShowPalette_ItemClick.
            this.dockISPalette.Visibility = DockVisibility.Visible;
        }

        /// <summary>
        /// Set up the viewport once the OpenGL window has loaded
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        private void evOpenGLControl1_Load(object sender, EventArgs e)
        {
            // _FormLoaded gates Paint and Resize, which return early until the GL control has
            // loaded and its viewport exists.
            this._FormLoaded = true;

            // Set the orthographic/perspective mode
            glControl1.Perspective = START_IN_PERSPECTIVE;

            // Perspective is assigned before SetupViewport so the viewport is built in the chosen
            // mode.
            glControl1.SetupViewport();
        }

        private void evOpenGLControl1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (this._FormLoaded == false)
                return;

            // Painting is delegated to the control's DoPaint once loading has completed.
            glControl1.DoPaint();
        }

        /// <summary>
        /// If the glControl is resized then resize OpenGL.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        private void evOpenGLControl1_Resize(object sender, EventArgs e)
        {
			if (this._FormLoaded == false)
				return;

			// The GL viewport is resized first, then Invalidate queues a repaint at the new size.
			glControl1.ResizeWindow();

			glControl1.Invalidate();
        }

        /// <summary>
        /// Draws the hole legend after a render only when a design exists and its HoleDiagnostics
        /// flag is visible; drawing goes to glControl1 rather than the control passed in.
        /// </summary>
        private void AfterRender_HoleLegend(EVOpenGLControl glControl)
        {
            if (_CutDesign != null)
                if (_CutDesign.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDiagnostics))
                    SPTHoleViewObj.DrawHoleLegend(_CutDesign, glControl1);
        }

        /// <summary>
        /// Same pattern for the tie legend under the TieDiagnostics flag; DrawTieLegend receives
        /// null as its first argument instead of the design.
        /// </summary>
        private void AfterRender_TieLegend(EVOpenGLControl glControl)
        {
            if (_CutDesign != null)
                if (_CutDesign.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.TieDiagnostics))
                    SPTieLegend.DrawTieLegend(null, glControl1);
        }

		private void popupMenuUndo_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Each popup item's Tag is its zero-based position in the undo list, and Undo runs Tag
			// + 1 times, e.g. the item tagged 2 calls Undo three times (j = 0, 1, 2).
			for (int j = 0; j <= (int) e.Item.Tag; j++)
				_CutDesign.UndoManager.Undo();

			// Views are refreshed once after all undo steps rather than after each one.
			_CutDesign.RefreshViews();
		}

		private void popupMenuUndoMenu_BeforePopup(object sender, CancelEventArgs e)
		{
			// The popup is rebuilt from AllUndoDescriptions every time it opens, creating new bar
			// items whose Tag records their position.
			this.popupMenuUndoMenu.ClearLinks();
			int i = 0;
			foreach(string S in _CutDesign.UndoManager.AllUndoDescriptions())
			{
				BarItem mnuEditUndo = new BarButtonItem(barManager1, S);
				mnuEditUndo.ItemClick += popupMenuUndo_ItemClick;
				mnuEditUndo.Tag = i++;
				this.popupMenuUndoMenu.AddItem(mnuEditUndo);
			}
		}

		private void barLayerCombo_EditValueChanged(object sender, EventArgs e)
		{
			// Changes made while _PopulatingLayers is set, or with no design open, are ignored, so
			// filling the combo does not alter the default layer.
			if ((this._CutDesign == null) || (this._PopulatingLayers == true))
				return;

			// EditValue is cast to ListItemHelper<ILayer> and its Payload becomes the design's
			// default layer for new entities.
			this._CutDesign.LayerManager.DefaultLayer = (this.barLayerCombo.EditValue as ListItemHelper<ILayer>).Payload;
			this._CutDesign.RefreshViews();
		}

		private void mnuEditPaste_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Paste, delete and cut change the design's contents, so they refresh views and
			// enabled state; copy below only updates enabled state.
			if (_CutDesign != null)
			{
				_CutDesign.Paste();
				_CutDesign.RefreshViews();
				UpdateEnableState();
			}
		}

		private void mnuEditCopy_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_CutDesign != null)
			{
				_CutDesign.Copy();
				UpdateEnableState();
			}
		}

		private void mnuEditDelete_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_CutDesign != null)
			{
				_CutDesign.Delete(true);
				_CutDesign.RefreshViews();
				UpdateEnableState();
			}
		}

		private void mnuEditCut_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_CutDesign != null)
			{
				_CutDesign.Cut();
				_CutDesign.RefreshViews();
				UpdateEnableState();
			}
		}

		private void mnuEditCopyImage_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Copies the view's current screen bitmap to the clipboard; this does not depend on a
			// design being open.
			Clipboard.SetImage(this.glControl1.GetScreenBitmap());
		}

		private void mnuEditSelectAll_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_CutDesign != null)
			{
				_CutDesign.SelectAll();
				_CutDesign.RefreshViews();
			}
		}

		private void mnuEditSelectInvert_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_CutDesign != null)
			{
				_CutDesign.SelectInvert();
				_CutDesign.RefreshViews();
			}
		}

		private void mnuEditSelectNone_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_CutDesign != null)
			{
				_CutDesign.SelectNone();
				_CutDesign.RefreshViews();
			}
		}

		private void mnuEditSelectLike_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_CutDesign != null)
			{
				_CutDesign.SelectLike();
				_CutDesign.RefreshViews();
			}
		}

		private void mnuEditSelectExactly_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_CutDesign != null)
			{
				_CutDesign.SelectExact();
				_CutDesign.RefreshViews();
			}
		}

		private void mnuEditEdit_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_CutDesign != null)
			{
				// Edit receives the tool manager, null and 0; the views are refreshed afterwards
				// to show the result.
				_CutDesign.Edit(this._ToolManager, null, 0);
				_CutDesign.RefreshViews();
			}
		}

		private void mnuEditProperties_ItemClick(object sender, ItemClickEventArgs e)
		{
			// The caption dialog edits _CutDesign; only on OK is the design marked dirty, fully
			// invalidated with INVLD_ALL, refreshed and the menu state updated.
			if (AppSettingsMgr.EditDataCaption(Properties.strResources.stEditCutDetails, "", this._CutDesign) == DialogResult.OK)
			{
				this._CutDesign.IsDirty = true;
				this._CutDesign.Invalidate(SPInvalidationSet.INVLD_ALL);
				this._CutDesign.RefreshViews();
				this.UpdateEnableState();
			}
		}

		private void mnuEditUndo_ItemClick(object sender, ItemClickEventArgs e)
		{
			// The selection is cleared before stepping the undo stack; redo follows the same
			// order.
			this._CutDesign.SelectNone();
			_CutDesign.UndoManager.Undo();
			_CutDesign.RefreshViews();
			// The tie palette is resynchronised with the design's resources after an undo only
			// while its dock is visible; redo does not resync it.
			if (this.dockISPalette.Visibility == DockVisibility.Visible)
				this.ucISPalette1.Sync(_CutDesign.Resources);
			SetModified();
		}

		private void mnuEditRedo_ItemClick(object sender, ItemClickEventArgs e)
		{
			this._CutDesign.SelectNone();
			_CutDesign.UndoManager.Redo();
			_CutDesign.RefreshViews();
			SetModified();
		}

		private void dockISPalette_DockChanged(object sender, EventArgs e)
		{
			// The palette lays out vertically when docked left or right; when floating, the dock
			// is sized to the palette's needed width plus 4 and its needed height plus the caption
			// height.
			this.ucISPalette1.VerticalMode = (this.dockISPalette.Dock == DockingStyle.Left) || (this.dockISPalette.Dock == DockingStyle.Right);
			if (this.dockISPalette.Dock == DockingStyle.Float)
				this.dockISPalette.FloatSize = new Size(this.ucISPalette1.NecessaryWidth() + 4,
					this.ucISPalette1.NecessaryHeight() + SystemInformation.CaptionHeight);
		}

		private void dockManager1_Sizing(object sender, SizingEventArgs e)
		{
		}

		private void ISPalette_SizeChanged()
		{
			// Called through the palette's size-changed event hooked in Load; only a floating dock
			// is resized, to the palette's needed width with no extra margin.
			if (this.dockISPalette.Dock == DockingStyle.Float)
				this.dockISPalette.FloatSize = new Size(this.ucISPalette1.NecessaryWidth(),
					this.ucISPalette1.NecessaryHeight() + SystemInformation.CaptionHeight);
		}

		private void barManager1_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Every item click on the bar manager is written to the session log by item name.
			AppUtils.LogSession("Menu item clicked: " + e.Item.Name);
		}

		private void mnuView_Popup(object sender, EventArgs e)
		{
			// Check marks are resynchronised each time the View menu opens, from the design's
			// visibility manager and from the GL control's current flags.
			if (this._CutDesign != null)
				this._CutDesign.HoleVisibilityMgr.SetAllMenuItems();

			this.mnuViewGrid.Checked = this.glControl1.ShowGrid;
			this.mnuViewAxes.Checked = this.glControl1.ShowAxes;
			this.mnuReverseDrawOrder.Checked = this.glControl1.ReverseDrawOrder;
		}

		private void mnuViewZoomAll_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Zooms through the tool manager's EditView, which Load set to glControl1.
			this._ToolManager.EditView.ZoomAll();
		}

		private void mnuViewAll_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_CutDesign != null)
			{
				_CutDesign.LayerManager.ShowAll();
				_CutDesign.HoleVisibilityMgr.ShowAllHoles();
				_CutDesign.RefreshViews();
			}
		}

		private void mnuReverseDrawOrder_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Toggles the draw order, keeps the menu check in step and invalidates so the view
			// redraws in the new order.
			this.glControl1.ReverseDrawOrder = !this.glControl1.ReverseDrawOrder;
			this.mnuReverseDrawOrder.Checked = this.glControl1.ReverseDrawOrder;
			this.glControl1.Invalidate();
		}

		private void mnuViewPlanView_ItemClick(object sender, ItemClickEventArgs e)
		{
			this.glControl1.SetViewPlanDown();
		}

		private void mnuViewResetOrientation_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Reset orientation combines the plan-down view with ZoomAll, whereas
			// mnuViewPlanView_ItemClick keeps the current zoom.
			this.glControl1.SetViewPlanDown();
			this.glControl1.ZoomAll();
		}

		private void mnuViewTies_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			// Each layer toggle sets one layer, looked up by a fixed ID, visible to match the
			// sender's check state; the sender must be a BarCheckItem.
			this._CutDesign.LayerManager.LayerByID(8).Visible = (sender as BarCheckItem).Checked;
			this._CutDesign.RefreshViews();
		}

		private void mnuViewLeadins_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			this._CutDesign.LayerManager.LayerByID(13).Visible = (sender as BarCheckItem).Checked;
			this._CutDesign.RefreshViews();
		}

		private void mnuViewRows_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			this._CutDesign.LayerManager.LayerByID(14).Visible = (sender as BarCheckItem).Checked;
			this._CutDesign.RefreshViews();
		}

		private void mnuViewBench_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			this._CutDesign.LayerManager.LayerByID(6).Visible = (sender as BarCheckItem).Checked;
			this._CutDesign.RefreshViews();
		}

		private void mnuViewText_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			this._CutDesign.LayerManager.LayerByID(7).Visible = (sender as BarCheckItem).Checked;
			this._CutDesign.RefreshViews();
		}

        private void mnuViewIkonTools_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            this._CutDesign.LayerManager.LayerByID(9).Visible = (sender as BarCheckItem).Checked;
            this._CutDesign.RefreshViews();
        }

        private void mnuViewHoleTypesAll_ItemClick(object sender, ItemClickEventArgs e)
		{			
            // All ten hole types and the null-hole entry are made visible.
            this._CutDesign.HoleVisibilityMgr[SPHoleVisibilityType.HoleType1].IsVisible = true;
            this._CutDesign.HoleVisibilityMgr[SPHoleVisibilityType.HoleType2].IsVisible = true;
            this._CutDesign.HoleVisibilityMgr[SPHoleVisibilityType.HoleType3].IsVisible = true;
            this._CutDesign.HoleVisibilityMgr[SPHoleVisibilityType.HoleType4].IsVisible = true;
            this._CutDesign.HoleVisibilityMgr[SPHoleVisibilityType.HoleType5].IsVisible = true;
            this._CutDesign.HoleVisibilityMgr[SPHoleVisibilityType.HoleType6].IsVisible = true;
            this._CutDesign.HoleVisibilityMgr[SPHoleVisibilityType.HoleType7].IsVisible = true;
            this._CutDesign.HoleVisibilityMgr[SPHoleVisibilityType.HoleType8].IsVisible = true;
            this._CutDesign.HoleVisibilityMgr[SPHoleVisibilityType.HoleType9].IsVisible = true;
            this._CutDesign.HoleVisibilityMgr[SPHoleVisibilityType.HoleType10].IsVisible = true;
            this._CutDesign.HoleVisibilityMgr[SPHoleVisibilityType.NullHole].IsVisible = true;

			// Instead of RefreshViews, a NotifyHoleVisibilityChanged notification is posted,
			// leaving the update to the registered observers.
			NotificationMgr.PostNotification(new NotifyHoleVisibilityChanged());
		}

		private void mnuViewHoleTypes_Popup(object sender, EventArgs e)
		{
			// Captions are rebuilt at each opening from the design's hole type names for indexes 0
			// to 9, each followed by the localised word for holes.
			this.mnuViewHoleTypes1.Caption = 
				_CutDesign.SPTHoleTypeNames(0) + " " + Galmevo.SPTunnels.Properties.strResources.stHoles;

			this.mnuViewHoleTypes2.Caption = 
				_CutDesign.SPTHoleTypeNames(1) + " " + Galmevo.SPTunnels.Properties.strResources.stHoles;

            this.mnuViewHoleTypes3.Caption = 
				_CutDesign.SPTHoleTypeNames(2) + " " + Galmevo.SPTunnels.Properties.strResources.stHoles;

            this.mnuViewHoleTypes4.Caption = 
				_CutDesign.SPTHoleTypeNames(3) + " " + Galmevo.SPTunnels.Properties.strResources.stHoles;

            this.mnuViewHoleTypes5.Caption = 
				_CutDesign.SPTHoleTypeNames(4) + " " + Galmevo.SPTunnels.Properties.strResources.stHoles;

            this.mnuViewHoleTypes6.Caption =
				_CutDesign.SPTHoleTypeNames(5) + " " + Galmevo.SPTunnels.Properties.strResources.stHoles;

            this.mnuViewHoleTypes7.Caption = 
				_CutDesign.SPTHoleTypeNames(6) + " " + Galmevo.SPTunnels.Properties.strResources.stHoles;

            this.mnuViewHoleTypes8.Caption = 
				_CutDesign.SPTHoleTypeNames(7) + " " + Galmevo.SPTunnels.Properties.strResources.stHoles;

            this.mnuViewHoleTypes9.Caption = 
				_CutDesign.SPTHoleTypeNames(8) + " " + Galmevo.SPTunnels.Properties.strResources.stHoles;

            this.mnuViewHoleTypes10.Caption = 
				_CutDesign.SPTHoleTypeNames(9) + " " + Galmevo.SPTunnels.Properties.strResources.stHoles;
		}

		private void mnuViewCollarsOnly_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (this._CutDesign == null)
				return;

			// Collars-only view clears all hole data display flags, then re-enables only HolePlot
			// before refreshing.
			this._CutDesign.HoleVisibilityMgr.ClearAllHoleData();
			this._CutDesign.HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.HolePlot, true);
			this._CutDesign.RefreshViews();
		}

		private void mnuToolsAutoLoadingApply_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_CutDesign != null)
			{
				_CutDesign.ApplyRules();
				// After the loading rules are applied, UndoStateChanged is called rather than
				// RefreshViews.
				UndoStateChanged();
			}
		}

		private void mnuToolsHolesAddAtPoints_ItemClick(object sender, ItemClickEventArgs e)
		{
			_CutDesign.AddHolesAtPoints();
			_CutDesign.RefreshViews();
		}

		private void mnuToolsHolesAddOnlyPolyline_ItemClick(object sender, ItemClickEventArgs e)
		{
			_CutDesign.AddHolesAlongSelectedLines();
			_CutDesign.RefreshViews();
		}

		private void mnuToolsHolesEmpty_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			bool DoAll;
            bool HolesOnly;
            // The dialog returns whether to act on all or only selected items and whether to
            // affect holes only; when it is cancelled nothing is emptied.
            if (frmAllOrSelectedDlg.Execute(this, Properties.strResources.stEmptyHoles,
				Properties.strResources.stHoles, out DoAll, out HolesOnly))
			{
				this._CutDesign.EmptyHoles(DoAll, HolesOnly);
				SetStatus(Properties.strResources.stAfterEmpty);
				this._CutDesign.RefreshViews();
			}
		}

        private void mnuToolsHolesEditLoading_ItemClick(object sender, ItemClickEventArgs e)
        {
            bool doAll;

            if (frmAllOrSelectedDlg.Execute(this, Properties.strResources.stEditLoading,
                Properties.strResources.stHoles, out doAll))
            {
                // EditLoading gets only the all-or-selected choice; no refresh follows in this
                // handler.
                this._CutDesign.EditLoading(doAll);
            }
        }

		private void mnuToolsTiesShowPalette_ItemClick(object sender, ItemClickEventArgs e)
		{
			this.dockISPalette.Visibility = DockVisibility.Visible;
		}

		private void mnuToolsEBSDeprogramEBS_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (this._CutDesign == null)
				return;

            // The second argument is true here and false in the manually-set-holes handler below;
            // both refresh the views afterwards.
            this._CutDesign.EBSUtils.DeProgramEBS(this, true);
			this._CutDesign.RefreshViews();
		}

		private void mnuToolsTiesDeprogramManuallySetHoles_ItemClick(object sender, ItemClickEventArgs e)
		{
            if (this._CutDesign == null)
                return;

            this._CutDesign.EBSUtils.DeProgramEBS(this, false);
            this._CutDesign.RefreshViews();
		}

		private void mnuToolsTiesConvertPyroToEBS_ItemClick(object sender, ItemClickEventArgs e)
		{
            if (this._CutDesign == null)
                return;

            this._CutDesign.EBSUtils.ConvertPyro(this);
            this._CutDesign.RefreshViews();
		}

		/// <summary>
		/// Each EBS tool from here on opens with this form as owner, returns early without a
		/// design, and refreshes views afterwards.
		/// </summary>
		private void mnuToolsTiesAddSubtractTime_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (this._CutDesign == null)
				return;

			this._CutDesign.EBSUtils.AddSubtractTime(this);
			this._CutDesign.RefreshViews();
		}

		private void mnuToolsTiesReprogramEBS_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (this._CutDesign == null)
				return;

			this._CutDesign.EBSUtils.ReApplyTools(this);
			this._CutDesign.RefreshViews();
		}

		private void mnuToolsTiesFindID_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (this._CutDesign == null)
				return;

			this._CutDesign.EBSUtils.FindID(this);
			this._CutDesign.RefreshViews();
		}

		private void mnuToolsEBSOptions_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (this._CutDesign == null)
				return;

			this._CutDesign.EBSUtils.EditEBSOptions(this);
			this._CutDesign.RefreshViews();
		}

		private void mnuToolsEBSAdjustIntervals_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (this._CutDesign == null)
				return;

			this._CutDesign.EBSUtils.AdjustIntervals(this);
			this._CutDesign.RefreshViews();
		}

		private void barManager1_LayoutUpgrade(object sender, LayoutUpgradeEventArgs e)
		{
		}

		private void mnuTextBigger_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Both hole info font sizes step up by one independently, compared as int, up to a
			// maximum of 20, e.g. left 20 and right 19 become left 20 and right 20.
			if ((int)(_CutDesign.HoleInfoFontSizeLeft) < 20)
				_CutDesign.HoleInfoFontSizeLeft++;
            if ((int)(_CutDesign.HoleInfoFontSizeRight) < 20)
                _CutDesign.HoleInfoFontSizeRight++;
        }

		private void mnuTextSmaller_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Both sizes step down by one independently with a floor of 4, e.g. left 5 and right 4
			// become left 4 and right 4.
			if ((int)(_CutDesign.HoleInfoFontSizeLeft) > 4)
				_CutDesign.HoleInfoFontSizeLeft--;
            if ((int)(_CutDesign.HoleInfoFontSizeRight) > 4)
                _CutDesign.HoleInfoFontSizeRight--;
        }
        private void mnuToolsGeneralExpandPolygon_ItemClick(object sender, ItemClickEventArgs e)
        {
            double Amount;
            int HolesSelected;
            bool DoPolygon;
            // The expand amount, hole selection value and polygon flag come from the dialog;
            // ExpandPolygon runs only when it returns true.
            if (frmExpandPolygonDlg.Execute(this, out Amount, out HolesSelected, out DoPolygon))

            {
                _CutDesign.ExpandPolygon(Amount, HolesSelected, DoPolygon);
            }
        }

        private void mnuToolsGeneralMoveCopyEntities_ItemClick(object sender, ItemClickEventArgs e)
        {
            EVLibrary.T3DVector moveVector;
            bool doCopy;

            // The dialog supplies a move vector and whether to copy rather than move; nothing
            // changes unless it returns true.
            if (frmMoveCopyEntitiesDlg.Execute(this, out moveVector, out doCopy))
            {
                _CutDesign.MoveCopyEntities(moveVector, doCopy);
            }
        }

    }
}
