/*
 * Holds one timestamped value together with who set it. Comparison orders items by timestamp, so
 * sorting puts the oldest first.
 */
using System;

namespace Galmevo.SPCommon.Classes
{
	/// <summary>
	/// Summary description for SimpleHistoryItem.
	/// </summary>
	public class SimpleHistoryItem : System.IComparable
	{
		public System.DateTime TimeStamp { get; set; }
		public string Value { get; set; }
		public string SetBy  { get; set; }

		public SimpleHistoryItem()
		{
		}

		public SimpleHistoryItem(System.DateTime timeStamp, string value, string setBy)
		{
			TimeStamp = timeStamp;
			Value = value;
			SetBy = setBy;
		}

		#region IComparable Members

		/// <summary>
		/// The argument must be a SimpleHistoryItem, or the cast fails.
		/// </summary>
		public int CompareTo(object obj)
		{
			return TimeStamp.CompareTo(((SimpleHistoryItem)obj).TimeStamp);
		}

		#endregion
	}
}
