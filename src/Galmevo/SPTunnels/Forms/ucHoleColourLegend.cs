/*
 * Shows a floating legend with one row for each hole type: a circle filled with that type's
 * colour, followed by the type name from DataOwner. Assigning DataOwner shows or hides the window,
 * reads the font size from user data and sizes the window. SetFormSize measures the same layout
 * that OnPaint draws, so both depend on the same Tahoma font size. Key presses are forwarded to
 * the tool manager.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Classes;
using Galmevo.WinForms;


namespace Galmevo.SPTunnels.Forms
{
	/// <summary>
	/// A floating window form for the hole colour legend.
	/// </summary>
	public class ucHoleColourLegend : ucFloating 
	{
		private Galmevo.SPTunnels.Classes.IBaseTunnelOwner _DataOwner;
		private ToolManager _ToolManager;
		private int _FontSize;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ucHoleColourLegend()
		{
		}

		public int FontSize
		{
			get{return _FontSize;}
			set
			{
				// The form is only resized when an owner is set, because the names being measured
				// come from the owner.
				if (FontSize!=value)
				{
					_FontSize=value;
					if (_DataOwner!=null) SetFormSize();
				}
			}
		}

		[Browsable(false)]
		public IBaseTunnelOwner DataOwner 
		{
			get{return _DataOwner;}
			set{
				_DataOwner=value;
				// A null owner hides the legend and skips sizing, since SetFormSize and OnPaint
				// both need the owner's names.
				if (_DataOwner==null) 
				{
					this.Hide();
					return;
				}
				// The legend is shown only when the owner's visibility settings allow it; it is
				// not hidden here otherwise.
				if (_DataOwner.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleColorLegend)) this.Show();
				// Writes the field directly instead of using FontSize, so the form is sized once
				// by the next line rather than twice.
				_FontSize=AppUtils.UserData.asInteger("HoleInfoFontSizeLeft",8);
				SetFormSize();
			}
		}

		[Browsable(false)]
		public ToolManager ToolManager 
		{
			get{return _ToolManager;}
			set{_ToolManager=value;}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);
			// Passes key presses on, so tool shortcuts keep working while the legend has focus.
			if (_ToolManager!=null) _ToolManager.KeyDown(null,e);
		}

		public void SetFormSize()
		{
			SizeF sizeMax=new SizeF();
			using(Graphics graphics=this.CreateGraphics())
			{
				using(Font font=new Font("Tahoma",(float)_FontSize))
				{
					SizeF sizeX=graphics.MeasureString("X",font);
					// The margin is half the height of "X"; OnPaint uses the same margin.
					PointF ptTopLeft=new PointF(sizeX.Height/2,sizeX.Height/2);
					for(int i=0;i<ucSPTHoleTypesPrefs.NUM_HOLE_TYPES;i++)
					{
						string strHoleType=_DataOwner.SPTHoleTypeNames(i);
						SizeF sizeName=graphics.MeasureString(strHoleType,font);
						
						// Row width is the margin plus two "X" widths for the circle column plus
						// the name; with an "X" 8 wide and 12 high and a 50-wide name, the result
						// is 6 + 16 + 50 = 72.
						float fNameWidth=ptTopLeft.X+sizeX.Width*2+sizeName.Width;
						float fNameHeight=ptTopLeft.Y+sizeName.Height;

						sizeMax.Width=System.Math.Max(sizeMax.Width,fNameWidth);
						sizeMax.Height=System.Math.Max(sizeMax.Height,fNameHeight);

						ptTopLeft.Y+=sizeName.Height;
					}
					// Adds one "X" of padding on the right and at the bottom; in the example above
					// the width becomes 72 + 8 = 80.
					sizeMax.Width+=sizeX.Width;
					sizeMax.Height+=sizeX.Height;
				}
				// Truncation drops the fractional pixels of the measured size.
				Size=Size.Truncate(sizeMax);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			if (_DataOwner==null) return;
			using(Font font=new Font("Tahoma",(float)_FontSize))
			{
				SizeF sizeX=e.Graphics.MeasureString("X",font);
				PointF ptTopLeft=new PointF(sizeX.Height/2,sizeX.Height/2);
				// The circle is 70% of the text height, so it fits inside each row.
				RectangleF rectEllipse=new RectangleF(ptTopLeft,new SizeF(sizeX.Height*0.7f,sizeX.Height*0.7f));
				for(int i=0;i<ucSPTHoleTypesPrefs.NUM_HOLE_TYPES;i++)
				{
					using(Brush brushFill=new SolidBrush(_DataOwner.HoleTypeColor[i]))
					{
						e.Graphics.FillEllipse(brushFill,rectEllipse);
					}
					e.Graphics.DrawEllipse(Pens.Black,rectEllipse);
					// Uses white text when the user setting for a black background is on, and
					// black text otherwise.
					e.Graphics.DrawString(_DataOwner.SPTHoleTypeNames(i),font,AppUtils.UserData.asBool("General/BlackBackground",false)?Brushes.White:Brushes.Black,new PointF(ptTopLeft.X+sizeX.Width*2,ptTopLeft.Y));
					ptTopLeft.Y+=sizeX.Height;
					rectEllipse.Offset(0,sizeX.Height);
				}
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucHoleColourLegend));
            this.SuspendLayout();
            // 
            // frmHoleColourLegend
            // 
            this.Name = "frmHoleColourLegend";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

		}
		#endregion	
	}

}
