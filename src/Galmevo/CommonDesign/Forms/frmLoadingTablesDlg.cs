/*
 * Edits the list of loading tables held by a HoleLoading, one tab per table, and shows the
 * selected table both in a read-only grid (column 0 holds labels, each further column one record)
 * and in a stacked bar chart with one series per deck. Loading must be assigned before the form is
 * shown: the Shown handler calls UpdateView, which sets tab visibility and captions and then calls
 * SelectTable(0). SelectTable rebuilds _Table, the grid columns and the chart, so every edit,
 * clear or load ends by calling it again. Adding, editing and deleting records go through
 * frmLoadingTableItemDlg, and each such change sets _Changed, which turns closing the form into
 * DialogResult.OK. Tables can be written to and read back from XML files whose root is
 * "LoadingTables".
 */
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab;
using Galmevo.CommonDesign.Properties;
using Galmevo.RMLibrary;
using QuateLio;
using Galmevo.WinForms;
using SHOTPlus.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Galmevo.CommonDesign.Forms
{
  public partial class frmLoadingTablesDlg : XtraForm, IFormTranslationCheck
  {
    /// <summary>
    /// Stores the form size and _SearchDir once they are registered in the Shown handler; the
    /// values are saved in FormClosing.
    /// </summary>
    private UserInterfacePrefsMgr _UIPrefs;
    /// <summary>
    /// The DataTable made by MakeDataTable for the table now shown. UpdateControls and
    /// gridView1_Click read its row count, so it stays null until SelectTable has run once.
    /// </summary>
    private DataTable _Table;
    /// <summary>
    /// Folder for the open and save dialogs. It is updated after either dialog returns OK and is
    /// stored through _UIPrefs.
    /// </summary>
    private string _SearchDir = "";
    /// <summary>
    /// File name the open and save dialogs start with; it becomes the last file chosen in either
    /// dialog.
    /// </summary>
    private string _FileName = "Save.ltab";
    /// <summary>
    /// Set by adding, editing, deleting, clearing and loading. FormClosing turns it into
    /// DialogResult.OK.
    /// </summary>
    private bool _Changed;

    public frmLoadingTablesDlg()
    {
      InitializeComponent();
      // Built after InitializeComponent, and it takes the form itself.
      _UIPrefs = new UserInterfacePrefsMgr(this);
    }

    /// <summary>
    /// When true, New and Clear are disabled and clicking the grid opens no editor.
    /// </summary>
    public bool Readonly { get; set; }

    /// <summary>
    /// Read by almost every method. The Shown handler skips all setup while this is null.
    /// </summary>
    public HoleLoading Loading { get; set; }

    /// <summary>
    /// Tab page index k maps to table k. This holds because UpdateView shows exactly the first
    /// Count pages. Returns null for an index of -1 or one past the last table.
    /// </summary>
    private HoleLoadingTable CurrentTable()
    {
      if (tabTable.SelectedTabPageIndex < 0 || tabTable.SelectedTabPageIndex >= Loading.LoadingTables.Count)
        return null;
      else
        return Loading.LoadingTables[tabTable.SelectedTabPageIndex];
    }

    /// <summary>
    /// Returns the grid column of a record, not its record index, because column 0 is the label
    /// column. For example, a record stored at index 2 gives column 3. Returns null when there is
    /// no current table or no record matches with ==.
    /// </summary>
    private int? GetColumnIndexOfHoleLoadingTableItem(HoleLoadingTableItem item)
    {
      HoleLoadingTable table = CurrentTable();
      if (table != null)
      {
        for (int i = 0; i < table.NumRecords; i++)
        {
          if (table[i] == item)
            return i + 1;
        }
      }
      return null;
    }

    /// <summary>
    /// Replaces Loading.LoadingTables with the tables read from fileName. If the file holds a
    /// different number of tables, the user is asked whether to keep a prefix that fits the hole's
    /// decks.
    /// </summary>
    private void LoadFromFile(string fileName)
    {
      try
      {
        using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
          XmlExtendedReader reader = new XmlExtendedReader(fs);
          reader.AddDefaultClasses(typeof(HoleLoadingTable).Assembly);
          // The root name and the list name "Tables" match those SaveToFile writes, so a saved
          // file reads back.
          reader.XmlRootName = "LoadingTables";

          reader.BeginDoc();
          List<HoleLoadingTable> list = new List<HoleLoadingTable>();
          reader.ReadList("Tables", list);
          reader.EndDoc();

          // The list is used as it is when the counts match. Otherwise the user must answer Yes to
          // get a trimmed list.
          if (list.Count != Loading.LoadingTables.Count)
          {
            //Show error message
            if (XtraMessageBox.Show(Properties.StrResources.stImportLoadingTablesCountError, Properties.StrResources.stError, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.No)
              return;

            // Keeps the longest run of leading tables whose deck counts add up to no more than
            // Loading.NumDecks. For example, with NumDecks 5 and file tables of 2, 2 and 3 decks,
            // count goes 2 and then 4, adding 3 would give 7, so only the first two tables are
            // kept.
            int count = 0;
            int icut = -1;
            for (int i = 0; i < list.Count; i++)
            {
              // Stops at the first table that would overflow, so later tables are dropped even if
              // they would fit.
              if (count + list[i].NumDecks > Loading.NumDecks)
                break;
              count += list[i].NumDecks;
              icut = i;
            }

            // icut stays -1 when the file is empty or its first table alone has too many decks. In
            // that case the current tables are left untouched.
            if (icut >= 0)
            {
              Loading.LoadingTables.Clear();
              Loading.LoadingTables.AddRange(list.Take(icut + 1));
            }
          }
          else
          {
            Loading.LoadingTables.Clear();
            Loading.LoadingTables.AddRange(list);
          }
        }
      }
      catch(Exception ex)
      {
        // Any error from opening or parsing is handed to CheckReadingException. Because Clear
        // comes after the whole read, a failed read leaves the tables as they were.
        IOExceptionCheck.CheckReadingException(ex, fileName);
      }
    }

    /// <summary>
    /// Writes every table in Loading.LoadingTables under the list name "Tables" that LoadFromFile
    /// expects. FileMode.Create replaces any existing file.
    /// </summary>
    private void SaveToFile(string fileName)
    {
      try
      {
        using (FileStream fs = new FileStream(fileName, FileMode.Create))
        {
          XmlExtendedWriter writer = new XmlExtendedWriter(fs,System.Text.Encoding.UTF8);
          writer.XmlRootName = "LoadingTables";
          writer.Description = "Loading tables template";

          writer.BeginDoc();
          writer.WriteList("Tables", Loading.LoadingTables);
          writer.EndDoc();

          // Flushed while the FileStream is still open, before the using block disposes it.
          writer.Flush();
        }
      }
      catch(Exception ex)
      {
        // Errors from creating or writing the file are handed to CheckWritingException instead of
        // propagating.
        IOExceptionCheck.CheckWritingException(ex, fileName);
      }
    }

    /// <summary>
    /// Maps the focused grid column to a record: column k is record k-1. Returns null when no
    /// column is focused, when the label column is focused or when there is no current table.
    /// </summary>
    private HoleLoadingTableItem SelectedItem()
    {
      if (gridView1.FocusedColumn is null || gridView1.FocusedColumn.AbsoluteIndex == 0)
        return null;

      HoleLoadingTable table = CurrentTable();
      return table?[gridView1.FocusedColumn.AbsoluteIndex - 1];
    }

    /// <summary>
    /// Decks are numbered across all tables, so a table's first deck in Loading.Decks is the sum of
    /// the decks of the tables before it. For example, tables of 2, 3 and 1 decks give an offset of
    /// 5 for table 2.
    /// </summary>
    private int GetDeckOffset(int itable)
    {
      int ideck = 0;
      for (int i = 0; i < itable; i++)
        ideck += Loading.LoadingTables[i].NumDecks;
      return ideck;
    }

    /// <summary>
    /// Rebuilds the grid and the chart for table itable. Every edit calls this again rather than
    /// patching the grid.
    /// </summary>
    private void SelectTable(int itable)
    {
      int ideck = GetDeckOffset(itable);

      _Table = Loading.LoadingTables[itable].MakeDataTable(Loading, ideck);
      // Unbinding and clearing the columns before binding makes the grid create its columns again
      // from the new DataTable's schema.
      gridControl1.DataSource = null;
      gridView1.Columns.Clear();
      gridControl1.DataSource = _Table;

      // Assumes MakeDataTable always yields at least the label column. That column is frozen at
      // the left and cannot be focused, so focus only ever lands on record columns.
      gridView1.Columns[0].Width = 100;

      gridView1.Columns[0].OptionsColumn.AllowEdit = false;
      gridView1.Columns[0].OptionsColumn.AllowFocus = false;
      gridView1.Columns[0].AppearanceCell.BackColor = Color.LightGray;
      gridView1.Columns[0].AppearanceCell.BackColor2 = Color.White;
      gridView1.Columns[0].AppearanceCell.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
      gridView1.Columns[0].Fixed = FixedStyle.Left;

      // The numeric deck-length format is applied to every column, including the label column.
      foreach(GridColumn col in gridView1.Columns)
      {
        col.DisplayFormat.FormatType = FormatType.Numeric;
        col.DisplayFormat.FormatString = UIEditControlsMgr.UINumberFormat("DECK_LENGTH");
      }

      // Builds one stacked-bar series per deck. Each series gets one point per record, and the
      // argument is the record number starting at 1, matching the record's grid column.
      chartControl1.Series.Clear();
      for (int i = 0; i < Loading.LoadingTables[itable].NumDecks; i++)
      {
        // Uses the explosive's pack name when there is one, otherwise a numbered deck label
        // counted across all tables. For example, offset 3 and i = 1 give number 5.
        string name = Loading.Decks[ideck + i].Explosive?.PackName ?? string.Format("{0} {1}", StrResources.stDeck, ideck + i + 1);
        Series chartSeries = new Series(name, ViewType.StackedBar);
        chartSeries.LabelsVisibility = DefaultBoolean.False;
        StackedBarSeriesView view = ((StackedBarSeriesView)chartSeries.View);
        view.BarWidth = 0.8;
        view.Border.Color = Color.Black;
        view.ColorEach = false;
        view.BarWidth = 0.1;
        // Air decks, and stemming that is also packaged and decoupled, draw white and solid. Other
        // stemming draws gray and solid. Everything else draws red, hatched with white.
        if (Loading.Decks[ideck + i].ExplosiveGRID == ExplResource.GRID_AIR || (Loading.Decks[ideck + i].Explosive.Stemming && Loading.Decks[ideck + i].Explosive.Packaged && Loading.Decks[ideck + i].Explosive.Decoupled))
        {
          view.Color = Color.White;
          view.FillStyle.FillMode = FillMode.Solid;
        }
        else if (Loading.Decks[ideck + i].Explosive.Stemming)
        {
          view.Color = Color.Gray;
          view.FillStyle.FillMode = FillMode.Solid;
        }
        else
        {
          view.Color = Color.Red;
          view.FillStyle.FillMode = FillMode.Hatch;
          ((HatchFillOptions)view.FillStyle.Options).Color2 = Color.White;
        }

        // The value for deck i in record irow is converted with UnitType.Length before it is
        // plotted.
        for (int irow = 0; irow < Loading.LoadingTables[itable].NumRecords; irow++)
          chartSeries.Points.Add(new SeriesPoint((irow + 1).ToString(), new double[] { Loading.LoadingTables[itable][irow][i].Convert(UnitType.Length) }));

        chartControl1.Series.Add(chartSeries);
      }
      XYDiagram diagram = (XYDiagram)chartControl1.Diagram;
      diagram.AxisX.Visibility = DefaultBoolean.False;
      // The X axis is hidden, and the Y axis is reversed so that larger values plot lower.
      diagram.AxisY.Reverse = true;
      

      // Runs last because UpdateControls reads _Table, which is set above.
      UpdateControls();
    }

    private void UpdateControls()
    {
      // Clear needs rows in the current table and write access.
      btnClear.Enabled = _Table.Rows.Count > 0 && !Readonly;
      btnNew.Enabled = !Readonly;
    }

    /// <summary>
    /// Shows the tab pages and sets their captions to match Loading.LoadingTables, then shows table
    /// 0. Page k is visible exactly when Count &gt; k. The CollarAPage is made visible in the Shown
    /// handler instead.
    /// </summary>
    private void UpdateView()
    {
      // Index 0 is the collar name, indexes 1 to 24 are the letters A to X, and index 25 is the
      // toe name.
      string[] stHoleNames = new string[] { StrResources.stCollar, "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", StrResources.stToe };
      ABPage.PageVisible = Loading.LoadingTables.Count > 1;
      BCPage.PageVisible = Loading.LoadingTables.Count > 2;
      CDPage.PageVisible = Loading.LoadingTables.Count > 3;
      DEPage.PageVisible = Loading.LoadingTables.Count > 4;
      EFPage.PageVisible = Loading.LoadingTables.Count > 5;
      FGPage.PageVisible = Loading.LoadingTables.Count > 6;
      GHPage.PageVisible = Loading.LoadingTables.Count > 7;
      HIPage.PageVisible = Loading.LoadingTables.Count > 8;
      IJPage.PageVisible = Loading.LoadingTables.Count > 9;
      JKPage.PageVisible = Loading.LoadingTables.Count > 10;
      KLPage.PageVisible = Loading.LoadingTables.Count > 11;
      LMPage.PageVisible = Loading.LoadingTables.Count > 12;
      MNPage.PageVisible = Loading.LoadingTables.Count > 13;
      NOPage.PageVisible = Loading.LoadingTables.Count > 14;
      OPPage.PageVisible = Loading.LoadingTables.Count > 15;
      PQPage.PageVisible = Loading.LoadingTables.Count > 16;
      QRPage.PageVisible = Loading.LoadingTables.Count > 17;
      RSPage.PageVisible = Loading.LoadingTables.Count > 18;
      STPage.PageVisible = Loading.LoadingTables.Count > 19;
      TUPage.PageVisible = Loading.LoadingTables.Count > 20;
      UVPage.PageVisible = Loading.LoadingTables.Count > 21;
      VWPage.PageVisible = Loading.LoadingTables.Count > 22;
      WXPage.PageVisible = Loading.LoadingTables.Count > 23;
      XToePage.PageVisible = Loading.LoadingTables.Count > 24;
      // With a single table, the first caption runs from the collar straight to
      // stHoleNames[CDDefinitions.MAX_STRATA + 1]. Otherwise it ends at the first intercept.
      if (Loading.LoadingTables.Count == 1)
        CollarAPage.Text = stHoleNames[0] + " - " + stHoleNames[CDDefinitions.MAX_STRATA+1];
      else
        CollarAPage.Text = stHoleNames[0] + " - " + stHoleNames[Loading.FirstIntercept];
      // Each later page k runs from name FirstIntercept+k-1 to FirstIntercept+k, and the last page
      // ends at stHoleNames[MAX_STRATA + 1]. For example, with FirstIntercept 2 and three tables
      // the captions read collar - B, B - C and C - that final name.
      if (Loading.LoadingTables.Count > 1)
      {
        if (Loading.LoadingTables.Count == 2)
          ABPage.Text = stHoleNames[Loading.FirstIntercept] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          ABPage.Text = stHoleNames[Loading.FirstIntercept] + " - " + stHoleNames[Loading.FirstIntercept + 1];
      }
      if (Loading.LoadingTables.Count > 2)
      {
        if (Loading.LoadingTables.Count == 3)
          BCPage.Text = stHoleNames[Loading.FirstIntercept + 1] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          BCPage.Text = stHoleNames[Loading.FirstIntercept + 1] + " - " + stHoleNames[Loading.FirstIntercept + 2];
      }
      if (Loading.LoadingTables.Count > 3)
      {
        if (Loading.LoadingTables.Count == 4)
          CDPage.Text = stHoleNames[Loading.FirstIntercept + 2] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          CDPage.Text = stHoleNames[Loading.FirstIntercept + 2] + " - " + stHoleNames[Loading.FirstIntercept + 3];
      }
      if (Loading.LoadingTables.Count > 4)
      {
        if (Loading.LoadingTables.Count == 5)
          DEPage.Text = stHoleNames[Loading.FirstIntercept + 3] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          DEPage.Text = stHoleNames[Loading.FirstIntercept + 3] + " - " + stHoleNames[Loading.FirstIntercept + 4];
      }
      if (Loading.LoadingTables.Count > 5)
      {
        if (Loading.LoadingTables.Count == 6)
          EFPage.Text = stHoleNames[Loading.FirstIntercept + 4] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          EFPage.Text = stHoleNames[Loading.FirstIntercept + 4] + " - " + stHoleNames[Loading.FirstIntercept + 5];
      }
      if (Loading.LoadingTables.Count > 6)
      {
        if (Loading.LoadingTables.Count == 7)
          FGPage.Text = stHoleNames[Loading.FirstIntercept + 5] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          FGPage.Text = stHoleNames[Loading.FirstIntercept + 5] + " - " + stHoleNames[Loading.FirstIntercept + 6];
      }
      if (Loading.LoadingTables.Count > 7)
      {
        if (Loading.LoadingTables.Count == 8)
          GHPage.Text = stHoleNames[Loading.FirstIntercept + 6] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          GHPage.Text = stHoleNames[Loading.FirstIntercept + 6] + " - " + stHoleNames[Loading.FirstIntercept + 7];
      }
      if (Loading.LoadingTables.Count > 8)
      {
        if (Loading.LoadingTables.Count == 9)
          HIPage.Text = stHoleNames[Loading.FirstIntercept + 7] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          HIPage.Text = stHoleNames[Loading.FirstIntercept + 7] + " - " + stHoleNames[Loading.FirstIntercept + 8];
      }
      if (Loading.LoadingTables.Count > 9)
      {
        if (Loading.LoadingTables.Count == 10)
          IJPage.Text = stHoleNames[Loading.FirstIntercept + 8] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          IJPage.Text = stHoleNames[Loading.FirstIntercept + 8] + " - " + stHoleNames[Loading.FirstIntercept + 9];
      }
      if (Loading.LoadingTables.Count > 10)
      {
        if (Loading.LoadingTables.Count == 11)
          JKPage.Text = stHoleNames[Loading.FirstIntercept + 9] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          JKPage.Text = stHoleNames[Loading.FirstIntercept + 9] + " - " + stHoleNames[Loading.FirstIntercept + 10];
      }
      if (Loading.LoadingTables.Count > 11)
      {
        if (Loading.LoadingTables.Count == 12)
          KLPage.Text = stHoleNames[Loading.FirstIntercept + 10] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          KLPage.Text = stHoleNames[Loading.FirstIntercept + 10] + " - " + stHoleNames[Loading.FirstIntercept + 11];
      }
      if (Loading.LoadingTables.Count > 12)
      {
        if (Loading.LoadingTables.Count == 13)
          LMPage.Text = stHoleNames[Loading.FirstIntercept + 11] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          LMPage.Text = stHoleNames[Loading.FirstIntercept + 11] + " - " + stHoleNames[Loading.FirstIntercept + 12];
      }
      if (Loading.LoadingTables.Count > 13)
      {
        if (Loading.LoadingTables.Count == 14)
          MNPage.Text = stHoleNames[Loading.FirstIntercept + 12] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          MNPage.Text = stHoleNames[Loading.FirstIntercept + 12] + " - " + stHoleNames[Loading.FirstIntercept + 13];
      }
      if (Loading.LoadingTables.Count > 14)
      {
        if (Loading.LoadingTables.Count == 15)
          NOPage.Text = stHoleNames[Loading.FirstIntercept + 13] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          NOPage.Text = stHoleNames[Loading.FirstIntercept + 13] + " - " + stHoleNames[Loading.FirstIntercept + 14];
      }
      if (Loading.LoadingTables.Count > 15)
      {
        if (Loading.LoadingTables.Count == 16)
          OPPage.Text = stHoleNames[Loading.FirstIntercept + 14] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          OPPage.Text = stHoleNames[Loading.FirstIntercept + 14] + " - " + stHoleNames[Loading.FirstIntercept + 15];
      }
      if (Loading.LoadingTables.Count > 16)
      {
        if (Loading.LoadingTables.Count == 17)
          PQPage.Text = stHoleNames[Loading.FirstIntercept + 15] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          PQPage.Text = stHoleNames[Loading.FirstIntercept + 15] + " - " + stHoleNames[Loading.FirstIntercept + 16];
      }
      if (Loading.LoadingTables.Count > 17)
      {
        if (Loading.LoadingTables.Count == 18)
          QRPage.Text = stHoleNames[Loading.FirstIntercept + 16] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          QRPage.Text = stHoleNames[Loading.FirstIntercept + 16] + " - " + stHoleNames[Loading.FirstIntercept + 17];
      }
      if (Loading.LoadingTables.Count > 18)
      {
        if (Loading.LoadingTables.Count == 19)
          RSPage.Text = stHoleNames[Loading.FirstIntercept + 17] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          RSPage.Text = stHoleNames[Loading.FirstIntercept + 17] + " - " + stHoleNames[Loading.FirstIntercept + 18];
      }
      if (Loading.LoadingTables.Count > 19)
      {
        if (Loading.LoadingTables.Count == 20)
          STPage.Text = stHoleNames[Loading.FirstIntercept + 18] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          STPage.Text = stHoleNames[Loading.FirstIntercept + 18] + " - " + stHoleNames[Loading.FirstIntercept + 19];
      }
      if (Loading.LoadingTables.Count > 20)
      {
        if (Loading.LoadingTables.Count == 21)
          TUPage.Text = stHoleNames[Loading.FirstIntercept + 19] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          TUPage.Text = stHoleNames[Loading.FirstIntercept + 19] + " - " + stHoleNames[Loading.FirstIntercept + 20];
      }
      if (Loading.LoadingTables.Count > 21)
      {
        if (Loading.LoadingTables.Count == 22)
          UVPage.Text = stHoleNames[Loading.FirstIntercept + 20] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          UVPage.Text = stHoleNames[Loading.FirstIntercept + 20] + " - " + stHoleNames[Loading.FirstIntercept + 21];
      }
      if (Loading.LoadingTables.Count > 22)
      {
        if (Loading.LoadingTables.Count == 23)
          VWPage.Text = stHoleNames[Loading.FirstIntercept + 21] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          VWPage.Text = stHoleNames[Loading.FirstIntercept + 21] + " - " + stHoleNames[Loading.FirstIntercept + 22];
      }
      if (Loading.LoadingTables.Count > 23)
      {
        if (Loading.LoadingTables.Count == 24)
          WXPage.Text = stHoleNames[Loading.FirstIntercept + 22] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];
        else
          WXPage.Text = stHoleNames[Loading.FirstIntercept + 22] + " - " + stHoleNames[Loading.FirstIntercept + 23];
      }
      // The 25th page exists only as a last page, so it always ends at the final name.
      if (Loading.LoadingTables.Count > 24)
        XToePage.Text = stHoleNames[Loading.FirstIntercept + 23] + " - " + stHoleNames[CDDefinitions.MAX_STRATA + 1];

      // Always rebuilds for table 0, whichever tab is selected.
      SelectTable(0);
    }

    /// <summary>
    /// One view is reported, and ShowTranslationView ignores its index and shows the form.
    /// </summary>
    public int GetNumTranslationViews()
    {
      return 1;
    }

    public void ShowTranslationView(int view)
    {
      Show();
    }

    /// <summary>
    /// Reports the form view to analytics even when Loading is null. All other setup is skipped in
    /// that case.
    /// </summary>
    private void frmLoadingTablesDlg_Shown(object sender, EventArgs e)
    {
      AnalyticsService.Instance.TrackFormView(this);

      if (Loading != null)
      {
        CollarAPage.PageVisible = true;
        _UIPrefs.RememberForm(UIPrefsFormResize.SizeOnly);
        // The string must match the field name _SearchDir for the stored folder to be restored.
        _UIPrefs.RememberProperty(this, "_SearchDir");

        UpdateView();
      }
    }

    private void frmLoadingTablesDlg_FormClosing(object sender, FormClosingEventArgs e)
    {
      _UIPrefs.Save();
      // Because this runs after the Cancel button has set DialogResult.Cancel, any change still
      // returns OK to the caller.
      if (_Changed)
        DialogResult = DialogResult.OK;
    }

    private void tabTable_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
    {
      // Rebuilds the grid and the chart for the newly selected table.
      SelectTable(tabTable.SelectedTabPageIndex);      
    }

    /// <summary>
    /// Repeatedly appends a blank record and opens the item dialog on it. When the dialog returns
    /// OK, the table is sorted and shown again, and the loop continues while 'again' is set. On
    /// cancel, the blank record from that pass is deleted and the loop ends.
    /// </summary>
    private void btnNew_Click(object sender, EventArgs e)
    {
      HoleLoadingTable table = CurrentTable();

      int ideck = GetDeckOffset(tabTable.SelectedTabPageIndex);
      
      HoleLoadingTableItem item;
      HoleLoadingTableItem editItem;
      bool res;
      bool done;
      bool again;
      do
      {
        editItem = table.AddRecord();
        res = frmLoadingTableItemDlg.Execute(this, editItem, ideck, Loading, out again);
        if (res)
        {
          done = !again;
          // Holds the last accepted record so its column can be focused after the loop. A final
          // cancel resets it to null, so no column is focused even if earlier passes added
          // records.
          item = editItem;
          table.Sort();
          SelectTable(tabTable.SelectedTabPageIndex);

        }
        else
        {
          table.DeleteRecord(editItem);
          done = true;
          item = null;
        }
      } while (!done);
      table.Sort();

      // The lookup runs after Sort because sorting can move the record to a different column.
      int? itemIndex = item != null ? GetColumnIndexOfHoleLoadingTableItem(item) : null;
      SelectTable(tabTable.SelectedTabPageIndex);
      // Set even when the first dialog is cancelled and nothing was added.
      _Changed = true;

      // Focus moves to the new record's column only if that column exists; the check also rules
      // out the label column.
      if (itemIndex != null && itemIndex > 0 && itemIndex < gridView1.Columns.Count)
      {
        gridView1.FocusedColumn = gridView1.Columns[itemIndex.Value];
        gridView1.FocusedRowHandle = 0;
        gridView1.Focus();
      }
    }

    /// <summary>
    /// Opens the item dialog for the record under a left click, either on its header or on a cell.
    /// It edits a copy, so cancelling leaves the record untouched. On OK, the record is either
    /// deleted or updated and re-sorted, and then the grid is rebuilt and focus is restored.
    /// </summary>
    private void gridView1_Click(object sender, EventArgs e)
    {
      if (Readonly)
        return;
      // Editing by click needs a table with more than one row.
      if (_Table.Rows.Count <= 1)
        return;
      // A click without MouseEventArgs gives null here, which is not Left, so it is ignored.
      if ((e as MouseEventArgs)?.Button != MouseButtons.Left)
        return;

      GridHitInfo info = gridView1.CalcHitInfo(gridControl1.PointToClient(Control.MousePosition));
      if (!info.InColumnPanel && !info.InRowCell)
        return;
      // Clicks on the label column, or where no column was hit, are ignored.
      if (!(info.Column?.AbsoluteIndex > 0))
        return;

      gridView1.FocusedColumn = info.Column;
      HoleLoadingTableItem item = SelectedItem();
      if (item == null)
        return;

      HoleLoadingTableItem editItem = new HoleLoadingTableItem();
      editItem.AssignData(item);

      // The clicked row is passed to the dialog, or row 0 when the header was clicked.
      int irow = info.InRowCell ? info.RowHandle : 0;
      int ideck = GetDeckOffset(tabTable.SelectedTabPageIndex);
      bool res = frmLoadingTableItemDlg.Execute(this, editItem, ideck, Loading, out bool delete, irow);
      if (!res)
        return;

      int? itemIndex;
      HoleLoadingTable table = CurrentTable();
      if (delete)
      {
        // After a delete, focus goes to the column to the left, but never below column 1. For
        // example, deleting the record in column 3 focuses column 2, and deleting the one in
        // column 1 keeps column 1.
        itemIndex = Math.Max(1, gridView1.FocusedColumn.AbsoluteIndex - 1);
        table.DeleteRecord(item);
      }
      else
      {
        // The edited copy is written back into the existing record, then the table is sorted again
        // and the record's new column is found.
        item.AssignData(editItem);
        table.Sort();
        itemIndex = GetColumnIndexOfHoleLoadingTableItem(item);
      }

      SelectTable(tabTable.SelectedTabPageIndex);
      _Changed = true;

      if (itemIndex != null && itemIndex > 0 && itemIndex < gridView1.Columns.Count)
      {
        gridView1.FocusedColumn = gridView1.Columns[itemIndex.Value];
        gridView1.FocusedRowHandle = irow;
      }
    }

    private void btnClear_Click(object sender, EventArgs e)
    {
      // Empties only the table on the selected tab. The other tables and their decks are left as
      // they are.
      CurrentTable().Clear();

      SelectTable(tabTable.SelectedTabPageIndex);
      _Changed = true;
    }

    /// <summary>
    /// Opens the file dialog at the last used folder and name. After OK, it stores them, loads the
    /// file and refreshes the tabs and grid.
    /// </summary>
    private void btnLoad_Click(object sender, EventArgs e)
    {

      openFileLoadingTables.FileName = _FileName;
      if (!string.IsNullOrEmpty(_SearchDir))
        openFileLoadingTables.InitialDirectory = _SearchDir;

      if (openFileLoadingTables.ShowDialog(this) == DialogResult.OK)
      {
        _SearchDir = Path.GetDirectoryName(openFileLoadingTables.FileName);
        _FileName = Path.GetFileName(openFileLoadingTables.FileName);
        LoadFromFile(openFileLoadingTables.FileName);

        UpdateView();
        UpdateControls();
        // Set whenever a file is chosen, whether or not LoadFromFile replaced the tables.
        _Changed = true;
      }
    }

    /// <summary>
    /// Saves all tables through the save dialog. The dialog starts at the last folder and name and
    /// records the new ones, but saving does not set _Changed.
    /// </summary>
    private void btnSave_Click(object sender, EventArgs e)
    {
      saveFileLoadingTables.FileName = _FileName;
      if (!string.IsNullOrEmpty(_SearchDir))
        saveFileLoadingTables.InitialDirectory = _SearchDir;

      if (saveFileLoadingTables.ShowDialog(this) == DialogResult.OK)
      {
        _SearchDir = Path.GetDirectoryName(saveFileLoadingTables.FileName);
        _FileName = Path.GetFileName(saveFileLoadingTables.FileName);
        SaveToFile(saveFileLoadingTables.FileName);
      }
    }
  }
}
