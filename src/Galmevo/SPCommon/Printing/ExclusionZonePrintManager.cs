/*
 * Builds a one-page landscape exclusion-zone report as DevExpress printing bricks. The constructor
 * stores the blast, viewport, flyrock calculator and result list, sets document units and default
 * margins, hooks the page events, and then builds the document. CreateDocument opens the document
 * with Begin, sets the base font and string format on the shared BrickGraphics, and closes it with
 * End. Inside, the front page stacks three parts: a heading band, a viewport panel, and three
 * tables side by side along the bottom that share one height. Any margin or page-settings change
 * rebuilds the whole document. Each table sets its own font size on the shared graphics, because
 * the size left by the previous table would otherwise carry over.
 */
namespace Galmevo.SPCommon.Printing
{
    using System;
    using System.Drawing;
    using Classes;
    using DevExpress.Utils;
    using DevExpress.XtraPrinting;
    using EVLibrary;
    using QuateLio;
    using SPCommon.Properties;

    public class ExclusionZonePrintManager
    {
        /// <summary>
        /// Supplies the header fields, the file name and the contact list that the report prints.
        /// </summary>
        private readonly SPBlast _Blast;
        /// <summary>
        /// Supplies the three K factors shown in the "K" column of the middle table.
        /// </summary>
        private readonly FlyrockCalculator _Calculator;
        private readonly EVOpenGLControl _Viewport;
        /// <summary>
        /// Flyrock results by index. Only the first three entries are printed, and each entry gets
        /// its own column in the middle table.
        /// </summary>
        private readonly System.Collections.Generic.List<FlyrockCalculator.ResultClass> _Results;

        public System.Drawing.Printing.PaperKind _PaperKind;

        private readonly PrintingSystem _PrintingSystem;

        private ExclusionZoneSettings Settings => _Blast.UserSettings.ExclusionZoneSettings;
        /// <summary>
        /// Row height in millimetres, converted through MM wherever it is used. It also sets the
        /// shared height of the bottom tables, so changing it resizes the viewport panel as well.
        /// </summary>
        private float ROW_HEIGHT = 5.8F;

        /// <summary>
        /// Margins are set before the event handlers are attached, so those assignments cannot
        /// reach the handlers. The document is built exactly once, at the end of the constructor.
        /// </summary>
        public ExclusionZonePrintManager(PrintingSystem ps, EVOpenGLControl viewport,
            SPBlast blast, FlyrockCalculator calculator, System.Collections.Generic.List<FlyrockCalculator.ResultClass> results)
        {
            _PrintingSystem = ps;
            _Viewport = viewport;
            _Blast = blast;
            _Calculator = calculator;
            _Results = results;
            // MM returns GraphicsUnit.Document values, so the page graph must use the same unit
            // for the rectangles to land where they are computed.
            _PrintingSystem.Graph.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Document;
            _PrintingSystem.PageSettings.Landscape = true;
            this.DefaultSettings();

            _PrintingSystem.AfterMarginsChange += this.printingSystem1_AfterMarginsChange;
            _PrintingSystem.PageSettingsChanged += this.printingSystem1_PageSettingsChanged;
            this.CreateDocument();
        }

        /// <summary>
        /// Called at the end of DefaultSettings and before every rebuild. Its body is empty, so it
        /// currently has no effect on the document.
        /// </summary>
        public void SettingsChanged()
        {
        }

        /// <summary>
        /// Applies 40 to all four margins and sets landscape, but only when a printing system is
        /// present.
        /// </summary>
        protected void DefaultSettings()
        {
            if (this._PrintingSystem != null)
            {
                this._PrintingSystem.PageSettings.LeftMargin = 40;
                this._PrintingSystem.PageSettings.TopMargin = 40;
                this._PrintingSystem.PageSettings.RightMargin = 40;
                this._PrintingSystem.PageSettings.BottomMargin = 40;

                this._PrintingSystem.PageSettings.LeftMargin = 40;
                this._PrintingSystem.PageSettings.Landscape = true;
            }
            this.SettingsChanged();
        }

