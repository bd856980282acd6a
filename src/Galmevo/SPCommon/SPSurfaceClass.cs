using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

using Calnoza.Utils.IO;

using Galmevo.EVLibrary;

using static QuateLio.UndoManager;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// A triangulated surface of the blast (bench, face, drill floor, strata, imported or built from
    /// points), drawn by SPSurfaceViewObject in the display mode set on it.
    /// </summary>
    [XSerializable]
    public class SPSurfaceClass : BaseSurface
    {
        /// <summary>How the surface is drawn.</summary>
        public SPSurfaceDisplayMode DisplayMode { get; set; } = SPSurfaceDisplayMode.Triangles;

        /// <summary>True when the surface was surveyed (actual) rather than designed.</summary>
        public bool ActualData { get; set; }

        /// <summary>Name the surface was given where it came from (e.g. the imported surface's name).</summary>
        public string IDString { get; set; } = "";

        /// <summary>Holes whose burden is coloured over the surface; not saved.</summary>
        public List<SPHole> Holes { get; set; }

        /// <summary>Colours the triangles by the burden of Holes.</summary>
        public bool ColouredBurden { get; set; }

        /// <summary>Draws the burden planning surface as a heat map between the three colours.</summary>
        public bool BurdenHeatmap { get; set; }
        public Color BurdenHeatmapMinColor { get; set; } = Color.Red;
        public Color BurdenHeatmapTypicalColor { get; set; } = Color.Green;
        public Color BurdenHeatmapMaxColor { get; set; } = Color.Blue;

        public SPSurfaceClass()
        {
        }

        public SPSurfaceClass(ILayer layer)
        {
            Layer = layer;
        }

        public override bool IsActual()
        {
            return ActualData;
        }

        /// <summary>Triangulates the points into this surface's Delaunay.</summary>
        public void CreateSurfaceFromPoints(List<T3DVector> points)
        {
            Delaunay = new EVDelaunay(points, true);
        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            return new SPSurfaceViewObject(this, viewer);
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            SPSurfaceClass other = anObj as SPSurfaceClass ?? throw new ArgumentException("Attempted AssignData from non SPSurfaceClass object");
            base.AssignData(anObj, assignType);
            _Delaunay = other._Delaunay == null ? null : (EVDelaunay)other._Delaunay.Clone();
            _SurfaceID = other._SurfaceID;
            SkipCalculation = other.SkipCalculation;
            DisplayMode = other.DisplayMode;
            ActualData = other.ActualData;
            IDString = other.IDString;
            Holes = other.Holes;
            ColouredBurden = other.ColouredBurden;
            BurdenHeatmap = other.BurdenHeatmap;
            BurdenHeatmapMinColor = other.BurdenHeatmapMinColor;
            BurdenHeatmapTypicalColor = other.BurdenHeatmapTypicalColor;
            BurdenHeatmapMaxColor = other.BurdenHeatmapMaxColor;
            InvalidateDisplay();
        }

        public override object Clone()
        {
            SPSurfaceClass copy = new SPSurfaceClass();
            copy.AssignData(this, AssignDataType.Clone);
            return copy;
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            XmlExtendedReader xr = reader as XmlExtendedReader;
            _Delaunay = (EVDelaunay)xr.ReadObjectValue("Delaunay");
            _SurfaceID = (SPSurfaceType)xr.ReadInt("SurfaceID", (int)SPSurfaceType.None);
            DisplayMode = (SPSurfaceDisplayMode)xr.ReadInt("DisplayMode", (int)SPSurfaceDisplayMode.Triangles);
            ActualData = xr.ReadBool("ActualData", false);
            IDString = xr.ReadString("IDString", "");
            BurdenHeatmap = xr.ReadBool("BurdenHeatmap", false);
            BurdenHeatmapMinColor = Color.FromArgb(xr.ReadInt("BurdenHeatmapMinColor", Color.Red.ToArgb()));
            BurdenHeatmapTypicalColor = Color.FromArgb(xr.ReadInt("BurdenHeatmapTypicalColor", Color.Green.ToArgb()));
            BurdenHeatmapMaxColor = Color.FromArgb(xr.ReadInt("BurdenHeatmapMaxColor", Color.Blue.ToArgb()));
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter xw = writer as XmlExtendedWriter;
            xw.WriteValue("Delaunay", _Delaunay);
            xw.WriteValue("SurfaceID", (int)_SurfaceID);
            xw.WriteValue("DisplayMode", (int)DisplayMode);
            xw.WriteValue("ActualData", ActualData);
            xw.WriteValue("IDString", IDString);
            xw.WriteValue("BurdenHeatmap", BurdenHeatmap);
            xw.WriteValue("BurdenHeatmapMinColor", BurdenHeatmapMinColor.ToArgb());
            xw.WriteValue("BurdenHeatmapTypicalColor", BurdenHeatmapTypicalColor.ToArgb());
            xw.WriteValue("BurdenHeatmapMaxColor", BurdenHeatmapMaxColor.ToArgb());
        }
    }
}
