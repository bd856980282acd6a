/*
 * Builds an x3dom scene of a blast as X3D markup text, either as a bare scene string or wrapped in
 * complete HTML pages written to disk. Both entry points reset the shared uniqueID counter. They
 * then append, in a fixed order, the scene opening, five viewpoints, a shared stripe texture, the
 * content and the scene close into one StringBuilder. Content draws each hole's decks as rotated
 * cylinders, optional hole id labels and an optional drill floor surface coloured per vertex by
 * burden distance, all shifted so the blast centre is the origin. The HTML pages add script and
 * buttons that refer to ids and classes the scene code writes.
 */
using GemBox.Spreadsheet;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace Galmevo.SPCommon.Blis
{
    //------------------------------------------------------------------
    //    Class - SPX3domExport
    //------------------------------------------------------------------    
    // Creates a 3D rotatable export of the blast for x3dom
    // www.x3dom.org
    //------------------------------------------------------------------    

    public class SPX3domExport
    {
        /// <summary>
        /// Prefix put before mouseOverStatus in each deck's mouse handlers, so the call goes
        /// through this name rather than a bare global.
        /// </summary>
        static string NAME_SPACE = "Blis3D.";
        /// <summary>
        /// Upper limit on surface vertices; Content writes the face only when the Delaunay point
        /// count is at most this value.
        /// </summary>
        public static int MAX_FACE_POINTS = 100000;
        //returns the scene only, without the html header and footer
        public static string GetX3DStream(SPBlast blast)
        {
            // uniqueID is static and shared by every export, so it is reset here to give deck DEF
            // names that start at deck0 in each scene.
            uniqueID = 0;
            var sb = new StringBuilder();
            // The order matters: DefinedTextures must come before Content, because bulk decks
            // refer to the STRIPE texture by USE and that needs the DEF written earlier.
            BeginScene(sb);
            Cameras(sb, blast);
            DefinedTextures(sb);
            Content(sb, blast, true, true, true);
            EndScene(sb);
            return sb.ToString();
        }

        //writes the html files
        public static void ExportBlast(
            SPBlast blast)
        {
            // Writes five variants of the same blast, each with a different mix of holes, hole ids
            // and face, to fixed paths. Each call rebuilds the whole scene from scratch.
            MakeFile(@"C:\inetpub\wwwroot\x3dom\holesOnly.html", blast, true, false, false);
            MakeFile(@"C:\inetpub\wwwroot\x3dom\holesAndId.html", blast, true, true, false);
            MakeFile(@"C:\inetpub\wwwroot\x3dom\holesAndFace.html", blast, true, false, true);
            MakeFile(@"C:\inetpub\wwwroot\x3dom\faceOnly.html", blast, false, false, true);
            MakeFile(@"C:\inetpub\wwwroot\x3dom\full.html", blast, true, true, true);
        }

        private static void MakeFile(string filename, SPBlast blast, bool showHoles, bool showId, bool showFace)
        {
            // Reset for the same reason as in GetX3DStream, since every page numbers its decks
            // from zero.
            uniqueID = 0;
            var sb = new StringBuilder();
            Header(sb);
            sb.AppendLine("    <table><tr><td>");
            // The id the_element is what init() in the header script looks up, and the
            // Instructions links drive the viewer through it.
            sb.AppendLine("    <x3d id=\"the_element\" width=\"700px\" height=\"500px\">");
            BeginScene(sb);
            Cameras(sb, blast);
            DefinedTextures(sb);
            Content(sb, blast, showHoles, showId, showFace);
            EndScene(sb);
            sb.AppendLine("    </x3d>");
            sb.AppendLine("    </td></tr></table>");
            Instructions(sb);
            Footer(sb);
            // Any failure while writing, such as a missing folder or denied access, is caught and
            // dropped, so the caller gets no signal that the page was not written.
            try
            {
                System.IO.File.WriteAllText(filename, sb.ToString());
            }
            catch (Exception)
            {
                //something went wrong writing the file
            }
        }


        // writes the holes, the hole ids and the blast face
        private static void Content(
            StringBuilder sb, 
            SPBlast blast, 
            bool showHoles, 
            bool showId, 
            bool showFace)
        {
            // Every hole, label and face point is written relative to this centre, so all three
            // parts share one origin and line up in the viewer.
            var blastCentre = blast.BlastCentre();
            if (showHoles)
            {
                foreach (var hole in blast.Holes())
                {
                    Hole(sb, hole, blastCentre);
                }
            }
            if (showId)
            {
                // Labels are written in a second pass after all hole cylinders, so every hole_id
                // shape comes after the deck shapes in the output.
                foreach (var hole in blast.Holes())
                {
                    HoleLegend(sb, hole, blastCentre);
                }
            }

            if (showFace)
            {
                // The face comes from the context's DrillFloor1 surface, not from the blast. A
                // missing surface, or one that is not an SPSurfaceClass, simply leaves the face
                // out.
                var surface = BlastContext.Context.SurfaceMgr.SurfaceByID(SPSurfaceType.DrillFloor1);
                if (surface != null && surface is SPSurfaceClass)
                {
                    if ((surface as SPSurfaceClass).Delaunay.NumPoints <= MAX_FACE_POINTS)
                    {
                        Face(sb, blast, (surface as SPSurfaceClass).Delaunay, blastCentre);
                    }
                    else
                    {
                        // An over-large surface is replaced by this XML comment, so the scene
                        // still loads but has no face.
                        sb.AppendLine("<!-- TOO_MANY_POINTS_FOR_FACE -->");
                    }
                }
            }
        }

        // there are five cameras defined in this function
        private static void Cameras(StringBuilder sb, SPBlast blast)
        {
            double camDist = 100.0; // needs to be far because the co-ordinates are wrt the blast centre
            double angle = 0;

            var blastCentre = blast.BlastCentre();

            // With no baselines the angle stays 0, so the front camera sits on the +Y axis at (0,
            // 100, 0).
            if (blast.Baselines.Count > 0)
            {
                angle = blast.Baselines[0].HorizontalAnglePlus90();
            }
            // plan
            Camera(sb, "plan_cam", new T3DVector(0, 0, 0), new T3DVector(0, 0, camDist), new T3DVector(0, 1, 0));
            // front
            Camera(sb, "front_cam", new T3DVector(0, 0, 0), new T3DVector(camDist * Math.Sin(angle), camDist * Math.Cos(angle), 0), new T3DVector(0, 0, 1));

            // Each further camera turns a quarter turn from the last. With angle 0 they sit at
            // (100, 0, 0), (0, -100, 0) and (-100, 0, 0), all at height 0 with Z as the up
            // direction.
            angle += Math.PI / 2;
            // side 1
            Camera(sb, "side1_cam", new T3DVector(0, 0, 0), new T3DVector(camDist * Math.Sin(angle), camDist * Math.Cos(angle), 0), new T3DVector(0, 0, 1));

            angle += Math.PI / 2;
            // back
            Camera(sb, "back_cam", new T3DVector(0, 0, 0), new T3DVector(camDist * Math.Sin(angle), camDist * Math.Cos(angle), 0), new T3DVector(0, 0, 1));

            angle += Math.PI / 2;
            // side 2
            Camera(sb, "side2_cam", new T3DVector(0, 0, 0), new T3DVector(camDist * Math.Sin(angle), camDist * Math.Cos(angle), 0), new T3DVector(0, 0, 1));
        }

        // this may be useful if we end up color coding individual decks rather than the shape as a whole
        private static void DefinedTextures(StringBuilder sb)
        {
            // Defines the stripe image once under the name STRIPE, so each bulk deck can reuse it
            // with USE instead of loading its own copy.
            sb.AppendLine(string.Format(@"        	<ImageTexture DEF=""STRIPE"" url=""/Content/stripe.png"" repeatS=""true"" repeatT=""true"" containerField=""texture"" scale=""true"" hideChildren=""true""></ImageTexture>"));
        }

        //makes the View point viz <Viewpoint ... </Viewpoint>
        private static void Camera(StringBuilder sb, string id, T3DVector centre, T3DVector camera, T3DVector upVector)
        {
            // The id must match the names used by the buttons in Instructions, which bind a
            // viewpoint through getElementById.
            sb.Append(string.Format(@"        <viewpoint id=""{0}"" ", id));
            sb.Append(string.Format(@"fieldOfView=""{0:f2}"" ", camFieldOfView));
            sb.Append(string.Format(@"position=""{0:f3} {1:f3} {2:f3}"" ", camera.X, camera.Y, camera.Z));
            sb.Append(string.Format(@"centerOfRotation=""{0:f3} {1:f3} {2:f3}"" ", centre.X, centre.Y, centre.Z));
            T3DVector deltaVector;
            Double deltaAngle;
            // Turns the position, the look-at centre and the up direction into the axis and angle
            // that X3D expects in the orientation attribute.
            Quaternion.Convert_Camera_Model(camera, centre, upVector, out deltaVector, out deltaAngle);

            sb.Append(string.Format(@"orientation=""{0:f3} {1:f3} {2:f3} {3:f3}"" >",
                deltaVector.X, deltaVector.Y, deltaVector.Z, deltaAngle));
            sb.AppendLine("    </viewpoint>");

        }

        //makes the blast face, only called if the face has at most MAX_FACE_POINTS points
        private static void Face(StringBuilder sb, SPBlast blast, EVDelaunay face, T3DVector origin)
        {
            // Burden distances keyed by face vertex index; ColorByVertex looks up each vertex here
            // to choose its colour.
            Dictionary<int, DistanceLineToVertexResultVal> distanceData = blast.BurdenDistanceCalc.DistToFace;


            // The fixed colour in diffuseColor is written as well, but the per-vertex Color list
            // below, with colorPerVertex true, supplies the vertex colours.
            sb.AppendLine("      <Shape DEF=\"blast_face\" class=\"blast_face\" render=\"true\">");
            sb.Append("        <Appearance>");
            sb.Append(@"<Material ambientIntensity=""0.2"" transparency=""0.2"" ");
            sb.Append(string.Format(@"diffuseColor=""{0}"" >", ColorToString(face_color)));
            sb.Append("</Material>");
            sb.AppendLine(@"</Appearance>");

            // Builds one flat index list of three vertex numbers per triangle.
            sb.Append(@"        <IndexedTriangleSet index=""");
            for (int i = 0; i < face.NumTri; i++)
            {
                BaseTriangle tri = face.GetTri(i);
                // Triangles that fail IsValid are left out, so the index list can hold fewer than
                // NumTri triples.
                if (tri.IsValid())
                {
                    sb.Append(string.Format("{0:d} {1:d} {2:d} ", tri.GetV(1), tri.GetV(2), tri.GetV(3)));
                }
                // Line breaks are only whitespace inside the attribute, so they keep lines short
                // without changing the lists.
                if (i % 10 == 1)
                {
                    sb.AppendLine();
                }

            }
            sb.AppendLine(@""" solid=""true"" ccw=""true"" normalPerVertex=""false"" colorPerVertex=""true"" containerField=""geometry"">");
            sb.Append(@"        <Coordinate point=""");
            for (int i = 0; i < face.NumPoints; i++)
            {
                // Points are shifted by the blast centre in the same way as the hole decks, so the
                // surface sits under the holes.
                T3DVector w = face.GetWorldPoint(i).Sub(origin);
                sb.Append(string.Format(@"{0:f3} {1:f3} {2:f3} ", w.X, w.Y, w.Z));
                if (i % 10 == 1)
                {
                    sb.AppendLine();
                }
            }
            sb.AppendLine(@""">");
            sb.AppendLine(@"        </Coordinate>");
            sb.AppendLine(@"        <Color color=""");
            // This loop runs over the same NumPoints as the coordinates, giving exactly one colour
            // per point, which colorPerVertex requires.
            for (int i = 0; i < face.NumPoints; i++)
            {
                sb.Append(ColorToString(ColorByVertex(distanceData, i)) + " ");
                if (i % 10 == 1)
                {
                    sb.AppendLine();
                }
            }
            sb.AppendLine(@""">");
            sb.AppendLine(@"          </Color>");
            sb.AppendLine(@"        </IndexedTriangleSet>");
            sb.AppendLine(@"      </Shape>");
        }

        private static string ColorToString(System.Drawing.Color color)
        {
            // Scales each 0–255 channel to the 0–1 range X3D uses. For example, SaddleBrown (139,
            // 69, 19) becomes "0.55 0.27 0.07".
            return string.Format("{0:f2} {1:f2} {2:f2}", color.R / 255f, color.G / 255f, color.B / 255f);

        }


        private static void HoleLegend(StringBuilder sb, BaseHole hole, T3DVector origin)
        {
            sb.Append(@"    <Transform ");
            // Places the label at the hole collar, relative to the blast centre, moved 0.8 in X
            // and -0.4 in Y.
            sb.AppendLine(string.Format(@"translation=""{0:f2} {1:f2} {2:f2}"" >", hole.Coords.X - origin.X + 0.8, hole.Coords.Y - origin.Y - 0.4, hole.Coords.Z - origin.Z));
            // The hole_id class is what the header's toggle script searches for when it switches
            // the render attribute of the labels.
            sb.AppendLine(@"      <Shape DEF=""hole_id"" class=""hole_id"" render=""true"">");
            sb.Append(@"        <Appearance>");
            sb.Append(string.Format(@"<Material diffuseColor=""{0}"" specularColor=""{0}""></Material>", ColorToString(hole_id_color)));
            sb.AppendLine(@"</Appearance>");
            // The id is HTML-encoded because it sits inside a double-quoted attribute.
            sb.Append(string.Format(@"        <text string=""{0}"" solid=""true"" >", WebUtility.HtmlEncode(Convert.ToString(hole.HoleID))));
            sb.AppendLine(string.Format(@"<fontstyle family=""Tahoma"" size=""{0:f1}""></fontstyle> </text>", hole_id_font_size));
            sb.AppendLine(@"      </Shape>");

            sb.AppendLine(@"    </Transform>");
        }

        //makes the hole including the stemming as cylinders
        private static void Hole(StringBuilder sb, BaseHole hole, T3DVector origin)
        {

            double e1;
            double e2;
            double e3;
            double theta;
            // The rotation depends only on the hole's bearing and angle, so it is worked out once
            // and shared by all of the hole's decks.
            RotationValues(hole, out e1, out e2, out e3, out theta);

            // Each deck becomes its own Transform holding a cylinder, so a hole shows as a stack
            // of coloured segments.
            foreach (HoleLoadingDeck deck in hole.Loading.Decks)
            {
                // The text for the mouse-over status. It stays empty when the deck has no
                // explosive; otherwise it shows length for stemming and weight for the rest.
                string deckLenWithUnits = "";
                if (deck.Explosive != null)
                {
                    deckLenWithUnits = deck.Explosive.PackName + ": ";
                    if (deck.Explosive.Stemming)
                    {
                        deckLenWithUnits += QuateLio.UnitsMgr.DisplayStrWithUnits(deck.Length, QuateLio.UnitType.Length, "f1");
                    }
                    else
                    {
                        deckLenWithUnits += QuateLio.UnitsMgr.DisplayStrWithUnits(deck.Weight, QuateLio.UnitType.DeckWeight, "f0");
                    }
                }
                // The deck centre is found from the collar, the toe and the deck's DeckCentre
                // value, then shifted by the blast centre like all other geometry.
                T3DVector deckCentre = T3DVector.FindIntermediateAtStep(
                    hole.Coords,
                    hole.ToePt,
                    deck.DeckCentre).Sub(origin);
                // Colour choice: empty and air-bag decks are white and half transparent, both
                // stemming types are grey, and every other type keeps the red deck colour.
                Color deckColor = deck_color;
                string deckTransparency = "0";

                if (deck.ExplosiveType() == DeckExplosiveType.Empty ||
                    deck.ExplosiveType() == DeckExplosiveType.AirBagDeck)
                {
                    deckColor = air_color;
                    deckTransparency = "0.5";
                }
                else if (deck.ExplosiveType() == DeckExplosiveType.BulkStemming ||
                    deck.ExplosiveType() == DeckExplosiveType.StemmingDevice)
                {
                    deckColor = stem_color;
                }

                sb.Append(@"      <Transform ");
                sb.Append(string.Format(@"translation=""{0:f2} {1:f2} {2:f2}"" ", deckCentre.X, deckCentre.Y, deckCentre.Z));
                sb.Append(string.Format(@"rotation=""{0:f3} {1:f3} {2:f3} {3:f3}"" ", e1, e2, e3, theta));
                // Encoded in three layers, from the inside out: HTML for the innerHTML that
                // mouseOverStatus sets, JavaScript escaping for the single-quoted string literal,
                // then HTML again for the double-quoted onmouseover attribute. Changing the order
                // would break the quoting.
                sb.Append(string.Format(@"onmouseover=""{1}mouseOverStatus('{0}');"" ",
                    WebUtility.HtmlEncode(JsStringEncode(WebUtility.HtmlEncode(deckLenWithUnits))), NAME_SPACE));
                // Leaving a deck clears the status line by passing an empty message.
                sb.Append(string.Format(@"onmouseout=""{1}mouseOverStatus('{0}');"" ", "", NAME_SPACE));

                sb.AppendLine(@">");
                // uniqueID keeps the DEF names distinct across all holes. Without it, repeated DEF
                // names would clash in the scene.
                sb.AppendLine(string.Format(@"        <Shape DEF=""deck{0:d}"" class=""deck"" render=""true"">", uniqueID));

                // Only bulk and decoupled bulk decks get the striped texture; every other type
                // uses a plain material.
                if (deck.ExplosiveType() == DeckExplosiveType.Bulk ||
                    deck.ExplosiveType() == DeckExplosiveType.DecoupledBulk)
                {
                    sb.AppendLine(@"<Appearance xmlns=""http://www.w3.org/1999/xhtml"" containerField=""appearance"" sortType=""auto"">");
                    sb.AppendLine(string.Format(@"<Material diffuseColor=""{0}"" ambientIntensity=""0.2"" emissiveColor=""{0}"" shininess=""0.2"" specularColor=""{0}"" transparency=""0"" containerField=""material""></Material>",
                        ColorToString(deckColor)));

                    sb.AppendLine(@"<ImageTexture USE=""STRIPE"" ></ImageTexture>");
                    // The number of stripe repeats is the deck length times 1000, divided by the
                    // pack length. For example, length 4 with PackLen 400 gives 10, written as
                    // scale "10 10".
                    double repeats = deck.Length * 1000 / deck.Explosive.PackLen;
                    sb.AppendLine(string.Format(@"<TextureTransform scale=""{0:f0} {0:f0}"" ></TextureTransform>", repeats));

                    sb.AppendLine(@"</Appearance>");
                }
                else
                {
                    sb.Append(@"          <Appearance>");
                    sb.Append(string.Format(@" <Material diffuseColor=""{0}"" specularColor=""{0}"" transparency=""{1}"" ></Material>", ColorToString(deckColor), deckTransparency));
                    sb.AppendLine(@"</Appearance>");
                }
                // The radius is the diameter divided by 2000, so a Diameter of 102 gives 0.051.
                // The cylinder height is the deck length, and the cylinder is open at both ends.
                sb.AppendLine(string.Format(@"          <Cylinder radius=""{0:f3}"" height=""{1:f2}"" top=""false"" bottom=""false"" solid=""true""></Cylinder>", hole.Diameter / 2.0 / 1000.0, deck.Length));
                sb.AppendLine(@"        </Shape>");
                sb.AppendLine(@"      </Transform>");

                // Incremented after every deck, not every hole, so numbering carries on from one
                // hole to the next.
                uniqueID++;
            }
        }

        //escapes text for use inside a single or double quoted javascript string
        private static string JsStringEncode(string value)
        {
            // Walks the text once and copies each character, replacing those that would end or
            // break a quoted JavaScript string literal.
            var sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    // Backslash is handled first within each character, so the escapes added for
                    // other characters are never escaped a second time. For example, it's becomes
                    // it\'s.
                    case '\\': sb.Append("\\\\"); break;
                    case '\'': sb.Append("\\'"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    default:
                        if (c < 0x20 || c == '\u2028' || c == '\u2029')
                        {
                            sb.AppendFormat("\\u{0:x4}", (int)c);
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            return sb.ToString();
        }

        //rotation values as an axis and an angle taken from the rotation matrix
        private static void RotationValues(BaseHole hole, out double e1, out double e2, out double e3, out double theta)
        {
            // Builds the hole's direction as a turn about Z by the bearing, then a turn about X by
            // a quarter turn minus the hole angle.
            T3DTransform t = new T3DTransform();
            t.RotateAboutZ(hole.Bearing);
            t.RotateAboutX(Math.PI / 2 - hole.Angle);
            t.ReadyToUse();
            // Reads the matrix as an axis and angle: the angle is acos((trace - 1) / 2), and the
            // axis comes from the differences of the off-diagonal pairs divided by 2 sin(theta).
            // X3D Transform rotation takes its values in this form.
            theta = Math.Acos((t.MatrixCoeff(0, 0) + t.MatrixCoeff(1, 1) + t.MatrixCoeff(2, 2) - 1) / 2);
            e1 = (t.MatrixCoeff(2, 1) - t.MatrixCoeff(1, 2)) / (2 * Math.Sin(theta));
            e2 = (t.MatrixCoeff(0, 2) - t.MatrixCoeff(2, 0)) / (2 * Math.Sin(theta));
            e3 = (t.MatrixCoeff(1, 0) - t.MatrixCoeff(0, 1)) / (2 * Math.Sin(theta));
        }


        #region constants

        /// <summary>
        /// The field of view written for every viewpoint, in radians as X3D uses.
        /// </summary>
        const double camFieldOfView = 0.6;
        /// <summary>
        /// SaddleBrown is both the face's material colour and the top end of the burden colour
        /// gradient.
        /// </summary>
        static Color face_color = Color.SaddleBrown;
        /// <summary>
        /// The bottom end of the burden gradient, used for vertices whose distance is at or below
        /// MinBurden.
        /// </summary>
        static Color low_burden_color = Color.Red;
        static double hole_id_font_size = 1.8;
        static Color hole_color = Color.Gray;
        static Color hole_id_color = Color.Black;
        static Color deck_color = Color.Red;
        static Color stem_color = Color.Gray;
        static Color air_color = Color.White;
        #endregion

        #region swssem stream stuff

        /// <summary>
        /// Opens the page and loads the x3dom stylesheet and script from the x3dom public download
        /// site. The body's onLoad calls init, which the button script defines.
        /// </summary>
        static void Header(StringBuilder sb)
        {
            sb.AppendLine(@"<!doctype html>");
            sb.AppendLine(@"<html>");
            sb.AppendLine(@"  <head>");
            sb.AppendLine(@"    <title>SHOTPlus Blast Viewer</title>");
            sb.AppendLine(@"    <meta encoding=""utf-8"">");
            sb.AppendLine(@"    <link rel=""stylesheet"" type=""text/css"" href=""http://www.x3dom.org/download/dev/x3dom.css"" />");
            sb.AppendLine(@"    <script type=""text/javascript"" src=""http://www.x3dom.org/download/dev/x3dom-full.js""></script>");
            ButtonScript(sb);
            sb.AppendLine(@"  </head>");
            sb.AppendLine(@"<body onLoad=""init()"">");
            sb.AppendLine(@"  <h1>SHOTPlus Blast Viewer</h1>");
            sb.AppendLine(@"  <p>Brought to you by Calnoza.</p>");
        }

        /// <summary>
        /// Writes the page script: init stores the x3d element, mouseOverStatus fills the status
        /// paragraph, and toggle switches the render attribute of every hole_id element.
        /// </summary>
        static void ButtonScript(StringBuilder sb)
        {
            sb.AppendLine();
            sb.AppendLine(@"  <style>");
            sb.AppendLine(@"    #toggler {");
            sb.AppendLine(@"      position: absolute;");
            sb.AppendLine(@"      float: left;");
            sb.AppendLine(@"      z-index: 1;");
            sb.AppendLine(@"      top: 0px;");
            sb.AppendLine(@"      left: 0px;");
            sb.AppendLine(@"      width: 10em;");
            sb.AppendLine(@"      height: 2em;");
            sb.AppendLine(@"      border: none;");
            sb.AppendLine(@"      background-color: #202021;");
            sb.AppendLine(@"      color: #ccc;");
            sb.AppendLine(@"    }");
            sb.AppendLine(@"  </style>");
            sb.AppendLine(@"  <script>");
            sb.AppendLine(@"    var $element;");
            sb.AppendLine();
            sb.AppendLine(@"    function init() {");
            sb.AppendLine(@"      $element = document.getElementById('the_element');");
            sb.AppendLine(@"  	}");
            sb.AppendLine();

            sb.AppendLine(@"     function mouseOverStatus(msg) {");
            sb.AppendLine(@"       document.getElementById('mouseOverStatusText').innerHTML=msg;");
            sb.AppendLine(@"     }");
            sb.AppendLine();

            // hidden starts false, so the first toggle writes render true and then sets hidden to
            // true. Each call flips it again.
            sb.AppendLine(@"    var hidden = false;");
            sb.AppendLine(@"    function toggle(button) ");
            sb.AppendLine(@"    {");
            sb.AppendLine(@"      if (hidden) {");
            sb.AppendLine(@"        button.innerHTML = ""Show"";");
            sb.AppendLine(@"      } else {");
            sb.AppendLine(@"        button.innerHTML = ""Hide"";");
            sb.AppendLine(@"      }");
            sb.AppendLine(@"      var elements = document.getElementsByClassName(""hole_id"");");
            sb.AppendLine(@"      for ( var i = 0; i < elements.length; i++ )");
            sb.AppendLine(@"      {");
            sb.AppendLine(@"        elements[i].setAttribute( ""render"", ( !hidden ? ""true"" : ""false"" ) );");
            sb.AppendLine(@"      }");
            sb.AppendLine(@"      hidden = !hidden;");
            sb.AppendLine(@"    }");
            sb.AppendLine(@"  </script>");
        }

        /// <summary>
        /// Sky and ground use the same colour, so the background is one flat shade.
        /// </summary>
        static void BeginScene(StringBuilder sb)
        {
            sb.AppendLine(@"      <scene>");
            sb.AppendLine(@"        <background groundColor='0.92 0.92 0.99' skyColor='0.92 0.92 0.99'></background>");
        }


        static void EndScene(StringBuilder sb)
        {
            sb.AppendLine(@"      </scene>");
        }

        static void Instructions(StringBuilder sb)
        {
            // This paragraph's id is the target of mouseOverStatus, so deck hovers show their text
            // here.
            sb.AppendLine(@"    <p id=""mouseOverStatusText"">mouseOver</p>");
            sb.AppendLine(@"    <p>Left mouse button rotates</p>");
            sb.AppendLine(@"    <p>Middle mouse button pans</p>");
            sb.AppendLine(@"    <p>Right mouse button Zooms</p>");
            sb.AppendLine(@"    <p>Viewpoint</p>");
            sb.AppendLine(@"      <ul>");
            sb.AppendLine(@"        <li><a href=""#"" onClick=""$element.runtime.nextView();return false;"">Next view</a></li> ");
            sb.AppendLine(@"        <li><a href=""#"" onClick=""$element.runtime.prevView();return false;"">Prev view</a></li> ");
            sb.AppendLine(@"        <li><a href=""#"" onClick=""$element.runtime.resetView();return false;"">Reset current view</a></li>");
            sb.AppendLine(@"        <li><a href=""#"" onClick=""$element.runtime.uprightView();return false;"">Upright View</a></li>");
            sb.AppendLine(@"        <li><a href=""#"" onClick=""$element.runtime.showAll();return false;"">Show all</a></li>");
            sb.AppendLine(@"      </ul>");
            // Each button binds the viewpoint whose id Cameras wrote. The names here and in
            // Cameras must be kept the same.
            sb.AppendLine(@"    <input type=""button"" value=""front_cam"" onclick=""document.getElementById('front_cam').setAttribute('set_bind','true');""/>");
            sb.AppendLine(@"    <input type=""button"" value=""side1_cam"" onclick=""document.getElementById('side1_cam').setAttribute('set_bind','true');""/>");
            sb.AppendLine(@"    <input type=""button"" value=""back_cam"" onclick=""document.getElementById('back_cam').setAttribute('set_bind','true');""/>");
            sb.AppendLine(@"    <input type=""button"" value=""side2_cam"" onclick=""document.getElementById('side2_cam').setAttribute('set_bind','true');""/>");
            sb.AppendLine(@"    <input type=""button"" value=""plan_cam"" onclick=""document.getElementById('plan_cam').setAttribute('set_bind','true');""/>");

        }

        /// <summary>
        /// Closes the body and html elements opened by Header.
        /// </summary>
        static void Footer(StringBuilder sb)
        {
            sb.AppendLine(@"</body>");
            sb.AppendLine(@"</html>");
        }

        #endregion
        #region colors

        /// <summary>
        /// Blends the two colours linearly and clamps at both ends. For example, val 1.5 in the
        /// range 1 to 3, from Red to SaddleBrown, gives a fraction of 0.25 and the colour (226, 17,
        /// 5).
        /// </summary>
        private static Color GetColorInRange(double val, double minVal, double maxVal, Color minColor, Color maxColor)
        {
            if (val <= minVal)
            {
                return minColor;
            }
            if (val >= maxVal)
            {
                return maxColor;
            }
            // Each channel starts at minColor and moves by the fraction of the range times the
            // channel difference, rounded. The early returns above mean the fraction always lies
            // strictly between 0 and 1 here.
            int red = minColor.R + Convert.ToInt16(Math.Round((val - minVal) * (maxColor.R - minColor.R) / (maxVal - minVal)));
            int green = minColor.G + Convert.ToInt16(Math.Round((val - minVal) * (maxColor.G - minColor.G) / (maxVal - minVal)));
            int blue = minColor.B + Convert.ToInt16(Math.Round((val - minVal) * (maxColor.B - minColor.B) / (maxVal - minVal)));
            return Color.FromArgb(red, green, blue);

        }

        /// <summary>
        /// Vertices without a burden entry keep the plain face colour. Those with one are graded
        /// from red at MinBurden to the face colour at MaxBurden.
        /// </summary>
        private static Color ColorByVertex(Dictionary<int, DistanceLineToVertexResultVal> dict, int vertexIndex)
        {
            if (dict.ContainsKey(vertexIndex))
            {
                DistanceLineToVertexResultVal val = dict[vertexIndex];
                return GetColorInRange(val.PerpDist, val.MinBurden, val.MaxBurden, low_burden_color, face_color);
            }
            else
            {
                return face_color;
            }
        }



        #endregion

        /// <summary>
        /// Shared counter for deck DEF names. It is reset at the start of each export and raised
        /// once per deck written.
        /// </summary>
        static int uniqueID = 0;

    }

}
