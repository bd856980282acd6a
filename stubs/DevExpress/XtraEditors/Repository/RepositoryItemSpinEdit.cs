// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Settings of a SpinEdit: the range and step of its value.</summary>
  public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
  {
    private decimal _MinValue;
    private decimal _MaxValue;
    private decimal _Increment = 1;
    private bool _IsFloatValue = true;

    /// <summary>The text shown for no value.</summary>
    public string NullText { get; set; } = "";

    /// <summary>The grey hint shown in an empty editor; only stored.</summary>
    public string NullValuePrompt { get; set; } = "";

    /// <summary>Whether an editor grows to its font's height; grid cells keep their row height either way.</summary>
    public bool AutoHeight { get; set; } = true;

    internal override bool FormatsValue { get { return base.FormatsValue || !string.IsNullOrEmpty( NullText ); } }

    internal override string FormatValue( object value, string text )
    {
      return value == null || value is DBNull ? NullText : base.FormatValue( value, text );
    }

    /// <summary>Raised after the value of a SpinEdit with these settings changed.</summary>
    public event EventHandler ValueChanged;

    internal override void RaiseEditValueChanged( object editor )
    {
      base.RaiseEditValueChanged( editor );
      ValueChanged?.Invoke( editor, EventArgs.Empty );
    }

    public decimal MinValue
    {
      get { return _MinValue; }
      set { _MinValue = value; OnPropertiesChanged(); }
    }

    public decimal MaxValue
    {
      get { return _MaxValue; }
      set { _MaxValue = value; OnPropertiesChanged(); }
    }

    public decimal Increment
    {
      get { return _Increment; }
      set { _Increment = value; OnPropertiesChanged(); }
    }

    public bool IsFloatValue
    {
      get { return _IsFloatValue; }
      set { _IsFloatValue = value; OnPropertiesChanged(); }
    }
  }
}
