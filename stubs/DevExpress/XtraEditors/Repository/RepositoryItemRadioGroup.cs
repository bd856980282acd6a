// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Settings of a RadioGroup: its choices.</summary>
  public class RepositoryItemRadioGroup : RepositoryItem
  {
    private readonly RadioGroupItemCollection _Items;

    public RepositoryItemRadioGroup()
    {
      _Items = new RadioGroupItemCollection();
      _Items.CollectionChanged += ( s, e ) => OnPropertiesChanged();
    }

    public RadioGroupItemCollection Items { get { return _Items; } }

    /// <summary>The number of columns of buttons; only stored (the stand-in lists the buttons in one column).</summary>
    public int Columns { get; set; }

    public int ColumnIndent { get; set; }

    /// <summary>Raised when a radio group of these properties selects another item.</summary>
    public event System.EventHandler SelectedIndexChanged;

    internal void RaiseSelectedIndexChanged( object editor )
    {
      SelectedIndexChanged?.Invoke( editor, System.EventArgs.Empty );
    }

    private BorderStyles _BorderStyle;

    /// <summary>NoBorder draws no frame round the buttons; any other style a single line.</summary>
    public new BorderStyles BorderStyle
    {
      get { return _BorderStyle; }
      set { _BorderStyle = value; OnPropertiesChanged(); }
    }
  }
}
