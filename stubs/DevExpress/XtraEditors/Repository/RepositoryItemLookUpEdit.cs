// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Settings of a LookUpEdit: the list to choose from (DataSource), the field shown (DisplayMember) and the field kept as the value (ValueMember).</summary>
  public class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
  {
    private object _DataSource;
    private string _DisplayMember = "";
    private string _ValueMember = "";

    public object DataSource
    {
      get { return _DataSource; }
      set { _DataSource = value; OnPropertiesChanged(); }
    }

    public string DisplayMember
    {
      get { return _DisplayMember; }
      set { _DisplayMember = value ?? ""; OnPropertiesChanged(); }
    }

    public string ValueMember
    {
      get { return _ValueMember; }
      set { _ValueMember = value ?? ""; OnPropertiesChanged(); }
    }

    /// <summary>Raised for each item drawn in the list; the handler may draw it (Handled).</summary>
    public event DevExpress.XtraEditors.Popup.LookUpCustomDrawCellEventHandler CustomDrawCell;

    internal bool HasCustomDrawCell { get { return CustomDrawCell != null; } }

    internal void RaiseCustomDrawCell( object editor, DevExpress.XtraEditors.Popup.LookUpCustomDrawCellArgs e )
    {
      CustomDrawCell?.Invoke( editor, e );
    }

    public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();

    /// <summary>The text shown when no item is chosen.</summary>
    public string NullText { get; set; } = "";

    public string NullValuePrompt { get; set; } = "";

    /// <summary>The field that tells the list's items apart; only stored (items are found by ValueMember).</summary>
    public string KeyMember { get; set; } = "";

    // looks of the drop-down list, only stored
    public bool HideSelection { get; set; } = true;
    public bool HotTrackItems { get; set; } = true;

    public bool ShowHeader { get; set; } = true;

    public bool ShowFooter { get; set; } = true;

    public bool ShowLines { get; set; } = true;

    public int DropDownRows { get; set; } = 7;

    public SearchMode SearchMode { get; set; }

    public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;

    /// <summary>The text of the item whose value member is the value given.</summary>
    public string GetDisplayText( object value )
    {
      object item = LookUpList.FindByValue( this, value );
      return item == null ? ( value == null ? NullText : "" ) : LookUpList.Field( item, DisplayMember )?.ToString() ?? "";
    }

    internal override bool FormatsValue { get { return true; } }

    internal override string FormatValue( object value, string text )
    {
      return GetDisplayText( value );
    }

    internal override System.Collections.IList PickValues()
    {
      var values = new System.Collections.ArrayList();
      foreach( object item in LookUpList.Items( DataSource ) ) values.Add( LookUpList.Field( item, ValueMember ) );
      return values;
    }
  }
}
