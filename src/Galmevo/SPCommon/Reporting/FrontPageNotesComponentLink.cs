/*
 * Draws a blast plan's notes as a printable DevExpress table for the front page of a report. The
 * printing system calls Initialize first, which keeps the printing system that is later used for
 * page breaks, and then calls CreateArea, where only the "Detail" area draws anything. The detail
 * draws a navy heading row, then either one "no notes" row or, for each note from newest to
 * oldest, a shaded header row of user, device, equipment and received time followed by the wrapped
 * note text.
 */
using Cosmos.Holes.Contracts.Get;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using Galmevo.SPCommon.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
namespace Galmevo.SPCommon.Reporting;

public class FrontPageNotesComponentLink : IPrintable
{

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    IPrintingSystem _PrintingSystem = null;
    readonly SPBlast _Blast;
    /// <summary>
    /// May be null or hold a null or empty Notes list; CreateDetail treats all three cases the
    /// same.
    /// </summary>
    readonly PlanNoteArray _PlanNotes;

    public FrontPageNotesComponentLink(SPBlast blast, PlanNoteArray planNotes)
    {
        _Blast = blast;
        _PlanNotes = planNotes;
    }

    #region Implementation of IPrintable

    /// <summary>
    /// Hands back a new, empty control on every read; HasPropertyEditor returns false.
    /// </summary>
    public UserControl PropertyEditorControl
    {
        get
        {
            UserControl rc = new UserControl();
            return rc;
        }
    }

    public bool CreatesIntersectedBricks
    {
        get { return false; }
    }

    public void AcceptChanges()
    {
        // nothing to do - all changes are already made
    }

    public void CreateArea(string areaName, BrickGraphics graph)
    {
        // The comparison is ordinal and case-sensitive, and a null areaName throws here; every
        // other area is left without bricks.
        if (areaName.Equals("Detail"))
            CreateDetail(graph);
    }

    public void Initialize(PrintingSystemBase ps, LinkBase link)
    {
        // CreateDetail needs this reference to insert page breaks, so it must be set before
        // CreateArea draws the detail.
        _PrintingSystem = ps;
    }

    public void Finalize(PrintingSystemBase ps, LinkBase link)
    {
    }

    public bool HasPropertyEditor()
    {
        return false;
    }

    public void RejectChanges()
    {
        // nothing to reject
    }

    public void ShowHelp()
    {
        // nothing to show
    }

    public bool SupportsHelp()
    {
        return false;
    }

    #endregion

