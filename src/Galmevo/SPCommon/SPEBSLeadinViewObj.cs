using System;
using System.Drawing;
using Galmevo.EVLibrary;
using OpenTK.Graphics.OpenGL;
using Calnoza.Utils;
using Galmevo.CommonDesign;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Blast entity view object class for lead in. Ex.- representative lead in for EBS
    /// Contains both blast entity and view data.  Derived from BaseEntityViewObj.
    /// </summary>
    public class SPEBSLeadinViewObj : EVBaseViewObject, IViewObject
    {
        private SPEBSLeadin _Leadin => (SPEBSLeadin) Entity;

        /// <summary>
        /// Null when the owner is not an SPBaseBlast; picking and drawing then do nothing.
        /// </summary>
        private SPBaseBlast Blast => Entity.Owner as SPBaseBlast;

        /// <summary>
        /// Constructor.  Initialises the base class and input variables.
        /// </summary>
        /// <param name="entity">The blast entity which owns this view object.</param>
        /// <param name="viewer">The viewer which will display this view object.</param>
        public SPEBSLeadinViewObj(SPEBSLeadin entity, IDataView viewer)
            : base()
        {
            Entity = entity;
            Viewer = viewer;
        } // SPEBSLeadinViewObj


        /// <summary>
        /// Virtual function for drawing the entity for picking.
        /// </summary>
        public override void DrawForPicking()
        {
            // Hidden nodes are not pickable, and nothing is picked when there is no node.
            if (Blast == null || _Leadin.Node == null || !_Leadin.Node.IsVisible()) return;

            if (!Entity.Layer.Frozen)
            {
                Point p = Point.Empty;

                if (glControl.WorldToGLScreen(_Leadin.Node.Coords.X, _Leadin.Node.Coords.Y, _Leadin.Node.Coords.Z, out p))
                {
                    var s = glControl.MeasureString("L1");
                    // These sizes repeat the ones in Draw, so the pick box covers the drawn label
                    // box; a change to one must be made in both.
                    int xoffset = (Convert.ToInt32(s.Width) / 4);
                    int yoffset = Convert.ToInt32(s.Height);
                    int halfyoffset = yoffset / 2;
                    int boxHeight = yoffset * 2;
                    s = glControl.MeasureString("L10B70");
                    int halfxoffset = Convert.ToInt32(s.Width) / 2;
                    int halfBoxWidth = (halfxoffset + xoffset);

                    glControl.AddSelectName(this, null);
                    // The box sits above the node: it starts half a text line above the node point
                    // and is two text lines high.
                    Rectangle box = new Rectangle(p.X - halfBoxWidth, p.Y - halfyoffset - boxHeight, halfBoxWidth * 2, boxHeight);
                    glControl.DrawSelectionRectangle(box);

                }
            }
        } // DrawForPicking


        /// <summary>
        /// Virtual function for drawing the entity.
        /// </summary>
        public override void Draw(Set<ViewObjectMode> mode)
        {
            // Clone drawing is skipped entirely, unlike other view objects that only leave out
            // their labels.
            if (Blast == null || _Leadin.Node == null || mode.Contains(ViewObjectMode.Clone) || !_Leadin.Node.IsVisible()) return;

            Color lineColor = glControl.GetColor(Color.Blue);
            if (Entity.Selected)
            {
                // A selected lead-in is drawn in the locked-grip colour instead of blue.
                lineColor = glControl.GetColor(glControl.GRIP_LOCKED_COLOR);
            }

            Color textColor = Color.White;

            // EBS ID to be shown as ID of first EBS appearing in the blast
            String firstEBSID = Blast.SPDefaultValues.EBSLoggerAbbrev(_Leadin.ID);

            // calculate the sizes needed for the display. 
            var s1 = glControl.MeasureString("L1");
            int iw1 = Convert.ToInt32(s1.Width) / 4;
            int ih = Convert.ToInt32(s1.Height);
            int ih2 = ih / 2;
            int ihr = 2 * ih;
            // bit hardwired for .5/.25 format loggers
            var s3 = glControl.MeasureString("L10B70");
            int iw2 = Convert.ToInt32(s3.Width) / 2;
            int iw2p = iw2 + iw1;

            // draw the lead - EBS ID to be shown as ID of first EBS appearing in the blast
            RectangleF measSize = glControl.MeasureString(firstEBSID);
            int halfFirstEBSIDWidth = (Convert.ToInt32(measSize.Width) / 2);

            // Calculated the Mixed and total Detailers/Taggants count
            int TotalEBSCount = _Leadin.Count;
            int TotalTaggantsCount = _Leadin.HarnessLogCount;
            string lilabel = null;
            // number of detailers/taggants per logger - without missing defined
            int maxDetailersPerLogger = TotalTaggantsCount > 0 ? Blast.SPDefaultValues.EBSMaxDetsPerLoggerWithMissing(_Leadin.LoggerType) : Blast.SPDefaultValues.EBSMaxDetsPerLogger(_Leadin.LoggerType);
            // A count above the logger's limit is shown as "####" instead of a number.
            if (TotalEBSCount > maxDetailersPerLogger)
            {
                lilabel = "####";
            }
            else
            {
                if (_Leadin.LoggerType == CDDefinitions.EBSLoggerType.MIXED)
                {
                    // A mixed logger shows the EBS count and the harness log count, for example
                    // "12/3".
                    lilabel = string.Format("{0}/{1}", TotalEBSCount, TotalTaggantsCount);
                }
                else
                {
                    lilabel = string.Format("{0}", TotalEBSCount);
                }

            }
            measSize = glControl.MeasureString(lilabel);
            int halfTotalDetCount = (Convert.ToInt32(measSize.Width) / 2);
            int liboxsidewidth = halfTotalDetCount + iw1;

            measSize = glControl.MeasureString(lilabel.ToString());
            int halfTextWidth = (Convert.ToInt32(measSize.Width) / 2);

            System.Drawing.Point p = System.Drawing.Point.Empty;
            if (glControl.WorldToGLScreen(_Leadin.Node.Coords.X, _Leadin.Node.Coords.Y, _Leadin.Node.Coords.Z, out p))
            {
                GL.Color3(lineColor);
                GL.LineWidth(1);

                // we need to set up the ortho projection for drawing the arrowhead
                glControl.Prepare2DGraphics();

                // EBS ID to be shown as ID of first EBS appearing in the blast
                GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
                // The box is drawn twice, first as an outlined polygon and then as a line loop;
                // both use a point at the node and a rectangle above it.
                GL.Begin(PrimitiveType.Polygon);
                GL.Vertex2(p.X, p.Y);
                // A mixed label wider than the reference half-width gets a box sized to its own
                // text plus margin; otherwise the width from the count label is kept.
                liboxsidewidth = _Leadin.LoggerType == CDDefinitions.EBSLoggerType.MIXED && halfTotalDetCount > iw2 ? halfTextWidth + iw1 : liboxsidewidth;

                GL.Vertex2(p.X + liboxsidewidth, p.Y - ih2);
                // The extra pixel lowers the box edge one pixel further than the two text lines.
                GL.Vertex2(p.X + liboxsidewidth, p.Y - ih2 - ihr - 1);
                GL.Vertex2(p.X - liboxsidewidth, p.Y - ih2 - ihr - 1);
                GL.Vertex2(p.X - liboxsidewidth, p.Y - ih2);
                GL.End();

                GL.Begin(PrimitiveType.LineLoop);
                GL.Vertex2(p.X, p.Y);
                GL.Vertex2(p.X + liboxsidewidth, p.Y - ih2);
                GL.Vertex2(p.X + liboxsidewidth, p.Y - ih2 - ihr - 1);
                GL.Vertex2(p.X - liboxsidewidth, p.Y - ih2 - ihr - 1);
                GL.Vertex2(p.X - liboxsidewidth, p.Y - ih2);
                GL.End();

                // Both strings are centred on the node; the ID is on the upper line and the count
                // is one text line lower.
                glControl.DrawString(firstEBSID, new Point(p.X - halfFirstEBSIDWidth - 1, p.Y - ih2), textColor);
                glControl.DrawString(lilabel.ToString(), new Point(p.X - halfTextWidth - 1, p.Y - ih2 - ih), textColor);
                glControl.End2DGraphics();
            }
        } // Draw


        /// <summary>
        /// Draw the outline of the entity to indicate the result of a stretch edit.
        /// To be overriden.
        /// </summary>
        /// <param name="gripIndex">Index of the grip being moved around.</param>
        /// <param name="offset">Offset from the entity's position to be shown.</param>
        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            // Don't draw it
        } // DrawStretchOutline


        /// <summary>
        /// Draw the outline of the entity to indicate the result of a drag edit.
        /// To be overriden.
        /// </summary>
        /// <param name="offset">Offset from the entity's position to be shown.</param>
        public override void DrawDragOutline(T3DVector offset)
        {
            // Don't draw it
        } // DrawDragOutline


        /// <summary>
        /// gets the extent of this lead in
        /// </summary>
        /// <param name="rect">rectangular box - extended to include the lead in's node</param>
        public override void GetExtents(T3DRectPrism rect)
        {
            // Only the node's position counts toward the extents, not the label box drawn above
            // it.
            if (_Leadin.Node != null)
                rect.Include(_Leadin.Node.Coords);
        } // GetExtents
    } // SPEBSLeadinViewObj
} // Galmevo.SPCommon
