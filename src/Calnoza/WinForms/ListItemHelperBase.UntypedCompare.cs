using System;

namespace Calnoza.WinForms
	{
	/// <summary>
	/// The untyped comparison of list items: orders by Data like the typed one.
	/// </summary>
	public partial class ListItemHelperBase<TData, TPayload>
		{
		public int CompareTo(object obj)
			{
			return CompareTo((ListItemHelperBase<TData, TPayload>)obj);
			}
		}
	}
