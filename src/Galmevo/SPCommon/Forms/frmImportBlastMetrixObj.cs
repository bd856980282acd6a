using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Imports a BlastMetrix survey into the blast: its crest and toe lines as polylines on the
    /// default layer, and each borehole as a hole from its collar to its toe (length, angle and
    /// bearing from the two points, diameter where given), as one undo step.
    /// </summary>
    public static class frmImportBlastMetrixObj
    {
        /// <summary>Asks for the BlastMetrix file and imports it; false when cancelled or unreadable.</summary>
        public static bool Execute(IWin32Window owner, SPBlast blast)
        {
            if (blast == null)
                return false;
            string fileName;
            using (var ofd = new OpenFileDialog { Filter = "BlastMetrix files (*.xml)|*.xml|All files (*.*)|*.*" })
            {
                if (ofd.ShowDialog(owner) != DialogResult.OK)
                    return false;
                fileName = ofd.FileName;
            }
            var reader = new SPBlastMetrixReader();
            if (!reader.ReadFromFile(fileName))
            {
                XtraMessageBox.Show(owner, "The BlastMetrix file could not be read.");
                return false;
            }

            blast.UndoManager.BeginTransaction("Import BlastMetrix");
            ILayer layer = blast.LayerManager.DefaultLayer;
            if (reader.HasCrest)
                AddLine(blast, layer, reader.CrestLine);
            if (reader.HasToe)
                AddLine(blast, layer, reader.ToeLine);
            foreach (var borehole in reader.Boreholes)
            {
                if (borehole._Collar == null || borehole._Toe == null)
                    continue;
                var data = (HoleDesignData)blast.SPDesignData.HoleDefaults.PrimaryDesignData().Clone();
                double dx = borehole._Toe.X - borehole._Collar.X, dy = borehole._Toe.Y - borehole._Collar.Y, dz = borehole._Toe.Z - borehole._Collar.Z;
                data.Length = Math.Sqrt(dx * dx + dy * dy + dz * dz);
                if (data.Length <= 0)
                    continue;
                // Angle from the vertical, bearing from north (+Y) toward east (+X), as the hole keeps them.
                data.Angle = Math.Acos(-dz / data.Length);
                data.Bearing = Math.Atan2(dx, dy);
                if (data.Bearing < 0)
                    data.Bearing += 2 * Math.PI;
                if (borehole._Diameter > 0)
                    data.DrillDiameter = borehole._Diameter;
                var hole = new SPHole(new T3DVector(borehole._Collar), data);
                hole.HoleID = string.IsNullOrEmpty(borehole._Name) ? blast.SPDesignData.NextHoleID : borehole._Name;
                if (string.IsNullOrEmpty(borehole._Name))
                    blast.SPDesignData.NextHoleID = BaseHole.ChangeHoleIDHole(hole.HoleID, 1);
                hole.Layer = blast.LayerManager.LayerByID(2);
                blast.AddEntity(hole, false);
                hole.DrillHole();
                hole.Invalidate(UndoOperation.UndoOperationType.Add);
                blast.UndoManager.MarkForAddUndo(hole);
                hole.MakeSnapshot(HoleUpdateSource.Import);
            }
            blast.UndoManager.CommitTransaction();
            blast.RefreshViews();
            return true;
        }

        private static void AddLine(SPBlast blast, ILayer layer, System.Collections.Generic.List<T3DVector> points)
        {
            var line = new PolylineClass(PolylineClassType.Polyline, layer, points);
            blast.AddEntity(line, false);
            blast.UndoManager.MarkForAddUndo(line);
        }
    }
}
