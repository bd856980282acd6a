// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraEditors.Registrator
{
  /// <summary>Names the static method that registers a user editor.</summary>
  [AttributeUsage( AttributeTargets.Class )]
  public class UserRepositoryItemAttribute : Attribute
  {
    public UserRepositoryItemAttribute( string registerMethodName )
    {
      RegisterMethodName = registerMethodName;
    }

    public string RegisterMethodName { get; }
  }
}
