// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Customization
{
  /// <summary>What a bar customization form shows; the stand-in has no customization pages, so it is an empty user control.</summary>
  public class CustomizationControl : UserControl
  {
    public CustomizationControl Clone()
    {
      return new CustomizationControl();
    }
  }
}
