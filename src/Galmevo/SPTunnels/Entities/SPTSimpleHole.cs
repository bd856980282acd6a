/*
 * Models a hole as a start point (_Coords) and a toe point, with an id, a diameter, a hole type
 * and optional as-drilled deviation data, which it draws, describes, copies and serializes. It can
 * be built from an SPTHole, whose values it copies while keeping a reference to that hole. Whether
 * _AsDrilled is null decides how many grips the entity shows: two for the design points, or four
 * when the as-drilled pair follows them. ReadXml and WriteXml handle the same five fields in the
 * same order inside an "SPTSimpleHole" wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Forms;
using Galmevo.SPTunnels.Properties;
using Galmevo.SPTunnels.ViewObjects;
using static QuateLio.UndoManager;
using Galmevo.WinForms;

namespace Galmevo.SPTunnels.Entities;

[XSerializable]
public class SPTSimpleHole : BaseEntity, ICoordinate, IXmlSerializable
{
    /// <summary>
    /// Null when there is no deviation data. Setting it turns on grips 2 and 3 and hides nothing
    /// else.
    /// </summary>
    private SPTAsDrilledClass _AsDrilled;
    private T3DVector _Coords;

    private double _Diameter = 100;
    private SPTHole _Hole;

    private int _HoleType;
    private string _HoleID;

    private T3DVector _ToePt;

    public SPTSimpleHole() { }

    /// <summary>
    /// Both points are copied into new vectors, so later changes to the caller's vectors do not
    /// move this hole. asDrilled is stored as passed, not copied.
    /// </summary>
    public SPTSimpleHole(SPTHole hole, string holeID, T3DVector coords, T3DVector toePt, double diameter, int holeType, SPTAsDrilledClass asDrilled)
    {
        _Hole = hole;

        _HoleID = holeID;

        _Coords = new T3DVector(coords);

        _ToePt = new T3DVector(toePt);

        _Diameter = diameter;

        _HoleType = holeType;

        _AsDrilled = asDrilled;
    }

    /// <summary>
    /// Takes every value from the SPTHole. The as-drilled data is copied only when the hole has
    /// some, and stays null otherwise.
    /// </summary>
    public SPTSimpleHole(SPTHole hole)
    {
        _Hole = hole;

        _HoleID = hole.HoleID;

        _Coords = new T3DVector(((BasePoint)hole).Coords);

        _ToePt = new T3DVector(hole.ToePt);

        _Diameter = hole.Diameter;

        _HoleType = hole.HoleType;

        _AsDrilled = _Hole.AsDrilled == null ? null : new SPTAsDrilledClass(_Hole.AsDrilled);
    }

    public SPTHole Hole
    {
        get { return _Hole; }
    }

    public string HoleID
    {
        get { return _HoleID; }
        set { _HoleID = value; }
    }

    public T3DVector Coords
    {
        get { return _Coords; }
    }

    public T3DVector ToePt
    {
        get { return _ToePt; }
    }

    public double Diameter
    {
        get { return _Diameter; }
        set { _Diameter = value; }
    }

    public SPTAsDrilledClass AsDrilled
    {
        get { return _AsDrilled; }
    }

    public int HoleType
    {
        get { return _HoleType; }
    }

    /// <summary>
    /// Stores a copy, so later edits to the caller's object do not reach this hole.
    /// </summary>
    public void AddHoleDeviationData(SPTAsDrilledClass asDrilled)
    {
        _AsDrilled = new SPTAsDrilledClass(asDrilled);
    }

    /// <summary>
    /// Seeds the as-drilled pair with the design start and toe points, so grips 2 and 3 start on
    /// top of grips 0 and 1.
    /// </summary>
    public void AddHoleDeviationData()
    {
        _AsDrilled = new SPTAsDrilledClass(_Coords, _ToePt);
    }

    public void ClearHoleDeviationData()
    {
        _AsDrilled = null;
    }

    /// <summary>
    /// base.AssignData runs before the type check. After that, the id, cloned points, diameter and
    /// a copy of the as-drilled data are taken from the source. _Hole and _HoleType keep their
    /// current values.
    /// </summary>
    public override void AssignData(object anObj, AssignDataType assignType)
    {
        base.AssignData(anObj, assignType);

        SPTSimpleHole holeObj = anObj as SPTSimpleHole;
        if (holeObj == null)
        {
            throw new ArgumentException("Attempted AssignData from non SPTSimpleHole object");
        }

        _HoleID = holeObj._HoleID;

        _Coords = (T3DVector)holeObj._Coords.Clone();

        _ToePt = (T3DVector)holeObj._ToePt.Clone();

        _Diameter = holeObj._Diameter;

        if (holeObj._AsDrilled == null)
        {
            _AsDrilled = null;
        }
        else
        {
            _AsDrilled = new SPTAsDrilledClass(holeObj._AsDrilled);
        }
    }

    /// <summary>
    /// The clone starts from the parameterless constructor and gets only what AssignData copies.
    /// </summary>
    public override object Clone()
    {
        SPTSimpleHole result = new SPTSimpleHole();
        result.AssignData(this);
        return result;
    }

    /// <summary>
    /// The list depends on the owner: a blast's Nodes or an as-drilled owner's SurveyEntities. Any
    /// other owner, or no owner, gives null.
    /// </summary>
    protected override IList GetCollection()
    {
        if (Owner != null && Owner is SPTBlast)
        {
            return (Owner as SPTBlast).Nodes;
        }

        if (Owner != null && Owner is AsDrilledEntityOwner)
        {
            return (Owner as AsDrilledEntityOwner).SurveyEntities;
        }

        return null;
    }

    public override T3DVector GetOrigin()
    {
        return _Coords;
    }

    /// <summary>
    /// Fields are read in the exact order WriteXml writes them. Hole type and the SPTHole reference
    /// are not part of the XML.
    /// </summary>
    public override void ReadXml(XmlReader reader)
    {
        base.ReadXml(reader);

        XmlExtendedReader exReader = reader as XmlExtendedReader;
        exReader.ReadWrapper();

        _HoleID = exReader.ReadString(@"HoleID", _HoleID);
        _Coords = (T3DVector)exReader.ReadObjectValue(@"Coords");
        _ToePt = (T3DVector)exReader.ReadObjectValue(@"ToePt");
        _Diameter = exReader.ReadDouble(@"Diameter", _Diameter);
        _AsDrilled = (SPTAsDrilledClass)exReader.ReadObjectValue(@"AsDrilled");

        exReader.EndWrapper();
    }

    public override void WriteXml(XmlWriter writer)
    {
        base.WriteXml(writer);

        XmlExtendedWriter exWriter = writer as XmlExtendedWriter;
        exWriter.WriteWrapper(@"SPTSimpleHole");

        exWriter.WriteValue(@"HoleID", _HoleID);
        exWriter.WriteValue(@"Coords", _Coords);
        exWriter.WriteValue(@"ToePt", _ToePt);
        exWriter.WriteValue(@"Diameter", _Diameter);
        exWriter.WriteValue(@"AsDrilled", _AsDrilled);

        exWriter.EndWrapper();
    }

    public override IViewObject GetViewObject(IDataView viewer)
    {
        if (viewer is EVOpenGLControl)
        {
            return new SPTSimpleHoleViewObj(this, viewer);
        }

        return null;
    }

    public override string GetStatusString()
    {
        return strResources.stSimpleHole;
    }

    public override void AddInformation(List<string> info, int grip)
    {
        info.Add(_HoleID);
        info.Add(string.Format(strResources.stHoleInfo2, UIEditControlsMgr.ShowCoords(null, _Coords.X, _Coords.Y, _Coords.Z),
            UIEditControlsMgr.ShowCoords(null, _ToePt.X, _ToePt.Y, _ToePt.Z)));
        // The length is the straight 3D distance from the start point to the toe. For example,
        // (0,0,0) to (3,4,0) gives 5.
        info.Add(UIEditControlsMgr.ShowMeasure(strResources.stHoleLength, T3DVector.Distance3D(_Coords, _ToePt)));

        base.AddInformation(info, grip);
    }

    public override string CopyText()
    {
        // Nine tab-separated fields, with each coordinate fixed to three decimals (2 becomes
        // "2.000"), followed by the id, the type label and the layer name.
        return
            $"{_Coords.X:f3}\t{_Coords.Y:f3}\t{_Coords.Z:f3}\t{_ToePt.X:f3}\t{_ToePt.Y:f3}\t{_ToePt.Z:f3}\t{_HoleID}\t{strResources.stSimpleHole}\t{Layer.Name}";
    }

    public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
    {                
        return (true);
    }

    /// <summary>
    /// Must match the number of points Grips yields: 2 design points, plus 2 when as-drilled data
    /// exists.
    /// </summary>
    public override int GripCount()
    {
        return _AsDrilled != null ? 4 : 2;
    }

    public override IEnumerable<T3DVector> Grips()
    {
        yield return _Coords;
        yield return _ToePt;

        if (_AsDrilled != null)
        {
            yield return _AsDrilled.Coords;
            yield return _AsDrilled.ToePt;
        }
    }

    /// <summary>
    /// Index 0 is the start point, 1 the toe, 2 and 3 the as-drilled start and toe. Any other index
    /// falls back to the start point.
    /// </summary>
    public override T3DVector GetGrip(int grip)
    {
        if (grip == 0)
        {
            return _Coords;
        }

        if (grip == 1)
        {
            return _ToePt;
        }

        if (grip == 2)
        {
            return _AsDrilled.Coords;
        }

        if (grip == 3)
        {
            return _AsDrilled.ToePt;
        }

        return _Coords;
    }
}
