/*
 * Models a link between two holes that share a common delay, with a delay number and a colour, and
 * renders it as a single line for DXF export, printing and the OpenGL view. The constructors
 * chain: the layer overload takes the layer colour, the two-hole overload adds the holes and takes
 * the owner from the first hole, and the delay-number overload replaces the colour with a palette
 * entry from GetColor. Clone and AssignData copy the delay number, colour and the two hole
 * references, so a clone points at the same holes. The link has no geometry of its own, so moving
 * it does nothing and its origin, grip and extents all come from the holes' coordinates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Xml;

using Calnoza.Utils.IO;

using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.SPTunnels.Properties;
using Galmevo.SPTunnels.Printing;
using Galmevo.SPTunnels.ViewObjects;
using static QuateLio.UndoManager;
using System.Xml.Serialization;

namespace Galmevo.SPTunnels.Entities
{
    [XSerializable]
    public class SPTCommonDelayClass : BaseEntity, IXmlSerializable
    {
        #region Delay Colours
        /// <summary>
        /// Palette of 16 colours, indexed by delay number modulo its length, so delay 17 gets the
        /// same colour as delay 1.
        /// </summary>
        private static Color[] DELAY_COLOURS = {
            Color.DarkGreen,
            Color.Red,
            Color.Pink,
            Color.Goldenrod,
            Color.FromArgb(255, 128, 0),
            Color.Beige,
            Color.Yellow,
            Color.FromArgb(184, 255, 113),
            Color.FromArgb(40, 240, 105),
            Color.FromArgb(15, 208, 78),
            Color.FromArgb(112, 184, 184),
            Color.FromArgb(140, 234, 234),
            Color.Blue,
            Color.FromArgb(128, 128, 255),
            Color.FromArgb(166, 53, 189),
            Color.FromArgb(255, 0, 255)
        };
        #endregion

        /// <summary>
        /// Fixed rank that GetRank reports for every common delay link.
        /// </summary>
        private const int COMMON_DELAY_LINK_RANK = 70;

        /// <summary>
        /// Line thickness passed to the DXF line segment writer.
        /// </summary>
        private int DXF_LINE_THICKNESS = 5;

        /// <summary>
        /// -1 means no delay number was given; it is the value kept by the constructors that take
        /// no delay number.
        /// </summary>
        private int _DelayNum = -1;
        public int DelayNum { get { return this._DelayNum; } }

        private Color _DelayColor = Color.Empty;
        public Color DelayColor { get { return this._DelayColor; } }

        private SPTHole _Node1 = null;
        public SPTHole Node1 { get { return _Node1; } set { _Node1 = value; } }

        private SPTHole _Node2 = null;
        public SPTHole Node2 { get { return _Node2; } set { _Node2 = value; } }

        /// <summary>
        /// Maps a delay number to a palette colour. For example, 17 % 16 = 1 gives Color.Red, and
        /// -1 gives Color.Empty.
        /// </summary>
        public static Color GetColor(int delayNum)
        {
            if (delayNum != -1)
            {
                return DELAY_COLOURS[delayNum % DELAY_COLOURS.Length];
            }
            return Color.Empty;
        }
        public SPTCommonDelayClass()
            : base() { }
        public SPTCommonDelayClass(ILayer layer)
            : this()
        {
            this.Layer = layer;
            // Starts from the layer colour; the delay-number constructor then replaces it with the
            // palette colour.
            this._DelayColor = layer.LayerColor;
        }
        public SPTCommonDelayClass(SPTHole node1, SPTHole node2, ILayer layer)
            : this(layer)
        {
            this._Node1 = node1;
            this._Node2 = node2;
            // Owner comes from the first hole, so node1 must not be null here.
            this.Owner = node1.Owner;
        }
        public SPTCommonDelayClass(SPTHole node1, SPTHole node2, ILayer layer, int delayNum)
            : this(node1, node2, layer)
        {
            this._DelayNum = delayNum;
            this._DelayColor = GetColor(this._DelayNum);
        }

        /// <summary>
        /// Reverses the link's direction, which changes the "from -&gt; to" order shown by ToString
        /// and GetID and the origin returned by GetOrigin.
        /// </summary>
        public void FlipLink()
        {
            SPTHole tNode = this._Node1;
            this._Node1 = this._Node2;
            this._Node2 = tNode;
        }

        #region BaseEntity overrides
        public override object Clone()
        {
            // Uses the parameterless constructor, so every field of the copy comes from AssignData
            // rather than from a layer.
            SPTCommonDelayClass result = new SPTCommonDelayClass();
            result.AssignData(this);
            return result;
        }

        public override string ToString()
        {
            string node1Str = "null";
            if (this._Node1 != null)
            {
                node1Str = this._Node1.GetID();
            }
            string node2Str = "null";
            if (this._Node2 != null)
            {
                node2Str = this._Node2.GetID();
            }
            return string.Format("CommonDelay from {0} to {1}", node1Str, node2Str);
        }

        /// <summary>
        /// Only the delay number is compared, so two links between different holes with the same
        /// delay number count as exact matches.
        /// </summary>
        public override bool IsExact(IEntity testEntity)
        {
            return (testEntity as SPTCommonDelayClass) != null &&
                this._DelayNum == (testEntity as SPTCommonDelayClass)._DelayNum;
        }

        public override bool CanGroup()
        {
            return false;
        }

        public override bool Delete(bool withUndo, bool massive)
        {
            return base.Delete(withUndo, massive);
        }

        public override void InvalidateCalculations()
        {
            base.InvalidateCalculations();
            // Also tells the owner to invalidate its common-delay calculations; Owner must be set
            // before this runs.
            Owner.Invalidate(SPInvalidationSet.INVLD_COMMONDELAY);
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            // The base data is assigned before the type check, so a wrong type throws only after
            // the base fields have changed.
            base.AssignData(anObj, assignType);
            SPTCommonDelayClass anObject = anObj as SPTCommonDelayClass;
            if (anObject == null)
            {
                throw new System.Exception("CommonDelayClass.AssignData anObj is not a CommonDelayClass");
            }
            this._DelayNum = anObject._DelayNum;
            this._DelayColor = anObject._DelayColor;
            // Hole references are copied, not the holes themselves, so the copy and the source
            // link the same SPTHole objects.
            this._Node1 = anObject._Node1;
            this._Node2 = anObject._Node2;
        }

        public override void Link()
        {
            base.Link();
        }

        public override void Unlink()
        {
            base.Unlink();
        }

        public override bool WriteDXF(StringBuilder sb, int bestColor)
        {
            EVDxfHelper.Initialise();
            // The incoming bestColor is replaced by the closest DXF colour to the delay colour.
            // Both holes must be set, because their coordinates give the segment ends.
            bestColor = EVDxfHelper.GetBestColor(this._DelayColor);
            EVDxfHelper.WriteDXFLineSegment(sb, this.Layer.Name, bestColor, this._Node1.Coords, this._Node2.Coords, this.DXF_LINE_THICKNESS);
            return true;
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            XmlExtendedReader extReader = reader as XmlExtendedReader;
            // Each value falls back to the current field if it is missing; the colour is stored as
            // an ARGB integer, and the reads follow the same order that WriteXml uses.
            this._DelayNum = extReader.ReadInt("DelayNum", this._DelayNum);
            this._DelayColor = Color.FromArgb(extReader.ReadInt("DelayColor", this._DelayColor.ToArgb()));
            // Holes are restored through object references written by WriteObjectRef, not as
            // nested copies.
            this._Node1 = (SPTHole)extReader.ReadObjectValue("Hole1");
            this._Node2 = (SPTHole)extReader.ReadObjectValue("Hole2");
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter extWriter = writer as XmlExtendedWriter;
            extWriter.WriteValue("DelayNum", this._DelayNum);
            extWriter.WriteValue("DelayColor", this._DelayColor.ToArgb());
            extWriter.WriteObjectRef("Hole1", this._Node1);
            extWriter.WriteObjectRef("Hole2", this._Node2);
        }

        public override void Move(T3DVector offset, int grip)
        {
            // Nothing is offset, because the link's position comes from its holes; only the
            // after-move handling runs.
            AfterMove();
        }

        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            // There is no edit dialog; the call just reports success.
            return true;
        }

        public override string CopyText()
        {
            return this.GetID();
        }

        public override void AddInformation(List<string> info, int grip)
        {
            if (this._Node1 != null && this._Node2 != null)
            {
                info.Add(String.Format(strResources.stCommonDelayLinkInfo, this._Node1.GetID(), this._Node2.GetID()));
            }
            base.AddInformation(info, grip);
        }

        public override string GetStatusString()
        {
            return strResources.stCommonDelayLink;
        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            if (viewer is EVOpenGLControl)
            {
                return new SPTCommonDelayViewObj(this, viewer);
            }
            return null;
        }

        public override string GetID()
        {
            if (this._Node1 != null && this._Node2 != null)
            {
                // Without both holes, the ID falls back to the base implementation.
                return String.Format("Common delay {0} link {1}->{2}", this._DelayNum, this._Node1.GetID(), this._Node2.GetID());
            }
            return base.GetID();
        }

        public override T3DVector GetOrigin()
        {
            // Origin is the first hole's coordinates, so it changes when FlipLink swaps the ends.
            return (_Node1 as BasePoint).Coords;
        }

        public override IEnumerable<T3DVector> Grips()
        {
            // The single grip is the midpoint of the link, matching GripCount returning 1 and
            // GetGrip ignoring its index.
            yield return Get3DMidPoint();
        }

        public override T3DVector GetGrip(int grip)
        {
            return Get3DMidPoint();
        }

        public override void TransformMove(T3DTransform aMoveTrans, double scale, double angle, T3DTransform rotate, bool provUndo)
        {
            // Only flags the link as moved; the transform itself applies to the holes.
            this.MovedFlag = true;
        }

        public override int GripCount()
        {
            return 1;
        }

        public override void GetExtents(T3DRectPrism extents)
        {
            // Each hole adds to the extents only if it is set, so a half-linked entity still
            // reports a partial box.
            if (this._Node1 != null)
            {
                extents.Include(this._Node1.Coords);
            }
            if (this._Node2 != null)
            {
                extents.Include(this._Node2.Coords);
            }
        }

        protected override int GetRank()
        {
            return COMMON_DELAY_LINK_RANK;
        }

        public override bool Verify(List<string> messages)
        {
            // Base checks run first and their result is kept; each missing hole adds its own
            // message.
            bool valid = base.Verify(messages);
            if (this._Node1 == null)
            {
                messages.Add(string.Format("Null Node1 in common delay link {0}", this.GetID()));
                valid = false;
            }
            if (this._Node2 == null)
            {
                messages.Add(string.Format("Null Node2 in common delay link {0}", this.GetID()));
                valid = false;
            }
            return valid;
        }

        public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            // Nothing is drawn if either hole is hidden.
            if (!Node1.IsVisible() || !Node2.IsVisible())
            {
                return;
            }

            Point node1 = viewport.WorldToRect(Node1.Coords, rect);
            Point node2 = viewport.WorldToRect(Node2.Coords, rect);
            // Converts both hole positions to page coordinates, then draws through the point-based
            // overload.
            PrintRender(gr, viewport, node1, node2);
        }

        public void PrintRender(Graphics gr, IScalePrintViewport viewport, Point node1, Point node2)
        {
            // In black-and-white printing the line is black; otherwise it uses the delay colour,
            // with a fixed pen width of 5.
            Color color = viewport.BlackAndWhite ? Color.Black : _DelayColor;
            using (Pen hPen = new Pen(color))
            {
                hPen.Width = 5;
                gr.DrawLine(hPen, node1, node2);
            }
        }

        #endregion

        #region Private
        /// <summary>
        /// Interpolates at fraction 0.5 between the two holes; for example, holes at (0,0,0) and
        /// (10,4,0) give (5,2,0). Both holes must be set.
        /// </summary>
        private T3DVector Get3DMidPoint()
        {
            return T3DVector.FindIntermediate((this._Node1 as BasePoint).Coords,
                    (this._Node2 as BasePoint).Coords, 0.5);
        }
        #endregion
    }
}
