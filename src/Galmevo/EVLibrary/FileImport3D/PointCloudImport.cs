using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Galmevo.EVLibrary.FileImport3D
{
    /// <summary>What the point cloud importers share: the file question and putting the points into the model.</summary>
    internal static class PointCloudImport
    {
        /// <summary>The file to read: the one given, else the one the user picks (null when cancelled).</summary>
        public static string AskFileName(IWin32Window owner, string filename, string filesText, string extension)
        {
            if (!string.IsNullOrEmpty(filename))
                return filename;
            using (var dlg = new OpenFileDialog())
            {
                dlg.Filter = string.Format("{0} (*.{1})|*.{1}|*.*|*.*", filesText, extension);
                return dlg.ShowDialog(owner) == DialogResult.OK ? dlg.FileName : null;
            }
        }

        /// <summary>
        /// Adds the points as one points-only polyline on a new layer named after the file, in the
        /// import layer group, as one undo step.
        /// </summary>
        public static void AddPoints(BaseEntityOwner dataOwner, string filename, List<T3DVector> points)
        {
            ILayerGroup group = dataOwner.LayerManager.EnsureGroupExists(101, Properties.strResources.stImportLayerGroupName, 800);
            ILayer layer = group.CreateLayer(ILayerType.GeneralGraphics, Path.GetFileNameWithoutExtension(filename));
            layer.PointStyle = BaseLayer.LayerPointStyle.Dot;
            layer.Visible = true;
            dataOwner.UndoManager.BeginTransaction(Properties.strResources.stImportPointCloud);
            var poly = new PolylineClass(PolylineClassType.Points, layer);
            poly.CoordsList.AddRange(points);
            dataOwner.AddEntity(poly);
            dataOwner.UndoManager.MarkForAddUndo(poly);
            dataOwner.UndoManager.CommitTransaction();
        }

        public static void ShowError(IWin32Window owner, string filename, string message)
        {
            MessageBox.Show(owner, string.Format(Properties.strResources.stPointCloudReadError, Path.GetFileName(filename), message),
                Properties.strResources.stImportPointCloud, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
