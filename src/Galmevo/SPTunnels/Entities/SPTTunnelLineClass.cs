using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Forms;
using static QuateLio.UndoManager;

namespace Galmevo.SPTunnels.Entities;

/// <summary>
/// The tunnel centre line: it cannot be moved, but it can be selected, and editing it changes the
/// project's world coordinates.
/// </summary>
[XSerializable]
public class SPTTunnelLineClass : StaticPolylineClass, IXmlSerializable, ICloneable
{
    public SPTTunnelLineClass() : base(PolylineClassType.Polyline)
    {
        UseOwnStates = true;
        Immobile = true;
        UnSelectable = false;
    }

    public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
    {
        if (Owner is not SPTProject project)
        {
            return (false);
        }

        // After the coordinates change, the blast positions and hole tracks must be brought up to
        // date in this order.
        if (frmEditWorldCoordinates.Execute(AppUtils.MainForm, project))
        {
            project.UpdateBlastCoordindates();
            project.UpdateHoleTracks();
            return (true);
        }

        return (false);
    }

    #region ICloneable Members

    /// <summary>
    /// The clone is a plain PolylineClass and not this type, so the copy loses the world-coordinate
    /// editing.
    /// </summary>
    public override object Clone()
    {
        PolylineClass result = new();
        result.AssignData(this);
        return result;
    }

    #endregion

    #region IXmlSerializable members

    public override void AssignData(object anObj, AssignDataType assignType)
    {
        var line = anObj as PolylineClass;
        if (line == null)
        {
            throw new System.ArgumentException("Attempted AssignData from non PolylineClass object");
        }

        base.AssignData(anObj, assignType);

        //Attention - PolylineClass doesn't have any other data members to AssignData

        //Coords field is assigned by base.AssignData(Anobj)
    }

    public override void ReadXml(XmlReader reader)
    {
        base.ReadXml(reader);

        var exreader = reader as XmlExtendedReader;

        //Attention - PolylineClass doesn't have any other data members to read
        //Coords field is read by base.ReadXML(reader)
    }

    public override void WriteXml(XmlWriter writer)
    {
        base.WriteXml(writer);

        var exwriter = writer as XmlExtendedWriter;

        //Attention - PolylineClass doesn't have any other data members to write
        //Coords field is written by base.WriteXML(writer)
    }
    #endregion
}
