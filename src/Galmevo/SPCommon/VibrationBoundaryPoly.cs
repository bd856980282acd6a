/*
 * Restricts a polyline to the Relief variant. Outside it, Edit shows a message and refuses, and
 * GetViewObject marks the entity immobile before building its view; the constructors only pass
 * their arguments to PolylineClass.
 */
using OpenTK.Graphics.OpenGL;
using System.Collections.Generic;
using Calnoza.Utils;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon
{
    public class VibrationBoundaryPoly : PolylineClass
    {
        public VibrationBoundaryPoly()
        {
        }

        public VibrationBoundaryPoly(PolylineClassType atype)
            : base(atype)
        {
        }

        public VibrationBoundaryPoly(PolylineClassType atype, ILayer layer)
            : base(atype, layer)
        {
        }

        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            //Only Relief Benches can edit this entity
            if (SPFeatures.Variant != SPFeatures.SPVariant.Relief)
            {
                XtraMessageBox.Show(StrResources.stCantEditVibPoly);
                // The base Edit is skipped, so the manager gets false and no edit runs.
                return false;
            }
            return base.Edit(manager, group, editViewObj, grip);
        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            //Outside Relief Benches this entity is locked.
            if (SPFeatures.Variant != SPFeatures.SPVariant.Relief)
            {
                // Set on each call outside Relief, before the base view object is created.
                Immobile = true;
            }
            return base.GetViewObject(viewer);
        }
    }
}
