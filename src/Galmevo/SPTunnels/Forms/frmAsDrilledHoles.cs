/*
 * Lets the user match as-drilled hole data against one blast's design holes in a 3D view, then
 * writes the result back into that blast. Execute creates the form and calls SetBlast, which fills
 * the private _Owner with copies of the blast's design holes, existing as-drilled holes and
 * profile, all moved into tunnel coordinates. The Load handler then wires the tool manager, views
 * and hole-type checkboxes to that owner, and the import handlers add new entities to it under the
 * owner's own undo manager. Closing sets the dialog result from the owner's dirty flag, and only
 * an OK result makes Execute transform the edits back and commit them to the blast as one undoable
 * step. SetBlast must run before Load, because SetViewport reads _Project.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calnoza.Utils;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Properties;
using Galmevo.SPTunnels.Classes;
using QuateLio;
using Galmevo.EVLibrary.Entities;
using Galmevo.IREDES;
using SHOTPlus.Services;

namespace Galmevo.SPTunnels.Forms
{
    public partial class frmAsDrilledHoles : XtraForm, INotifyObserver, IFormTranslationCheck
    {
        /// <summary>
        /// Runs the dialog modally and returns true only when the changes were accepted. OK can
        /// only come from FormClosing, when the owner is dirty and the user answers Yes. Design
        /// holes get their deviation data replaced, and as-drilled entities created during this
        /// session are converted back to blast coordinates and added to the blast. Entities flagged
        /// Existing came from blast.AsDrilled in SetBlast and are skipped, so they are not added a
        /// second time. Everything goes into one undo transaction on the blast.
        /// </summary>
        public static bool Execute(IWin32Window parent, SPTBlast blast)
        {
            using (frmAsDrilledHoles frm = new frmAsDrilledHoles())
            {
                frm.SetBlast(blast);
                if (frm.ShowDialog(parent) == DialogResult.OK)
                {
                    blast.UndoManager.BeginTransaction(strResources.stImportAsDrilledEntities);
                    // Same call as in SetBlast, so that TunnelCoordinates.Transform matches this
                    // blast's coordinates before InvTransform uses it below.
                    blast.Project.TunnelCoordinates.GetValidTransform(blast.BlastCoordinates);
                    foreach (BaseEntity en in frm._Owner.Entities())
                    {
                        if (en is SPTSimpleHole hole)
                        {
                            blast.UndoManager.MarkForEditUndo(hole.Hole);
                            // With no as-drilled data there is nothing to convert, so the null
                            // goes straight to AddHoleDeviationData.
                            if (hole.AsDrilled == null)
                            {
                                hole.Hole.AddHoleDeviationData(hole.AsDrilled);
                            }
                            else
                            {
                                // SetBlast moved the as-drilled data into tunnel coordinates with
                                // Transform, so InvTransform brings it back to the blast's frame
                                // before it is stored on the design hole.
                                hole.Hole.AddHoleDeviationData(hole.AsDrilled.InvTransform(blast.Project.TunnelCoordinates.Transform));
                            }
                            blast.IsDirty = true;
                        }
                        else if (en is SPTAsDrilled asDrilled && !asDrilled.Existing)
                        {
                            // Converts the entity's data back from the dialog's tunnel coordinates
                            // before the entity is moved into the blast.
                            asDrilled.AsDrilled.AssignData(asDrilled.AsDrilled.InvTransform(blast.Project.TunnelCoordinates.Transform),
                                UndoManager.AssignDataType.Clone);
                            en.Layer = null;
                            // The entity leaves the dialog owner's as-drilled layer and goes onto
                            // the blast layer with ID 41 before being added to the blast.
                            en.Layer = blast.LayerManager.LayerByID(41);
                            blast.AddEntity(en, false);
                            blast.UndoManager.MarkForAddUndo(en);
                        }
                    }
                    blast.UndoManager.CommitTransaction();
                    blast.RefreshViews();
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Holds every entity edited in this dialog and has its own undo manager, so edits stay
        /// local until Execute copies them into the blast.
        /// </summary>
        private readonly AsDrilledEntityOwner _Owner = new AsDrilledEntityOwner();
        private readonly ToolManager _ToolManager = new ToolManager();

        private SPTProject _Project;
        private SPTBlast _Blast;
        /// <summary>
        /// Distance along the tunnel line taken from the blast coordinates; SetViewport uses it to
        /// find the point whose direction sets the view.
        /// </summary>
        private double _DistanceAlong;
        private bool _IsDirty;
        /// <summary>
        /// Set by the GL control's Load event; Paint and Resize do nothing until the viewport has
        /// been set up there.
        /// </summary>
        private bool _FormLoaded;
        /// <summary>
        /// Set by GetNumTranslationViews; Load and FormClosing return at once while it is true, so
        /// a translation check opens the form without data or observers.
        /// </summary>
        private bool _TransCheck;
        private readonly UserInterfacePrefsMgr _UIPrefs;

        public frmAsDrilledHoles()
        {
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        [Browsable(false)]
        public IDataView Viewer => glControl;

        /// <summary>
        /// The order matters: the tool manager needs its owner, view and bar manager before
        /// SetAllTools adds tools, and the owner must be attached to both views before Invalidate
        /// and RefreshViews draw anything. SetViewport runs after the refresh so that ZoomAll has
        /// entities to fit.
        /// </summary>
        private void frmAsDrilledHoles_Load(object sender, EventArgs e)
        {
            if (DesignMode || _TransCheck)
                return;

            _UIPrefs.RememberForm(UIPrefsFormResize.SizeOnly);

            NotificationMgr.RegisterObserver(this);

            // Set up tools
            glControl.ToolManager = _ToolManager;
            _ToolManager.EntityOwner = _Owner;
            NotificationMgr.RegisterObserver(_ToolManager);
            _ToolManager.EditView = glControl;
            _ToolManager._BarManager = barManager1;
            _ToolManager._ParentForm = this;

            // Set up owner
            _Owner.AttachView(glControl);
            _Owner.AttachView(ucLayerManager1);

            //// Set drawing mode options
            glControl.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");
            glControl.ShowGrid = false;
            glControl.GridMode = EVGridMode.Simple;
            glControl.Perspective = false;
            glControl.TunnelsMode = false;
            glControl.SimpleGridSpacing = AppUtils.UserData.asDouble("General/GridSpacing", 1);

            SetAllTools();
            AttachHoleVisibilityItems();
            _Owner.Invalidate(SPInvalidationSet.INVLD_ALL);
            _Owner.RefreshViews();
            SetViewport();
            UpdateEnableState();
        }

        /// <summary>
        /// A session with no changes, or a No answer, gives Cancel, and Execute then discards
        /// everything in _Owner. The observers registered in Load are removed here.
        /// </summary>
        private void frmAsDrilledHoles_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_TransCheck)
                return;

            if (_Owner.IsDirty && XtraMessageBox.Show(strResources.stAsDrilledSaveChanges,
                    strResources.stConfirmation, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }

            _UIPrefs.Save();
            NotificationMgr.UnRegisterObserver(this);
            NotificationMgr.UnRegisterObserver(_ToolManager);
        }

        private void mnuFileExit_ItemClick(object sender, ItemClickEventArgs e)
        {
            Close();
        }

        private void mnuViewResetOrientation_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Recomputes the tunnel-aligned orientation and zoom, then redraws at once rather than
            // waiting for a paint.
            SetViewport();
            glControl.RefreshViewImmediate(null);
        }

        private void mnuViewPlanView_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// The import dialog returns either as-drilled holes or bare points. Holes take priority:
        /// with 3 holes and 5 points, only the 3 holes are added and the points are dropped. When
        /// both lists are empty, nothing changes and the owner is not marked dirty.
        /// </summary>
        private void mnuFileImportTextFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Show the import dialog
            List<SPTAsDrilled> holes;
            List<T3DVector> points;
            if (frmAsDrilledImportDlg.Execute(this, _Blast, out holes, out points))
            {
                if ((holes.Count != 0) || (points.Count != 0))
                {
                    // All added entities share one transaction, so a single Undo removes the whole
                    // import.
                    _Owner.UndoManager.BeginTransaction(strResources.stAsDrilledImportHoles);
                    if (holes.Count > 0)
                    {
                        foreach (SPTAsDrilled hole in holes)
                        {
                            hole.Layer = _Owner.LayerManager.LayerByID(AsDrilledEntityOwner.LAYER_AS_DRILLED);
                            _Owner.AddEntity(hole);
                            _Owner.UndoManager.MarkForAddUndo(hole);
                        }
                    }
                    else if (points.Count > 0)
                    {
                        ILayer layer = _Owner.LayerManager.LayerByID(AsDrilledEntityOwner.LAYER_POINTS);
                        foreach (T3DVector point in points)
                        {
                            PointClass pointClass = new PointClass(point, layer);
                            _Owner.AddEntity(pointClass);
                            _Owner.UndoManager.MarkForAddUndo(pointClass);
                        }
                    }
                    _Owner.UndoManager.CommitTransaction();
                    _Owner.Invalidate(SPInvalidationSet.INVLD_ALL);
                    _Owner.RefreshViews();
                    // Setting the owner dirty is what makes FormClosing offer to keep the changes.
                    _Owner.IsDirty = true;
                    UpdateEnableState();
                }
            }
        }

        /// <summary>
        /// Centres the view on the tunnel-coordinate origin. In global coordinates the eye is
        /// turned to look along the tunnel line at _DistanceAlong; in local coordinates the view is
        /// fixed with Y up. ZoomAll then fits the loaded entities.
        /// </summary>
        private void SetViewport()
        {
            // Convert back to local K-line coordinates
            glControl.Viewport.WorldCentre = _Project.TunnelCoordinates.TransformPoint(new T3DVector());
            if (!_Project.TunnelCoordinates.UseLocalCoordinates)
            {
                StaticPolylineClass line = _Project.TunnelLineEntity;
                PolarVector pt = line.FindPointAlong(_DistanceAlong);

                // The eye angles come from the direction of the line point, so the view faces
                // along the tunnel at this blast.
                glControl.UpdateEyePosition(pt.VertAngle() - Math.PI / 2, Math.PI + pt.HorzAngle());

                // Calculate up vector
                double ln = Math.Sqrt(pt.X * pt.X + pt.Y * pt.Y);
                T3DVector normal = new T3DVector(-pt.Y / ln, pt.X / ln, 0);
                T3DVector upVector = pt.CrossProduct(normal);

                upVector.Normalize();
                glControl.UpVector = upVector;
            }
            else
            {
                glControl.UpdateEyePosition(Math.PI / 2, 0);
                glControl.UpVector = T3DVector.YUnitVector;
            }

            glControl.ZoomAll();
        }

        /// <summary>
        /// Loads the blast into the dialog owner, converting every coordinate into tunnel
        /// coordinates so that all entities share one frame in the view. The blast's own entities
        /// are not added to the owner: design holes are wrapped in SPTSimpleHole, and as-drilled
        /// holes and the profile are cloned.
        /// </summary>
        private void SetBlast(SPTBlast blast)
        {
            _Blast = blast;
            _Project = blast.Project;

            _Project.TunnelCoordinates.GetValidTransform(blast.BlastCoordinates);
            _DistanceAlong = blast.BlastCoordinates.DistanceAlongLine;

            // OfType drops any blast hole that is not an SPTHole. Each SPTSimpleHole keeps a
            // reference to its source hole so that Execute can write deviation data back to it.
            foreach (SPTHole h in blast.Holes().OfType<SPTHole>())
            {
                SPTSimpleHole hole = new SPTSimpleHole(
                    h,
                    h.HoleID,
                    _Project.TunnelCoordinates.TransformPoint(h.Coords),
                    _Project.TunnelCoordinates.TransformPoint(h.ToePt),
                    h.Diameter,
                    h.HoleType,
                    h.AsDrilled?.Transform(_Project.TunnelCoordinates.Transform));

                hole.Layer = _Owner.LayerManager.LayerByID(AsDrilledEntityOwner.LAYER_DESIGN_HOLES);
                _Owner.AddEntity(hole);
            }

            foreach (SPTAsDrilled h in blast.AsDrilled)
            {
                // Existing = true marks clones of holes already in the blast, so Execute does not
                // add them again.
                SPTAsDrilled hole = (SPTAsDrilled) h.Clone();
                hole.Layer = null;
                hole.Layer = _Owner.LayerManager.LayerByID(AsDrilledEntityOwner.LAYER_AS_DRILLED);
                hole.AsDrilled.AssignData(h.AsDrilled.Transform(_Project.TunnelCoordinates.Transform), UndoManager.AssignDataType.Clone);
                hole.Existing = true;
                _Owner.AddEntity(hole);
            }

            //profile
            if (blast.Profile != null)
            {
                // The profile clone's coordinates are rewritten in place with their transformed
                // values, and only the clone is added to the owner.
                TunnelProfileObject profile = (TunnelProfileObject)blast.Profile.Clone();

                foreach (T3DVector coord in profile.CoordsList)
                {
                    T3DVector newCoords = _Project.TunnelCoordinates.TransformPoint(coord);

                    coord.AssignData(newCoords);
                }

                profile.Layer = _Owner.LayerManager.LayerByID(AsDrilledEntityOwner.LAYER_PROFILE);
                _Owner.AddEntity(profile);
            }

            // Checkbox captions come from the blast's hole type names; the numbering of the
            // checkboxes follows the order of AttachHoleVisibilityItems, not the enum values.
            checkHoleType1.Text = _Blast.SPTHoleTypeNames((int)SPTHoleType.Production);
            checkHoleType2.Text = _Blast.SPTHoleTypeNames((int)SPTHoleType.Tunnel);
            checkHoleType3.Text = _Blast.SPTHoleTypeNames((int)SPTHoleType.ProductionLifter);
            checkHoleType4.Text = _Blast.SPTHoleTypeNames((int)SPTHoleType.Cutoff);
            checkHoleType5.Text = _Blast.SPTHoleTypeNames((int)SPTHoleType.Towhole);
            checkHoleType6.Text = _Blast.SPTHoleTypeNames((int)SPTHoleType.Burden);
            checkHoleType7.Text = _Blast.SPTHoleTypeNames((int)SPTHoleType.Cut);
            checkHoleType8.Text = _Blast.SPTHoleTypeNames((int)SPTHoleType.Stoping);
            checkHoleType9.Text = _Blast.SPTHoleTypeNames((int)SPTHoleType.AuxilaryCoreHole);
            checkHoleType10.Text = _Blast.SPTHoleTypeNames((int)SPTHoleType.RaiseBoring);
        }

        private void UpdateEnableState()
        {
            // Refreshes the status-bar modified text and the undo and redo buttons; called after
            // imports, undo and redo, and on owner notifications.
            SetModified();
            UndoStateChanged();
        }

        // Sets the titlebar modified text
        private void SetModified()
        {
            mnuStatusModified.Caption = _IsDirty ? strResources.stModified : "";
        }

        private void SetStatus(string s)
        {
            mnuStatusStatus.Caption = s;
        }


        /// <summary>
        /// Registers the view tools and the three as-drilled tools, each tied to its toolbar
        /// button, and makes the select tool both the default and the active tool. Called only
        /// once, from Load, after the tool manager has been given its owner and view.
        /// </summary>
        private void SetAllTools()
        {
            _ToolManager.ContextMenu = popupMenuTools;

            // Allow all snap codes
            _ToolManager.AllowSnapAll();

            // Set up the selection tool
            _ToolManager.AddTool(new SelectTool(mnuEVSelectTool));
            _ToolManager.AddTool(new EVZoomTool(mnuZoomTool));
            _ToolManager.AddTool(new EVRotate3DTool(mnu3DRotateTool));
            _ToolManager.AddTool(new EVNorthTool(mnuNorthTool));
            _ToolManager.AddTool(new EVPanTool(mnuPanTool));
            _ToolManager.AddTool(new EVRotateViewsTool(mnuRotateViewsTool));
            _ToolManager.AddTool(new EVZoomInTool(mnuZoomInTool));
            _ToolManager.AddTool(new EVZoomOutTool(mnuZoomOutTool));
            _ToolManager.AddTool(new EVUndoZoomTool(mnuUndoZoomTool));
            _ToolManager.AddTool(new EVZoomAllTool(mnuZoomAllTool));

            //Production tools
            _ToolManager.AddTool(new SPTAsDrilledTool(mnuToolsConnect));
            _ToolManager.AddTool(new SPTAsDrilledPointTool(mnuToolsConnectPoints));
            _ToolManager.AddTool(new SPTClearAsDrilledTool(mnuToolsClearAsDrilled));

            _ToolManager.DefaultTool = _ToolManager.ToolFromButton(mnuEVSelectTool);
            _ToolManager.CurrentTool = _ToolManager.DefaultTool;
        }

        /// <summary>
        /// Receives broadcasts from NotificationMgr and dispatches on the message type. Tool
        /// changes set the status hint, refresh and update messages re-evaluate the undo state,
        /// progress messages show their text, and visibility changes force a full redraw.
        /// </summary>
        public void Notification(NotificationMessage anObject)
        {
            // Notification messages
            if (anObject is NotifyToolChanged)
            {
                // The start hint is shown only for SPTAsDrilledTool; switching to any other tool
                // clears the status text.
                if ((anObject as NotifyToolChanged)?._NewTool is SPTAsDrilledTool)
                {
                    SetStatus(strResources.stAsDrilledStartTool1);
                }
                else
                    SetStatus("");
            }
            else if (anObject is NotifyOwnerRefreshed)
                UpdateEnableState();
            else if (anObject is NotificationStatusProgress)
            {
                SetStatus((anObject as NotificationStatusProgress)._Status);
            }
            else if (anObject is NotificationUpdate)
            {
                UpdateEnableState();
            }
            else if (anObject is NotifyHoleVisibilityChanged)
            {
                _Owner.Invalidate(SPInvalidationSet.INVLD_ALL);
                _Owner.RefreshViews();
            }
        }

        //--------------------------------
        // IFormTranslationCheck
        public int GetNumTranslationViews()
        {
            // Puts the form into translation-check mode before it is shown, so Load skips all data
            // setup.
            _TransCheck = true;
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            Show();
        }

        //--------------------------------

        private void evOpenGLControl1_Load(object sender, EventArgs e)
        {
            // The viewport is set up here, when the GL control loads, and the flag then lets Paint
            // and Resize run.
            _FormLoaded = true;
            glControl.SetupViewport();
        }

        private void evOpenGLControl1_Paint(object sender, PaintEventArgs e)
        {
            if (!_FormLoaded)
                return;
            glControl.DoPaint();
        }

        private void evOpenGLControl1_Resize(object sender, EventArgs e)
        {
            if (!_FormLoaded)
                return;
            glControl.ResizeWindow();
            glControl.Invalidate();
        }

        /// <summary>
        /// Clears the selection, steps the owner's undo manager back one step and redraws. The
        /// posted NotificationUpdate tells every registered observer, including this form, to
        /// re-evaluate its state.
        /// </summary>
        private void mnuUndoTool_ItemClick(object sender, ItemClickEventArgs e)
        {
            _Owner.SelectNone();
            _Owner.UndoManager.Undo();
            _Owner.RefreshViews();
            UpdateEnableState();
            NotificationMgr.PostNotification(new NotificationUpdate());
        }

        private void mnuRedoTool_ItemClick(object sender, ItemClickEventArgs e)
        {
            _Owner.SelectNone();
            _Owner.UndoManager.Redo();
            _Owner.RefreshViews();
            UpdateEnableState();
            NotificationMgr.PostNotification(new NotificationUpdate());
        }

        // Called to look at whether the Undo button needs to be enabled
        private void UndoStateChanged()
        {
            // Both buttons are disabled first, so they stay disabled if there is no owner.
            mnuEditUndo.Enabled = false;
            mnuEditRedo.Enabled = false;
            if (_Owner == null)
                return;

            // Select state
            mnuEditUndo.Enabled = _Owner.UndoManager.CanUndo();
            // Each hint names the step that the next click would undo or redo.
            mnuEditUndo.Hint = strResources.stUndo + " " + _Owner.UndoManager.NextUndoDescription();
            mnuEditRedo.Enabled = _Owner.UndoManager.CanRedo();
            mnuEditRedo.Hint = strResources.stRedo + " " + _Owner.UndoManager.NextRedoDescription();

            SetModified();
        }

        /// <summary>
        /// Rebuilds the undo drop-down every time it opens, so it always matches the current undo
        /// stack. Each item's Tag is its position in the list of descriptions.
        /// </summary>
        private void popupMenuUndo_BeforePopup(object sender, CancelEventArgs e)
        {
            popupMenuUndoMenu.ClearLinks();
            int index = 0;
            foreach (string undoDescription in _Owner.UndoManager.AllUndoDescriptions())
            {
                BarItem itm = new BarButtonItem(barManager1, undoDescription);
                itm.ItemClick += popupMenuUndo_ItemClick;
                itm.Tag = index++;
                popupMenuUndoMenu.AddItem(itm);
            }
        }

        /// <summary>
        /// Undoes Tag + 1 steps: picking the item with Tag 2 calls Undo three times, which rolls
        /// back every step down to and including that entry. Unlike the single Undo button, it does
        /// not clear the selection first.
        /// </summary>
        private void popupMenuUndo_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Undo from the tag
            for (int i = 0; i <= (int)e.Item.Tag; i++)
                _Owner.UndoManager.Undo();
            _Owner.RefreshViews();
            UpdateEnableState();
            NotificationMgr.PostNotification(new NotificationUpdate());
        }

        #region -Import Data
        /// <summary>
        /// Imports as-drilled holes from a delimited text file. The user picks a file, and the
        /// universal import dialog maps its columns by a saved template. The template's field list
        /// then locates each value, and each row becomes one SPTAsDrilled entity from collar X,Y,Z
        /// to toe toeX,toeY,toeZ.
        /// </summary>
        private void mnuFileImportAsDrilledHoles_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Converts a cell that the import dialog returns as either a string or a double.
            double GetValue(object[] data, int u)
            {
                object d = data[u];
                // It can only be a string or a double here
                if (d is string)
                    return Convert.ToDouble(d);
                else
                    return (double)d;
            }

            string GetStringValue(object[] data, int x)
            {
                return data[x] as string;
            }

            // Get the file name first
            string filename;
            using (OpenFileDialog openFile = new OpenFileDialog())
            {
                openFile.DefaultExt = "csv";
                openFile.Filter = Utilities.BuildFilterAllFiles(strResources.stCsvFiles, "*.csv", strResources.stTextFiles, "*.txt");

                // Display
                if (openFile.ShowDialog(this) != DialogResult.OK)
                    return;
                filename = openFile.FileName;
            }

            string values = string.Join(";", "ID;X;Y;Z;toeX;toeY;toeZ");
            string values2 = string.Join(";", "ID;X;Y;Z;Toe X;Toe Y;Toe Z");
            string dataTypes = string.Join(";", "string;double;double;double;double;double");
            string options = string.Join(";", "false;true;true;true;true;true;true");
            // The template stores two leading settings and then the field order. Dropping its
            // first two entries gives the field list used below, so with this default, fields =
            // [ID, X, Y, Z, toeX, toeY, toeZ] and "X" is found at column 1.
            string template = "1;,;ID;X;Y;Z;toeX;toeY;toeZ";
            string currentTemplate = AppUtils.UserData.asString("AsDrilledHoleImportTemplate", template);
            List<object[]> importData = null;

            if (frmUniversalTextImportDlg.Execute(
                    this,
                    filename,
                    values,
                    values2,
                    dataTypes,
                    options,
                    0,
                    ref currentTemplate,
                    out importData)
                && (importData.Count > 0))
            {
                // The template the user ends with is saved only after a successful import that
                // returned rows, and it becomes the default next time.
                AppUtils.UserData.SetValue("AsDrilledHoleImportTemplate", currentTemplate);
                // Field positions are looked up by name, so reordering columns in the template
                // changes where each value is read without changing any code.
                string[] fields = currentTemplate.Split(';').Skip(2).ToArray();

                // The whole file is one undo transaction.
                _Owner.UndoManager.BeginTransaction(strResources.stImportIredesFile);
                foreach (object[] dataHole in importData)
                {
                    T3DVector startXyz = (new T3DVector(GetValue(dataHole, Array.IndexOf(fields, "X")), GetValue(dataHole, Array.IndexOf(fields, "Y")), GetValue(dataHole, Array.IndexOf(fields, "Z"))));
                    T3DVector endXyz = (new T3DVector(GetValue(dataHole, Array.IndexOf(fields, "toeX")), GetValue(dataHole, Array.IndexOf(fields, "toeY")), GetValue(dataHole, Array.IndexOf(fields, "toeZ"))));


                SPTAsDrilled hole = new SPTAsDrilled(startXyz, endXyz);
                    hole.HoleID = GetStringValue(dataHole, Array.IndexOf(fields, "ID"));
                    hole.Layer = _Owner.LayerManager.LayerByID(AsDrilledEntityOwner.LAYER_AS_DRILLED);
                    _Owner.AddEntity(hole);
                    _Owner.UndoManager.MarkForAddUndo(hole);
                }
                _Owner.UndoManager.CommitTransaction();
                _Owner.Invalidate(SPInvalidationSet.INVLD_ALL);
                _Owner.RefreshViews();
                // Unlike the other text import, this path does not set _Owner.IsDirty.
                SetModified();
            }
        }

        /// <summary>
        /// Asks for an IREDES file, with XML or .dp files offered in the filter, and passes it to
        /// ImportIredes; cancelling the dialog does nothing.
        /// </summary>
        private void mnuFileImportIredes_ItemClick(object sender, ItemClickEventArgs e)
        {
            string strInputSOSfile;
            using (OpenFileDialog openFile = new OpenFileDialog())
            {
                openFile.DefaultExt = "xml";
                openFile.Filter = Utilities.BuildFilterAllFiles(strResources.stXmlFiles, "*.xml", strResources.stSandvikFiles, "*.dp");

                // Display
                if (openFile.ShowDialog(this) != DialogResult.OK)
                    return;
                strInputSOSfile = openFile.FileName;
            }

            ImportIredes(strInputSOSfile);
        }

        /// <summary>
        /// A null wrapper means nothing was read, and a plan file is refused with a message. Only a
        /// quality wrapper produces holes; any other wrapper type is ignored.
        /// </summary>
        private void ImportIredes(string filename)
        {
            BaseWrapper wrapper = SPIredesInterface.ImportIredes(filename);
            if (wrapper == null)
                return;
            if (wrapper is DRPPlanWrapper)
            {
                XtraMessageBox.Show(strResources.stIredesImportPlanFile);
                return;
            }
            if (wrapper is DRPQualWrapper qualWrapper)
                ImportIredesDataQual(qualWrapper);
        }

        /// <summary>
        /// Turns every hole record in the quality file into an SPTAsDrilled entity, converting its
        /// points with the plan's PointToWorld. All holes are added in one undo transaction.
        /// </summary>
        private void ImportIredesDataQual(DRPQualWrapper wrapper)
        {
            _Owner.UndoManager.BeginTransaction(strResources.stImportIredesFile);
            DRPQualType plan = wrapper.Root;
            // The machine setting TunnelHoleMinCloseness is read, replaced with 0.05 for the
            // duration of the loop, and restored to the saved value afterwards.
            double minClose = AppUtils.MachineData.asDouble("TunnelHoleMinCloseness", SPTUserSettings.DEF_TunnelHoleMinCloseness);
            AppUtils.MachineData.SetDouble("TunnelHoleMinCloseness", 0.05);
            foreach (HoleQualityData h in plan._DrillQuality._HoleData)
            {
                DRHoleType hole = h._Hole;
                // Records whose hole type is 0 are skipped.
                if (hole._TypeOfHole == 0)
                    continue;

                T3DVector start = plan.PointToWorld(hole._StartPoint);
                T3DVector end = plan.PointToWorld(hole._EndPoint);
                SPTAsDrilled ehole = new SPTAsDrilled(start, end);
                ehole.HoleID = hole._HoleID.Value;
                ehole.Layer = _Owner.LayerManager.LayerByID(AsDrilledEntityOwner.LAYER_AS_DRILLED);
                _Owner.AddEntity(ehole);
                _Owner.UndoManager.MarkForAddUndo(ehole);
            }

            AppUtils.MachineData.SetDouble("TunnelHoleMinCloseness", minClose);
            _Owner.UndoManager.CommitTransaction();
            _Owner.Invalidate(SPInvalidationSet.INVLD_ALL);
            _Owner.RefreshViews();
            SetModified();
        }

        #endregion

        /// <summary>
        /// The All checkbox copies its state to the ten hole-type checkboxes and to the dummy-holes
        /// checkbox.
        /// </summary>
        private void checkHoleTypeAll_CheckedChanged(object sender, EventArgs e)
        {
            checkHoleType1.Checked = checkHoleTypeAll.Checked;
            checkHoleType2.Checked = checkHoleTypeAll.Checked;
            checkHoleType3.Checked = checkHoleTypeAll.Checked;
            checkHoleType4.Checked = checkHoleTypeAll.Checked;
            checkHoleType5.Checked = checkHoleTypeAll.Checked;
            checkHoleType6.Checked = checkHoleTypeAll.Checked;
            checkHoleType7.Checked = checkHoleTypeAll.Checked;
            checkHoleType8.Checked = checkHoleTypeAll.Checked;
            checkHoleType9.Checked = checkHoleTypeAll.Checked;
            checkHoleType10.Checked = checkHoleTypeAll.Checked;
            checkDummyHoles.Checked = checkHoleTypeAll.Checked;
        }

        /// <summary>
        /// Ties each of the ten hole-type checkboxes to its visibility type in the owner's
        /// HoleVisibilityMgr; checkDummyHoles is not attached here.
        /// </summary>
        private void AttachHoleVisibilityItems()
        {
            _Owner.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleType1, checkHoleType1);
            _Owner.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleType2, checkHoleType2);
            _Owner.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleType3, checkHoleType3);
            _Owner.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleType4, checkHoleType4);
            _Owner.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleType5, checkHoleType5);
            _Owner.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleType6, checkHoleType6);
            _Owner.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleType7, checkHoleType7);
            _Owner.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleType8, checkHoleType8);
            _Owner.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleType9, checkHoleType9);
            _Owner.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.HoleType10, checkHoleType10);
        }

        /// <summary>
        /// Fires for every bar item click. The exact type check skips sub-menus, static items and
        /// any class derived from BarButtonItem, and unnamed items are not tracked. Tracked clicks
        /// go to the analytics service under the form's type name and are written to the session
        /// log.
        /// </summary>
        private void barManager1_ItemClick(object sender, ItemClickEventArgs e)
        {
            if ((e.Item.GetType() == typeof(BarButtonItem)) && !string.IsNullOrEmpty(e.Item.Name))
            {
                string itemName = $"{GetType().Name}.{e.Item.Name}";
                AnalyticsService.Instance.TrackItemClick(this, itemName, typeof(BarButtonItem));
                AppUtils.LogSession("Menu item: " + e.Item.Name);
            }
        }
    }
}
