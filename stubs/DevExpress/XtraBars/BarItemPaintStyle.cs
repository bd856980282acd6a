// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraBars
{
  /// <summary>What a bar shows of an item: Standard the image if it has one (else the caption), Caption the text, CaptionGlyph both.</summary>
  public enum BarItemPaintStyle
  {
    Standard,
    Caption,
    CaptionInMenu,
    CaptionGlyph
  }
}
