// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Reads the items and fields of a look-up editor's data source.</summary>
  internal static class LookUpList
  {
    public static IEnumerable Items( object dataSource )
    {
      if( dataSource is IListSource source ) return source.GetList();
      return dataSource as IEnumerable ?? new object[0];
    }

    public static object Field( object item, string member )
    {
      if( item == null || string.IsNullOrEmpty( member ) ) return item;
      PropertyDescriptor p = TypeDescriptor.GetProperties( item ).Find( member, true );
      return p == null ? item : p.GetValue( item );
    }

    public static object FindByValue( RepositoryItemLookUpEdit props, object value )
    {
      foreach( object item in Items( props.DataSource ) )
        if( Equals( Field( item, props.ValueMember ), value ) ) return item;
      return null;
    }
  }
}
