/*
 * Polyline drawing tool that turns the clicked points into a custom profile entity on layer 30 and
 * then closes itself. The base polyline tool collects the points. AddEntity cleans them up,
 * requires enough distinct points, and adds the profile as one undo step.
 */
using System;
using Galmevo.EVLibrary;
using DevExpress.XtraBars;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels.Tools
{
    public class SPTCustomProfileTool : PolylineTool
    {
        public SPTCustomProfileTool()
            : base()
        {
            _ToolType = ToolMode.Design;
            _ToolName = strResources.stCustomProfileTool;
            _ToolHint = strResources.stCustomProfileToolHint;
            _PolylineType = PolylineClassType.SPTCustomProfileObject;
        }

        public SPTCustomProfileTool(BarButtonItem button)
            : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = strResources.stCustomProfileTool;
            _ToolHint = strResources.stCustomProfileToolHint;
            _PolylineType = PolylineClassType.SPTCustomProfileObject;
        }

        protected override void AddEntity()
        {
            // Duplicates are removed with a 0.1 tolerance before counting. Example: three clicks
            // where two coincide leave two points, so no profile is added and the tool stays open.
            EVGeometricAlgor.RemoveDuplicates(_Coords, 0.1);
            if (_Coords.Count < 2)
            {
                return;
            }

            // Both constructors set this type, so in practice a profile needs at least three
            // points. Returning early leaves the tool open for more input.
            if ((_PolylineType == PolylineClassType.SPTCustomProfileObject) && (_Coords.Count < 3))
            {
                return;
            }

            _Manager.EntityOwner.UndoManager.BeginTransaction(strResources.stAddCustomProfile);

            SPTCustomProfileObject poly = new SPTCustomProfileObject();
            poly.Layer = _Manager.EntityOwner.LayerManager.LayerByID(30);
            poly.CoordsList.AddRange(_Coords);
            poly.PrepareEndPoints();
            poly.Layer.Visible = true;
            _Manager.EntityOwner.AddEntity(poly);
            _Manager.EntityOwner.UndoManager.MarkForAddUndo(poly);
            _Manager.EntityOwner.UndoManager.CommitTransaction();
            _Manager.EntityOwner.RefreshViews();
            _Manager.CloseTool(this);
        }
    }
}
