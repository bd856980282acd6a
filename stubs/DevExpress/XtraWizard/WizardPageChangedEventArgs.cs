// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraWizard
{
  /// <summary>Tells that another page of the wizard is shown.</summary>
  public class WizardPageChangedEventArgs : EventArgs
  {
    public WizardPageChangedEventArgs( BaseWizardPage prevPage, BaseWizardPage page, Direction direction )
    {
      PrevPage = prevPage;
      Page = page;
      Direction = direction;
    }

    public BaseWizardPage PrevPage { get; }

    public BaseWizardPage Page { get; }

    public Direction Direction { get; }
  }
}
