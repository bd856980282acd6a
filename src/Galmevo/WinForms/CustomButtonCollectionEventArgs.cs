/*
 * Adds the CollectionChangeAction to the button event data, so handlers of CustomButtonCollection
 * can tell whether a button was added or removed.
 */
using System.ComponentModel;

namespace Galmevo.WinForms
{
	public class CustomButtonCollectionEventArgs : CustomButtonEventsArgs
	{
		protected CollectionChangeAction protCurrentAction;

		public CollectionChangeAction CurrentAction => protCurrentAction;

		public CustomButtonCollectionEventArgs(SimplePopupButton paramButton, CollectionChangeAction paramAction)
			: base(paramButton)
		{
			protCurrentAction = paramAction;
		}
	}
}
