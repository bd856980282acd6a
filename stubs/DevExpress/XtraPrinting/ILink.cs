// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraPrinting
{
  /// <summary>A link as printable components see it.</summary>
  public interface ILink
  {
    void CreateDocument();
  }
}
