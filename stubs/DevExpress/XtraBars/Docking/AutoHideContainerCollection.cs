// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;

namespace DevExpress.XtraBars.Docking
{
  public class AutoHideContainerCollection : List<AutoHideContainer>
  {
  }
}
