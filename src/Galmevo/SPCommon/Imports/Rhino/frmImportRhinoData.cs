/*
 * Imports one Rhino XML file into a blast. Execute either asks for the file or takes a given path,
 * reads it with RhinoData.FromFile, and only then shows this dialog so the user picks which parts
 * to take as ImportOptions flags. Holes, log trace names and surfaces are then applied between one
 * BeginTransaction and CommitTransaction, and the counts are shown.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPCommon.Imports.Rhino
{
    /// <summary>
    /// Imports one Rhino XML file into the blast: asks what to take (collars, tracks, diameters,
    /// profile data, intercepts, surfaces), then adds new holes, updates matching ones and adds the
    /// surfaces, as one undo step.
    /// </summary>
    public class frmImportRhinoData : SimpleEditDlg
    {
        private readonly CheckBox chkCollar, chkTrack, chkDiameter, chkProfile, chkIntercepts, chkSurfaces;

        private frmImportRhinoData() : base("Import Rhino Data")
        {
            chkCollar = AddCheck("Hole location", true);
            chkTrack = AddCheck("Hole track", true);
            chkDiameter = AddCheck("Diameter", true);
            chkProfile = AddCheck("Profile data", true);
            chkIntercepts = AddCheck("Intercepts", true);
            chkSurfaces = AddCheck("Surfaces", true);
            AddOkCancel();
        }

        private RhinoData.ImportOptions Options
        {
            get
            {
                // Each ticked box adds its flag: ticking only location and track gives Collar |
                // Track, and ticking none gives None.
                var result = RhinoData.ImportOptions.None;
                if (chkCollar.Checked) result |= RhinoData.ImportOptions.Collar;
                if (chkTrack.Checked) result |= RhinoData.ImportOptions.Track;
                if (chkDiameter.Checked) result |= RhinoData.ImportOptions.Diameter;
                if (chkProfile.Checked) result |= RhinoData.ImportOptions.ProfileData;
                if (chkIntercepts.Checked) result |= RhinoData.ImportOptions.Intercepts;
                if (chkSurfaces.Checked) result |= RhinoData.ImportOptions.Surfaces;
                return result;
            }
        }

        /// <summary>Asks for the Rhino file, then imports it; false when cancelled or unreadable.</summary>
        public static bool Execute(IWin32Window owner, SPBlast blast)
        {
            using (var ofd = new OpenFileDialog { Filter = "Rhino data (*.xml)|*.xml|All files (*.*)|*.*" })
            {
                if (ofd.ShowDialog(owner) != DialogResult.OK)
                    return false;
                return Execute(owner, blast, ofd.FileName);
            }
        }

        /// <summary>Asks what to import from the file and imports it; false when cancelled or unreadable.</summary>
        public static bool Execute(IWin32Window owner, SPBlast blast, string fileName)
        {
            var data = RhinoData.FromFile(fileName);
            // An unreadable file returns false before the options dialog is shown.
            if (data == null)
                return false;
            RhinoData.ImportOptions options;
            using (var frm = new frmImportRhinoData())
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                // Options are read while the form is still alive, inside the using block.
                options = frm.Options;
            }

            int countAdd = 0, countUpdate = 0, countSurfaces = 0;
            // One design-data object is shared by every AddOrUpdateHoleToBlast call in this
            // import.
            var holeData = new Galmevo.CommonDesign.HoleDesignData();
            blast.UndoManager.BeginTransaction("Import RHINO data");
            foreach (var rhinoHole in data.Holes.Hole)
            {
                // Holes with no ID, or that RhinoData.IsValid rejects, are neither added nor
                // updated nor counted.
                if (string.IsNullOrEmpty(rhinoHole.HoleID) || !RhinoData.IsValid(rhinoHole))
                    continue;
                // A null result is counted as an update of an existing hole, anything else as an
                // added hole.
                if (RhinoData.AddOrUpdateHoleToBlast(blast, rhinoHole, holeData, options) == null)
                    countUpdate++;
                else
                    countAdd++;
            }
            // Trace names are collected from every hole, skipped ones included, whatever options
            // were chosen.
            var traceNames = data.Holes.Hole.SelectMany(x => x.ProfileData.Profile).Select(x => x.TraceName).Distinct().ToArray();
            // Only names not already listed are added; Distinct keeps one copy of each name from
            // the file.
            blast.SPDefaultValues.LogDataNames.AddRange(traceNames.Where(x => !blast.SPDefaultValues.LogDataNames.Contains(x)));
            // Surfaces are taken only when that option is ticked and the file has a surface list;
            // AddSurface returning false leaves a surface uncounted.
            if (options.HasFlag(RhinoData.ImportOptions.Surfaces) && data.Surfaces?.Surface != null)
            {
                foreach (var surface in data.Surfaces.Surface)
                    if (RhinoData.AddSurface(blast, surface))
                        countSurfaces++;
            }
            blast.UndoManager.CommitTransaction();
            XtraMessageBox.Show(owner, $"Added {countAdd} new holes, updated {countUpdate} holes, add {countSurfaces} surfaces");
            return true;
        }
    }
}
