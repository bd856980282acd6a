/*
 * Draws a blast hole marker in an exception view, and the legend that explains the exception
 * colours on an OpenGL control and on a printed Graphics page. The instance members pass hole
 * drawing and picking to the base class, with a radius scaled from the view width. They report the
 * hole's single coordinate for selection grips and extents. The two static legend methods switch
 * on the same exception kind, and each returns through legendBottom where its legend ends, so
 * callers can place more content below it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Calnoza.Utils;
using OpenTK.Graphics.OpenGL;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Properties;
using QuateLio;

namespace Galmevo.SPTunnels.ViewObjects
{
    public class SPTExceptionViewObj : Galmevo.SPCommon.SPExceptionViewObj
    {
        public SPTExceptionViewObj(BaseHole entity, IDataView viewer, Galmevo.SPCommon.Classes.SPHoleException mode, bool showLabels) : base(entity, viewer, mode, showLabels)
        {
            // Example: on an 800 pixel wide control showing 40 pixels per metre, Draw passes 0.005
            // * 800 / 40 = 0.1 as the circle radius.
            ExceptionCircleMultiplier = 0.005f;
        }

        // The circle's radius is the multiplier's share of the view width, in world units.
        public override void Draw(Set<ViewObjectMode> mode) {
            DrawBaseHole((float)(ExceptionCircleMultiplier * glControl.Width / glControl.PixelsPerMetre()));
        }

        public override void DrawForPicking() {
            DrawBaseHoleForPicking();
        }

        public override void ShowSelection() {
            // Selection is a single grip at the hole's coordinates, and the layer's Locked flag is
            // passed on to the grip drawing.
            glControl.DrawGrip(((BaseHole)Entity).Coords, Entity.Layer.Locked);
        }

        public override void GetExtents(T3DRectPrism rect) {
            // A hole adds one point, so its extents are just its coordinates.
            rect.Include(((BaseHole)Entity).Coords);
        }

        public static void RenderLegend(EVOpenGLControl glControl, out int legendBottom, Galmevo.SPCommon.Classes.SPHoleException exceptionType, SPTBlast blast)
        {
            SPTUserSettings usrSettings = blast.UserSettings;

            // Every case reaches End2DGraphics at the end, which pairs with this call; fill mode
            // is set so the shapes drawn below are filled.
            glControl.Prepare2DGraphics();
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            Color lcolor = glControl.GetColor(Color.Black);

            switch (exceptionType)
            {
                case Galmevo.SPCommon.Classes.SPHoleException.HoleType:
                case Galmevo.SPCommon.Classes.SPHoleException.None:
                    // Blending is on only while the translucent circles are drawn and is turned
                    // off before the text. Rows are one LEGEND_LINE_HEIGHT apart, counted from
                    // glControl.Height. With a line height of 20 and a height of 600, row 0's
                    // circle is centred at (30, 570) with radius 10, and its name starts at (60,
                    // 580).
                    glControl.SetBlendOn();
                    for (int i = 0; i < blast.HoleTypeColor.Length; i++)
                    {
                        GL.Color4(Translucent(blast.HoleTypeColor[i]));
                        glControl.DrawCircle2D(LEGEND_LINE_HEIGHT * 1.5f, glControl.Height - (i + 1.5f) * LEGEND_LINE_HEIGHT, .5f * LEGEND_LINE_HEIGHT, true);
                    }

                    glControl.SetBlendOff();
                    // The names are looped over on their own, by the length of HoleTypeNames
                    // rather than the colour array.
                    for (int i = 0; i < BlastContext.Context.HoleTypeNames.Length; i++)
                    {
                        glControl.DrawString(BlastContext.Context.HoleTypeNames[i], new Point(LEGEND_LINE_HEIGHT * 3, glControl.Height - (i + 1) * LEGEND_LINE_HEIGHT), lcolor);
                    }

                    // The bottom is fixed at eleven rows below glControl.Height, whatever the
                    // number of hole types.
                    legendBottom = glControl.Height - 11 * LEGEND_LINE_HEIGHT;
                    break;
                case Galmevo.SPCommon.Classes.SPHoleException.PowderFactor:
                    // The red-to-blue bar spans three rows, from Height - 4 rows up to Height - 1
                    // row. The maximum label at Height - 1 row and the minimum at Height - 3 rows
                    // mark its two ends.
                    GradVertical(new Rectangle(LEGEND_LINE_HEIGHT, glControl.Height - 4 * LEGEND_LINE_HEIGHT, LEGEND_LINE_HEIGHT, 3 * LEGEND_LINE_HEIGHT), Color.Red, Color.Blue);
                    glControl.DrawString(string.Format(Galmevo.SPTunnels.Properties.strResources.stExceptionPowderFactor,
                        UnitsMgr.DisplayStrWithUnits(usrSettings.ExceptionPowderFactorMax, QuateLio.UnitType.PF, "f2")),
                        new Point(LEGEND_LINE_HEIGHT * 3, glControl.Height - LEGEND_LINE_HEIGHT), lcolor);
                    glControl.DrawString(string.Format(Galmevo.SPTunnels.Properties.strResources.stExceptionPowderFactor,
                        UnitsMgr.DisplayStrWithUnits(usrSettings.ExceptionPowderFactorMin, QuateLio.UnitType.PF, "f2")), new Point(LEGEND_LINE_HEIGHT * 3, glControl.Height - 3 * LEGEND_LINE_HEIGHT), lcolor);
                    legendBottom = glControl.Height - 3 * LEGEND_LINE_HEIGHT;
                    break;
                case Galmevo.SPCommon.Classes.SPHoleException.ToeBurden:
                    GradVertical(new Rectangle(LEGEND_LINE_HEIGHT, glControl.Height - 4 * LEGEND_LINE_HEIGHT, LEGEND_LINE_HEIGHT, 3 * LEGEND_LINE_HEIGHT), Color.Red, Color.Blue);
                    // The toe burden labels are built by appending >= or <= and the length to two
                    // decimals, not through a format string as on the printed legend.
                    glControl.DrawString(strResources.stExceptionToeBurden + " >= " + UnitsMgr.DisplayStrWithUnits(usrSettings.ExceptionToeBurdenMax, QuateLio.UnitType.Length, "f2"),
                        new Point(LEGEND_LINE_HEIGHT * 3, glControl.Height - LEGEND_LINE_HEIGHT), lcolor);
                    glControl.DrawString(strResources.stExceptionToeBurden + " <= " + UnitsMgr.DisplayStrWithUnits(usrSettings.ExceptionToeBurdenMin, QuateLio.UnitType.Length, "f2"),
                        new Point(LEGEND_LINE_HEIGHT * 3, glControl.Height - 3 * LEGEND_LINE_HEIGHT), lcolor);
                    legendBottom = glControl.Height - 3 * LEGEND_LINE_HEIGHT;
                    break;
                default:
                    // Other exception kinds draw nothing but still reserve five rows.
                    legendBottom = glControl.Height - 5 * LEGEND_LINE_HEIGHT;
                    break;
            }
            glControl.End2DGraphics();
        }

        public static void PrintRenderLegend(Graphics gr, RectangleF rect, out int legendBottom, Galmevo.SPCommon.Classes.SPHoleException exceptionType, SPTBlast blast, bool blackAndWhite, float fontHeight)
        {
            SPTUserSettings usrSettings = blast.UserSettings;
            // The viewport supplies the print font and the print colour conversion, and it is
            // disposed at the end of the using block.
            using (var c = new IdentityViewport())
            {
                c.TextPrintFont = new Font(c.TextPrintFont.FontFamily, fontHeight);
                c.BlackAndWhite = blackAndWhite;
                // The height of a measured X is the row unit for the whole printed legend. left
                // places symbols one row in from rect.Left, left1 places text three rows in, and
                // top leaves a one-row margin.
                var holeHeight = gr.MeasureString("X", c.TextPrintFont).Height;
                float left = rect.Left + holeHeight;
                float left1 = rect.Left + holeHeight * 3;
                float top = rect.Top + holeHeight;
                switch (exceptionType)
                {
                    case Galmevo.SPCommon.Classes.SPHoleException.HoleType:
                    case Galmevo.SPCommon.Classes.SPHoleException.None:
                        RectangleF HeightRect = new RectangleF(left, top, holeHeight, holeHeight);
                        // The loop runs over the names and indexes HoleTypeColor with the same i,
                        // so the colour array needs at least as many entries. Each brush is
                        // disposed right after its ellipse, and the ellipse rectangle moves down
                        // one row per name in step with the text.
                        for (int i = 0; i < BlastContext.Context.HoleTypeNames.Length; i++)
                        {
                            using (SolidBrush holeBrush = new SolidBrush(Translucent(c.CheckPrintColor(blast.HoleTypeColor[i])))) { 
                                gr.FillEllipse(holeBrush, HeightRect);
                            }
                            HeightRect.Offset(0, holeHeight);
                            gr.DrawString(BlastContext.Context.HoleTypeNames[i], c.TextPrintFont, Brushes.Black, left1, top + i * holeHeight);
                        }

                        legendBottom = Convert.ToInt32(rect.Top + 11 * holeHeight);
                        break;
                    case Galmevo.SPCommon.Classes.SPHoleException.PowderFactor:
                        RectangleF PowderRect = new RectangleF(left, top, holeHeight, 3 * holeHeight);
                        // Truncate drops the fractional parts of the float rectangle. Example:
                        // with rect.Top 100 and a row of 15, the bar runs from 115 to 160 and the
                        // labels sit at 115 and 145. legendBottom is 160, the bottom of the bar.
                        PrintGradVertical(gr, c, System.Drawing.Rectangle.Truncate(PowderRect), Color.FromArgb(255, 0, 0), Color.FromArgb(0, 0, 255));
                        gr.DrawString(string.Format(Galmevo.SPTunnels.Properties.strResources.stExceptionPowderFactor,
                            UnitsMgr.DisplayStrWithUnits(usrSettings.ExceptionPowderFactorMax, QuateLio.UnitType.PF, "f2")),
                            c.TextPrintFont, Brushes.Black, left1, top);
                        gr.DrawString(string.Format(Galmevo.SPTunnels.Properties.strResources.stExceptionPowderFactor,
                            UnitsMgr.DisplayStrWithUnits(usrSettings.ExceptionPowderFactorMin, QuateLio.UnitType.PF, "f2")),
                            c.TextPrintFont, Brushes.Black, left1, top + 2 * holeHeight);
                        legendBottom = Convert.ToInt32(rect.Top + 4 * holeHeight);
                        break;
                    case Galmevo.SPCommon.Classes.SPHoleException.ToeBurden:
                        PowderRect = new RectangleF(left, top, holeHeight, 3 * holeHeight);
                        PrintGradVertical(gr, c, System.Drawing.Rectangle.Truncate(PowderRect), Color.FromArgb(255, 0, 0), Color.FromArgb(0, 0, 255));
                        // Here the toe burden label is a format string filled with the length to
                        // one decimal.
                        gr.DrawString(string.Format(strResources.stExceptionToeBurden,
                            UnitsMgr.DisplayStrWithUnits(usrSettings.ExceptionToeBurdenMax, QuateLio.UnitType.Length, "f1")),
                            c.TextPrintFont, Brushes.Black, left1, top);
                        gr.DrawString(string.Format(strResources.stExceptionToeBurden,
                            UnitsMgr.DisplayStrWithUnits(usrSettings.ExceptionToeBurdenMin, QuateLio.UnitType.Length, "f1")),
                            c.TextPrintFont, Brushes.Black, left1, top + 2 * holeHeight);
                        legendBottom = Convert.ToInt32(rect.Top + 4 * holeHeight);
                        break;
                    default:
                        // Convert.ToInt32 rounds the float bottom to the nearest integer.
                        legendBottom = Convert.ToInt32(rect.Top + 5 * holeHeight);
                        break;
                }
            }
        }
    }
}
