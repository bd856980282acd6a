using System;
using System.Drawing;

namespace Galmevo.Blis.Coordinates
{
    /// <summary>
    /// This class represents a point in any one of the transformations.
    /// </summary>
    public class PointObject:IMapPrimitive
    {
        /// <summary>
        /// Gets or sets the color of the drawing.
        /// </summary>
        /// <value>
        /// The color of the drawing.
        /// </value>
        public  Color DrawingColor {get;set;}
        /// <summary>
        /// Gets or sets the coords.
        /// </summary>
        /// <value>
        /// The coords.
        /// </value>
        public WorldCoords Coords { get; set; }
        /// <summary>
        /// Gets or sets the display text.
        /// </summary>
        /// <value>
        /// The display text.
        /// </value>
        public String DisplayText { get; set; }

        /// <summary>
        /// Used by the loader. DrawingColor stays at the default Color value until BinaryLoad sets
        /// it.
        /// </summary>
        public PointObject()
        {
            Coords = new WorldCoords();
            DisplayText = "";
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="PointObject"/> class.
        /// </summary>
        /// <param name="coords">The coords.</param>
        /// <param name="color">The color.</param>
        /// <param name="text">The text.</param>
        public PointObject(ICoordinate coords, Color color, String text)
        {
            // Copies the three values, so later changes to the caller's coordinate do not move
            // this point.
            Coords = new WorldCoords(coords.X,coords.Y,coords.Z);
            DrawingColor = color;
            DisplayText = text;
        }

        public virtual void CalcWorld(ITransform trans)
        {
            Coords.CalcWorld(trans);
        }

        public virtual void CalcWorldUsingInverse(ITransform trans)
        {
            Coords.CalcWorldUsingInverse(trans);
        }

        public virtual void TransformWorld(ITransform trans)
        {
            Coords.TransformWorld(trans);
        }

        public virtual void TransformLocal(ITransform trans)
        {
            Coords.TransformLocal(trans);
        }

        public virtual void ApplyUnitsScale(double scale)
        {
            Coords.ApplyUnitsScale(scale);
        }

        public virtual void InflateExtent(ref double minx, ref double maxx,ref double miny, ref double maxy)
        {
            Coords.InflateExtent(ref minx, ref maxx, ref miny, ref maxy);
        }

        /// <summary>
        /// Writes colour, then coordinates, then text, which is the order BinaryLoad reads. Null
        /// text is stored as an empty string.
        /// </summary>
        public virtual void BinarySave(System.IO.BinaryWriter bw)
        {
            bw.Write(DrawingColor.ToArgb());
            Coords.BinarySave(bw);
            bw.Write(DisplayText ?? "");

        }
        /// <summary>
        /// Always returns 0. The format value is passed through to the coordinates.
        /// </summary>
        public virtual int BinaryLoad(System.IO.BinaryReader br,int format)
        {
            DrawingColor = Color.FromArgb(br.ReadInt32());
            Coords.BinaryLoad(br,format);
            DisplayText = br.ReadString();
            return 0;
        }

        /// <summary>
        /// Draws the item as a small cross.
        /// </summary>
        /// <param name="g">The graphics object.</param>
        /// <param name="drawTransform">The drawing transform.</param>
        /// <param name="scale">The scale.</param>
        /// <param name="blackBackground">if set to <c>true</c> [black background].</param>
        public virtual void DrawItem(Graphics g, ITransform drawTransform, double scale, bool blackBackground)
        {
            Color drawColor = DrawingColor;
            // Colours are compared as ARGB because Color equality also compares whether a colour
            // is named. Pure white on a white background and pure black on a black background are
            // swapped so the mark stays visible.
            if (DrawingColor.ToArgb() == Color.White.ToArgb() && !blackBackground)
                drawColor = Color.Black;
            if (DrawingColor.ToArgb() == Color.Black.ToArgb() && blackBackground)
                drawColor = Color.White;

            using (Pen pen = new Pen(drawColor))
            {
                Vector3D pt = new Vector3D();
                // Maps the stored world position into drawing coordinates. Local is not used for
                // drawing.
                drawTransform.Transform(Coords.World, pt);
                PointF ptf = new PointF((float)pt.X, (float)pt.Y);
                // Draws a cross with arms reaching 2 drawing units either side of the point, at a
                // fixed size.
                g.DrawLine(pen, ptf.X - 2, ptf.Y, ptf.X + 2, ptf.Y);
                g.DrawLine(pen, ptf.X, ptf.Y - 2, ptf.X, ptf.Y + 2);

            }
        }

        public ICoordinate FirstWorldCoordinate()
        {
                return Coords.World;
        }


    }
}
