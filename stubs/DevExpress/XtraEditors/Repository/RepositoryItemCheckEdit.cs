// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Settings of a CheckEdit: its caption.</summary>
  public class RepositoryItemCheckEdit : RepositoryItem
  {
    private string _Caption = "";

    public string Caption
    {
      get { return _Caption; }
      set { _Caption = value; OnPropertiesChanged(); }
    }

    private HorzAlignment _GlyphAlignment;

    /// <summary>Where the check box stands beside the caption.</summary>
    public HorzAlignment GlyphAlignment
    {
      get { return _GlyphAlignment; }
      set { _GlyphAlignment = value; OnPropertiesChanged(); }
    }
  }
}
