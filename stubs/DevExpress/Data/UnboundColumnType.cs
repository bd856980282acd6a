// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.Data
{
  /// <summary>Whether a column shows a field of the data source (Bound) or values a handler gives, of this type.</summary>
  public enum UnboundColumnType
  {
    Bound,
    Integer,
    Decimal,
    DateTime,
    String,
    Boolean,
    Object
  }
}
