/*
 * Tests integers against a list of closed ranges; a value matches when any range contains it, both
 * ends included.
 */
using System.Collections.Generic;


namespace Calnoza.Utils
{
	public class IntRange
	{
		public int _Start;
		public int _End;

		public IntRange() { }

		public IntRange(int start)
		{
			_Start = start;
			_End = start;
			// Swapping the ends keeps _Start <= _End, so new IntRange(5, 2) covers 2 through 5.
			CheckOrder();
		}

		public IntRange(int start, int end)
		{
			_Start = start;
			_End = end;
			CheckOrder();
		}

		public bool In(int val)
		{
			bool ret = (val >= _Start && val <= _End);
			return ret;
		}

		private void CheckOrder()
		{
			if (_Start > _End)
			{
				int oldStart = _Start;
				_Start = _End;
				_End = oldStart;
			}
		}
	}


	public class SetOfRanges
	{
		private List<IntRange> _List = new List<IntRange>();

		public SetOfRanges() { }

		public SetOfRanges(params IntRange[] ranges)
		{
			foreach (IntRange r in ranges)
				_List.Add(r);
		}

		public void Add(params IntRange[] ranges)
		{
			foreach (IntRange r in ranges)
				_List.Add(r);
		}

		/// <summary>
		/// Ranges may overlap; an empty set gives false.
		/// </summary>
		public bool In(int val)
		{
			foreach (IntRange r in _List)
			{
				if (r.In(val))
					return true;
			}
			return false;
		}

	}
}
