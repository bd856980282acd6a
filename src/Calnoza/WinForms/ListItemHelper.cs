/*
 * ListItemHelperBase with string Data, adding a lookup that returns the index of the first item
 * whose Data equals the given string, two nulls counting as equal, or -1.
 */
using System.Collections;

namespace Calnoza.WinForms
	{
	// string containing adapter
	public class ListItemHelper<TPayload> : ListItemHelperBase<string, TPayload>
		{
		public ListItemHelper()
			{
			}
		
		public ListItemHelper(string data, TPayload payLoad) : base (data, payLoad)
			{
			}

		public static int FindStringInList(IList list, string search)
			{
			int i = 0;
			foreach (ListItemHelper<TPayload> item in list)
				{
				if ((item.Data == null && search == null) || (item.Data != null && item.Data.Equals(search)))
					{
					return i;
					}
				i++;
				}

			return -1;
			}
		}
	}
