// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Settings of a FontEdit: its items are the names of the installed font families.</summary>
  public class RepositoryItemFontEdit : RepositoryItemComboBox
  {
    public RepositoryItemFontEdit()
    {
      BeginUpdate();
      foreach( FontFamily family in FontFamily.Families ) Items.Add( family.Name );
      EndUpdate();
    }
  }
}
