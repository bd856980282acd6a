// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.XtraLayout
{
  /// <summary>Where the layout customization form opens (this stand-in offers no customization form).</summary>
  public class OptionsCustomizationForm
  {
    public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
  }
}
