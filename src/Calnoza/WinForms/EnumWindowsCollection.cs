/*
 * Read-only list of EnumWindowsItem objects, each built from a window handle passed to Add and
 * read back by index.
 */
using System.Collections;

namespace Calnoza.WinForms
	{
	public class EnumWindowsCollection : ReadOnlyCollectionBase
		{
		public void Add(int hWnd)
			{
			EnumWindowsItem item = new EnumWindowsItem(hWnd);
			InnerList.Add(item);
			}

		public EnumWindowsItem this[int index]
			{
			get { return (EnumWindowsItem)InnerList[index]; }
			}
		}
	}
