// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Registrator
{
  /// <summary>A registered editor: its name, its control type and the type of its settings.</summary>
  public class EditorClassInfo
  {
    public EditorClassInfo( string name, Type editorType, Type propertiesType, Type viewInfoType, object painter, bool designTimeVisible, Image image )
    {
      Name = name;
      EditorType = editorType;
      PropertiesType = propertiesType;
      ViewInfoType = viewInfoType;
      Painter = painter;
      DesignTimeVisible = designTimeVisible;
      Image = image;
    }

    public string Name { get; }
    public Type EditorType { get; }
    public Type PropertiesType { get; }
    public Type ViewInfoType { get; }
    public object Painter { get; }
    public bool DesignTimeVisible { get; }
    public Image Image { get; }

    public RepositoryItem CreateRepositoryItem()
    {
      return (RepositoryItem)Activator.CreateInstance( PropertiesType );
    }
  }
}
