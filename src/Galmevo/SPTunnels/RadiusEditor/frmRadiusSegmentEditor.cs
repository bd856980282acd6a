/*
 * Connects a RadiusSegmentEditorModel to a list, a property grid and a picture. The model receives
 * this form as its view and is told to refresh through ModelChanged after it changes. Button
 * clicks, grid edits and picture clicks call the model, and each paint or click builds a fresh
 * RadiusSegmentEditorDrawer from the current picture size and selection. Execute creates, shows
 * and disposes the form, and returns a profile only for OK with a valid model.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Entities;

namespace Galmevo.SPTunnels.RadiusEditor
{
    /// <summary>
    /// Builds a closed custom profile from segments, each a chord with a radius (0 a straight
    /// edge): the list holds the segments, the grid edits the picked one, the picture shows the profile. OK is allowed while the model is valid
    /// and gives back the profile built from it, with its floor end points found.
    /// </summary>
    public class frmRadiusSegmentEditor : XtraForm, RadiusSegmentEditorView
    {
        /// <summary>
        /// Created only after every control exists, since the model keeps this form as its view.
        /// </summary>
        private readonly RadiusSegmentEditorModel _Model;
        private readonly ListBox listSegments = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly PropertyGrid gridSegment = new PropertyGrid { Dock = DockStyle.Bottom, Height = 220, ToolbarVisible = false, HelpVisible = false };
        private readonly PictureBox picture = new PictureBox { Dock = DockStyle.Fill, BackColor = Color.White };
        private readonly Button btnAdd = new Button { Text = "Add" };
        private readonly Button btnDelete = new Button { Text = "Delete" };
        private readonly Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
        private readonly Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        private frmRadiusSegmentEditor()
        {
            Text = "Radius Segment Editor";
            ClientSize = new Size(760, 520);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            // Right-to-left flow puts the first control added at the right edge, so the buttons
            // appear as Add, Delete, OK, Cancel.
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOK, btnDelete, btnAdd });
            var left = new Panel { Dock = DockStyle.Left, Width = 260 };
            // Docked children are placed from the end of the collection backwards: the grid takes
            // the bottom strip and the list fills the space above it.
            left.Controls.AddRange(new Control[] { listSegments, gridSegment });
            Controls.AddRange(new Control[] { picture, left, buttons });
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            _Model = new RadiusSegmentEditorModel(this);
            btnAdd.Click += (s, e) => _Model.AddDefault();
            // The click is ignored when no segment is selected.
            btnDelete.Click += (s, e) => { if (listSegments.SelectedIndex >= 0) _Model.Delete(listSegments.SelectedIndex); };
            // Choosing a row puts that segment object into the grid for direct editing and
            // repaints so the drawer can highlight it. No selection empties the grid.
            listSegments.SelectedIndexChanged += (s, e) => { gridSegment.SelectedObject = listSegments.SelectedIndex >= 0 ? _Model.Segments[listSegments.SelectedIndex] : null; picture.Invalidate(); };
            gridSegment.PropertyValueChanged += (s, e) => _Model.Calculate();
            // Passing -1 as the selection builds the drawer only for hit-testing. The returned
            // index selects the list row, and that change refreshes the grid and picture.
            picture.MouseClick += (s, e) => listSegments.SelectedIndex = new RadiusSegmentEditorDrawer(_Model, picture.Height, picture.Width, -1).Selected(e.X, e.Y);
            picture.Paint += (s, e) => new RadiusSegmentEditorDrawer(_Model, picture.Height, picture.Width, listSegments.SelectedIndex).Draw(e.Graphics);
            picture.Resize += (s, e) => picture.Invalidate();
            // One default segment is present when the form first shows.
            _Model.AddDefault();
        }

        public void ModelChanged()
        {
            // The list is rebuilt from the model while the old index is kept. An index now past
            // the end falls back to the last row: 2 with two segments left becomes 1. With no
            // segments it becomes -1.
            int selected = listSegments.SelectedIndex;
            listSegments.BeginUpdate();
            listSegments.Items.Clear();
            for (int i = 0; i < _Model.Segments.Count; i++)
                listSegments.Items.Add("Segment " + (i + 1));
            listSegments.EndUpdate();
            listSegments.SelectedIndex = selected < listSegments.Items.Count ? selected : listSegments.Items.Count - 1;
            // An empty model can always take a segment; otherwise the model's CanAddRow rule
            // applies.
            btnAdd.Enabled = _Model.Segments.Count == 0 || _Model.CanAddRow;
            btnOK.Enabled = _Model.Valid;
            gridSegment.Refresh();
            picture.Invalidate();
        }

        public static bool Execute(IWin32Window owner, out SPTCustomProfileObject profile)
        {
            profile = null;
            using (var frm = new frmRadiusSegmentEditor())
            {
                // The model's validity is tested again here, so OK cannot return a profile from an
                // invalid model.
                if (frm.ShowDialog(owner) != DialogResult.OK || !frm._Model.Valid)
                    return false;
                profile = frm.BuildProfile();
                return true;
            }
        }

        /// <summary>
        /// Fills a point list from the model, adds the points to a new profile, and then calls
        /// PrepareEndPoints, which works on the points already added.
        /// </summary>
        private SPTCustomProfileObject BuildProfile()
        {
            var points = new List<T3DVector>();
            _Model.BuildProfile(points);
            var profile = new SPTCustomProfileObject();
            profile.CoordsList.AddRange(points);
            profile.PrepareEndPoints();
            return profile;
        }
    }
}
