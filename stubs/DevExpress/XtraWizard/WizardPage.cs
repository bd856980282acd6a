// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraWizard
{
  /// <summary>An interior page of a wizard, with a title (Text) and a description in its header.</summary>
  public class WizardPage : BaseWizardPage
  {
    private string _DescriptionText = "";

    public string DescriptionText { get { return _DescriptionText; } set { _DescriptionText = value ?? ""; Owner?.Invalidate(); } }

    internal override string HeaderDescription { get { return _DescriptionText; } }
  }
}
