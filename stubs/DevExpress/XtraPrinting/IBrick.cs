// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraPrinting
{
  /// <summary>A piece of a printed page.</summary>
  public interface IBrick
  {
  }
}
