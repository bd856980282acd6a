// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>
  /// The view's rows as printed and exported: sorted by the grouped columns (by GroupIndex) and then the
  /// sorted columns, each group opened by a row "Caption: value" and closed by a footer with its group
  /// summaries under their columns, and the columns' summaries over all rows at the end.
  /// </summary>
  public partial class GridView
  {
    /// <summary>The columns printed: the visible ones that do not group the rows.</summary>
    internal List<GridColumn> PrintedColumns()
    {
      return Columns.Where( c => c.Visible && c.GroupIndex < 0 ).OrderBy( c => c.VisibleIndex ).ToList();
    }

    private static object Field( object row, string fieldName )
    {
      PropertyDescriptor p = row == null ? null : TypeDescriptor.GetProperties( row ).Find( fieldName, true );
      object v = p == null ? null : p.GetValue( row );
      return v is DBNull ? null : v;
    }

    private static int Compare( object a, object b )
    {
      if( a == null || b == null ) return a == null ? ( b == null ? 0 : -1 ) : 1;
      return Comparer.Default.Compare( a, b );
    }

    internal List<GridReportLine> ReportLines()
    {
      List<GridColumn> printed = PrintedColumns();
      List<GridColumn> groups = Columns.Where( c => c.GroupIndex >= 0 ).OrderBy( c => c.GroupIndex ).ToList();
      List<GridColumn> keys = groups.Concat( Columns.Where( c => c.GroupIndex < 0 && c.SortOrder != ColumnSortOrder.None ).OrderBy( c => c.SortIndex ) ).ToList();
      IList source = GridControl?.Rows;
      List<object> rows = source == null ? new List<object>() : source.Cast<object>().ToList();
      // A stable sort, key by key.
      List<int> order = Enumerable.Range( 0, rows.Count ).ToList();
      order.Sort( ( x, y ) =>
      {
        foreach( GridColumn k in keys )
        {
          int c = Compare( Field( rows[x], k.FieldName ), Field( rows[y], k.FieldName ) );
          if( c != 0 ) return k.SortOrder == ColumnSortOrder.Descending ? -c : c;
        }
        return x.CompareTo( y );
      } );
      rows = order.Select( i => rows[i] ).ToList();
      var lines = new List<GridReportLine>();
      if( OptionsPrint.PrintHeader )
        lines.Add( new GridReportLine { Kind = GridReportLine.LineKind.Header, Cells = printed.Select( c => string.IsNullOrEmpty( c.Caption ) ? c.FieldName : c.Caption ).ToArray() } );
      AddGroup( lines, rows, groups, 0, printed );
      if( printed.Any( c => c.SummaryItem.SummaryType != SummaryItemType.None ) )
        lines.Add( new GridReportLine
        {
          Kind = GridReportLine.LineKind.Footer,
          Cells = printed.Select( c => c.SummaryItem.SummaryType == SummaryItemType.None ? ""
            : c.SummaryItem.Text( rows.Select( r => Field( r, string.IsNullOrEmpty( c.SummaryItem.FieldName ) ? c.FieldName : c.SummaryItem.FieldName ) ) ) ).ToArray()
        } );
      return lines;
    }

    private void AddGroup( List<GridReportLine> lines, List<object> rows, List<GridColumn> groups, int level, List<GridColumn> printed )
    {
      if( level == groups.Count )
      {
        foreach( object r in rows )
        {
          object[] values = printed.Select( c => Field( r, c.FieldName ) ).ToArray();
          lines.Add( new GridReportLine
          {
            Kind = GridReportLine.LineKind.Row,
            Level = level,
            Values = values,
            Cells = printed.Select( ( c, i ) => c.DisplayFormat.GetDisplayText( values[i] ) ).ToArray()
          } );
        }
        return;
      }
      GridColumn g = groups[level];
      int start = 0;
      while( start < rows.Count )
      {
        object key = Field( rows[start], g.FieldName );
        int end = start + 1;
        while( end < rows.Count && Compare( Field( rows[end], g.FieldName ), key ) == 0 ) end++;
        List<object> group = rows.GetRange( start, end - start );
        string caption = string.IsNullOrEmpty( g.Caption ) ? g.FieldName : g.Caption;
        string inRow = string.Join( ", ", GroupSummary.Where( s => !( s is GridGroupSummaryItem gs && gs.ShowInGroupColumnFooter != null ) && s.SummaryType != SummaryItemType.None )
          .Select( s => s.Text( group.Select( r => Field( r, s.FieldName ) ) ) ) );
        lines.Add( new GridReportLine
        {
          Kind = GridReportLine.LineKind.GroupRow,
          Level = level,
          Text = caption + ": " + g.DisplayFormat.GetDisplayText( key ) + ( inRow.Length > 0 ? " (" + inRow + ")" : "" )
        } );
        AddGroup( lines, group, groups, level + 1, printed );
        var footer = GroupSummary.OfType<GridGroupSummaryItem>().Where( s => s.ShowInGroupColumnFooter != null && s.SummaryType != SummaryItemType.None ).ToList();
        if( footer.Count > 0 && OptionsView.GroupFooterShowMode != GroupFooterShowMode.Hidden )
          lines.Add( new GridReportLine
          {
            Kind = GridReportLine.LineKind.GroupFooter,
            Level = level,
            Cells = printed.Select( c => string.Join( Environment.NewLine, footer.Where( s => s.ShowInGroupColumnFooter == c )
              .Select( s => s.Text( group.Select( r => Field( r, s.FieldName ) ) ) ) ) ).ToArray()
          } );
        start = end;
      }
    }

    /// <summary>
    /// Writes the view's lines (headers, group rows, rows, group footers and the footer) to an Excel
    /// XML spreadsheet; numbers of data rows are written as numbers.
    /// </summary>
    public void ExportToXls( string filePath )
    {
      // The file is an XML Spreadsheet, not the binary XLS format that DevExpress's ExportToXls
      // writes.
      const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
      var settings = new XmlWriterSettings { Indent = true };
      using( XmlWriter w = XmlWriter.Create( filePath, settings ) )
      {
        w.WriteStartDocument();
        w.WriteProcessingInstruction( "mso-application", "progid=\"Excel.Sheet\"" );
        w.WriteStartElement( "Workbook", ss );
        w.WriteAttributeString( "xmlns", "ss", null, ss );
        w.WriteStartElement( "Worksheet", ss );
        w.WriteAttributeString( "Name", ss, "Sheet1" );
        w.WriteStartElement( "Table", ss );
        foreach( GridReportLine line in ReportLines() )
        {
          w.WriteStartElement( "Row", ss );
          if( line.Kind == GridReportLine.LineKind.GroupRow )
            WriteCell( w, ss, line.Text );
          else
            for( int i = 0; i < line.Cells.Length; i++ )
              WriteCell( w, ss, line.Kind == GridReportLine.LineKind.Row && IsNumber( line.Values[i] ) ? line.Values[i] : line.Cells[i] );
          w.WriteEndElement();
        }
        w.WriteEndElement();
        w.WriteEndElement();
        w.WriteEndElement();
        w.WriteEndDocument();
      }
    }

    private static bool IsNumber( object v )
    {
      return v is byte || v is short || v is int || v is long || v is float || v is double || v is decimal;
    }

    private static void WriteCell( XmlWriter w, string ss, object value )
    {
      w.WriteStartElement( "Cell", ss );
      w.WriteStartElement( "Data", ss );
      w.WriteAttributeString( "Type", ss, value is string ? "String" : "Number" );
      w.WriteString( value is string s ? s : Convert.ToString( value, CultureInfo.InvariantCulture ) );
      w.WriteEndElement();
      w.WriteEndElement();
    }
  }
}
