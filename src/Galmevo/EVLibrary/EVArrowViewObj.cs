/*
 * Draws an arrow entity as a line from start to end with a filled triangular head at the end, and
 * supplies picking, grip, outline and join behaviour. Draw sets the layer colour and calls
 * DrawArrow, which draws the shaft in the arrow's own colour and the layer's style, then builds
 * the head in world space through draw_arrow, scaled by HeadSize over PixelsPerMetre. The outline
 * methods offset or transform new vectors built from the end points rather than the end points
 * themselves. Join snaps to an end for grips 0 and 1, and to the nearest point on the shaft
 * otherwise.
 */
using Calnoza.Utils;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System;
using System.Diagnostics.CodeAnalysis;
using QuateLio;

namespace Galmevo.EVLibrary
{
    public class EVArrowViewObj : EVBaseViewObject, IViewObject
    {
        private ArrowClass _Arrow => (ArrowClass)Entity;

        public EVArrowViewObj(ArrowClass circle, IDataView viewer)
        {
            Entity = circle;
            Viewer = viewer;
        }

        public override void DrawForPicking()
        {
            if (!Layer.Frozen)
            {
                // Picking draws the shaft only, as a plain line, so the head is not a pick target.
                glControl.AddSelectName(this, null);

                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(glControl.WorldToVector3(_Arrow.StartCoords));
                GL.Vertex3(glControl.WorldToVector3(_Arrow.EndCoords));
                GL.End();
            }
        }

        public override void Draw(Set<ViewObjectMode> mode)
        {
            GL.Color3(glControl.GetColor(Layer.LayerColor));
            GL.LineWidth(1.0f);
            DrawArrow();
        }

        [SuppressMessage("ReSharper", "ConvertToLambdaExpression")]
        public override void ShowSelection()
        {
            // Grip 0 is the start and grip 1 the end, matching the indices used by
            // DrawStretchOutline and Join.
            glControl.DrawGrip(_Arrow.StartCoords, Layer.Locked);
            glControl.DrawGrip(_Arrow.EndCoords, Layer.Locked);
        }

        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            GL.Color3(glControl.GetColor(Layer.LayerColor));
            GL.LineWidth(1.0f);
            // Line seg
            T3DVector start = new T3DVector(_Arrow.StartCoords);
            // Only the grip being stretched moves: 0 moves the start, 1 moves the end, and any
            // other index draws the arrow unchanged.
            if (gripIndex == 0)
                start.AddVector(offset);            // Adjust startpoint
            T3DVector end = new T3DVector(_Arrow.EndCoords);
            if (gripIndex == 1)
                end.AddVector(offset);				// Adjust endpoint

