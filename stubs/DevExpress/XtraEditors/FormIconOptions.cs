// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
  /// <summary>Icon settings of an XtraForm: ShowIcon shows or hides the form's icon.</summary>
  public class FormIconOptions
  {
    private readonly Form _Form;

    public FormIconOptions( Form form )
    {
      _Form = form;
    }

    public System.Drawing.Icon Icon
    {
      get { return _Form.Icon; }
      set { _Form.Icon = value; }
    }

    public bool ShowIcon
    {
      get { return _Form.ShowIcon; }
      set { _Form.ShowIcon = value; }
    }
  }
}
