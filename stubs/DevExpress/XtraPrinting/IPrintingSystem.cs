// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraPrinting
{
  /// <summary>A printing system as printable components see it.</summary>
  public interface IPrintingSystem
  {
    IBrick CreateBrick( string typeName );
    void InsertPageBreak( float pos );
  }
}
