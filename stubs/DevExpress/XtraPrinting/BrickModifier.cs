// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraPrinting
{
  /// <summary>The area of a document that bricks are drawn in.</summary>
  public enum BrickModifier
  {
    None,
    DetailHeader,
    Detail,
    DetailFooter,
    MarginalHeader,
    MarginalFooter,
    ReportHeader,
    ReportFooter,
    InnerPageHeader,
    InnerPageFooter
  }
}
