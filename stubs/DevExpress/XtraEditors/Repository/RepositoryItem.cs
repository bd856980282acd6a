// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
  /// <summary>The settings of an editor; PropertiesChanged tells the editor to show them.</summary>
  public class RepositoryItem : Component, ISupportInitialize
  {
    private int _Updating;
    private bool _Changed;

    public event EventHandler PropertiesChanged;

    /// <summary>Raised before the value of an editor with these settings changes; Cancel keeps the old value.</summary>
    public event ChangingEventHandler EditValueChanging;

    /// <summary>Raised for the text an editor with these settings shows for a value.</summary>
    public event CustomDisplayTextEventHandler CustomDisplayText;

    /// <summary>The text to show for a value: the given text, or what a CustomDisplayText handler makes of it.</summary>
    internal string DisplayTextOf( object editor, object value, string text )
    {
      text = FormatValue( value, text );
      if( CustomDisplayText == null ) return text;
      var e = new CustomDisplayTextEventArgs( value, text );
      CustomDisplayText( editor, e );
      return e.DisplayText;
    }

    internal bool HasCustomDisplayText { get { return CustomDisplayText != null; } }

    /// <summary>Whether these settings write a value in their own way (or a handler does).</summary>
    internal virtual bool FormatsValue { get { return HasCustomDisplayText; } }

    /// <summary>The text these settings show for a value.</summary>
    internal virtual string FormatValue( object value, string text ) { return text; }

    /// <summary>The values a grid cell with these settings offers in a list to pick from; null when it offers none.</summary>
    internal virtual System.Collections.IList PickValues() { return null; }

    internal void RaiseEditValueChanging( object editor, ChangingEventArgs e )
    {
      EditValueChanging?.Invoke( editor, e );
    }

    /// <summary>Raised when a key is let go in an editor with these settings.</summary>
    public event System.Windows.Forms.KeyEventHandler KeyUp;

    internal void RaiseKeyUp( object editor, System.Windows.Forms.KeyEventArgs e )
    {
      KeyUp?.Invoke( editor, e );
    }

    /// <summary>Raised when an editor with these settings gets the focus.</summary>
    public event EventHandler Enter;

    internal void RaiseEnter( object editor )
    {
      Enter?.Invoke( editor, EventArgs.Empty );
    }

    /// <summary>Whether EditValueChanged is raised at each change or after EditValueChangedFiringDelay; only stored (the stand-in raises it at once).</summary>
    public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }

    /// <summary>Raised after the value of an editor with these settings changed.</summary>
    public event EventHandler EditValueChanged;

    internal virtual void RaiseEditValueChanged( object editor )
    {
      EditValueChanged?.Invoke( editor, EventArgs.Empty );
    }

    /// <summary>The delay of buffered EditValueChanged events, in milliseconds; only stored (the stand-in raises them at once).</summary>
    public static int EditValueChangedFiringDelay { get; set; }

    /// <summary>The editor that owns these settings (null for settings of a grid column or bar item).</summary>
    public BaseEdit OwnerEdit { get; internal set; }

    /// <summary>The name under which the editor of these settings is registered.</summary>
    public virtual string EditorTypeName { get { return GetType().Name.Replace( "RepositoryItem", "" ); } }

    public string Name { get; set; }

    public AppearanceObject Appearance { get; } = new AppearanceObject();

    public bool AutoWidth { get; set; }

    /// <summary>The editor's border, as set through the base settings.</summary>
    public BorderStyles BorderStyle { get; set; }

    public object Tag { get; set; }

    private bool _ReadOnly;

    /// <summary>True to show the value without letting it be changed.</summary>
    public bool ReadOnly
    {
      get { return _ReadOnly; }
      set { _ReadOnly = value; OnPropertiesChanged(); }
    }

    /// <summary>Whether the value may be cleared to null; only stored.</summary>
    public DefaultBoolean AllowNullInput { get; set; }

    public void BeginInit() { }
    public void EndInit() { }

    /// <summary>Holds back PropertiesChanged until the matching EndUpdate.</summary>
    public void BeginUpdate()
    {
      _Updating++;
    }

    public void EndUpdate()
    {
      if( _Updating > 0 ) _Updating--;
      if( _Updating == 0 && _Changed ) OnPropertiesChanged();
    }

    protected void OnPropertiesChanged()
    {
      _Changed = _Updating > 0;
      if( _Changed ) return;
      PropertiesChanged?.Invoke( this, EventArgs.Empty );
    }
  }
}
