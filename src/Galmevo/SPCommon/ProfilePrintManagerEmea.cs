/*
 * Builds a multi-page landscape DevExpress print document for a blast. The first page has a header
 * table and an overview of the blast. Each hole in the list then gets its own page, with two
 * burden tables, two cross-section images, a hole summary, a hole overview and a face view. The
 * constructor stores the data, applies page defaults and builds the document at once. Margin and
 * page-setting events rebuild the whole document through the same CreateDocument path. Pages are
 * stacked by moving one shared drawing rectangle down one page height after each page break, and
 * Dispose detaches the two event handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;

using Galmevo.EVLibrary;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;
using QuateLio;
using Galmevo.SPCommon.Printing;
using Galmevo.SPCommon.Properties;

using Calnoza.Utils;

using DevExpress.XtraPrinting;

namespace Galmevo.SPCommon {
    /// <summary>
    /// This class manages all the EMEA specific printing requirements.
    /// 
    /// Profile printing was broken out so we could have variants with different printed outputs.
    /// </summary>
    public class ProfilePrintManagerEmea : IDisposable {
        // Style related variables
        private EVOpenGLControl _Viewport;
        /// <summary>
        /// Holes printed one page each, in list order, after the front page.
        /// </summary>
        private List<SPHole> _Holes;
        /// <summary>
        /// Supplies the header text for the summary table and the geometry for every overview
        /// image.
        /// </summary>
        private SPBlast _Blast;
        /// <summary>
        /// Passed unchanged to each overview owner, both on the front page and on every hole page.
        /// </summary>
        private List<EVPolyline> _Contours;

        // Cached printing environment variables
        double _TextSize = 3.5;
        /// <summary>
        /// When true, coloured highlights (yellow burden cells, pink explosive decks) become light
        /// gray; the flag is also passed to every print viewport.
        /// </summary>
        private bool _BlackAndWhite;
        /// <summary>
        /// Forwarded only to the cross-section owners built per hole.
        /// </summary>
        private bool _TrueElevation;

        /// <summary>
        /// Zero means the scale comes from the viewport in SetPrintScale; the constructor sets it
        /// to 0.0.
        /// </summary>
        private double _UserPrintScale;
        /// <summary>
        /// Overwritten for every hole by the cross-section fit in CreateDetail_Holes, so after a
        /// build it holds the last hole's scale; DrawProfileTitleBox prints it.
        /// </summary>
        private double _PrintScale;
        /// <summary>
        /// Merged into the per-hole option set; its ShowGrid entry also decides whether the
        /// cross-section images get a grid.
        /// </summary>
        private Set<ProfilePrintOptions> _UserOptions;
        public PaperKind _PaperKind;

        private PrintingSystem _PrintingSystem = null;

        /// <summary>
        /// Fields are assigned before CreateDocument runs because the build reads all of them.
        /// DefaultSettings changes the page settings before the handlers are attached, so those
        /// changes do not start a rebuild; after attaching, any margin or page-setting change
        /// rebuilds the whole document.
        /// </summary>
        public ProfilePrintManagerEmea(PrintingSystem ps, EVOpenGLControl viewport, double textSize, bool blackAndWhite, bool trueElevation, List<SPHole> holes, SPBlast blast, List<EVPolyline> contours, Set<ProfilePrintOptions> userOptions) {
            _PrintingSystem = ps;
            _Viewport = viewport;
            _UserPrintScale = 0.0;
            _TextSize = textSize;
            _BlackAndWhite = blackAndWhite;
            _TrueElevation = trueElevation;
            _Holes = holes;
            _Blast = blast;
            _Contours = contours;
            _UserOptions = userOptions;
            // Brick coordinates are in document units (1/300 inch), which is the unit MM()
            // converts millimetres into, so all layout sizes in this class share one unit.
            _PrintingSystem.Graph.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Document;
            _PrintingSystem.PageSettings.Landscape = true;
            DefaultSettings();
            _PrintingSystem.AfterMarginsChange += new DevExpress.XtraPrinting.MarginsChangeEventHandler(printingSystem1_AfterMarginsChange);
            _PrintingSystem.PageSettingsChanged += new EventHandler(printingSystem1_PageSettingsChanged);
            CreateDocument();
        }

        /// <summary>
        /// Without a user scale, the scale is the viewport's pixels per metre. With one, 1000 mm in
        /// document units (about 11811) is divided by the user scale; for example 1:500 gives about
        /// 23.6 document units per metre of ground.
        /// </summary>
        private void SetPrintScale() {
            if (_UserPrintScale == 0.0) {
                _PrintScale = (float)_Viewport.PixelsPerMetre();
            } else {
                _PrintScale = GraphicsUnitConverter.Convert(1000f, System.Drawing.GraphicsUnit.Millimeter, System.Drawing.GraphicsUnit.Document) / _UserPrintScale;
            }
        }

        /// <summary>
        /// Set the _PrintScale based on explicit paper size. This essentially matches the X and/or Y extents of the printable area to the drawing extents (respectively)
        /// </summary>
        /// <param name="paperSize"></param>
        private void SetPrintScale(SizeF paperSize) {
            // Fits the viewport's extent to the paper along the tighter axis. Example: paper
            // 3000x2000 (aspect 1.5) and viewport 800x400 (aspect 2.0). The paper is relatively
            // narrower, so width limits the fit, giving scale = pixels per metre * 3000 / 800.
            if (_UserPrintScale == 0.0) {
                float paperAspect = paperSize.Width / paperSize.Height;
                double viewAspect = (double)_Viewport.Width / (double)_Viewport.Height;
                if (paperAspect < viewAspect) {
                    // X extent limiting
                    _PrintScale = _Viewport.PixelsPerMetre() * paperSize.Width / _Viewport.Width;
                } else {
                    // Y extent limiting
                    _PrintScale = _Viewport.PixelsPerMetre() * paperSize.Height / _Viewport.Height;
                }
            } else {
                _PrintScale = GraphicsUnitConverter.Convert(1000f, System.Drawing.GraphicsUnit.Millimeter, System.Drawing.GraphicsUnit.Document) / _UserPrintScale;
            }
        }

        /// <summary>
        /// Called by DefaultSettings and by both page-setting handlers before each rebuild.
        /// </summary>
        public void SettingsChanged() {
        }

        /// <summary>
        /// Margins are written straight to the printing system's page settings, and landscape is
        /// set again. The null check lets this run before a printing system exists.
        /// </summary>
        protected void DefaultSettings() {
            if (_PrintingSystem != null) {
                _PrintingSystem.PageSettings.LeftMargin = 40;
                _PrintingSystem.PageSettings.TopMargin = 40;
                _PrintingSystem.PageSettings.RightMargin = 40;
                _PrintingSystem.PageSettings.BottomMargin = 40;
                _PrintingSystem.PageSettings.LeftMargin = 40;
                _PrintingSystem.PageSettings.Landscape = true;
            }
            SettingsChanged();
        }

        /// <summary>
        /// Every brick must be added between Begin and End; this runs once from the constructor and
        /// again on each margin or page-setting change, replacing all pages. The string format,
        /// border colour and 10pt font set here are only starting values: the table methods replace
        /// gr.Font and never restore it, so each drawing call inherits the font left by the one
        /// before.
        /// </summary>
        private void CreateDocument() {
            _PrintingSystem.Begin();
            BrickGraphics gr = _PrintingSystem.Graph;
            BrickStringFormat strFormat = new BrickStringFormat(StringAlignment.Near, StringAlignment.Center);
            gr.StringFormat = strFormat;
            gr.BorderColor = SystemColors.ControlDark;
            gr.Font = new Font("Tahoma", 10f, FontStyle.Regular);

            CreateDetail(gr);
            _PrintingSystem.End();
        }

        /// <summary>
        /// pageRect is the printable client area, truncated to whole document units. drawRect
        /// starts on the first page and is passed by ref so each section can move it down one page
        /// after its page break; the front page must therefore be drawn before the hole pages.
        /// </summary>
        private void CreateDetail(BrickGraphics gr) {
            gr.Modifier = BrickModifier.Detail;
            Rectangle pageRect = new Rectangle(0, 0, (int)_PrintingSystem.Graph.ClientPageSize.Width, (int)_PrintingSystem.Graph.ClientPageSize.Height);
            Rectangle drawRect = new Rectangle(pageRect.Location, pageRect.Size); // The actual rectangle we draw to

            CreateDetail_FrontPage(gr, pageRect, ref drawRect);
            CreateDetail_Holes(gr, pageRect, ref drawRect);
        }

        /// <summary>
        /// Lays out a 100x36 mm summary table in the top-left corner, with the blast overview
        /// filling the full width and the remaining height below it.
        /// </summary>
        private void CreateDetail_FrontPage(BrickGraphics gr, Rectangle pageRect, ref Rectangle drawRect) {
            // Two sections, a summary table at top and an overview
            RectangleF pagetTableRect = new RectangleF(drawRect.Left, drawRect.Top, MM(100f), MM(36f));
            DrawSummaryTable(gr, pagetTableRect);

            SizeF overviewSize = new SizeF(drawRect.Width - 1, drawRect.Height - pagetTableRect.Height); // Full page width and rest of height
            RectangleF overviewRect = new RectangleF(new PointF(drawRect.Left, drawRect.Top + pagetTableRect.Height), overviewSize);

            // Overview
            ProfileOverviewOwner owner = new ProfileOverviewOwner(_Blast, _Contours, null);
            // This owner is built without a hole, so the front-page overview shows the blast and
            // contours only.
            owner.Baseline = null;
            T3DRectPrism ext = owner.GetExtents();
            owner.SetGrid(ext);
            // The axis with the larger extent-to-space ratio decides the scale, and 0.9 leaves a
            // 10% border. Example: extents X=200 m, Y=100 m in a 3000x2000 rect give Y/H=0.05 and
            // X/W=0.067. Width limits, so scale = 3000/200*0.9 = 13.5 units per metre, and Y then
            // spans 1350 of the 2000 units.
            double printScale = ext.YExtent / overviewRect.Height < ext.XExtent / overviewRect.Width ? overviewRect.Width / ext.XExtent * 0.9 : overviewRect.Height / ext.YExtent * 0.9;
            // The viewport takes whole-unit sizes, so the overview size is rounded with
            // Convert.ToInt32.
            OverviewPrintScaleViewport viewportEr = new OverviewPrintScaleViewport(Convert.ToInt32(overviewSize.Width), Convert.ToInt32(overviewSize.Height), owner.GetTransform(), printScale, _TextSize, _BlackAndWhite);
            // No before-paint callback is given here; AfterBrickPaint draws the black frame around
            // the image.
            gr.DrawBrick(new PrintablePanelBrick(owner, viewportEr, null, new AfterBrickPaint(AfterBrickPaint)), overviewRect);

            // The break is placed at the bottom of the current page, and drawRect then moves to
            // the next page so the first hole starts on a fresh page.
            _PrintingSystem.InsertPageBreak(drawRect.Bottom);
            drawRect.Offset(0, pageRect.Height);
        }

        /// <summary>
        /// Each hole page has a 45 mm left column holding two burden tables, one above the other. A
        /// 70 mm right column holds the 52 mm summary, then the hole overview, then the face view.
        /// The middle column takes the rest of the width, split into two half-page-high cross
        /// sections.
        /// </summary>
        private void CreateDetail_Holes(BrickGraphics gr, Rectangle pageRect, ref Rectangle drawRect) {
            // The width of the tables to the right and left of the cross sections
            SizeF profileSummarySize = new SizeF(MM(45f), MM(0f));
            SizeF overviewSize = new SizeF(MM(70f), MM(52f));

            // The middle section
            SizeF pageSize = new SizeF(pageRect.Width - overviewSize.Width - profileSummarySize.Width, pageRect.Height / 2);

            // The rect of the face view for the final image
            RectangleF faceViewRect = new RectangleF(drawRect.Right - overviewSize.Width, drawRect.Top + overviewSize.Height, overviewSize.Width, pageSize.Height - overviewSize.Height);

            // Show all burden values (on both views)
            Set<ProfilePrintOptions> profilePrintOptions = new Set<ProfilePrintOptions>();
            // One option set is built once and shared by every hole: the user's options plus
            // BurdenAllDepths.
            profilePrintOptions.Add(_UserOptions);
            profilePrintOptions.Add(ProfilePrintOptions.BurdenAllDepths);

            // For each hole draw into drawRect
            foreach (SPHole hole in _Holes) {
                // Draw tables (on left and right) repeats for each BH page
                float ltLeft = drawRect.Left;
                // Column and row edges are recomputed from drawRect on each pass, so they follow
                // it onto the current page.
                float ltRight = drawRect.Left + profileSummarySize.Width;
                float rtLeft = drawRect.Right - overviewSize.Width;
                float rtRight = drawRect.Right;
                float yTop = drawRect.Top;
                // Page halves: the top table and the top cross section sit above this line, and
                // the side table and the second cross section sit below it.
                float yMiddle = (drawRect.Top + drawRect.Bottom) / 2;
                // Bottom of the 52 mm summary box, which matches the summary's last row ending at
                // 47+5 mm.
                float yBottom = drawRect.Top + overviewSize.Height;
                float yEnd = drawRect.Bottom;

                // The top-view table fills the upper half of the left column, and the side-view
                // table fills an equally tall box starting at mid-page.
                DrawProfileTable(gr, new RectangleF(ltLeft, yTop, ltRight - ltLeft, yMiddle - yTop), hole, true);
                DrawProfileTable(gr, new RectangleF(ltLeft, yMiddle, ltRight - ltLeft, yMiddle - yTop), hole, false);
                DrawProfileSummary(gr, new RectangleF(rtLeft, yTop, rtRight - rtLeft, yBottom - yTop), hole);

                // Draw the cross sections top/middle centered
                ProfileWorkboxEntityOwner owner = frmProfileToolWorkbox.ProfileImageOwner(hole, profilePrintOptions, BurdenValRec.BurdenType.Perpendicular, StrResources.stProfilePrintTitle1, _UserOptions.Contains(ProfilePrintOptions.ShowGrid), _TrueElevation);
                T3DRectPrism pE = owner.GetExtents();
                // The scale fits the first (perpendicular) image's horizontal and vertical extents
                // into the middle column, with a 10% border, and is kept in _PrintScale. The same
                // viewport, and so the same scale, is reused for the second image, which keeps the
                // two cross sections comparable.
                _PrintScale = pE.ZExtent / pageSize.Height < pE.HorizExtent / pageSize.Width ? pageSize.Width / pE.HorizExtent * 0.9 : pageSize.Height / pE.ZExtent * 0.9;
                ProfilePrintScaleViewport viewport = frmProfileToolWorkbox.ProfileImageViewport(hole, pageSize.Width, pageSize.Height, _PrintScale, _TextSize, _BlackAndWhite, frmProfileToolWorkbox.ProfileViewOrientation.Profile);
                gr.DrawBrick(new PrintablePanelBrick(owner, viewport, new AfterBrickPaint(BeforeBrickPaint), new AfterBrickPaint(AfterBrickPaint)), new RectangleF(ltRight, yTop, pageSize.Width, pageSize.Height));
                // The second owner uses 3D burdens and the second title, and is drawn in the lower
                // half with the viewport sized for the first.
                owner = frmProfileToolWorkbox.ProfileImageOwner(hole, profilePrintOptions, BurdenValRec.BurdenType.ThreeD, StrResources.stProfilePrintTitle2,_UserOptions.Contains(ProfilePrintOptions.ShowGrid), _TrueElevation);
                gr.DrawBrick(new PrintablePanelBrick(owner, viewport, new AfterBrickPaint(BeforeBrickPaint), new AfterBrickPaint(AfterBrickPaint)), new RectangleF(ltRight, yMiddle, pageSize.Width, pageSize.Height));

                // Draw the hole overview at top/right
                DrawOverview(gr, faceViewRect, hole);

                // Draw the face view to the bottom right
                DrawFaceView(gr, new RectangleF(rtLeft, yMiddle, rtRight - rtLeft, pageSize.Height), hole);

                // faceViewRect moves together with drawRect; without its own offset the next
                // hole's overview would land on the first hole page.
                _PrintingSystem.InsertPageBreak(drawRect.Bottom);
                drawRect.Offset(0, pageRect.Height);
                faceViewRect.Offset(0, pageRect.Height);
            }
        }

        /// <summary>
        /// Draw the overview for the hole into overviewRect
        /// </summary>
        /// <param name="gr"></param>
        /// <param name="overviewRect"></param>
        /// <param name="hole"></param>
        private void DrawOverview(BrickGraphics gr, RectangleF overviewRect, SPHole hole) {
            // Print overview
            ProfileOverviewOwner owner = new ProfileOverviewOwner(_Blast, _Contours, hole);
            // Same fit rule as the front-page overview, but this owner is given the hole, scaled
            // to the small right-column box.
            T3DRectPrism ext = owner.GetExtents();
            owner.SetGrid(ext);
            double printScale = ext.YExtent / overviewRect.Height < ext.XExtent / overviewRect.Width ? overviewRect.Width / ext.XExtent * 0.9 : overviewRect.Height / ext.YExtent * 0.9;
            OverviewPrintScaleViewport viewport = new OverviewPrintScaleViewport(Convert.ToInt32(overviewRect.Width), Convert.ToInt32(overviewRect.Height), owner.GetTransform(), printScale, _TextSize, _BlackAndWhite);
            gr.DrawBrick(new PrintablePanelBrick(owner, viewport, null, new AfterBrickPaint(AfterBrickPaint)), overviewRect);
        }

        /// <summary>
        /// Draw the face view of the hole into faceViewRect
        /// </summary>
        /// <param name="gr"></param>
        /// <param name="faceViewRect"></param>
        private void DrawFaceView(BrickGraphics gr, RectangleF faceViewRect, SPHole hole) {
            // The title and the origin (the hole's collar coordinates) are set on the owner before
            // its extents and transform are read.
            ProfileFaceViewOwner ownerFV = new ProfileFaceViewOwner(hole);
            ownerFV._PrintTitle = StrResources.stFaceView;
            ownerFV._Origin = hole.Coords;
            T3DRectPrism ext = ownerFV.GetExtents();
            // Fits horizontal against vertical (Z) extent with a 10% border, like the cross
            // sections, and the extents are also handed to the viewport.
            double printScale = ext.ZExtent / faceViewRect.Height < ext.HorizExtent / faceViewRect.Width ? faceViewRect.Width / ext.HorizExtent * 0.9 : faceViewRect.Height / ext.ZExtent * 0.9;
            FaceViewPrintScaleViewport viewportFv = new FaceViewPrintScaleViewport(Convert.ToInt32(faceViewRect.Width), Convert.ToInt32(faceViewRect.Height), ownerFV.GetTransform(hole), printScale, _TextSize, _BlackAndWhite);
            viewportFv.SetExtents(ext);
            gr.DrawBrick(new PrintablePanelBrick(ownerFV, viewportFv, new AfterBrickPaint(BeforeBrickPaint), new AfterBrickPaint(AfterBrickPaint)), faceViewRect);

        }

        /// <summary>
        /// Converts millimetres to document units (1/300 inch); for example MM(25) is 25/25.4*300,
        /// about 295.3.
        /// </summary>
        float MM(float mm) {
            return GraphicsUnitConverter.Convert(mm, GraphicsUnit.Millimeter, GraphicsUnit.Document);
        }

        /// <summary>
        /// Draws six label/value rows of 6 mm each, 36 mm in all, which matches the table height
        /// reserved on the front page. Labels take a 25 mm column and values take the rest of the
        /// width. Bricks between BeginUnionRect and EndUnionRect are grouped into one block.
        /// </summary>
        private void DrawSummaryTable(BrickGraphics gr, RectangleF rect) {
            gr.Font = new Font(gr.Font.Name, 8f, FontStyle.Regular);
            gr.BeginUnionRect();

            float width0 = MM(25f);
            float width1 = rect.Width - width0;
            float x0 = rect.Left;
            float x1 = x0 + width0;
            float height = MM(6f);
            float y = rect.Top;

            gr.DrawString(StrResources.stProfilePrintHeading36, new RectangleF(x0, y, width0, height));
            // Only the file name is shown, not its directory.
            gr.DrawString(System.IO.Path.GetFileName(_Blast.DataFileMgr.Filename), new RectangleF(x1, y, width1, height));
            y += height;
            gr.DrawString(StrResources.stProfilePrintHeading37, new RectangleF(x0, y, width0, height));
            // An unset survey time prints as an empty cell; otherwise "D" gives the current
            // culture's long date.
            gr.DrawString(_Blast.BlastHeader.SurveyTime == null ? "" : _Blast.BlastHeader.SurveyTime.Value.ToString("D"), new RectangleF(x1, y, width1, height));
            y += height;
            gr.DrawString(StrResources.stProfilePrintHeading38, new RectangleF(x0, y, width0, height));
            gr.DrawString(_Blast.BlastHeader.Surveyer, new RectangleF(x1, y, width1, height));
            y += height;
            gr.DrawString(StrResources.stProfilePrintHeading39, new RectangleF(x0, y, width0, height));
            gr.DrawString(_Blast.BlastHeader.Mine, new RectangleF(x1, y, width1, height));
            y += height;
            gr.DrawString(StrResources.stProfilePrintHeading40, new RectangleF(x0, y, width0, height));
            gr.DrawString(_Blast.FileHeader.Title, new RectangleF(x1, y, width1, height));
            y += height;
            gr.DrawString(StrResources.stProfilePrintHeading41, new RectangleF(x0, y, width0, height));
            gr.DrawString(_Blast.BlastHeader.ProfileComment, new RectangleF(x1, y, width1, height));

            gr.EndUnionRect();
        }


        /// <param name="topView">True for top and false for side</param>
        private void DrawProfileTable(BrickGraphics gr, RectangleF rect, SPHole hole, bool topView) {
            // Draws three 15 mm columns: distance, burden value, and a deck column starting at x2.
            // Rows are 4 mm high under a header row. topView picks the burden value shown: Burden
            // for the top table, AbsVertMinDist for the side table.
            gr.Font = new Font(gr.Font.Name, 8f, FontStyle.Regular);
            gr.BeginUnionRect();
            float width1 = MM(15f);
            float width2 = MM(15f);

            // Profile view (top) bounding burden display settings
            double fMinBurdenDef = hole.GetDesignData().MinBurden;
            double fMaxBurdenDef = hole.GetDesignData().MaxBurden;
            float x0 = rect.Left;
            float x1 = x0 + width1;
            float x2 = x1 + width2;
            float height = MM(4f);

            gr.DrawString(StrResources.stProfilePrintHeading20, new RectangleF(x0, rect.Top, width1, height));
            gr.DrawString(topView ? StrResources.stProfilePrintHeading22 : StrResources.stProfilePrintHeading30, new RectangleF(x1, rect.Top, width1, height)).HorzAlignment = DevExpress.Utils.HorzAlignment.Center;

            // Print table
            List<BurdenValRec> vertBurdenArray = hole.DevProfile != null ? hole.DevProfile.EditVertBurdenArray : hole.BaseProfile.EditVertBurdenArray;
            // Rows are capped by the count that fits the rect. Example: a 1000-unit-high box with
            // 4 mm (about 47.2 units) rows allows floor(21.2) = 21 rows, or fewer if the profile
            // is shorter.
            int iBurdenCount = Math.Min(vertBurdenArray.Count, Convert.ToInt32(Math.Floor(rect.Height / height)));
            // Row offsets start one row down, below the header drawn at rect.Top.
            float y = height;

            for (int i = 0; i < iBurdenCount; i++) {
                double dist = vertBurdenArray[i].Dist;
                // Distances within 0.001 of zero print as an empty cell instead of 0.0.
                string str = Math.Abs(dist) > 0.001 ? dist.Convert(UnitType.Length).ToString("F1") : "";
                gr.DrawString(str, new RectangleF(x0, rect.Top + y, width1, height));

                if (topView) {
                    double fTopActual = i < vertBurdenArray.Count ? vertBurdenArray[i].Burden : -999.0; // -999.0 Code for "value not yet retrived"
                    DrawActualBurdenString(gr, fTopActual, fMinBurdenDef, fMaxBurdenDef, true, new RectangleF(x1, rect.Top + y, width1, height));
                } else {
                    double fSideActual = i < vertBurdenArray.Count ? vertBurdenArray[i].AbsVertMinDist : -999.0; // -999.0 Code for "value not yet retrived"
                    DrawActualBurdenString(gr, fSideActual, fMinBurdenDef, fMaxBurdenDef, true, new RectangleF(x1, rect.Top + y, width1, height));
                }

                y += height;
                // Stops early when the next row would not fit below the header, so the last row
                // stays inside the rect.
                if (y > rect.Height - height) {
                    break;
                }
            }

            // Draw column of light red lined boxes for explosive columns
            if (vertBurdenArray.Count > 0) {
                TextBrick singleBrick;
                BrickStringFormat strFormat = new BrickStringFormat(StringFormatFlags.DirectionVertical, StringAlignment.Center, StringAlignment.Center);
                // The first record's distance is taken as the spacing between rows, so a deck is
                // placed DeckStart/spacing rows below the header. Example: spacing 0.5 m and a
                // deck starting at 3 m puts its top 6 rows down, and a 2 m deck spans 4 rows.
                double fDeckScale = vertBurdenArray[0].Dist;
                foreach (HoleLoadingDeck deck in hole.FinalLoading.Decks) {
                    float pos = rect.Top + height + (float)(deck.DeckStart * height / fDeckScale);
                    // Decks starting below the table are skipped; decks running past the bottom
                    // are cut off at rect.Bottom.
                    if (pos <= rect.Bottom) {
                        float deckHeight = (float)(deck.Length * height / fDeckScale);
                        if (pos + deckHeight > rect.Bottom) {
                            // Truncate deck to width of visible area
                            deckHeight = rect.Bottom - pos;
                        }
                        RectangleF deckRect = new RectangleF(x2, pos, width2, deckHeight);
                        // Stemming decks, and all decks in black-and-white mode, get a plain light
                        // gray cell. Other explosives get a red border on light pink.
                        if (deck.Explosive.Stemming || _BlackAndWhite) {
                            singleBrick = gr.DrawString(deck.Explosive.Name, deckRect);
                            singleBrick.BackColor = Color.LightGray;
                        } else {
                            singleBrick = gr.DrawString(deck.Explosive.Name, Color.Red, deckRect, BorderSide.All);
                            singleBrick.BackColor = Color.LightPink;
                        }
                        // Deck names are written vertically and centred in their boxes.
                        singleBrick.StringFormat = strFormat;
                    }
                }
            }
            gr.EndUnionRect();
        }


        /// <summary>
        /// Draw the burden value in this rect. If the value is less than fMinBurdenDef highlight its background
        /// If alwaysDraw is true always draw the text
        /// </summary>
        private void DrawActualBurdenString(BrickGraphics gr, double actual, double fMinBurdenDef, double fMaxBurdenDef, bool alwaysDraw, RectangleF rect) {
            // A 9999.0 value yields an empty unaligned cell with no highlight. -999.0 or any value
            // up to 0.001 yields empty text but still gets a cell. Other values are converted to
            // display length units with one decimal.
            string strVal;

            if (actual == 9999.0) {
                TextBrick text = gr.DrawString("", rect);
                return;
            } else {
                // our value!
                if (actual != -999.0 && actual > 0.001) {
                    // Convert to display units
                    strVal = actual.Convert(UnitType.Length).ToString("F1");
                } else {
                    strVal = "";
                }
            }

            // Highlighting compares the raw value with the design minimum. Example: minimum 3.0
            // and actual 2.5 gives "2.5" (after conversion) on yellow, or gray in black and white.
            // A value of 0 has blank text but is still highlighted, because 0 is below a positive
            // minimum.
            if (actual != -999.0 && (actual < fMinBurdenDef)) {
                TextBrick text = gr.DrawString(strVal, rect);
                text.HorzAlignment = DevExpress.Utils.HorzAlignment.Far;
                // Mark as problem
                text.BackColor = _BlackAndWhite ? Color.LightGray : Color.Yellow;
            } else {
                // With alwaysDraw false, values at or above the minimum leave no brick at all; the
                // calls in this class pass true.
                if (alwaysDraw) {
                    TextBrick text = gr.DrawString(strVal, rect);
                    text.HorzAlignment = DevExpress.Utils.HorzAlignment.Far;
                }
            }
        }

        /// <summary>
        /// Draws a 35 mm label column and two value columns that split the rest of the width:
        /// design values in the first, measured values in the second. A 7 mm header row is followed
        /// by 5 mm rows, ending at 52 mm, the height CreateDetail_Holes reserves for this box.
        /// </summary>
        private void DrawProfileSummary(BrickGraphics gr, RectangleF rect, SPHole hole) {
            gr.Font = new Font(gr.Font.Name, 8f, FontStyle.Regular);
            TextBrick s;

            // Overview box for a single hole
            float x0        = rect.Left;
            float x1        = rect.Left + MM(35f);
            float x10a      = (x1 + rect.Right) / 2;
            float x10b      = rect.Right;
            float y0        = rect.Top; // Header row for table columns
            float y1        = rect.Top + MM( 7f); // Hole Length Overview

            float y2        = rect.Top + MM(12f); // Hole Angle Overview
            float y3        = rect.Top + MM(17f); // Hole Bearing Overview
            float y4a       = rect.Top + MM(22f); // Hole Inclination Overview
            float y7        = rect.Top + MM(27f); // Max burden value - this revolution
            float y8        = rect.Top + MM(32f); // Min Burden - this revolution
            float y9        = rect.Top + MM(37f); // Max burden value - all
            float y10       = rect.Top + MM(42f); // Min Burden All

            float y11       = rect.Top + MM(47f); // Hole Inclination - all revolutions.

            float height0   = MM( 7f); // For all table entries
            float height    = MM( 5f); // For all table entries

            gr.BeginUnionRect();
            gr.DrawString(StrResources.stProfilePrintHeading35, new RectangleF(x0, y0, x1 - x0, height0));
            s = gr.DrawString(StrResources.stProfilePrintHeading21, new RectangleF(x1, y0, x10a - x1, height0));
            // Keeps the first column heading on one line.
            s.StringFormat = s.StringFormat.ChangeFormatFlags(StringFormatFlags.NoWrap);
            s.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            gr.DrawString(StrResources.stProfilePrintHeading23, new RectangleF(x10a, y0, rect.Right - x10a, height0)).HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
                
            gr.DrawString(StrResources.stProfilePrintHeading12, new RectangleF(x0, y1, x1 - x0, height));
            gr.DrawString(StrResources.stProfilePrintHeading11, new RectangleF(x0, y2, x1 - x0, height));
            gr.DrawString(StrResources.stProfilePrintHeading9, new RectangleF(x0, y3, x1 - x0, height));
            gr.DrawString(StrResources.stProfilePrintHeading10a, new RectangleF(x0, y4a, x1 - x0, height));
            gr.DrawString(StrResources.stProfilePrintHeading42, new RectangleF(x0, y7, x1 - x0, height));
            gr.DrawString(StrResources.stProfilePrintHeading43, new RectangleF(x0, y8, x1 - x0, height));
            gr.DrawString(StrResources.stProfilePrintHeading45, new RectangleF(x0, y9, x1 - x0, height));
            gr.DrawString(StrResources.stProfilePrintHeading46, new RectangleF(x0, y10, x1 - x0, height));
            gr.DrawString(StrResources.stProfilePrintHeading44, new RectangleF(x0, y11, x1 - x0, height));

            gr.Font = new Font(gr.Font.Name, 14f);
            // The hole ID is drawn in 14pt over the same cell as the first heading, right-aligned
            // with a transparent background and border.
            s = gr.DrawString(hole.HoleID, new RectangleF(x0, y0, x1 - x0, height0));
            s.HorzAlignment = DevExpress.Utils.HorzAlignment.Far;
            s.Style.BackColor = Color.Transparent;
            s.Style.BorderColor = Color.Transparent;

            gr.Font = new Font(gr.Font.Name, 10f);
            double easting, northing, elevation;
            // Without a row, easting and northing print as 0.0; the elevation output is not
            // printed.
            if (hole.Row != null) {
                hole.Row.GetLocalCoords(hole.Coords, out easting, out northing, out elevation);
            } else {
                easting = 0.0;
                northing = 0.0;
            }
            gr.DrawString(hole.DesignLength == null ? "" : hole.DesignLength.Value.Convert(UnitType.Length).ToString("f1"), new RectangleF(x1, y1, x10a - x1, height)).HorzAlignment = DevExpress.Utils.HorzAlignment.Far;
            gr.DrawString(hole.DesignAngle == null ? "" : hole.DesignAngle.Value.Convert(UnitType.Angle).ToString("f1"), new RectangleF(x1, y2, x10a - x1, height)).HorzAlignment = DevExpress.Utils.HorzAlignment.Far;
            // The local easting and northing values go into the y3 and y4a rows.
            gr.DrawString(easting.Convert(UnitType.Length).ToString("f1"), new RectangleF(x1, y3, x10a - x1, height)).HorzAlignment = DevExpress.Utils.HorzAlignment.Far;
            gr.DrawString(northing.Convert(UnitType.Length).ToString("f1"), new RectangleF(x1, y4a, x10a - x1, height)).HorzAlignment = DevExpress.Utils.HorzAlignment.Far;
            gr.DrawString(hole.SliceDir.DisplayStrWithUnits(UnitType.Bearing, "f0"), new RectangleF(x1, y11, x10a - x1, height)).HorzAlignment = DevExpress.Utils.HorzAlignment.Far;

            double dMax = 0.0;
            double dMin = 0.0;
            double dAtMax = 0.0;
            double dAtMin = 0.0;
            // Collar depth falls back to design stemming when the hole's stemming depth is zero.
            double local_Collar = hole.StemmingDepth() == 0.0 ? hole.GetDesignData().Stemming : hole.StemmingDepth();
            // Vertical drop from the collar to the grade point, passed with the collar depth to
            // the max/min burden searches.
            double local_Grade  = (hole.Coords.Z - hole.GradePt.Z);
            // Draw local values
            if (hole.DevProfile == null && hole.BaseProfile != null) {
                hole.BaseProfile.SetMaxMinValues(out dMin, out dAtMin, out dMax, out dAtMax, local_Collar, local_Grade);
            } else if (hole.DevProfile != null) {
                hole.DevProfile.SetMaxMinValues(out dMin, out dAtMin, out dMax, out dAtMax, local_Collar, local_Grade);
            }
            gr.DrawString(String.Format("{0} @ {1}", dMax.DisplayStrWithUnits(UnitType.Length, "f1"), dAtMax.DisplayStrWithUnits(UnitType.Length, "f1")), new RectangleF(x1, y7, x10b - x1, height)).HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            gr.DrawString(String.Format("{0} @ {1}", dMin.DisplayStrWithUnits(UnitType.Length, "f1"), dAtMin.DisplayStrWithUnits(UnitType.Length, "f1")), new RectangleF(x1, y8, x10b - x1, height)).HorzAlignment = DevExpress.Utils.HorzAlignment.Center;

            // Draw "all" values (we know this value is NOT always the rounded value - so recalc).
            frmProfileToolWorkbox.SetAbsoluteMaxMinValues(hole, out dMin, out dAtMin, out dMax, out dAtMax, local_Collar, local_Grade);
            gr.DrawString(String.Format("{0} @ {1}", dMax.DisplayStrWithUnits(UnitType.Length, "f1"), dAtMax.DisplayStrWithUnits(UnitType.Length, "f1")), new RectangleF(x1, y9, x10b - x1, height)).HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            gr.DrawString(String.Format("{0} @ {1}", dMin.DisplayStrWithUnits(UnitType.Length, "f1"), dAtMin.DisplayStrWithUnits(UnitType.Length, "f1")), new RectangleF(x1, y10, x10b - x1, height)).HorzAlignment = DevExpress.Utils.HorzAlignment.Center;

            // Boretrak data - or defaults to 0 if none loaded
            if (hole.HasBoretrakData()) {
                gr.DrawString(hole.Length.Convert(UnitType.Length).ToString("f1"), new RectangleF(x10a, y1, x10b - x10a, height)).HorzAlignment = DevExpress.Utils.HorzAlignment.Far;
                gr.DrawString(hole.Angle.Convert(UnitType.Angle).ToString("f1"), new RectangleF(x10a, y2, x10b - x10a, height)).HorzAlignment = DevExpress.Utils.HorzAlignment.Far;
            } else {
                gr.DrawString("", new RectangleF(x10a, y1, x10b - x10a, height));
                gr.DrawString("", new RectangleF(x10a, y2, x10b - x10a, height));
            }
            // Empty bricks fill the second column for the remaining rows.
            gr.DrawString("", new RectangleF(x10a, y3, x10b - x10a, height));
            gr.DrawString("", new RectangleF(x10a, y4a, x10b - x10a, height));
            gr.DrawString("", new RectangleF(x10a, y11, x10b - x10a, height)).HorzAlignment = DevExpress.Utils.HorzAlignment.Far;

            gr.EndUnionRect();
        }

        [Obsolete]
        private void DrawProfileTitleBox(BrickGraphics gr, RectangleF rect) {
            // Draws an 18 mm label column and a 52 mm value column in 5 mm rows starting 10 mm
            // down, with a 10 mm comment row at the bottom. The values come from the global
            // BlastContext rather than _Blast. A logo goes in the top-right corner.
            gr.Font = new Font(gr.Font.Name, 8f, FontStyle.Regular);
            float height = MM(5f);
            gr.BeginUnionRect();
            gr.Font = new Font((Font)gr.Font, FontStyle.Bold);
            gr.DrawString(StrResources.stProfilePrintHeading1, Color.Black, new RectangleF(rect.Left, rect.Top + MM(10f), MM(18f), height), BorderSide.Left | BorderSide.Top | BorderSide.Bottom);
            gr.DrawString(StrResources.stProfilePrintHeading2, Color.Black, new RectangleF(rect.Left, rect.Top + MM(15f), MM(18f), height), BorderSide.Left | BorderSide.Top | BorderSide.Bottom);
            gr.DrawString(StrResources.stProfilePrintHeading3, Color.Black, new RectangleF(rect.Left, rect.Top + MM(20f), MM(18f), height), BorderSide.Left | BorderSide.Top | BorderSide.Bottom);
            gr.DrawString(StrResources.stProfilePrintHeading4, Color.Black, new RectangleF(rect.Left, rect.Top + MM(25f), MM(18f), height), BorderSide.Left | BorderSide.Top | BorderSide.Bottom);
            gr.DrawString(StrResources.stProfilePrintHeading5, Color.Black, new RectangleF(rect.Left, rect.Top + MM(30f), MM(18f), height), BorderSide.Left | BorderSide.Top | BorderSide.Bottom);
            gr.DrawString(StrResources.stProfilePrintHeading6, Color.Black, new RectangleF(rect.Left, rect.Top + MM(35f), MM(18f), height), BorderSide.Left | BorderSide.Top | BorderSide.Bottom);
            TextBrick t = gr.DrawString(StrResources.stProfilePrintHeading7, Color.Black, new RectangleF(rect.Left, rect.Top + MM(40f), MM(18f), MM(10f)), BorderSide.Left | BorderSide.Top | BorderSide.Bottom);
            t.VertAlignment = DevExpress.Utils.VertAlignment.Top;

            Version version = new Version(Application.ProductVersion);
            gr.Font = new Font((Font)gr.Font, FontStyle.Regular);
            // _PrintScale of zero selects the no-scale text. Otherwise the scale is formatted in,
            // along with the product variant and a two-part application version.
            string printScale = _PrintScale == 0 ? String.Format(StrResources.stProfilePrintNoScale, SPFeatures.Variant.ToString(), version.ToString(2)) : String.Format(StrResources.stProfilePrintScale, _PrintScale, SPFeatures.Variant.ToString(), version.ToString(2));
            gr.DrawString(printScale, Color.Black, new RectangleF(rect.Left + MM(18f), rect.Top + MM(10f), MM(52f), height), BorderSide.Top | BorderSide.Right | BorderSide.Bottom);
            gr.DrawString(CommonDesign.BlastContext.Context.BlastHeader.Mine, Color.Black, new RectangleF(rect.Left + MM(18f), rect.Top + MM(15f), MM(52f), height), BorderSide.Top | BorderSide.Right | BorderSide.Bottom);
            gr.DrawString(CommonDesign.BlastContext.Context.BlastHeader.Location, Color.Black, new RectangleF(rect.Left + MM(18f), rect.Top + MM(20f), MM(52f), height), BorderSide.Top | BorderSide.Right | BorderSide.Bottom);
            gr.DrawString(CommonDesign.BlastContext.Context.FileHeader.Title, Color.Black, new RectangleF(rect.Left + MM(18f), rect.Top + MM(25f), MM(52f), height), BorderSide.Top | BorderSide.Right | BorderSide.Bottom);
            gr.DrawString(CommonDesign.BlastContext.Context.FileHeader.Author, Color.Black, new RectangleF(rect.Left + MM(18f), rect.Top + MM(30f), MM(52f), height), BorderSide.Top | BorderSide.Right | BorderSide.Bottom);
            t = gr.DrawString(System.IO.Path.GetFileName(CommonDesign.BlastContext.Context.FileName), Color.Black, new RectangleF(rect.Left + MM(18f), rect.Top + MM(35f), MM(52f), height), BorderSide.Top | BorderSide.Right | BorderSide.Bottom);
            t.StringFormat = new BrickStringFormat(StringFormatFlags.LineLimit);
            t = gr.DrawString(CommonDesign.BlastContext.Context.BlastHeader.ProfileComment, Color.Black, new RectangleF(rect.Left + MM(18f), rect.Top + MM(40f), MM(52f), MM(10f)), BorderSide.Top | BorderSide.Right | BorderSide.Bottom);
            t.VertAlignment = DevExpress.Utils.VertAlignment.Top;

            Bitmap image = PrintOptions.Image1();
            if (image != null) {
                // The image is fitted by aspect into a 25x10 mm box, then moved so its right edge
                // meets rect.Right one unit above rect.Top.
                Rectangle rectImg = Utilities.FitRectWithAspect(Rectangle.Round(new RectangleF(rect.Left + MM(40), rect.Top, MM(25), MM(10))), new Rectangle(0, 0, image.Width, image.Height));
                rectImg.Location = new Point(Convert.ToInt32(rect.Right - rectImg.Width), Convert.ToInt32(rect.Top) - 1);
                gr.DrawImage(image, rectImg, BorderSide.None, Color.White);
            }

            gr.EndUnionRect();
        }

        /// <summary>
        /// A margin change rebuilds every page, so the layout follows the new client page size.
        /// </summary>
        private void printingSystem1_AfterMarginsChange(object sender, DevExpress.XtraPrinting.MarginsChangeEventArgs e) {
            SettingsChanged();
            CreateDocument();
        }

        /// <summary>
        /// Same rebuild as for margins, for any other page-setting change such as paper size or
        /// orientation.
        /// </summary>
        private void printingSystem1_PageSettingsChanged(object sender, EventArgs e) {
            SettingsChanged();
            CreateDocument();
        }

        /// <summary>
        /// The rect is truncated to whole units and shrunk by one unit on each side, so the black
        /// frame lies inside the brick's area.
        /// </summary>
        private void AfterBrickPaint(System.Drawing.Graphics gr, System.Drawing.RectangleF rect, object data) {
            System.Drawing.Rectangle sRect = System.Drawing.Rectangle.Truncate(rect);
            sRect.Inflate(-1, -1);
            gr.DrawRectangle(System.Drawing.Pens.Black, sRect);
        }

        /// <summary>
        /// Passed as the pre-paint callback for the cross sections and face view; it draws nothing.
        /// </summary>
        private void BeforeBrickPaint(System.Drawing.Graphics gr, System.Drawing.RectangleF rect, object data) {
        }

        /// <summary>
        /// Detaches both handlers, so later page-setting changes no longer rebuild through this
        /// manager. The new delegates compare equal to the ones subscribed because they use the
        /// same target and method.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            _PrintingSystem.AfterMarginsChange -= new DevExpress.XtraPrinting.MarginsChangeEventHandler(printingSystem1_AfterMarginsChange);
            _PrintingSystem.PageSettingsChanged -= new EventHandler(printingSystem1_PageSettingsChanged);
        }

        /// <summary>
        /// Calls Dispose(true), the same path a subclass can extend through the virtual overload.
        /// </summary>
        public void Dispose() {
            this.Dispose(true);
        }
    }
}
