/*
 * Holds SimplePopupButton instances in a CollectionBase list and refuses duplicates on Add and
 * Insert. After each insert or removal that completes, it raises OnCollectionChanged with the
 * affected button and whether it was added or removed.
 */
using System.Collections;
using System.ComponentModel;
using DevExpress.Utils.Design;

namespace Galmevo.WinForms
{
	[TypeConverter(typeof(UniversalCollectionTypeConverter))]
	[ListBindable(false)]
	public class CustomButtonCollection : CollectionBase
	{
		public delegate void SimpleButtonCollectionEvenrHandler(object sender, CustomButtonCollectionEventArgs e);

		[Description("Gets a button at the specified position.")]
		public SimplePopupButton this[int index] => List[index] as SimplePopupButton;

		public event SimpleButtonCollectionEvenrHandler OnCollectionChanged;

		public virtual int Add(SimplePopupButton button)
		{
			// A button already in the list keeps its place, and its existing index is returned
			// without raising an event.
			int currentItemIndex = IndexOf(button);
			if (currentItemIndex == -1)
			{
				currentItemIndex = List.Add(button);
			}
			return currentItemIndex;
		}

		public virtual int IndexOf(SimplePopupButton button)
		{
			return List.IndexOf(button);
		}

		public virtual bool Contains(SimplePopupButton button)
		{
			return List.Contains(button);
		}

		public virtual void Insert(int index, SimplePopupButton button)
		{
			// A button already present is skipped, so the given index has no effect in that case.
			if (!Contains(button))
			{
				List.Insert(index, button);
			}
		}

		/// <summary>
		/// Runs only after the item is stored, so handlers see the updated list.
		/// </summary>
		protected override void OnInsertComplete(int index, object item)
		{
			if (this.OnCollectionChanged != null)
			{
				this.OnCollectionChanged(this, new CustomButtonCollectionEventArgs(item as SimplePopupButton, CollectionChangeAction.Add));
			}
		}

		protected override void OnRemoveComplete(int index, object item)
		{
			if (this.OnCollectionChanged != null)
			{
				this.OnCollectionChanged(this, new CustomButtonCollectionEventArgs(item as SimplePopupButton, CollectionChangeAction.Remove));
			}
		}
	}
}
