// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
  /// <summary>A progress bar; Position (the EditValue) runs from Properties.Minimum to Properties.Maximum.</summary>
  public class ProgressBarControl : BaseEdit
  {
    public ProgressBarControl()
    {
      EditValue = 0;
    }

    private ProgressBar Bar { get { return (ProgressBar)Inner; } }

    public new RepositoryItemProgressBar Properties { get { return (RepositoryItemProgressBar)base.Properties; } }

    public int Position
    {
      get { return EditValue == null ? 0 : Convert.ToInt32( EditValue ); }
      set { EditValue = value; }
    }

    public void Increment( int value ) { Position += value; }

    protected override Control CreateInner() { return new ProgressBar(); }

    protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemProgressBar(); }

    protected override void ShowValue( object value )
    {
      Bar.Minimum = Properties.Minimum;
      Bar.Maximum = Math.Max( Properties.Minimum, Properties.Maximum );
      Bar.Value = Math.Max( Bar.Minimum, Math.Min( Bar.Maximum, value == null ? 0 : Convert.ToInt32( value ) ) );
    }
  }
}
