// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraWizard
{
  public delegate void WizardPageChangedEventHandler( object sender, WizardPageChangedEventArgs e );
}