        /// <summary>
        /// Rebuilds every brick from scratch. Begin and End must bracket all drawing, so the page
        /// methods below may only be called in between. Tahoma 10 is the base font, and later
        /// tables keep its name but change its size.
        /// </summary>
        private void CreateDocument()
        {
            this._PrintingSystem.Begin();
            BrickGraphics gr = this._PrintingSystem.Graph;
            BrickStringFormat format = new BrickStringFormat(StringAlignment.Near, StringAlignment.Center);
            gr.StringFormat = format;

            gr.BorderColor = SystemColors.ControlDark;
            gr.Font = new Font("Tahoma", 10, FontStyle.Regular);
            this.CreateDetail(gr);
            this._PrintingSystem.End();
        }

        /// <summary>
        /// The Detail modifier puts the bricks in the detail area. ClientPageSize is the printable
        /// size inside the margins, so the layout starts at (0,0) of that area.
        /// </summary>
        private void CreateDetail(BrickGraphics gr)
        {
            gr.Modifier = BrickModifier.Detail;
            RectangleF PageRect = new RectangleF(new PointF(0, 0), this._PrintingSystem.Graph.ClientPageSize);
            RectangleF DrawRect = new RectangleF(PageRect.Location, PageRect.Size);
            this.CreateDetail_FrontPage(gr, PageRect, ref DrawRect);
        }

        /// <summary>
        /// The bottom tables need 4 rows for the header table, 5 for the results table, and one
        /// heading row plus one row per contact. tableHeight takes the largest of these counts
        /// times the row height. Example: 2 active contacts gives max(4,5,3) = 5 rows, which is 29
        /// mm. With 6 contacts it becomes 7 rows, which is 40.6 mm.
        /// </summary>
        private void CreateDetail_FrontPage(BrickGraphics gr, RectangleF pageRect, ref RectangleF drawRect)
        {
            RectangleF rectHeading = new RectangleF(drawRect.Left, drawRect.Top,
                drawRect.Width, this.MM(12));
            int minusOne = 4;
            int plusTwo = 5;
            int plusOne = _Blast.UserSettings.ExclusionZoneSettings.ActiveContacts + 1;
            float tableHeight = Math.Max(minusOne, Math.Max(plusTwo, plusOne)) * this.MM(ROW_HEIGHT);

            this.DrawTopTable(gr, rectHeading);

            // The viewport panel takes all the height left between the heading and the bottom
            // tables. More contacts therefore shrink the picture.
            SizeF size = new SizeF(drawRect.Width - 1, drawRect.Height - rectHeading.Height - tableHeight);
            RectangleF rect = new RectangleF(new PointF(drawRect.Left, drawRect.Top + rectHeading.Height), size);

            // AfterBrickPaint draws a black frame around the panel after its content is painted.
            gr.DrawBrick(new PrintablePanelBrick(_Blast, _Viewport,
                null,
                this.AfterBrickPaint), rect);

            // The header table gets 60 mm, the results table 130 mm, and the contacts table gets
            // whatever width remains.
            float xm1 = MM(60);
            float xm2 = MM(130);
            float xm4 = rect.Width - xm1 - xm2;

            this.DrawBottomTable1(gr, new RectangleF(drawRect.Left, rect.Bottom, xm1, tableHeight));
            this.DrawBottomTable2(gr, new RectangleF(drawRect.Left + xm1, rect.Bottom, xm2, tableHeight));
            this.DrawBottomTable4(gr, new RectangleF(drawRect.Left + xm1 + xm2, rect.Bottom, xm4,
                tableHeight));
        }

