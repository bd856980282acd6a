// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DevExpress.Data;

namespace DevExpress.XtraGrid
{
  /// <summary>A summary (count, sum, min, max, average) of a field's values over rows, written through DisplayFormat.</summary>
  public class GridSummaryItem
  {
    public GridSummaryItem() { }

    public GridSummaryItem( SummaryItemType summaryType, string fieldName, string displayFormat )
    {
      SummaryType = summaryType;
      FieldName = fieldName ?? "";
      DisplayFormat = displayFormat ?? "";
    }

    public string FieldName { get; set; } = "";

    public SummaryItemType SummaryType { get; set; } = SummaryItemType.None;

    /// <summary>A .NET composite format with the value as {0}; empty writes the value alone.</summary>
    public string DisplayFormat { get; set; } = "";

    public object Tag { get; set; }

    /// <summary>Sets the kind and format at once.</summary>
    public void SetSummary( SummaryItemType summaryType, string displayFormat )
    {
      SummaryType = summaryType;
      DisplayFormat = displayFormat ?? "";
    }

    /// <summary>The summary of the values (nulls left out); null for None, Custom, or no values to take the min, max or average of.</summary>
    internal object Compute( IEnumerable<object> values )
    {
      List<object> present = values.Where( v => v != null && !( v is DBNull ) ).ToList();
      switch( SummaryType )
      {
        case SummaryItemType.Count: return present.Count;
        case SummaryItemType.Sum: return present.Sum( v => Convert.ToDecimal( v, CultureInfo.InvariantCulture ) );
        case SummaryItemType.Average: return present.Count == 0 ? null : (object)present.Average( v => Convert.ToDecimal( v, CultureInfo.InvariantCulture ) );
        case SummaryItemType.Min: return present.Count == 0 ? null : present.Min();
        case SummaryItemType.Max: return present.Count == 0 ? null : present.Max();
        default: return null;
      }
    }

    /// <summary>The summary's text for the values: DisplayFormat with the summary as {0}.</summary>
    internal string Text( IEnumerable<object> values )
    {
      object v = Compute( values );
      if( v == null ) return "";
      return string.IsNullOrEmpty( DisplayFormat ) ? Convert.ToString( v ) : string.Format( DisplayFormat, v );
    }
  }
}
