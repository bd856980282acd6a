// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.ObjectModel;

namespace DevExpress.XtraWizard
{
  /// <summary>The pages of a wizard, in the order Next goes through them.</summary>
  public class WizardPageCollection : Collection<BaseWizardPage>
  {
    private readonly WizardControl _Owner;

    internal WizardPageCollection( WizardControl owner ) { _Owner = owner; }

    public void AddRange( BaseWizardPage[] pages )
    {
      foreach( BaseWizardPage p in pages ) Add( p );
    }

    protected override void InsertItem( int index, BaseWizardPage item )
    {
      base.InsertItem( index, item );
      _Owner.PageAdded( item );
    }
  }
}
