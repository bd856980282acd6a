/*
 * Shows the rock library's classes in a list beside a property grid and keeps every edit on cloned
 * copies in _Rocks until the dialog closes. Execute builds the form and shows it modally. It calls
 * ApplyTo only when OK was pressed in an editable session, and ApplyTo pushes the copies back into
 * the RMRockClassMgr and saves the library. Selection, Add, Remove and property edits all go
 * through RefreshList, which rebuilds the sorted list and reselects a given rock.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.RMLibrary.Classes;

namespace Galmevo.RMLibrary.Forms
{
    /// <summary>
    /// Lists the rock classes of the rock library and lets them be added, edited and removed.
    /// Edits are made on copies; OK writes them into the library and saves it, Cancel drops them.
    /// </summary>
    public class frmRockResourceMgr : XtraForm
    {
        private readonly ListBox lstRocks = new ListBox();
        private readonly PropertyGrid gridRock = new PropertyGrid();
        private readonly SimpleButton btnAdd = new SimpleButton();
        private readonly SimpleButton btnRemove = new SimpleButton();
        private readonly SimpleButton btnOK = new SimpleButton();
        private readonly SimpleButton btnCancel = new SimpleButton();

        /// <summary>
        /// Working copies of the library's rocks. The list and the property grid show and change
        /// these objects, never the library's own ones. Clones keep their GlobalId, and ApplyTo
        /// uses it to match each copy back to its original.
        /// </summary>
        private readonly List<RMRockClass> _Rocks;

        private frmRockResourceMgr(RMRockClassMgr rockClassMgr, bool viewOnly)
        {
            Text = "Rock classes";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(560, 380);
            MinimizeBox = false;

            // MemberwiseClone is enough here because RMRockClass holds only value types and
            // strings, so a copy shares nothing that an edit could change.
            _Rocks = rockClassMgr.Rocks.Select(x => (RMRockClass)x.Clone()).ToList();

            lstRocks.Location = new System.Drawing.Point(12, 12);
            lstRocks.Size = new System.Drawing.Size(200, 320);
            lstRocks.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            // Selecting a rock puts that same object in the grid, so grid edits change the working
            // copy directly. An empty selection clears the grid.
            lstRocks.SelectedIndexChanged += (s, e) => gridRock.SelectedObject = lstRocks.SelectedItem;
            gridRock.Location = new System.Drawing.Point(220, 12);
            gridRock.Size = new System.Drawing.Size(328, 320);
            gridRock.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gridRock.ToolbarVisible = false;
            // In view-only mode the grid, Add and Remove are disabled but the list still selects,
            // so rocks can be looked at. OK then still closes the dialog, but Execute discards the
            // result.
            gridRock.Enabled = !viewOnly;
            // A new name is shown in the list at once.
            gridRock.PropertyValueChanged += (s, e) => RefreshList(lstRocks.SelectedItem);

            btnAdd.Text = "Add";
            btnAdd.Location = new System.Drawing.Point(12, 345);
            btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnAdd.Enabled = !viewOnly;
            btnAdd.Click += (s, e) => AddRock();
            btnRemove.Text = "Remove";
            btnRemove.Location = new System.Drawing.Point(93, 345);
            btnRemove.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnRemove.Enabled = !viewOnly;
            btnRemove.Click += (s, e) => RemoveRock();
            btnOK.Text = "OK";
            // The DialogResult on OK and Cancel closes the modal form and becomes ShowDialog's
            // return value. AcceptButton and CancelButton tie Enter and Esc to these buttons.
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new System.Drawing.Point(392, 345);
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(473, 345);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            Controls.Add(lstRocks);
            Controls.Add(gridRock);
            Controls.Add(btnAdd);
            Controls.Add(btnRemove);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);

            // Fills the list and selects the first working copy in library order, not name order.
            // With an empty library nothing is selected.
            RefreshList(_Rocks.FirstOrDefault());
        }

        /// <summary>
        /// Rebuilds the list in name order and selects the given object again. Because the same
        /// instances are re-added, a renamed rock moves to its new sorted place and stays selected.
        /// Passing null leaves no selection.
        /// </summary>
        private void RefreshList(object selected)
        {
            lstRocks.BeginUpdate();
            lstRocks.Items.Clear();
            foreach (RMRockClass rock in _Rocks.OrderBy(x => x.Name))
            {
                lstRocks.Items.Add(rock);
            }
            lstRocks.EndUpdate();
            lstRocks.SelectedItem = selected;
        }

        private void AddRock()
        {
            // The default name counts the rocks after adding, so with three rocks the new one is
            // Rock 4. The constructor gives it its own GlobalId, so ApplyTo treats it as new.
            RMRockClass rock = new RMRockClass { Name = "Rock " + (_Rocks.Count + 1) };
            _Rocks.Add(rock);
            RefreshList(rock);
        }

        private void RemoveRock()
        {
            // Does nothing when no rock is selected. After removal the first remaining copy in
            // _Rocks is selected, or none when the list is empty.
            if (lstRocks.SelectedItem is RMRockClass rock)
            {
                _Rocks.Remove(rock);
                RefreshList(_Rocks.FirstOrDefault());
            }
        }

        /// <summary>
        /// Writes the edited copies into the library: removed rocks lose their file, renamed rocks
        /// are saved under the new name, and every kept or new rock is saved.
        /// </summary>
        private void ApplyTo(RMRockClassMgr rockClassMgr)
        {
            // Iterates a snapshot because the loop removes entries from the library's list and
            // replaces others in it. A copy with an unchanged name replaces its original object at
            // the same position and is updated. A missing or renamed copy has its old entry
            // removed.
            foreach (RMRockClass old in rockClassMgr.Rocks.ToList())
            {
                RMRockClass edited = _Rocks.FirstOrDefault(x => x.GlobalId == old.GlobalId);
                if (edited == null || edited.Name != old.Name)
                {
                    rockClassMgr.Remove(old);
                }
                else
                {
                    rockClassMgr.Rocks[rockClassMgr.Rocks.IndexOf(old)] = edited;
                    rockClassMgr.Update(edited);
                }
            }
            // Rocks with no library entry under their GlobalId are added here: new rocks, and
            // renamed rocks whose old entry the first loop removed. Example: renaming B to C
            // removes B above and adds C here, keeping B's GlobalId.
            foreach (RMRockClass rock in _Rocks)
            {
                if (rockClassMgr.GetRock(rock.GlobalId) == null)
                {
                    rockClassMgr.AddNew(rock);
                }
            }
            // The library is written once, after all removals, updates and additions.
            rockClassMgr.UpdateLibrary();
        }

        /// <summary>
        /// Shows the rock library of rockClassMgr; with viewOnly the rocks can be looked at but
        /// not changed. Returns true when changes were saved.
        /// </summary>
        public static bool Execute(IWin32Window owner, bool viewOnly, RMRockClassMgr rockClassMgr)
        {
            using (frmRockResourceMgr frm = new frmRockResourceMgr(rockClassMgr, viewOnly))
            {
                // In view-only mode OK returns false too, so nothing is applied. In either false
                // case the copies are dropped when the form is disposed.
                if (frm.ShowDialog(owner) != DialogResult.OK || viewOnly)
                    return false;
                frm.ApplyTo(rockClassMgr);
                return true;
            }
        }
    }
}
