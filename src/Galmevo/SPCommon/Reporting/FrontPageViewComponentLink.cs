/*
 * Draws the front page of a blast summary report as DevExpress printing bricks. The printing
 * system first calls Initialize, which stores the printing system, and then CreateArea; only the
 * "Detail" area draws anything. CreateDetail lays out the logos, a title row and the site and plan
 * headings, then optional tag and KPI tables picked by the report-element flags. It carries one
 * running Y position from row to row. DrawDoubleHeading writes label and value pairs and moves
 * that Y down, while CheckIncrementY uses the stored printing system to break the page before a
 * row would cross the bottom, so Initialize must run before CreateArea.
 */
using System;
using System.Linq;
using System.Text;
using DevExpress.XtraPrinting;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Drawing;
using DevExpress.Utils;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Reporting;

namespace Galmevo.SPCommon.Reporting
{
	/// <summary>
	/// Implements IPrintable with no property editor and no help, and its accept and reject hooks
	/// do nothing, so the only real work happens in Initialize and CreateArea.
	/// </summary>
	public class FrontPageViewComponentLink : IPrintable
	{
		/// <summary>
		/// Returns a new empty control on every read, and HasPropertyEditor reports false alongside
		/// it.
		/// </summary>
		public System.Windows.Forms.UserControl PropertyEditorControl
		{
			get { return new UserControl(); }
		}

		public bool CreatesIntersectedBricks
		{
			get { return false; }
		}

		/// <summary>
		/// Stays null until Initialize runs; CheckIncrementY dereferences it, so a page break
		/// before Initialize would throw a NullReferenceException.
		/// </summary>
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		private IPrintingSystem _PrintingSystem = null;

		readonly SPBlast _Blast;
		readonly global::Cosmos.PlanMetadata.Contracts.Get.KpiArray _BlastKpis;
		readonly global::Cosmos.ReportingApi.Contracts.PlanTags _BlastTags;
		readonly global::Cosmos.SiteConfig.Contracts.Get.KpiSiteConfig _KpiSiteConfig;
		readonly global::Cosmos.SiteConfig.Contracts.Get.PlanTagSiteConfig _TagSiteConfig;
		readonly DateTime? _DateFired;
		/// <summary>
		/// A flags value; CreateDetail tests BlastTags and BlastKpis with HasFlag, so either table,
		/// both or neither can appear.
		/// </summary>
		readonly BlastIqBlastReportManager.ReportElements _ReportElements;

		public FrontPageViewComponentLink(
			SPBlast blast,
			global::Cosmos.PlanMetadata.Contracts.Get.KpiArray blastKpis,
			global::Cosmos.ReportingApi.Contracts.PlanTags blastTags,
			global::Cosmos.SiteConfig.Contracts.Get.KpiSiteConfig kpiSiteConfig,
			global::Cosmos.SiteConfig.Contracts.Get.PlanTagSiteConfig tagSiteConfig,
			DateTime? dateFired,
			BlastIqBlastReportManager.ReportElements reportElements)
		{
			_Blast = blast;
			_BlastKpis = blastKpis;
			_BlastTags = blastTags;
			_KpiSiteConfig = kpiSiteConfig;
			_TagSiteConfig = tagSiteConfig;
			_DateFired = dateFired;
			_ReportElements = reportElements;
		}

		public void CreateArea(string areaName, DevExpress.XtraPrinting.BrickGraphics graph)
		{
			// The comparison is ordinal and case-sensitive, and any other area name draws nothing.
			if (areaName.Equals("Detail"))
			{
				CreateDetail(graph);
			}
		}

		public void AcceptChanges()
		{ }

		public void Initialize(DevExpress.XtraPrinting.PrintingSystemBase ps, DevExpress.XtraPrinting.LinkBase link)
		{
			// Kept so CheckIncrementY can insert page breaks while the detail is drawn.
			_PrintingSystem = ps;
		}

		public void Finalize(DevExpress.XtraPrinting.PrintingSystemBase ps, DevExpress.XtraPrinting.LinkBase link)
		{ }

		public bool HasPropertyEditor()
		{ return false; }

		public void RejectChanges()
		{ }

		public void ShowHelp()
		{ }

		public bool SupportsHelp()
		{ return false; }

