// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraWizard
{
  /// <summary>The last page of a wizard: its title and what Finish does.</summary>
  public class CompletionWizardPage : BaseWizardPage
  {
    public string FinishText { get; set; } = "";

    public string ProceedText { get; set; } = "";

    internal override string HeaderDescription { get { return FinishText; } }
  }
}
