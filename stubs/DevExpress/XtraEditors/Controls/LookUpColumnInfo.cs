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

    public string FieldName { get; set; } = "";

    public string Caption { get; set; } = "";

    public int Width { get; set; }

    public bool Visible { get; set; } = true;
  }
}
