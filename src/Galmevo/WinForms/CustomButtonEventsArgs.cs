/*
 * Event data carrying one SimplePopupButton, fixed at construction and exposed read-only as
 * CustomButton.
 */
using System;

namespace Galmevo.WinForms
{
	public class CustomButtonEventsArgs : EventArgs
	{
		protected SimplePopupButton protCustomButton;

		public SimplePopupButton CustomButton => protCustomButton;

		public CustomButtonEventsArgs(SimplePopupButton paramButton)
		{
			protCustomButton = paramButton;
		}
	}
}
