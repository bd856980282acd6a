/*
 * Declares the contracts for 3D coordinates, coordinate transforms and drawable map primitives,
 * plus the small enums they use for hemisphere, line style, fill style and kind of poly object.
 * Nothing here is implemented: ITransform converts between coordinate systems, and IMapPrimitive
 * items use an ITransform to compute or shift their coordinates, draw themselves and save or load
 * themselves in binary.
 */
using System;
using System.IO;
using System.Drawing;

namespace Galmevo.Blis.Coordinates
{
    public interface ICoordinate
    {
        double X { get; set; }
        double Y { get; set; }
        double Z { get; set; }
    }

    public enum HemisphereType
    {
        North,
        South,
        Either
    }

    /// <summary>
    /// Transform and Inverse write into a result object supplied by the caller instead of returning
    /// a new coordinate, so one result instance can be reused across many points.
    /// </summary>
    public interface ITransform
    {
        void Transform(ICoordinate input, ICoordinate result);
        void Inverse(ICoordinate input, ICoordinate result);
        double ConversionFactor { get; }
        HemisphereType Hemisphere { get; }
        Boolean IsMetric { get; }
        string UnitStr { get; }
    }

    public enum LineType
    {
        Solid,
        Dashed,
        Dotted,
        DotDash
    }

    public enum FillType
    {
        None,
        Solid,
        LeftHatch,
        RightHatch,
        CrossHatch,
        Dots
    };

    public enum PolyObjectType
    {
        Points,
        Polyline,
        Polygon,
        FilledPolygon,
        Mesh
    }

    /// <summary>
    /// The extent is grown through the four ref bounds, so a caller seeds them and then passes the
    /// same variables to every primitive to get the combined extent.
    /// </summary>
    public interface IMapPrimitive
    {
        Color DrawingColor { get; set; }
        void DrawItem(Graphics g, ITransform DrawingTransform, double scale, bool blackBackground);
        void CalcWorld(ITransform trans);
        void CalcWorldUsingInverse(ITransform trans);
        void TransformLocal(ITransform trans);
        void TransformWorld(ITransform trans);
        void ApplyUnitsScale(double scale);
        void BinarySave(BinaryWriter bw);
        int BinaryLoad(BinaryReader br, int format);
        void InflateExtent(ref double minx, ref double maxx, ref double miny, ref double maxy);
        ICoordinate FirstWorldCoordinate();
    }

}