        /// <summary>
        /// Draws the 12 mm title band in 18 pt. The text fills the width minus a 30 mm logo cell on
        /// the right.
        /// </summary>
        private void DrawTopTable(BrickGraphics gr, RectangleF rect)
        {
            gr.Font = new Font(gr.Font.Name, 18, FontStyle.Regular);
            gr.BeginUnionRect();
            float logoWidth = this.MM(30);
            float rowHeight = this.MM(12);
            TextBrick ss = gr.DrawString(StrResources.stExclusionAreaReportHeading,
                new RectangleF(rect.Left, rect.Top,
                rect.Width - logoWidth, rowHeight));
            ss.BackColor = System.Drawing.Color.FromArgb(0, 153, 204);
            ss.HorzAlignment = HorzAlignment.Center;
            ss.VertAlignment = VertAlignment.Center;

            // The logo starts at rect.Width minus the logo width. That matches the text's right
            // edge when rect.Left is 0, as CreateDetail passes it. ZoomImage scales the image to
            // fit the cell.
            ImageBrick im = gr.DrawImage(PrintOptions.Image1(), new RectangleF(rect.Width - logoWidth, rect.Top, logoWidth, rowHeight), 
                BorderSide.All, System.Drawing.Color.Transparent);
            im.SizeMode = ImageSizeMode.ZoomImage;
            gr.EndUnionRect();
        }

        /// <summary>
        /// Four label and value rows at 8 pt. Labels take 30% of the width. Example: a 60 mm table
        /// gives an 18 mm label column and a 42 mm value column.
        /// </summary>
        private void DrawBottomTable1(BrickGraphics gr, RectangleF rect)
        {
            gr.Font = new Font(gr.Font.Name, 8, FontStyle.Regular);
            gr.BeginUnionRect();

            float col1Width = rect.Width * 0.3f;
            float col1Left = rect.Left;
            float col2Left = col1Left + col1Width;
            float rowHeight = MM(ROW_HEIGHT);
            float y = rect.Top;

            gr.DrawString(StrResources.stMine, new RectangleF(col1Left, y, col1Width, rowHeight));
            gr.DrawString(_Blast.BlastHeader.Mine, new RectangleF(col2Left, y, (rect.Width - col1Width), rowHeight));

            y = y + rowHeight;
            gr.DrawString(StrResources.stLocation, new RectangleF(col1Left, y, col1Width, rowHeight));
            gr.DrawString(_Blast.BlastHeader.Location, new RectangleF(col2Left, y, rect.Width - col1Width, rowHeight));

            y = y + rowHeight;
            gr.DrawString(StrResources.stCustomer, new RectangleF(col1Left, y, col1Width, rowHeight));
            gr.DrawString(_Blast.BlastHeader.Customer, new RectangleF(col2Left, y, rect.Width - col1Width, rowHeight));

            y = y + rowHeight;
            gr.DrawString(StrResources.stBlast, new RectangleF(col1Left, y, col1Width, rowHeight));
            // The blast name printed is the file name without folder or extension.
            gr.DrawString(System.IO.Path.GetFileNameWithoutExtension(_Blast.DataFileMgr.Filename), 
                new RectangleF(col2Left, y, rect.Width - col1Width, rowHeight));

            gr.EndUnionRect();
        }

