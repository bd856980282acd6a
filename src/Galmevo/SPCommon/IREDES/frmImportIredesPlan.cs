/*
 * Asks for an IREDES XML file, loads it as a drill plan and adds its holes to a blast. Execute
 * shows the private dialog and, on OK with a non-empty path, loads the document and reads the
 * plan's holes and coordinate system. It passes them to AddHoles, then reports either the count or
 * an exception's message. AddHoles clones the blast's primary hole defaults once and changes only
 * grade RL and diameter for each hole, all inside one undo transaction, then invalidates and
 * refreshes the blast.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.IREDES;
using static QuateLio.UndoManager;

namespace Galmevo.SPCommon.IREDES
{
    /// <summary>
    /// Imports the holes of an IREDES drill plan (DRPPlan) file: each plan hole becomes a hole from
    /// its start point to its end point, named by the plan's hole name.
    /// </summary>
    public class frmImportIredesPlan : XtraForm
    {
        private readonly TextBox txtFile = new TextBox { Left = 12, Top = 12, Width = 280 };
        /// <summary>
        /// Checked by default, so a repeated import skips holes already present by ID unless the
        /// user clears it.
        /// </summary>
        private readonly CheckBox chkSkipExisting = new CheckBox { Text = "Skip holes whose ID already exists", Checked = true, Left = 12, Top = 42, Width = 300 };

        /// <summary>
        /// Private, so instances come only from Execute, which disposes them.
        /// </summary>
        private frmImportIredesPlan()
        {
            Text = "Import IREDES Drill Plan";
            ClientSize = new System.Drawing.Size(384, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var browse = new Button { Text = "...", Left = 300, Top = 11, Width = 72 };
            browse.Click += (s, e) =>
            {
                using (var dlg = new OpenFileDialog { Filter = "IREDES (*.xml)|*.xml|All files (*.*)|*.*" })
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        txtFile.Text = dlg.FileName;
            };
            // Setting DialogResult on the buttons closes the modal dialog with that result without
            // a click handler.
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 216, Top = 75, Width = 75 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 297, Top = 75, Width = 75 };
            Controls.AddRange(new Control[] { txtFile, browse, chkSkipExisting, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public static void Execute(IWin32Window owner, SPBlast blast)
        {
            using (var frm = new frmImportIredesPlan())
            {
                // Cancel or an empty path returns with nothing loaded or changed.
                if (frm.ShowDialog(owner) != DialogResult.OK || frm.txtFile.Text == "")
                    return;
                try
                {
                    var doc = new XmlDocument();
                    doc.Load(frm.txtFile.Text);
                    var plan = DRPPlanWrapper.Create(doc).Root;
                    // A YXZ coordinate system makes AddHoles swap each point's first two values.
                    int added = AddHoles(blast, plan._DrillPlan._Holes, frm.chkSkipExisting.Checked, plan._PositionData._CoordSystem._CSysType == CSysType.YXZ);
                    XtraMessageBox.Show(owner, string.Format("{0} holes imported.", added));
                }
                catch (Exception ex)
                {
                    // Any failure in loading, parsing or adding holes is shown as its message, and
                    // the using block still disposes the form.
                    XtraMessageBox.Show(owner, ex.Message);
                }
            }
        }

        /// <summary>
        /// Adds one hole per IREDES hole, named by its hole name (the hole ID the export writes;
        /// its id is its place); a YXZ plan holds each point's Y first.
        /// </summary>
        internal static int AddHoles(SPBlast blast, IEnumerable<DRHoleType> holes, bool skipExisting, bool yxz = false)
        {
            var data = new HoleDesignData();
            // The defaults are cloned so that the edits below do not change the blast's stored
            // defaults.
            data.AssignData(blast.SPDesignData.HoleDefaults.PrimaryDesignData(), AssignDataType.Clone);
            // Each hole is drilled to its end point's RL with no subdrill, so it ends at the plan's toe.
            data.DrillMethod = DrillingMethodType.DrillToRL;
            data.Subdrill = 0;
            // The default diameter is kept separately because data.DrillDiameter is overwritten
            // for each hole; a hole with no positive bit diameter falls back to it.
            double diameter = data.DrillDiameter;
            int added = 0;
            blast.UndoManager.BeginTransaction("Import IREDES");
            foreach (var h in holes)
            {
                // The hole name wins over the hole ID. With neither, id is empty, the duplicate
                // check is skipped and the new hole's ID is left as created.
                string id = h._HoleName.Value ?? h._HoleID.Value ?? "";
                if (skipExisting && id != "" && blast.FindHoleByID(id) != null)
                    continue;
                // With yxz the file's X and Y swap places, so a start point stored as (100, 200,
                // 50) gives the collar (200, 100, 50).
                var collar = yxz ? new T3DVector(h._StartPoint._PointY, h._StartPoint._PointX, h._StartPoint._PointZ) : new T3DVector(h._StartPoint._PointX, h._StartPoint._PointY, h._StartPoint._PointZ);
                var toe = yxz ? new T3DVector(h._EndPoint._PointY, h._EndPoint._PointX, h._EndPoint._PointZ) : new T3DVector(h._EndPoint._PointX, h._EndPoint._PointY, h._EndPoint._PointZ);
                // The same data object is reused, so GradeRL and diameter must be set on every
                // pass or a previous hole's values would carry over.
                data.GradeRL = toe.Z;
                data.DrillDiameter = h._DrillBitDia.Value > 0 ? h._DrillBitDia.Value : diameter;
                var hole = SPHole.AddHole(blast, collar, toe, data, Guid.NewGuid());
                // A null result means no hole was created; it is skipped and not counted.
                if (hole == null)
                    continue;
                if (id != "")
                    hole.HoleID = id;
                added++;
            }
            // A single commit after the loop lets one undo revert the whole import.
            blast.UndoManager.CommitTransaction();
            blast.Invalidate(SPInvalidationSet.INVLD_ALL);
            blast.RefreshViews();
            return added;
        }
    }
}
