// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
  /// <summary>
  /// An editor: holds its EditValue and shows it on an inner Windows Forms control that fills it.
  /// Subclasses make the inner control (CreateInner), show a value on it (ShowValue) and call
  /// SetValueFromInner when the user changes it.
  /// </summary>
  public class BaseEdit : Control, ISupportInitialize
  {
    private RepositoryItem _Properties;
    private object _EditValue;
    private int _Showing;
    private Control _Inner;

    public event EventHandler EditValueChanged;

    /// <summary>Raised when a Validating handler refused the value; by default the error text is shown beside the editor.</summary>
    public event DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler InvalidValue;

    private ToolTip _ErrorTip;

    /// <summary>A refused value (Cancel): InvalidValue decides whether the error is shown (the editor keeps the focus),
    /// the value is let through (Ignore), or an exception is thrown.</summary>
    protected override void OnValidating( CancelEventArgs e )
    {
      base.OnValidating( e );
      if( !e.Cancel ) { _ErrorTip?.Hide( this ); return; }
      var args = new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs( "Invalid value", null, EditValue );
      InvalidValue?.Invoke( this, args );
      switch( args.ExceptionMode )
      {
        case DevExpress.XtraEditors.Controls.ExceptionMode.Ignore:
          e.Cancel = false;
          break;
        case DevExpress.XtraEditors.Controls.ExceptionMode.ThrowException:
          throw args.Exception ?? new InvalidOperationException( args.ErrorText );
        case DevExpress.XtraEditors.Controls.ExceptionMode.DisplayError:
          if( _ErrorTip == null ) _ErrorTip = new ToolTip { IsBalloon = true, ToolTipIcon = ToolTipIcon.Error };
          _ErrorTip.ToolTipTitle = args.WindowCaption;
          _ErrorTip.Show( args.ErrorText, this, 0, Height, 3000 );
          break;
      }
    }

    /// <summary>Raised for the text the editor shows for its value (the event of its Properties).</summary>
    public event DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler CustomDisplayText
    {
      add { Properties.CustomDisplayText += value; }
      remove { Properties.CustomDisplayText -= value; }
    }

    /// <summary>Raised before EditValue changes; Cancel keeps the old value.</summary>
    public event ChangingEventHandler EditValueChanging;

    public BaseEdit()
    {
      _Inner = CreateInner();
      if( _Inner != null )
      {
        _Inner.Dock = DockStyle.Fill;
        _Inner.KeyUp += ( s, e ) => _Properties?.RaiseKeyUp( this, e );
        Controls.Add( _Inner );
      }
    }

    public IDXMenuManager MenuManager { get; set; }

    private static readonly ErrorProvider Errors = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
    private string _ErrorText = "";

    private ErrorImageOptions _ErrorImageOptions;

    /// <summary>Where the error icon stands beside the editor.</summary>
    public ErrorImageOptions ErrorImageOptions
    {
      get { return _ErrorImageOptions ?? ( _ErrorImageOptions = new ErrorImageOptions( a => Errors.SetIconAlignment( this, a ) ) ); }
    }

    private ToolTip _HintTip;

    /// <summary>The hint shown while the mouse rests on the editor.</summary>
    public string ToolTip
    {
      get { return _HintTip == null ? "" : _HintTip.GetToolTip( this ); }
      set
      {
        if( _HintTip == null ) _HintTip = new ToolTip();
        _HintTip.SetToolTip( this, value );
        if( _Inner != null ) _HintTip.SetToolTip( _Inner, value );
      }
    }

    /// <summary>An error told beside the editor (an error icon with the text as its hint); empty shows none.</summary>
    public string ErrorText
    {
      get { return _ErrorText; }
      set
      {
        _ErrorText = value ?? "";
        Errors.SetError( this, _ErrorText );
      }
    }

    protected override void OnEnter( EventArgs e )
    {
      base.OnEnter( e );
      _Properties?.RaiseEnter( this );
    }

    /// <summary>Checks the value as leaving the editor would (Validating, then Validated); false when a handler refused it.</summary>
    public bool DoValidate()
    {
      var e = new CancelEventArgs();
      OnValidating( e );
      if( e.Cancel ) return false;
      OnValidated( EventArgs.Empty );
      return true;
    }

    /// <summary>The name under which the editor is registered.</summary>
    public virtual string EditorTypeName { get { return GetType().Name; } }

    public RepositoryItem Properties
    {
      get
      {
        if( _Properties == null )
        {
          _Properties = CreateRepositoryItem();
          _Properties.OwnerEdit = this;
          _Properties.PropertiesChanged += ( s, e ) => ApplyProperties();
          _Properties.Appearance.Changed += ( s, e ) => { if( _Inner != null ) _Properties.Appearance.ApplyTo( _Inner ); };
          ApplyProperties();
        }
        return _Properties;
      }
    }

    public virtual object EditValue
    {
      get { return _EditValue; }
      set
      {
        if( Equals( _EditValue, value ) ) return;
        if( !AllowChange( value ) ) return;
        _EditValue = value;
        ShowInner();
        OnEditValueChanged();
      }
    }

    protected Control Inner { get { return _Inner; } }

    protected virtual Control CreateInner() { return null; }

    protected virtual RepositoryItem CreateRepositoryItem() { return new RepositoryItem(); }

    /// <summary>Shows the value on the inner control.</summary>
    protected virtual void ShowValue( object value ) { }

    /// <summary>Shows the settings on the inner control.</summary>
    protected virtual void OnPropertiesChanged() { ShowValue( _EditValue ); }

    protected virtual void OnEditValueChanged()
    {
      EditValueChanged?.Invoke( this, EventArgs.Empty );
      _Properties?.RaiseEditValueChanged( this );
    }

    /// <summary>Takes a value the user entered in the inner control.</summary>
    protected void SetValueFromInner( object value )
    {
      if( _Showing > 0 ) return;
      if( Equals( _EditValue, value ) ) return;
      if( !AllowChange( value ) )
      {
        ShowInner();
        return;
      }
      _EditValue = value;
      OnEditValueChanged();
    }

    /// <summary>Raises EditValueChanging (the editor's and its settings'); false when a handler cancels.</summary>
    private bool AllowChange( object value )
    {
      ChangingEventArgs e = new ChangingEventArgs( _EditValue, value );
      EditValueChanging?.Invoke( this, e );
      if( !e.Cancel && _Properties != null ) _Properties.RaiseEditValueChanging( this, e );
      return !e.Cancel;
    }

    private void ShowInner()
    {
      _Showing++;
      try { ShowValue( _EditValue ); }
      finally { _Showing--; }
    }

    private void ApplyProperties()
    {
      _Showing++;
      try { OnPropertiesChanged(); }
      finally { _Showing--; }
    }

    public virtual void BeginInit() { }
    public virtual void EndInit() { }
  }
}
