/*
 * Renders a blast's material quantities as DevExpress text bricks, acting as an IPrintable whose
 * only drawn area is "Detail". Initialize must run before CreateArea, because the page-break
 * helper uses the printing system that Initialize captures. The constructor flag picks one of two
 * layouts. One is a grid with a column for each hole type in use, built from per-hole summaries of
 * explosives, boosters, initiating systems and drilled lengths. The other is a flat list of the
 * blast's consumption items, split into explosives, initiating systems, length-sold initiating
 * systems, drilling and hole counts. Both layouts move a running y in document units, call
 * CheckIncrementY to break pages, and skip any row whose cell-builder returns an empty array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BrickExporters;
using DevExpress.XtraCharts;
using DevExpress.Utils;
using QuateLio;
using Galmevo.RMLibrary;
using Galmevo.CommonDesign;
using Galmevo.WinForms;
using Galmevo.SPCommon.Classes;

namespace Galmevo.SPCommon.Reporting
{
	/// <summary>
	/// Keeps no drawing state between calls apart from the captured printing system, so each
	/// CreateArea("Detail") call rebuilds every summary and row from the blast again.
	/// </summary>
	public class QuantitiesViewComponentLink : IPrintable
	{
		#region Fields

		/// <summary>
		/// Set by Initialize and read only by CheckIncrementY to insert page breaks, so Initialize
		/// must precede any drawing that can reach a page bottom; the attribute keeps it out of
		/// designer serialization.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		private IPrintingSystem _PrintingSystem;

		/// <summary>
		/// Source of the holes, hole type names, hole counts and the consumption list read by both
		/// layouts.
		/// </summary>
		private readonly SPBlast _Blast;
		/// <summary>
		/// True selects the per-hole-type grid, false the flat consumption list; readonly, so the
		/// layout is fixed for the instance's lifetime.
		/// </summary>
		private readonly bool _QuantitiesByHoleType;
		#endregion

		#region Constructor/Destructor

		/// <summary>
		/// Only stores its arguments; no summarising or drawing happens until CreateArea is called.
		/// </summary>
		public QuantitiesViewComponentLink( SPBlast blast, bool quantitiesByHoleType )
		{
			_Blast = blast;
			_QuantitiesByHoleType = quantitiesByHoleType;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns a new empty control on every read; HasPropertyEditor reports false, so the
		/// control carries no settings.
		/// </summary>
		public UserControl PropertyEditorControl
		{
			get { return new UserControl(); }
		}

		public bool CreatesIntersectedBricks
		{
			get { return false; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Nothing to commit or roll back, as there is no property editor and no editable state.
		/// </summary>
		public void AcceptChanges()
		{
		}

		/// <summary>
		/// Only the exact, case-sensitive name "Detail" produces output, so header, footer or any
		/// other area draws nothing; areaName must not be null because Equals is called on it.
		/// </summary>
		public void CreateArea( string areaName, BrickGraphics graph )
		{
			if( areaName.Equals( "Detail" ) ) CreateDetail( graph );
		}

		/// <summary>
		/// Captures the printing system for CheckIncrementY's page breaks; the link argument is not
		/// used.
		/// </summary>
		public void Initialize( PrintingSystemBase ps, LinkBase link )
		{
			_PrintingSystem = ps;
		}

		/// <summary>
		/// Nothing to release; the captured printing system reference is simply kept.
		/// </summary>
		public void Finalize( PrintingSystemBase ps, LinkBase link )
		{
		}

		public bool HasPropertyEditor()
		{
			return false;
		}

		public void RejectChanges()
		{
		}

		/// <summary>
		/// Does nothing, in line with SupportsHelp returning false.
		/// </summary>
		public void ShowHelp()
		{
		}

		public bool SupportsHelp()
		{
			return false;
		}

		/// <summary>
		/// Dispatches on the constructor flag; whichever branch runs draws the whole detail area in
		/// a single pass.
		/// </summary>
		private void CreateDetail( BrickGraphics graph )
		{
			if( _QuantitiesByHoleType ) CreateDetailByHoleType( graph );
			else CreateDetailQuantities( graph );
		}

		/// <summary>
		/// Draws a title, then four grids (explosives, boosters, initiating systems, drilling) and
		/// a hole summary. Each grid has an item column of width largeCellWidth followed by one
		/// cellWidth column per hole type that has at least one hole. Grid rows are two line
		/// heights tall so a cell can hold a hole count above a quantity.
		/// </summary>
		private void CreateDetailByHoleType( BrickGraphics gr )
		{
			// Document units are 1/300 inch; switching to them makes the page size, the MM helper
			// and the pixel-based row height all agree on one unit.
			gr.PageUnit = DXGraphicsUnit.Document;
			SizeF pageSize = gr.ClientPageSize;
			// drawRect is the current page's window; CheckIncrementY shifts it down one page
			// height on each break, so y is always measured against it.
			RectangleF drawRect = new RectangleF( new PointF( 0 , 0 ) , pageSize );

			// sort out defaults
			gr.Font = BlastIqBlastReportManager._FrontPageTableFont;
			PaddingInfo padding = new PaddingInfo( 5 , 3 , 0 , 0 );

			// form an array of string such that all content is included
			RMConsumption consumption = _Blast.Consumption;
			float cellWidth = MM( 30 );
			// The item column takes a third of the page width, floored to whole units; for a page
			// 2000 units wide it is 666.
			float largeCellWidth = (float)Math.Floor( drawRect.Width / 3 );
			float tab0 = drawRect.Left;
			float tab1 = tab0 + largeCellWidth;
			// Row height for every ordinary row: 25 pixels converted into document units.
			float lineHeightDoc = GraphicsUnitConverter.Convert( 25 , GraphicsUnit.Pixel , GraphicsUnit.Document );
			float y = drawRect.Top;

			// The caller's string format is saved and restored after the hole summary; everything
			// drawn in between defaults to centred text unless a brick overrides it.
			BrickStringFormat prevStringFormat = gr.StringFormat;
			BrickStringFormat sf = new BrickStringFormat( StringAlignment.Center , StringAlignment.Center );
			gr.StringFormat = sf;

			// Full-width title band MM(13) tall, after which y moves past it.
			TextBrick tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeading5 , BlastIqBlastReportManager.COLOR_GALMEVO_NAVY , new RectangleF( tab0 , y , drawRect.Width , MM( 13 ) ) , BorderSide.None );
			tb.Font = BlastIqBlastReportManager._ViewHeadingFont;
			tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			y += MM( 13 );

			// NBCC Quantities by Hole Type
			Dictionary<CountHoleTypes , int>[] countHoles = new Dictionary<CountHoleTypes , int>[CDDefinitions.MAX_HOLE_TYPES];
			bool[] usedHoleType = new bool[CDDefinitions.MAX_HOLE_TYPES];
			// Shared column cursor: reset to the first hole-type column at each row start and
			// advanced one cellWidth per used type.
			float xx;

			// Local function capturing gr, tb, y, xx and both arrays; it draws one summary row at
			// the current y but does not advance y, so every call is followed by y +=
			// lineHeightDoc. Values are taken only for used types, in the same order as the
			// heading row, so the cells line up under their hole type names.
			void OutputHoleCountLine( string heading , CountHoleTypes ev )
			{
				tb = gr.DrawString( heading , new RectangleF( tab0 , y , largeCellWidth , lineHeightDoc ) );
				tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
				tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
				xx = tab0 + largeCellWidth;
				for( int i = 0 ; i < CDDefinitions.MAX_HOLE_TYPES ; i++ )
				{
					if( usedHoleType[i] )
					{
						tb = gr.DrawString( countHoles[i][ev].ToString() , new RectangleF( xx , y , cellWidth , lineHeightDoc ) );
						tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
						xx += cellWidth;
					}
				}
			}

			// HOLE COUNT
			for( int i = 0 ; i < CDDefinitions.MAX_HOLE_TYPES ; i++ )
			{
				// Counts for type i come from the SPHole holes of that type; the used flag is set
				// when any hole of the blast has type i.
				countHoles[i] = _Blast.CountHoles( _Blast.Holes().OfType<SPHole>().Where( x => x.HoleType == i ) );
				usedHoleType[i] = _Blast.Holes().Any( x => x.HoleType == i );
			}
			// A page check before each section band gives the band room for at least one row on
			// the current page.
			CheckIncrementY( ref y , lineHeightDoc , pageSize , ref drawRect );
			// EXPLOSIVES :: shared.xaml
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingExplosives , new RectangleF( tab0 , y , drawRect.Width , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableHeadingFont;
			tb.ForeColor = Color.White;
			tb.BackColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
			tb.BorderColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			// Each section band is followed by a 5 unit gap before its column headings.
			y += lineHeightDoc + 5; //SHARED

			// EXPLOSIVES :: shared.xaml
			xx = tab0 + largeCellWidth;
			for (int i = 0; i < CDDefinitions.MAX_HOLE_TYPES; i++)
			{
				if (usedHoleType[i])
				{
					tb = gr.DrawString( _Blast.HoleTypeNames[i] , new RectangleF( xx , y , cellWidth , lineHeightDoc ) );
					tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
					tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
					xx += cellWidth;
				}
			}

			y += lineHeightDoc;
			// One entry per explosive GRID, each a list holding one record per hole type in id
			// order, so holeTypes[i] below is the record for type i.
			Dictionary<string , List<HoleTypeSummaryRecord>> holeCollection = MakeHoleTypeExplosivesSummary();

			// Put out grid contents for this section - hole type by hole type
			foreach (List<HoleTypeSummaryRecord> holeTypes in holeCollection.Values)
			{
				// Every list is filled with non-null records, so this yields the type 0 record;
				// all records of a list share the itemName that labels the row.
				HoleTypeSummaryRecord item = holeTypes.FirstOrDefault( x => x != null );
				if (item != null)
				{
					tb = gr.DrawString(
						 item.itemName ,
						 new RectangleF( tab0 , y , largeCellWidth , lineHeightDoc * 2 ) );
					tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
					tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;

					xx = tab0 + largeCellWidth;
					for (int i = 0; i < CDDefinitions.MAX_HOLE_TYPES; i++)
					{
						if (usedHoleType[i])
						{
							// A type with no holes for this item gets an empty cell. Otherwise the
							// cell holds the hole count, a line break, then the quantity formatted
							// with N0 and its unit; for example, numHoles 3 puts "3" above the
							// quantity text.
							string val1 = UnitsMgr.DisplayStrWithUnits( holeTypes[i].quantity , holeTypes[i].unitType , "N0" );
							string val2 = holeTypes[i].numHoles <= 0 ? "" : holeTypes[i].numHoles + System.Environment.NewLine + val1;
							tb = gr.DrawString( val2 , new RectangleF( xx , y , cellWidth , lineHeightDoc * 2 ) );
							tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
							xx += cellWidth;
						}
					}
					// Advance by the double row height used for these two-line cells.
					y += lineHeightDoc * 2;
				}
			}
			// Boosters repeat the explosives layout; rows key on the primer GRID and the
			// quantities are primer counts.
			CheckIncrementY( ref y , lineHeightDoc , pageSize , ref drawRect );
			// BOOSTERS :: shared.xaml
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingBoosters , new RectangleF( tab0 , y , drawRect.Width , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableHeadingFont;
			tb.ForeColor = Color.White;
			tb.BackColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
			tb.BorderColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			y += lineHeightDoc + 5; //SHARED

			// BOOSTERS :: shared.xaml
			xx = tab0 + largeCellWidth;
			for (int i = 0; i < CDDefinitions.MAX_HOLE_TYPES; i++)
			{
				if (usedHoleType[i])
				{
					tb = gr.DrawString( _Blast.HoleTypeNames[i] , new RectangleF( xx , y , cellWidth , lineHeightDoc ) );
					tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
					tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
					xx += cellWidth;
				}
			}

			y += lineHeightDoc;
			holeCollection = MakeHoleTypeBoostersSummary();

			// Put out grid contents for this section - hole type by hole type
			foreach (List<HoleTypeSummaryRecord> holeTypes in holeCollection.Values)
			{
				HoleTypeSummaryRecord item = holeTypes.FirstOrDefault( x => x != null );
				if (item != null)
				{
					tb = gr.DrawString(
						 item.itemName ,
						 new RectangleF( tab0 , y , largeCellWidth , lineHeightDoc * 2 ) );
					tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
					tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;

					xx = tab0 + largeCellWidth;
					for (int i = 0; i < CDDefinitions.MAX_HOLE_TYPES; i++)
					{
						if (usedHoleType[i])
						{
							string val1 = UnitsMgr.DisplayStrWithUnits( holeTypes[i].quantity , holeTypes[i].unitType , "N0" );
							string val2 = holeTypes[i].numHoles <= 0 ? "" : holeTypes[i].numHoles + System.Environment.NewLine + val1;
							tb = gr.DrawString( val2 , new RectangleF( xx , y , cellWidth , lineHeightDoc * 2 ) );
							tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
							xx += cellWidth;
						}
					}
					y += lineHeightDoc * 2;
				}
			}
			// Initiating systems repeat the same layout; rows key on the chosen leg's GRID,
			// quantity counts initiation points, and numHoles counts holes.
			CheckIncrementY( ref y , lineHeightDoc , pageSize , ref drawRect );
			// INITIALISING SYSTEMS :: shared.xaml
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingInitSys , new RectangleF( tab0 , y , drawRect.Width , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableHeadingFont;
			tb.ForeColor = Color.White;
			tb.BackColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
			tb.BorderColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			y += lineHeightDoc + 5; //SHARED

			// INITIALISING SYSTEMS :: ViewFrontPageComponent.cs
			xx = tab0 + largeCellWidth;
			for (int i = 0; i < CDDefinitions.MAX_HOLE_TYPES; i++)
			{
				if (usedHoleType[i])
				{
					tb = gr.DrawString( _Blast.HoleTypeNames[i] , new RectangleF( xx , y , cellWidth , lineHeightDoc ) );
					tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
					tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
					xx += cellWidth;
				}
			}

			y += lineHeightDoc;
			holeCollection = MakeHoleTypeInitiatorSummary();

			// Put out grid contents for this section - hole type by hole type
			foreach (List<HoleTypeSummaryRecord> holeTypes in holeCollection.Values)
			{
				HoleTypeSummaryRecord item = holeTypes.FirstOrDefault( x => x != null );
				if (item != null)
				{
					tb = gr.DrawString(
						 item.itemName ,
						 new RectangleF( tab0 , y , largeCellWidth , lineHeightDoc * 2 ) );
					tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
					tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;

					xx = tab0 + largeCellWidth;
					for (int i = 0; i < CDDefinitions.MAX_HOLE_TYPES; i++)
					{
						if (usedHoleType[i])
						{
							string val1 = UnitsMgr.DisplayStrWithUnits( holeTypes[i].quantity , holeTypes[i].unitType , "N0" );
							string val2 = holeTypes[i].numHoles <= 0 ? "" : holeTypes[i].numHoles + System.Environment.NewLine + val1;
							tb = gr.DrawString( val2 , new RectangleF( xx , y , cellWidth , lineHeightDoc * 2 ) );
							tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
							xx += cellWidth;
						}
					}
					y += lineHeightDoc * 2;
				}
			}
			// Drilling rows are keyed by the displayed diameter; each cell shows the hole count
			// and the summed hole length for that type.
			CheckIncrementY( ref y , lineHeightDoc , pageSize , ref drawRect );
			// DRILLING :: shared.xaml
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingDrilling , new RectangleF( tab0 , y , drawRect.Width , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableHeadingFont;
			tb.ForeColor = Color.White;
			tb.BackColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
			tb.BorderColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			y += lineHeightDoc + 5; //SHARED

			// DRILLING :: ViewFrontPageComponent.cs
			xx = tab0 + largeCellWidth;
			for (int i = 0; i < CDDefinitions.MAX_HOLE_TYPES; i++)
			{
				if (usedHoleType[i])
				{
					tb = gr.DrawString( _Blast.HoleTypeNames[i] , new RectangleF( xx , y , cellWidth , lineHeightDoc ) );
					tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
					tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
					xx += cellWidth;
				}
			}

			y += lineHeightDoc;
			holeCollection = MakeHoleTypeDrillingSummary();
			// Put out grid contents for this section - hole type by hole type
			foreach (var holeTypes in holeCollection.Values)
			{
				var item = holeTypes.FirstOrDefault( x => x != null );
				if (item != null)
				{
					// The row label is the first-seen hole's numeric diameter held in sortable,
					// reformatted with the DIAMETER number format.
					tb = gr.DrawString(
						 UnitsMgr.DisplayStrWithUnits( item.sortable , UnitType.Diameter , UIEditControlsMgr.UINumberFormat( "DIAMETER" ) ) ,
						 new RectangleF( tab0 , y , largeCellWidth , lineHeightDoc * 2 ) );
					tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
					tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;

					xx = tab0 + largeCellWidth;
					for (int i = 0; i < CDDefinitions.MAX_HOLE_TYPES; i++)
					{
						if (usedHoleType[i])
						{
							// Here the quantity is always shown as a length, whatever unitType the
							// record holds.
							string val1 = UnitsMgr.DisplayStrWithUnits( holeTypes[i].quantity , UnitType.Length , "N0" );
							string val2 = holeTypes[i].numHoles <= 0 ? "" : holeTypes[i].numHoles + System.Environment.NewLine + val1;
							tb = gr.DrawString( val2 , new RectangleF( xx , y , cellWidth , lineHeightDoc * 2 ) );
							tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
							xx += cellWidth;
						}
					}
					y += lineHeightDoc * 2;
				}
			}

			// The hole summary is drawn between BeginUnionRect and EndUnionRect, which must stay
			// paired; the second page check runs inside that bracket.
			CheckIncrementY( ref y , lineHeightDoc , pageSize , ref drawRect );
			// HOLE SUMMARY
			gr.BeginUnionRect();
			CheckIncrementY( ref y , lineHeightDoc , pageSize , ref drawRect );
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingHoleSummary , new RectangleF( tab0 , y , drawRect.Width , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableHeadingFont;
			tb.ForeColor = Color.White;
			tb.BackColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
			tb.BorderColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
			tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			y += lineHeightDoc + 5; //SHARED
																		// HOLE SUMMARY
			xx = tab0 + largeCellWidth;
			for (int i = 0; i < CDDefinitions.MAX_HOLE_TYPES; i++)
			{
				if (usedHoleType[i])
				{
					tb = gr.DrawString( _Blast.HoleTypeNames[i] , new RectangleF( xx , y , cellWidth , lineHeightDoc ) );
					tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
					tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
					xx += cellWidth;
				}
			}

			y += lineHeightDoc;
			// Eight one-line rows, each a label in the item column followed by counts for the used
			// hole types; within the block a further page check is made only before the
			// not-drilled row.
			OutputHoleCountLine( Galmevo.SPCommon.Properties.StrResources.stEBSFullTitle , CountHoleTypes.nIkon );
			y += lineHeightDoc;
			OutputHoleCountLine( Galmevo.SPCommon.Properties.StrResources.stOther , CountHoleTypes.nOther );
			y += lineHeightDoc;
			OutputHoleCountLine( Galmevo.SPCommon.Properties.StrResources.stMisfire , CountHoleTypes.nPotentialMisfire );
			y += lineHeightDoc;
			OutputHoleCountLine( Galmevo.SPCommon.Properties.StrResources.stNotConnected , CountHoleTypes.nNotConn );
			y += lineHeightDoc;
			OutputHoleCountLine( Galmevo.SPCommon.Properties.StrResources.stRedrillOf , CountHoleTypes.nRedrillOf );
			y += lineHeightDoc;
			OutputHoleCountLine( Galmevo.SPCommon.Properties.StrResources.stAbandoned , CountHoleTypes.nAbandoned );
			y += lineHeightDoc;
			CheckIncrementY( ref y , lineHeightDoc , pageSize , ref drawRect );
			OutputHoleCountLine( Galmevo.SPCommon.Properties.StrResources.stNotDrilled , CountHoleTypes.nNotDrilled );
			y += lineHeightDoc;
			OutputHoleCountLine( Galmevo.SPCommon.Properties.StrResources.stTotalHoles , CountHoleTypes.nHoles );
			y += lineHeightDoc;
			// Closes the union opened before the summary, then restores the string format saved at
			// the start.
			gr.EndUnionRect();
			gr.StringFormat = prevStringFormat;
		}

		/// <summary>
		/// Draws the flat layout: title, explosives in 7 columns, initiating systems grouped by
		/// delay in 4 columns, length-sold initiating systems, drilling by diameter, and a
		/// two-column hole summary. Column widths are recomputed per section from the page width,
		/// and tab0 is 0, so pageSize.Width is also the right edge.
		/// </summary>
		private void CreateDetailQuantities( BrickGraphics gr )
		{
			gr.PageUnit = DXGraphicsUnit.Document;
			SizeF pageSize = gr.ClientPageSize;

			RectangleF drawRect = new RectangleF( new PointF( 0 , 0 ) , pageSize );

			// sort out defaults
			gr.Font = BlastIqBlastReportManager._FrontPageTableFont;
			PaddingInfo padding = new PaddingInfo( 5 , 3 , 0 , 0 );

			// form an array of string such that all content is included
			RMConsumption consumption = _Blast.Consumption;
			float cellWidth = MM( 30 );
			float largeCellWidth = (float)Math.Floor( drawRect.Width / 3 );
			float tab0 = drawRect.Left;
			float tab1 = tab0 + largeCellWidth;
			float lineHeightDoc = GraphicsUnitConverter.Convert( 25 , GraphicsUnit.Pixel , GraphicsUnit.Document );
			float y = drawRect.Top;

			BrickStringFormat prevStringFormat = gr.StringFormat;
			BrickStringFormat sf = new BrickStringFormat( StringAlignment.Center , StringAlignment.Center );
			gr.StringFormat = sf;

			TextBrick tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeading4 , BlastIqBlastReportManager.COLOR_GALMEVO_NAVY , new RectangleF( tab0 , y , drawRect.Width , MM( 13 ) ) , BorderSide.None );
			tb.Font = BlastIqBlastReportManager._ViewHeadingFont;
			tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			y += MM( 13 );

			//	EXPLOSIVES :: shared.xaml
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingExplosives , new RectangleF( tab0 , y , drawRect.Width , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableHeadingFont;
			tb.ForeColor = Color.White;
			tb.BackColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
			tb.BorderColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			y += lineHeightDoc + 5; //SHARED
			// Seven equal columns floored to whole units, so for a 2100 unit page cellWidth is
			// 300. The last column is given pageSize.Width - 6 * cellWidth so that it absorbs any
			// remainder.
			cellWidth = (float)Math.Floor( drawRect.Width / 7 );
			//	EXPLOSIVES :: ViewFrontPageComponent.cs
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingName , new RectangleF( tab0 + (0 * cellWidth) , y , cellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingType , new RectangleF( tab0 + (1 * cellWidth) , y , cellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			// Unit-bearing headings append UnitsMgr's current unit string to match the converted
			// row values; the density heading carries a fixed g/cm³ label instead.
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingDimensions + " (" + UnitsMgr.UnitStr( UnitType.Diameter ) + ")" , new RectangleF( tab0 + (2 * cellWidth) , y , cellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingDensity + " (g/cm³)" , new RectangleF( tab0 + (3 * cellWidth) , y , cellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingWeight + " (" + UnitsMgr.UnitStr( UnitType.DeckWeight ) + ")" , new RectangleF( tab0 + (4 * cellWidth) , y , cellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingItemCount + " (No.)" , new RectangleF( tab0 + (5 * cellWidth) , y , cellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingVolume + " (" + UnitsMgr.UnitStr( UnitType.Volume ) + ")" , new RectangleF( tab0 + (6 * cellWidth) , y , pageSize.Width - (6 * cellWidth) , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;

			y += lineHeightDoc;
			string prevName = "";
			// Only items whose resource is an explosive, sorted by ResourceString; items whose
			// explosive type has no row mapping return an empty array and are left out.
			foreach (var con in consumption.Consumption.Values
				.Where( x => !(x.Resource is null) && x.Resource is ExplResource )
				.OrderBy( x => x.ResourceString ))
			{
				//	Name , Type Dimensions(mm) Density (g/cm3) Weight (kg) Item Count Volume (l)

				string[] qry = ExplosivesQuantitiesRowFromType( con );
				if (qry.Length > 0)
				{
					for (int i = 0; i < qry.Length; i++)
					{
						// The last cell stretches to the page's right edge. The first cell is
						// near-aligned with padding so that names read from the left.
						tb = gr.DrawString( qry[i] , new RectangleF( tab0 + (i * cellWidth) , y , (i == (qry.Length - 1) ? pageSize.Width - ((qry.Length - 1) * cellWidth) : cellWidth) , lineHeightDoc ) );
						tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
						if (i == 0)
						{
							tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Near;
							tb.Padding = padding;
						}
					}
					y += lineHeightDoc;
				}
			}
			CheckIncrementY( ref y , lineHeightDoc , pageSize , ref drawRect );
			// DETONATORS :: shared.xaml
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingInitSys , new RectangleF( tab0 , y , drawRect.Width , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableHeadingFont;
			tb.ForeColor = Color.White;
			tb.BackColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
			tb.BorderColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			y += lineHeightDoc + 5; //SHARED
			// Four floored columns, kept for this section and the next two.
			cellWidth = (float)Math.Floor( drawRect.Width / 4 );
			CheckIncrementY( ref y , lineHeightDoc , pageSize , ref drawRect );
			// DETONATORS :: ViewFrontPageComponent.cs
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingName , new RectangleF( tab0 + (0 * cellWidth) , y , cellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingDelay , new RectangleF( tab0 + (1 * cellWidth) , y , cellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingLeadLength + " (" + UnitsMgr.UnitStr( UnitType.Length ) + ")" , new RectangleF( tab0 + (2 * cellWidth) , y , cellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingItemCount + " (no.)" , new RectangleF( tab0 + (3 * cellWidth) , y , cellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			y += lineHeightDoc;
			prevName = "";

			// forceDisplayOfDelay marks that a group row has already shown the name and delay for
			// the current GRID, so item rows draw from column 2 only. prevDelayParams keeps that
			// group row so its first two cells can be repeated at the top of a new page.
			bool forceDisplayOfDelay = false;
			string[] prevDelayParams = null;
			// Initiating system items not sold by length, sorted by resource name, then Nom1, then
			// unit length.
			foreach (ConsumptionItem con in consumption.Consumption.Values
				.Where( x => !(x.Resource is null) && x.Resource is ISResource && !(x.Resource as ISResource).SoldByLength() )			// only non length matters
				.OrderBy( x => x.Resource.Name )
				.ThenBy( x => (x.Resource as ISResource).Nom1 )
				.ThenBy( x => (x.Resource as ISResource).UnitLength ))
			{
				ISResource res = con.Resource as ISResource;
				// For items sold in lengths, a group row is emitted whenever the GRID differs from
				// the previous group's. It holds the name, Nom1/DelayNum, the all-lengths label,
				// and the quantity summed over every initiating system item with that GRID.
				if (res.SoldInLengths())
				{
					string newName = res.GetGRID();
					if (newName != prevName)
					{
						prevDelayParams = InitSysQuantitiesRowFromType( consumption , con );
						if (prevDelayParams.Length > 0)
						{
							CheckIncrementY( ref y , lineHeightDoc , pageSize , ref drawRect );
							for (int i = 0; i < prevDelayParams.Length; i++)
							{
								tb = gr.DrawString( prevDelayParams[i] , new RectangleF( tab0 + (i * cellWidth) , y , cellWidth , lineHeightDoc ) );
								tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
								if (i == 0)
								{
									tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Near;
									tb.Padding = padding;
								}
							}
							y += lineHeightDoc;
							prevName = newName;
							forceDisplayOfDelay = true;
						}
					}
				}
				else
				{
					// Other items clear the group state, so their rows draw every one of their own
					// cells and nothing is repeated after a page break.
					prevDelayParams = null;
					forceDisplayOfDelay = false;
				}

				// Example: two items sharing a GRID, with leg lengths 5.0 and 7.5 and quantities
				// 10 and 4, give a group row ending in 14, then two rows showing only the leg
				// length and count in columns 2 and 3.
				string[] qry = InitSysQuantitiesRowFromType( con );		// the leg length item
				if (qry.Length > 0)
				{
					// A true result means y now sits at the top of a new page, so the group's name
					// and delay cells (indices 0 and 1 only) are redrawn there to keep the
					// continued rows labelled.
					if (CheckIncrementY( ref y , lineHeightDoc , pageSize , ref drawRect ) && prevDelayParams != null && prevDelayParams.Length > 0)
					{
						// show the delay param on the next page
						for (int i = 0; i < 2; i++)
						{
							tb = gr.DrawString( prevDelayParams[i] , new RectangleF( tab0 + (i * cellWidth) , y , cellWidth , lineHeightDoc ) );
							tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
							if (i == 0)
							{
								tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Near;
								tb.Padding = padding;
							}
						}
					}
					// Starts at column 2 while a group row is active, so name and delay are not
					// repeated on every leg row.
					for (int i = forceDisplayOfDelay ? 2 : 0 ; i < qry.Length; i++)
					{
						//	Delay  Leg Length (m)  Item Count
						tb = gr.DrawString( qry[i] , new RectangleF( tab0 + (i * cellWidth) , y , cellWidth , lineHeightDoc ) );
						if (i == 0)
						{
							tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Near;
							tb.Padding = padding;
						}
					}
					y += lineHeightDoc;
				}
			}

			// The next section lists initiating systems sold by length, sorted by resource name,
			// under a name heading and a total-length heading.
			CheckIncrementY( ref y , lineHeightDoc , pageSize , ref drawRect );
			// OFFROW DETONATORS :: shared.xaml
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingInitSysByLength , new RectangleF( tab0 , y , drawRect.Width , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableHeadingFont;
			tb.ForeColor = Color.White;
			tb.BackColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
			tb.BorderColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			y += lineHeightDoc + 5; //SHARED
			cellWidth = (float)Math.Floor( drawRect.Width / 4 );
			CheckIncrementY( ref y , lineHeightDoc , pageSize , ref drawRect );
			// OFFROW DETONATORS :: ViewFrontPageComponent.cs
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingName , new RectangleF( tab0 + (0 * cellWidth) , y , cellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingTotalLength + " (" + UnitsMgr.UnitStr( UnitType.Length ) + ")" , new RectangleF( tab0 + (1 * cellWidth) , y , cellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			y += lineHeightDoc;
			foreach (ConsumptionItem con in consumption.Consumption.Values
				.Where( x => !(x.Resource is null) && x.Resource is ISResource && (x.Resource as ISResource).SoldByLength())
				.OrderBy( x => x.Resource.Name ))
			{
				//	Name  Leg Lengths (m)
				ISResource res = con.Resource as ISResource;
				string[] qry = InitSysQuantitiesRowFromType( con );
				if (qry.Length > 0)
				{
					CheckIncrementY( ref y , lineHeightDoc , pageSize , ref drawRect );
					for (int i = 0; i < qry.Length; i++)
					{
						tb = gr.DrawString( qry[i] , new RectangleF( tab0 + (i * cellWidth) , y , cellWidth , lineHeightDoc ) );
						tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
						if (i == 0)
						{
							tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Near;
							tb.Padding = padding;
						}
					}
					y += lineHeightDoc;
				}
			}

			CheckIncrementY( ref y , lineHeightDoc , pageSize , ref drawRect );
			// DRILLING :: shared.xaml
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingDrilling , new RectangleF( tab0 , y , drawRect.Width , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableHeadingFont;
			tb.ForeColor = Color.White;
			tb.BackColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
			tb.BorderColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			y += lineHeightDoc + 5; //SHARED
			CheckIncrementY( ref y , lineHeightDoc , pageSize , ref drawRect );
			// DRILLING :: ViewFrontPageComponent.cs
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingDiameter + "(" + UnitsMgr.UnitStr( UnitType.Diameter ) + ")" , new RectangleF( tab0 + (0 * cellWidth) , y , cellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			// The ?? guards against a null resource string for the number-of-holes heading.
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingNoHoles ?? "", new RectangleF( tab0 + (1 * cellWidth) , y , cellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingLength + " (" + UnitsMgr.UnitStr( UnitType.Length ) + ")" , new RectangleF( tab0 + (2 * cellWidth) , y , cellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			y += lineHeightDoc;
			// Consumption items without a resource are the drilling entries: one row per item,
			// sorted by drill diameter, showing diameter, hole count and drilled quantity.
			foreach (ConsumptionItem con in consumption.Consumption.Values
				.Where( x => x.Resource == null )
				.OrderBy( x => x.DrillDiameter ))
			{
				string[] qry = DrillingQuantitiesRowFromType( con );
				if (qry.Length > 0)
				{
					//	Diameter (mm)  Metres Drilled
					for (int i = 0; i < qry.Length; i++)
					{
						CheckIncrementY( ref y , lineHeightDoc , pageSize , ref drawRect );
						tb = gr.DrawString( qry[i] , new RectangleF( tab0 + (i * cellWidth) , y , cellWidth , lineHeightDoc ) );
						tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
						tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
					}
					y += lineHeightDoc;
				}
			}

			CheckIncrementY( ref y , lineHeightDoc , pageSize , ref drawRect );
			// HOLE SUMMARY
			gr.BeginUnionRect();
			CheckIncrementY( ref y , lineHeightDoc , pageSize , ref drawRect );
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stBlastIqReportHeadingHoleSummary , new RectangleF( tab0 , y , drawRect.Width , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableHeadingFont;
			tb.ForeColor = Color.White;
			tb.BackColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
			tb.BorderColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
			tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
			tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			y += lineHeightDoc + 5; //SHARED
			// Counts cover the whole blast, not each hole type.
			Dictionary<CountHoleTypes , int> countHoles = _Blast.CountHoles();
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stEBSFullTitle , new RectangleF( tab0 , y , largeCellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb = gr.DrawString( countHoles[CountHoleTypes.nIkon].ToString() , new RectangleF( tab1 , y , largeCellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			y += lineHeightDoc;
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stOther , new RectangleF( tab0 , y , largeCellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			// The other-holes row subtracts the nIkon count from nOther; for example, nOther 40
			// and nIkon 12 display 28.
			tb = gr.DrawString( (countHoles[CountHoleTypes.nOther] - countHoles[CountHoleTypes.nIkon]).ToString() , new RectangleF( tab1 , y , largeCellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			y += lineHeightDoc;
			// This layout has a dummy-holes row, which the per-hole-type summary does not.
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stDummy , new RectangleF( tab0 , y , largeCellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb = gr.DrawString( countHoles[CountHoleTypes.nDummy].ToString() , new RectangleF( tab1 , y , largeCellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			y += lineHeightDoc;
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stMisfire , new RectangleF( tab0 , y , largeCellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb = gr.DrawString( countHoles[CountHoleTypes.nPotentialMisfire].ToString() , new RectangleF( tab1 , y , largeCellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			y += lineHeightDoc;
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stNotConnected , new RectangleF( tab0 , y , largeCellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb = gr.DrawString( countHoles[CountHoleTypes.nNotConn].ToString() , new RectangleF( tab1 , y , largeCellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			y += lineHeightDoc;
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stRedrillOf , new RectangleF( tab0 , y , largeCellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb = gr.DrawString( countHoles[CountHoleTypes.nRedrillOf].ToString() , new RectangleF( tab1 , y , largeCellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			y += lineHeightDoc;
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stAbandoned , new RectangleF( tab0 , y , largeCellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb = gr.DrawString( countHoles[CountHoleTypes.nAbandoned].ToString() , new RectangleF( tab1 , y , largeCellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			y += lineHeightDoc;
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stNotDrilled , new RectangleF( tab0 , y , largeCellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb = gr.DrawString( countHoles[CountHoleTypes.nNotDrilled].ToString() , new RectangleF( tab1 , y , largeCellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			y += lineHeightDoc;
			tb = gr.DrawString( Galmevo.SPCommon.Properties.StrResources.stTotalHoles , new RectangleF( tab0 , y , largeCellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			tb = gr.DrawString( countHoles[CountHoleTypes.nHoles].ToString() , new RectangleF( tab1 , y , largeCellWidth , lineHeightDoc ) );
			tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
			y += lineHeightDoc;
			gr.EndUnionRect();
			gr.StringFormat = prevStringFormat;
		}
		#endregion

		#region Utility routines

		/// <summary>
		/// Millimetres to document units (1/300 inch): 25.4 mm gives 300, so MM(13) is about 153.5
		/// and MM(30) about 354.3.
		/// </summary>
		public static float MM( float mm )
		{
			return GraphicsUnitConverter.Convert( mm , GraphicsUnit.Millimeter , GraphicsUnit.Document );
		}

		/// <summary>
		/// Makes sure a row of height inc fits above drawRect.Bottom. If it does not, the method
		/// inserts a page break at the old bottom, shifts drawRect down one page height, moves y to
		/// the new top and returns true so callers can repeat context. Example: with page height
		/// 3000, drawRect from 0 to 3000, y 2950 and inc 75, 3025 exceeds 3000, so the break goes
		/// in at 3000, drawRect becomes 3000 to 6000 and y becomes 3000.
		/// </summary>
		private bool CheckIncrementY( ref float y , float inc , SizeF pageSize , ref RectangleF drawRect )
		{
			if (y + inc > drawRect.Bottom)
			{
				// start a new page
				_PrintingSystem.InsertPageBreak( drawRect.Bottom );
				drawRect.Offset( 0 , pageSize.Height );
				y = drawRect.Top;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Tests the resource kind in order. Explosive and initiating system resources give
		/// PackName. No resource gives the drill label plus the formatted drill diameter. Custom
		/// and extra resources give Name, and anything else gives an empty string.
		/// </summary>
		private string QuantitiesNameFromType( ConsumptionItem con )
		{
			//	Hole (mm)  Collar (mm)  Toe (mm)  Length (m)	    Length (ft) Metres Drilled	Feet Drilled
			//	200        25	         5	       50.0	        164 ft 0.8"	 50.000	            164.042

			BaseResource res = con.Resource;

			ExplResource er = res as ExplResource;
			if (er != null) return (er).PackName;

			ISResource ir = res as ISResource;
			if (ir != null) return (ir).PackName;

			if (res == null)
			{
				return Galmevo.RMLibrary.Properties.StrResources.stDrill
				 + " "
				 + UnitsMgr.DisplayStrWithUnits( con.DrillDiameter , UnitType.Diameter , UIEditControlsMgr.UINumberFormat( "DIAMETER" ) );
			}

			CustomResource cr = res as CustomResource;
			if (cr != null) return (cr).Name;

			ExtraResource er2 = res as ExtraResource;
			if (er2 != null) return (er2).Name;

			return "";
		}

		// FC1043 - edit none trunk drive systems. This function is never called if they are trunk driven
		// this is the unfiltered legacy code
		private string[] InitSysQuantitiesRowFromType( RMConsumption consumption , ConsumptionItem con )
		{
			// for efficiency, this function is called after an ISResource is found. ie the Resource cannot be null 
			if (!(con.Resource is ISResource res))
			{
				// leave in place to be safe, no matter what this cannot occur
				return new string[] { };
			}

			// could have multiple lines for given delay
			// each line may be quantity fixed or flexible. flexible lines are of no consequence
			// legacy code has hardwired that flex items are index zero. It also allows all flex items to be added in
			// there are two situations 
			// (1) Legacy behaviour: the req line is a fixed delay line
			//     a. lump together all non length dependent items (IE the each of field is fixed not the unit)
			//	 b. show lengths and their quantities separately
			// (2) All lines could well be driven by length. Show lengths and their quantities separately
			// so the FIRST call is the only one
			string selectorRid = res.GetGRID(); // grid only contains Nominal and position info

			// Sums Quantity over every initiating system item sharing this GRID, including ones
			// sold by length, and casts the total to int; quantities 10 and 4 give 14.
			int sum = (int)consumption.Consumption.Values
					 .Where( x => !(x.Resource is null) && x.Resource is ISResource && x.Resource.GetGRID() == selectorRid ).Sum( x => x.Quantity );

			// A four-cell group row: the all-lengths label takes the leg-length column and the sum
			// takes the count column.
			string[] output = new string[] {
					res.Name ,
					string.Format( "{0}/{1}", res.Nom1, res.DelayNum )  ,
					Galmevo.SPCommon.Properties.StrResources.stAll ,
					sum.ToString()} ;
			return output;
		}

		private string[] InitSysQuantitiesRowFromType( ConsumptionItem con )
		{
			//	Name	Delay	Leg Length (m)	Item Count
			//	ED1B 0.25	0.25 m	2

			//	Leg Lengths (m)
			//	LSB30001	30	1000	5.0 m	104
			//	LSB30001	30	1000	7.5 m	30
			//	LSB30002	30	2000	9.97 m	16
			//	LSB30002	30	2000	9.975 m	232

			// for efficiency, this function is called after an ISResource is found. ie the Resource cannot be null 
			if (!(con.Resource is ISResource res))
			{
				// leave in place to be safe, no matter what this cannot occur
				return new string[] { };
			}

			// The tie type picks the row shape; four-cell rows follow the Name, Delay, Leg Length,
			// Item Count headings.
			int tieType = res.TieType;

			if ((tieType == (int)SPDefaults.DETONATOR.EXTRAN)
				|| (tieType == (int)SPDefaults.DETONATOR.ELECTRONIC_DETONATOR)
				|| (tieType == (int)SPDefaults.DETONATOR.SURFACE_DELAY)
				|| (tieType == (int)SPDefaults.DETONATOR.NEL_ENERGY))
			{
				// The delay cell is Nom1/DelayNum and the leg length is converted to the display
				// length unit with one decimal.
				string[] output = new string[] {
					res.Name ,
					string.Format( "{0}/{1}", res.Nom1, res.DelayNum ) ,
					UnitsMgr.Convert( res.UnitLength, UnitType.Length ).ToString("F1") ,
					con.Quantity.ToString() };
				return output;
			}
			else if (tieType == (int)SPDefaults.DETONATOR.SHOCK_TUBE)
			{
				// Shock tube shows Nom1/Nom2 in the delay cell instead of the delay number.
				string[] output = new string[] {
					res.Name ,
					string.Format("{0}/{1}", res.Nom1, res.Nom2) ,
					UnitsMgr.Convert( res.UnitLength, UnitType.Length ).ToString("F1") ,
					con.Quantity.ToString()};
				return output;
			}
			else if (tieType == (int)SPDefaults.DETONATOR.WIRELESS)
			{
				// Wireless items leave the delay cell empty.
				string[] output = new string[] {
					res.Name ,
					"" ,
					UnitsMgr.Convert( res.UnitLength, UnitType.Length ).ToString("F1") ,
					con.Quantity.ToString()};
				return output;
			}
			else if (tieType == (int)SPDefaults.DETONATOR.SIGNALTUBE
				|| tieType == (int)SPDefaults.DETONATOR.CONNECTORTUBE
				|| tieType == (int)SPDefaults.DETONATOR.ALLDIRECTION3000MS)
			{
				// Only two cells, the name and the quantity shown as a length, matching the two
				// headings of the sold-by-length section.
				string[] output = new string[] { res.Name ,
					UnitsMgr.DisplayStr( con.Quantity , UnitType.Length , "F1" ) };
				return output;
			}
			else if (tieType == (int)SPDefaults.DETONATOR.DETA
				|| tieType == (int)SPDefaults.DETONATOR.DETALINE
				|| tieType == (int)SPDefaults.DETONATOR.DETZEROTUBE
				|| tieType == (int)SPDefaults.DETONATOR.DETAPRIMECORD)
			{
				// Delay and leg length stay blank; only the name and the count are filled.
				string[] output = new string[] { res.Name , "" , "" , con.Quantity.ToString()  };
				return output;
			}
			else
			{
				// Tie types not listed above give an empty array, which every caller treats as "no
				// row".
				return new string[] { };
			}
		}

		/// <summary>
		/// Three cells: the diameter converted to the display unit (F0 when metric, F1 otherwise),
		/// the hole count, and the quantity with one decimal, unconverted.
		/// </summary>
		private string[] DrillingQuantitiesRowFromType( ConsumptionItem con  )
		{
			//	Diameter (mm)  Metres Drilled
			string[] output = {
				UnitsMgr.Convert(con.DrillDiameter, UnitType.Diameter).ToString(UnitsMgr.IsMetric ? "F0" : "F1"),
				con.NumHoles.ToString(),
				con.Quantity.ToString("F1" )  };
			return output;
		}

		// changed to support filter
		private string[] ExplosivesQuantitiesRowFromType( ConsumptionItem con )
		{
			// Items whose resource is not an explosive give no row.
			if (!(con.Resource is ExplResource er)) return new string[] { };

			// Pack dimensions use F0 in metric and F1 otherwise.
			string FMT = UnitsMgr.IsMetric ? "F0" : "F1";

			// Each case fills the seven columns in heading order (name, type, dimensions, density,
			// weight, count, volume) and leaves the rest blank. Stemming fills volume; air bags
			// and stemming devices fill count; packaged and primer types fill dimensions, density
			// and count; bulk types fill density and weight. Some cases show Name and others
			// PackName.
			switch (HoleLoadingDeck.ExplosiveType( er ))
			{
				case DeckExplosiveType.BulkStemming:
					return new string[] { er.Name , Galmevo.SPCommon.Properties.StrResources.stStemming , "" , "" , "" , "" , UnitsMgr.DisplayStr( con.Quantity , UnitType.Volume , "f2" ) };
				case DeckExplosiveType.AirBagDeck:
					return new string[] { er.PackName , Galmevo.SPCommon.Properties.StrResources.stQuantitiesAirbag , "" , "" , "" , con.Quantity.ToString() , "" };
				case DeckExplosiveType.CoupledPackaged:
					// The dimensions cell is PackLen, "x", PackDiam, both converted as diameters;
					// 270 and 150 in metric give "270x150".
					return new string[] { er.Name , Galmevo.SPCommon.Properties.StrResources.stPackaged , UnitsMgr.Convert( er.PackLen , UnitType.Diameter ).ToString( FMT ) + "x" + UnitsMgr.Convert( er.PackDiam , UnitType.Diameter ).ToString( FMT ) , er.Density.ToString( "F2" ) , "" , con.Quantity.ToString() , "" };
				case DeckExplosiveType.DecoupledPackaged:
					return new string[] { er.Name , Galmevo.SPCommon.Properties.StrResources.stPackaged , UnitsMgr.Convert( er.PackLen , UnitType.Diameter ).ToString( FMT ) + "x" + UnitsMgr.Convert( er.PackDiam , UnitType.Diameter ).ToString( FMT ) , er.Density.ToString( "F2" ) , "" , con.Quantity.ToString() , "" };
				case DeckExplosiveType.DecoupledBulk:
					return new string[] { er.PackName , Galmevo.SPCommon.Properties.StrResources.stBulk , "" , er.Density.ToString( "F2" ) , UnitsMgr.Convert( con.Quantity , UnitType.DeckWeight ).ToString( "F1" ) , "" , "" };
				case DeckExplosiveType.Bulk:
					return new string[] { er.Name , Galmevo.SPCommon.Properties.StrResources.stBulk , "" , er.Density.ToString( "F2" ) , UnitsMgr.Convert( con.Quantity , UnitType.DeckWeight ).ToString( "F1" ) , "" , "" };
				case DeckExplosiveType.PackagedPrimer:
					return new string[] { er.Name , Galmevo.SPCommon.Properties.StrResources.stQuantitiesBooster , UnitsMgr.Convert( er.PackLen , UnitType.Diameter ).ToString( FMT ) + "x" + UnitsMgr.Convert( er.PackDiam , UnitType.Diameter ).ToString( FMT ) , er.Density.ToString( "F2" ) , "" , con.Quantity.ToString() , "" };
				case DeckExplosiveType.Primer:
					return new string[] { er.PackName , Galmevo.SPCommon.Properties.StrResources.stQuantitiesBooster , UnitsMgr.Convert( er.PackLen , UnitType.Diameter ).ToString( FMT ) + "x" + UnitsMgr.Convert( er.PackDiam , UnitType.Diameter ).ToString( FMT ) , er.Density.ToString( "F2" ) , "" , con.Quantity.ToString() , "" };
				case DeckExplosiveType.StemmingDevice:
					return new string[] { er.PackName , Galmevo.SPCommon.Properties.StrResources.stQuantitiesStemmingDevice , "" , "" , "" , con.Quantity.ToString() , "" };
			}

			// Explosive types not handled by the switch give no row.
			return new string[] { };
		}


		/// <summary>
		/// Builds a three-cell row from the resource kind and consumption type. An explosive whose
		/// con.Type matches none of the four explosive types fails every later test as well, and
		/// returns three empty cells.
		/// </summary>
		private string[] QuantitiesRowFromType( ConsumptionItem con )
		{
			//	Name Item Type Weight (kg)
			//	Q15-70 EX 10 55.0


			//	Name	        Dimensions (mm)	Density (g/cc)	Weight (kg)
			//	Q15-70 EX	    270x150	1.21	8.129

			//	Name		    Volume (l)
			//	Ph Repair Prim	12.5

			//	Name			Reel Off (m)
			//	Airdet Drylines	600.0

			BaseResource res = con.Resource;

			ExplResource er = res as ExplResource;
			if (er != null)
			{
				if (con.Type == RMConsumptionType.ExplItems)				// new style packaged quantity
				{
					// Name	No of Items     Weight (kg)
					return new string[] { er.PackName ,
										 con.Quantity.ToString() + " " + Galmevo.SPCommon.Properties.StrResources.stItems ,
										 UnitsMgr.DisplayStrWithUnits(con.Quantity * con.PackWeight , UnitType.DeckWeight , "f2") };
				}
				if (con.Type == RMConsumptionType.ExplWeight)						// old style and bulk
				{
					// Name	Density	Weight (kg)
					return new string[] { er.PackName ,
										 er.Density.ToString("f2") + " g/cc" ,
										 UnitsMgr.DisplayStrWithUnits(con.Quantity , UnitType.DeckWeight , "f1") };
				}
				if (con.Type == RMConsumptionType.ExplLength)			// Name	Reel Off (m)
				{
					return new string[]{er.PackName,
										 Galmevo.SPCommon.Properties.StrResources.stReelOff,
										 UnitsMgr.DisplayStrWithUnits(con.Quantity , UnitType.Length , "f1")};
				}
				if (con.Type == RMConsumptionType.ExplVolume)										// Name	Volume (l)
				{
					// Name	Volume (l)
					return new string[]{er.PackName, Galmevo.SPCommon.Properties.StrResources.stBulk,
										UnitsMgr.DisplayStrWithUnits(con.Quantity , UnitType.Volume , "f1")};
				}
			}

			ISResource ir = res as ISResource;
			if (ir != null)
			{
				// Delay label: Nom1 with no decimals, " ms #", then the delay number, or Abbrev
				// for DETZEROTUBE; Nom1 25 with DelayNum 3 gives "25 ms #3".
				string dln = ((ISResource)ir).Nom1.ToString("f0") + " ms #" + ((ISResource)ir).DelayNum;
				if (ir.TieType == (int)SPDefaults.DETONATOR.DETZEROTUBE)
					dln = ((ISResource)ir).Nom1.ToString("f0") + " ms #" + ((ISResource)ir).Abbrev;

				if (con.Type == RMConsumptionType.ISLength)					// Name		No of Items (m)
					return new string[] { ((ISResource)ir).Name , UnitsMgr.DisplayStrWithUnits(con.Quantity , UnitType.Length , "f1" ) , "" };

				if (con.Type == RMConsumptionType.ISItems)					// Name	Delay	 Leg Length (m)	  Item Count
				{
					if (ir.TieType == (int)SPDefaults.DETONATOR.EXTRAN || ir.TieType == (int)SPDefaults.DETONATOR.SHOCK_TUBE || ir.TieType == (int)SPDefaults.DETONATOR.ELECTRONIC_DETONATOR || ir.TieType == (int)SPDefaults.DETONATOR.SURFACE_DELAY || ir.TieType == (int)SPDefaults.DETONATOR.WIRELESS || ir.TieType == (int)SPDefaults.DETONATOR.DETZEROTUBE)
					{
						// Count followed by the leg length with units in parentheses; DETZEROTUBE
						// shows only the count. " +" is appended when Error is set, so IntQuantity
						// 12 gives "12 (leg length) +".
						string qty = con.IntQuantity.ToString() + " (" + UnitsMgr.DisplayStrWithUnits(ir.UnitLength , UnitType.Length , "f1") + ")";
						if (ir.TieType == (int)SPDefaults.DETONATOR.DETZEROTUBE)
							qty = con.IntQuantity.ToString();
						if (con.Error) qty += " +";
						// Wireless rows leave the delay cell empty; the other listed tie types
						// show the delay label.
						return new string[]{((ISResource)ir).Name , 
										ir.TieType == (int)SPDefaults.DETONATOR.WIRELESS ? "" : dln ,
										qty};
					}
					else
					{
						// Other tie types show Nom1 in ms and the quantity with the items label.
						return new string[]{((ISResource)ir).Name , 
											((ISResource)ir).Nom1.ToString("f0") + " ms",
											con.Quantity.ToString() + " " + Galmevo.SPCommon.Properties.StrResources.stItems};
					}
				}
			}

			//	Name		Hole Dia (mm)	Depth (m) Item Count
			if (res == null) return new string[]{Galmevo.RMLibrary.Properties.StrResources.stDrill ,
												UnitsMgr.DisplayStrWithUnits(con.DrillDiameter , UnitType.Diameter , UIEditControlsMgr.UINumberFormat("DIAMETER")),
												UnitsMgr.DisplayStrWithUnits(con.Quantity , UnitType.Length , "f1" )};

			// A missing resource has already returned the drilling row (drill label, formatted
			// diameter, drilled length). Custom and extra resources show name, quantity and the
			// items label; anything else gets three empty cells.
			CustomResource cr = res as CustomResource;
			if (cr != null) return new string[]{(cr).Name , con.Quantity.ToString() , Galmevo.SPCommon.Properties.StrResources.stItems};

			ExtraResource er2 = res as ExtraResource;
			if (er2 != null) return new string[]{((ExtraResource)er2).Name , con.Quantity.ToString() , Galmevo.SPCommon.Properties.StrResources.stItems};

			return new string[]{"", "", ""};
		}

		/// <summary>
		/// Returns only the amount cell, following the same resource and consumption-type tests as
		/// QuantitiesRowFromType; unmatched cases return an empty string.
		/// </summary>
		private string QuantitiesAmountFromType( ConsumptionItem con )
		{
			BaseResource res = con.Resource;

			ExplResource er = res as ExplResource;
			if (er != null)
			{
				if (con.Type == RMConsumptionType.ExplItems)				// new style packaged quantity
					return con.Quantity.ToString() + " " + Galmevo.SPCommon.Properties.StrResources.stItems;
				if (con.Type == RMConsumptionType.ExplWeight)						// old style and bulk
					return UnitsMgr.DisplayStrWithUnits(con.Quantity , UnitType.DeckWeight , "f1");
				if (con.Type == RMConsumptionType.ExplLength)			// Name	Reel Off (m)
					return UnitsMgr.DisplayStrWithUnits(con.Quantity , UnitType.Length , "f1");
				if (con.Type == RMConsumptionType.ExplVolume)										// Name	Volume (l)
					return UnitsMgr.DisplayStrWithUnits(con.Quantity , UnitType.Volume , "f1");

			}

			ISResource ir = res as ISResource;
			if (ir != null)
			{
				string dln = ((ISResource)ir).Nom1.ToString("f0") + " ms #" + ((ISResource)ir).DelayNum;
				if (ir.TieType == (int)SPDefaults.DETONATOR.DETZEROTUBE)
					dln = ((ISResource)ir).Nom1.ToString("f0") + " ms #" + ((ISResource)ir).Abbrev;

				if (con.Type == RMConsumptionType.ISLength)					// Name		No of Items (m)
					return UnitsMgr.DisplayStrWithUnits(con.Quantity , UnitType.Length , "f1");

				if (con.Type == RMConsumptionType.ISItems)					// Name	Delay	 Leg Length (m)	  Item Count
				{
					if (ir.TieType == (int)SPDefaults.DETONATOR.EXTRAN || ir.TieType == (int)SPDefaults.DETONATOR.SHOCK_TUBE || ir.TieType == (int)SPDefaults.DETONATOR.ELECTRONIC_DETONATOR || ir.TieType == (int)SPDefaults.DETONATOR.SURFACE_DELAY || ir.TieType == (int)SPDefaults.DETONATOR.WIRELESS || ir.TieType == (int)SPDefaults.DETONATOR.DETZEROTUBE)
					{
						string qty = con.IntQuantity.ToString() + " (" + UnitsMgr.DisplayStrWithUnits(ir.UnitLength , UnitType.Length , "f1") + ")";
						if (ir.TieType == (int)SPDefaults.DETONATOR.DETZEROTUBE)
							qty = con.IntQuantity.ToString();
						if (con.Error) qty += " +";
						return qty;
					}
					else
					{
						return con.Quantity.ToString() + " " + Galmevo.SPCommon.Properties.StrResources.stItems;
					}
				}
			}

			//	Name		Hole Dia (mm)	Depth (m) Item Count
			if (res == null) return UnitsMgr.DisplayStrWithUnits(con.Quantity , UnitType.Length , "f1");

			CustomResource cr = res as CustomResource;
			if (cr != null) return con.Quantity.ToString() + " " + Galmevo.SPCommon.Properties.StrResources.stItems;

			ExtraResource er2 = res as ExtraResource;
			if (er2 != null) return con.Quantity.ToString() + " " + Galmevo.SPCommon.Properties.StrResources.stItems;

			return "";
		}

		/// <summary>
		/// Groups holes by diameter as displayed, so two diameters that format the same share one
		/// entry. A new entry gets one record per hole type id from 0 to MAX_HOLE_TYPES - 1, with
		/// sortable set to the diameter of the first hole seen; each hole then adds 1 to numHoles
		/// and its Length to quantity in its type's record.
		/// </summary>
		private Dictionary<string , List<HoleTypeSummaryRecord>> MakeHoleTypeDrillingSummary()
		{
			Dictionary<string , List<HoleTypeSummaryRecord>> sections = new Dictionary<string , List<HoleTypeSummaryRecord>>();	// list of diameters
			foreach (BaseHole hole in _Blast.Holes())
			{
				string diam = UnitsMgr.DisplayStrWithUnits( hole.Diameter , UnitType.Diameter , UIEditControlsMgr.UINumberFormat( "DIAMETER" ) );
				if (!sections.ContainsKey( diam ))
				{
					List<HoleTypeSummaryRecord> holeList = new List<HoleTypeSummaryRecord>();	// list of hole types in each diameter
					for (int i = 0 ; i < CDDefinitions.MAX_HOLE_TYPES ; i++)
					{
						holeList.Add( new HoleTypeSummaryRecord() { holeTypeId = i , holeTypeName = _Blast.HoleTypeNames[i] , sortable = hole.Diameter , unitType = UnitType.Length } );
					}
					sections.Add( diam , holeList );
				}
				// Records are added in id order, so the one found by id is also the one at index
				// hole.HoleType.
				HoleTypeSummaryRecord rec = sections[diam].Find( x => { return x.holeTypeId == hole.HoleType; } );
				rec.section = Galmevo.SPCommon.Properties.StrResources.stDrilling;
				rec.numHoles++;					// increment number of holes of this type
				rec.quantity += hole.Length;
			}

			return sections;
		}

		private Dictionary<string , List<HoleTypeSummaryRecord>> MakeHoleTypeExplosivesSummary()
		{
			Dictionary<string , List<HoleTypeSummaryRecord>> sections = new Dictionary<string , List<HoleTypeSummaryRecord>>();
			foreach (BaseHole hole in _Blast.Holes())
			{
				// numHoles rises once per hole for each non-air explosive GRID. A hole with two
				// decks of the same explosive therefore adds 1 to numHoles, and both deck weights
				// go into quantity.
				HashSet<string> countedExplosives = new HashSet<string>();
				// Air decks are skipped. Entries key on the deck's explosive GRID, and the first
				// deck seen supplies the row name. Quantity sums ExplWeight over all matching
				// decks of holes of that type.
				foreach (HoleLoadingDeck deck in hole.Loading.Decks)
				{
					string GRID = deck.ExplosiveGRID;
					if (!string.Equals( GRID , ExplResource.GRID_AIR ))
					{
						double weight = deck.ExplWeight();
						if (!sections.ContainsKey( GRID ))
						{
							List<HoleTypeSummaryRecord> holeList = new List<HoleTypeSummaryRecord>();
							for (int i = 0 ; i < CDDefinitions.MAX_HOLE_TYPES ; i++)
							{
								holeList.Add( new HoleTypeSummaryRecord() { holeTypeId = i , holeTypeName = _Blast.HoleTypeNames[i] , itemName = deck.Explosive.Name , unitType = UnitType.DeckWeight } );
							}
							sections.Add( GRID , holeList );
						}
						HoleTypeSummaryRecord rec = sections[GRID].Find( x => { return x.holeTypeId == hole.HoleType; } );
						rec.section = Galmevo.SPCommon.Properties.StrResources.stExplosives;
						if (!countedExplosives.Contains( GRID ))
						{
							rec.numHoles++;					// increment number of holes of this type
							countedExplosives.Add( GRID );
						}
						rec.quantity += weight;
					}
				}
			}

			return sections;
		}

		/// <summary>
		/// One pass per initiation point that has a primer: the key is the primer's GRID and the
		/// label its PackName. countedPrimers is created fresh for each hole, so a hole with two
		/// points each holding one primer of the same GRID adds 1 to numHoles and 2 to quantity.
		/// </summary>
		private Dictionary<string , List<HoleTypeSummaryRecord>> MakeHoleTypeBoostersSummary()
		{
			Dictionary<string , List<HoleTypeSummaryRecord>> sections = new Dictionary<string , List<HoleTypeSummaryRecord>>();
			foreach (BaseHole hole in _Blast.Holes())
			{
				HashSet<string> countedPrimers = new HashSet<string>();
				foreach (InitiationPoint p in hole.Loading.InitPoints)
				{
					if (p.Primer != null)
					{
						string GRID = p.Primer.GetGRID();
						string name = p.Primer.PackName;
						if (!sections.ContainsKey( GRID ))
						{
							List<HoleTypeSummaryRecord> holeList = new List<HoleTypeSummaryRecord>();
							for (int i = 0 ; i < CDDefinitions.MAX_HOLE_TYPES ; i++)
							{
								holeList.Add( new HoleTypeSummaryRecord() { holeTypeId = i , holeTypeName = _Blast.HoleTypeNames[i] , itemName = name , unitType = UnitType.ProductWeight } );
							}
							sections.Add( GRID , holeList );
						}
						HoleTypeSummaryRecord rec = sections[GRID].Find( x => { return x.holeTypeId == hole.HoleType; } );
						rec.section = Galmevo.SPCommon.Properties.StrResources.stBoosters;
						if (!countedPrimers.Contains( GRID ))
						{
							rec.numHoles++;					// increment number of holes containing this booster
							countedPrimers.Add( GRID );
						}
						rec.quantity += p.PrimerCount;
					}
				}
			}

			return sections;
		}

		/// <summary>
		/// One pass per initiation point that has a selector. The leg used is the one at
		/// ISLengthInx, or the selector's LongestAvailable() leg when that index is negative.
		/// </summary>
		private Dictionary<string , List<HoleTypeSummaryRecord>> MakeHoleTypeInitiatorSummary()
		{
			Dictionary<string , List<HoleTypeSummaryRecord>> sections = new Dictionary<string , List<HoleTypeSummaryRecord>>();
			foreach (BaseHole hole in _Blast.Holes())
			{
				HashSet<string> countedSelectors = new HashSet<string>();
				foreach (InitiationPoint p in hole.Loading.InitPoints)
				{
					if (p.Selector != null)
					{
						ISResource leg = p.ISLengthInx < 0 ? p.Selector[p.Selector.LongestAvailable()] : p.Selector[p.ISLengthInx];
						string GRID = leg.GetGRID();
						// The label is the pack name plus the leg length in parentheses; because
						// the key is the leg's GRID, different legs of one selector form separate
						// rows.
						string name = leg.PackName + " (" + UnitsMgr.DisplayStrWithUnits( leg.UnitLength , UnitType.Length , "f1" ) + ")";
						if (!sections.ContainsKey( GRID ))
						{
							List<HoleTypeSummaryRecord> holeList = new List<HoleTypeSummaryRecord>();
							for (int i = 0 ; i < CDDefinitions.MAX_HOLE_TYPES ; i++)
							{
								holeList.Add( new HoleTypeSummaryRecord() { holeTypeId = i , holeTypeName = _Blast.HoleTypeNames[i] , itemName = name , unitType = UnitType.ProductWeight } );
							}
							sections.Add( GRID , holeList );
						}
						HoleTypeSummaryRecord rec = sections[GRID].Find( x => { return x.holeTypeId == hole.HoleType; } );
						rec.section = Galmevo.SPCommon.Properties.StrResources.stInitiatingSystems;
						if (!countedSelectors.Contains( GRID ))
						{
							rec.numHoles++;					// increment number of holes containing this initiator
							countedSelectors.Add( GRID );
						}
						// Each initiation point counts as one unit, so a hole with three points
						// using the same leg adds 1 to numHoles and 3 to quantity.
						rec.quantity++;
					}
				}
			}

			return sections;
		}
		#endregion
	}
}
