/*
 * Lets the user pick a DXF file, then loads it with netDxf and appends its point positions and 3D
 * polyline vertices to the caller's list. Nothing is added if the dialog is cancelled, the path
 * does not exist, or the file fails to load.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using netDxf;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// Asks for a DXF file whose points and 3D polyline vertices give the custom face of an end
    /// plane, and reads them (in the file's coordinates) into the list.
    /// </summary>
    public class frmEndPlaneImportDXF : XtraForm
    {
        private readonly TextBox txtFileName = new TextBox();

        private frmEndPlaneImportDXF()
        {
            var btnBrowse = new Button { Text = "Browse..." };
            btnBrowse.Click += (s, e) =>
            {
                // CheckFileExists stops the browse dialog from returning a missing file. A path
                // typed into the box is still checked again in Execute.
                using (var open = new OpenFileDialog { Filter = "DXF files (*.dxf)|*.dxf", CheckFileExists = true })
                    if (open.ShowDialog(this) == DialogResult.OK) txtFileName.Text = open.FileName;
            };
            DialogRows.Build(this, "Import End Plane", ("DXF file", txtFileName), (null, btnBrowse));
        }

        public static bool Execute(IWin32Window owner, List<T3DVector> points)
        {
            using (var dlg = new frmEndPlaneImportDXF())
            {
                // Cancel or a path that is not an existing file both return false, and the list is
                // left untouched.
                if (dlg.ShowDialog(owner) != DialogResult.OK || !File.Exists(dlg.txtFileName.Text)) return false;
                var doc = DxfDocument.Load(dlg.txtFileName.Text);
                if (doc == null) return false;
                // Points are appended to whatever the list already holds; the list is not cleared
                // first. Point positions come first, then polyline vertices.
                foreach (var point in doc.Entities.Points)
                    points.Add(new T3DVector(point.Position.X, point.Position.Y, point.Position.Z));
                // Each 3D polyline's vertices are added in their stored order, one list entry per
                // vertex.
                foreach (var polyline in doc.Entities.Polylines3D)
                    foreach (var v in polyline.Vertexes)
                        points.Add(new T3DVector(v.X, v.Y, v.Z));
                return true;
            }
        }
    }
}