        /// <summary>
        /// Two side-by-side blocks at 7.5 pt. The left block is the horizontal distances: a 22 mm
        /// label column, three result columns and a K column. The right block is the vertical
        /// distances: a 22 mm label column and three result columns. The seven narrow columns split
        /// what is left after the two label columns. Example: a 130 mm table gives (130 - 44) / 7 ≈
        /// 12.29 mm per column, so the left block is about 71.1 mm and the right block about 58.9
        /// mm.
        /// </summary>
        private void DrawBottomTable2(BrickGraphics gr, RectangleF rect)
        {
            Color pink = System.Drawing.Color.FromArgb(255, 199, 206);
            Color amber = System.Drawing.Color.FromArgb(255, 235, 156);
            Color green = System.Drawing.Color.FromArgb(198, 239, 206);

            gr.Font = new Font(gr.Font.Name, 7.5f, FontStyle.Regular);
            gr.BeginUnionRect();
            float width = MM(22);
            float widthBurden = (rect.Width - (2 * width)) / 7;
            float widthBurdenAll = width + 4 * widthBurden;

            float col1Left = rect.Left;
            float col2Left = col1Left + width;
            float col3Left = col2Left + widthBurden;
            float col4Left = col3Left + widthBurden;
            float col5Left = col4Left + widthBurden;

            float col6Left = col1Left + widthBurdenAll;
            float col7Left = col6Left + width;
            float col8Left = col7Left + widthBurden;
            float col9Left = col8Left + widthBurden;
            float rowHeight = MM(ROW_HEIGHT);
            float y = rect.Top;

            TextBrick st = gr.DrawString(StrResources.stExclusionReportMaxHorizontal,
                new RectangleF(col1Left, y, widthBurdenAll, rowHeight));
            st.BackColor = System.Drawing.Color.Yellow;
            st.HorzAlignment = HorzAlignment.Center;
            st = gr.DrawString(StrResources.stExclusionReportMaxVertical,
                new RectangleF(col6Left, y, rect.Width - widthBurdenAll, rowHeight));
            st.HorzAlignment = HorzAlignment.Center;

            // Everything below the block titles is drawn at 6 pt.
            gr.Font = new Font(gr.Font.Name, 6, FontStyle.Regular);

            y = y + rowHeight;
            gr.DrawString(StrResources.stExclusionReportFactorOfSafety, new RectangleF(col1Left, y, 
                width, rowHeight));
            gr.DrawString(StrResources.stExclusionReportFactorOfSafety, new RectangleF(col6Left, y, 
                width, rowHeight));
            // Each result's safety factor heads its column in both blocks. On the horizontal side
            // only, the first three results are tinted pink, amber and green. When there are fewer
            // results, the missing columns are left blank.
            if (this._Results.Count > 0)
            {
                st = gr.DrawString(this._Results[0].SafetyFactor.ToString("F0"), new RectangleF(col2Left,
                    y, widthBurden, rowHeight));
                st.BackColor = pink;
                st.HorzAlignment = HorzAlignment.Center;

                st = gr.DrawString(this._Results[0].SafetyFactor.ToString("F0"),
                    new RectangleF(col7Left, y, widthBurden, rowHeight));
                st.HorzAlignment = HorzAlignment.Center;
            }
            if (this._Results.Count > 1)
            {
                st = gr.DrawString(this._Results[1].SafetyFactor.ToString("F0"),
                    new RectangleF(col3Left, y, widthBurden, rowHeight));
                st.BackColor = amber;
                st.HorzAlignment = HorzAlignment.Center;

                st = gr.DrawString(this._Results[1].SafetyFactor.ToString("F0"),
                    new RectangleF(col8Left, y, widthBurden, rowHeight));
                st.HorzAlignment = HorzAlignment.Center;
            }
            if (this._Results.Count > 2)
            {
                st = gr.DrawString(this._Results[2].SafetyFactor.ToString("F0"),
                    new RectangleF(col4Left, y, widthBurden, rowHeight));
                st.BackColor = green;
                st.HorzAlignment = HorzAlignment.Center;

                st = gr.DrawString(this._Results[2].SafetyFactor.ToString("F0"),
                    new RectangleF(col9Left, y, widthBurden, rowHeight));
                st.HorzAlignment = HorzAlignment.Center;
            }
            // The "K" column lives only in the horizontal block. Below it are the calculator's
            // face-burst, cratering and stemming-ejection factors, each with one decimal.
            st = gr.DrawString("K", new RectangleF(col5Left, y, widthBurden, rowHeight));
            st.HorzAlignment = HorzAlignment.Center;

            y = y + rowHeight;
            // y1 marks the first distance row. The loop below resets y to it for every result, so
            // each result fills its own column down the three rows.
            float y1 = y;
            gr.DrawString(StrResources.stExclusionReportFaceBurst, new RectangleF(col1Left, y, width, rowHeight));
            gr.DrawString(StrResources.stExclusionReportFaceBurst, new RectangleF(col6Left, y, width, rowHeight));

            st = gr.DrawString(_Calculator.KFactor_Burden.ToString("F1"), new RectangleF(col5Left, y, widthBurden,
                rowHeight));
            st.HorzAlignment = HorzAlignment.Center;
            y = y + rowHeight;
            gr.DrawString(StrResources.stExclusionReportCratering, new RectangleF(col1Left, y, width, rowHeight));
            gr.DrawString(StrResources.stExclusionReportCratering, new RectangleF(col6Left, y, width, rowHeight));
            st = gr.DrawString(_Calculator.KFactor_Cratering.ToString("F1"), new RectangleF(col5Left, y, widthBurden,
                rowHeight));
            st.HorzAlignment = HorzAlignment.Center;
            y = y + rowHeight;
            gr.DrawString(StrResources.stExclusionReportStemmingEjection, new RectangleF(col1Left, y, width, rowHeight));
            gr.DrawString(StrResources.stExclusionReportStemmingEjection, new RectangleF(col6Left, y, width, 
                rowHeight));
            st = gr.DrawString(_Calculator.KFactor_Ejection.ToString("F1"), new RectangleF(col5Left, y, widthBurden, 
                rowHeight));
            st.HorzAlignment = HorzAlignment.Center;
            y = y + rowHeight;
            // Column offsets are index times the column width. Result 0 goes under col2Left or
            // col7Left, result 1 one column to the right, and so on. Results past the third are
            // not printed.
            for (int index = 0; index < Math.Min(3, _Results.Count); index++)
            {
                y = y1;
                FlyrockCalculator.ResultClass rs = this._Results[index];

                // Distances are converted to the display units before being rounded to whole units with "F0".
                st = gr.DrawString((UnitsMgr.Convert(rs.MaxBurdenControlled,
                    UnitType.Length)).ToString("F0"), new RectangleF(col2Left + index * widthBurden, y,
                    widthBurden, rowHeight));
                st.HorzAlignment = HorzAlignment.Center;
                st = gr.DrawString((UnitsMgr.Convert(rs.MaxBurdenControlledVertical,
                    UnitType.Length)).ToString("F0"), new RectangleF(col7Left + index * widthBurden, y,
                    widthBurden, rowHeight));
                st.HorzAlignment = HorzAlignment.Center;

                y = y + rowHeight;
                st = gr.DrawString((UnitsMgr.Convert(rs.MaxCrateringControlled,
                    UnitType.Length)).ToString("F0"),
                    new RectangleF(col2Left + index * widthBurden, y, widthBurden, rowHeight));
                st.HorzAlignment = HorzAlignment.Center;
                st = gr.DrawString((UnitsMgr.Convert(rs.MaxCrateringControlledVertical,
                    UnitType.Length)).ToString("F0"),
                    new RectangleF(col7Left + index * widthBurden, y, widthBurden, rowHeight));
                st.HorzAlignment = HorzAlignment.Center;

                y = y + rowHeight;
                st = gr.DrawString((UnitsMgr.Convert(rs.MaxStemmingControlled, UnitType.Length)).ToString("F0"),
                    new RectangleF(col2Left + index * widthBurden, y, widthBurden, rowHeight));
                st.HorzAlignment = HorzAlignment.Center;
                st = gr.DrawString((UnitsMgr.Convert(rs.MaxStemmingControlledVertical,
                    UnitType.Length)).ToString("F0"), new RectangleF(col7Left + index * widthBurden, y, widthBurden,
                    rowHeight));
                st.HorzAlignment = HorzAlignment.Center;
            }
            gr.EndUnionRect();
        }

