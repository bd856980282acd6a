// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.Utils
{
  /// <summary>Colours and font of a part of a control (an editor button's states), kept as the designer wrote them.</summary>
  public class SerializableAppearanceObject : AppearanceObject
  {
  }
}
