// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Controls
{
  /// <summary>A column of a look-up editor's drop-down: the field shown and its caption.</summary>
  public class LookUpColumnInfo
  {
    public LookUpColumnInfo() { }

    public LookUpColumnInfo( string fieldName ) { FieldName = fieldName; }

    public LookUpColumnInfo( string fieldName, string caption ) { FieldName = fieldName; Caption = caption; }

    public LookUpColumnInfo( string fieldName, string caption, int width ) : this( fieldName, caption ) { Width = width; }

    /// <summary>The designer's full form: the column's display format, visibility, alignment and sorting.</summary>
    public LookUpColumnInfo( string fieldName, string caption, int width, DevExpress.Utils.FormatType formatType, string formatString, bool visible,
      DevExpress.Utils.HorzAlignment alignment, DevExpress.Data.ColumnSortOrder sortOrder, DevExpress.Utils.DefaultBoolean allowSort ) : this( fieldName, caption, width )
    {
      FormatType = formatType; FormatString = formatString; Visible = visible; Alignment = alignment; SortOrder = sortOrder; AllowSort = allowSort;
    }

    public string FieldName { get; set; } = "";

    public string Caption { get; set; } = "";

    public int Width { get; set; }

    public bool Visible { get; set; } = true;

    public DevExpress.Utils.FormatType FormatType { get; set; }

    public string FormatString { get; set; } = "";

    public DevExpress.Utils.HorzAlignment Alignment { get; set; }

    public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }

    public DevExpress.Utils.DefaultBoolean AllowSort { get; set; }
  }
}
