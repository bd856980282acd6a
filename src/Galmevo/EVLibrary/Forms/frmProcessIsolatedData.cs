/*
 * Finds entities far from the rest of a project and lets the user delete them. FindIsolated
 * compares each entity's origin in plan with the per-axis median of all origins; Execute lists the
 * results checked in a dialog and, on OK, selects the still-checked ones, deletes them, refreshes
 * the views and zooms the view to what remains.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galmevo.EVLibrary.Forms
{
    /// <summary>
    /// Lists the entities that lie far from the rest of the data (farther than
    /// EVOpenGLControl.DataExceedanceLimit in plan from the median position of all entities) and
    /// deletes the ones left checked, as one undo step, then zooms the view to the data left.
    /// </summary>
    public class frmProcessIsolatedData : XtraForm
    {
        private readonly CheckedListBox _List = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        private frmProcessIsolatedData(List<BaseEntity> isolated)
        {
            Text = "Isolated data";
            StartPosition = FormStartPosition.CenterParent;
            Width = 420;
            Height = 320;
            foreach (BaseEntity entity in isolated)
            {
                T3DVector p = entity.GetOrigin();
                // Every entity starts checked, so accepting without changes deletes them all; each
                // label shows the type name and origin to one decimal.
                _List.Items.Add(new ListItem(entity, string.Format("{0} ({1:F1}, {2:F1}, {3:F1})", entity.GetType().Name, p.X, p.Y, p.Z)), true);
            }
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "Delete checked", DialogResult = DialogResult.OK, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(_List);
            Controls.Add(buttons);
        }

        public static bool Execute(IWin32Window owner, EVOpenGLControl view, IEntityOwner project)
        {
            List<BaseEntity> isolated = FindIsolated(project.Entities().ToList());
            if (isolated.Count == 0)
                return false;
            using (var frm = new frmProcessIsolatedData(isolated))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                // Each ListItem carries its entity, so the checked rows map straight back to
                // entities.
                List<BaseEntity> doomed = frm._List.CheckedItems.Cast<ListItem>().Select(i => i.Entity).ToList();
                if (doomed.Count == 0)
                    return false;
                // The delete acts on the selection, so the chosen entities are selected first.
                project.SelectRange(doomed, true, false);
                project.Delete(true);
                project.RefreshViews();
                view.ZoomAll();
                return true;
            }
        }

        /// <summary>The entities farther than the limit in plan from the median position of all entities.</summary>
        public static List<BaseEntity> FindIsolated(List<BaseEntity> entities)
        {
            // With fewer than two entities none can stand apart, so an empty list is returned.
            if (entities.Count < 2)
                return new List<BaseEntity>();
            var origins = entities.Select(e => e.GetOrigin()).ToList();
            // The median is taken per axis, so a minority of far entities barely moves the centre,
            // unlike a mean.
            double mx = Median(origins.Select(p => p.X));
            double my = Median(origins.Select(p => p.Y));
            double limit = EVOpenGLControl.DataExceedanceLimit;
            // Squared distances spare the square root, and Z is ignored: with the median at (0, 0)
            // and a limit of 100, an origin at (80, 70) gives 6400 + 4900 = 11300 > 10000 and
            // counts as isolated.
            return entities.Where((e, i) => (origins[i].X - mx) * (origins[i].X - mx) + (origins[i].Y - my) * (origins[i].Y - my) > limit * limit).ToList();
        }

        private static double Median(IEnumerable<double> values)
        {
            List<double> sorted = values.OrderBy(v => v).ToList();
            int n = sorted.Count;
            // For an even count the two middle values are averaged: 1, 2, 5, 9 gives 3.5.
            return n % 2 == 1 ? sorted[n / 2] : 0.5 * (sorted[n / 2 - 1] + sorted[n / 2]);
        }

        private class ListItem
        {
            public ListItem(BaseEntity entity, string text) { Entity = entity; Text = text; }
            public BaseEntity Entity { get; }
            public string Text { get; }
            /// <summary>
            /// The CheckedListBox shows each row through ToString.
            /// </summary>
            public override string ToString() => Text;
        }
    }
}
