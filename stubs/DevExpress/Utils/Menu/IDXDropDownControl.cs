// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
  /// <summary>What a drop-down button opens: shown below the button at a point given in the button's coordinates.</summary>
  public interface IDXDropDownControl
  {
    void Show( Control control, Point pos );
    void Hide();
    bool Visible { get; }
  }
}
