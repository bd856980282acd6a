/*
 * Lets a host supply the DevExpress floating callout to display.
 */
using DevExpress.Utils.Animation;

namespace Calnoza.WinForms {
	public interface ICalloutHost {
		FloatingCallout CalloutToShow();
	}
}