		void CreateDetail(DevExpress.XtraPrinting.BrickGraphics gr)
		{
			// Switches to document units so that page sizes, measured strings and the pixel and
			// millimetre constants converted below all share one coordinate system.
			gr.PageUnit = DXGraphicsUnit.Document;

			SizeF pageSize = gr.ClientPageSize;
			RectangleF detailsRect = new RectangleF(new PointF(), pageSize);

			// Floored so the right column starts on a whole unit; with a width of 2481.5 the half
			// is 1240, and right-hand cells use Width - halfWidth (1241.5) so the two columns
			// still fill the page.
			float halfWidth = (float)Math.Floor(detailsRect.Width / 2f);

			float leftHeadingsStartX = detailsRect.Left;
			float leftHeadingsValuesX = leftHeadingsStartX + GraphicsUnitConverter.Convert(10f, GraphicsUnit.Pixel, GraphicsUnit.Document);
			float rightHeadingsStartX = leftHeadingsStartX + halfWidth;
			float rightHeadingsValuesX = rightHeadingsStartX + GraphicsUnitConverter.Convert(10f, GraphicsUnit.Pixel, GraphicsUnit.Document);

			float logoWidth = GraphicsUnitConverter.Convert(60, GraphicsUnit.Millimeter, GraphicsUnit.Document);
			// Keeps the logo's aspect ratio: a 400 by 100 image drawn 60 mm wide gets a height of
			// 15 mm.
			float logoHeight = logoWidth * Properties.Resources.Blast_IQ_LOGO.Height / Properties.Resources.Blast_IQ_LOGO.Width;

			// Logos
			gr.BorderColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
			ImageBrick ib = gr.DrawImage(Properties.Resources.Blast_IQ_LOGO, new RectangleF(detailsRect.Left, detailsRect.Top, logoWidth, logoHeight), DevExpress.XtraPrinting.BorderSide.None, Color.Transparent);
			ib.SizeMode = ImageSizeMode.ZoomImage;

			// The Y coordinate here is detailsRect.Left, which is zero like Top, so both logos
			// share the same top edge.
			ib = gr.DrawImage(Properties.Resources.Shot_Plus_LOGO, new RectangleF(rightHeadingsValuesX, detailsRect.Left, logoWidth, logoHeight), DevExpress.XtraPrinting.BorderSide.None, Color.Transparent);
			ib.SizeMode = ImageSizeMode.ZoomImage;

			// Title Row 1
			float startY = detailsRect.Top + logoHeight + GraphicsUnitConverter.Convert(65f, GraphicsUnit.Pixel, GraphicsUnit.Document);

			// The height of the large heading font sets the height of the title row.
			SizeF textSize = gr.MeasureString("X", BlastIqBlastReportManager._LargeHeadingFont);

			TextBrick tb = gr.DrawString(Properties.StrResources.stBlastIqReportBlastSummaryReport, BlastIqBlastReportManager.COLOR_GALMEVO_NAVY, new RectangleF(leftHeadingsValuesX, startY, pageSize.Width / 2f, textSize.Height), DevExpress.XtraPrinting.BorderSide.None);
			tb.VertAlignment = VertAlignment.Center;
			tb.Font = BlastIqBlastReportManager._LargeHeadingFont;

			SizeF size = gr.MeasureString("X", BlastIqBlastReportManager._SmallHeadingFont);

			// Moves Y down by half the height difference so the smaller date heading centres
			// against the title; a large height of 100 and a small one of 60 add 20.
			startY += (textSize.Height - size.Height) / 2f;  // Vertical center alignment

			// The date comes from the current UTC time passed through ConvertUtcToSiteLocal for
			// the blast's site and is written like "5 March 2024"; the call also moves startY down
			// by one small-heading height.
			DrawDoubleHeading(gr, $"{Properties.StrResources.stBlastIqReportSiteName4}:", BlastIqReport.SiteTimeZone.ConvertUtcToSiteLocal(_Blast?.BlastHeader?.CosmosSettings?.Site, DateTime.UtcNow).ToString("d MMMM yyyy"),
				rightHeadingsValuesX, ref startY);

			// Moves past the title row and adds a 35-pixel gap before the site details.
			startY += gr.MeasureString("X", BlastIqBlastReportManager._LargeHeadingFont).Height + GraphicsUnitConverter.Convert(35f, GraphicsUnit.Pixel, GraphicsUnit.Document);

			// Saved so the right-hand column of headings can start at the same height as the
			// left-hand column.
			float topY = startY;

			DrawDoubleHeading(gr, $"{Properties.StrResources.stBlastIqReportSiteName}:", _Blast?.BlastHeader?.CosmosSettings?.SiteName,
				leftHeadingsValuesX, ref startY);
			DrawDoubleHeading(gr, $"{Properties.StrResources.stBlastIqReportSiteName1}:", RMLibraryMgr.TranslateRegion(_Blast?.BlastHeader?.CosmosSettings?.Site?.CountryCode ?? ""),
				leftHeadingsValuesX, ref startY);

			startY = topY;

			DrawDoubleHeading(gr, $"{Properties.StrResources.stBlastIqReportSiteName2}:", _Blast?.BlastHeader?.CosmosSettings?.PlanName,
				rightHeadingsValuesX, ref startY);
			// When no firing date is given, the unfired text is shown instead of a converted date.
			DrawDoubleHeading(gr, $"{Properties.StrResources.stBlastIqReportSiteName3}:", _DateFired.HasValue ?
				BlastIqReport.SiteTimeZone.ConvertUtcToSiteLocalString(_Blast?.BlastHeader?.CosmosSettings?.Site, _DateFired.Value) : Properties.StrResources.stBlastIqReportUnfired,
				rightHeadingsValuesX, ref startY);

			startY += GraphicsUnitConverter.Convert(35f, GraphicsUnit.Pixel, GraphicsUnit.Document);

			float headingHeight = GraphicsUnitConverter.Convert(25f, GraphicsUnit.Pixel, GraphicsUnit.Document);
			// DevExpress PaddingInfo takes left, right, top and bottom, so table cells get 10
			// units of left and 3 of right padding.
			PaddingInfo pi = new PaddingInfo(10, 3, 0, 0);

			gr.Font = BlastIqBlastReportManager._FrontPageTableFont;

			if (_ReportElements.HasFlag(BlastIqBlastReportManager.ReportElements.BlastTags))
			{
				// Called before every row so that no row is split across the bottom of a page.
				CheckIncrementY(ref startY, headingHeight, pageSize, ref detailsRect);

				tb = gr.DrawString(Properties.StrResources.stBlastIqReportHeading1, new RectangleF(leftHeadingsStartX, startY, detailsRect.Width, headingHeight));
				tb.Font = BlastIqBlastReportManager._FrontPageTableHeadingFont;
				tb.ForeColor = Color.White;
				tb.BackColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
				tb.HorzAlignment = HorzAlignment.Center;
				tb.VertAlignment = VertAlignment.Center;
				tb.BorderColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
				startY += headingHeight;

				CheckIncrementY(ref startY, headingHeight, pageSize, ref detailsRect);

				tb = gr.DrawString(Properties.StrResources.stBlastIqReportTagHeading1, new RectangleF(leftHeadingsStartX, startY, halfWidth, headingHeight));
				tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
				tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
				tb.Padding = pi;
				tb.VertAlignment = VertAlignment.Center;

				tb = gr.DrawString(Properties.StrResources.stBlastIqReportTagHeading2, new RectangleF(rightHeadingsStartX, startY, halfWidth, headingHeight));
				tb.Font = BlastIqBlastReportManager._FrontPageTableFont;
				tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
				tb.Padding = pi;
				tb.VertAlignment = VertAlignment.Center;
				startY += headingHeight;

				// A null config, null categories or only deleted categories all count as zero and
				// give a single placeholder row.
				if ((_TagSiteConfig?.Categories?.Count(x => !x.IsDeleted) ?? 0) == 0)
				{
					CheckIncrementY(ref startY, headingHeight, pageSize, ref detailsRect);

					tb = gr.DrawString("--", new RectangleF(leftHeadingsStartX, startY, halfWidth, headingHeight));
					tb.Padding = pi;
					tb.VertAlignment = VertAlignment.Center;

					tb = gr.DrawString("--", new RectangleF(rightHeadingsStartX, startY, detailsRect.Width - halfWidth, headingHeight));
					tb.Padding = pi;
					tb.VertAlignment = VertAlignment.Center;
				}
				else
				{
					int i = 0;

					foreach (global::Cosmos.SiteConfig.Contracts.Get.PlanTagCategoryDefinition category in _TagSiteConfig.Categories.Where(x => !x.IsDeleted))
					{
						CheckIncrementY(ref startY, headingHeight, pageSize, ref detailsRect);

						tb = gr.DrawString(category.Name, new RectangleF(leftHeadingsStartX, startY, halfWidth, headingHeight));
						tb.Padding = pi;
						tb.VertAlignment = VertAlignment.Center;

						if (i % 2 == 1) tb.BackColor = BlastIqBlastReportManager.COLOR_VERY_LIGHT_GRAY;

						// Pairs each live tag's display name with its tag key so the blast's tag
						// keys can be looked up by Item2.
						Tuple<string, string>[] availableTags = category.Tags.Where(x => !x.IsDeleted).Select(x => new Tuple<string, string>(x.Name, x.Tag)).ToArray();

						string tagValues1 = Properties.StrResources.stBlastIqReportNoTags;
						// A value list is built only when the category has live tags and the blast
						// has at least one tag in any category.
						if((availableTags.Length > 0) && ((_BlastTags?.Categories.Sum(c => c.Tags.Count) ?? 0) > 0))
						{
							// Every blast tag, from all of the blast's categories, is mapped to
							// its name in this category, and tags that are not in this category
							// drop out; with category tags ("Wet","W1") and blast tags W1 and D2
							// the cell reads "Wet". If nothing matches, an empty string is drawn.
							tagValues1 = string.Join(", ", _BlastTags?.Categories.SelectMany(c => c.Tags).Select(x => availableTags.FirstOrDefault(z => z.Item2 == x)?.Item1).Where(x => x != null)
								);

							tb = gr.DrawString(tagValues1, new RectangleF(rightHeadingsStartX, startY, detailsRect.Width - halfWidth, headingHeight));
							tb.Padding = pi;
							tb.VertAlignment = VertAlignment.Center;
						}
						else
						{ 
							tb = gr.DrawString("--", new RectangleF(rightHeadingsStartX, startY, detailsRect.Width - halfWidth, headingHeight));
							tb.Padding = pi;
							tb.VertAlignment = VertAlignment.Center;
						}
						
						// tb now holds whichever right-hand cell was drawn, so the banding matches
						// the name cell.
						if (i % 2 == 1) tb.BackColor = BlastIqBlastReportManager.COLOR_VERY_LIGHT_GRAY;

						startY += headingHeight;

						i++;
					}
				}

				startY += GraphicsUnitConverter.Convert(35f, GraphicsUnit.Pixel, GraphicsUnit.Document);
			}

			if (_ReportElements.HasFlag(BlastIqBlastReportManager.ReportElements.BlastKpis))
			{
				CheckIncrementY(ref startY, headingHeight, pageSize, ref detailsRect);

				tb = gr.DrawString(Properties.StrResources.stBlastIqReportHeading2, new RectangleF(leftHeadingsStartX, startY, detailsRect.Width, headingHeight));
				tb.Font = BlastIqBlastReportManager._FrontPageTableHeadingFont;
				tb.ForeColor = Color.White;
				tb.BackColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
				tb.HorzAlignment = HorzAlignment.Center;
				tb.VertAlignment = VertAlignment.Center;
				tb.BorderColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
				startY += headingHeight;

				CheckIncrementY(ref startY, headingHeight, pageSize, ref detailsRect);

				tb = gr.DrawString(Properties.StrResources.stBlastIqReportKpiHeading1, new RectangleF(leftHeadingsStartX, startY, halfWidth, headingHeight));
				tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
				tb.Padding = pi;
				tb.VertAlignment = VertAlignment.Center;

				tb = gr.DrawString(Properties.StrResources.stBlastIqReportKpiHeading2, new RectangleF(rightHeadingsStartX, startY, halfWidth, headingHeight));
				tb.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
				tb.Padding = pi;
				tb.VertAlignment = VertAlignment.Center;
				startY += headingHeight;

				// A placeholder row is used when there are no live KPI definitions or no blast
				// KPIs at all.
				if ((_KpiSiteConfig?.Kpis?.Count(x => !x.IsDeleted) ?? 0) == 0 || _BlastKpis == null)
				{
					CheckIncrementY(ref startY, headingHeight, pageSize, ref detailsRect);

					tb = gr.DrawString("--", new RectangleF(leftHeadingsStartX, startY, halfWidth, headingHeight));
					tb.Padding = pi;
					tb.VertAlignment = VertAlignment.Center;

					tb = gr.DrawString("--", new RectangleF(leftHeadingsStartX + halfWidth, startY, detailsRect.Width - halfWidth, headingHeight));
					tb.Padding = pi;
					tb.VertAlignment = VertAlignment.Center;

					startY += headingHeight;
				}
				else
				{
					int i = 0;

					foreach (global::Cosmos.SiteConfig.Contracts.Get.KpiDefinition kpiConfig in _KpiSiteConfig.Kpis.Where(x => !x.IsDeleted))
					{
						CheckIncrementY(ref startY, headingHeight, pageSize, ref detailsRect);

						// Labels read as "Name (Units)", for example "Powder factor (kg/m3)".
						tb = gr.DrawString(kpiConfig.Name + " (" + kpiConfig.Units + ")", new RectangleF(leftHeadingsStartX, startY, halfWidth, headingHeight));
						tb.Padding = pi;
						tb.VertAlignment = VertAlignment.Center;

						if (i % 2 == 1) tb.BackColor = BlastIqBlastReportManager.COLOR_VERY_LIGHT_GRAY;

						// Each configured KPI is matched to the blast's value by id; a missing
						// value shows as "--".
						global::Cosmos.PlanMetadata.Contracts.Get.Kpi kpi = _BlastKpis.Kpis.FirstOrDefault(x => x.KpiId == kpiConfig.Id);

						// The format string is "F" followed by the configured decimal places, so a
						// value of 3.14159 with 2 places shows "3.14".
						tb = gr.DrawString(kpi == null ? "--" : kpi.Value.ToString($"F{kpiConfig.DecimalPlaces}"), new RectangleF(rightHeadingsStartX, startY, detailsRect.Width - halfWidth, headingHeight));
						tb.Padding = pi;
						tb.VertAlignment = VertAlignment.Center;

						if (i % 2 == 1) tb.BackColor = BlastIqBlastReportManager.COLOR_VERY_LIGHT_GRAY;

						startY += headingHeight;

						i++;
					}
				}
			}
		}

