using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPCommon.Reporting
{
	/// <summary>
	/// A report page that shows a title and a plan view of the blast drawn through the report's
	/// print viewport, with the north indicator when asked for.
	/// </summary>
	public abstract class ViewComponentLinkBase : IPrintable
	{
		protected readonly IScalePrintViewport _Viewport;
		protected readonly SPBlast _Blast;
		protected readonly string _Title;
		protected readonly bool _ShowNorth;

		protected ViewComponentLinkBase( IScalePrintViewport viewport, SPBlast blast, string title, bool showNorth )
		{
			_Viewport = viewport;
			_Blast = blast;
			_Title = title;
			_ShowNorth = showNorth;
		}

		public UserControl PropertyEditorControl { get { return new UserControl(); } }

		public bool CreatesIntersectedBricks { get { return false; } }

		public void AcceptChanges() { }

		public void RejectChanges() { }

		public bool HasPropertyEditor() { return false; }

		public void ShowHelp() { }

		public bool SupportsHelp() { return false; }

		public void Initialize( PrintingSystemBase ps, LinkBase link ) { }

		public void Finalize( PrintingSystemBase ps, LinkBase link ) { }

		public void CreateArea( string areaName, BrickGraphics graph )
		{
			if( areaName.Equals( "Detail" ) ) CreateDetail( graph );
		}

		/// <summary>Draws the view of the blast into the rectangle (pixels of the page image).</summary>
		protected abstract void RenderView( Graphics gr, Rectangle rect );

		private void CreateDetail( BrickGraphics gr )
		{
			gr.PageUnit = DXGraphicsUnit.Pixel;
			SizeF page = gr.ClientPageSize;
			float titleHeight = gr.MeasureString( _Title ?? "" ).Height + 8;
			TextBrick title = gr.DrawString( _Title ?? "", new RectangleF( 0, 0, page.Width, titleHeight ) );
			title.Font = new Font( "Tahoma", 12f, FontStyle.Bold );

			int w = Math.Max( 1, (int)page.Width );
			int h = Math.Max( 1, (int)( page.Height - titleHeight ) );
			Bitmap image = new Bitmap( w, h );
			using( Graphics g = Graphics.FromImage( image ) )
			{
				g.Clear( Color.White );
				// The viewport's print region and scale are in document units (1/300 inch), as the report sets them.
				g.ScaleTransform( 96f / 300f, 96f / 300f );
				Rectangle rect = new Rectangle( 0, 0, w * 300 / 96, h * 300 / 96 );
				if( _Blast != null && _Viewport != null ) RenderView( g, rect );
				g.ResetTransform();
				if( _ShowNorth && _Viewport != null ) frmPrintMgrToolBox.PrintNorth( g, new Rectangle( 10, 10, 100, 100 ), _Viewport );
			}
			gr.DrawImage( image, new RectangleF( 0, titleHeight, w, h ) );
		}
	}

	/// <summary>
	/// Analytics map of the blast: the holes coloured by the given exception (temperature, water
	/// depth, drilling or loading accuracy); the sub mode picks the variant of the exception.
	/// </summary>
	public class AnalyticsViewComponentLink : ViewComponentLinkBase
	{
		private readonly SPHoleException _Exception;
		private readonly int _SubMode;

		public AnalyticsViewComponentLink( IScalePrintViewport viewport, SPBlast blast, string title, SPHoleException exception, int subMode, bool showNorth )
			: base( viewport, blast, title, showNorth )
		{
			_Exception = exception;
			_SubMode = subMode;
		}

		protected override void RenderView( Graphics gr, Rectangle rect )
		{
			// The exceptions colour the holes only while this page renders; the view goes back to none.
			_Blast.SetHoleExceptions( _Exception, -1, _SubMode );
			try
			{
				_Blast.PrintRender( gr, rect, _Viewport, 1f );
			}
			finally
			{
				_Blast.SetHoleExceptions( SPHoleException.None, -1, 0 );
			}
		}
	}

	/// <summary>
	/// Timing calculation map of the blast (timing contours, first movement or burden relief),
	/// drawn over the blast by <see cref="TimingViewEntityOwner"/>.
	/// </summary>
	public class TimingViewComponentLink : ViewComponentLinkBase
	{
		private readonly TimingViewEntityOwner _Owner;

		public TimingViewComponentLink( IScalePrintViewport viewport, SPBlast blast, string title, EVOpenGLControl glControl,
		                                frmTimingCalculation.TimingCalculationMode mode, bool showNorth )
			: base( viewport, blast, title, false )
		{
			// The entity owner draws the north indicator itself.
			_Owner = new TimingViewEntityOwner( blast, glControl, mode, showNorth );
		}

		protected override void RenderView( Graphics gr, Rectangle rect )
		{
			_Owner.PrintRender( gr, rect, _Viewport, 1f );
		}
	}
}