        /// <summary>
        /// Three equal columns at 8 pt: title, name and phone number, with a bordered heading row
        /// followed by one bordered row per active contact.
        /// </summary>
        private void DrawBottomTable4(BrickGraphics gr, RectangleF rect)
        {
            gr.Font = new Font(gr.Font.Name, 8, FontStyle.Regular);
            gr.BeginUnionRect();

            float colWidth = rect.Width / 3;
            float col1Left = rect.Left;
            float col2Left = col1Left + colWidth;
            // The third column is placed back from the right edge, and its cells run to
            // rect.Right, so it ends exactly at the table edge.
            float col3Left = rect.Right - colWidth;
            float rowHeight = MM(ROW_HEIGHT);
            float y = rect.Top;

            TextBrick st = gr.DrawString(StrResources.stExclusionReportContactsHeading, Color.Black,
                new RectangleF(col1Left, y, colWidth, rowHeight), BorderSide.All);
            st.HorzAlignment = HorzAlignment.Center;
            st.VertAlignment = VertAlignment.Center;
            st = gr.DrawString(StrResources.stExclusionReportContactsHeading1, Color.Black,
                new RectangleF(col2Left, y, colWidth, rowHeight), BorderSide.All);
            st.HorzAlignment = HorzAlignment.Center;
            st.VertAlignment = VertAlignment.Center;
            st = gr.DrawString(StrResources.stExclusionReportContactsHeading2, Color.Black,
                new RectangleF(col3Left, y, colWidth, rowHeight), BorderSide.All);
            st.HorzAlignment = HorzAlignment.Center;
            st.VertAlignment = VertAlignment.Center;

            y = y + rowHeight;
            // Reads Contacts by position from 0 up to ActiveContacts, so Contacts is expected to
            // hold at least that many entries. With zero active contacts, only the heading row is
            // drawn.
            for (int index = 0; index < _Blast.UserSettings.ExclusionZoneSettings.ActiveContacts; index++)
            {
                ExclusionContact contact = _Blast.UserSettings.ExclusionZoneSettings.Contacts[index];
                st = gr.DrawString(contact.Title, Color.Black, new RectangleF(col1Left, y, (col2Left - col1Left),
                    rowHeight), 
                    BorderSide.All);
                st.HorzAlignment = HorzAlignment.Center;
                st.VertAlignment = VertAlignment.Center;
                st = gr.DrawString(contact.Name, Color.Black, new RectangleF(col2Left, y, (col3Left - col2Left),
                    rowHeight), 
                    BorderSide.All);
                st.HorzAlignment = HorzAlignment.Center;
                st.VertAlignment = VertAlignment.Center;
                st = gr.DrawString(contact.PhoneNumber, Color.Black, new RectangleF(col3Left, y,
                    (rect.Right - col3Left), rowHeight), 
                    BorderSide.All);
                st.HorzAlignment = HorzAlignment.Center;
                st.VertAlignment = VertAlignment.Center;
                y = y + rowHeight;
            }
            gr.EndUnionRect();
        }

