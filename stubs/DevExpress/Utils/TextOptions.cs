// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.Utils
{
  /// <summary>Text placement of an appearance; only stored (looks).</summary>
  public class TextOptions
  {
    public HorzAlignment HAlignment { get; set; }
    public VertAlignment VAlignment { get; set; }
    public WordWrap WordWrap { get; set; }
  }
}
