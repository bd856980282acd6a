// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraWizard
{
  /// <summary>A page of a wizard: a panel shown while it is the selected page; AllowNext/AllowBack enable the buttons.</summary>
  public class BaseWizardPage : Panel
  {
    private bool _AllowNext = true, _AllowBack = true, _AllowFinish = true;

    public WizardControl Owner { get { return Parent as WizardControl; } }

    public bool AllowNext { get { return _AllowNext; } set { _AllowNext = value; Owner?.UpdateButtons(); } }

    public bool AllowBack { get { return _AllowBack; } set { _AllowBack = value; Owner?.UpdateButtons(); } }

    public bool AllowFinish { get { return _AllowFinish; } set { _AllowFinish = value; Owner?.UpdateButtons(); } }

    public bool AllowCancel { get; set; } = true;

    /// <summary>The line under the title in the page header.</summary>
    internal virtual string HeaderDescription { get { return ""; } }
  }
}
