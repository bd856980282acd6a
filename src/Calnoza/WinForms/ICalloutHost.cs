namespace Calnoza.WinForms
{
	/// <summary>
	/// Implemented by a window that supplies the FloatingCallout to display.
	/// </summary>
	public interface ICalloutHost
	{
		///<summary>Returns the callout the host would like to have shown</summary>
		FloatingCallout CalloutToShow();
	}
}
