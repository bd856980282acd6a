namespace Calnoza.WinForms
	{
	/// <summary>
	/// One top-level window found by MessageHelper.GetWindows: its handle.
	/// </summary>
	public class EnumWindowsItem
		{
		private int _Handle;

		public EnumWindowsItem(int hWnd)
			{
			_Handle = hWnd;
			}

		public int Handle
			{
			get { return _Handle; }
			}
		}
	}
