// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Settings of a CheckEdit: its caption, and with the Radio style the group of editors of which only one is checked.</summary>
  public class RepositoryItemCheckEdit : RepositoryItem
  {
    private string _Caption = "";

    public string Caption
    {
      get { return _Caption; }
      set { _Caption = value; OnPropertiesChanged(); }
    }

    public CheckStyles CheckStyle { get; set; } = CheckStyles.Standard;

    /// <summary>Whether the box has a third, grayed state (shown while EditValue is null).</summary>
    public bool AllowGrayed
    {
      get { return _AllowGrayed; }
      set { _AllowGrayed = value; OnPropertiesChanged(); }
    }

    private bool _AllowGrayed;

    /// <summary>The images of the UserDefined style; only stored (the stand-in draws a check box).</summary>
    public CheckEditImageOptions ImageOptions { get; } = new CheckEditImageOptions();

    /// <summary>How the box is drawn; only stored.</summary>
    public CheckBoxOptions CheckBoxOptions { get; } = new CheckBoxOptions();

    /// <summary>Whether an editor grows to its font's height; only stored.</summary>
    public bool AutoHeight { get; set; } = true;

    /// <summary>With the Radio style, checking one editor of a parent unchecks the others of the same index (-1: no group).</summary>
    public int RadioGroupIndex { get; set; } = -1;

    /// <summary>Raised after an editor with these settings was checked or unchecked.</summary>
    public event EventHandler CheckedChanged;

    internal void RaiseCheckedChanged( object editor )
    {
      CheckedChanged?.Invoke( editor, EventArgs.Empty );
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
