// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;

namespace DevExpress.Utils.Design
{
  /// <summary>Shows a collection property as its item count, as CollectionConverter does.</summary>
  public class UniversalCollectionTypeConverter : CollectionConverter
  {
  }
}
