// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
  /// <summary>
  /// A track bar on a Windows Forms TrackBar; EditValue and Value are its position. A mouse press
  /// on the track line moves the thumb to the point pressed.
  /// </summary>
  public class TrackBarControl : BaseEdit
  {
    private TrackBarViewInfo _ViewInfo;

    public event EventHandler ValueChanged;

    public TrackBarControl()
    {
      EditValue = 0;
    }

    private TrackBar Bar { get { return (TrackBar)Inner; } }

    public new RepositoryItemTrackBar Properties { get { return (RepositoryItemTrackBar)base.Properties; } }

    public TrackBarViewInfo ViewInfo { get { return _ViewInfo ?? ( _ViewInfo = new TrackBarViewInfo( this ) ); } }

    public int Value
    {
      get { return EditValue == null ? 0 : Convert.ToInt32( EditValue ); }
      set { EditValue = value; }
    }

    protected override Control CreateInner()
    {
      TrackBar bar = new TrackBar();
      bar.ValueChanged += ( s, e ) => SetValueFromInner( bar.Value );
      bar.MouseDown += ( s, e ) =>
      {
        Point pt = new Point( e.X, e.Y );
        if( e.Button == MouseButtons.Left && ShouldUpdateValueFromPoint( pt ) ) UpdateValueFromPoint( pt );
      };
      return bar;
    }

    /// <summary>The settings class registered under EditorTypeName, else RepositoryItemTrackBar.</summary>
    protected override RepositoryItem CreateRepositoryItem()
    {
      EditorClassInfo info = EditorRegistrationInfo.Default.Editors[EditorTypeName];
      return info != null ? info.CreateRepositoryItem() : new RepositoryItemTrackBar();
    }

    protected virtual bool ShouldUpdateValueFromPoint( Point pt )
    {
      return ViewInfo.TrackLineRect.Contains( pt );
    }

    /// <summary>Sets the value the point's place along the track line stands for.</summary>
    protected virtual void UpdateValueFromPoint( Point pt )
    {
      Rectangle line = ViewInfo.TrackLineRect;
      double share = Math.Max( 0.0, Math.Min( 1.0, ( pt.X - line.X ) / (double)line.Width ) );
      Value = Properties.Minimum + (int)Math.Round( share * ( Properties.Maximum - Properties.Minimum ) );
    }

    protected override void ShowValue( object value )
    {
      int v = value == null ? 0 : Convert.ToInt32( value );
      Bar.Value = Math.Max( Bar.Minimum, Math.Min( Bar.Maximum, v ) );
    }

    protected override void OnPropertiesChanged()
    {
      Bar.Minimum = Properties.Minimum;
      Bar.Maximum = Math.Max( Properties.Minimum, Properties.Maximum );
      base.OnPropertiesChanged();
    }

    protected override void OnEditValueChanged()
    {
      base.OnEditValueChanged();
      ValueChanged?.Invoke( this, EventArgs.Empty );
    }
  }
}
