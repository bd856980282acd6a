/*
 * Lets the user pick IREDES drilling quality XML files and applies their hole records to a blast.
 * Every file is parsed through DRPQualWrapper, and the records of all files are flattened into one
 * list before the blast is touched. In update mode, records whose ID names an existing hole
 * overwrite that hole's drilled collar, toe, length, angle and bearing inside one undo
 * transaction; otherwise the records go to frmImportIredesPlan.AddHoles. The count is then
 * reported, and any exception is shown as a message.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.IREDES;

namespace Galmevo.SPCommon.IREDES
{
    /// <summary>
    /// Imports IREDES drilling quality (DRPQual) files. In update mode the drilled collar and toe
    /// of existing holes (matched by hole ID) are set from the file; otherwise the drilled holes
    /// are added as new holes.
    /// </summary>
    public class frmImportIredesQuality : XtraForm
    {
        /// <summary>
        /// Holds the chosen paths; Execute reads them back after ShowDialog returns, while the form
        /// is still undisposed.
        /// </summary>
        private readonly ListBox lstFiles = new ListBox { Left = 12, Top = 12, Width = 360, Height = 100 };

        private frmImportIredesQuality(bool update)
        {
            Text = update ? "Update Holes from IREDES Quality Files" : "Import IREDES Quality Files";
            ClientSize = new System.Drawing.Size(384, 155);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var browse = new Button { Text = "Browse...", Left = 12, Top = 120 };
            browse.Click += (s, e) =>
            {
                using (var dlg = new OpenFileDialog { Filter = "IREDES (*.xml)|*.xml|All files (*.*)|*.*", Multiselect = true })
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        lstFiles.Items.AddRange(dlg.FileNames);
            };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 216, Top = 120, Width = 75 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 297, Top = 120, Width = 75 };
            Controls.AddRange(new Control[] { lstFiles, browse, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public static void Execute(IWin32Window owner, SPBlast blast, bool update)
        {
            using (var frm = new frmImportIredesQuality(update))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return;
                try
                {
                    // ToList forces every file to be loaded and parsed here, so a bad file reaches
                    // the catch before the blast is changed in either mode.
                    var holes = frm.lstFiles.Items.Cast<string>().SelectMany(f =>
                    {
                        var doc = new XmlDocument();
                        doc.Load(f);
                        return DRPQualWrapper.Create(doc).Root._DrillQuality._HoleData.Select(x => x._Hole);
                    }).ToList();
                    int count = 0;
                    if (update)
                    {
                        blast.UndoManager.BeginTransaction(frm.Text);
                        // Records sharing an ID, even across files, are all applied in order, so
                        // the last one wins, yet each is counted.
                        foreach (var h in holes)
                        {
                            // A record with no ID is looked up as an empty string; records with no
                            // matching hole are skipped and not counted.
                            if (!(blast.FindHoleByID(h._HoleID.Value ?? "") is SPHole hole))
                                continue;
                            blast.UndoManager.MarkForEditUndo(hole);
                            hole.DrilledCoords = new T3DVector(h._StartPoint._PointX, h._StartPoint._PointY, h._StartPoint._PointZ);
                            hole.DrilledToe = new T3DVector(h._EndPoint._PointX, h._EndPoint._PointY, h._EndPoint._PointZ);
                            // The drilled length, angle and bearing hold the toe when the hole is recalculated.
                            var drilled = hole.DrilledToe - hole.DrilledCoords;
                            hole.DrilledLength = drilled.Magnitude();
                            hole.DrilledAngle = Math.PI - drilled.VertAngle();
                            // Adding 2π before the modulo brings a negative angle into 0..2π: −π/2
                            // becomes 3π/2, while π/4 stays π/4.
                            hole.DrilledBearing = (drilled.HorzAngle() + (2 * Math.PI)) % (2 * Math.PI);
                            count++;
                        }
                        blast.UndoManager.CommitTransaction();
                        blast.Invalidate(SPInvalidationSet.INVLD_ALL);
                        blast.RefreshViews();
                    }
                    else
                    {
                        // In add mode the reported count is whatever AddHoles returns, not the
                        // number of records read.
                        count = frmImportIredesPlan.AddHoles(blast, holes, true);
                    }
                    XtraMessageBox.Show(owner, string.Format("{0} holes imported.", count));
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show(owner, ex.Message);
                }
            }
        }
    }
}
