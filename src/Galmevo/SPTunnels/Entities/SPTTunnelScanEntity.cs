/*
 * Wraps an SPTTunnelScan as a project entity that manages its own states and cannot be selected,
 * moved, grouped or edited. Extents come from the scan. The origin and the only grip is the first
 * point of the first non-empty section profile, searched across five section lists. Cloning has to
 * give the new entity a scan before AssignData, because AssignData copies into the existing scan
 * instead of replacing it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.ViewObjects;
using static QuateLio.UndoManager;

namespace Galmevo.SPTunnels.Entities;

[XSerializable]
public class SPTTunnelScanEntity : BaseEntity, IXmlSerializable, ICloneable
{
    private SPTTunnelScan _Scan;

    private SPTProject _Project => Owner as SPTProject;

    public SPTTunnelScanEntity()
    {
        UseOwnStates = true;
        UnSelectable = true;
        Immobile = true;
    }

    /// <summary>
    /// The scan is stored as passed, not copied, and the layer is set here.
    /// </summary>
    public SPTTunnelScanEntity(SPTTunnelScan scan, ILayer layer)
    {
        UseOwnStates = true;
        UnSelectable = true;
        Immobile = true;
        Layer = layer;
        _Scan = scan;
    }

    public SPTTunnelScan Scan
    {
        get { return _Scan; }
        set { _Scan = value; }
    }

    #region IGroupableEntity

    /// <summary>
    /// Copies into the existing scan object, so _Scan must already be set. A fresh entity has no
    /// scan, so Clone assigns a new scan first.
    /// </summary>
    public override void AssignData(object anObj, AssignDataType assignType)
    {
        var scanEntity = anObj as SPTTunnelScanEntity;
        if (scanEntity == null)
        {
            throw new ArgumentException("Attempted AssignData from non SPTTunnelScanEntity object");
        }

        base.AssignData(anObj, assignType);

        _Scan.AssignData(scanEntity._Scan);
    }

    #endregion

    #region Data Operations

    public override bool CanGroup()
    {
        return (false);
    }

    public override void GetExtents(T3DRectPrism rect)
    {
        // Needs _Scan to be set, since it only passes the request on to the scan.
        _Scan.GetExtents(rect);
    }

    #endregion

    #region Editing

    public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
    {
        return false;
    }

    #endregion

    #region Display Operations

    /// <summary>
    /// Only a project owner gives a list, its TunnelScans. Otherwise the result is null.
    /// </summary>
    protected override IList GetCollection()
    {
        if (Owner is SPTProject)
        {
            return (Owner as SPTProject).TunnelScans;
        }

        return (null);
    }

    /// <summary>
    /// Searches the sections in a fixed order: extruded, designed, as-drilled, blasted, then
    /// shotcrete. It returns the first point of the first profile that has any points, or null when
    /// every profile is empty.
    /// </summary>
    public override T3DVector GetOrigin()
    {
        foreach (var sec in _Scan.ExtrudedSections)
        {
            if (sec.Profile.Count > 0)
            {
                return (sec.Profile[0]);
            }
        }

        foreach (var sec in _Scan.DesignedSections)
        {
            if (sec.Profile.Count > 0)
            {
                return (sec.Profile[0]);
            }
        }

        foreach (var sec in _Scan.AsDrilledSections)
        {
            if (sec.Profile.Count > 0)
            {
                return (sec.Profile[0]);
            }
        }

        foreach (var sec in _Scan.BlastedSections)
        {
            if (sec.Profile.Count > 0)
            {
                return (sec.Profile[0]);
            }
        }

        foreach (var sec in _Scan.ShotcreteSections)
        {
            if (sec.Profile.Count > 0)
            {
                return (sec.Profile[0]);
            }
        }

        return (null);
    }

    public override IViewObject GetViewObject(IDataView viewer)
    {
        return new SPTTunnelScanViewObj(this, viewer);
    }

    public override string GetStatusString()
    {
        return (Properties.strResources.stTunnelScanEntity);
    }

    #endregion

    #region IEditableObject Members

    /// <summary>
    /// Yields nothing when no origin exists, matching a GripCount of 0.
    /// </summary>
    public override IEnumerable<T3DVector> Grips()
    {
        var ptOrig = GetOrigin();
        if (ptOrig != null)
        {
            yield return ptOrig;
        }
    }

    /// <summary>
    /// Calls GetOrigin again, so it repeats the same search through the section lists.
    /// </summary>
    public override int GripCount()
    {
        return (GetOrigin() != null ? 1 : 0);
    }

    #endregion

    #region Input/Output methods

    public override void ReadXml(XmlReader reader)
    {
        base.ReadXml(reader);

        var exReader = reader as XmlExtendedReader;

        // Replaces the scan with the deserialized object instead of copying into the existing one.
        _Scan = (SPTTunnelScan)exReader.ReadObjectValue("Scan");
    }

    public override void WriteXml(XmlWriter writer)
    {
        base.WriteXml(writer);
        var exWriter = writer as XmlExtendedWriter;

        exWriter.WriteValue("Scan", _Scan);
    }

    #region ICloneable Members

    public override object Clone()
    {
        // The fresh scan has to exist before AssignData, which copies the source scan into it.
        var result = new SPTTunnelScanEntity();
        result._Scan = new SPTTunnelScan();
        result.AssignData(this);
        return result;
    }

    #endregion
    #endregion
}
