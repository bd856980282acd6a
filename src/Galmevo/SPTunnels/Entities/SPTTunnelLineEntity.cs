/*
 * Polyline entity that manages its own states, stays selectable and cannot be moved. Both
 * constructors set the same three flags, and editing goes straight to the base polyline.
 */
using System.Collections.Generic;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Forms;

namespace Galmevo.SPTunnels.Entities;

public class SPTTunnelLineEntity : PolylineClass
{
    public SPTTunnelLineEntity()
    {
        UseOwnStates = true;
        UnSelectable = false;
        Immobile = true;
    }

    public SPTTunnelLineEntity(PolylineClassType atype) : base(atype)
    {
        UseOwnStates = true;
        UnSelectable = false;
        Immobile = true;
    }

    public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
    {
        return (base.Edit(manager, group, editViewObj, grip));
    }
}