    private void CreateDetail(BrickGraphics gr)
    {
        // Document units are 1/300 inch, the same units that MM and the pixel conversion below
        // return, so all coordinates share one scale.
        gr.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Document;

        SizeF pageSize = gr.ClientPageSize;
        RectangleF pageBounds = new RectangleF(new PointF(), pageSize);
        // Each column is capped in millimetres but shrinks with the page. For example, on a page
        // 190 mm wide the user and device columns are 38 mm each, equipment is 57 mm, and the
        // remaining 57 mm is left over for commentTextWidth.
        float userTextWidth = Math.Min(MM(65), pageBounds.Width * 0.2f);
        float deviceTextWidth = Math.Min(MM(65), pageBounds.Width * 0.2f);
        float equipmentTextWidth = Math.Min(MM(80), pageBounds.Width * 0.3f);
        float commentTextWidth = pageBounds.Width - userTextWidth - deviceTextWidth - equipmentTextWidth;

        float pageX = pageBounds.Left;
        float pageY = pageBounds.Top;

        // Padding of 10 on the left and 3 on the right; both are subtracted from the width when a
        // note is measured.
        PaddingInfo inverse = new PaddingInfo(10, 3, 0, 0);


        float textRowHeight = GraphicsUnitConverter.Convert(35, GraphicsUnit.Pixel, GraphicsUnit.Document);

        gr.Font = BlastIqBlastReportManager._FrontPageTableFont;
        TextBrick textBrick = gr.DrawString(StrResources.stBlastIqReportHeading3, new RectangleF(pageX, pageY, pageBounds.Width, textRowHeight));
        textBrick.Font = BlastIqBlastReportManager._FrontPageTableHeadingFont;
        textBrick.ForeColor = System.Drawing.Color.White;
        textBrick.BackColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
        textBrick.HorzAlignment = HorzAlignment.Center;
        textBrick.VertAlignment = DevExpress.Utils.VertAlignment.Center;
        textBrick.BorderColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
        pageY = pageY + textRowHeight;

        // A null plan, a null list and zero notes all print a single padded row and then stop.
        if ((_PlanNotes?.Notes?.Count ?? 0) == 0)
        {
            textBrick = gr.DrawString(StrResources.stBlastIqReportNoNotes, new RectangleF(pageX, pageY, pageBounds.Width, textRowHeight));
            textBrick.Padding = inverse;
            textBrick.VertAlignment = VertAlignment.Center;
            return;
        }

        var sortedNotes = _PlanNotes.Notes.OrderByDescending(x => x.TimeOccurred);
        foreach (var note in sortedNotes)
        {
            // The height is measured at the width the text will wrap to, then rounded up to whole
            // rows; a height of 2.3 rows gives 3.
            SizeF size = gr.MeasureString(note.Note, (int)(pageBounds.Width) - inverse.Left - inverse.Right);
            int rowCount = (int)Math.Ceiling(size.Height / textRowHeight);
            // Reserves room for the header row plus all of the note's rows. When they don't fit, a
            // break is inserted at the current bottom and the bounds move down one page, so y
            // keeps growing through one continuous coordinate space.
            if (pageY + ((rowCount + 1) * textRowHeight) > pageBounds.Bottom)
            {
                _PrintingSystem.InsertPageBreak(pageBounds.Bottom);
                pageBounds.Offset(0, pageSize.Height);
                pageY = pageBounds.Top;
            }

            // create a breakdown header for this item type
            textBrick = gr.DrawString(StrResources.stBlastIqReportHeadingUser + ": " + note.UserName, new RectangleF(pageX, pageY, commentTextWidth, textRowHeight));
            textBrick.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
            textBrick.Padding = inverse;
            textBrick.VertAlignment = VertAlignment.Center;

            // next get deviceName
            textBrick = gr.DrawString(StrResources.stBlastIqReportHeadingDeviceName + ": " + note.DeviceName, new RectangleF(commentTextWidth, pageY, userTextWidth, textRowHeight));
            textBrick.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
            textBrick.Padding = inverse;
            textBrick.VertAlignment = VertAlignment.Center;

            // next get Equipment
            textBrick = gr.DrawString(StrResources.stBlastIqReportHeadingEquipmentName + ": " + note.EquipmentName, new RectangleF(commentTextWidth + userTextWidth, pageY, deviceTextWidth, textRowHeight));
            textBrick.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
            textBrick.Padding = inverse;
            textBrick.VertAlignment = VertAlignment.Center;

            // next get Time received
            textBrick = gr.DrawString(StrResources.stBlastIqReportHeadingReceived + ": " + BlastIqReport.SiteTimeZone.ConvertUtcToSiteLocalString(_Blast.BlastHeader.CosmosSettings.Site, note.TimeOccurred), new RectangleF(commentTextWidth + userTextWidth + deviceTextWidth, pageY, equipmentTextWidth, textRowHeight));
            textBrick.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
            textBrick.Padding = inverse;
            textBrick.VertAlignment = VertAlignment.Center;

            pageY = pageY + textRowHeight;



            // The note cell spans the full width and is rowCount rows tall, so the next note
            // starts right below it.
            textBrick = gr.DrawString(note.Note, new RectangleF(pageX, pageY, pageBounds.Width, rowCount * textRowHeight));
            textBrick.Padding = inverse;

            pageY = pageY + (rowCount * textRowHeight);

        }

    }

    /// <summary>
    /// Converts Millimeters into Report's units
    /// </summary>
    /// <param name="mm"></param>
    /// <returns></returns>
    public static float MM(float mm)
    {
        // For example, 65 mm becomes 65 / 25.4 × 300 ≈ 767.7 document units.
        return GraphicsUnitConverter.Convert(mm, GraphicsUnit.Millimeter, GraphicsUnit.Document);
    }


    /// <summary>
    /// Uses the same break rule as CreateDetail for a single increment. When y + inc would pass the
    /// rectangle's bottom, it inserts a break, moves drawRect down one page, resets y to its top
    /// and returns true.
    /// </summary>
    bool CheckIncrementY(ref float y, float inc, SizeF pageSize, ref RectangleF drawRect)
    {
        if (y + inc > drawRect.Bottom)
        {
            _PrintingSystem.InsertPageBreak(drawRect.Bottom);
            drawRect.Offset(0, pageSize.Height);
            y = drawRect.Top;

            return true;
        }
        return false;
    }

}
