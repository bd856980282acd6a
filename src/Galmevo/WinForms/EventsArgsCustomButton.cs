/*
 * Event data shaped like CustomButtonEventsArgs but derived directly from EventArgs; it holds one
 * read-only button.
 */
using System;

namespace Galmevo.WinForms
{
	public class EventsArgsCustomButton : EventArgs
	{
		protected SimplePopupButton protCustomButton;

		public SimplePopupButton CustomButton => protCustomButton;

		public EventsArgsCustomButton(SimplePopupButton currentButton)
		{
			protCustomButton = currentButton;
		}
	}
}
