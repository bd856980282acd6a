// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraWaitForm
{
  /// <summary>A form shown while work goes on; a SplashScreenManager passes it the caption and description to show.</summary>
  public class WaitForm : Form
  {
    public virtual void SetCaption( string caption )
    {
      Text = caption;
    }

    public virtual void SetDescription( string description ) { }
  }
}
