/*
 * Menu and help handlers for the custom profile editor form, which bring profile geometry into the
 * form's `_Project` and convert what is already there. DXF, CSV, XML and radius-editor input all
 * follow the same path: build an `SPTCustomProfileObject`, put it on the IrregularProfile layer,
 * add it to the project and record it for undo between `BeginTransaction` and `CommitTransaction`.
 * After that the views are refreshed and zoomed. The recent-files helpers keep `_MRUFiles`
 * newest-first and drop missing files before the File menu shows them. The print callbacks draw
 * the project and, when it is shown, the grid.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using Calnoza.Utils;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using QuateLio;
using Galmevo.EVLibrary;
using Galmevo.SPReporting;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Forms;
using Galmevo.SPTunnels.Imports.DXF;
using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels.Forms
{
    public partial class frmCustomProfileEditor : DevExpress.XtraEditors.XtraForm, Calnoza.WinForms.IFormTranslationCheck, ISynchronizeInvoke, INotifyObserver
    {
        /// <summary>
        /// Imports a DXF file in one of two ways. If the reader reports exactly one entity, the
        /// first line-type polyline or circle becomes an editable profile. Any other count, zero
        /// included, copies every polyline and circle onto the IrregularProfileBackground layer
        /// instead. The options dialog can cancel the import after a file has been chosen.
        /// </summary>
        private void mnuFileImportDXF_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string fullname;

            using (OpenFileDialog dial = new OpenFileDialog())
            {
                // The dialog opens in the folder stored under Files/LastFilePath, and an empty
                // string is passed when no such value is stored.
                dial.InitialDirectory = AppUtils.UserData.asString("Files/LastFilePath", "");
                dial.RestoreDirectory = true;
                dial.DefaultExt = "dxf";
                dial.Filter = QuateLio.Utilities.BuildFilter(strResources.stDxfFiles, "*.dxf");
                if (dial.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                fullname = dial.FileName;
            }

            bool fBlockEntity;
            double dblRadiusTolerance;
            if (Galmevo.SPTunnels.Imports.DXF.frmDXFImportOptions.Execute(this, out fBlockEntity, out dblRadiusTolerance) == false)
            {
                return;
            }

            // The file is first read into a separate `SPTProfileOwner`, so nothing reaches
            // `_Project` until the entities have been checked below.
            SPTProfileOwner profileOwner = new SPTProfileOwner();

            int entitiesAdded;
            int entitiesInPlan;
            int skipped;
            // The option chosen in the dialog selects which DXF reader is used. Both readers fill
            // `profileOwner` and report the same three counts, and both are given a final factor
            // of 1.
            if (fBlockEntity == true)
            {
                SPDxfReader.ReadDXF(fullname, profileOwner, out entitiesAdded, out entitiesInPlan, out skipped, 1d);
            }
            else
            {
                string exceptionMessage;
                Galmevo.SPCommon.Imports.DXF.SPnetDxfReader.ReadDXF(fullname, profileOwner, false, false, null, out entitiesAdded, out entitiesInPlan, out skipped, out exceptionMessage, 1d);
            }

            SPTCustomProfileObject profile = null;
            if (entitiesAdded == 1)
            {
                //Convert polyline to SPTCustomProfileObject
                foreach (BaseEntity entity in profileOwner.Entities())
                {
                    // A polyline of type `Points` is skipped, because it holds loose points rather
                    // than a connected outline.
                    if (entity is PolylineClass && (entity as PolylineClass).PolylineType != PolylineClassType.Points)
                    {
                        profile = new SPTCustomProfileObject();
                        profile.CoordsList.AddRange((entity as PolylineClass).CoordsList);
                        break;
                    }
                    else if (entity is CircleClass)
                    {
                        //Convert Circle to polyline with 40 edges
                        int Max_Edges = 40;
                        profile = new SPTCustomProfileObject();

                        for (int i = 0; i < Max_Edges; i++)
                        {
                            // The 40 vertices are spaced 2π/40 apart, which is 9 degrees. Only the
                            // radius is used, so the outline is centred on the origin at z = 0.
                            // For example, i = 0 gives (0, r) and i = 10 gives angle π/2, so
                            // sin(-π/2) = -1 and the vertex is (-r, 0). The points therefore start
                            // at the top and run anticlockwise.
                            double angle = i * 2.0 * Math.PI / Max_Edges;
                            profile.CoordsList.Add(new T3DVector((entity as CircleClass).Radius * Math.Sin(-angle),
                                                                    (entity as CircleClass).Radius * Math.Cos(-angle), 0));
                        }
                        break;
                    }
                }

                // The single entity read was neither a polyline nor a circle, so no profile was
                // built and nothing is added.
                if (profile == null)
                {
                    XtraMessageBox.Show(strResources.stNoPolygonsInDxf);
                    return;
                }

                _Project.UndoManager.BeginTransaction(Galmevo.SPTunnels.Properties.strResources.stImportDxfProfile);

                //Fill the default details
                profile.PrepareEndPoints();
                profile.Layer = _Project.LayerManager.LayerByID((int)SPT_LayerType.IrregularProfile);
                _Project.AddEntity(profile, false);
                _Project.UndoManager.MarkForAddUndo(profile);
                profile.InvalidateDisplay();
                _Project.UndoManager.CommitTransaction();
            }
            else
            {
                //Import everything on the IrregularProfileBackground layer.
                _Project.UndoManager.BeginTransaction(strResources.stImportDxfProfile);
                foreach (BaseEntity entity in profileOwner.Entities())
                {
                    if ((entity is PolylineClass && (entity as PolylineClass).PolylineType != PolylineClassType.Points) || entity is CircleClass)
                    {
                        // The entity is cloned before it is added, so the project never shares an
                        // object with the temporary `profileOwner`.
                        BaseEntity newEntity = (BaseEntity)entity.Clone();
                        newEntity.Layer = _Project.LayerManager.LayerByID((int)SPT_LayerType.IrregularProfileBackground);
                        _Project.AddEntity(newEntity, false);
                        _Project.UndoManager.MarkForAddUndo(newEntity);
                    }
                }
                _Project.UndoManager.CommitTransaction();
            }

            // Both branches end here, so the views refresh and zoom to extents after either kind
            // of DXF import.
            _Project.RefreshViews();
            glControl1.ZoomAll();            
        }

        /// <summary>
        /// Imports text data. The dialog can return a polyline, a list of loose points, or both.
        /// Each non-empty result is added in its own undo transaction, so one import can leave two
        /// undo steps.
        /// </summary>
        private void mnuFileImportCSV_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EVPolyline polyline;
            List<T3DVector> points;
            if (Galmevo.SPTunnels.Imports.frmTextImportDialog.Execute(this, out polyline, out points) == false)
            {
                return;
            }

            if (polyline != null && polyline.CoordsList.Count > 0)
            {
                _Project.UndoManager.BeginTransaction(strResources.stImportCsvProfile);
                SPTCustomProfileObject profile = new SPTCustomProfileObject();
                profile.Layer = _Project.LayerManager.LayerByID((int)SPT_LayerType.IrregularProfile);
                profile.CoordsList.AddRange(polyline.CoordsList);

                //Fill the default details
                profile.PrepareEndPoints();
                _Project.AddEntity(profile, false);
                _Project.UndoManager.MarkForAddUndo(profile);
                profile.InvalidateDisplay();

                _Project.UndoManager.CommitTransaction();
            }

            if (points != null && points.Count > 0)
            {
                _Project.UndoManager.BeginTransaction(strResources.stImportCsvProfile);
                foreach (T3DVector p in points)
                {
                    // Each loose point becomes a separate `PointClass` on the IrregularProfile
                    // layer, not part of a profile outline.
                    PointClass newPoint = new PointClass(p, _Project.LayerManager.LayerByID((int)SPT_LayerType.IrregularProfile));
                    _Project.AddEntity(newPoint, false);
                    _Project.UndoManager.MarkForAddUndo(newPoint);
                    newPoint.InvalidateDisplay();
                }
                _Project.UndoManager.CommitTransaction();
            }

            _Project.RefreshViews();
            glControl1.ZoomAll();
        }

        /// <summary>
        /// Imports an XML file through `SPIredesInterface`. A line table is tried first and the
        /// point table is read only when that comes back null or empty. If both are null or empty,
        /// a message is shown and nothing is added.
        /// </summary>
        private void mnuFileImportXML_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string fullname;

            using (OpenFileDialog dial = new OpenFileDialog())
            {
                dial.InitialDirectory = AppUtils.UserData.asString("Files/LastFilePath", "");
                dial.RestoreDirectory = true;
                dial.DefaultExt = "XML";
                dial.Filter = QuateLio.Utilities.BuildFilter(strResources.stXmlFiles, "*.XML");
                if (dial.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                fullname = dial.FileName;
            }

            List<T3DVector> points = SPIredesInterface.ReadLineTable(fullname);
            if (points == null || points.Count == 0)
            {
                points = SPIredesInterface.ReadPointTable(fullname);
                if (points == null || points.Count == 0)
                {
                    XtraMessageBox.Show(strResources.stNoLineTableInFile);
                    return;
                }
            }
            
            _Project.UndoManager.BeginTransaction(strResources.stImportXmlProfile);
            SPTCustomProfileObject profile = new SPTCustomProfileObject();
            profile.Layer = _Project.LayerManager.LayerByID((int)SPT_LayerType.IrregularProfile);
            // Whichever table was read supplies the profile's vertices in file order.
            profile.CoordsList.AddRange(points);

            //Fill the default details
            profile.PrepareEndPoints();
            _Project.AddEntity(profile, false);
            _Project.UndoManager.MarkForAddUndo(profile);
            profile.InvalidateDisplay();
            _Project.UndoManager.CommitTransaction();

            _Project.RefreshViews();
            glControl1.ZoomAll();
        }

        /// <summary>
        /// The radius editor returns a finished profile, so only its layer is set here.
        /// `PrepareEndPoints` is not called on this path.
        /// </summary>
        private void mnuToolsProfileRadiusEditor_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SPTCustomProfileObject profile;
            if (Galmevo.SPTunnels.RadiusEditor.frmRadiusEditor.Execute(this, out profile) == true)
            {
                _Project.UndoManager.BeginTransaction(strResources.stImportCustomRadiusProfile);
                profile.Layer = _Project.LayerManager.LayerByID((int)SPT_LayerType.IrregularProfile);
                _Project.AddEntity(profile, false);
                _Project.UndoManager.MarkForAddUndo(profile);
                profile.InvalidateDisplay();
                _Project.UndoManager.CommitTransaction();

                _Project.RefreshViews();
                glControl1.ZoomAll();
            }
        }

        /// <summary>
        /// Works the same way as the profile radius editor handler, using the segment editor dialog
        /// and the same undo caption.
        /// </summary>
        private void mnuToolsRadiusSegmentEditor_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SPTCustomProfileObject profile;
            if (Galmevo.SPTunnels.RadiusEditor.frmRadiusSegmentEditor.Execute(this, out profile) == true)
            {
                _Project.UndoManager.BeginTransaction(strResources.stImportCustomRadiusProfile);
                profile.Layer = _Project.LayerManager.LayerByID((int)SPT_LayerType.IrregularProfile);
                _Project.AddEntity(profile, false);
                _Project.UndoManager.MarkForAddUndo(profile);
                profile.InvalidateDisplay();
                _Project.UndoManager.CommitTransaction();

                _Project.RefreshViews();
                glControl1.ZoomAll();
            }

        }

        /// <summary>
        /// Opens the form's help topic when a help provider is configured. `Handled` is set even
        /// when no provider exists, so the request is not passed on.
        /// </summary>
        private void frmCustomProfileEditor_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (AppUtils.Help_Provider != null)
            {
                Help.ShowHelp(this, AppUtils.Help_Provider.HelpNamespace, HelpNavigator.TopicId, 1088.ToString());
            }
            hlpevent.Handled = true;
        }

        /// <summary>
        /// Setting `Cancel` stops the title-bar help button from entering its default help-cursor
        /// mode. The topic is shown directly instead, as in the F1 handler.
        /// </summary>
        private void frmCustomProfileEditor_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            if (AppUtils.Help_Provider != null)
            {
                Help.ShowHelp(this, AppUtils.Help_Provider.HelpNamespace, HelpNavigator.TopicId, 1088.ToString());
            }
            e.Cancel = true;
        }

        /// <summary>
        /// Moves `name` to the front of `_MRUFiles` and keeps the list from growing past
        /// `MAX_RECENT_FILES`.
        /// </summary>
        private void AddToMostRecentFiles(string name)
        {
            // `GetTempPath` returns a path ending in a separator, so `GetDirectoryName` strips
            // that separator to give the temp folder itself. Only files directly in that folder
            // are matched. Files in its subfolders are still recorded.
            string tempDir = Path.GetDirectoryName(Path.GetTempPath());
            //if file is in temp directory, don't add it to recent list
            if (string.Equals(Path.GetDirectoryName(name), tempDir, System.StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // Existing entries are compared with `==`, which is ordinal and case-sensitive.
            // Matches are removed so the file appears only once, at the front.
            for (int index = 0; index < _MRUFiles.Count; index++)
            {
                if (_MRUFiles[index] == name)
                    _MRUFiles.RemoveAt(index);
            }

            //if exceed MAX RECCENT files, remove the last file
            if (_MRUFiles.Count >= MAX_RECENT_FILES)
            {
                _MRUFiles.RemoveAt(_MRUFiles.Count - 1);
            }

            _MRUFiles.Insert(0, name);
        }

        /// <summary>
        /// Removes entries whose file no longer exists, so the menu lists only files that can still
        /// be opened.
        /// </summary>
        private void CheckMostRecentFiles()
        {
            if (_MRUFiles.Count == 0)
                return;

            // The loop walks backwards so that `RemoveAt` shifts only entries that have already
            // been checked.
            for (int index = _MRUFiles.Count - 1; index >= 0; index--)
            {
                if (!File.Exists(_MRUFiles[index]))
                    _MRUFiles.RemoveAt(index);
            }
        }

        /// <summary>
        /// Adds one display string per `_MRUFiles` entry, in the same order, so a menu index maps
        /// to the same index in `_MRUFiles`. Each path is shortened to 50 characters for display
        /// only.
        /// </summary>
        private void PopulateMRUList(BarListItem list)
        {
            list.Strings.Clear();
            foreach (string name in _MRUFiles)
            {
                list.Strings.Add(CalnozaUtils.LimitFilePathToNChars(name, 50));
            }
        }

        /// <summary>
        /// Runs when the File menu asks for its items, so the recent-files list is pruned and
        /// rebuilt every time it is shown.
        /// </summary>
        private void mnuFile_GetItemData(object sender, EventArgs e)
        {
            CheckMostRecentFiles();
            PopulateMRUList(mnuFileRecentFiles);
        }

        /// <summary>
        /// Both menu commands call the same conversion.
        /// </summary>
        private void mnuToolsUseSelectedAsProfile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            UseSelectedAsProfile();
        }

        private void mnuToolsConvertPolylineToProfile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            UseSelectedAsProfile();
        }

        /// <summary>
        /// Replaces the single selected polyline with an `SPTCustomProfileObject` built from its
        /// vertices. The selection must hold exactly one object, and that object must be a polyline
        /// with at least 3 vertices. Otherwise an error notification is posted and the project is
        /// left unchanged.
        /// </summary>
        private void UseSelectedAsProfile()
        {
            if (_Project == null)
            {
                return;
            }

            if (_Project.SelectionCount != 1)
            {
                NotificationMgr.PostNotification(new NotificationInformError(strResources.stOnlySelectOneObject));
                return;
            }

            PolylineClass polyline = null;
            foreach (BaseEntity entity in _Project.Selected())
            {
                // A polyline with no coordinates is passed over here. Since exactly one object is
                // selected, this leaves `polyline` null, and the "no polyline selected" notice
                // follows.
                if (entity is PolylineClass && (entity as PolylineClass).CoordsList.Count > 0)
                {
                    polyline = entity as PolylineClass;
                    break;
                }
            }

            if (polyline == null)
            {
                NotificationMgr.PostNotification(new NotificationInformError(strResources.stNoPolylineSelected));
                return;
            }

            if (polyline.CoordsList.Count < 3)
            {
                NotificationMgr.PostNotification(new NotificationInformError(strResources.stPolylineNotEnoughPoints));
                return;
            }

            SPTCustomProfileObject profile = new SPTCustomProfileObject();
            profile.CoordsList.AddRange(polyline.CoordsList);
            profile.PrepareEndPoints();
            profile.Layer = _Project.LayerManager.LayerByID((int)SPT_LayerType.IrregularProfile);
            // The transaction starts after the profile is built and before the original polyline
            // is deleted. Adding the profile and deleting the polyline therefore form one undo
            // step, and undoing it restores the polyline.
            _Project.UndoManager.BeginTransaction(strResources.stConvertPolylineToProfile);

            _Project.AddEntity(profile, false);
            _Project.UndoManager.MarkForAddUndo(profile);
            profile.InvalidateDisplay();
            polyline.Delete(true, false);

            _Project.UndoManager.CommitTransaction();
            // The whole project is invalidated because an entity was both added and removed. Both
            // the project and the form are then marked modified.
            _Project.Invalidate(SPInvalidationSet.INVLD_ALL);
            _Project.RefreshViews();
            _Project.SetModified();
            SetModified();
        }

        /// <summary>
        /// This and the conversion handlers below each hand one conversion to `_Project` and then
        /// refresh the views so the result appears.
        /// </summary>
        private void mnuConvertObjectsToPoints_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.ConvertToPoints(true);
            _Project.RefreshViews();
        }

        private void mnConvertObjectsToGroupOfPoints_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.ConvertToGroupPoints(true);
            _Project.RefreshViews();
        }

        private void mnuConvertObjectsToPolylines_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.FormPolyline(PolylineClassType.Polyline, true);
            _Project.RefreshViews();
        }

        private void mnuConvertObjectsToPolygon_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.FormPolyline(PolylineClassType.Polygon, true);
            _Project.RefreshViews();
        }

        private void mnuConvertCirclesToPolygons_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.ConvertCirclesToPolygons(true);
            _Project.RefreshViews();
        }

        private void mnuConvertPolygonsToPolylines_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.ConvertPolygonsToPolylines();
            _Project.RefreshViews();
        }

        private void mnuConvertPolylinesToPolygons_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.ConvertPolylinesToPolygons();
            _Project.RefreshViews();
        }

        /// <summary>
        /// The `viewport` and `entityOwner` arguments are not used to choose what is drawn. The
        /// whole of `_Project` is rendered into the given bounds at the given scale.
        /// </summary>
        public void PrintRenderBeta(Graphics gr, Rectangle marginBounds, IScalePrintViewport viewport, IEntityOwner entityOwner, float pixelPerM)
        {
            _Project.PrintRender(gr, marginBounds, viewport, pixelPerM);
        }

        /// <summary>
        /// Before the entities are printed, the grid is drawn onto the page only when it is
        /// currently visible on screen.
        /// </summary>
        public void BeforePrintRenderBeta(Graphics gr, RectangleF rect, IScalePrintViewport viewport, float textSize, int logoHeight, bool screenPrint, int startY)
        {
            if (glControl1.ShowGrid)
            {
                glControl1.PrintGrid(gr, rect, glControl1);
            }
        }

        /// <summary>
        /// Nothing is drawn after the entities.
        /// </summary>
        public void AfterPrintRenderBeta(Graphics gr, RectangleF rect, IScalePrintViewport viewport, float textSize, int logoHeight, bool screenPrint, int startY)
        {
        }

        /// <summary>
        /// Disposes `components` only for an explicit dispose, and only when it exists. The base
        /// class then does its own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