		/// <summary>
		/// Draws a navy label at its measured size and places the black value right after the
		/// label's width, using the label's height for both. Y moves down by the label's height
		/// only, so successive calls stack the rows directly.
		/// </summary>
		void DrawDoubleHeading(BrickGraphics gr, string heading1, string heading2, float x, ref float y)
		{
			SizeF size = gr.MeasureString(heading1, BlastIqBlastReportManager._SmallHeadingFont);

			TextBrick tb = gr.DrawString(heading1, BlastIqBlastReportManager.COLOR_GALMEVO_NAVY, new RectangleF(x, y, size.Width, size.Height), DevExpress.XtraPrinting.BorderSide.None);
			tb.Font = BlastIqBlastReportManager._SmallHeadingFont;
			tb.VertAlignment = VertAlignment.Center;

			// The value's width is measured with the heading font, and it is drawn with the value
			// font.
			SizeF size2 = gr.MeasureString(heading2, BlastIqBlastReportManager._SmallHeadingFont);

			tb = gr.DrawString(heading2, Color.Black, new RectangleF(x + size.Width, y, size2.Width, size.Height), DevExpress.XtraPrinting.BorderSide.None);
			tb.Font = BlastIqBlastReportManager._SmallHeadingValueFont;
			tb.VertAlignment = VertAlignment.Center;

			y += size.Height;
		}


		/// <summary>
		/// If the next increment would pass the bottom of drawRect, inserts a page break at that
		/// bottom, moves the rectangle down one page height and puts y at the new top. For example,
		/// with a page height of 3000, y at 2990 and an increment of 75, the break goes at 3000,
		/// the rectangle becomes 3000 to 6000 and y becomes 3000. Returns whether a break was
		/// inserted.
		/// </summary>
		bool CheckIncrementY(ref float y, float inc, SizeF pageSize, ref RectangleF drawRect)
		{
			if ((y + inc) > drawRect.Bottom)
			{
				_PrintingSystem.InsertPageBreak(drawRect.Bottom);
				drawRect.Offset(0f, pageSize.Height);
				y = drawRect.Top;
				return true;
			}
			return false;
		}
	}
}
