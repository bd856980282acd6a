using System.Drawing;

namespace  Galmevo.EVLibrary
{
	// this interface encapsulates a render method for scaled printing.
	public interface IScalePrint
	{
		void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint);
	}

	/// <summary>
	/// Viewport used during scaled printing; for example, with UserScale 500 and PrintScale 2 the
	/// actual scale is 500 / 2 = 250.
	/// </summary>
	public interface IScalePrintViewport
	{
		// convert world coordinates to drawing rect coordinates, same idea as EVOpenGLBase.WorldToViewport()
		Point WorldToRect(T3DVector coords, Rectangle rect);
		// print font
		Font TextPrintFont { get; set; }

		// sets the print scale associated with the paper size and bounds.
		// specific to non-orthographic views.
		void SetPrintScale(double printScale, Size paperSize);
		// user defined scale = f(model unit, display unit)
		double UserScale { get; }
		// actual scale = UserScale / PrintScale
		double PrintScale { get; }
		// in degrees
		double ZRotateAngle { get; }
		bool BlackAndWhite { get; set; }
		/// <summary>
		/// Takes the intended colour and returns the colour to print with.
		/// </summary>
		Color CheckPrintColor(Color color);
		bool UseLayerColor { get; set; }
		/// <summary>
		/// Takes the on-screen rectangle, the page margin bounds and a page height as a double.
		/// </summary>
		void SetPrintRegion(Rectangle screenRect, Rectangle marginBounds, double pageHeightmm);
		// save print font before printing
		void SaveTextPrintFont();
		// restore text font after printing
		void RestoreTextPrintFont();
	}
}
