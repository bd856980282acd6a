/*
 * Pairs a comparable display value, Data, with an arbitrary Payload. ToString and CompareTo use
 * Data, so items show and sort by it, while EditValue and the static lookups use Payload.
 */
using System;
using System.Collections;

namespace Calnoza.WinForms
	{
	public partial class ListItemHelperBase<TData, TPayload> : IComparable, IComparable<ListItemHelperBase<TData, TPayload>>
		where TData : IComparable<TData>
		{
		private TData _Data;
		public TData Data { get { return _Data; } set { _Data = value; } }

		private TPayload _Payload;
		public TPayload Payload { get { return _Payload; } set { _Payload = value; } }

		public ListItemHelperBase()
			{
			_Data = default(TData);
			_Payload = default(TPayload);
			}
		
		public ListItemHelperBase(TData data, TPayload payLoad)
			{
			_Data = data;
			_Payload = payLoad;
			}

		public override string ToString()
			{
			return _Data.ToString();
			}

		public string EditValue
			{
			get
				{
				return _Payload.ToString();
				}
			}

		public int CompareTo(ListItemHelperBase<TData, TPayload> other)
			{
			return _Data.CompareTo(other._Data);
			}

		/// <summary>
		/// Linear scan that returns the index of the first item whose Payload equals searchObj, two
		/// nulls counting as a match, or -1 if none does. Every element must be this type, or the
		/// foreach cast throws.
		/// </summary>
		public static int FindInList(IList list, TPayload searchObj)
			{
			int i = 0;
			foreach (ListItemHelperBase<TData, TPayload> item in list)
				{
				if ((item._Payload == null && searchObj == null) || (item._Payload != null && item._Payload.Equals(searchObj)))
					{
					return i;
					}
				i++;
				}

			return -1;
			}

		/// <summary>
		/// Uses the same match rule but returns the item itself, or null.
		/// </summary>
		public static ListItemHelperBase<TData, TPayload> FindHelperInList(IList list, TPayload searchObj)
			{
			foreach (ListItemHelperBase<TData, TPayload> item in list)
				{
				if ((item._Payload == null && searchObj == null) || (item._Payload != null && item._Payload.Equals(searchObj)))
					{
					return item;
					}
				}

			return null;
			}
		}
	}
