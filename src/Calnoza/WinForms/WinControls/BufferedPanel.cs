/*
 * Panel that turns on double-buffered, fully user-drawn painting to cut flicker, except in
 * Terminal Server sessions, where both constructors leave the default styles.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Calnoza.WinForms.WinControls
{
	public class BufferedPanel : System.Windows.Forms.Panel
	{
		public BufferedPanel() 
		{
			if (!SystemInformation.TerminalServerSession)
				SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}
		/// <summary>
		/// Designer constructor: adding itself to the container lets the container dispose it with
		/// its other components.
		/// </summary>
		public BufferedPanel(IContainer container)
		{
			// Required for Windows.Forms Class Composition Designer support
			container.Add(this);
			if (!SystemInformation.TerminalServerSession)
				SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}
	}
}
