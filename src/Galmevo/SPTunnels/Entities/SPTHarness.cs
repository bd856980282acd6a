/*
 * Adapts the shared harness entity to tunnel blasts: its collection is the owning SPTBlast's
 * harness list, and editing opens the harness dialog. Cord consumption is measured from the
 * connection points among its sub-entities. After loading, the cord resource is linked to the
 * blast's resource manager: the manager's own instance with the same resource ID is used if there
 * is one, and a reference is added either way.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Calnoza.Utils.IO;
using Calnoza.WinForms;

using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Forms;
using Galmevo.SPTunnels.ViewObjects;

namespace Galmevo.SPTunnels.Entities
{
    [XSerializable]
    public class SPTHarness : SPHarness
    {
        public SPTHarness()
            : base() { }

        public SPTHarness(string name, ISResource cordResource, bool closedLoop)
            : base(name, cordResource, closedLoop) { }

        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip) 
        {
            return frmEditHarnessDlg.Execute(AppUtils.MainForm, Owner, group, false);
        }

        protected override IList GetCollection()
        {
            // Different collections between SP and SPT
            if (Owner != null && Owner is SPTBlast)
            {
                // Returns null when the owner is missing or is not a tunnel blast.
                return ((SPTBlast)Owner).Harnesses;
            }

            return null;
        }

        public override object Clone()
        {
            SPTHarness clone = new SPTHarness();
            clone.AssignData(this, QuateLio.UndoManager.AssignDataType.Clone);
            return clone;
        }

        public override void UpdateConsumption(RMConsumption consumption)
        {
            // Points are taken in sub-entity order, so that order sets the path measured. For
            // example, (0,0,0), (3,0,0), (3,4,0) give a length of 7 when open and a perimeter of
            // 12 when closed.
            List<T3DVector> points = new List<T3DVector>();
            foreach (BaseEntity subEntity in this.SubEntities)
            {
                if (subEntity is SPHarnessConnectionPoint)
                {
                    points.Add((subEntity as SPHarnessConnectionPoint).Coords);
                }
            }
            // Get the perimeter if closed loop, hose length otherwise
            double tCordLength = this._ClosedPath ? EVGeometricAlgor.Get3DPerimeter(points) : EVGeometricAlgor.Get3DLength(points);
            consumption.Add(this._CordResource, tCordLength, RMConsumptionType.ISLength, false, 0);
        }

        public override void AfterLoad()
        {
            base.AfterLoad();
            RMResourceMgr tResources = (Owner as SPTBlast)?.Resources; // null check on Resources and Owner
            if (tResources == null || this._CordResource == null)
            {
                return;
            }

            // If the manager does not hold this exact object but knows its resource ID, the
            // manager's instance replaces it. If the ID is unknown, the resource is kept without
            // adding a reference.
            if (!tResources.Contains(this._CordResource))
            {
                if (tResources.CheckResource(this._CordResource.GetRID()))
                {
                    BaseResource cordResource1 = tResources.GetResource(this._CordResource.GetRID());
                    if (cordResource1 != null)
                    {
                        cordResource1.AddRef();
                        // If the manager's instance is not an ISResource, the loaded resource is
                        // kept, but the reference was still added to the manager's instance.
                        this._CordResource = cordResource1 as ISResource ?? this._CordResource;
                    }
                }
            }
            else
            {
                this._CordResource.AddRef();
            }
        }
    }
}
