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
  }
}
