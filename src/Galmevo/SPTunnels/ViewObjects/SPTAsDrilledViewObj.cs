/*
 * Draws one as-drilled hole in the OpenGL view and supports picking, dragging, stretching and
 * snapping to it. The selection pass emits a collar-to-toe line and a screen-space box around the
 * collar. The normal pass draws a ring at the collar, then either the hole axis or a dashed
 * outline, then an optional ID label and the collar grip. RealHoleRadius sets the ring size in
 * metres, and through HoleRadius it also sets the pixel size of the box and the label offset.
 */
using Calnoza.Utils;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Galmevo.SPTunnels.ViewObjects
{
    public class SPTAsDrilledViewObj : EVBaseViewObject, IViewObject
    {
        /// <summary>
        /// Entity is read with 'as', so this is null if the entity is not an SPTAsDrilled.
        /// </summary>
        private SPTAsDrilled _Hole { get { return Entity as SPTAsDrilled; } }
        private IBaseTunnelOwner Blast { get { return Entity.Owner as IBaseTunnelOwner; } }
        public SPTAsDrilledViewObj()
        { }

        public SPTAsDrilledViewObj( SPTAsDrilled asDrilled, IDataView viewer )
        {
            Entity = asDrilled;
            Viewer = viewer;
        }

        /// <summary>
        /// Radius in metres is half the drill diameter in millimetres, never below 32 mm, and
        /// doubled when the view shows 250 pixels per metre or fewer. Example: a 45 mm hole at 300
        /// px/m gives 45 / 2000 = 0.0225 m, and at 100 px/m it gives 0.045 m. A 20 mm hole is
        /// treated as 32 mm.
        /// </summary>
        private double RealHoleRadius()
        {
            double scale = glControl.PixelsPerMetre() > 250.0 ? 1.0 : 2.0;
            return scale * Math.Max( 32.0, _Hole.DrillDiameter ) / ( 2.0 * 1000 ); // divide by 1000 to convert from mm to m
        }

        /// <summary>
        /// Same radius in screen pixels. Example: 0.0225 m at 300 px/m is 6.75 px, which Draw
        /// rounds to 7 with Convert.ToInt32.
        /// </summary>
        private double HoleRadius()
        {
            return glControl.PixelsPerMetre() * RealHoleRadius();
        }

        public override void Draw( Set<ViewObjectMode> mode )
        {
            double holeScale = RealHoleRadius();
            int holeRadius = Convert.ToInt32( HoleRadius() );
            Point screenPt = new Point();
            // The frozen check keeps holes on frozen layers out of picking, because only geometry
            // drawn under the registered select name can be picked.
            if( mode.Contains( ViewObjectMode.NamesMode ) )
            {
                if( !Layer.Frozen )
                {
                    glControl.AddSelectName( this );
                    GL.Begin( PrimitiveType.Lines );
                    GL.Vertex3( glControl.WorldToVector3( _Hole.Coords ) );
                    GL.Vertex3( glControl.WorldToVector3( _Hole.ToePt ) );

                    GL.End();
                    if( glControl.WorldToGLScreen( _Hole.Coords.X, _Hole.Coords.Y, _Hole.Coords.Z, out screenPt ) )
                    {
                        // Square of side twice the pixel radius, centred on the collar's screen
                        // point; a 7 px radius gives a 14 px box.
                        var rect = new System.Drawing.Rectangle( (int)screenPt.X - holeRadius, (int)screenPt.Y - holeRadius, (int)holeRadius * 2, (int)holeRadius * 2 );
                        glControl.DrawSelectionRectangle( rect );
                    }
                }
            }
            else
            {
                GL.Color3( glControl.GetColor( Layer.LayerColor ) );
                GL.LineWidth( 1.0F );
                // Direction from collar to toe, passed to GetCirclePoints. The returned points are
                // offsets that are added to the collar, and to the toe below.
                T3DVector holeD = new T3DVector( _Hole.ToePt );
                holeD.SubVector( _Hole.Coords );
                holeD.Normalize(); // unit vector representing the direction of the hole
                List<T3DVector> circlePts = EVGeometricAlgor.GetCirclePoints( holeD, RealHoleRadius(), EVOpenGLControl.NUM_CIRCLE_SEGMENTS );
                GL.LineWidth( 1.0F );
                // Depth testing is off only while the ring is drawn, so other geometry cannot hide
                // it, and it is turned back on straight after.
                GL.Disable( EnableCap.DepthTest );
                GL.Begin( PrimitiveType.LineLoop );
                foreach( T3DVector tmpPoint in circlePts )
                {
                    GL.Vertex3( glControl.WorldToVector3( _Hole.Coords.Add( tmpPoint ) ) );
                }
                GL.End();

                GL.Enable( EnableCap.DepthTest );

                // Above a viewport X scale of 20 only the axis is drawn. Otherwise each ring point
                // is joined to the same offset at the toe, giving a dashed outline of the hole's
                // width along its length.
                if( glControl.ViewportXScale() > 20.0 )
                {
                    GL.Begin( PrimitiveType.Lines );
                    GL.Vertex3( glControl.WorldToVector3( _Hole.Coords ) );
                    GL.Vertex3( glControl.WorldToVector3( _Hole.ToePt ) );
                    GL.End();
                }
                else
                {
                    glControl.SetLineStyle( BaseLayer.LayerLineStyle.Dashed );
                    GL.Begin( PrimitiveType.Lines );
                    foreach( T3DVector tmpPoint in circlePts )
                    {
                        GL.Vertex3( glControl.WorldToVector3( _Hole.Coords.Add( tmpPoint ) ) );
                        GL.Vertex3( glControl.WorldToVector3( _Hole.ToePt.Add( tmpPoint ) ) );
                    }
                    GL.End();
                    glControl.SetLineStyle( BaseLayer.LayerLineStyle.Solid );
                }

                if( _Hole.Layer.ShowLabels )
                {
                    Color fgColor = glControl.GetColor( Color.Blue );
                    TextBlock textBlock = new TextBlock() { LeftBox = true };

                    // The ID is added only when the owner's visibility manager shows holes;
                    // otherwise an empty block is still drawn.
                    if( ( _Hole.Owner as IHoleVisibilityOwner ).HoleVisibilityMgr.IsVisible( SPHoleVisibilityType.Hole ) )
                    {
                        textBlock.Add( _Hole.HoleID, fgColor, glControl.BackColor );
                    }
                    bool visible = glControl.WorldToGLScreen( _Hole.Coords.X, _Hole.Coords.Y, _Hole.Coords.Z, out screenPt );
                    // In thumbnail mode the label is drawn even when the collar does not project
                    // onto the screen. The text starts at the left edge of the ring.
                    if( visible || mode.Contains( ViewObjectMode.Thumbnail ) )
                    {
                        glControl.PrintFontSize = 8.0F;
                        textBlock.Draw( glControl, new Point( (int)screenPt.X - holeRadius, (int)screenPt.Y ), 0, 0, 0.0 );
                    }
                }

                if( _Hole.Selected )
                {
                    ShowSelection();
                }
            }
        }

        public override void ShowSelection()
        {
            glControl.Prepare2DGraphics();
            glControl.DrawGrip( _Hole.Coords, Layer.Locked );
            glControl.End2DGraphics();
        }

        /// <summary>
        /// Grip 0 moves the collar and grip 1 moves the toe by the offset; any other index draws
        /// the hole unmoved.
        /// </summary>
        public override void DrawStretchOutline( int gripIndex, T3DVector offset )
        {
            GL.Color3( glControl.GetColor( Layer.LayerColor ) );
            GL.LineWidth( 1.0F );
            T3DVector stretchStart = new T3DVector( _Hole.Coords );
            if( gripIndex == 0 )
            {
                stretchStart.AddVector( offset );
            }
            T3DVector stretchEnd = new T3DVector( _Hole.ToePt );
            if( gripIndex == 1 )
            {
                stretchEnd.AddVector( offset );
            }
            GL.Begin( PrimitiveType.Lines );
            GL.Vertex3( glControl.WorldToVector3( stretchStart ) );
            GL.Vertex3( glControl.WorldToVector3( stretchEnd ) );
            GL.End();
        }

        public override void DrawDragOutline( T3DVector offset )
        {
            GL.Color3( glControl.GetColor( Layer.LayerColor ) );
            GL.LineWidth( 1.0F );
            T3DVector stretchStart = new T3DVector( _Hole.Coords );
            stretchStart.AddVector( offset );
            T3DVector stretchEnd = new T3DVector( _Hole.ToePt );
            stretchEnd.AddVector( offset );
            GL.Begin( PrimitiveType.Lines );
            GL.Vertex3( glControl.WorldToVector3( stretchStart ) );
            GL.Vertex3( glControl.WorldToVector3( stretchEnd ) );
            GL.End();
        }

        public override void GetExtents( T3DRectPrism rect )
        {
            rect.Include( _Hole.Coords );
            rect.Include( _Hole.ToePt );
        }

        /// <summary>
        /// Grips 0 and 1 snap exactly to the collar and the toe. Any other grip projects both ends
        /// to the screen and finds the fraction along that 2D segment closest to the mouse. That
        /// fraction is mapped back onto the 3D hole, and the method always reports success.
        /// </summary>
        public override bool Join( int mouseX, int mouseY, int targetGrip, ref T3DVector coords )
        {
            Point screenStart = new Point();
            Point screenEnd = new Point();
            if( targetGrip == 0 )
            {
                coords.AssignData( _Hole.Coords );
            }
            else if( targetGrip == 1 )
            {
                coords.AssignData( _Hole.ToePt );
            }
            else
            {
                glControl.WorldToScreen( _Hole.Coords.X, _Hole.Coords.Y, _Hole.Coords.Z, out screenStart );
                glControl.WorldToScreen( _Hole.ToePt.X, _Hole.ToePt.Y, _Hole.ToePt.Z, out screenEnd );
                T3DVector tmpS1 = new T3DVector( screenStart.X, screenStart.Y, 0.0 );
                T3DVector tmpE1 = new T3DVector( screenEnd.X, screenEnd.Y, 0.0 );
                T3DVector mousePt = new T3DVector( mouseX, mouseY, 0.0 );
                T3DVector coords2 = new T3DVector( 0.0, 0.0, 0.0 );
                double u;
                // Whatever this writes into coords is overwritten below; only u is carried on.
                EVGeometricAlgor.FindClosestApproachSegment( mousePt, tmpS1, tmpE1, coords, out u );
                // u is turned into the fraction along the 3D hole line whose projection lies
                // there. Example: 0.25 gives the point a quarter of the way from collar to toe.
                u = glControl.WorldFraction( _Hole.Coords, _Hole.ToePt, u );
                // Linear interpolation from collar to toe; for example, u = 0.5 with collar Z 100
                // and toe Z 90 gives Z 95.
                coords.X = _Hole.Coords.X + u * ( _Hole.ToePt.X - _Hole.Coords.X );
                coords.Y = _Hole.Coords.Y + u * ( _Hole.ToePt.Y - _Hole.Coords.Y );
                coords.Z = _Hole.Coords.Z + u * ( _Hole.ToePt.Z - _Hole.Coords.Z );
            }
            return true;
        }

        public override bool CanJoin( int grip )
        {
            return true;
        }
    }
}