        /// <summary>
        /// Converts millimetres to document units, which are 1/300 inch. Example: the 5.8 mm row
        /// height becomes 5.8 / 25.4 × 300 ≈ 68.5 units.
        /// </summary>
        private float MM(float mm)
        {
            return GraphicsUnitConverter.Convert(mm,
                GraphicsUnit.Millimeter, GraphicsUnit.Document);
        }

        /// <summary>
        /// Rebuilds the whole document so the layout follows the new printable area.
        /// </summary>
        private void printingSystem1_AfterMarginsChange(object sender, MarginsChangeEventArgs e)
        {
            this.SettingsChanged();
            this.CreateDocument();
        }

        /// <summary>
        /// Like the margin handler, this rebuilds everything, because paper size and orientation
        /// change ClientPageSize.
        /// </summary>
        private void printingSystem1_PageSettingsChanged(object sender, EventArgs e)
        {
            this.SettingsChanged();
            this.CreateDocument();
        }

        /// <summary>
        /// Truncates the panel rectangle to whole pixels and shrinks it by 1 on each side, so the
        /// frame sits inside the panel. Example: (10.7, 20.2, 100.9, 50.5) truncates to (10, 20,
        /// 100, 50) and is drawn at (11, 21, 98, 48).
        /// </summary>
        private void AfterBrickPaint(Graphics gr, RectangleF rect, Object data)
        {
            Rectangle r = Rectangle.Truncate(rect);
            r.Inflate(-1, -1);
            gr.DrawRectangle(Pens.Black, r);
        }

        private void BeforeBrickPaint(Graphics gr, RectangleF rect, Object data)
        {
        }
    }
}
