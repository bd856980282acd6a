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

    private char _PasswordChar;

    /// <summary>The character shown for each one typed (none: the text is shown).</summary>
    public char PasswordChar
    {
      get { return _PasswordChar; }
      set { _PasswordChar = value; OnPropertiesChanged(); }
    }

    /// <summary>The hint an empty editor shows, and when; only stored.</summary>
    public string NullValuePrompt { get; set; } = "";

    public ShowNullValuePromptOptions ShowNullValuePrompt { get; set; }

    /// <summary>The pause, in milliseconds, before a typed change is told; only stored (changes are told at once).</summary>
    public int EditValueChangedDelay { get; set; }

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
