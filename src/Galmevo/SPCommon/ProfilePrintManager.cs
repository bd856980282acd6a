/*
 * Builds a DevExpress print document that lays out blast-hole profiles. Each hole gets a summary
 * table, a profile picture and a title box; in one-per-page mode it also gets a per-depth burden
 * table. The constructor stores the settings, sets orientation and margins, and computes a print
 * scale from the fixed picture size. It then hooks the margin and page-setting events and builds
 * the document; each of those events rebuilds the whole document through CreateDocument.
 * CreateDetail walks the holes and moves later output onto following pages by offsetting its
 * destination rectangle by whole page heights. Pictures are recorded as enhanced metafiles through
 * Win32 calls, with a bitmap fallback, and the five fonts are released in Dispose.
 */
using Calnoza.Utils;
using Calnoza.WinForms;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Printing;
using QuateLio;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace Galmevo.SPCommon
{
  public class ProfilePrintManager : IDisposable
  {
    /// <summary>
    /// Set by the constructor. True gives a portrait layout with one hole per page; false gives
    /// landscape with four holes across each page.
    /// </summary>
    private bool _SingleProfilePerPage = true;
    private double _TextSize = 3.5;
    private EVOpenGLControl _Viewport;
    /// <summary>
    /// Picture size in millimetres, 70 wide by 110 tall. Every use goes through MM, and the
    /// constructor also uses it to derive the initial print scale.
    /// </summary>
    private SizeF pictureSize = new SizeF(70f, 110f);
    private readonly Font _TableFont = new Font("Tahoma", 10f, FontStyle.Regular);
    private readonly Font _SummaryFont = new Font("Tahoma", 10f, FontStyle.Regular);
    private readonly Font _LegendFont = new Font("Tahoma", 8f, FontStyle.Regular);
    private readonly Font _BoldLegendFont = new Font("Tahoma", 8f, FontStyle.Bold);
    private readonly Font _LargeFont = new Font("Tahoma", 14f, FontStyle.Regular);
    private List<SPHole> _Holes;
    private bool _BlackAndWhite;
    private bool _TrueElevation;
    /// <summary>
    /// Zero means "fit the viewport into the picture"; any other value is divided into the
    /// pixels-per-metre figure for 1000 mm to give _PrintScale.
    /// </summary>
    private double _UserPrintScale;
    /// <summary>
    /// Derived pixels-per-metre scale handed to the profile renderer and shown in the title box.
    /// </summary>
    private double _PrintScale;
    private Set<ProfilePrintOptions> _UserOptions;

    public PaperKind _PaperKind;
    PrintingSystem _PrintingSystem;

    public ProfilePrintManager(PrintingSystem ps, EVOpenGLControl viewport, bool singleProfilePerPage, double printScale, double textSize, bool blackAndWhite, bool trueElevation,
                               List<SPHole> holes, Set<ProfilePrintOptions> userOptions)
    {
      _PrintingSystem = ps;
      _Viewport = viewport;
      _SingleProfilePerPage = singleProfilePerPage;
      _UserPrintScale = printScale;
      _TextSize = textSize;
      _BlackAndWhite = blackAndWhite;
      _TrueElevation = trueElevation;
      _Holes = holes;
      _UserOptions = userOptions;
      // Portrait for one profile per page, landscape for the four-column layout; DefaultSettings
      // assigns the same value again.
      _PrintingSystem.PageSettings.Landscape = Landscape;
      DefaultSettings();

      // Both subscriptions make any margin or page-setting change rebuild the document; Dispose
      // removes them.
      _PrintingSystem.AfterMarginsChange += new MarginsChangeEventHandler(printingSystem1_AfterMarginsChange);
      _PrintingSystem.PageSettingsChanged += new EventHandler(printingSystem1_PageSettingsChanged);
      // The scale is fitted to the 70x110 mm picture converted to pixels, not to the page. For
      // example, at 96 px per inch this is about 265x416 px.
      SetPrintScale(new Size(Convert.ToInt32(DevExpress.XtraPrinting.GraphicsUnitConverter.Convert(pictureSize.Width, GraphicsUnit.Millimeter, GraphicsUnit.Pixel)), Convert.ToInt32(DevExpress.XtraPrinting.GraphicsUnitConverter.Convert(pictureSize.Height, GraphicsUnit.Millimeter, GraphicsUnit.Pixel))));
      // Builds immediately, so holes and userOptions must already be non-null here.
      CreateDocument();
    }

    private bool Landscape
    {
      get { return _SingleProfilePerPage ? false : true; }
    }

    /// <summary>
    /// Viewport-independent variant. With no user scale it takes the viewport's pixels per metre
    /// unchanged, without fitting to any paper size.
    /// </summary>
    private void SetPrintScale()
    {
      if (_UserPrintScale == 0)
      {
        _PrintScale = (float)_Viewport.PixelsPerMetre();
      }
      else
      {
        // 1000 mm converted to pixels is the pixel count for one metre at full size; dividing by
        // the user's scale shrinks it. For example, about 3780 px at 96 dpi over a scale of 500
        // gives about 7.56 px per metre.
        _PrintScale = DevExpress.XtraPrinting.GraphicsUnitConverter.Convert(1000, GraphicsUnit.Millimeter, GraphicsUnit.Pixel) / _UserPrintScale;
      }
    }

    private void SetPrintScale(Size paperSize)
    {
      if (_UserPrintScale == 0)
      {
        // Compares the width/height ratios of the picture and the viewport to find which dimension
        // limits the fit.
        double paper_aspect = (double)paperSize.Width / (double)paperSize.Height;
        double aspect = (double)_Viewport.Width / (double)_Viewport.Height;

        // If the paper is relatively narrower than the viewport, width limits the fit and the
        // viewport scale is multiplied by paperWidth/viewportWidth; otherwise height is used. For
        // example, a 265x416 paper (0.64) against an 800x600 viewport (1.33) takes the width
        // branch, giving PixelsPerMetre*265/800.
        _PrintScale = paper_aspect < aspect ? _Viewport.PixelsPerMetre() * paperSize.Width / _Viewport.Width : _Viewport.PixelsPerMetre() * paperSize.Height / _Viewport.Height;
      }
      else
      {
        _PrintScale = DevExpress.XtraPrinting.GraphicsUnitConverter.Convert(1000, GraphicsUnit.Millimeter, GraphicsUnit.Pixel) / _UserPrintScale;
      }
    }

    /// <summary>
    /// Empty hook. DefaultSettings and both change handlers call it, so anything placed here runs
    /// before each rebuild.
    /// </summary>
    public void SettingsChanged()
    {
    }

    protected void DefaultSettings()
    {
      // The null check guards the margin and orientation writes only; SettingsChanged is still
      // called.
      if (_PrintingSystem != null)
      {
        _PrintingSystem.PageSettings.LeftMargin = 40;
        _PrintingSystem.PageSettings.TopMargin = 40;
        _PrintingSystem.PageSettings.RightMargin = 40;
        _PrintingSystem.PageSettings.BottomMargin = 40;
        _PrintingSystem.PageSettings.LeftMargin = 40;
        _PrintingSystem.PageSettings.Landscape = _SingleProfilePerPage ? false : true;
      }
      SettingsChanged();
    }

    /// <summary>
    /// Everything between Begin and End becomes the document content. The string format, border
    /// colour and table font set here are the defaults CreateDetail starts from.
    /// </summary>
    void CreateDocument()
    {
      _PrintingSystem.Begin();
      BrickGraphics gr = _PrintingSystem.Graph;
      BrickStringFormat BrickStringFormat = new BrickStringFormat(StringAlignment.Near, StringAlignment.Center);
      gr.StringFormat = BrickStringFormat;
      gr.BorderColor = SystemColors.ControlDark;
      gr.Font = _TableFont;
      CreateDetail(gr);
      _PrintingSystem.End();
    }

    void CreateDetail(BrickGraphics gr)
    {
      gr.Modifier = BrickModifier.Detail;
      // One client page at the origin. Bricks placed below its height flow onto later pages, so
      // adding the page height to a rectangle targets the next page.
      System.Drawing.Rectangle pageRect = new System.Drawing.Rectangle(
        0,
        0,
        (int)_PrintingSystem.Graph.ClientPageSize.Width,
        (int)_PrintingSystem.Graph.ClientPageSize.Height);

      System.Drawing.Rectangle destinationPageRect = new System.Drawing.Rectangle(pageRect.Location, pageRect.Size);
      if (_SingleProfilePerPage)
      {
        foreach (SPHole hole in _Holes)
        {
          // The summary sits at the top right, 70 mm wide and 57 mm tall; the picture goes
          // directly beneath it, and the title box is anchored 50 mm above the page bottom.
          DrawProfileSummary(gr, new System.Drawing.RectangleF(destinationPageRect.Right - MM(pictureSize.Width), destinationPageRect.Top, MM(pictureSize.Width), MM(57)), hole);
          ImageBrick image = gr.DrawImage(((DXImage)(CreateProfileImageMF(hole, Convert.ToInt32(MM(pictureSize.Width)), Convert.ToInt32(MM(pictureSize.Height)), _UserOptions.Contains(ProfilePrintOptions.ShowGrid)))), new System.Drawing.RectangleF(destinationPageRect.Right - MM(pictureSize.Width), destinationPageRect.Top + MM(57), MM(pictureSize.Width), MM(pictureSize.Height)));
          DrawProfileTitleBox(gr, System.Drawing.Rectangle.Round(new System.Drawing.RectangleF(destinationPageRect.Right - MM(70), destinationPageRect.Bottom - MM(50), MM(65), MM(50))));
          // The rectangle is passed by ref. DrawProfileTable moves it down by at least one page
          // height, and that move is what puts the next hole on a new page.
          DrawProfileTable(gr, hole, ref destinationPageRect, pageRect.Height);
        }
      }
      else
      {
        // numCols runs 1..4 across a page row and fLeft is the current column's X offset. Each
        // column is a quarter of the page width, for example 250 px on a 1000 px page.
        int numCols = 1;
        float fLeft = 0;
        float colWidth = (destinationPageRect.Right - destinationPageRect.Left) / 4f;
        foreach (SPHole hole in _Holes)
        {
          DrawProfileSummary(gr, new System.Drawing.RectangleF(destinationPageRect.Left + fLeft, destinationPageRect.Top, colWidth - 1, MM(57)), hole);
          // colWidth is already in pixels, so it is passed without MM; the 1 px shortfall leaves a
          // gap between neighbouring columns.
          ImageBrick image = gr.DrawImage(((DXImage)(CreateProfileImageMF(hole, Convert.ToInt32(colWidth - 1), Convert.ToInt32(MM(pictureSize.Height)), _UserOptions.Contains(ProfilePrintOptions.ShowGrid)))), new System.Drawing.RectangleF(destinationPageRect.Left + fLeft, destinationPageRect.Top + MM(57), colWidth - 1, MM(pictureSize.Height)));
          // The shared title box is drawn only with the first hole of each page, 140x30 mm in the
          // bottom-right corner.
          if (numCols == 1)
          {
            DrawProfileTitleBox(gr, System.Drawing.Rectangle.Round(new System.Drawing.RectangleF(destinationPageRect.Right - MM(140.5F), destinationPageRect.Bottom - MM(30.5F), MM(140), MM(30))));
          }
          if (!_SingleProfilePerPage)
          {
            Bitmap bmp = PrintOptions.Image1();
            if (bmp != null)
            {
              // The logo is first fitted with its aspect ratio into a 25x10 mm box, which fixes
              // its size only. It is then moved to the bottom-left corner, 1 px inside.
              System.Drawing.Rectangle rImage = Utilities.FitRectWithAspect(System.Drawing.Rectangle.Round(new System.Drawing.RectangleF(destinationPageRect.Left + MM(110), destinationPageRect.Top + MM(0), MM(25), MM(10))), new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height));
              rImage.Location = new System.Drawing.Point(destinationPageRect.Left + 1, destinationPageRect.Bottom - rImage.Height - 1);
              gr.DrawImage(((DXImage)((Image)bmp)), (RectangleF)rImage, BorderSide.None, Color.White);
            }
          }

          numCols++;
          // After the fourth column, the code moves one page height down and returns to the left
          // edge. For example, holes 5 to 8 land on the second page.
          if (numCols > 4)
          {
            numCols = 1;
            fLeft = 0;
            destinationPageRect.Offset(0, pageRect.Height);
            destinationPageRect.Location = new Point(pageRect.Left, destinationPageRect.Top);
          }
          else
          {
            fLeft += colWidth;
          }

        }
      }
    }

    /// <summary>
    /// Raster fallback. It draws the same profile with the same parameters into a 32-bit bitmap of
    /// the requested pixel size.
    /// </summary>
    System.Drawing.Image CreateProfileImage(SPHole hole, int width, int height, bool showGrid)
    {
      Bitmap bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
      using (Graphics gr = Graphics.FromImage(bitmap))
      {
        frmProfileToolWorkbox.ProfileImage(gr, hole, width, height, _UserOptions, _PrintScale, _TextSize, _BlackAndWhite, showGrid, _TrueElevation);
      }
      return bitmap;
    }

    /// <summary>
    /// Records the profile as an enhanced metafile so it stays vector when printed. If any step
    /// throws, the error is logged and the bitmap version is returned.
    /// </summary>
    System.Drawing.Image CreateProfileImageMF(SPHole hole, int width, int height, bool showGrid)
    {
      try
      {
        // The screen DC is the reference device for the metafile and supplies its pixel and
        // millimetre dimensions.
        IntPtr localScreen = MiscWin32Api.GetDC(IntPtr.Zero);
        float xUnit = MiscWin32Api.GetDeviceCaps(localScreen, (int)MiscWin32Api.DeviceCap.HORZRES);
        float yUnit = MiscWin32Api.GetDeviceCaps(localScreen, (int)MiscWin32Api.DeviceCap.VERTRES);
        float xInch = MiscWin32Api.GetDeviceCaps(localScreen, (int)MiscWin32Api.DeviceCap.HORZSIZE);
        float yInch = MiscWin32Api.GetDeviceCaps(localScreen, (int)MiscWin32Api.DeviceCap.VERTSIZE);

        // The metafile frame is in hundredths of a millimetre, so pixels are scaled by screen
        // millimetres per pixel (HORZSIZE/VERTSIZE in millimetres over HORZRES/VERTRES in pixels).
        RECT rc = new RECT(0, 0, (int)(100 * width * xInch / xUnit), (int)(100 * height * yInch / yUnit));
        // Creates an in-memory metafile; the returned handle is a DC that the drawing below
        // records into.
        IntPtr metafile = MiscWin32Api.CreateEnhMetaFile(localScreen, null, ref rc, "");

        // Once the metafile exists, the screen DC is needed only as a reference, so it is released
        // here.
        MiscWin32Api.ReleaseDC(IntPtr.Zero, localScreen);

        using (Graphics gr = Graphics.FromHdc(metafile))
        {
          frmProfileToolWorkbox.ProfileImage(gr, hole, width, height, _UserOptions, _PrintScale, _TextSize, _BlackAndWhite, showGrid, _TrueElevation);
        }

        // Closing ends recording and returns the metafile handle, which is wrapped for DevExpress
        // to draw.
        IntPtr hFile = MiscWin32Api.CloseEnhMetaFile(metafile);
        return new System.Drawing.Imaging.Metafile(hFile, false);
      }
      catch (Exception ex)
      {
        AppUtils.LogError("Error creating metafile in profile print", ex);
        return CreateProfileImage(hole, width, height, showGrid);
      }
    }

    /// <summary>
    /// Converts millimetres to the DevExpress pixel units used for every layout coordinate in this
    /// class.
    /// </summary>
    float MM(float mm)
    {
      return DevExpress.XtraPrinting.GraphicsUnitConverter.Convert(mm, GraphicsUnit.Millimeter, GraphicsUnit.Pixel);
    }

    /// <summary>
    /// Draws a burden table at the left of the page: a distance column followed by three
    /// plan/actual column pairs. After the rows it adds vertical deck labels, then moves rect down
    /// a page for the caller.
    /// </summary>
    private void DrawProfileTable(BrickGraphics gr, SPHole hole, ref System.Drawing.Rectangle rect, int pageRectHeight)
    {
      TextBrick textBrick;
      System.Drawing.Rectangle pageRect = rect;
      float lineHt = MM(5);

      // The first header row holds three group headings, each 30 mm wide and centred over a pair
      // of 15 mm columns. The second row labels the distance column and alternates two
      // sub-headings across the pairs.
      gr.DrawString(Properties.StrResources.stProfilePrintHeading20, new RectangleF(rect.Left + MM(0), rect.Top + MM(5), MM(15), MM(5)));
      gr.DrawString(Properties.StrResources.stProfilePrintHeading22, new RectangleF(rect.Left + MM(15), rect.Top + MM(0), MM(30), MM(5))).HorzAlignment = HorzAlignment.Center;
      gr.DrawString(Properties.StrResources.stProfilePrintHeading26, new RectangleF(rect.Left + MM(45), rect.Top + MM(0), MM(30), MM(5))).HorzAlignment = HorzAlignment.Center;
      gr.DrawString(Properties.StrResources.stProfilePrintHeading30, new RectangleF(rect.Left + MM(75), rect.Top + MM(0), MM(30), MM(5))).HorzAlignment = HorzAlignment.Center;

      gr.DrawString(Properties.StrResources.stProfilePrintHeading21, new RectangleF(rect.Left + MM(15), rect.Top + MM(5), MM(15), MM(5))).HorzAlignment = HorzAlignment.Center;
      gr.DrawString(Properties.StrResources.stProfilePrintHeading23, new RectangleF(rect.Left + MM(30), rect.Top + MM(5), MM(15), MM(5))).HorzAlignment = HorzAlignment.Center;
      gr.DrawString(Properties.StrResources.stProfilePrintHeading21, new RectangleF(rect.Left + MM(45), rect.Top + MM(5), MM(15), MM(5))).HorzAlignment = HorzAlignment.Center;
      gr.DrawString(Properties.StrResources.stProfilePrintHeading23, new RectangleF(rect.Left + MM(60), rect.Top + MM(5), MM(15), MM(5))).HorzAlignment = HorzAlignment.Center;
      gr.DrawString(Properties.StrResources.stProfilePrintHeading21, new RectangleF(rect.Left + MM(75), rect.Top + MM(5), MM(15), MM(5))).HorzAlignment = HorzAlignment.Center;
      gr.DrawString(Properties.StrResources.stProfilePrintHeading23, new RectangleF(rect.Left + MM(90), rect.Top + MM(5), MM(15), MM(5))).HorzAlignment = HorzAlignment.Center;

      // Only the design minimum affects output, through the below-minimum highlight in
      // DrawActualBurdenString.
      double fMinBurdenDef = hole.GetDesignData().MinBurden;
      double fMaxBurdenDef = hole.GetDesignData().MaxBurden;


      int numRowsBase = 0;
      if (hole.BaseProfile != null)
        numRowsBase = hole.BaseProfile.EditVertBurdenArray.Count;

      int numRowsDev = 0;
      if (hole.DevProfile != null)
        numRowsDev = hole.DevProfile.EditVertBurdenArray.Count;

      // The row count comes from the longer of the plan and actual profiles, and that profile also
      // supplies the distance column. On a tie the base profile supplies the distances.
      int numRows = numRowsDev > numRowsBase ? numRowsDev : numRowsBase;
      List<BurdenValRec> distanceArray = numRowsDev > numRowsBase ? hole.DevProfile.EditVertBurdenArray : hole.BaseProfile.EditVertBurdenArray;

      // This is how many rows fit below the 30 px allowance. For example, a 1000 px height with 5
      // mm (about 18.9 px) rows gives floor(970/18.9)=51, so numRowsToDraw=50.
      int numRowsToDraw = (numRows > Math.Floor((double)(rect.Height - 30) / lineHt)) ? Convert.ToInt32(Math.Floor((double)(rect.Height - 30) / lineHt)) - 1 : numRows;

      // Starts one line down, so the first data row lands 10 mm below the top, beneath the two 5
      // mm header rows.
      float appHt = lineHt;
      for (int appIx = 0; appIx < numRows; appIx++)
      {
        string sLength = "";
        double fLength = distanceArray[appIx].Dist;
        // Distances of 0.001 or less show as blank.
        if (Math.Abs(fLength) > 0.001)
          sLength = QuateLio.UnitsMgr.Convert(fLength, UnitType.Length).ToString("F1");

        string sPlanBurden = "";
        string sPlanBurdenDepth = "";
        string sPlanMinDist = "";

        if (appIx < numRowsBase)
        {
          double fPBurden = hole.BaseProfile.EditVertBurdenArray[appIx].Burden;
          // -999 marks a missing value, and it is left blank.
          if (fPBurden != -999 && fPBurden > 0.001)
            sPlanBurden = QuateLio.UnitsMgr.Convert(fPBurden, UnitType.Length).ToString("F1");

          double fPDepthBurden = hole.BaseProfile.EditVertBurdenArray[appIx].VertMinDist;
          // Depth values of 9000 or more are treated as absent and left blank.
          if (fPDepthBurden != -999 && fPDepthBurden < 9000)
            sPlanBurdenDepth = QuateLio.UnitsMgr.Convert(fPDepthBurden, UnitType.Length).ToString("F1");

          double fPMinDist = hole.BaseProfile.EditVertBurdenArray[appIx].AbsVertMinDist;
          if ((fPMinDist != -999) && (fPMinDist > 0.001) && (fPMinDist < 9000))
            sPlanMinDist = QuateLio.UnitsMgr.Convert(fPMinDist, UnitType.Length).ToString("F1");
        }

        // Rows beyond the actual profile get -999, which DrawActualBurdenString shows as blank or
        // skips.
        double fActBurden = (appIx < numRowsDev) ? hole.DevProfile.EditVertBurdenArray[appIx].Burden : -999;
        double fActMinDist = (appIx < numRowsDev) ? hole.DevProfile.EditVertBurdenArray[appIx].VertMinDist : -999;
        double fActDistBelowToe = (appIx < numRowsDev) ? hole.DevProfile.EditVertBurdenArray[appIx].AbsVertMinDist : -999;

        appHt += lineHt;

        gr.DrawString(sLength, new RectangleF(rect.Left + MM(0), rect.Top + appHt, MM(15), MM(5)));
        gr.DrawString(sPlanBurden, new RectangleF(rect.Left + MM(15), rect.Top + appHt, MM(15), MM(5)));
        // Only the burden column passes alwaysDraw=true. The other two actual columns draw a cell
        // only when the value falls below the design minimum.
        DrawActualBurdenString(gr, fActBurden, fMinBurdenDef, fMaxBurdenDef, true, new RectangleF(rect.Left + MM(30), rect.Top + appHt, MM(15), MM(5)));
        gr.DrawString(sPlanBurdenDepth, new RectangleF(rect.Left + MM(45), rect.Top + appHt, MM(15), MM(5)));
        DrawActualBurdenString(gr, fActMinDist, fMinBurdenDef, fMaxBurdenDef, false, new RectangleF(rect.Left + MM(60), rect.Top + appHt, MM(15), MM(5)));
        gr.DrawString(sPlanMinDist, new RectangleF(rect.Left + MM(75), rect.Top + appHt, MM(15), MM(5)));
        DrawActualBurdenString(gr, fActDistBelowToe, fMinBurdenDef, fMaxBurdenDef, false, new RectangleF(rect.Left + MM(90), rect.Top + appHt, MM(15), MM(5)));
        // Once the row at index numRowsToDraw has been drawn, the rest continue one page lower,
        // starting again near the top. In the example above, rows 0 to 50 go on the first page.
        if ((numRowsToDraw != numRows) && (appIx == numRowsToDraw))
        {
          rect.Offset(0, pageRectHeight);
          appHt = 0;
        }
      }

      if (distanceArray.Count > 0)
      {
        // fill in the explosive materials
        BrickStringFormat format = new BrickStringFormat(StringFormatFlags.DirectionVertical, StringAlignment.Center, StringAlignment.Center);
        // The first row's distance is taken as the depth per table line. A deck's depth is scaled
        // by lineHt/fAppNum to line up with the rows, for example a 3 m deck start with 1 m rows
        // sits three lines below the 10 mm mark.
        double fAppNum = distanceArray[0].Dist;
        foreach (HoleLoadingDeck deck in hole.FinalLoading.Decks)
        {
          // pageRect holds the rectangle as it was on entry, so every deck label stays on the
          // table's first page even when the rows continued.
          float top = pageRect.Top + MM(10) + (float)(deck.DeckStart * lineHt / fAppNum);
          float height = (float)(deck.Length * lineHt / fAppNum);

          RectangleF rRect = new RectangleF(rect.Left + MM(105), top, MM(10), height);
          // Stemming decks, and all decks in black-and-white mode, use the default colour; other
          // explosives are drawn in red with a full border.
          if ((deck.Explosive.Stemming) || (_BlackAndWhite))
            textBrick = gr.DrawString(deck.Explosive.Name, rRect);
          else
            textBrick = gr.DrawString(deck.Explosive.Name, System.Drawing.Color.Red, rRect, BorderSide.All);
          textBrick.StringFormat = format;
        }
      }

      // This final shift is what moves the next hole onto a new page in single-profile mode.
      rect.Offset(0, pageRectHeight);
    }

    private void DrawActualBurdenString(BrickGraphics gr, double actual, double fMinBurdenDef, double fMaxBurdenDef, bool alwaysDraw, RectangleF rect)
    {
      // Missing (-999) or non-positive values produce empty text.
      string sActDist = (actual != -999 && actual > 0.001) ? QuateLio.UnitsMgr.Convert(actual, UnitType.Length).ToString("F1") : "";
      // Any present value below the design minimum is highlighted yellow, or light grey in
      // black-and-white, whether or not alwaysDraw is set. Otherwise the cell is drawn only when
      // alwaysDraw is set. For example, with a minimum of 3.0, an actual of 2.5 is highlighted.
      if (actual != -999 && actual < fMinBurdenDef)
        ((VisualBrick)gr.DrawString(sActDist, rect)).BackColor = _BlackAndWhite ? Color.LightGray : Color.Yellow;
      else if (alwaysDraw)
        gr.DrawString(sActDist, rect);
    }

    /// <summary>
    /// Three-column summary: a 35 mm label column, then design and actual columns that split the
    /// remaining width equally. For example, a 70 mm rect gives two 17.5 mm value columns. The
    /// union rect groups all cells into one block.
    /// </summary>
    private void DrawProfileSummary(BrickGraphics gr, RectangleF rect, SPHole hole)
    {
      TextBrick textBrick;

      float colx = rect.Left;
      float col1x = rect.Left + MM(35);
      float col2x = (col1x + rect.Right) / 2;
      float ly = rect.Top;
      int rows = 10;
      float[] rowy = new float[rows];

      for (int appj = 0; appj < rows; appj++)
      {
        // Ten value rows, 5 mm apart, starting 7 mm below the top so they sit under the 7 mm
        // header row.
        rowy[appj] = rect.Top + MM(appj * 5 + 7);
      }

      float lh = MM(7);
      float ah = MM(5);

      gr.BeginUnionRect();
      gr.Font = _SummaryFont;

      gr.DrawString(Properties.StrResources.stProfilePrintHeading35, new RectangleF(colx, ly, col1x - colx, lh));
      textBrick = gr.DrawString(Properties.StrResources.stProfilePrintHeading21, new RectangleF(col1x, ly, col2x - col1x, lh));
      textBrick.StringFormat = textBrick.StringFormat.ChangeFormatFlags(StringFormatFlags.NoWrap);
      textBrick.HorzAlignment = HorzAlignment.Center;
      gr.DrawString(Properties.StrResources.stProfilePrintHeading23, new RectangleF(col2x, ly, rect.Right - col2x, lh)).HorzAlignment = HorzAlignment.Center;

      gr.DrawString(Properties.StrResources.stProfilePrintHeading12, new RectangleF(colx, rowy[0], col1x - colx, MM(5)));
      gr.DrawString(Properties.StrResources.stProfilePrintHeading11, new RectangleF(colx, rowy[1], col1x - colx, MM(5)));
      gr.DrawString(Properties.StrResources.stProfilePrintHeading47, new RectangleF(colx, rowy[2], col1x - colx, MM(5)));
      gr.DrawString(Properties.StrResources.stProfilePrintHeading9, new RectangleF(colx, rowy[3], col1x - colx, MM(5)));
      gr.DrawString(Properties.StrResources.stProfilePrintHeading10, new RectangleF(colx, rowy[4], col1x - colx, MM(5)));
      gr.DrawString(Properties.StrResources.stProfilePrintHeading14, new RectangleF(colx, rowy[5], col1x - colx, MM(5)));
      gr.DrawString(Properties.StrResources.stProfilePrintHeading15, new RectangleF(colx, rowy[6], col1x - colx, MM(5)));
      gr.DrawString(Properties.StrResources.stProfilePrintHeading16, new RectangleF(colx, rowy[7], col1x - colx, MM(5)));
      gr.DrawString(Properties.StrResources.stProfilePrintHeading17, new RectangleF(colx, rowy[8], col1x - colx, MM(5)));
      gr.DrawString(Properties.StrResources.stProfilePrintHeading18, new RectangleF(colx, rowy[9], col1x - colx, MM(5)));

      gr.Font = _LargeFont;
      // The hole ID is drawn in the large font over the same cell as the first heading,
      // right-aligned and transparent so the heading text stays visible.
      textBrick = gr.DrawString(hole.HoleID, new RectangleF(colx, ly, col1x - colx, lh));
      textBrick.HorzAlignment = DevExpress.Utils.HorzAlignment.Far;
      textBrick.Style.BackColor = System.Drawing.Color.Transparent;
      textBrick.Style.BorderColor = System.Drawing.Color.Transparent;


      gr.Font = _SummaryFont;
      BaseLineObj line = hole.Row;
      double ox, oy, oz;
      // Offsets are local to the hole's row line; without a row both are shown as zero.
      if (line != null)
        line.GetLocalCoords(hole.Coords, out ox, out oy, out oz);
      else
        ox = oy = 0;

      // Averages are computed on demand and stored on the hole, so this call changes the hole's
      // state.
      if (!hole.AverageCalculated)
        hole.CalculateAverageHoleData(hole.HasBoretrakData());

      SPHoleAverageData holeAverage = hole.AverageData;

      gr.DrawString(hole.DesignLength.HasValue ? QuateLio.UnitsMgr.Convert(hole.DesignLength.Value, UnitType.Length).ToString("f1") : "", new RectangleF(col1x, rowy[0], col2x - col1x, ah));
      gr.DrawString(hole.DesignAngle.HasValue ? QuateLio.UnitsMgr.Convert(hole.DesignAngle.Value, UnitType.Angle).ToString("f1") : "", new RectangleF(col1x, rowy[1], col2x - col1x, ah));
      gr.DrawString(QuateLio.UnitsMgr.Convert(hole.Bearing, UnitType.Bearing).ToString("f0"), new RectangleF(col1x, rowy[2], col2x - col1x, ah));
      gr.DrawString(QuateLio.UnitsMgr.Convert(ox, UnitType.Length).ToString("f1"), new RectangleF(col1x, rowy[3], col2x - col1x, ah));
      gr.DrawString(QuateLio.UnitsMgr.Convert(oy, UnitType.Length).ToString("f1"), new RectangleF(col1x, rowy[4], col2x - col1x, ah));
      // Without a plan profile the five statistic cells are drawn empty, so the block keeps its
      // full shape.
      if (hole.BaseProfile != null)
      {
        gr.DrawString(QuateLio.UnitsMgr.Convert(hole.BaseProfile.EditVertBurdenStat.MinPBurden, UnitType.Length).ToString("f1"), new RectangleF(col1x, rowy[5], col2x - col1x, ah));
        gr.DrawString(QuateLio.UnitsMgr.Convert(hole.BaseProfile.EditVertBurdenStat.MinPBDepth, UnitType.Length).ToString("f1"), new RectangleF(col1x, rowy[6], col2x - col1x, ah));
        gr.DrawString(QuateLio.UnitsMgr.Convert(hole.BaseProfile.EditVertBurdenStat.MaxPBurden, UnitType.Length).ToString("f1"), new RectangleF(col1x, rowy[7], col2x - col1x, ah));
        gr.DrawString(QuateLio.UnitsMgr.Convert(hole.BaseProfile.EditVertBurdenStat.MaxPBDepth, UnitType.Length).ToString("f1"), new RectangleF(col1x, rowy[8], col2x - col1x, ah));
        gr.DrawString(QuateLio.UnitsMgr.Convert(hole.BaseProfile.EditVertBurdenStat.AvgBurden, UnitType.Length).ToString("f1"), new RectangleF(col1x, rowy[9], col2x - col1x, ah));
      }
      else
      {
        gr.DrawString("", new RectangleF(col1x, rowy[5], col2x - col1x, ah));
        gr.DrawString("", new RectangleF(col1x, rowy[6], col2x - col1x, ah));
        gr.DrawString("", new RectangleF(col1x, rowy[7], col2x - col1x, ah));
        gr.DrawString("", new RectangleF(col1x, rowy[8], col2x - col1x, ah));
        gr.DrawString("", new RectangleF(col1x, rowy[9], col2x - col1x, ah));
      }
      // The actual column is filled only for holes with measured survey data. Bearing and offsets
      // have no actual value, and every other missing value is drawn as an empty cell.
      if (hole.HasBoretrakData())
      {
        // Width col2x-col1x equals rect.Right-col2x because col2x is the midpoint between col1x
        // and the right edge.
        gr.DrawString(QuateLio.UnitsMgr.Convert(hole.Length, UnitType.Length).ToString("f1"), new RectangleF(col2x, rowy[0], col2x - col1x, ah));
        gr.DrawString(QuateLio.UnitsMgr.Convert(hole.Angle, UnitType.Angle).ToString("f1"), new RectangleF(col2x, rowy[1], col2x - col1x, ah));
        gr.DrawString("", new RectangleF(col2x, rowy[2], col2x - col1x, ah));
        gr.DrawString("", new RectangleF(col2x, rowy[3], col2x - col1x, ah));
        gr.DrawString("", new RectangleF(col2x, rowy[4], col2x - col1x, ah));
        if (hole.DevProfile != null)
        {
          gr.DrawString(QuateLio.UnitsMgr.Convert(hole.DevProfile.EditVertBurdenStat.MinPBurden, UnitType.Length).ToString("f1"), new RectangleF(col2x, rowy[5], col2x - col1x, ah));
          gr.DrawString(QuateLio.UnitsMgr.Convert(hole.DevProfile.EditVertBurdenStat.MinPBDepth, UnitType.Length).ToString("f1"), new RectangleF(col2x, rowy[6], col2x - col1x, ah));
          gr.DrawString(QuateLio.UnitsMgr.Convert(hole.DevProfile.EditVertBurdenStat.MaxPBurden, UnitType.Length).ToString("f1"), new RectangleF(col2x, rowy[7], col2x - col1x, ah));
          gr.DrawString(QuateLio.UnitsMgr.Convert(hole.DevProfile.EditVertBurdenStat.MaxPBDepth, UnitType.Length).ToString("f1"), new RectangleF(col2x, rowy[8], col2x - col1x, ah));
          gr.DrawString(QuateLio.UnitsMgr.Convert(hole.DevProfile.EditVertBurdenStat.AvgBurden, UnitType.Length).ToString("f1"), new RectangleF(col2x, rowy[9], col2x - col1x, ah));
        }
        else
          for (int appj = 5; appj < rows; appj++)
          {
            gr.DrawString("", new RectangleF(col2x, rowy[appj], col2x - col1x, ah));
          }
      }
      else
        for (int appj = 0; appj < rows; appj++)
        {
          gr.DrawString("", new RectangleF(col2x, rowy[appj], col2x - col1x, ah));
        }
      gr.EndUnionRect();
    }

    /// <summary>
    /// Title box of bold labels (borders on every side except the right) beside values (every side
    /// except the left), in 5 mm rows from 10 mm down. The last row is 10 mm tall and top-aligned
    /// for comment text.
    /// </summary>
    private void DrawProfileTitleBox(BrickGraphics gr, System.Drawing.Rectangle rect)
    {
      gr.Font = _LegendFont;

      // Only major.minor of the product version is shown.
      var ver = new Version(Application.ProductVersion);

      TextBrick textBrick;

      // One-per-page mode stacks all seven rows in one column. The four-column mode splits them
      // into two side-by-side blocks at 0 and 70 mm.
      if (_SingleProfilePerPage)
      {
        gr.BeginUnionRect();
        gr.Font = _BoldLegendFont;
        gr.DrawString(Properties.StrResources.stProfilePrintHeading1, Color.Black, new RectangleF(rect.Left + MM(0), rect.Top + MM(10), MM(18), MM(5)), BorderSide.All ^ BorderSide.Right);
        gr.DrawString(Properties.StrResources.stProfilePrintHeading2, Color.Black, new RectangleF(rect.Left + MM(0), rect.Top + MM(15), MM(18), MM(5)), BorderSide.All ^ BorderSide.Right);
        gr.DrawString(Properties.StrResources.stProfilePrintHeading3, Color.Black, new RectangleF(rect.Left + MM(0), rect.Top + MM(20), MM(18), MM(5)), BorderSide.All ^ BorderSide.Right);
        gr.DrawString(Properties.StrResources.stProfilePrintHeading4, Color.Black, new RectangleF(rect.Left + MM(0), rect.Top + MM(25), MM(18), MM(5)), BorderSide.All ^ BorderSide.Right);
        gr.DrawString(Properties.StrResources.stProfilePrintHeading5, Color.Black, new RectangleF(rect.Left + MM(0), rect.Top + MM(30), MM(18), MM(5)), BorderSide.All ^ BorderSide.Right);
        gr.DrawString(Properties.StrResources.stProfilePrintHeading6, Color.Black, new RectangleF(rect.Left + MM(0), rect.Top + MM(35), MM(18), MM(5)), BorderSide.All ^ BorderSide.Right);
        textBrick = gr.DrawString(Properties.StrResources.stProfilePrintHeading7, Color.Black, new RectangleF(rect.Left + MM(0), rect.Top + MM(40), MM(18), MM(10)), BorderSide.All ^ BorderSide.Right);
        textBrick.VertAlignment = VertAlignment.Top;

        gr.Font = _LegendFont;
        string profilePrintStr;
        // The scale variant of the string is used only when a nonzero scale was computed.
        if (_PrintScale != 0)
          profilePrintStr = string.Format(Properties.StrResources.stProfilePrintScale, _PrintScale, SPFeatures.Variant.ToString(), ver.ToString(2));
        else
          profilePrintStr = string.Format(Properties.StrResources.stProfilePrintNoScale, SPFeatures.Variant.ToString(), ver.ToString(2));

        gr.DrawString(profilePrintStr, Color.Black, new RectangleF(rect.Left + MM(18), rect.Top + MM(10), MM(52), MM(5)), BorderSide.All ^ BorderSide.Left);
        gr.DrawString(BlastContext.Context.BlastHeader.Mine, Color.Black, new RectangleF(rect.Left + MM(18), rect.Top + MM(15), MM(52), MM(5)), BorderSide.All ^ BorderSide.Left);
        gr.DrawString(BlastContext.Context.BlastHeader.Location, Color.Black, new RectangleF(rect.Left + MM(18), rect.Top + MM(20), MM(52), MM(5)), BorderSide.All ^ BorderSide.Left);
        gr.DrawString(BlastContext.Context.FileHeader.Title, Color.Black, new RectangleF(rect.Left + MM(18), rect.Top + MM(25), MM(52), MM(5)), BorderSide.All ^ BorderSide.Left);
        gr.DrawString(BlastContext.Context.FileHeader.Author, Color.Black, new RectangleF(rect.Left + MM(18), rect.Top + MM(30), MM(52), MM(5)), BorderSide.All ^ BorderSide.Left);
        textBrick = gr.DrawString(Path.GetFileName(BlastContext.Context.FileName), Color.Black, new RectangleF(rect.Left + MM(18), rect.Top + MM(35), MM(52), MM(5)), BorderSide.All ^ BorderSide.Left);
        // LineLimit stops a long file name from showing a partly clipped line.
        textBrick.StringFormat = new BrickStringFormat(StringFormatFlags.LineLimit);
        textBrick = gr.DrawString(BlastContext.Context.BlastHeader.ProfileComment, Color.Black, new RectangleF(rect.Left + MM(18), rect.Top + MM(40), MM(52), MM(10)), BorderSide.All ^ BorderSide.Left);
        textBrick.VertAlignment = VertAlignment.Top;

        Bitmap bmp = PrintOptions.Image1();
        if (bmp != null)
        {
          // The logo is fitted into 25x10 mm with its aspect ratio kept, then placed flush with
          // the box's right edge in the 10 mm above the first row.
          System.Drawing.Rectangle rImage = Utilities.FitRectWithAspect(System.Drawing.Rectangle.Round(new System.Drawing.RectangleF(rect.Left + MM(40), rect.Top + MM(0), MM(25), MM(10))), new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height));
          rImage.Location = new System.Drawing.Point(rect.Right - rImage.Width, rect.Top - 1);
          gr.DrawImage(((DXImage)((Image)bmp)), (RectangleF)rImage, BorderSide.None, Color.White);
        }

        gr.EndUnionRect();
      }
      else
      {
        gr.BeginUnionRect();
        gr.Font = _BoldLegendFont;
        gr.DrawString(Properties.StrResources.stProfilePrintHeading1, Color.Black, new RectangleF(rect.Left + MM(0), rect.Top + MM(10), MM(18), MM(5)), BorderSide.All ^ BorderSide.Right);
        gr.DrawString(Properties.StrResources.stProfilePrintHeading2, Color.Black, new RectangleF(rect.Left + MM(0), rect.Top + MM(15), MM(18), MM(5)), BorderSide.All ^ BorderSide.Right);
        gr.DrawString(Properties.StrResources.stProfilePrintHeading3, Color.Black, new RectangleF(rect.Left + MM(0), rect.Top + MM(20), MM(18), MM(5)), BorderSide.All ^ BorderSide.Right);
        gr.DrawString(Properties.StrResources.stProfilePrintHeading4, Color.Black, new RectangleF(rect.Left + MM(0), rect.Top + MM(25), MM(18), MM(5)), BorderSide.All ^ BorderSide.Right);
        gr.DrawString(Properties.StrResources.stProfilePrintHeading5, Color.Black, new RectangleF(rect.Left + MM(70), rect.Top + MM(10), MM(18), MM(5)), BorderSide.All ^ BorderSide.Right);
        gr.DrawString(Properties.StrResources.stProfilePrintHeading6, Color.Black, new RectangleF(rect.Left + MM(70), rect.Top + MM(15), MM(18), MM(5)), BorderSide.All ^ BorderSide.Right);
        textBrick = gr.DrawString(Properties.StrResources.stProfilePrintHeading7, Color.Black, new RectangleF(rect.Left + MM(70), rect.Top + MM(20), MM(18), MM(10)), BorderSide.All ^ BorderSide.Right);
        textBrick.VertAlignment = VertAlignment.Top;

        gr.Font = _LegendFont;
        string profilePrintStr;
        if (_PrintScale != 0)
          profilePrintStr = string.Format(Properties.StrResources.stProfilePrintScale, _PrintScale, SPFeatures.Variant.ToString(), ver.ToString(2));
        else
          profilePrintStr = string.Format(Properties.StrResources.stProfilePrintNoScale, SPFeatures.Variant.ToString(), ver.ToString(2));

        gr.DrawString(profilePrintStr, Color.Black, new RectangleF(rect.Left + MM(18), rect.Top + MM(10), MM(52), MM(5)), BorderSide.All ^ BorderSide.Left);
        gr.DrawString(BlastContext.Context.BlastHeader.Mine, Color.Black, new RectangleF(rect.Left + MM(18), rect.Top + MM(15), MM(52), MM(5)), BorderSide.All ^ BorderSide.Left);
        gr.DrawString(BlastContext.Context.BlastHeader.Location, Color.Black, new RectangleF(rect.Left + MM(18), rect.Top + MM(20), MM(52), MM(5)), BorderSide.All ^ BorderSide.Left);
        gr.DrawString(BlastContext.Context.FileHeader.Title, Color.Black, new RectangleF(rect.Left + MM(18), rect.Top + MM(25), MM(52), MM(5)), BorderSide.All ^ BorderSide.Left);
        gr.DrawString(BlastContext.Context.FileHeader.Author, Color.Black, new RectangleF(rect.Left + MM(88), rect.Top + MM(10), MM(52), MM(5)), BorderSide.All ^ BorderSide.Left);
        textBrick = gr.DrawString(Path.GetFileName(BlastContext.Context.FileName), Color.Black, new RectangleF(rect.Left + MM(88), rect.Top + MM(15), MM(52), MM(5)), BorderSide.All ^ BorderSide.Left);
        textBrick.StringFormat = new BrickStringFormat(StringFormatFlags.LineLimit);
        textBrick = gr.DrawString(BlastContext.Context.BlastHeader.ProfileComment, Color.Black, new RectangleF(rect.Left + MM(88), rect.Top + MM(20), MM(52), MM(10)), BorderSide.All ^ BorderSide.Left);
        textBrick.VertAlignment = VertAlignment.Top;
        gr.EndUnionRect();
      }
    }

    /// <summary>
    /// Any margin change regenerates the whole document from the stored settings.
    /// </summary>
    private void printingSystem1_AfterMarginsChange(object sender, MarginsChangeEventArgs e)
    {
      SettingsChanged();
      CreateDocument();
    }

    /// <summary>
    /// Orientation and paper changes rebuild in the same way; the print scale is not recomputed.
    /// </summary>
    private void printingSystem1_PageSettingsChanged(object sender, EventArgs e)
    {
      SettingsChanged();
      CreateDocument();
    }

    protected virtual void Dispose(bool disposing)
    {
      // Removal works with new delegate instances because delegates compare equal by target and
      // method.
      _PrintingSystem.AfterMarginsChange -= new MarginsChangeEventHandler(printingSystem1_AfterMarginsChange);
      _PrintingSystem.PageSettingsChanged -= new EventHandler(printingSystem1_PageSettingsChanged);
      _TableFont.Dispose();
      _SummaryFont.Dispose();
      _LegendFont.Dispose();
      _BoldLegendFont.Dispose();
      _LargeFont.Dispose();
    }

    public void Dispose()
    {
      Dispose(true);
    }
  }
}
