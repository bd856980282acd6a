// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Registrator
{
  /// <summary>The editors registered by name.</summary>
  public class EditorRegistrationInfo
  {
    private static readonly EditorRegistrationInfo _Default = new EditorRegistrationInfo();

    public static EditorRegistrationInfo Default { get { return _Default; } }

    public EditorClassInfoCollection Editors { get; } = new EditorClassInfoCollection();
  }
}
