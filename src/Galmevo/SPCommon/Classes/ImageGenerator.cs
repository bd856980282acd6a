/*
 * Renders a blast plan as JPEG tile images. The constructor turns the blast data so its plan
 * bearing points up. It then fits all collars, toes and bounds into the requested bitmap size and
 * loads mid-depth firing times into a Delaunay triangulation. GenerateTile and the static Generate
 * trim the requested layers to those the data supports, and Render draws them onto _Canvas; some
 * overlays also draw a legend into _LegendCanvas. GenerateLayer encodes both bitmaps into streams
 * on a TileSet and drops them, so each call renders afresh using the shared _Xref, _Yref and
 * _Scale mapping.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using Calnoza;
using Calnoza.Utils;
using System.Windows.Forms;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Classes
{
    public class ImageGenerator
    {
        /// <summary>
        /// Layers a tile can contain; LayerTypeToString turns each into a two-letter code, and
        /// those codes form the tile's Layer text and the saved file names.
        /// </summary>
        public enum LayerType
        {
            HoleCollars = 0,
            HoleID,
            HoleTrack,
            InitiationTime,
            SurfaceTie,
            AngleOfInitiation,
            BurdenRelief,
            FirstMovement,
            Temperature,
            WaterDepth,
            DrillAccuracy,
            LoadAccuracy,
            WaterRecharge,
            Annotation,
            Sequence
        }

        /// <summary>
        /// How DrawTie frames a tie label: Normal puts it on a white patch, Boxed adds an outline
        /// in the tie colour, Solid uses white text on black.
        /// </summary>
        private enum LabelStyle
        {
            Normal,
            Boxed,
            Solid
        }

        /// <summary>
        /// Wire makes DrawTie draw the tie line dashed instead of solid.
        /// </summary>
        private enum LineStyle
        {
            Normal,
            Wire
        }

        /// <summary>
        /// Sideways offset profile for bent ties, sampled at seven evenly spaced points from one
        /// end of the tie to the other. It rises to 0.225 at the middle and is zero at both ends.
        /// GetBendDisp interpolates between these samples, and the result is a fraction of the tie
        /// length.
        /// </summary>
        private static float[] BENDY_DISPS = new float[] {0, 0.125f, 0.2f, 0.225f, 0.2f, 0.125f, 0.0f};

        /// <summary>
        /// Blast data the renderer draws from; CalcRenderSize rewrites its hole bearings,
        /// annotation angles and coordinates in place to the bearing-up frame.
        /// </summary>
        private readonly BlisBlastData _Data;
        /// <summary>
        /// Bitmap for the layer being rendered; Render creates it and GenerateLayer encodes it and
        /// sets it back to null.
        /// </summary>
        private System.Drawing.Bitmap _Canvas;
        /// <summary>
        /// Legend bitmap, 700 by 60 pixels, created by whichever drawing method runs last among
        /// those that build a legend; null when no drawn layer builds one.
        /// </summary>
        private System.Drawing.Bitmap _LegendCanvas;
        /// <summary>
        /// World X at the left edge of the bitmap; GetX subtracts it before scaling.
        /// </summary>
        private double _Xref;
        /// <summary>
        /// World Y at the top edge of the bitmap; GetY subtracts the world Y from it, so north
        /// points up on screen.
        /// </summary>
        private double _Yref;
        /// <summary>
        /// Pixels per world unit, chosen in CalcRenderSize so the whole extent fits the tighter
        /// bitmap axis.
        /// </summary>
        private double _Scale;
        private double _Bearing; // radians
        
        // changed to bearing-up always
        private const double Pi180 = Math.PI / 180.0;
        /// <summary>
        /// One colour per entry of _Data.TieTypes.Ties, at the same index, parsed from "R,G,B" text
        /// in Render before any tie is drawn.
        /// </summary>
        private Color[] _TieColors;
        /// <summary>
        /// Outline of the blast bounds in pixel coordinates; the Delaunay overlays clip to it so
        /// shading stays inside the blast.
        /// </summary>
        private GraphicsPath _BoundsPath;

        private readonly Font _Font;
        private readonly Font _SmallFont;

        /// <summary>
        /// Integer pixel positions of every hole collar, rebuilt by Render whenever the collar
        /// layer is drawn.
        /// </summary>
        private List<Point> _HoleCoords;
        private bool _BlackAndWhiteTies;

        private const int ISPAL_SIGTUBE = 0;
        private const int ISPAL_GOLDDET = 1;
        private const int ISPAL_CORD = 2;
        private const int ISPAL_CORDDEL = 3;
        private const int ISPAL_WIRE = 4;
        private const int ISPAL_INSTANT = 5;
        private const int ISPAL_EBS = 6;
        private const int ISPAL_USERDEF = 7;
        private const int ISPAL_ELECTRIC = 8;
        private const int ISPAL_CORDINIT = 9;

        /// <summary>
        /// Length in pixels of each surface-tie arrowhead, also used for the spacing of the
        /// underground marks and legend rows.
        /// </summary>
        private const float FIXED_HEAD_SIZE = 10f;
        private const float BEND_SCALE = 1f;

        /// <summary>
        /// Radius in pixels of the circle drawn at each hole collar.
        /// </summary>
        private readonly float HOLE_SIZE = 3.0F;
        private readonly int _BitmapX = 512;
        private readonly int _BitmapY = 512;

        /// <summary>
        /// Triangulation over non-dummy holes with valid firing times, filled in CalcRenderSize;
        /// the first movement, burden relief and angle of initiation overlays read it.
        /// </summary>
        private EVIETimingDelaunay _Delaunay = new EVIETimingDelaunay();


        /// <summary>
        /// Renders two fixed tiles and writes them as JPEG files named from their layer codes into
        /// the current directory, using Tahoma 10 for labels and Tahoma 8 for small text.
        /// </summary>
        public static void Generate(SPBlast blast, int width, int height)
        {
            
            // The constructor does all the coordinate fitting, so the generator must exist before
            // any tile is asked for.
            var gen = new ImageGenerator(blast, new Font("Tahoma",10), new Font("Tahoma", 8), width, height);
            var tiles = gen.GenerateTiles();
            
            WriteFiles(tiles);
        }

        /// <summary>
        /// Converts the blast into its data form first, then runs the same setup as the data
        /// constructor.
        /// </summary>
        public ImageGenerator(SPBlast blast, Font font, Font smallFont, int width, int height)
            : this(new Galmevo.SPCommon.Blis.SPBlisInterface().GetData(blast), font, smallFont, width, height)
        { }

        public ImageGenerator(BlisBlastData data, Font font, Font smallFont, int width, int height)
        {
            _Data = data;
            _Font = font;
            _SmallFont = smallFont;
            _BitmapX = width;
            _BitmapY = height;

            // Must run before any rendering: it sets the world-to-pixel mapping and the
            // triangulation that every layer relies on.
            CalcRenderSize();
        }

        /// <summary>
        /// Layers the data cannot support are silently dropped. For example, asking for Temperature
        /// on a blast with no temperature readings renders the remaining layers only.
        /// </summary>
        public TileSet GenerateTile(Set<LayerType> layers)
        {
            return GenerateLayer(layers.Intersect(ValidLayers()));
        }

        /// <summary>
        /// Renders one set of layers and packages the result. The TileSet carries the bearing,
        /// reference point and scale, so a viewer can map pixels back to world coordinates as GetX
        /// and GetY do. When Render refuses the size, an empty TileSet is returned instead.
        /// </summary>
        private TileSet GenerateLayer(Set<LayerType> layer)
        {
            if (!Render(layer))
                return new TileSet();

            var tile = new TileSet()
            {
                Bearing = _Bearing,
                Layer = this.ListToString(layer),
                ReferenceX = _Xref,
                ReferenceY = _Yref,
                Scaling = _Scale,
                TileSizeX = _BitmapX,
                TileSizeY = _BitmapY
            };

            // Stream positions are reset to zero so a reader starts at the beginning of the
            // encoded JPEG rather than at its end.
            MemoryStream ms1 = new MemoryStream(10000);
            _Canvas.Save(ms1, ImageFormat.Jpeg);
            ms1.Position = 0;
            tile.Image = ms1;
            // Dropping the bitmaps here keeps a later call from reusing this layer's drawing or
            // legend.
            _Canvas = null;

            if (_LegendCanvas != null)
            {
                MemoryStream ms2 = new MemoryStream(10000);
                _LegendCanvas.Save(ms2, ImageFormat.Jpeg);
                ms2.Position = 0;
                tile.Legend = ms2;
                _LegendCanvas = null;
            }

            return tile;
        }

        /// <summary>
        /// Produces the two tiles used by Generate: collars with hole IDs, then the same plus
        /// surface ties. Each set is trimmed to the valid layers before rendering.
        /// </summary>
        private TileSet[] GenerateTiles()
        {
            var valid = this.ValidLayers();

            var tiles = new List<TileSet>();

            var layerSet = new Set<LayerType>(new LayerType[] { LayerType.HoleCollars, LayerType.HoleID });
            tiles.Add(GenerateLayer(layerSet.Intersect(valid)));

            layerSet = layerSet.Add(LayerType.SurfaceTie);
            tiles.Add(GenerateLayer(layerSet.Intersect(valid)));

            return tiles.ToArray();
        }

        /// <summary>
        /// Decides which layers have data behind them by scanning every hole once. Holes alone
        /// enable collars, tracks, IDs and water depth. Firing times strictly between -1 and
        /// 1000000 enable all four timing layers. Recharge needs a rate above zero, temperature a
        /// reading above -300, drill accuracy a specified actual length, and load accuracy actual
        /// loading on some hole. Annotation and surface ties each need a non-empty array.
        /// </summary>
        private Set<LayerType> ValidLayers()
        {
            bool foundTemp = false;
            bool foundInitTime = false;
            bool foundRecharge = false;
            bool drillAcc = false;
            bool loadAcc = false;
            bool foundSeq = false;
            var list = new Set<LayerType>();
            // With no holes, none of the per-hole flags can be set, so only annotation and tie
            // layers can be added.
            if (_Data.Holes.Hole != null && _Data.Holes.Hole.Length > 0)
            {
                list.Add(LayerType.HoleCollars);
                list.Add(LayerType.HoleTrack);
                list.Add(LayerType.HoleID);
                list.Add(LayerType.WaterDepth);

                foreach (BlisHoleData h in _Data.Holes.Hole)
                {
                    if (h.FiringTimeSpecified && h.FiringTime > -1 && h.FiringTime < 1000000)
                        foundInitTime = true;

                    if (h.RechargeRateSpecified && h.RechargeRate > 0.0)
                        foundRecharge = true;

                    if (h.TemperatureSpecified && h.Temperature > -300.0)
                        foundTemp = true;

                    if (h.ActualLengthSpecified)
                        drillAcc = true;

                    if (h.ActualLoading != null)
                        loadAcc = true;

                    if (h.Sequence != null)
                        foundSeq = true;
                }
            }

            if (foundTemp)
                list.Add(LayerType.Temperature);

            if (foundSeq)
                list.Add(LayerType.Sequence);

            if (foundInitTime)
            {
                list.Add(LayerType.BurdenRelief);
                list.Add(LayerType.InitiationTime);
                list.Add(LayerType.AngleOfInitiation);
                list.Add(LayerType.FirstMovement);
            }

            if (foundRecharge)
                list.Add(LayerType.WaterRecharge);

            if (_Data.Annotation.Text != null && _Data.Annotation.Text.Length > 0)
                list.Add(LayerType.Annotation);

            if (_Data.TieTable.Tie != null && _Data.TieTable.Tie.Length > 0)
                list.Add(LayerType.SurfaceTie);

            if (loadAcc)
                list.Add(LayerType.LoadAccuracy);

            if (drillAcc)
                list.Add(LayerType.DrillAccuracy);

            return list;
        }

        /// <summary>
        /// Builds the world-to-pixel mapping. It first rotates the data so the plan bearing faces
        /// up, then finds the extent of collars, toes and bounds. It pads that extent, picks the
        /// scale that fits the bitmap, and seeds the Delaunay triangulation with firing times. With
        /// no holes it leaves an identity mapping and an empty triangulation.
        /// </summary>
        private void CalcRenderSize()
        {
            
            if (_Data.Holes == null || _Data.Holes.Hole == null || _Data.Holes.Hole.Length == 0)
            {
                _Xref = 0;
                _Yref = 0;
                _Scale = 1;
                _Bearing = 0;
                return;
            }

            // Use bearing-up
            _Bearing = 0;
            // Plan bearing is held in degrees in the data and converted to radians here; a bearing
            // of zero skips the whole rotation step.
            if (_Data.BlastIdentification.PlanBearingSpecified)
                _Bearing = _Data.BlastIdentification.PlanBearing * Pi180;

            if (_Bearing != 0)
            {
                // Create bearing up rotation matrix
                var xform = new T3DTransMatrix();
                // Every geometric item drawn later is rotated by the same matrix, so collars,
                // bounds, crest and toe lines and annotations stay aligned. Hole and text bearings
                // are angles, not points, so the plan bearing is subtracted from them instead.
                xform.Zrotation(_Data.BlastIdentification.PlanBearing * Pi180);

                // Rotated holes
                foreach (BlisHoleData h in _Data.Holes.Hole)
                {
                    this.ApplyMatrix(xform, h.DesignCoordinates);
                    
                    if (h.ActualCoordinates != null)
                        this.ApplyMatrix(xform, h.ActualCoordinates);

                    // Bearings are changed on the hole objects themselves, so building a second
                    // generator from the same data object would rotate it again.
                    h.DesignBearing -= _Data.BlastIdentification.PlanBearing;

                    if (h.ActualBearingSpecified)
                        h.ActualBearing -= _Data.BlastIdentification.PlanBearing;
                }

                // Rotated bounds
                if (_Data.BlastBounds != null)
                {
                    foreach (BlisCoordinates c in _Data.BlastBounds.Coordinate)
                        ApplyMatrix(xform, c);
                }

                if (_Data.CrestLine != null && _Data.CrestLine.CrestLine != null)
                {
                    foreach (BlisPolygon p in _Data.CrestLine.CrestLine)
                    {
                        foreach (BlisCoordinates c in p.Coordinate)
                            ApplyMatrix(xform, c);
                    }
                }

                if (_Data.ToeLine != null && _Data.ToeLine.ToeLine != null)
                {
                    foreach (BlisPolygon p in _Data.ToeLine.ToeLine)
                    {
                        foreach (BlisCoordinates c in p.Coordinate)
                            ApplyMatrix(xform, c);
                    }
                }

                if (_Data.Annotation != null && _Data.Annotation.Text != null)
                {
                    foreach (BlisTextItem t in _Data.Annotation.Text)
                    {
                        ApplyMatrix(xform, t.Coordinates);
                        t.Angle -= _Data.BlastIdentification.PlanBearing;
                    }
                }
            }

            double minX = double.MaxValue;
            double minY = double.MaxValue;
            double maxY = double.MinValue;
            double maxX = double.MinValue;

            // Both collar and toe count toward the extent. Toe offset is length × sin(dip angle)
            // along the bearing, with sin for X and cos for Y. For example, a 10 m hole at 30° on
            // bearing 90 has its toe 5 m east of the collar and level in Y.
            foreach (BlisHoleData h in _Data.Holes.Hole)
            {
                double dx2 = h.DesignCoordinates.X + h.DesignLength * Math.Sin(h.DesignAngle * Pi180) * Math.Sin(h.DesignBearing * Pi180);
                double dy2 = h.DesignCoordinates.Y + h.DesignLength * Math.Sin(h.DesignAngle * Pi180) * Math.Cos(h.DesignBearing * Pi180);

                minX = Math.Min(minX, h.DesignCoordinates.X);
                minX = Math.Min(minX, dx2);
                maxX = Math.Max(maxX, h.DesignCoordinates.X);
                maxX = Math.Max(maxX, dx2);
                minY = Math.Min(minY, h.DesignCoordinates.Y);
                minY = Math.Min(minY, dy2);
                maxY = Math.Max(maxY, h.DesignCoordinates.Y);
                maxY = Math.Max(maxY, dy2);
            }

            if (_Data.BlastBounds != null)
            {
                foreach (BlisCoordinates c in _Data.BlastBounds.Coordinate)
                {
                    minX = Math.Min(minX, c.X);
                    minY = Math.Min(minY, c.Y);
                    maxX = Math.Max(maxX, c.X);
                    maxY = Math.Max(maxY, c.Y);
                }
            }

            // Add offset so holes on the edge aren't drawn on the corner
            double offset = Math.Min(10.0, Math.Min((maxX - minX), (maxY - minY))); // In case plan is smaller then 20m
            minX -= offset;
            minY -= offset;
            maxX += offset;
            maxY += offset;

            // Width and height are floored at 5 units and used as scale divisors, so a single hole
            // or a line of holes still yields a finite scale.
            double w = Math.Max((maxX - minX), 5.0);
            double height = Math.Max((maxY - minY), 5.0);
            double hs = Math.Min(w, height) / 50;

            //scale, then offset
            _Scale = 1;
            // Units per pixel are compared on each axis, and the axis needing more units per pixel
            // sets the scale. For the 52 × 18 plan in a 512 × 512 bitmap, 52/512 is larger, so the
            // scale is 512/52 ≈ 9.85 pixels per unit. The plan then fills the width.
            if (((maxX - minX) / _BitmapX) < ((maxY - minY) / _BitmapY))
            {
                if (height > 0)
                    _Scale = (double)_BitmapY / height;
            }
            else
            {
                if (w > 0)
                    _Scale = (double)_BitmapX / w;
            }

            // The references centre the extent in the bitmap. Xref is the world X at pixel 0, and
            // Yref is the world Y at pixel 0, which is the top row. In the fitted-width example,
            // Xref works out to minX, and the plan sits vertically centred.
            _Xref = (double)(maxX + minX - ((double)_BitmapX / _Scale)) / 2;
            _Yref = (double)(maxY + minY + ((double)_BitmapY / _Scale)) / 2;

            var designCoords = new List<T3DScalarValue>();
            T3DRectPrism prism = new T3DRectPrism();

            // Each triangulation point lies halfway down the hole, at half the toe offset, and
            // carries the firing time as its value. Dummies and holes whose time is unset or
            // outside 0 to 100000 are left out. Z stays at the collar elevation.
            foreach (BlisHoleData hole in _Data.Holes.Hole)
            {
                if (!hole.IsDummy && hole.FiringTimeSpecified && hole.FiringTime >= 0.0 && hole.FiringTime < 100000.0)
                {
                    double bottomx = hole.DesignCoordinates.X;
                    double bottomy = hole.DesignCoordinates.Y;
                    double bottomz = hole.DesignCoordinates.Z;
                    if (hole.DesignAngle != 0.0)
                    {
                        bottomx += (hole.DesignLength * Math.Sin(hole.DesignAngle * Pi180) * Math.Sin(hole.DesignBearing * Pi180)) / 2.0;
                        bottomy += (hole.DesignLength * Math.Sin(hole.DesignAngle * Pi180) * Math.Cos(hole.DesignBearing * Pi180)) / 2.0;
                    }

                    prism.Include(new T3DVector(bottomx, bottomy, bottomz));
                    designCoords.Add(new T3DScalarValue(bottomx, bottomy, bottomz, hole.FiringTime));
                }
            }
            // The data range is the bounding box of the included points, so it must be set before
            // AddPoints. With no qualifying holes the prism is left as newly created.
            _Delaunay.SetDataRange(prism.MinX, prism.MinY, prism.MaxX, prism.MaxY, 0.0);
            _Delaunay.AddPoints(designCoords);
        }

        /// <summary>
        /// Draws the chosen layers onto a new bitmap and returns false without drawing when width ×
        /// height exceeds 10,000,000 pixels; for example, 4000 × 3000 is refused. Draw order
        /// matters because later items cover earlier ones: holes, then ties and lead-ins, crest and
        /// toe lines, annotations, and finally the colour overlays.
        /// </summary>
        private bool Render(Set<LayerType> layer)
        {
            if (_BitmapX * _BitmapY > 10000000)
                return false;

            this._Canvas = new Bitmap(_BitmapX, _BitmapY);

            _BoundsPath = null;
            // The bounds are turned into a pixel polyline with truncated integer points; SetClip
            // fills it as a closed shape, so it need not repeat its first point.
            if (_Data.BlastBounds != null)
            {
                List<Point> bnds = new List<Point>();
                foreach (BlisCoordinates c in _Data.BlastBounds.Coordinate)
                    bnds.Add(new Point((int)GetX(c.X), (int)GetY(c.Y)));
                _BoundsPath = new GraphicsPath();
                _BoundsPath.AddLines(bnds.ToArray());
            }

            // The dashed black pen is passed to DrawHole as the stemming pen and the 2-pixel red
            // pen as the explosive pen, which sets how decks look in the hole track.
            using (Graphics g = Graphics.FromImage(_Canvas))
            using (Pen bottomup = new Pen(Color.Black))
            using (Pen bottomupTie = new Pen(Color.Red, 2))
            {
                bottomup.DashPattern = new float[] {4, 2};

                g.SmoothingMode = SmoothingMode.HighQuality;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                try
                {
                    //
                    // Clear the image
                    //
                    g.Clear(Color.White);

                    // With no holes the tile is plain white, without even the grey border, yet
                    // still counts as rendered.
                    if (_Data.Holes == null || _Data.Holes.Hole == null || _Data.Holes.Hole.Length == 0)
                        return true;

                    g.DrawRectangle(Pens.DarkGray, new Rectangle(new Point(), new Size(this._Canvas.Size.Width - 1, this._Canvas.Size.Height - 1)));

                    Dictionary<int, PointF> holeCoords = new Dictionary<int, PointF>();
                    if (layer.Contains(LayerType.HoleCollars))
                        _HoleCoords = new List<Point>();

                    foreach (BlisHoleData h in _Data.Holes.Hole)
                    {
                        PointF holePt = new PointF(GetX(h.DesignCoordinates.X), GetY(h.DesignCoordinates.Y));

                        // Lookup from hole Index to pixel position for ties and lead-ins;
                        // Dictionary.Add throws if two holes share an Index.
                        holeCoords.Add(h.Index, holePt);

                        if (layer.Contains(LayerType.HoleCollars))
                            _HoleCoords.Add(new Point((int)holePt.X, (int)holePt.Y));

                        if (!h.IsDummy)
                        {
                            DrawHole(g, layer, holePt, h, bottomupTie, bottomup);
                        }
                        else
                        {
                            DrawDummyHole(g, layer, holePt);
                        }
                    }

                    // Each tie type colour must be three comma-separated integers within 0 to 255;
                    // Int32.Parse or Color.FromArgb throws otherwise, and fewer than three parts
                    // fails on the index.
                    if (_Data.TieTypes != null && layer.Contains(LayerType.SurfaceTie))
                    {
                        _TieColors = new Color[_Data.TieTypes.Ties.Length];
                        for (int j = 0; j < _Data.TieTypes.Ties.Length; j++)
                        {
                            string[] colorStr = _Data.TieTypes.Ties[j].Color.Split(new char[] { ',' });
                            _TieColors[j] = Color.FromArgb(Int32.Parse(colorStr[0]), Int32.Parse(colorStr[1]), Int32.Parse(colorStr[2]));
                        }
                    }

                    if (_Data.TieTypes != null && _Data.TieTable != null && _Data.TieTable.Tie != null && layer.Contains(LayerType.SurfaceTie))
                        DrawTies(g, holeCoords);

                    if (_Data.Leadins != null && _Data.Leadins.Leadin != null && layer.Contains(LayerType.SurfaceTie))
                        DrawLeadins(g, holeCoords);

                    if (_Data.CrestLine != null && _Data.CrestLine.CrestLine != null && layer.Contains(LayerType.HoleCollars))
                        DrawPolylines(g, _Data.CrestLine.CrestLine, Pens.Green);

                    if (_Data.ToeLine != null && _Data.ToeLine.ToeLine != null && layer.Contains(LayerType.HoleCollars))
                        DrawPolylines(g, _Data.ToeLine.ToeLine, Pens.Red);

                    if (_Data.Annotation != null && _Data.Annotation.Text != null && layer.Contains(LayerType.Annotation))
                        DrawAnnotations(g);

                    if (layer.Contains(LayerType.WaterDepth))
                        DrawWaterDepth(g);

                    if (layer.Contains(LayerType.FirstMovement))
                        DrawFirstMovement(g);

                    if (layer.Contains(LayerType.BurdenRelief))
                        DrawBurdenRelief(g);

                    if (layer.Contains(LayerType.AngleOfInitiation))
                        DrawAngleOfInitiation(g);

                    if (layer.Contains(LayerType.Temperature))
                        DrawTemperature(g);

                    if (layer.Contains(LayerType.DrillAccuracy))
                        DrawDrillAccuracy(g);

                    if (layer.Contains(LayerType.LoadAccuracy))
                        DrawLoadAccuracy(g);
                }
                finally
                {
                    bottomup.Dispose();
                    bottomupTie.Dispose();
                }
            }
            return true;
        }

        /// <summary>
        /// Blends linearly from color1 at minvalue to color2 at maxvalue, clamping outside the
        /// range. For example, value 75 on a 50 to 100 range gives 0.5, an even mix. A zero-width
        /// range always returns color1.
        /// </summary>
        private Color InterpolateColor2Point(int alpha, Color color1, Color color2, double value, double minvalue, double maxvalue)
        {
            float rng = (float)maxvalue - (float)minvalue;
            float percent = (rng == 0) ? 0 : (float)(value - minvalue) / rng;
            percent = Math.Max(percent, 0f);
            percent = Math.Min(percent, 1f);
            float inv = 1.0f - percent;
            return Color.FromArgb(alpha,
                (int)(color2.R * percent + color1.R * inv),
                (int)(color2.G * percent + color1.G * inv),
                (int)(color2.B * percent + color1.B * inv));
        }

        /// <summary>
        /// Two-stage ramp: below midvalue it blends color1 to color2 over min..mid, and from
        /// midvalue up it blends color2 to color3 over mid..max.
        /// </summary>
        private Color InterpolateColor3Point(int alpha, Color color1, Color color2, Color color3, double value, double minvalue, double maxvalue, double midvalue)
        {
            if (value < midvalue)
                return InterpolateColor2Point(alpha, color1, color2, value, minvalue, midvalue);
            else
                return InterpolateColor2Point(alpha, color2, color3, value, midvalue, maxvalue);
        }

        /// <summary>
        /// Draws a 40-pixel ring around a collar showing water. Dry is a light blue outline, and
        /// Wet is a light blue ring with a white 20-pixel centre. Any other state fills the ring in
        /// blue from the bottom up to the water fraction. For example, 3 m of water in a 10 m hole
        /// fills the lowest 12 pixels of the ring.
        /// </summary>
        private void WaterIndicator(Graphics g, PointF pt1, BlisHoleDataWaterState state, double water, double length)
        {
            //fill size - empty 0 -> full 1
            float fill = 1;
            // A length of zero or less means the ring shows full, and water above the hole length
            // is capped at full.
            if (length > 0)
                fill = (float)Math.Min(1, water / length);

            if (state == BlisHoleDataWaterState.Dry)
            {
                using (Pen thin = new Pen(Color.LightBlue))
                {
                    g.DrawEllipse(thin, new RectangleF(pt1.X - 20, pt1.Y - 20, 40, 40));
                    thin.DashStyle = DashStyle.Dot;
                }
            }
            else if (state == BlisHoleDataWaterState.Wet)
            {
                g.FillEllipse(Brushes.LightBlue, new RectangleF(pt1.X - 20, pt1.Y - 20, 40, 40));
                g.FillEllipse(Brushes.White, new RectangleF(pt1.X - 10, pt1.Y - 10, 20, 20));
                g.DrawEllipse(Pens.Blue, new RectangleF(pt1.X - 20, pt1.Y - 20, 40, 40));
            }
            else
            {
                g.DrawEllipse(Pens.Blue, new RectangleF(pt1.X - 20, pt1.Y - 20, 40, 40));

                // The clip is the 44-pixel square minus the inner circle, intersected with the
                // path. Once the band rectangle is added, the path's alternate fill covers the
                // band minus the inner circle, so the blue fill appears only in the band and
                // outside the white centre.
                using (Region clip = new Region(new Rectangle((int)pt1.X - 22, (int)pt1.Y - 22, 44, 44)))
                {
                    GraphicsPath path = new GraphicsPath();
                    path.AddEllipse(new Rectangle((int)pt1.X - 10, (int)pt1.Y - 10, 20, 20));
                    clip.Exclude(path);
                    // The band starts at the ring's top plus 40 × (1 − fill). For fill 0.3 it
                    // starts 8 pixels below the collar and is 12 pixels tall.
                    path.AddRectangle(new Rectangle((int)pt1.X - 20, Convert.ToInt16(pt1.Y - 20 + 40 * (1 - fill)), 40, Convert.ToInt16(40 * fill)));
                    clip.Intersect(path);
                    Region oldClip = g.Clip;
                    g.Clip = clip;
                    g.FillEllipse(Brushes.Blue, new RectangleF(pt1.X - 20, pt1.Y - 20, 40, 40));
                    g.Clip = oldClip;

                    path.Dispose();
                }
            }
        }

        /// <summary>
        /// Draws a lead-in marker as a pentagon hanging below the collar, with its point 4 pixels
        /// below the collar point. EBS lead-ins get a blue filled two-row box with "L" plus index
        /// on top and the detonator count below in white. Other types get a one-row black outline
        /// holding the firing time, which shows -1 when the time is unset.
        /// </summary>
        private void DrawLeadin(Graphics g, PointF pt1, BlisLeadinType leadinType, double firingTime, int ndets, int index)
        {
            Color fill = Color.White;
            Color line = Color.Blue;

            SizeF size = g.MeasureString("L1", _Font);
            int width = Convert.ToInt32(size.Width) / 2;
            int height = Convert.ToInt32(size.Height);
            // The shoulders sit two thirds of a text height below the collar. For example, a
            // 15-pixel text height puts them 10 pixels down and makes the EBS box 30 pixels tall.
            int vOffset = (height * 2) / 3;
            int boxHeight = 2 * height;

            string str = firingTime.ToString("F0");
            if (leadinType == BlisLeadinType.EBS)
            {
                str = "L" + index.ToString();
                size = g.MeasureString("333", _Font);
            }
            else
            {
                boxHeight = height;
                fill = Color.Black;
                line = Color.Black;
                size = g.MeasureString(str, _Font);
            }

            int textLabelWidth = Convert.ToInt32(size.Width) / 2;

            // Half-width is the larger of half "L1" and half the label, with EBS measuring "333"
            // so boxes stay the same width for one to three digit indexes.
            int label1Width = Math.Max(width, textLabelWidth);

            size = g.MeasureString(str, _Font);
            int label2Width = Convert.ToInt32(size.Width) / 2;

            size = g.MeasureString(ndets.ToString(), _Font);
            int label3Width = Convert.ToInt32(size.Width) / 2;

            Point[] coords = new Point[] {
                new Point((int)pt1.X, (int)pt1.Y + 4),
                new Point((int)pt1.X + label1Width, (int)pt1.Y + vOffset),
                new Point((int)pt1.X + label1Width, (int)pt1.Y + vOffset + boxHeight),
                new Point((int)pt1.X - label1Width, (int)pt1.Y + vOffset + boxHeight),
                new Point((int)pt1.X - label1Width, (int)pt1.Y + vOffset)
                };

            using (Pen p = new Pen(line))
            using (Brush b = new SolidBrush(fill))
            {
                g.DrawPolygon(p, coords);
                if (leadinType == BlisLeadinType.EBS)
                {
                    using (Brush bb = new SolidBrush(line))
                        g.FillPolygon(bb, coords);

                    g.DrawString(ndets.ToString(), _Font, b, pt1.X - label3Width, pt1.Y + vOffset + height);
                }
                g.DrawString(str, _Font, b, pt1.X - label2Width, pt1.Y + vOffset);
            }
        }

        /// <summary>
        /// Returns the sideways offset at fraction dist along a bent tie, as a fraction of tie
        /// length, by linear interpolation between BENDY_DISPS samples 1/6 apart. For example, dist
        /// 0.25 gives 1.5 steps, so it blends 0.125 and 0.2 evenly into 0.1625. Outside 0..1, and
        /// at exactly 1, the result is 0. Anticlockwise bends flip the sign.
        /// </summary>
        public float GetBendDisp(float dist, BlisTieTableTypeBend bend)
        {
            if (dist < 0 || dist > 1)
                return 0;

            float delta = 1.0f / (BENDY_DISPS.Length - 1);
            int index = Convert.ToInt32(Math.Truncate(dist / delta));
            float partFwd = (dist / delta) - index;
            float disp = 0;
            if (index < (BENDY_DISPS.Length - 1))
            {
                disp = 1.0f * ((BENDY_DISPS[index] * (1 - partFwd)) + (BENDY_DISPS[index + 1] * partFwd));
            }

            if (bend == BlisTieTableTypeBend.Anticlockwise)
                return -disp;
            else
                return disp;
        }

        /// <summary>
        /// Draws one tie from pt1 to pt2 in its type's colour. Arrowheads stack back from pt2, and
        /// the line runs from pt1 to where the heads begin. Underground marks sit near the midpoint
        /// and an optional label near pt2, all following the bend. Out-of-range type indexes and
        /// zero-length ties draw nothing.
        /// </summary>
        private void DrawTie(Graphics g, PointF pt1, PointF pt2, int tieType, BlisTieTableTypeBend bend, double programTime)
        {
            if (_Data.TieTypes.Ties.Length == 0)
                return;

            if (tieType < 0 || tieType > _Data.TieTypes.Ties.Length - 1)
                return;

            BlisTieType tie = _Data.TieTypes.Ties[tieType];

            float dx = pt2.X - pt1.X;
            float dy = pt2.Y - pt1.Y;
            float length = (float)Math.Sqrt(Convert.ToDouble(dx * dx) + Convert.ToDouble(dy * dy));
            // (nx, ny) is the unit direction from pt1 to pt2, and (upx, upy) is pt1 to pt2 turned
            // a quarter turn. It is not normalised, so its length is the tie length and the bend
            // offsets, fractions of the tie length, are applied along this perpendicular.
            float nx = (length == 0) ? 0 : dx / length;
            float ny = (length == 0) ? 0 : dy / length;
            float upx = -dy;
            float upy = dx;

            int segments = 6;
            if (length == 0)
                return;

            int nSurTies = 0;
            int nUndTies = 0;
            string tieLabel = "";
            LabelStyle labelStyle = LabelStyle.Normal;
            bool addLead = true;
            LineStyle lineStyle = LineStyle.Normal;
            bool dashedDets = true;

            // SelectorType picks the symbol. Types 0, 1 and 8 cycle 1–3 heads, and indexes 4–6 add
            // one underground mark. For example, index 5 gives (4 % 3) + 1 = 2 heads and one mark.
            // Above 6 they show one head and the index as a label. Type 3 draws underground marks
            // only, 4 and 6 are dashed wires, and 7 shows one head with a boxed delay.
            switch (tie.SelectorType)
            {
                case 1:
                case 0:
                    nSurTies = ((tie.SelectorIndex - 1) % 3) + 1;
                    if (tie.SelectorIndex > 3)
                        nUndTies = 1;
                    if (tie.SelectorIndex > 6)
                    {
                        nSurTies = 1;
                        tieLabel = " " + tie.SelectorIndex.ToString() + " ";
                        labelStyle = LabelStyle.Normal;
                    }
                    break;

                case 2:
                    if (tie.SelectorIndex > 1)
                        tieLabel = tie.SelectorIndex.ToString();
                    labelStyle = LabelStyle.Normal;
                    break;

                case 3:
                    nUndTies = ((tie.SelectorIndex - 1) % 3) + 1;
                    if (tie.SelectorIndex > 3)
                    {
                        nUndTies = 1;
                        tieLabel = " " + tie.SelectorIndex.ToString() + " ";
                        labelStyle = LabelStyle.Normal;
                    }
                    break;

                case 4:
                    if (tie.SelectorIndex > 1)
                    {
                        tieLabel = " " + tie.SelectorIndex.ToString() + " ";
                    }
                    else
                    {
                        dashedDets = false;
                        nUndTies = 1;
                    }
                    lineStyle = LineStyle.Wire;
                    break;

                case 8:
                    nSurTies = ((tie.SelectorIndex - 1) % 3) + 1;
                    if (tie.SelectorIndex > 3)
                        nUndTies = 1;
                    if (tie.SelectorIndex > 6)
                    {
                        nSurTies = 1;
                        tieLabel = " " + tie.SelectorIndex.ToString() + " ";
                        labelStyle = LabelStyle.Normal;
                    }
                    lineStyle = LineStyle.Wire;
                    break;

                case 6:
                    // Programmed time -1 means unset and is shown as a question mark.
                    if (programTime == -1)
                        tieLabel = " ? ";
                    else
                        tieLabel = " " + programTime.ToString("F0") + " ";

                    labelStyle = LabelStyle.Boxed;
                    lineStyle = LineStyle.Wire;
                    break;

                case 7:
                    nSurTies = 1;
                    labelStyle = LabelStyle.Boxed;
                    tieLabel = " " + tie.Delay.ToString("F0") + " ";

                    break;

                default:
                    nSurTies = 1;
                    break;
            }

            // Colour comes from _TieColors at the tie type index, so Render must parse colours
            // before the first tie is drawn.
            Color col = _BlackAndWhiteTies ? Color.Black : _TieColors[tieType];

            using (Brush lineBrush = new SolidBrush(col))
            using (Pen p = new Pen(col))
            {
                float inr = FIXED_HEAD_SIZE;
                float remainingFrac = 1.0f;
                //Surface ties

                for (int j = 0; j < nSurTies; j++)
                {
                    //progress along the tie vector
                    PointF st = new PointF(pt2.X - (inr * j * nx), pt2.Y - (inr * j * ny));
                    PointF en = new PointF(pt2.X - (inr * (j + 1) * nx), pt2.Y - (inr * (j + 1) * ny));
                    remainingFrac = 1.0f - (((inr * (j + 1))) / length);

                    if (bend != BlisTieTableTypeBend.None)
                    {
                        // Bend offsets are measured from pt1, so head j's tip sits at fraction 1 −
                        // inr·j/length; multiplying by the unnormalised perpendicular turns the
                        // fraction into pixels.
                        float disp = -GetBendDisp(1f - (inr * j / length), bend);
                        st.X += Convert.ToInt32(disp * upx);
                        st.Y += Convert.ToInt32(disp * upy);
                        disp = -GetBendDisp(remainingFrac, bend);
                        en.X += Convert.ToInt32(disp * upx);
                        en.Y += Convert.ToInt32(disp * upy);
                    }
                    PointF diff = new PointF(en.X - st.X, en.Y - st.Y);

                    PointF p1 = new PointF(diff.Y / 2f, diff.X / 2f);

                    Point[] coords = new Point[]{   new Point(Convert.ToInt32(st.X), Convert.ToInt32(st.Y)),
                                                    new Point(Convert.ToInt32(en.X+p1.X), Convert.ToInt32(en.Y-p1.Y)),
                                                    new Point(Convert.ToInt32(en.X-p1.X), Convert.ToInt32(en.Y+p1.Y))
                    };


                    if (addLead)
                        g.FillPolygon(lineBrush, coords);

                    g.DrawPolygon(p, coords);
                }

                if (lineStyle == LineStyle.Wire)
                    p.DashStyle = DashStyle.Dash;
                else
                    p.DashStyle = DashStyle.Solid;

                p.Width = 1;
                // A bent line is drawn as six straight pieces from pt1 up to remainingFrac, each
                // end shifted by the bend profile, so the curve meets the first head.
                if (bend != BlisTieTableTypeBend.None)
                {
                    //draw the wire between 3 lines
                    PointF toFar = pt1;
                    for (int j = 1; j <= segments; j++)
                    {
                        float frac = (j * remainingFrac) / segments;
                        float disp = -GetBendDisp(frac, bend);
                        PointF midPt = new PointF(Convert.ToInt32((pt1.X + frac * dx) + 1 * disp * upx), Convert.ToInt32((pt1.Y + frac * dy) + 1 * disp * upy));
                        g.DrawLine(p, toFar, midPt);
                        toFar = midPt;
                    }
                }
                else
                {
                    g.DrawLine(p, pt1, new Point(Convert.ToInt32(pt1.X + remainingFrac * dx), Convert.ToInt32(pt1.Y + remainingFrac * dy)));
                }

                p.DashStyle = DashStyle.Solid;

                //Underground ties
                PointF nudgeSt = new PointF(((pt1.X + pt2.X) / 2f) - ((nUndTies * inr * nx / 4)), ((pt1.Y + pt2.Y) / 2f) - ((nUndTies * inr * ny / 4)));

                for (int j = 0; j < nUndTies; j++)
                {
                    //half a square length
                    float long1 = inr * nx / 2f;
                    float short1 = inr * ny / 2f;
                    PointF st = new PointF(nudgeSt.X + (j * (long1)), nudgeSt.Y + (j * (short1)));
                    if (bend != BlisTieTableTypeBend.None)
                    {
                        float disp = -GetBendDisp(0.5f, bend);
                        st.X += disp * upx;
                        st.Y += disp * upy;
                    }
                    PointF mid = new PointF(st.X, st.Y);
                    PointF end = new PointF(st.X - long1 - short1, st.Y + long1 - short1);
                    PointF up = new PointF(st.X - long1 + short1, st.Y - long1 - short1);
                    PointF right = new PointF(st.X + long1 + short1, st.Y - long1 + short1);

                    //               wire
                    if (!dashedDets)
                    {
                        g.DrawLine(p, end, mid);
                        g.DrawLine(p, mid, up);
                    }
                    //dashed
                    else
                    {
                        g.DrawLine(p, end, right);
                    }
                }

                //Add label
                if (tieLabel != "")
                {
                    // The label sits four fifths of the way toward pt2, shifted by the mid-tie
                    // bend, and is centred on that point using its measured size.
                    PointF pt = new PointF(((1.0f / 5.0f) * pt1.X) + ((4.0f / 5.0f) * pt2.X), ((1.0f / 5.0f) * pt1.Y) + ((4.0f / 5.0f) * pt2.Y));
                    if (bend != BlisTieTableTypeBend.None)
                    {
                        float disp = -GetBendDisp(0.5f, bend);
                        pt.X += Convert.ToInt32(disp * upx);
                        pt.Y += Convert.ToInt32(disp * upy);
                    }
                    SizeF bounds = g.MeasureString(tieLabel, _SmallFont);

                    pt.X -= bounds.Width / 2;
                    pt.Y -= bounds.Height / 2;

                    if (labelStyle == LabelStyle.Boxed)
                    {
                        g.FillRectangle(Brushes.White, pt.X, pt.Y, bounds.Width, bounds.Height);
                        g.DrawRectangle(p, pt.X, pt.Y, bounds.Width, bounds.Height);
                        g.DrawString(tieLabel, _SmallFont, lineBrush, pt);
                    }
                    else if (labelStyle == LabelStyle.Solid)
                    {
                        g.FillRectangle(Brushes.Black, pt.X, pt.Y, bounds.Width, bounds.Height);
                        g.DrawString(tieLabel, _SmallFont, Brushes.White, pt);
                    }
                    else
                    {
                        //plain
                        g.FillRectangle(Brushes.White, pt.X, pt.Y, bounds.Width, bounds.Height);
                        g.DrawString(tieLabel, _SmallFont, Brushes.Black, pt);
                    }
                }
            }
        }

        /// <summary>
        /// Draws a hole track from collar to toe, colouring decks by type. Decks are walked from
        /// the last index down. The collar to the last deck's Horizon is stemming, and each deck
        /// spans from its own Horizon to the next lower index's Horizon. Deck 0 ends at length
        /// minus backfill, and backfill runs on to the toe. When noexplpen is set or decks are
        /// missing, one stemming-style line is drawn.
        /// </summary>
        private void DrawTrack(Graphics g, PointF collar, PointF toePt, BlisLoadingData loading, double holelen, double backfill,
                                Pen StemmingPen, Pen ExplosivePen, bool noexplpen)
        {
            PointF prev = collar;

            if (noexplpen || loading == null || loading.Decks == null)
            {
                g.DrawLine(StemmingPen, collar, toePt);
            }
            else
            {
                // Example: length 10, deck 1 stemming at horizon 3, deck 0 explosive at horizon 6,
                // backfill 1. The track draws stemming for 0–3, stemming for 3–6, explosive for
                // 6–9 and stemming for 9–10.
                for (int i = loading.Decks.Length - 1; i > -1; i--)
                {
                    double hor = loading.Decks[i].Horizon;

                    if (i == loading.Decks.Length - 1)
                    {
                        PointF pt = new PointF((float)Interpolate(hor, holelen, collar.X, toePt.X), (float)Interpolate(hor, holelen, collar.Y, toePt.Y));
                        g.DrawLine(StemmingPen, prev, pt);
                        prev = pt;
                    }

                    if (i > 0)
                    {
                        hor = loading.Decks[i - 1].Horizon;
                    }
                    else
                    {
                        //last part of hole to the bottom
                        hor = holelen - backfill;
                    }

                    {
                        PointF pt = new PointF((float)Interpolate(hor, holelen, collar.X, toePt.X), (float)Interpolate(hor, holelen, collar.Y, toePt.Y));

                        if (loading.Decks[i].Type == BlisDeckDataType.Explosive || loading.Decks[i].Type == BlisDeckDataType.Packaged)
                            g.DrawLine(ExplosivePen, prev, pt);
                        else
                            g.DrawLine(StemmingPen, prev, pt);

                        prev = pt;
                    }
                }

                if (backfill > 0)
                {
                    PointF pt = new PointF((float)toePt.X, (float)toePt.Y);
                    g.DrawLine(StemmingPen, prev, pt);
                }
            }
        }

        /// <summary>
        /// Same deck walk as the design overload but over actual loading, reading each deck through
        /// BlisDeckData. It always colours decks when they are present.
        /// </summary>
        private void DrawTrack(Graphics g, PointF collar, PointF toePt, BlisActualLoadingData loading, double holelen, double backfill,
                                Pen StemmingPen, Pen ExplosivePen)
        {
            PointF prev = collar;

            if (loading == null || loading.Decks == null)
            {
                g.DrawLine(StemmingPen, collar, toePt);
            }
            else
            {
                for (int i = loading.Decks.Length - 1; i > -1; i--)
                {
                    double hor = ((BlisDeckData)loading.Decks[i]).Horizon;

                    if (i == loading.Decks.Length - 1)
                    {
                        PointF pt = new PointF((float)Interpolate(hor, holelen, collar.X, toePt.X), (float)Interpolate(hor, holelen, collar.Y, toePt.Y));
                        g.DrawLine(StemmingPen, prev, pt);
                        prev = pt;
                    }

                    if (i > 0)
                    {
                        hor = ((BlisDeckData)loading.Decks[i - 1]).Horizon;
                    }
                    else
                    {
                        //last part of hole to the bottom
                        hor = holelen - backfill;
                    }

                    {
                        PointF pt = new PointF((float)Interpolate(hor, holelen, collar.X, toePt.X), (float)Interpolate(hor, holelen, collar.Y, toePt.Y));

                        if (((BlisDeckData)loading.Decks[i]).Type == BlisDeckDataType.Explosive || ((BlisDeckData)loading.Decks[i]).Type == BlisDeckDataType.Packaged)
                            g.DrawLine(ExplosivePen, prev, pt);
                        else
                            g.DrawLine(StemmingPen, prev, pt);

                        prev = pt;
                    }
                }

                if (backfill > 0)
                {
                    PointF pt = new PointF((float)toePt.X, (float)toePt.Y);
                    g.DrawLine(StemmingPen, prev, pt);
                }
            }
        }

        /// <summary>
        /// Rotates one coordinate by the matrix and writes X, Y and Z back into it, so callers see
        /// the turned position.
        /// </summary>
        private void ApplyMatrix(T3DTransMatrix matrix, BlisCoordinates coord)
        {
            T3DVector v = new T3DVector(coord.X, coord.Y, coord.Z);
            matrix.ApplyTo(v);
            coord.X = v.X;
            coord.Y = v.Y;
            coord.Z = v.Z;
        }

        /// <summary>
        /// Linear position at amt out of total between the two ends. For example, 3 of 10 from 0 to
        /// 100 gives 30. A total of 0 returns the end value, placing such points at the toe.
        /// </summary>
        private double Interpolate(double amt, double total, double startVal, double endValue)
        {
            if (total == 0)
                return endValue;

            double frac = amt / total;
            return (startVal * (1 - frac)) + (endValue * frac);
        }

        /// <summary>
        /// World X to pixel column: distance from the left reference times the scale.
        /// </summary>
        private float GetX(double x)
        {
            float ret = (float)((x - _Xref) * _Scale);
            return ret;
        }

        /// <summary>
        /// World Y to pixel row, flipped so larger Y is higher on the image.
        /// </summary>
        private float GetY(double y)
        {
            float ret = (float)((_Yref - y) * _Scale);
            return ret;
        }

        /// <summary>
        /// Turns a line angle in radians into a text rotation that keeps labels upright. The sign
        /// is negated for the downward pixel Y axis, and angles beyond ±π/2 are folded back by π.
        /// For example, 2.5 gives π − 2.5 ≈ 0.64, and −2.5 gives −0.64. Callers convert the result
        /// to degrees.
        /// </summary>
        private float ConvertAngle(double angle)
        {
            if (Math.Abs(angle) <= Math.PI / 2)
                return (-(float)angle);

            else if (angle > 0)
                return ((float)(Math.PI - angle));

            return (-(float)(Math.PI + angle));
        }

        /// <summary>
        /// Joins the two-letter codes with commas in the set's enumeration order, for example
        /// "CO,HI"; an empty set gives an empty string.
        /// </summary>
        private string ListToString(Set<LayerType> list)
        {
            string ret = "";
            foreach (LayerType id in list)
            {
                if (ret == "")
                    ret = LayerTypeToString(id);
                else
                    ret += "," + LayerTypeToString(id);
            }
            return ret;
        }

        private static void SaveFiles(TileSet tiles)
        {
            // Commas are stripped for file names, so layers "CO,HI" become Image_COHI.jpg and
            // Legend_COHI.jpg in the current directory.
            string fileName = string.Format("Image_{0}.jpg", tiles.Layer.Replace(",", ""));
            if (tiles.Image != null)
            {
                SaveStreamToFile(fileName, tiles.Image);
            }

            fileName = string.Format("Legend_{0}.jpg", tiles.Layer.Replace(",", ""));
            if (tiles.Legend != null)
            {
                SaveStreamToFile(fileName, tiles.Legend);
            }
        }

        /// <summary>
        /// Tiles without an image, such as one whose render was refused, are skipped.
        /// </summary>
        private static void WriteFiles(TileSet[] tileSets)
        {
            foreach (TileSet tiles in tileSets)
            {
                if (tiles.Image != null)
                    SaveFiles(tiles);
            }
        }

        /// <summary>
        /// Empty streams write nothing. File.Create replaces any existing file of that name, and
        /// WriteTo copies the whole buffer whatever the position.
        /// </summary>
        private static void SaveStreamToFile(string fileFullPath, MemoryStream stream)
        {
            if (stream.Length == 0)
                return;

            using (FileStream fs = File.Create(fileFullPath, (int)stream.Length))
            {
                stream.Position = 0;
                stream.WriteTo(fs);
                fs.Close();
            }
        }

        /// <summary>
        /// Any value outside the listed cases falls back to "CO".
        /// </summary>
        private string LayerTypeToString(LayerType layer)
        {
            switch (layer)
            {
                case LayerType.HoleCollars:
                    return "CO";

                case LayerType.HoleID:
                    return "HI";

                case LayerType.HoleTrack:
                    return "HT";

                case LayerType.InitiationTime:
                    return "IT";

                case LayerType.SurfaceTie:
                    return "ST";

                case LayerType.AngleOfInitiation:
                    return "AI";

                case LayerType.BurdenRelief:
                    return "BR";

                case LayerType.FirstMovement:
                    return "FM";

                case LayerType.Temperature:
                    return "TM";

                case LayerType.WaterDepth:
                    return "WD";

                case LayerType.DrillAccuracy:
                    return "DA";

                case LayerType.LoadAccuracy:
                    return "LA";

                case LayerType.WaterRecharge:
                    return "WR";

                case LayerType.Annotation:
                    return "AN";

                case LayerType.Sequence:
                    return "SE";
            }

            return "CO";
        }

        /// <summary>
        /// Draws each polygon as an open pixel polyline; polygons with no coordinates are skipped.
        /// Render uses green for crest lines and red for toe lines.
        /// </summary>
        private void DrawPolylines(Graphics g, BlisPolygon[] lines, Pen pen)
        {
            foreach (BlisPolygon line in lines)
            {
                if (line.Coordinate.Length == 0)
                    continue;

                List<PointF> coords = new List<PointF>();
                foreach (BlisCoordinates c in line.Coordinate)
                    coords.Add(new PointF(GetX(c.X), GetY(c.Y)));

                g.DrawLines(pen, coords.ToArray());
            }
        }

        /// <summary>
        /// Lead-ins are placed at their hole's collar, looked up by HoleIndex, which throws when no
        /// hole has that index. Unset values default to time -1, zero detonators and index 1.
        /// </summary>
        private void DrawLeadins(Graphics g, Dictionary<int, PointF> holeCoords)
        {
            foreach (BlisLeadin leadin in _Data.Leadins.Leadin)
            {
                PointF collar = holeCoords[leadin.HoleIndex];
                double time = -1;
                if (leadin.TimeSpecified)
                    time = leadin.Time;

                int dets = 0;
                if (leadin.NumDetsSpecified)
                    dets = leadin.NumDets;

                int index = 1;
                if (leadin.IndexSpecified)
                    index = leadin.Index;

                this.DrawLeadin(g, collar, leadin.Type , time, dets, index);
            }
        }

        /// <summary>
        /// Annotation Size is in world units, so text scales with the plan. The font is resized so
        /// that a capital A's measured height equals Size × _Scale pixels. For example, a 10-point
        /// font measuring 16 pixels, size 2 and scale 10 gives 10 × 20/16 = 12.5 points. Text is
        /// rotated about its anchor by Angle in degrees.
        /// </summary>
        private void DrawAnnotations(Graphics g)
        {
            for (int i = 0; i < _Data.Annotation.Text.Length; i++)
            {
                float sz = (float)_Data.Annotation.Text[i].Size;
                float angle = 0;
                if (_Data.Annotation.Text[i].AngleSpecified)
                    angle = (float)_Data.Annotation.Text[i].Angle;

                float font = sz * (float)_Scale;
                SizeF actual = g.MeasureString("A", _Font);
                float adjust = _Font.Size * font / actual.Height;

                using (Font newFont = new Font(_Font.FontFamily, adjust))
                {
                    Color Color = Color.Black;
                    using (Brush b = new SolidBrush(Color))
                    {
                        // The translate and rotate change the whole Graphics, so the earlier
                        // transform is restored even if drawing throws.
                        Matrix previous = g.Transform;
                        try
                        {
                            PointF pt = new PointF(GetX(_Data.Annotation.Text[i].Coordinates.X), GetY(_Data.Annotation.Text[i].Coordinates.Y));
                            g.TranslateTransform(pt.X, pt.Y);
                            g.RotateTransform(angle);

                            g.DrawString(_Data.Annotation.Text[i].Text, newFont, Brushes.Black, 0, 0);
                        }
                        finally
                        {
                            // Restore previous Transform
                            g.Transform = previous;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows each non-dummy hole's water ring. The water depth is the larger of AmountOfWater
        /// and WetSides, measured against the actual length when known and the design length
        /// otherwise. Then a legend with four sample rings is drawn.
        /// </summary>
        private void DrawWaterDepth(Graphics g)
        {
            for (int i = 0; i < _Data.Holes.Hole.Length; i++)
            {
                PointF pt1 = new PointF(GetX(_Data.Holes.Hole[i].DesignCoordinates.X), GetY(_Data.Holes.Hole[i].DesignCoordinates.Y));
                if (!_Data.Holes.Hole[i].IsDummy)
                {
                    double w = 0;
                    if (_Data.Holes.Hole[i].AmountOfWaterSpecified)
                        w = _Data.Holes.Hole[i].AmountOfWater;

                    if (_Data.Holes.Hole[i].WetSidesSpecified && _Data.Holes.Hole[i].WetSides > w)
                        w = _Data.Holes.Hole[i].WetSides;

                    double len = _Data.Holes.Hole[i].DesignLength;
                    if (_Data.Holes.Hole[i].ActualLengthSpecified)
                        len = _Data.Holes.Hole[i].ActualLength;

                    WaterIndicator(g, pt1, _Data.Holes.Hole[i].WaterState, w, len);
                }
            }

            // generate the legend
            _LegendCanvas = new Bitmap(700, 60);
            using (Graphics gg = Graphics.FromImage(_LegendCanvas))
            {
                gg.Clear(Color.White);
                WaterIndicator(gg, new PointF(20, 30), BlisHoleDataWaterState.Dry, 0, 0);
                WaterIndicator(gg, new PointF(175, 30), BlisHoleDataWaterState.UnknownWater, 0, 10);
                WaterIndicator(gg, new PointF(350, 30), BlisHoleDataWaterState.Wet, 0, 0);
                WaterIndicator(gg, new PointF(525, 30), BlisHoleDataWaterState.UnknownWater, 3, 10);
            }
        }

        /// <summary>
        /// Draws a yellow arrow at the centre of each internal valid triangle, pointing along the
        /// triangle's a, b direction from the triangulation. Triangles whose a, b length is under
        /// 0.01 get no arrow. Drawing is clipped to the blast bounds.
        /// </summary>
        private void DrawFirstMovement(Graphics g)
        {
            if (_BoundsPath != null)
                g.SetClip(_BoundsPath);

            foreach (EVIEBaseDelTriangle tri in _Delaunay.Triangles)
            {
                if (_Delaunay.IsInternal(tri) && (tri as EVIETimingDelTriangle).Valid)
                {
                    EVIETimingDelTriangle tr = (tri as EVIETimingDelTriangle);
                    T3DVector mid = _Delaunay.TriMidPt(tr);

                    double a = tr.a;
                    double b = tr.b;
                    double s = Math.Sqrt(a * a + b * b);

                    if (s >= 0.01)
                    {
                        a /= s;
                        b /= s;
                        double angle = Math.Atan2(b, a);
                        a = Math.Cos(angle);
                        b = Math.Sin(angle);

                        // The arrow shaft is 15 pixels from centre to tip each way. The head width
                        // is two thirds of that, and the tail is notched by half the head width.
                        // The Y terms subtract because pixel rows grow downward.
                        float scale = 15.0F;
                        float dx = (float)(a * scale);
                        float dy = (float)(b * scale);
                        float xw = 0.666667F * dy;
                        float yw = 0.666667F * dx;

                        float nudge = xw / 2;
                        float nudge2 = yw / 2;

                        Point midpoint = new Point((int)(GetX(mid.X)), (int)(GetY(mid.Y)));

                        PointF[] pts = new PointF[7];

                        pts[0] = new PointF(midpoint.X + dx, midpoint.Y - dy);
                        pts[1] = new PointF(midpoint.X - xw, midpoint.Y - yw);
                        pts[2] = new PointF(midpoint.X - nudge, midpoint.Y - nudge2);

                        pts[3] = new PointF(midpoint.X - dx - nudge, midpoint.Y + dy - nudge2);
                        pts[4] = new PointF(midpoint.X - dx + nudge, midpoint.Y + dy + nudge2);

                        pts[5] = new PointF(midpoint.X + nudge, midpoint.Y + nudge2);

                        pts[6] = new PointF(midpoint.X + xw, midpoint.Y + yw);

                        Brush fillBrush = Brushes.Yellow;

                        g.FillPolygon(fillBrush, pts);
                        g.DrawPolygon(Pens.Black, pts);
                    }
                }
            }
            g.ResetClip();

            return;

        }

        /// <summary>
        /// Shades each internal valid triangle by its slope from the triangulation. Colours run
        /// blue at the minimum, through light green at the midpoint, to coral at the maximum, at
        /// alpha 196, clipped to the bounds. It then draws a legend in ms/m and ms/ft.
        /// </summary>
        private void DrawBurdenRelief(Graphics g)
        {

            T3DVector p = new T3DVector();
            if (_BoundsPath != null)
                g.SetClip(_BoundsPath);

            double maxVal = _Delaunay.MaxSlope;
            double minVal = _Delaunay.MinSlope;
            // Create a list of triangles
            foreach (EVIEBaseDelTriangle tri in _Delaunay.Triangles)
            {
                if (_Delaunay.IsInternal(tri) && (tri as EVIETimingDelTriangle).Valid)
                {
                    EVIETimingDelTriangle tr = (tri as EVIETimingDelTriangle);
                    PointF[] drawPts = new PointF[3];

                    drawPts[0] = new PointF(GetX(_Delaunay.Vertices[tr.v[1]].X), GetY(_Delaunay.Vertices[tr.v[1]].Y));
                    drawPts[1] = new PointF(GetX(_Delaunay.Vertices[tr.v[2]].X), GetY(_Delaunay.Vertices[tr.v[2]].Y));
                    drawPts[2] = new PointF(GetX(_Delaunay.Vertices[tr.v[3]].X), GetY(_Delaunay.Vertices[tr.v[3]].Y));

                    Color bg = InterpolateColor3Point(196, Color.Blue, Color.LightGreen, Color.Coral, tr.slope, minVal, maxVal, (maxVal + minVal) / 2.0);

                    using (Brush b = new SolidBrush(bg))
                        g.FillPolygon(b, drawPts);
                }
            }
            g.ResetClip();

            // do a legend
            _LegendCanvas = new Bitmap(700, 60);
            using (Graphics gg = Graphics.FromImage(_LegendCanvas))
            {
                gg.Clear(Color.White);
                double lwr;
                double step;
                int ct;
                int maxct;
                // ScaleData supplies a lower tick, a step and a tick count for the metric axis.
                // The metric ticks are spread evenly over 500 pixels starting at x = 100, so tick
                // i sits at i × 500/ct. For example, ct 5 puts ticks every 100 pixels.
                QuateLio.Utilities.ScaleData(minVal, maxVal, 10, out lwr, out step, out ct, out maxct);

                double lwr2;
                double step2;
                int ct2;
                // Per-foot values are the per-metre values divided by 3.28. Each foot tick is
                // converted back and placed on the metric axis, and only ticks strictly inside the
                // bar are drawn.
                QuateLio.Utilities.ScaleData(minVal / 3.28, maxVal / 3.28, 10, out lwr2, out step2, out ct2, out maxct);

                for (int i = 0; i <= ct; i++)
                {
                    int x = Convert.ToInt32((Convert.ToDouble(i) * (500.0)) / Convert.ToDouble(ct));
                    gg.DrawLine(Pens.Black, 100 + x, 35, 100 + x, 38);
                    string s = (lwr + (step * i)).ToString("F1");
                    SizeF sz = gg.MeasureString(s, _SmallFont);
                    gg.DrawString(s, _SmallFont, Brushes.Black, 100 + x - sz.Width / 2f, 40);
                }

                for (int i = 0; i <= ct2; i++)
                {
                    double val = lwr2 + (step2 * i);
                    double valft = val * 3.28;
                    int x = 0;
                    if (step != 0 && ct != 0)
                        x = Convert.ToInt32(((valft - lwr) / step) / ct * 500);

                    if (x > 0 && x < 500)
                    {
                        gg.DrawLine(Pens.Black, 100 + x, 22, 100 + x, 25);
                        string s = val.ToString("F1");
                        SizeF sz = gg.MeasureString(s, _SmallFont);
                        gg.DrawString(s, _SmallFont, Brushes.Black, 100 + x - sz.Width / 2f, 5);
                    }
                }

                // The colour bar is 100 five-pixel cells over the same 500 pixels, using the same
                // three-colour ramp with its midpoint at the centre.
                for (int i = 0; i < 100; i++)
                {
                    Color bg = InterpolateColor3Point(196, Color.Blue, Color.LightGreen, Color.Coral, i, 0, 100.0, 50.0);
                    Brush b = new SolidBrush(bg);

                    gg.FillRectangle(b, 100 + i * 5, 25, 5, 10);
                }

                gg.DrawString("(ms/ft)", _SmallFont, Brushes.Black, 620, 5);
                gg.DrawString("(ms/m)", _SmallFont, Brushes.Black, 620, 40);
            }
        }

        /// <summary>
        /// Draws red contour lines of firing time from the triangulation, at levels chosen by
        /// ScaleData between the first and last Zvalues. Contours under 200 pixels long get one
        /// whole-number label at their midpoint. Longer ones get a label 50 pixels in, then every
        /// further 200 pixels until the polyline runs out. Returns at once when there are no
        /// values.
        /// </summary>
        private void DrawAngleOfInitiation(Graphics g)
        {
            if (_Delaunay.Zvalues.Length == 0)
                return;

            if (_BoundsPath != null)
                g.SetClip(_BoundsPath);

            double step;
            double lwr;
            int ct;
            int maxct;
            QuateLio.Utilities.ScaleData(_Delaunay.Zvalues[0], _Delaunay.Zvalues[_Delaunay.Zvalues.Length - 1], 10, out lwr, out step, out ct, out maxct);

            Color bg = Color.Red;
            using (Pen pn = new Pen(bg, 2.0f))
            {
                for (int idx = 0; idx <= ct; idx++)
                {
                    double val = lwr + (idx * step);
                    List<EVPolyline> plns = new List<EVPolyline>();

                    _Delaunay.CalcZContour(val, 1e-3, plns);

                    for (int k = 0; k < plns.Count; k++)
                    {
                        EVPolyline pln = plns[k];
                        // A contour needs at least two points to be drawn and labelled.
                        if (pln.CoordsList.Count < 2)
                            continue;

                        PointF[] lst = new PointF[pln.CoordsList.Count];
                        for (int i = 0; i < pln.CoordsList.Count; i++)
                            lst[i] = new PointF(GetX(pln.CoordsList[i].X), GetY(pln.CoordsList[i].Y));

                        g.DrawLines(pn, lst);

                        double len = pln.LineLength();
                        double lenScreen = len * _Scale;

                        StringFormat format = new StringFormat();
                        format.LineAlignment = StringAlignment.Center;
                        format.Alignment = StringAlignment.Center;

                        using (Brush b = new SolidBrush(bg))
                        {
                            if (lenScreen < 200)
                            {
                                double angle = 0.0;
                                T3DVector midpoint = pln.MidPoint(out angle);

                                Point pt = new Point((int)(GetX(midpoint.X)), (int)(GetY(midpoint.Y)));
                                // Labels are rotated to follow the contour using ConvertAngle so
                                // they read upright; ResetTransform then returns to the plain
                                // pixel frame.
                                g.TranslateTransform(pt.X, pt.Y);
                                g.RotateTransform((float)(ConvertAngle(angle) / Pi180));
                                g.DrawString(val.ToString("f0"), _Font, b, 0, 0, format);
                                g.ResetTransform();
                            }
                            else
                            {
                                double shst = 50;
                                const double maxshst = 200; //max shift at 200 on scale
                                T3DVector midpoint;
                                do
                                {
                                    double angle = 0.0;
                                    // Offsets are in pixels and converted to world distance along
                                    // the line; FindPointAlong returning null ends the loop.
                                    midpoint = pln.FindPointAlong(shst / _Scale, out angle);
                                    if (midpoint != null)
                                    {
                                        Point pt = new Point((int)(GetX(midpoint.X)), (int)(GetY(midpoint.Y)));
                                        g.TranslateTransform(pt.X, pt.Y);

                                        g.RotateTransform((float)(ConvertAngle(angle) / Pi180));
                                        g.DrawString(val.ToString("f1"), _Font, b, 0, -6, format);
                                        g.ResetTransform();
                                    }
                                    shst += maxshst;
                                } while (midpoint != null);
                            }
                        }
                    }
                }
            }
            g.ResetClip();
        }

        /// <summary>
        /// Fills a 40-pixel disc at each non-dummy hole with a reading. Colours run blue at the
        /// lowest, red at the middle and yellow at the highest temperature. It then draws a legend
        /// in °C below and °F above.
        /// </summary>
        private void DrawTemperature(Graphics g)
        {

            T3DVector p = new T3DVector();
            // The range starts at 20 to 100 and only widens, so a blast with readings between 30
            // and 40 still colours them against 20 to 100.
            double maxVal = 100;
            double minVal = 20;

            // Get the data range of the temperatures
            foreach (BlisHoleData h in _Data.Holes.Hole) 
            {
                // Don't use dummies
                if (!h.IsDummy && h.TemperatureSpecified)
                {
                    if (minVal > h.Temperature) minVal = h.Temperature;
                    if (maxVal < h.Temperature) maxVal = h.Temperature;
                }
            }

            if (maxVal > -273)
            {
                foreach (BlisHoleData h in _Data.Holes.Hole)
                {
                    // Don't use dummies
                    if (!h.IsDummy && h.TemperatureSpecified)
                    {
                        Color bg = InterpolateColor3Point(196, Color.Blue, Color.Red, Color.Yellow, h.Temperature, minVal, maxVal, (maxVal + minVal) / 2.0);

                        using (Brush b = new SolidBrush(bg))
                            g.FillEllipse(b, new RectangleF(GetX(h.DesignCoordinates.X) - 20, GetY(h.DesignCoordinates.Y) - 20, 40, 40));
                    }
                }
            }

            // do a legend
            if (maxVal > -273)
            {
                _LegendCanvas = new Bitmap(700, 60);
                using (Graphics gg = Graphics.FromImage(_LegendCanvas))
                {
                    gg.Clear(Color.White);
                    double lwr;
                    double step;
                    int ct;
                    int maxct;
                    QuateLio.Utilities.ScaleData(minVal, maxVal, 10, out lwr, out step, out ct, out maxct);

                    double lwr2;
                    double step2;
                    int ct2;
                    // The Fahrenheit axis uses F = C × 9/5 + 32. Each Fahrenheit tick is converted
                    // back to Celsius to find its place on the Celsius axis. For example, 68 °F
                    // maps to 20 °C.
                    QuateLio.Utilities.ScaleData(minVal * 9.0 / 5.0 + 32.0, maxVal * 9.0 / 5.0 + 32.0, 10, out lwr2, out step2, out ct2, out maxct);

                    for (int i = 0; i <= ct; i++)
                    {
                        int x = Convert.ToInt32((Convert.ToDouble(i) * (500.0)) / Convert.ToDouble(ct));
                        gg.DrawLine(Pens.Black, 100 + x, 35, 100 + x, 38);
                        string s = (lwr + (step * i)).ToString("F1");
                        SizeF sz = gg.MeasureString(s, _SmallFont);
                        gg.DrawString(s, _SmallFont, Brushes.Black, 100 + x - sz.Width / 2f, 40);
                    }

                    for (int i = 0; i <= ct2; i++)
                    {
                        double val = lwr2 + (step2 * i);
                        double valC = (val - 32.0) / 9.0 * 5.0;
                        int x = 0;
                        if (step != 0 && ct != 0)
                            x = Convert.ToInt32(((valC - lwr) / step) / ct * 500);

                        if (x > 0 && x < 500)
                        {
                            gg.DrawLine(Pens.Black, 100 + x, 22, 100 + x, 25);
                            string s = val.ToString("F1");
                            SizeF sz = gg.MeasureString(s, _SmallFont);
                            gg.DrawString(s, _SmallFont, Brushes.Black, 100 + x - sz.Width / 2f, 5);
                        }
                    }

                    for (int i = 0; i < 100; i++)
                    {
                        Color bg = InterpolateColor3Point(196, Color.Blue, Color.Red, Color.Yellow, i, 0, 100.0, 50.0);
                        Brush b = new SolidBrush(bg);

                        gg.FillRectangle(b, 100 + i * 5, 25, 5, 10);
                    }

                    gg.DrawString("(°F)", _SmallFont, Brushes.Black, 620, 5);
                    gg.DrawString("(°C)", _SmallFont, Brushes.Black, 620, 40);
                }
            }
        }

        /// <summary>
        /// Colours each non-dummy hole with a first dip by design length minus first dip. Blue
        /// marks negative differences, grey zero and red positive, with grey fixed at zero whatever
        /// the range. The legend is drawn only when some difference is non-zero.
        /// </summary>
        private void DrawDrillAccuracy(Graphics g)
        {

            T3DVector p = new T3DVector();
            // Starting both ends at zero keeps zero inside the range, so the grey midpoint always
            // falls within the colour scale.
            double maxVal = 0.0;
            double minVal = 0.0;

            // Get the data range
            foreach (BlisHoleData h in _Data.Holes.Hole) 
            {
                // Don't use dummies
                if (!h.IsDummy && h.FirstDipSpecified)
                {
                    double dev = h.DesignLength - h.FirstDip;
                    if (minVal > dev) minVal = dev;
                    if (maxVal < dev) maxVal = dev;
                }
            }

            // Draw the circles
            foreach (BlisHoleData h in _Data.Holes.Hole)
            {
                // Don't use dummies
                if (!h.IsDummy && h.FirstDipSpecified)
                {
                    Color bg = InterpolateColor3Point(196, Color.Blue, Color.LightGray, Color.Red, h.DesignLength - h.FirstDip, minVal, maxVal, 0.0);

                    using (Brush b = new SolidBrush(bg))
                        g.FillEllipse(b, new RectangleF(GetX(h.DesignCoordinates.X) - 20, GetY(h.DesignCoordinates.Y) - 20, 40, 40));
                }
            }

            // do a legend
            if (maxVal > 0.0 || minVal < 0.0)
            {
                _LegendCanvas = new Bitmap(700, 60);
                using (Graphics gg = Graphics.FromImage(_LegendCanvas))
                {
                    gg.Clear(Color.White);
                    double lwr;
                    double step;
                    int ct;
                    int maxct;
                    QuateLio.Utilities.ScaleData(minVal, maxVal, 10, out lwr, out step, out ct, out maxct);

                    double lwr2;
                    double step2;
                    int ct2;
                    QuateLio.Utilities.ScaleData(minVal * 3.28, maxVal * 3.28, 10, out lwr2, out step2, out ct2, out maxct);

                    for (int i = 0; i <= ct; i++)
                    {
                        int x = Convert.ToInt32((Convert.ToDouble(i) * (500.0)) / Convert.ToDouble(ct));
                        gg.DrawLine(Pens.Black, 100 + x, 35, 100 + x, 38);
                        string s = (lwr + (step * i)).ToString("F1");
                        SizeF sz = gg.MeasureString(s, _SmallFont);
                        gg.DrawString(s, _SmallFont, Brushes.Black, 100 + x - sz.Width / 2f, 40);
                    }

                    for (int i = 0; i <= ct2; i++)
                    {
                        double val = lwr2 + (step2 * i);
                        double valM = val / 3.28;
                        int x = 0;
                        if (step != 0 && ct != 0)
                            x = Convert.ToInt32(((valM - lwr) / step) / ct * 500);

                        if (x > 0 && x < 500)
                        {
                            gg.DrawLine(Pens.Black, 100 + x, 22, 100 + x, 25);
                            string s = val.ToString("F1");
                            SizeF sz = gg.MeasureString(s, _SmallFont);
                            gg.DrawString(s, _SmallFont, Brushes.Black, 100 + x - sz.Width / 2f, 5);
                        }
                    }

                    for (int i = 0; i < 100; i++)
                    {
                        // The grey point of the legend bar is moved to where zero falls. For
                        // example, a range of −2 to 6 gives −(−2)/8 × 100 = 25, so grey sits a
                        // quarter of the way along.
                        double zpos = 50;
                        if ((maxVal - minVal) != 0.0)
                            zpos = -minVal / (maxVal - minVal) * 100.0;
                        Color bg = InterpolateColor3Point(196, Color.Blue, Color.LightGray, Color.Red, i, 0, 100.0, zpos);
                        Brush b = new SolidBrush(bg);

                        gg.FillRectangle(b, 100 + i * 5, 25, 5, 10);
                    }

                    gg.DrawString("(ft)", _SmallFont, Brushes.Black, 620, 5);
                    gg.DrawString("(m)", _SmallFont, Brushes.Black, 620, 40);
                }
            }
        }

        /// <summary>
        /// Colours each non-dummy hole with actual loading by its largest weight variance over
        /// explosive and packaged decks. The colours run from grey at 0 to red at the blast-wide
        /// maximum, and that maximum is at least 0.5. It then draws a legend.
        /// </summary>
        private void DrawLoadAccuracy(Graphics g)
        {

            T3DVector p = new T3DVector();
            double maxVal = 0.5;
            double minVal = 0.0;

            // Get the data range
            foreach (BlisHoleData h in _Data.Holes.Hole)
            {
                // Don't use dummies
                if (!h.IsDummy && h.ActualLoading != null && h.ActualLoading.Decks != null)
                {
                    foreach (BlisActualDeckData dk in h.ActualLoading.Decks)
                    {
                        if (dk.Type == BlisDeckDataType.Explosive || dk.Type == BlisDeckDataType.Packaged)
                        {
                            // Only variances above 0.5 raise the top of the scale, so small
                            // variances stay near grey.
                            if (dk.WeightVarianceSpecified && maxVal < dk.WeightVariance) maxVal = dk.WeightVariance;
                        }
                    }
                }
            }

            // Draw the circles
            foreach (BlisHoleData h in _Data.Holes.Hole)
            {
                // Don't use dummies
                if (!h.IsDummy && h.ActualLoading != null && h.ActualLoading.Decks != null)
                {
                    double devMax = 0;
                    foreach (BlisActualDeckData dk in h.ActualLoading.Decks)
                    {
                        if (dk.Type == BlisDeckDataType.Explosive || dk.Type == BlisDeckDataType.Packaged)
                        {
                            if (dk.WeightVarianceSpecified && devMax < dk.WeightVariance) devMax = dk.WeightVariance;
                        }
                    }

                    Color bg = InterpolateColor2Point(196, Color.LightGray, Color.Red, devMax, minVal, maxVal);

                    using (Brush b = new SolidBrush(bg))
                        g.FillEllipse(b, new RectangleF(GetX(h.DesignCoordinates.X) - 20, GetY(h.DesignCoordinates.Y) - 20, 40, 40));
                }
            }


            // do a legend
            _LegendCanvas = new Bitmap(700, 60);
            using (Graphics gg = Graphics.FromImage(_LegendCanvas))
            {
                gg.Clear(Color.White);
                double lwr;
                double step;
                int ct;
                int maxct;
                QuateLio.Utilities.ScaleData(minVal, maxVal, 10, out lwr, out step, out ct, out maxct);

                double lwr2;
                double step2;
                int ct2;
                QuateLio.Utilities.ScaleData(minVal * 3.28, maxVal * 3.28, 10, out lwr2, out step2, out ct2, out maxct);

                for (int i = 0; i <= ct; i++)
                {
                    int x = Convert.ToInt32((Convert.ToDouble(i) * (500.0)) / Convert.ToDouble(ct));
                    gg.DrawLine(Pens.Black, 100 + x, 35, 100 + x, 38);
                    string s = (lwr + (step * i)).ToString("F1");
                    SizeF sz = gg.MeasureString(s, _SmallFont);
                    gg.DrawString(s, _SmallFont, Brushes.Black, 100 + x - sz.Width / 2f, 40);
                }

                for (int i = 0; i <= ct2; i++)
                {
                    double val = lwr2 + (step2 * i);
                    double valM = val / 3.28;
                    int x = 0;
                    if (step != 0 && ct != 0)
                        x = Convert.ToInt32(((valM - lwr) / step) / ct * 500);

                    if (x > 0 && x < 500)
                    {
                        gg.DrawLine(Pens.Black, 100 + x, 22, 100 + x, 25);
                        string s = val.ToString("F1");
                        SizeF sz = gg.MeasureString(s, _SmallFont);
                        gg.DrawString(s, _SmallFont, Brushes.Black, 100 + x - sz.Width / 2f, 5);
                    }
                }

                for (int i = 0; i < 100; i++)
                {
                    double zpos = 50;
                    if ((maxVal - minVal) != 0.0)
                        zpos = -minVal / (maxVal - minVal) * 100.0;
                    Color bg = InterpolateColor2Point(196, Color.LightGray, Color.Red, i, 0, 100.0);
                    Brush b = new SolidBrush(bg);

                    gg.FillRectangle(b, 100 + i * 5, 25, 5, 10);
                }

                gg.DrawString("(Δlb)", _SmallFont, Brushes.Black, 620, 5);
                gg.DrawString("(Δkg)", _SmallFont, Brushes.Black, 620, 40);
            }
        }

        /// <summary>
        /// Draws every tie between its two holes' collars, looked up by index. A missing index
        /// throws. An unset program time is passed as -1 and an unset bend as straight. It then
        /// draws a legend with one straight sample per tie type.
        /// </summary>
        private void DrawTies(Graphics g, Dictionary<int, PointF> holeCoords)
        {
            for (int i = 0; i < _Data.TieTable.Tie.Length; i++)
            {
                PointF pt1 = holeCoords[_Data.TieTable.Tie[i].Hole1Index];
                PointF pt2 = holeCoords[_Data.TieTable.Tie[i].Hole2Index];
                double programTime = -1;
                if (_Data.TieTable.Tie[i].ProgramTimeSpecified)
                    programTime = _Data.TieTable.Tie[i].ProgramTime;

                BlisTieTableTypeBend bend = BlisTieTableTypeBend.None;
                if (_Data.TieTable.Tie[i].BendSpecified)
                    bend = _Data.TieTable.Tie[i].Bend;

                DrawTie(g, pt1, pt2, _Data.TieTable.Tie[i].TieTypeIndex, bend, programTime);
            }

            // do a legend
            _LegendCanvas = new Bitmap(700, 60);
            using (Graphics gg = Graphics.FromImage(_LegendCanvas))
            {
                gg.Clear(Color.White);
                for (int i = 0; i < _Data.TieTypes.Ties.Length; i++)
                {
                    // Legend samples are laid out four per row, 180 pixels apart, with rows 20
                    // pixels apart. Each sample is 45 pixels long with its name to the right of
                    // the arrow end.
                    PointF pt1 = new PointF(5 + 180 * (i % 4), FIXED_HEAD_SIZE + 20 * (i / 4));
                    PointF pt2 = new PointF(50 + 180 * (i % 4), FIXED_HEAD_SIZE + 20 * (i / 4));
                    double programTime = -1;
                    BlisTieTableTypeBend bend = BlisTieTableTypeBend.None;
                    DrawTie(gg, pt1, pt2, i, bend, programTime);

                    SizeF sz = g.MeasureString(_Data.TieTypes.Ties[i].Name, _SmallFont);
                    gg.DrawString(_Data.TieTypes.Ties[i].Name, _SmallFont, Brushes.Black, pt2.X + 5, pt2.Y - sz.Height / 2);
                }
            }
        }

        /// <summary>
        /// Draws one real hole. The collar circle, the ID above right, the sequence in red above
        /// left and the firing time in blue below each appear only when their layer is requested.
        /// Firing times of 1000000 or more are not printed. The hole track layer draws the loaded
        /// track.
        /// </summary>
        private void DrawHole(Graphics g, Set<LayerType> layer, PointF holePt, BlisHoleData hole, Pen explosivePen, Pen stemmingPen)
        {
            Pen holeLines = Pens.Black;

            if (layer.Contains(LayerType.HoleCollars))
            {
                g.DrawEllipse(holeLines, holePt.X - HOLE_SIZE, holePt.Y - HOLE_SIZE, HOLE_SIZE * 2, HOLE_SIZE * 2);
            }

            // Draw Hole ID
            SizeF size = g.MeasureString(hole.HoleId, _Font);
            if (layer.Contains(LayerType.HoleID))
                g.DrawString(hole.HoleId, _Font, Brushes.Black, (float)(holePt.X + HOLE_SIZE), (float)(holePt.Y - HOLE_SIZE - size.Height));

            // Draw Sequence
            if (layer.Contains(LayerType.Sequence) && hole.Sequence != null)
            {
                string seq = hole.Sequence;
                size = g.MeasureString(seq, _Font);
                g.DrawString(seq, _Font, Brushes.Red, (float)(holePt.X - size.Width - HOLE_SIZE), (float)(holePt.Y - HOLE_SIZE - size.Height));
            }

            // Draw Program time
            if (layer.Contains(LayerType.InitiationTime))
            {
                if (hole.FiringTime < 1000000)
                {
                    // Always use 0 decimal places
                    String s = hole.FiringTime.ToString("F0");
                    size = g.MeasureString(s, _Font);
                    g.DrawString(s, _Font, Brushes.Blue, (float)(holePt.X - size.Width / 2), (float)(holePt.Y + HOLE_SIZE + (size.Height / 4)));
                }
            }

            // Design toe in pixels, offset from the collar by length × sin(dip angle) along the
            // design bearing, matching the extent calculation.
            PointF bottomDesign = new PointF(GetX(hole.DesignCoordinates.X + (hole.DesignLength * Math.Sin(hole.DesignAngle * Pi180) * Math.Sin(hole.DesignBearing * Pi180))),
                    GetY(hole.DesignCoordinates.Y + (hole.DesignLength * Math.Sin(hole.DesignAngle * Pi180) * Math.Cos(hole.DesignBearing * Pi180))));

            BlisLoadingData planLoad = hole.DesignLoading;

            if (layer.Contains(LayerType.HoleTrack))
            {
                BlisActualLoadingData actLoad = hole.ActualLoading;

                // The actual track starts at the actual collar when one is recorded, and otherwise
                // at the design collar.
                PointF holePtTrack = holePt;
                BlisCoordinates actualCollar = hole.DesignCoordinates;
                if (hole.ActualCoordinates != null)
                {
                    actualCollar = hole.ActualCoordinates;
                    holePtTrack = new PointF(GetX(actualCollar.X), GetY(actualCollar.Y));
                }

                PointF bottom = new PointF(GetX(actualCollar.X + (hole.ActualLength * Math.Sin(hole.ActualAngle * Pi180) * Math.Sin(hole.ActualBearing * Pi180))),
                        GetY(actualCollar.Y + (hole.ActualLength * Math.Sin(hole.ActualAngle * Pi180) * Math.Cos(hole.ActualBearing * Pi180))));

                // When the actual track differs, both tracks are drawn. The design track is plain
                // when the actual loading has decks, so only the actual track shows deck colours.
                if (holePtTrack != holePt || bottom != bottomDesign)
                {
                    DrawTrack(g, holePt, bottomDesign, planLoad, hole.DesignLength, hole.Backfill, stemmingPen, explosivePen, actLoad != null && actLoad.Decks != null);
                    DrawTrack(g, holePtTrack, bottom, actLoad, hole.ActualLength, hole.Backfill, stemmingPen, explosivePen);
                }
                else
                {
                    DrawTrack(g, holePt, bottomDesign, planLoad, hole.DesignLength, hole.Backfill, stemmingPen, explosivePen, false);
                }

                // A dashed link joins the design collar to a moved actual collar.
                if (holePtTrack != holePt)
                    g.DrawLine(stemmingPen, holePt, holePtTrack);
            }
        }

        /// <summary>
        /// Dummy holes appear only on the surface tie layer, as a filled black dot the size of a
        /// collar circle.
        /// </summary>
        private void DrawDummyHole(Graphics g, Set<LayerType> layer, PointF holePt)
        {
            if (layer.Contains(LayerType.SurfaceTie))
                g.FillEllipse(Brushes.Black, (float)(holePt.X - HOLE_SIZE), (float)(holePt.Y - HOLE_SIZE), HOLE_SIZE * 2, HOLE_SIZE * 2);
        }
    }
}
