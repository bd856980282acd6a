/*
 * A SimpleButton tagged with a PopupButtonStyle, whose string form ToString returns.
 */
using DevExpress.XtraEditors;

namespace Galmevo.WinForms
{
	public class SimplePopupButton : SimpleButton
	{
		public PopupButtonStyle DefaultBehavior { get; set; }

		public override string ToString()
		{
			return DefaultBehavior.ToString();
		}
	}
}
