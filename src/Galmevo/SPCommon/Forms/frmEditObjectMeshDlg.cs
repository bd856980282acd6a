/*
 * Edits the layer and surface type of the object meshes in a group through one dialog that starts
 * from the first mesh. The layer list is built from every layer of every ILayerGroup in the
 * owner's layer manager. The write lambda passed to ApplyEdit marks every mesh but the first for
 * undo, then applies both values to each mesh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Edits the layer and surface kind of the selected object meshes, as one undo step.</summary>
    public class frmEditObjectMeshDlg : SimpleEditDlg
    {
        private readonly ComboBox cboLayer, cboSurface;

        private frmEditObjectMeshDlg(IEntityOwner owner, SPObjectMeshClass mesh) : base("Edit Object Mesh")
        {
            // Groups that are not ILayerGroup are skipped, and the layers of the rest are
            // flattened into one list.
            cboLayer = AddRow("Layer", Choice(mesh.Layer, owner.LayerManager.Groups.OfType<ILayerGroup>().SelectMany(g => g.Layers)));
            cboSurface = AddRow("Surface", Choice(mesh.SurfaceID, Enum.GetValues(typeof(SPSurfaceType))));
            AddOkCancel();
        }

        /// <summary>Shows the dialog for the object meshes of the group; true on OK.</summary>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> group)
        {
            var meshes = group.OfType<SPObjectMeshClass>().ToList();
            if (meshes.Count == 0)
                return false;
            var dlg = new frmEditObjectMeshDlg(owner, meshes[0]);
            return ApplyEdit(parent, owner, meshes[0], dlg, () =>
            {
                foreach (var mesh in meshes)
                {
                    if (mesh != meshes[0])
                        owner.UndoManager.MarkForEditUndo(mesh);
                    // The layer is changed only when the selected item is an ILayer, so a
                    // selection that is not an ILayer leaves each mesh's layer as it was.
                    if (dlg.cboLayer.SelectedItem is ILayer layer)
                        mesh.Layer = layer;
                    // The surface list holds SPSurfaceType values, so this cast matches what
                    // Choice was given.
                    mesh.SurfaceID = (SPSurfaceType)dlg.cboSurface.SelectedItem;
                }
            });
        }
    }
}
