// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
  /// <summary>A list box; SortOrder Ascending keeps its items sorted by their text.</summary>
  public class ListBoxControl : ListBox, ISupportInitialize
  {
    private SortOrder _SortOrder = SortOrder.None;

    public SortOrder SortOrder
    {
      get { return _SortOrder; }
      set { _SortOrder = value; Sorted = value == SortOrder.Ascending; }
    }

    public void BeginInit() { }
    public void EndInit() { }
  }
}
