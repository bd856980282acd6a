// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Settings of a ComboBoxEdit: the items to choose from.</summary>
  public class RepositoryItemComboBox : RepositoryItemButtonEdit
  {
    private readonly ComboBoxItemCollection _Items;

    public RepositoryItemComboBox()
    {
      _Items = new ComboBoxItemCollection();
      _Items.CollectionChanged += ( s, e ) => OnPropertiesChanged();
    }

    public ComboBoxItemCollection Items { get { return _Items; } }

    private bool _Sorted;

    /// <summary>True to list the items in alphabetical order.</summary>
    public bool Sorted
    {
      get { return _Sorted; }
      set { _Sorted = value; OnPropertiesChanged(); }
    }
  }
}
