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

    /// <summary>Raised for the text each list item is shown with.</summary>
    public event CustomItemDisplayTextEventHandler CustomItemDisplayText;

    internal string ItemDisplayText( object editor, object item, string text )
    {
      if( CustomItemDisplayText == null ) return text;
      var e = new CustomItemDisplayTextEventArgs( item, text );
      CustomItemDisplayText( editor, e );
      return e.DisplayText;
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
