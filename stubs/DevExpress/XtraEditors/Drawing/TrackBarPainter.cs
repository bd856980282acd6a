// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Drawing
{
  /// <summary>Paints a track bar; the Windows Forms TrackBar paints itself, so this only names the painter.</summary>
  public class TrackBarPainter
  {
  }
}
