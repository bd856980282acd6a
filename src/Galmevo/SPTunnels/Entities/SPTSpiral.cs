/*
 * Builds an Archimedean spiral as a flat polyline, using the first existing point as its centre.
 * Every setter of the four shape values rebuilds the points, so CoordsList always follows the
 * latest settings. The one grip is that centre point. The shape values are written to XML after
 * the base polyline data and read back in the same order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Forms;
using static QuateLio.UndoManager;

namespace Galmevo.SPTunnels.Entities;

[XSerializable]
public class SPTSpiral : PolylineClass
{
    /// <summary>
    /// Roughly 144 steps per full turn (2π / 0.0436).
    /// </summary>
    private const double ANG_STEP = 0.04363323129985824d; // in radians; about 2.5 degrees; as much as needed for detail;

    private bool _Clockwise = true;

    private double _Spacing = 1;

    private double _StartAngle;

    //if counterclockwise, use negative AngStep, increments

    private double _StopRadius = 5;

    /// <summary>
    /// With an empty CoordsList the centre falls back to the origin.
    /// </summary>
    public SPTSpiral() : base(PolylineClassType.Polyline)
    {
        GeneratePoints();
    }

    /// <summary>
    /// this() builds a default spiral first, so the second GeneratePoints keeps that spiral's first
    /// point, the origin, as centre.
    /// </summary>
    public SPTSpiral(double startAngle, double spacing, double stopRadius, bool clockwise) : this()
    {
        _StartAngle = startAngle;
        _Spacing = spacing;
        _Clockwise = clockwise;
        _StopRadius = stopRadius;

        GeneratePoints();
    }

    public double StartAngle
    {
        get { return _StartAngle; }
        set
        {
            _StartAngle = value;
            GeneratePoints();
        }
    }

    public double Spacing
    {
        get { return _Spacing; }
        set
        {
            _Spacing = value;
            GeneratePoints();
        }
    }

    public bool Clockwise
    {
        get { return _Clockwise; }
        set
        {
            _Clockwise = value;
            GeneratePoints();
        }
    }

    public double StopRadius
    {
        get { return _StopRadius; }
        set
        {
            _StopRadius = value;
            GeneratePoints();
        }
    }

    public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
    {
        return frmEditSpiral.Execute(AppUtils.MainForm, manager.EntityOwner, group);
    }

    public override IEnumerable<T3DVector> Grips()
    {
        yield return CoordsList[0];
    }

    public override T3DVector GetGrip(int grip)
    {
        if (grip == 0)
        {
            return CoordsList[grip];
        }

        return null;
    }

    public override int GripCount()
    {
        return 1;
    }

    /// <summary>
    /// The radius grows by _Spacing per full turn, starting at 0 at the start angle. Example:
    /// spacing 1 and stop radius 5 give b≈0.159 and about 0.0069 more radius per step, so about 720
    /// steps (5 turns × 144) until the radius reaches 5.
    /// </summary>
    private void GeneratePoints()
    {
        var origPt = CoordsList.Count > 0 ? CoordsList[0] : new T3DVector(0, 0, 0);
        CoordsList.Clear();
        double point;
        var b = _Spacing / (2 * Math.PI);
        // Counterclockwise runs produce negative radii, which flip each point through the centre.
        // The extra π turns it back, so both directions start facing the same way.
        var ang1 = _Clockwise ? _StartAngle : Math.PI + _StartAngle;
        var a = -b * ang1;
        var ang2 = _Clockwise ? ANG_STEP : -ANG_STEP;
        // The point is added before the test, so the last point is the first one whose radius
        // reaches _StopRadius.
        do
        {
            point = a + b * ang1;
            // X uses sine and Y uses cosine, so angle 0 points along +Y and growing angles turn
            // clockwise.
            CoordsList.Add(new T3DVector(point * Math.Sin(ang1), point * Math.Cos(ang1), 0) + origPt);
            ang1 += ang2;
        } while (Math.Abs(point) < _StopRadius);
    }

    #region Input/Output methods

    public override void ReadXml(XmlReader reader)
    {
        base.ReadXml(reader);

        var exReader = reader as XmlExtendedReader;
        _StartAngle = exReader.ReadDouble("StartAngle", _StartAngle);
        _Spacing = exReader.ReadDouble("Spacing", _Spacing);
        _Clockwise = exReader.ReadBool("Clockwise", _Clockwise);
        _StopRadius = exReader.ReadDouble("StopRadius", _StopRadius);
    }

    public override void WriteXml(XmlWriter writer)
    {
        base.WriteXml(writer);

        var exWriter = writer as XmlExtendedWriter;
        exWriter.WriteValue("StartAngle", _StartAngle);
        exWriter.WriteValue("Spacing", _Spacing);
        exWriter.WriteValue("Clockwise", _Clockwise);
        exWriter.WriteValue("StopRadius", _StopRadius);
    }

    #endregion Input/Output methods

    #region IMovableEntity

    public override object Clone()
    {
        var result = new SPTSpiral();
        result.AssignData(this);
        return result;
    }

    /// <summary>
    /// Fields are set directly rather than through the setters, so no regeneration happens here.
    /// </summary>
    public override void AssignData(object anObj, AssignDataType assignType)
    {
        if (anObj is not SPTSpiral otherSpiral)
        {
            throw new ArgumentException("Attempted AssignData from non SPTSpiral object");
        }

        base.AssignData(anObj, assignType);

        _StartAngle = otherSpiral._StartAngle;
        _Spacing = otherSpiral._Spacing;
        _Clockwise = otherSpiral._Clockwise;
        _StopRadius = otherSpiral._StopRadius;
    }

    #endregion
}
