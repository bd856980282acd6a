/*
 * Models a lead-in: a delay attached to one node of a blast, whose firing time is that delay. It
 * is serialized and copied like other entities, is checked for a negative delay, and prints as a
 * small pointed label box under its node. AddToNode creates one inside a single undo transaction
 * and then invalidates the blast's timing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
   [XSerializable]
   public class SPLeadin : BaseLeadin
   {
      /// <summary>
      /// Delay is the whole firing time of this lead-in; GetFiringTime returns it unchanged.
      /// </summary>
      private double _Delay;

      public double Delay { get { return _Delay; } set { _Delay = value; } }

      //--------------------------------------------------------------

      public SPLeadin()
      {
      }

      //--------------------------------------------------------------

      public override double GetFiringTime()
      {
         return _Delay;
      }

      //--------------------------------------------------------------

      public override string ToString()
      {
         return string.Format("SPLeadin Delay {0}", _Delay);
      }

      //--------------------------------------------------------------

      public override void ReadXml(System.Xml.XmlReader reader)
      {
         XmlExtendedReader xmlReader = reader as XmlExtendedReader;

         // Base data is read first and Delay last, matching WriteXml.
         base.ReadXml(reader);

         _Delay = xmlReader.ReadDouble("Delay");
      }

      //--------------------------------------------------------------

      public override void WriteXml(System.Xml.XmlWriter writer)
      {
         XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;

         base.WriteXml(writer);

         xmlWriter.WriteValue("Delay", _Delay);
      }

      //--------------------------------------------------------------

      public override object Clone()
      {
         SPLeadin retVal = new SPLeadin();
         retVal.AssignData(this);
         return retVal;
      }

      //--------------------------------------------------------------

      public override void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
      {
         base.AssignData(anObj, assignType);

         SPLeadin leadin = anObj as SPLeadin;

         if (leadin == null)
         {
            throw new ArgumentException("SPLeadin.AssignData anObj is not a SPLeadin");
         }

         _Delay = leadin._Delay;
      }

      //--------------------------------------------------------------

      public override void Move(T3DVector offset, int grip)
      {
         // AfterMove runs only after the base move has changed the position.
         base.Move(offset, grip);
         AfterMove();
      }

      //--------------------------------------------------------------

      public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
      {
         return frmEditLeadinDlg.Execute(AppUtils.MainForm, Owner, group);
      }

      //--------------------------------------------------------------

      public override string CopyText()
      {
         return string.Format("{0}", _Delay);
      }

      //--------------------------------------------------------------

      public override void AddInformation(List<string> info, int grip)
      {
         info.Add(StrResources.stLeadin);
         info.Add(string.Format(StrResources.stLeadinInfo, _Delay));

         base.AddInformation(info, grip);
      }

      //--------------------------------------------------------------

      public override string GetStatusString()
      {
         return string.Format(StrResources.stLeadinStatus, _Delay);
      }

      //--------------------------------------------------------------

      public override IViewObject GetViewObject(IDataView viewer)
      {
         if (viewer is EVOpenGLControl)
            return new SPLeadinViewObj(this, viewer);

         return null;
      }

      //--------------------------------------------------------------

      public override bool Verify(List<string> messages)
      {
         bool result = base.Verify(messages);

         // A negative delay adds a message that names the hole when the lead-in is attached, and
         // fails the check; the base checks still run first.
         if (_Delay < 0.0)
         {
            messages.Add(string.Format("Leadin {0} has negative delay", GetID()));
            result = false;
         }

         return result;
      }

      //--------------------------------------------------------------

      public override string GetID()
      {
         // Attached lead-ins are named by their hole's ID; detached ones use the base ID.
         if (Node != null)
            return string.Format("hole {0}", Node.GetID());

         return base.GetID();
      }

      //--------------------------------------------------------------

      protected override IList GetCollection()
      {
         // Lead-ins are listed in the owning blast's Leadins collection; any other owner gives
         // null.
         if (Owner != null && Owner is SPBaseBlast)
            return (Owner as SPBaseBlast).Leadins;

         return null;
      }

      //--------------------------------------------------------------

      public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
      {
         // Nothing is printed for a detached lead-in or one whose node is hidden.
         if (Node == null || !Node.IsVisible())
            return;

         Color lineColor = viewport.BlackAndWhite ? Color.Black : _Layer.LayerColor;
         Color textColor = viewport.BlackAndWhite ? Color.Black : _Layer.LayerColor;

         // Size the label box from the font and the delay text

         SizeF textSize   = gr.MeasureString("fg", viewport.TextPrintFont);
         // Box sizes come from the font: the margin is a quarter of the width of "fg", and the box
         // top sits half a text height below the node.
         int   margin     = Convert.ToInt32(textSize.Width) / 4;
         int   textHeight = Convert.ToInt32(textSize.Height);
         int   boxOffset  = textHeight / 2;

         // The width is measured again, this time for the delay text itself, to centre it.
         textSize = gr.MeasureString(_Delay.ToString(), viewport.TextPrintFont);

         int halfText  = Convert.ToInt32(textSize.Width) / 2;
         // Example: "fg" 20 × 16 gives margin 5, textHeight 16, boxOffset 8; delay text 14 wide
         // gives halfText 7 and halfWidth 12.
         int halfWidth = margin + halfText;

         Point nodePt = viewport.WorldToRect((Node as BasePoint).Coords, rect);

         // Pentagon whose apex is the node point and whose rectangle below spans ±halfWidth, from
         // boxOffset to boxOffset + textHeight; in the example, x ± 12 and y + 8 to y + 24.
         Point[] outline = new Point[]
         {
            nodePt,
            new Point(nodePt.X + halfWidth, nodePt.Y + boxOffset),
            new Point(nodePt.X + halfWidth, nodePt.Y + boxOffset + textHeight),
            new Point(nodePt.X - halfWidth, nodePt.Y + boxOffset + textHeight),
            new Point(nodePt.X - halfWidth, nodePt.Y + boxOffset)
         };

         using (Pen p = new Pen(lineColor))
         {
            gr.DrawPolygon(p, outline);
         }

         using (Brush b = new SolidBrush(textColor))
         {
            // Text starts at the box top, moved left by half its width so it is centred under the
            // node.
            gr.DrawString(_Delay.ToString(), viewport.TextPrintFont, b, nodePt.X - halfText, nodePt.Y + boxOffset);
         }
      }

      //--------------------------------------------------------------

      public static bool AddToNode(SPBaseBlast blast, BaseNode node, double delay)
      {
         // A node holds at most one lead-in; if it has one already, false is returned before any
         // transaction starts.
         if (node.Leadin != null)
            return false;

         blast.UndoManager.BeginTransaction(StrResources.stUndoAddLeadin);

         SPLeadin leadin = new SPLeadin();
         leadin.Delay = delay;
         leadin.Node = node;
         // Node is set before Link, and the layer (13) is set after it, before the entity is added
         // to the blast.
         leadin.Link();
         leadin.Layer = blast.LayerManager.LayerByID(13);

         // The entity is added without its own undo entry; the add is recorded once below, inside
         // the transaction.
         blast.AddEntity(leadin, false);
         leadin.Invalidate(QuateLio.UndoOperation.UndoOperationType.Add);

         blast.UndoManager.MarkForAddUndo(leadin);
         blast.UndoManager.CommitTransaction();

         // Timing is invalidated after the commit, so firing times are recalculated with the new
         // lead-in in place.
         blast.Invalidate(SPInvalidationSet.INVLD_TIMING);
         return true;
      }
   }
}
