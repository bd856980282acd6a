// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Settings of a TextEdit.</summary>
  public class RepositoryItemTextEdit : RepositoryItem
  {
    private int _MaxLength;

    public int MaxLength
    {
      get { return _MaxLength; }
      set { _MaxLength = value; OnPropertiesChanged(); }
    }

    public MaskSettings MaskSettings { get; } = new MaskSettings();

    public DevExpress.Utils.FormatInfo DisplayFormat { get; } = new DevExpress.Utils.FormatInfo();

    public DevExpress.Utils.FormatInfo EditFormat { get; } = new DevExpress.Utils.FormatInfo();

    public MaskProperties Mask { get; } = new MaskProperties();

    /// <summary>The mask string of Mask.</summary>
    public string EditMask
    {
      get { return Mask.EditMask; }
      set { Mask.EditMask = value; OnPropertiesChanged(); }
    }
  }
}