            // Depth testing is switched off so the preview line shows over existing geometry, and
            // it is turned back on afterwards.
            GL.Disable(EnableCap.DepthTest);
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(start));
            GL.Vertex3(glControl.WorldToVector3(end));
            GL.End();
            GL.Enable(EnableCap.DepthTest);
        }

        public override void DrawDragOutline(T3DVector offset)
        {
            GL.Color3(glControl.GetColor(Layer.LayerColor));
            GL.LineWidth(1.0f);
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);
            T3DVector p1 = new T3DVector(_Arrow.StartCoords);
            p1.AddVector(offset);
            T3DVector p2 = new T3DVector(_Arrow.EndCoords);
            p2.AddVector(offset);

            // Line seg
            GL.Disable(EnableCap.DepthTest);
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(p1));
            GL.Vertex3(glControl.WorldToVector3(p2));
            GL.End();
            GL.Enable(EnableCap.DepthTest);
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
        }

        public override void DrawRotateOutline(double offset, T3DVector normal, T3DTransform trans)
        {
            GL.Color3(glControl.GetColor(Layer.LayerColor));
            GL.LineWidth(1.0f);
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);
            T3DVector p1 = new T3DVector(_Arrow.StartCoords);
            // trans is applied to each end point; only the shaft is previewed, without the head.
            trans.ApplyTransform(p1);
            T3DVector p2 = new T3DVector(_Arrow.EndCoords);
            trans.ApplyTransform(p2);

            // Line seg
            GL.Disable(EnableCap.DepthTest);
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(p1));
            GL.Vertex3(glControl.WorldToVector3(p2));
            GL.End();
            GL.Enable(EnableCap.DepthTest);
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
        }

        public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
        {
            // Grips 0 and 1 snap exactly to the matching end.
            if (targetGrip == 0)
                coords.AssignData(_Arrow.StartCoords);          // Grip for archive file use
            else if (targetGrip == 1)
                coords.AssignData(_Arrow.EndCoords);            // Grip for archive file use
            else
            {
                // For any other grip, both ends are projected to the screen and the mouse is
                // matched against that 2D segment; WorldFraction then turns the screen result into
                // a position along the world segment.
                glControl.WorldToScreen(_Arrow.StartCoords.X, _Arrow.StartCoords.Y, _Arrow.StartCoords.Z,
                    out var scrPnt);
                T3DVector p0 = new T3DVector(scrPnt.X, scrPnt.Y, 0.0);
                glControl.WorldToScreen(_Arrow.EndCoords.X, _Arrow.EndCoords.Y, _Arrow.EndCoords.Z, out scrPnt);
                T3DVector p1 = new T3DVector(scrPnt.X, scrPnt.Y, 0.0);
                T3DVector p2 = new T3DVector(mouseX, mouseY, 0.0);
                T3DVector q = new T3DVector(0.0, 0.0, 0.0);
                double dist;
                EVGeometricAlgor.FindClosestApproachSegment(p2, p0, p1, coords, out dist);
                dist = glControl.WorldFraction(_Arrow.StartCoords, _Arrow.EndCoords, dist);

                // adjust sc by dist
                coords.X = _Arrow.StartCoords.X + dist * (_Arrow.EndCoords.X - _Arrow.StartCoords.X);
                coords.Y = _Arrow.StartCoords.Y + dist * (_Arrow.EndCoords.Y - _Arrow.StartCoords.Y);
                coords.Z = _Arrow.StartCoords.Z + dist * (_Arrow.EndCoords.Z - _Arrow.StartCoords.Z);
            }
            return true;
        }

        // We can join to entire arrow (selected grip == 2), or join to each end
        public override bool CanJoin(int grip)
        {
            // Every grip value is accepted.
            return true;
        }

        private void DrawArrow()
        {
            // HeadSize is doubled and then divided by PixelsPerMetre; for example, HeadSize 5 at
            // 50 pixels per metre gives 0.2.
            float bh = (float)_Arrow.HeadSize * 2.0f / (float)glControl.PixelsPerMetre();
            GL.Color3(glControl.GetColor(_Arrow.DrawingColor));
            glControl.SetLineStyle(Layer.LineStyle);
            GL.LineWidth((float)Layer.LineWeight);
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(_Arrow.StartCoords));
            GL.Vertex3(glControl.WorldToVector3(_Arrow.EndCoords));
            GL.End();
            // The layer's line style and weight apply to the shaft; the style is reset before the
            // head is drawn.
            glControl.ResetLineStyle();

            // draw triangle head
            draw_arrow(bh);
        }

        private void draw_arrow(double bh)
        {
            T3DVector arrowVec = _Arrow.EndCoords.Sub(_Arrow.StartCoords);
            arrowVec.Normalize();

            // The eye vector loses its component along the arrow (mu times the arrow direction),
            // which leaves a unit vector at right angles to the shaft.
            T3DVector up = new T3DVector(glControl.EyeVector);
            up.Normalize();

            var mu = T3DVector.DotProduct(arrowVec, up);
            T3DVector tangent = new T3DVector(arrowVec);
            tangent.Scale(mu);
            up.SubVector(tangent);			// Reconstruct orthogonal
            up.Normalize();

            // bitan is at right angles to both the shaft and that vector, so the head lies in the
            // plane of the shaft and bitan.
            T3DVector bitan = up.CrossProduct(arrowVec);

            // 0.866 and 0.5 are the cosine and sine of 30 degrees: each side corner sits bh back
            // from the tip, 30 degrees off the shaft on either side. With bh 0.2, a corner is
            // 0.173 back and 0.1 to the side, which gives an equilateral head of side 0.2.
            T3DVector v = new T3DVector((-0.866 * arrowVec.X + 0.5 * bitan.X) * bh,
                                        (-0.866 * arrowVec.Y + 0.5 * bitan.Y) * bh,
                                        (-0.866 * arrowVec.Z + 0.5 * bitan.Z) * bh);

            T3DVector w = new T3DVector((-0.866 * arrowVec.X - 0.5 * bitan.X) * bh,
                                        (-0.866 * arrowVec.Y - 0.5 * bitan.Y) * bh,
                                        (-0.866 * arrowVec.Z - 0.5 * bitan.Z) * bh);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.Begin(PrimitiveType.Polygon);
            // The tip is EndCoords, and v and w are offsets added to it to form the two side
            // corners.
            GL.Vertex3(glControl.WorldToVector3(v.Add(_Arrow.EndCoords)));
            GL.Vertex3(glControl.WorldToVector3(w.Add(_Arrow.EndCoords)));
            GL.Vertex3(glControl.WorldToVector3(_Arrow.EndCoords));
            GL.End();
        }

        [Obsolete]
        private void Draw2DArrowHead()
        {
            // This head is built in screen space with no PixelsPerMetre scaling; tanang makes the
            // half-width half of the back distance.
            float bh = (float)_Arrow.HeadSize * 2.0f;
            float tanang = 0.5f;
            glControl.Prepare2DGraphics();
            GL.Disable(EnableCap.DepthTest);
            try
            {
                T3DVector pnt0 = new T3DVector(_Arrow.StartCoords);
                glControl.WorldToGLScreen(pnt0.X, pnt0.Y, pnt0.Z, out var scrPnt);
                float ax = scrPnt.X;
                float ay = scrPnt.Y;

                pnt0 = new T3DVector(_Arrow.EndCoords);
                glControl.WorldToGLScreen(pnt0.X, pnt0.Y, pnt0.Z, out scrPnt);
                float bx = scrPnt.X;
                float by = scrPnt.Y;

                // compute the vector's orientation
                float vx = bx - ax;
                float vy = by - ay;
                float vz = (float)Math.Sqrt(vx * vx + vy * vy);
                // A shaft of zero length on screen returns early; the finally block still ends 2D
                // mode and restores depth testing.
                if (vz == 0)
                    return;
                vx /= vz;
                vy /= vz;

                // draw the arrow
                GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
                GL.Begin(PrimitiveType.Polygon);
                // Each side corner lies bh back from the tip along the screen direction and bh
                // times tanang off to one side.
                GL.Vertex2(bx - bh * (vx + vy * tanang), by + bh * (vx * tanang - vy));
                GL.Vertex2(bx - bh * (vx - vy * tanang), by - bh * (vx * tanang + vy));
                GL.Vertex2(bx, by);
                GL.End();
            }
            finally
            {
                glControl.End2DGraphics();
                GL.Enable(EnableCap.DepthTest);
            }
        }
    }
}
