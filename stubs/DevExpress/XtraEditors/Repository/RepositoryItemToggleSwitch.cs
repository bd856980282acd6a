// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Settings of a toggle switch: the texts shown when on and off, and the side of the switch.</summary>
  public class RepositoryItemToggleSwitch : RepositoryItem
  {
    private string _OnText = "On", _OffText = "Off";
    private HorzAlignment _GlyphAlignment = HorzAlignment.Default;

    public string OnText { get { return _OnText; } set { _OnText = value ?? ""; OnPropertiesChanged(); } }

    public string OffText { get { return _OffText; } set { _OffText = value ?? ""; OnPropertiesChanged(); } }

    public HorzAlignment GlyphAlignment { get { return _GlyphAlignment; } set { _GlyphAlignment = value; OnPropertiesChanged(); } }
  }
}
