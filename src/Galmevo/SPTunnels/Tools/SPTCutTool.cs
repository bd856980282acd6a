/*
 * Design tool that places a cut template into the current blast at a clicked point. OnClick shows
 * a workbox window that supplies the selected template, recreating the window if it was disposed.
 * A left click snaps the location to target and grid, MarkPoint loads the cut and adds it to the
 * blast there, and then the tool closes along with its workbox. Templates starting with the
 * project prefix are opened from the project; all others are read as file paths.
 */
using System;
using Galmevo.EVLibrary;
using DevExpress.XtraBars;
using System.Windows.Forms;
using Calnoza.WinForms;
using System.IO;
using DevExpress.XtraEditors;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Properties;
using Galmevo.CommonDesign;

namespace Galmevo.SPTunnels.Tools
{
    public class SPTCutTool : BaseTool
    {
        /// <summary>
        /// Null until OnClick runs and again after each placement.
        /// </summary>
        private Form _Workbox = null;

        public SPTCutTool(BarButtonItem button)
            : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = strResources.stCutTool;
            _ToolHint = strResources.stCutToolHint;
        }

        public override Cursor Cursor
        {
            get
            {
                System.IO.Stream myStream = new System.IO.MemoryStream(Properties.Resources.CutTool);
                return new Cursor(myStream);
            }
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();

            BarItem menuItem = new BarButtonItem(_Manager._BarManager, strResources.stCloseTool);
            menuItem.ItemClick += new ItemClickEventHandler(mnuClose_Click);
            popup.AddItem(menuItem);

            _mnuCoords = new BarCheckItem(_Manager._BarManager, false);
            _mnuCoords.Caption = strResources.stCoordsBox;
            _mnuCoords.ItemClick += new ItemClickEventHandler(mnuCoords_Click);
            popup.AddItem(_mnuCoords);

            menuItem = new BarButtonItem(_Manager._BarManager, strResources.stCloseMenu);
            popup.AddItem(menuItem);
        }
        #region Tool_Members
        public override void OnClick()
        {
            // A closed modeless form is disposed, so a new one is built instead of reused. The
            // blast and tool manager are captured when the form is created.
            if (_Workbox == null || _Workbox.Disposing || _Workbox.IsDisposed)
            {
                _Workbox = new frmCutToolWorkbox();
                _Workbox.Owner = AppUtils.MainForm;
                ((_Workbox as frmCutToolWorkbox)).Blast = _Manager.EntityOwner as SPTBlast;
                ((_Workbox as frmCutToolWorkbox)).ToolManager = _Manager;
                (_Workbox as frmCutToolWorkbox).Tool = this;
            }
            _Workbox.Show(AppUtils.MainForm);
        }

        public override void MouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                T3DVector coords = new T3DVector();
                SnapToTarget(e.Location, coords);
                _Manager.EditView.SnapPointToGrid(coords);
                // MarkPoint reads the selected template from the workbox, so the workbox is closed
                // and cleared only after MarkPoint returns.
                MarkPoint(coords);
                _Manager.CloseTool(this);
                _Workbox.Close();
                _Workbox = null;
            }
        }

        /// <summary>
        /// Only hides a live workbox, leaving it available for reuse by the next OnClick.
        /// </summary>
        public override void Closing()
        {
            if (_Workbox != null && !_Workbox.Disposing && !_Workbox.IsDisposed)
            {
                _Workbox.Hide();
            }
        }

        /// <summary>
        /// Does nothing when no template is selected.
        /// </summary>
        public override void MarkPoint(T3DVector coords)
        {
            if (string.IsNullOrEmpty((_Workbox as frmCutToolWorkbox).SelectedTemplate)) return;
            SPTCutOwner cut;
            // This is the same prefix ProfileEntry.ToString puts before project entries. Once it
            // is stripped, the remaining text is the name passed to the project's OpenCut, and a
            // null result aborts without adding anything.
            if ((_Workbox as frmCutToolWorkbox).SelectedTemplate.StartsWith(strResources.stProjectPrefix))
            {
                string fName = (_Workbox as frmCutToolWorkbox).SelectedTemplate.Substring(
                    strResources.stProjectPrefix.Length);
                cut = (_Manager.EntityOwner as SPTBlast).Project.OpenCut(fName);
                if (cut == null) return;
            }
            else
            {
                string fName = (_Workbox as frmCutToolWorkbox).SelectedTemplate;
                // A missing file is reported and the selected entry is removed from the workbox.
                if (!File.Exists(fName))
                {
                    XtraMessageBox.Show(strResources.stFileDoesNotExist);
                    (_Workbox as frmCutToolWorkbox).RemoveSelected();
                    return;
                }

                //fill from external file
                cut = new SPTCutOwner(null, false);
                cut.DataFileMgr.Filename = fName;
                cut.ProjectContext = (BlastContext.Context as QuateLio.IBaseBlastContext).ProjectContext;
                
                // The global blast context is switched to the new cut while it reads its file,
                // then restored in finally even if reading fails. A read error is reported and
                // nothing is added.
                IBlastContext oldContext = BlastContext.Context;
                try
                {
                    BlastContext.Context = cut;
                    cut.ReadFile(true);
                }
                catch (Exception)
                {
                    XtraMessageBox.Show(string.Format(strResources.stUnableOpenCutFile, fName));
                    return;
                }
                finally
                {
                    BlastContext.Context = oldContext;
                }
            }
            (_Manager.EntityOwner as SPTBlast).AddCut(cut, coords);
            // Moves the mouse reference point to where the cut was placed.
            _Manager.EditView.SetMouseRefPoint(coords);
        }
        #endregion Tool_Members
    }
}
