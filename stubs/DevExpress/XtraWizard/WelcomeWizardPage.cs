// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraWizard
{
  /// <summary>The first page of a wizard: its title and an introduction.</summary>
  public class WelcomeWizardPage : BaseWizardPage
  {
    public string IntroductionText { get; set; } = "";

    public string ProceedText { get; set; } = "To continue, click Next.";

    internal override string HeaderDescription { get { return IntroductionText; } }
  }
}
