/*
 * Handles the main form's project lifecycle (new, open, save and close) and a set of menu,
 * viewport, undo and notification handlers. NewFile and OpenFile build a fresh SPUGBlast, attach
 * the same views, register it as the notification observer and the BlastContext, and then point
 * the tool manager and the docked controls at it. SaveFile writes viewport, visibility, tree and
 * ring-view state into UIDefaults, and OpenFile reads that same state back. CloseFile and
 * CheckSave gate teardown on unsaved changes. The _FormLoaded and _FormClosing flags stop the GL
 * paint and resize handlers from running before load and during close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.Condor;
using Galmevo.CommonDesign.Controls;
using Options = Galmevo.CommonDesign.Options.Options;
using Galmevo.SHOTPlusUG.EBSInterface;
using Galmevo.SHOTPlusUG.Properties;
using Calnoza.WinForms;
using QuateLio;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;

using Calnoza.Printing;

using Galmevo.SPUground.Entities;
using Galmevo.SPUground.Classes;
using Galmevo.SHOTPlusUG.Forms;
using SHOTPlus.Services;
using SHOTPlus.Utils;

namespace Galmevo.SHOTPlusUG
{
	public partial class SPUGMainForm : DevExpress.XtraEditors.XtraForm, ISynchronizeInvoke, INotifyObserver
	{
		// New File
		private void NewFile()
		{
			AppUtils.LogInfo("Begin NewFile()");
			string sTitle = "";
			string sAuthor = "";
			string sMine = "";
			string sLocation = "";
			string sComment = "";
			string sTemplate = "";
			string sDescription = "";

			// The header dialog fills the ref strings and returns the chosen design in sDesign; if
			// the user cancels, only _FileName is cleared and the current project is left in
			// place.
			if (!frmEditProjectHeader.Execute( this, ref sTitle, ref sDescription, ref sAuthor, ref sMine, ref sLocation, ref sTemplate, ref sComment, out string sDesign, true, false ))
			{
				_FileName = "";
				return;
			}

			// Data modules are deregistered before the new project is created, so none stay tied
			// to the previous project.
			AppSettingsMgr.DeRegisterDataModules();

			_Project = new SPUGBlast();

			// An empty design string means no template, so the project starts blank.
			if ( sDesign != "" )
			{
				try
				{
					_Project.ReadTemplate( sDesign );
				}
				catch ( Exception x )
				{
					AppUtils.LogInfo( string.Format( "Unable to read template: {0}", x.ToString() ) );
					XtraMessageBox.Show( this, strResources.stCantReadTemplate );
					// If the template cannot be read, the half-loaded project is discarded and a
					// blank one is used instead, so the user still gets a new file.
					_Project = new SPUGBlast();
				}
			}

			// The context is set before the header fields and views are populated, so anything
			// that reads BlastContext.Context during attach sees this project.
			BlastContext.Context = _Project as IBlastContext;

			_Project.FileHeader.Title = sTitle;
			_Project.FileHeader.Description = sDescription;
			_Project.FileHeader.Author = sAuthor;
			_Project.BlastHeader.Mine = sMine;
			_Project.BlastHeader.Location = sLocation;
			_Project.BlastHeader.Comment = sComment;

			// Attach the layer manager, edit view, ring manager, timing-dependency designer, and logger assignment designer.
			_Project.AttachView( frmLayerManager1 );
			_Project.AttachView( glControl1 );
			_Project.AttachView( ucRingManager1 );
			_Project.AttachView( ucTimingDependency1 );
			_Project.AttachView( ucLoggerAssignment1 );
			_Project.AttachView( ucSPUGViewCustomData1 );
			_Project.AttachView( ucFilterAndSearch1 );
			// Registering the project as an observer lets posted notifications, such as the
			// NotificationUpdate sent after undo and redo, reach it.
			NotificationMgr.RegisterObserver( _Project as INotifyObserver );

			glControl1.ToolManager = _ToolManager;

			AppUtils.LogInfo( string.Format( "Created project Guid: {0} Author: {1} Title: {2}", _Project.BlastHeader.Guid.ToString(), _Project.FileHeader.Author, _Project.FileHeader.Title ) );

			// Once the tool manager owns the project, the edit tools act on it; RefreshViews then
			// redraws every attached view.
			_ToolManager.EntityOwner = _Project;
			_Project.RefreshViews();

			ucRingManager1.Project = _Project;
			ucTimingDependency1.Project = _Project;
			ucLoggerAssignment1.Project = _Project;

			// The palette takes the project's resources and pick lists, so it must be initialised
			// after any template has been read.
			ucISPalette1.Initialize( _Project.Resources, _Project.PickLists );
			
			ucSPUGViewCustomData1.Initialise( _Project, _ToolManager );
			ucFilterAndSearch1.Initialise( _Project, _ToolManager );
			ucRingViewControls1.Project = _Project;

			// A new project has no file name yet, so a later save has to ask for one.
			_FileName = "";

			SetFormCaption();
			SetupViewports();

			PopulateLayerCombo();

			// A new file takes the auto-connect distance from the user preference (default 1),
			// whereas OpenFile uses the value stored in the loaded project's defaults; both are
			// converted to the small length unit before display.
			spinTargetRadius.Value = ( decimal )UnitsMgr.Convert( Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble( "AutoConnectDist", 1 ), UnitType.LengthSmall );

			SetStatus( strResources.stCreatedNewFile );
			SetModified();
			UpdateEnableState();
			glControl1.Invalidate();
		}

		// Open file.
		private void OpenFile()
		{
			AppUtils.LogInfo( "Begin OpenFile() file name: " + _FileName );
			AppUtils.LogSession( "Begin OpenFile() file name: " + _FileName );

			// Ring view is closed and the current project released before anything is read, so a
			// failed open leaves no project loaded rather than the old one.
			CloseRingViewMode( false );
			ReleaseProject();

			// The full path is recorded and the file added to recent files before reading, so both
			// happen even if the read fails.
			_LastFilePath = Path.GetFullPath( _FileName );

			AddToMostRecentFiles( _FileName, mnuFileRecentFiles );
			AppSettingsMgr.DeRegisterDataModules();
			BlastContext.Context = null;

			// The wait cursor is reset in the finally block, which covers the early returns from
			// the catch handlers.
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				_Project = new SPUGBlast();
				_Project.DataFileMgr.Filename = _FileName;

				try
				{
					_Project.ReadFile( true );
				}
				catch ( System.Reflection.ReflectionTypeLoadException x )
				{
					// A type-load failure bundles several loader exceptions; each message is
					// logged, followed by the assembly binding log when the inner exception is a
					// FileNotFoundException that carries one.
					var logString = new System.Text.StringBuilder();
					foreach ( Exception exSub in x.LoaderExceptions )
					{
						logString.AppendLine( exSub.Message );
						System.IO.FileNotFoundException exFileNotFound = exSub as System.IO.FileNotFoundException;
						if ( exFileNotFound != null )
						{
							if ( !string.IsNullOrEmpty( exFileNotFound.FusionLog ) )
							{
								logString.AppendLine( "Fusion Log:" );
								logString.AppendLine( exFileNotFound.FusionLog );
							}
						}
						logString.AppendLine();
					}

					AppUtils.LogError( logString.ToString() );
					// Clean up.
					_Project = null;
					UpdateEnableState();
					
					MessageBox.Show( "Loader exception error. Please forward log file to support@vendor.example" );
					return;
				}
				catch ( Exception x )
				{
					AppUtils.LogException( x, false );
					// Clean up.
					_Project = null;
					UpdateEnableState();
					MessageBox.Show( strResources.stOpenError );
					return;
				}

				// A read-only file still opens; the user is only warned.
				if ( _Project.DataFileMgr.ReadOnly )
					MessageBoxEnh.Show( strResources.stFileReadOnly );

				// Attach the layer manager, edit view, ring manager, timing-dependency designer, and logger assignment designer.
				_Project.AttachView( frmLayerManager1 );
				_Project.AttachView( glControl1 );
				_Project.AttachView( ucRingManager1 );
				_Project.AttachView( ucTimingDependency1 );
				_Project.AttachView( ucLoggerAssignment1 );
				_Project.AttachView( ucSPUGViewCustomData1 );
				_Project.AttachView( ucFilterAndSearch1 );

				glControl1.ToolManager = _ToolManager;

				NotificationMgr.RegisterObserver( _Project as INotifyObserver );

				AppUtils.LogInfo( string.Format( "Opened project Guid: {0} Author: {1} Title: {2}", _Project.BlastHeader.Guid.ToString(), _Project.FileHeader.Author, _Project.FileHeader.Title ) );

				BlastContext.Context = _Project as IBlastContext;

				_ToolManager.EntityOwner = _Project;
				ucRingManager1.Project = _Project;
				ucTimingDependency1.Project = _Project;
				ucLoggerAssignment1.Project = _Project;
				ucISPalette1.Initialize( _Project.Resources, _Project.PickLists );

				ucSPUGViewCustomData1.Initialise( _Project, _ToolManager );
				ucFilterAndSearch1.Initialise( _Project, _ToolManager );
				ucRingViewControls1.Project = _Project;

				// Saved hole visibility is restored only when the file stored some, so older files
				// keep the manager's defaults.
				if ( _Project.UIDefaults.HoleVisibility != null )
					_Project.HoleVisibilityMgr.AssignData( _Project.UIDefaults.HoleVisibility );

				// The grid setting comes from the user preference rather than the file, and the
				// visibility manager is kept in step with the control.
				glControl1.ShowGrid = AppUtils.UserData.asBool( "General/ShowGrid", true );
				_Project.HoleVisibilityMgr.SetVisible( SPHoleVisibilityType.Grid, glControl1.ShowGrid );

				// The file name is assigned again after the read, so the data file manager ends up
				// holding the name that was opened.
				_Project.DataFileMgr.Filename = _FileName;
				SetFormCaption();
				SetModified();
				SetStatusSimple( string.Format( strResources.stOpenedFile, Path.GetFileName( _FileName ) ) );
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			UpdateEnableState();

			SetupViewports();
			// A saved viewport is restored when present; otherwise the view is zoomed to fit
			// everything.
			if ( _Project.UIDefaults.MainWindowState != null )
			{
				glControl1.Viewport.AssignData( _Project.UIDefaults.MainWindowState );
				// See UKUG-606. On .NET 4.7.1 AssignData does not call the virtual methods in the correct order.
				glControl1.ProjectionChanged();
				// After the viewport data is assigned, projection, viewport setup and clip planes
				// are recomputed in this order.
				glControl1.SetupViewport();
				glControl1.ResetClipPlanes();
			}
			else
			{
				glControl1.ZoomAll();
			}
			glControl1.InitialiseMouseReference();

			glControl1.Invalidate();

			// To stop spurious dirty flags appearing (to fix problems with loading older Blast files)...
			_Project.LayerManager.DataState.Clear( SPInvalidationSet.INVLD_MATBOUNDS );
			// These two invalidation flags are cleared after loading, so the file does not start
			// out marked as needing a rebuild.
			_Project.LayerManager.DataState.Clear( SPInvalidationSet.INVLD_EBSTIMINGOBJ );

			_Project.RefreshViews();

			// Ring manager tree state and ring view are restored after RefreshViews, so they apply
			// to views that already show the loaded data.
			if ( !string.IsNullOrEmpty( _Project.UIDefaults.RingManagerTreeState ) )
				ucRingManager1.TreeListViewState = _Project.UIDefaults.RingManagerTreeState;
			if ( _Project.UIDefaults.InRingView )
				EnterRingViewMode( _Project.RingByGuid( _Project.UIDefaults.RingViewId ), true );

			PopulateLayerCombo();
			// Here BlastContext.Context is the project set earlier in this method, so the distance
			// comes from the file's own default values.
			spinTargetRadius.Value = ( decimal )UnitsMgr.Convert( BlastContext.Context.SPDefaultValues.AutoConnectDist, UnitType.LengthSmall );

			// Track Basic open file info and settings
			AnalyticsService.Instance.TrackEvent( "FileOpened", GetFileInfoForAnalytics( _FileName ), null );

			AnalyticsService.Instance.TrackEvent( "Settings", GetSettingsInfoForAnalytics(), null );
		}

		// Save file.
		private void SaveFile()
		{
			AppUtils.LogInfo( "Begin saveFile() file name: " + _FileName );
			AppUtils.LogSession( "Begin save file name: " + _FileName );

			// Viewport, visibility manager, tree state and ring-view flag are copied into
			// UIDefaults before writing, and OpenFile restores them from there.
			_Project.DataFileMgr.Filename = _FileName;
			_Project.DataFileMgr.Thumbnail = glControl1.GetThumbnail();
			_Project.UIDefaults.MainWindowState = glControl1.Viewport;
			_Project.UIDefaults.HoleVisibility = _Project.HoleVisibilityMgr;
			_Project.UIDefaults.RingManagerTreeState = ucRingManager1.TreeListViewState;
			_Project.UIDefaults.InRingView = _RingViewItem != null;
			// Only a SPUGBasePlane ring-view item has a GlobalId to store; any other item, or no
			// ring view at all, stores Guid.Empty.
			_Project.UIDefaults.RingViewId = _RingViewItem is SPUGBasePlane ? ( _RingViewItem as SPUGBasePlane ).GlobalId : Guid.Empty;

			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// If the save throws, the exception propagates after the cursor is reset and the
				// dirty flag is left set.
				_Project.SaveFile();
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			// The dirty flag is cleared only after a successful write, and SetModified then
			// refreshes the modified indicator.
			_Project.IsDirty = false;
			SetModified();
			SetStatus( strResources.stFileSaved );

			AnalyticsService.Instance.TrackEvent( "FileSaved", GetFileInfoForAnalytics( _FileName ), null );
		}

		// Calls save file as appropriate.
		private bool CloseFile()
		{
			// With no project open there is nothing to save, so closing succeeds at once.
			if ( _Project == null )
				return true;

			AppUtils.LogInfo( "Begin CloseFile()" );
			// A Cancel from the save prompt aborts the close and leaves the project open.
			if ( CheckSave() == CheckSaveResult.Cancel )
				return false;

			CloseRingViewMode( false );
			ReleaseProject();

			_FileName = "";
			glControl1.RefreshViewImmediate();
			Invalidate();
			Refresh();
			// _FormClosing is raised while the form is refreshed after release, so the GL paint
			// and resize handlers skip work during this window; it is lowered again before
			// returning.
			_FormClosing = true;
			SetStatus( strResources.stFileClosed );
			SetFormCaption();
			SetModified();
			SaveBarLayout();
			UpdateEnableState();
			PopulateLayerCombo();
			_FormClosing = false;

			return true;
		}

		/// <summary>
		/// Returns Cancel if pending edits cannot be finished or the user cancels, NotSaved if the
		/// user declines to save, and Saved otherwise, which includes a clean or absent project; an
		/// optional message replaces the default prompt text.
		/// </summary>
		private CheckSaveResult CheckSave( string wishToSaveMsg = null )
		{
			if ( !FinishAllEdits() )
				return CheckSaveResult.Cancel;

			// Now check to see if we need to save the data.
			if ( _Project != null && _Project.IsDirty )
			{
				wishToSaveMsg = wishToSaveMsg ?? strResources.stWishToSave;
				switch ( MessageBoxEnh.Show( wishToSaveMsg, strResources.stConfirmation, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question ) )
				{
				case DialogResult.Yes:
					// Yes runs the Save menu handler and then reports Saved without checking what
					// that handler did.
					MnuFileSave_ItemClick( null, null );
					return CheckSaveResult.Saved;
				case DialogResult.No:
					// Declining to save discards the recovery file, so those changes are not
					// offered for recovery later.
					_Project.DataFileMgr.ClearRecoveryFile();
					return CheckSaveResult.NotSaved;
				case DialogResult.Cancel:
					return CheckSaveResult.Cancel;
				default:
					return CheckSaveResult.Cancel;
				}
			}
			return CheckSaveResult.Saved;
		}

		// Thread handler to load font edit.
		private void BackgroundWorker1_DoWork( object sender, DoWorkEventArgs e )
		{
			AppUtils.LogInfo( "Started loading fonts" );
			// Runs on the worker thread: it creates and initialises a FontEdit and disposes it at
			// once, keeping no result.
			using ( FontEdit fe = new FontEdit() )
			{
				fe.Properties.BeginInit();
				fe.Name = "fontEdit1";
				fe.Properties.EndInit();
			}
		}

		// tidy up.
		private void BackgroundWorker1_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
		{
			AppUtils.LogInfo( "Finished loading fonts" );
		}

		// run the first time the glControl1 has loaded.
		private void GlControl1_Load( object sender, System.EventArgs e )
		{
			// Setting _FormLoaded here enables the paint and resize handlers, which return early
			// until the control has loaded.
			_FormLoaded = true;
			glControl1.Perspective = START_IN_PERSPECTIVE;
			// We may not get another Resize event before the user starts working
			glControl1.SetupViewport();
			OutputOpenGLDetails( glControl1 );
		}

		private void GlControl1_Paint( object sender, System.Windows.Forms.PaintEventArgs e )
		{
			// Painting is skipped before the control has loaded and while the project is being
			// closed.
			if ( !_FormLoaded || _FormClosing )
				return ;
			glControl1.DoPaint();
		}

		/// <summary>
		/// This event function is called whenever the form changes size.
		/// </summary>
		private void GlControl1_Resize( object sender, System.EventArgs e )
		{
			// Don't do anything until we have had a chance to setup.
			if ( !_FormLoaded || _FormClosing )
				return ;
			glControl1.ResizeWindow();
			glControl1.Invalidate();
		}

		// Undo.
		private void MnuEditUndo_ItemClick( object sender, DevExpress.XtraBars.ItemClickEventArgs e )
		{
			if ( _Project == null )
				return ;

			// Clear up anything selected first.
			_Project.SelectNone();

			_Project.UndoManager.Undo();
			_Project.RefreshViews();

			// The palette is resynchronised with the project resources only while its dock is
			// visible.
			if ( dockISPalette.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible )
				ucISPalette1.Sync( _Project.Resources );

			UpdateEnableState();
			SetModified();

			// Posting an update notification lets registered observers, the project among them,
			// react to the changed state.
			NotificationMgr.PostNotification( new NotificationUpdate() );
		}

		// Redo.
		private void MnuEditRedo_ItemClick( object sender, DevExpress.XtraBars.ItemClickEventArgs e )
		{
			if ( _Project == null )
				return ;

			// Clear up anything selected first.
			_Project.SelectNone();

			_Project.UndoManager.Redo();
			_Project.RefreshViews();

			UpdateEnableState();
			SetModified();
			NotificationMgr.PostNotification( new NotificationUpdate() );
		}

		private void PopupMenuUndo_ItemClick( object sender, DevExpress.XtraBars.ItemClickEventArgs e )
		{
			if ( _Project == null )
				return ;

			// We need to undo the number of times stored in the tag.
			for ( int i = 0; i <= ( int )e.Item.Tag; i++ )
				_Project.UndoManager.Undo();

			_Project.RefreshViews();

			UpdateEnableState();

			NotificationMgr.PostNotification( new NotificationUpdate() );
		}

		private void PopupMenuUndoMenu_BeforePopup( object sender, CancelEventArgs e )
		{
			// Clear the list of previous menu items.
			popupMenuUndoMenu.ClearLinks();

			if ( _Project == null )
				return ;

			// Retrieve all Undo descriptions to populate the list.
			List<string> undoMsgs = _Project.UndoManager.AllUndoDescriptions();

			// Tags run 0, 1, 2 and so on, in the order that AllUndoDescriptions returns the
			// descriptions.
			int i = 0;
			foreach ( string x in undoMsgs )
			{
				DevExpress.XtraBars.BarItem barItem = new DevExpress.XtraBars.BarButtonItem( barManager1, x );
				barItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( PopupMenuUndo_ItemClick );
				barItem.Tag = i++;
				popupMenuUndoMenu.AddItem( barItem );
			}
		}

		private void MnuViewAll_ItemClick( object sender, DevExpress.XtraBars.ItemClickEventArgs e )
		{
			// Showing all layers and all holes changes only visibility; RefreshViews then redraws
			// with the new state.
			if ( _Project == null )
				return ;

			_Project.LayerManager.ShowAll();
			_Project.HoleVisibilityMgr.ShowAllHoles();

			_Project.RefreshViews();
		}

		private void MnuViewZoomAll_ItemClick( object sender, DevExpress.XtraBars.ItemClickEventArgs e )
		{
			// The zoom handlers act on the tool manager's edit view without checking whether a
			// project is open.
			_ToolManager.EditView.ZoomAll();
		}

		private void MnuViewZoomIn_ItemClick( object sender, DevExpress.XtraBars.ItemClickEventArgs e )
		{
			_ToolManager.EditView.ZoomIn();
		}

		private void MnuViewZoomOut_ItemClick( object sender, DevExpress.XtraBars.ItemClickEventArgs e )
		{
			_ToolManager.EditView.ZoomOut();
		}

		private void MnuViewUndoZoom_ItemClick( object sender, DevExpress.XtraBars.ItemClickEventArgs e )
		{
			_ToolManager.EditView.UndoZoom();
		}

		private void mnuViewPlanView_ItemClick( object sender, DevExpress.XtraBars.ItemClickEventArgs e )
		{
			// The plan view is redrawn at once rather than waiting for the next paint.
			glControl1.SetViewPlanSkew();
			glControl1.RefreshViewImmediate();
		}

		/// <summary>
		/// Returns an empty dictionary when no project is open; otherwise it adds the upper-cased
		/// extension and the size of a file that exists, plus the application version recorded in
		/// the file header.
		/// </summary>
		private IDictionary<string, string> GetFileInfoForAnalytics( string filePath = null )
		{
			var dataBuilder = new AnalyticsDataBuilder();

			if (_Project != null)
			{
				// File info
				filePath = filePath?.Trim();
				if (!string.IsNullOrEmpty( filePath ))
				{
					try
					{
						// Get file size in bytes
						var _FileInfo = new FileInfo( filePath );
						if (_FileInfo.Exists)
						{
							dataBuilder.Add( "FileExtension", _FileInfo.Extension?.ToUpper() );

							// Numerous Data Bucket ranges for this analytics, refer to function for logic of the buckets
							dataBuilder.AddAmountOfBytes( "FileSize", _FileInfo.Length );
						}
					}
					catch { } // Do nothing - Avoid possible race-case exception
				}
				
				// The header is cast to FileHeader; if it is another type, the version value
				// passed is null.
				dataBuilder.Add( "FileCreatedWithApplicationVersion", ( _Project.FileHeader as FileHeader )?.ApplicationVersion );
			}

			return dataBuilder.ToDictionary();
		}

		private IDictionary<string, string> GetSettingsInfoForAnalytics()
		{
			// Each call adds one setting, read from its preference node and key; with no project
			// open the dictionary stays empty.
			var dataBuilder = new SettingsAnalyticsDataBuilder();

			if ( _Project != null )
			{
				// General
				dataBuilder.Add( "Language", LocalizationMgr.CurrentCultureDisplayName );
				dataBuilder.Add( "MeasurementSystem", UnitsMgr.IsMetric ? "Metric" : "Imperial" );
				dataBuilder.AddUserDataBool( "General", "AdvancedSound" );
				dataBuilder.AddUserDataBool( "General", "BlackBackground" );
				dataBuilder.AddUserDataBool( "General", "ComPortFullList" );
				dataBuilder.AddUserDataBool( "General", "Full3DRotate" );
				dataBuilder.AddUserDataBool( "General", "FullDXFBlocks" );
				dataBuilder.AddUserDataBool( "General", "MouseWheelZoom" );
				dataBuilder.AddUserDataBool( "General", "ShowAlerts" );
				dataBuilder.AddUserDataBool( "General", "ShowHints" );
				dataBuilder.AddUserDataBool( "General", "ShowProgramStartup" );
				dataBuilder.AddUserDataBool( "General", "SnapObjects" );
				dataBuilder.AddUserDataBool( "General", "SnapSelectedOnly" );
				dataBuilder.AddUserDataBool( "General", "UseLayerColors" );
				dataBuilder.AddUserDataBool( "General", "UseSound" );

				// Loading Chart
				dataBuilder.AddEnum<LoadDiaShowPosition>( "LoadingChart", "ExplPosition" );
				dataBuilder.AddEnum<LoadDiaShowPosition>( "LoadingChart", "InitSysPosition" );
				dataBuilder.AddEnum<LoadDiaShowPosition>( "LoadingChart", "InterceptPosition" );
				dataBuilder.AddEnum<LoadDiaShowPosition>( "LoadingChart", "RLPosition" );
				dataBuilder.AddUserDataBool( "LoadingChart", "ShowDiameter" );
				dataBuilder.AddUserDataBool( "LoadingChart", "ShowGrade" );
				dataBuilder.AddUserDataBool( "LoadingChart", "ShowHoleID" );
				dataBuilder.AddUserDataBool( "LoadingChart", "ShowPowderFactor" );
				dataBuilder.AddUserDataBool( "LoadingChart", "ShowWater" );

				// Recovery
				dataBuilder.AddUserDataBool( "Recovery", "AutoRecovery" );
				dataBuilder.AddUserDataInteger( "Recovery", "MaxBackupCopies" );
				dataBuilder.AddUserDataInteger( "Recovery", "Interval" );

				// Timing
				dataBuilder.AddUserDataBool( "DefaultValues", "AutoTieConnect" );
				dataBuilder.AddUserDataBool( "DefaultValues", "AutoFlipTies" );
				dataBuilder.AddUserDataBool( "DefaultValues", "UseColorTies" );
				dataBuilder.AddUserDataInteger( "DefaultValues", "EBSModel" );
				dataBuilder.AddUserDataBool( "DefaultValues", "EBSUseNotionalCoords" );
				dataBuilder.AddUserDataBool( "DefaultValues", "AllowMultiTieConnect" );
				dataBuilder.AddUserDataBool( "SPDesignData", "EBSApplyIDsAndDelaysFromUploads" );
				dataBuilder.AddUserDataDouble( "SPDesignData", "EBSInterDeckDelay1" );
				dataBuilder.AddUserDataDouble( "SPDesignData", "EBSIntraDeckDelay1" );
				dataBuilder.AddUserDataDouble( "SPDesignData", "EBSMaxFiringTime" );
				dataBuilder.AddUserDataBool( "SPDesignData", "EBSSupportIkon2Dets" );
				dataBuilder.AddUserDataBool( "SPDesignData", "EBSSupportReload" );
				dataBuilder.AddUserDataBool( "SPDesignData", "EBSMarkManualTimes" );
				dataBuilder.AddUserDataBool( "SPDesignData", "EBSStrataTiming" );
				dataBuilder.AddUserDataBool( "SPDesignData", "PREF_EBSSUBMSTIMES" );
				dataBuilder.AddUserDataBool( "SPDesignData", "LockDesign" );
				dataBuilder.AddUserDataBool( "SPDesignData", "PackagedPrimers" );
				dataBuilder.AddUserDataBool( "SPDesignData", "ShowFirstTimeOnly" );
				dataBuilder.AddUserDataBool( "SPDesignData", "UseBackfillTolerance" );
				dataBuilder.AddUserDataBool( "SPDesignData", "UseNomTimesOnly" );
				dataBuilder.AddUserDataBool( "SPDesignData", "EBSUseOffsets" );
				dataBuilder.AddUserDataBool( "SPDesignData", "UsePrimerWeight" );

				// Remote Reinforcing
				dataBuilder.AddUserDataBool( "SPDesignData", RMSelectorMgr.PREF_USEPILLOWDECKS );
				dataBuilder.AddUserDataDouble( RMLibraryMgr.PREF_NODENAME, RMSelectorMgr.PREF_INHOLEWASTE );
				dataBuilder.AddUserDataDouble( RMLibraryMgr.PREF_NODENAME, RMSelectorMgr.PREF_MAXPRIMERSTANDOFF );
				dataBuilder.AddUserDataDouble( RMLibraryMgr.PREF_NODENAME, RMSelectorMgr.PREF_SURFACEMINTAIL );
				dataBuilder.AddUserDataDouble( RMLibraryMgr.PREF_NODENAME, RMSelectorMgr.PREF_SURFACEWASTE );

				// Exception Settings
				dataBuilder.AddUserDataDouble( SPUserSettings.PREF_NODENAME3, SPUserSettings.PREF_ExceptionLoadingTolerance );
				dataBuilder.AddUserDataBool( SPUserSettings.PREF_NODENAME3, SPUserSettings.PREF_ExceptionRechargeInDays );
				dataBuilder.AddUserDataDouble( SPUserSettings.PREF_NODENAME3, SPUserSettings.PREF_ExceptionRechargeMax );
				dataBuilder.AddUserDataDouble( SPUserSettings.PREF_NODENAME3, SPUserSettings.PREF_ExceptionRechargeMin );
				dataBuilder.AddUserDataDouble( SPUserSettings.PREF_NODENAME3, SPUserSettings.PREF_ExceptionPowderFactorMax );
				dataBuilder.AddUserDataDouble( SPUserSettings.PREF_NODENAME3, SPUserSettings.PREF_ExceptionPowderFactorMin );
			}

			return dataBuilder.ToDictionary();
		}

		private void TrackUpdates()
		{
			try
			{
				// The current version is stored before the comparison, so each update or downgrade
				// is reported only on the first run after it.
				var previousVersion = CommonUtils.GetVersionAtLastRun();

				var currentVersion = new Version( Application.ProductVersion );
				CommonUtils.UpdateVersionAtLastRun( currentVersion );

				// A null previous version means no version was ever stored, so the run is reported
				// as first use.
				if ( previousVersion == null )
				{
					// UpdateVersionAtLastRun was not called before
					AnalyticsService.Instance.TrackEvent( "ApplicationFirstUse", null, null );
				}
				else
				{
					var properties = new Dictionary<string, string>()
					{
						{ "PreviousApplicationVersion", previousVersion.ToString() }
					};

					// Equal versions send no event; only an update or a downgrade is tracked, each
					// with the previous version attached.
					if ( previousVersion < currentVersion )
					{
						AnalyticsService.Instance.TrackEvent( "ApplicationUpdated", properties, null );
					}
					else if ( previousVersion > currentVersion )
					{
						AnalyticsService.Instance.TrackEvent( "ApplicationDowngraded", properties, null );
					}
				}
			}
			catch { } // Do nothing - Avoid possible update race-case exception
		}

		private void SetNotificationWindow()
		{
			// The notifier is created once and then reused; later calls change nothing.
			if ( _TaskbarNotifier == null )
			{
				// The same colour is given for both the background and the close bitmap.
				var background = Color.FromArgb( 255, 0, 255 );
				_TaskbarNotifier = new TaskbarNotifier();
				_TaskbarNotifier.SetBackgroundBitmap( background );
				_TaskbarNotifier.SetCloseBitmap( background, new Point( 306, 40 ) );
				_TaskbarNotifier.TitleRectangle = new Rectangle( 40 + 136, 34, 70 + 55, 28 );
				_TaskbarNotifier.ContentRectangle = new Rectangle( 8 + 112, 63, 167 + 16, 50 );
				_TaskbarNotifier.CloseClickable = true;
			}
		}

		private void ShowNotification( string title, string msg )
		{
			// Makes sure the notifier exists before its Visible state is read.
			SetNotificationWindow();

			// I don't show anymore notifications while showing a previous one...
			if ( _TaskbarNotifier.Visible )
				return ;

			// Nothing is shown, and no caption or time is recorded, when no parent control has
			// been set.
			if ( _TaskbarNotifierParent != null )
			{
				// Position notification window bottom right corner of parent.
				Point pt = _TaskbarNotifierParent.PointToScreen( new Point( _TaskbarNotifierParent.ClientRectangle.Right, _TaskbarNotifierParent.ClientRectangle.Bottom ) );

				// The last caption, message and time are kept so the notification can be referred
				// to later, and the time drives the tick handler's timeout.
				_LastTaskbarNotifierCaption = title;
				_LastTaskbarNotifierMessage = msg;
				_LastTaskbatNotifierTime = DateTime.Now;

				// Show the new window.
				_TaskbarNotifier.Show( title, msg, 500, 3000, 500, pt );
				barButtonNotification.Enabled = true;
				// The timer keeps the notification button enabled until the tick handler sees that
				// the time limit has passed.
				timerNotificationMsg.Enabled = true;
			}
		}

		private void TimerNotificationMsg_Tick( object sender, EventArgs e )
		{
			// After 3 minutes..
			if ( DateTime.Now.Subtract( _LastTaskbatNotifierTime ).TotalSeconds > 180 )
			{
				// Switch off timer.
				timerNotificationMsg.Enabled = false;
				// Disable the notification messages again.
				barButtonNotification.Enabled = false;
			}
		}
	}
}
