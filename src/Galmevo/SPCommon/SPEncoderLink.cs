/*
 * Represents one directed step of an encoder path from hole Node1 to hole Node2, keyed by encoder,
 * horizon and charge number; a link with no Node2 marks the open end of a path. Link and Unlink
 * keep each hole's NextEncoderLinks and PrevEncoderLinks lists matched to the link, and AddLink,
 * Delete and Verify walk from hole to hole through these lists. AddLink reuses or reverses a
 * matching link, drops a trailing open-end link and renumbers a path it joins. Delete splits a
 * path by moving the links after it onto an unused encoder number. The rest covers XML
 * persistence, printing as an arrowhead and a bend offset curve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Drawing;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using System.Windows.Forms;
using QuateLio;
using static QuateLio.UndoOperation;
using static QuateLio.UndoManager;
using Calnoza.Utils.IO;
using System.Collections;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
    [XSerializable]
    public class SPEncoderLink : BaseEntity
    {
        #region Constants

        /// <summary>
        /// Draw ordering for encoder links
        /// </summary>
        private const int ENCODERLINK_RANK = 65;

        #endregion

        /// <summary>
        /// Order of the link along its encoder's walk (the link distance of the hole it leaves).
        /// </summary>
        public int SubRank { get; set; }
        #region Private Members

        /// <summary>
        /// Start and end holes: GetOrigin, ReadXml and the five-argument constructor dereference
        /// Node1 without a check, while a null Node2 marks the open end of a path.
        /// </summary>
        private SPHole _Node1;
        private SPHole _Node2;

        /// <summary>
        /// Together these three numbers form the key that GetLink, Matches and the path walks
        /// compare; consecutive links that share a key make up one path.
        /// </summary>
        private int _Encoder;
        private int _Horizon;
        private int _ChargeNum;

        /// <summary>
        /// Bend direction used by GetBendDisp; AntiClockwise negates the offset and any other value
        /// leaves it positive.
        /// </summary>
        private SPTie.BendType _Bent = SPTie.BendType.None;

        private const float BEND_SCALE = 1.0F;
        #endregion

        #region Public properties

        public SPHole Node1
        {
            get { return _Node1; }
            set { _Node1 = value; }
        }

        public SPHole Node2
        {
            get { return _Node2; }
            set { _Node2 = value; }
        }

        public int Encoder
        {
            get { return _Encoder; }
            set { _Encoder = value; }
        }
       
        public int Horizon
        {
            get { return _Horizon; }
            set { _Horizon = value; }
        }
      
        public int ChargeNum
        {
            get { return _ChargeNum; }
            set { _ChargeNum = value; }
        }

        public SPTie.BendType Bent
        {
            get { return _Bent; }
            set { _Bent = value; }
        }

        #endregion

        #region Construction and Destruction

        public SPEncoderLink()
        {
            _Node1 = null;
            _Node2 = null;
            _ChargeNum = 0;
            _Horizon = 0;
            _Encoder = 0;
        }

        /// <summary>
        /// Takes its Owner from node1, so node1 must not be null; it does not call Link, so the
        /// holes' link lists stay unchanged until Link is called.
        /// </summary>
        public SPEncoderLink(SPHole node1, SPHole node2, int encoder, int horizon, int charge)
        {
            _Node1 = node1;
            _Node2 = node2;
            _Encoder = encoder;
            _ChargeNum = charge;
            _Horizon = horizon;
            Owner = node1.Owner;
        }

        #endregion

        #region Display

        public T3DVector Get3DMidPoint()
        {
            // Component-wise average of the two hole positions; both holes must be set.
            T3DVector mid = new T3DVector((_Node1.Coords.X + _Node2.Coords.X) / 2, ((_Node1.Coords.Y + _Node2.Coords.Y) / 2),
                                    (_Node1.Coords.Z + _Node2.Coords.Z) / 2);
            return mid;
        }

        public override string ToString()
        {
            String node1 = "null";
            if (_Node1 != null)
                node1 = _Node1.GetID();
            String node2 = "null";
            if (_Node2 != null)
                node2 = _Node2.GetID();

            return String.Format("SPEncoderLink from {0} to {1} order {2}",
                                    node1, node2, SubRank);
        }

		#endregion

		#region Data Methods

		public override object Clone()
        {
            SPEncoderLink aLink = new SPEncoderLink();
            aLink.AssignData(this);
            return aLink;
        }

		#endregion Data Methods

		#region Add/Delete 

		public override bool CanGroup()
		{
			return false;
		}

		/// <summary>
		/// Supplies the owning blast's EncoderLinks list, or null when the owner is not an SPBlast.
		/// </summary>
		protected override IList GetCollection()
		{
			if (Owner != null && Owner is SPBlast)
				return (Owner as SPBlast).EncoderLinks;
			return null;
		}

		/// <summary>
		/// Removes the link without the path split that Delete performs; AddLink uses it to drop an
		/// open-end link that a new link replaces.
		/// </summary>
		public bool DeleteOnly(bool withUndo, bool massive)
		{
			InvalidateCalculations();
			return base.Delete(withUndo, massive);
		}


        /// <summary>
        /// Unless massive is set and provided the owner is an SPBlast, deleting a link splits its
        /// path: the links after it move to an unused encoder number and become a separate path.
        /// </summary>
        public override bool Delete(bool withUndo, bool massive)
        {
            SPBlast aBlast = Owner as SPBlast;

            if (aBlast != null && !massive)
            {
                // Finds the lowest encoder id from 0 up to the logger limit that no path uses;
                // with ids 0, 1 and 3 in use and a limit of 8, freeEncoder becomes 2. If every id
                // is taken it stays -1, nothing is renumbered and the link is still deleted.
                List<EncoderInfo> encInfo = aBlast.GetEncoderInfo();
                int maxNum = BlastContext.Context.SPDefaultValues.MaxEBSSupportedLoggers();
                int freeEncoder = -1;
                for (int i=0; i<maxNum; i++)
                {
                    // Is encoder #i listed 
                    if (!encInfo.Any(x => x.EncoderId == i))
                    {
                        freeEncoder = i;
                        break;
                    }
                }

                if (freeEncoder > -1)
                {
                    // Encoder is available
                    SPHole aHole = _Node2;
                    // When Node1 has no incoming link, the link is the first of its path; a copy
                    // ending nowhere is linked and added in its place, so the head hole keeps an
                    // open-end link for this key.
                    if (this._Node1.PrevEncoderLinks.Count == 0)
                    {
                        SPEncoderLink newPrevLink = (SPEncoderLink)this.Clone();
                        newPrevLink.Node2 = null;
                        newPrevLink.Link();
                        aBlast.AddEntity(newPrevLink, false);
                        if (withUndo)
                        {
                            aBlast.UndoManager.MarkForAddUndo(newPrevLink);
                        }
                    }

                    // Any encoder links above me
                    if (aHole != null)
                    {
                        // Walks forward from Node2 and relabels each outgoing link with this key
                        // to freeEncoder; for A→B (this), B→C, C→D, the links B→C and C→D move to
                        // the new encoder. Relabelled links no longer match this link's Encoder,
                        // and the walk stops at a hole with no matching link or after an open-end
                        // link sets aHole to null.
                        while (aHole != null && aHole.NextEncoderLinks.Any(x => x.Encoder == Encoder && x.Horizon == Horizon && x.ChargeNum == ChargeNum))
                        {
                            foreach (SPEncoderLink plink in aHole.NextEncoderLinks.Where(x => x.Encoder == Encoder && x.Horizon == Horizon && x.ChargeNum == ChargeNum))
                            {
                                if (withUndo)
                                {
                                    // Each relabelled link is marked for edit undo before its
                                    // Encoder changes.
                                    aBlast.UndoManager.MarkForEditUndo(plink);
                                }
                                plink.Encoder = freeEncoder;
                                aHole = plink.Node2;
                            }
                        }
                    }
                }
                InvalidateCalculations();

            }

            return base.Delete(withUndo,massive);
        }

        /// <summary>
        /// Passing -1 for encoder or charge matches any value, but horizon has no wildcard;
        /// Matches(-1, 2, -1) is true for every link on horizon 2.
        /// </summary>
        public bool Matches(int encoder, int horizon, int charge)
        {
            if (encoder != -1 && this._Encoder != encoder)
                return false;

            if (_Horizon != horizon)
                return false;

            if (charge != -1 && this._ChargeNum != charge)
                return false;

            return true;
        }

        /// <summary>
        /// Marks the owner's hookup and timing results as stale; Owner must be set, since it is
        /// dereferenced here.
        /// </summary>
        public override void InvalidateCalculations()
        {
            base.InvalidateCalculations();
            Owner.Invalidate(SPInvalidationSet.INVLD_HOOKUP);
            Owner.Invalidate(SPInvalidationSet.INVLD_TIMING);
        }

        #endregion

        #region Get/Set Methods

        public override void AssignData(Object anObj, AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);
            SPEncoderLink dipLink = anObj as SPEncoderLink;
            if (dipLink == null)
            {
                throw new Exception("SPEncoderLink.AssignData anObj is not a SPDipLink");
            }
            // Copies hole references, so the copy points at the same holes but is not entered in
            // their link lists; Link does that.
            this._Node1 = dipLink._Node1;
            this._Node2 = dipLink._Node2;
            this._Encoder = dipLink._Encoder;
            this._ChargeNum = dipLink._ChargeNum;
            this._Horizon = dipLink._Horizon;
            this._Bent = dipLink._Bent;
        }

        #endregion Get/Set Methods

        #region Link Methods

        /// <summary>
        /// The Contains checks stop repeated calls from adding the link twice; a null end is
        /// skipped, so an open-end link appears only in Node1's outgoing list.
        /// </summary>
        public override void Link()
        {
            base.Link();

            if (_Node1 != null && !_Node1.NextEncoderLinks.Contains(this))
                _Node1.NextEncoderLinks.Add(this);
            if (_Node2 != null && !_Node2.PrevEncoderLinks.Contains(this))
                _Node2.PrevEncoderLinks.Add(this);
        }

        public override void Unlink()
        {
            base.Unlink();
            if (_Node1 != null)
                _Node1.NextEncoderLinks.Remove(this);
            if (_Node2 != null)
                _Node2.PrevEncoderLinks.Remove(this);
        }

        /// <summary>
        /// Unlinks first so the link leaves the lists it was in under its old direction, then swaps
        /// and relinks. A→B becomes B→A, now held in B's outgoing list and A's incoming list.
        /// </summary>
        public void Flip()
        {
            Unlink();
            SPHole oldNode1 = Node1;
            Node1 = Node2;
            Node2 = oldNode1;
            Link();
        }

        #endregion

        #region XML serialization

        /// <summary>
        /// Registers the link in the holes' lists directly rather than through Link. Hole1 is
        /// dereferenced, so a stored link needs a start hole, while a missing Hole2 is accepted.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
			
            XmlExtendedReader xreader = reader as XmlExtendedReader;
            _Node1 = (SPHole)xreader.ReadObjectValue("Hole1");
            _Node2 = (SPHole)xreader.ReadObjectValue("Hole2");
            _Node1.NextEncoderLinks.Add(this);
            if (_Node2 != null)
			    _Node2.PrevEncoderLinks.Add(this);

            _Horizon = xreader.ReadInt("Horizon", 0);
            _ChargeNum = xreader.ReadInt("ChargeNum", 0);
            _Encoder = xreader.ReadInt("Encoder", 0);
            _Bent = (SPTie.BendType) xreader.ReadEnum("Bent", typeof(SPTie.BendType));
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter xwriter = writer as XmlExtendedWriter;
            // Holes are written as object references, which ReadXml turns back into hole objects
            // with ReadObjectValue.
            xwriter.WriteObjectRef("Hole1", _Node1);
            xwriter.WriteObjectRef("Hole2", _Node2);
            xwriter.WriteValue("Horizon", _Horizon);
            xwriter.WriteValue("ChargeNum", _ChargeNum);
            xwriter.WriteValue("Encoder", _Encoder);
            xwriter.WriteValue("Bent", _Bent);
        }
        #endregion

        #region Testing methods

        /// <summary>
        /// Test if an encoder link is exactly like another.
        /// </summary>
        /// <param name="testTie">The encoder link to test</param>
        /// <returns></returns>
        public virtual bool IsExact(SPEncoderLink testTie)
        {
            if (testTie == null)
                return false;

            // Compares only the key, not the holes, so two links between different holes count as
            // exact when encoder, horizon and charge all match.
            if (_Encoder == testTie._Encoder)
                return (_Horizon == testTie._Horizon) && (_ChargeNum == testTie._ChargeNum);
            return false;
        }

        /// <summary>
        /// Test if an entity is exactly like this encoder link. Needed when implementing the IEntityList
        /// interface.
        /// </summary>
        /// <param name="testEntity">The entity to test</param>
        /// <returns></returns>
        public override bool IsExact(IEntity testEntity)
        {
            return IsExact(testEntity as SPEncoderLink);
        }

        #endregion

        #region Data modifying methods

        public override void Move(T3DVector offset, int grip)
        {
            // The offset is ignored because the link has no position of its own; its extents come
            // from its holes.
            AfterMove();
        }

        /// <summary>
        /// Launch a dialog to get edit information from the user
        /// </summary>
        /// <returns>true if the entity should be edited</returns>
        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            return frmEditEncoderLinkDlg.Execute(AppUtils.MainForm, Owner,group);
        }

        public override String CopyText()
        {
            return GetID();
        }
        #endregion

        #region Information

        /// <summary>
        /// Get information about the encoder link
        /// </summary>
        /// <param name="info">the info list to add to</param>
        /// <param name="grip">if the cursor snapped to a grip then this
        /// integer the number of the grip</param>
        public override void AddInformation(List<String> info, int grip)
        {
            if (_Node1 != null && _Node2 != null)
            {
                // Only a link with both ends gets the from-to line; open-end links add just the
                // base information.
                info.Add(String.Format(StrResources.stDipLinkInfo, _Node1.GetID(), _Node2.GetID()));
            }

            base.AddInformation(info, grip);
        }

        /// <summary>
        /// Get the status string
        /// </summary>
        /// <returns>the entity status string</returns>
        public override String GetStatusString()
        {
            return StrResources.stDipLink;
        }
        #endregion

        #region Drawing
        public override IViewObject GetViewObject(IDataView viewer)
        {
            // Only OpenGL views get a view object; other viewers receive null.
            if (viewer is EVOpenGLControl)
                return new SPEncoderPathViewObj(this, viewer);
            else
                return null;
        }
        #endregion

        #region Identification

        /// <summary>
        /// Gets the "official" entity id
        /// </summary>
        public override String GetID()
        {
            // Gives "Encoder link H1->H2" when both holes are set; open-end links fall back to the
            // base ID.
            if (_Node1 != null && _Node2 != null)
                return "Encoder link " + _Node1.GetID() + "->" + _Node2.GetID();
            else
                return base.GetID();
        }
        #endregion

        #region Geometric

        /// <summary>
        /// Returns location of the encoder link.
        /// </summary>
        public override T3DVector GetOrigin()
        {
            return _Node1.Coords;
        }

        /// <summary>
        /// Get the grip coords
        /// </summary>
        public override IEnumerable<T3DVector> Grips()
        {
            yield return null;
        }

        /// <summary>
        /// Returns the coordinates of the selected node.
        /// </summary>
        public override T3DVector GetGrip(int grip)
        {
            return null;
        }

        /// <summary>
        /// Apply a transformation to the encoder link
        /// </summary>
        public override void TransformMove(T3DTransform aMoveTrans, double scale, double angle, T3DTransform rotate, bool provUndo)
        {
            // Only flags the move, since the link's geometry follows its holes.
            MovedFlag = true;
        }

        /// <summary>
        /// Number of grips
        /// </summary>
        public override int GripCount()
        {
            return 0;
        }
        #endregion

        #region Extents

        /// <summary>
        /// Returns all the extents of the encoder link.
        /// </summary>
        public override IEnumerable<T3DVector> GetExtentPoints()
        {
            // An open-end link contributes only Node1's position to the extents.
            if (_Node1 != null)
            {
                yield return _Node1.Coords;
            }
            if (_Node2 != null)
            {
                yield return _Node2.Coords;
            }
        }

        #endregion

        #region IEntity

        /// <summary>
        /// Get the drawing rank
        /// </summary>
        protected override int GetRank()
        {
            return ENCODERLINK_RANK;
        }
        #endregion

        #region Verify
        /// <summary>
        /// Checks that Node1 exists, that each present end lists this link, and that no reverse
        /// link with the same key exists; for A→B, a B→A link on the same encoder, horizon and
        /// charge is reported.
        /// </summary>
        public override bool Verify(List<String> messages)
        {
            bool valid = base.Verify(messages);

            if (_Node1 == null)
            {
                messages.Add(string.Format("Null Node1 in encoder link {0}", GetID()));
                valid = false;
            }

            if (_Node1 != null && !_Node1.NextEncoderLinks.Contains(this))
            {
                messages.Add(String.Format("Encoder link originating {0} not connected", Node1.HoleID));
                valid = false;
            }

            if (_Node2 != null && !_Node2.PrevEncoderLinks.Contains(this))
            {
                messages.Add(String.Format("Encoder link ending on {0} not connected", Node2.HoleID));
                valid = false;
            }

            if (Node2 != null && GetLink(Node2, Node1, Encoder, Horizon, ChargeNum) != null)
            {
                messages.Add(String.Format("Encoder link ending on {0} has invalid reverse link", Node2.HoleID));
                valid = false;
            }
            return valid;
        }
        #endregion
        #region Printing and exporting
        public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            // Skips links with a missing or hidden end, then maps both hole positions from world
            // coordinates to page points.
            if (Node1 == null || Node2 == null) return;
            if (!Node1.IsVisible() || !Node2.IsVisible()) return;
            PrintRender(gr, viewport, 
                            viewport.WorldToRect(Node1.Coords, rect),
                            viewport.WorldToRect(Node2.Coords, rect));
        }

        /// <summary>
        /// Draws a filled triangle along the link, inset 10 units from each end and 5 units wide on
        /// each side. From (0,0) to (30,40): distance 50, arrow step (6,8), perpendicular (-4,3),
        /// so the tip is (24,32) and the base corners are (2,11) and (10,5). A zero-length link
        /// draws nothing.
        /// </summary>
        public void PrintRender(Graphics gr, IScalePrintViewport viewport, Point node1, Point node2)
        {
			float xArrow, yArrow, xPerp, yPerp;
			float dx = node2.X - node1.X;
            float dy = node2.Y - node1.Y;
            float hole1Dist = (float)Math.Sqrt(Convert.ToDouble(dx * dx) + Convert.ToDouble(dy * dy));
            if (hole1Dist != 0)
            {
                float arrowHeadWidth = 5;
                float arrowHeadLength = 10;
                xArrow = dx / hole1Dist * arrowHeadLength;
                yArrow = dy / hole1Dist * arrowHeadLength;
                xPerp = -dy / hole1Dist * arrowHeadWidth;
                yPerp = dx / hole1Dist * arrowHeadWidth;

                // Black is used for black-and-white output; otherwise the link's layer colour is
                // used.
                Color pathColour = (viewport.BlackAndWhite) ? Color.Black : Layer.LayerColor;

                using (var aBrush = new SolidBrush(pathColour))
                {
                    using (var aPen = new Pen(pathColour))
                    {
                        PointF arrowBase = new PointF(node1.X + xArrow, node1.Y + yArrow);
                        PointF arrowTip = new PointF(node2.X - xArrow, node2.Y - yArrow);
                        // The triangle's base points are offset by ±perp. Both components take the
                        // same sign so the two base points straddle the line.
                        Point[] pts = { new Point(Convert.ToInt32(arrowTip.X), Convert.ToInt32(arrowTip.Y)),
                                         new Point(Convert.ToInt32(arrowBase.X + xPerp), Convert.ToInt32(arrowBase.Y + yPerp)),
                                         new Point(Convert.ToInt32(arrowBase.X - xPerp), Convert.ToInt32(arrowBase.Y - yPerp))  };
                        gr.FillPolygon(aBrush, pts);
                        gr.DrawPolygon(aPen, pts);
                    }
                }
            }
        }

        #endregion
        #region Bends
        /// <summary>
        /// Bend offset samples at seven evenly spaced points from start to end, symmetric and
        /// largest at the middle.
        /// </summary>
        private static readonly float[] BENDY_DISPS = new float[] { 0, 0.125f, 0.2f, 0.225f, 0.2f, 0.125f, 0 };

        /// <summary>
        /// Interpolates linearly between table samples for a position from 0 to 1 along the link,
        /// returning 0 outside that range. With six intervals of 1/6, dist 0.25 gives lowindex 1
        /// and frac 0.5, so the result is 0.5×0.125 + 0.5×0.2 = 0.1625. At dist 1 lowindex is 6,
        /// the bounds check fails and the result stays 0, matching the last sample.
        /// </summary>
        public float GetBendDisp(float dist)
        {
            if (dist < 0 || dist > 1)
            {
                return 0;
            }
            else
            {
                float ddist = 1.0F / (BENDY_DISPS.Length - 1);
                int lowindex = Convert.ToInt32(Math.Truncate(dist / ddist));
                float frac = (dist / ddist) - lowindex;

                float result = 0;
                if (lowindex < (BENDY_DISPS.Length - 1))
                {
                    result = BEND_SCALE * ((BENDY_DISPS[lowindex] * (1 - frac)) + BENDY_DISPS[lowindex + 1] * frac);
                }

                if (_Bent == SPTie.BendType.AntiClockwise)
                {
                    return -result;
                }
                else
                {
                    return result;
                }
            }
        }
        #endregion

        #region Creation
        public static SPEncoderLink GetLink(SPHole aHole1, SPHole aHole2, int encoder, int horizon, int chargeNum)
        {
            if (aHole1 == null) return null;
            // Returns the first outgoing link of aHole1 with this key that ends at aHole2; passing
            // null for aHole2 finds the open-end link.
            return aHole1.NextEncoderLinks.FirstOrDefault(x => x._Encoder == encoder && x.Horizon == horizon && x.ChargeNum == chargeNum && x.Node2 == aHole2);
        }

        /// <summary>
        /// Every change here is recorded with undo, and the result is either an existing link or a
        /// new one; no duplicate link for the same holes and key is added.
        /// </summary>
        public static SPEncoderLink AddLink(SPHole hole1, SPHole hole2, int encoder, int horizon, int chargeNum, SPTie.BendType bend)
        {
            SPBlast blast = BlastContext.Context as SPBlast;
            SPEncoderLink e = GetLink(hole1, hole2, encoder, horizon, chargeNum);
            SPEncoderLink eR = GetLink(hole2, hole1, encoder, horizon, chargeNum);
            if (e != null) return e;                                             // Duplicate entries not allowed
            // A reverse link with this key is turned around in place and returned instead of
            // adding a second link.
            if (eR != null)
            {
                eR.Flip();
                eR.Invalidate(UndoOperationType.Delete);
                return eR;
            }
            // If hole1's first outgoing link for this key is an open end and the new link has a
            // real end, that open end is removed because the path now continues to hole2.
            if (hole1.NextEncoderLinks.Any(x => x.Encoder == encoder && x.Horizon == horizon && x.ChargeNum == chargeNum)
                && hole1.NextEncoderLinks.First(x => x.Encoder == encoder && x.Horizon == horizon && x.ChargeNum == chargeNum).Node2 == null && hole2 != null)
            {
                // We have reached the end of the path so delete the empty link
                var emptyLink = GetLink(hole1, null, encoder, horizon, chargeNum);
                emptyLink.DeleteOnly(true, false);
            }

            if (hole2 != null && hole2.IsHeadOfPath(horizon, chargeNum, encoder))
            {
                // We have extended to an existing path so need to renumber that also
                SPEncoderLink oldPath = (SPEncoderLink)hole2.NextEncoderLinks.FirstOrDefault(x => x.Horizon == horizon && x.ChargeNum == chargeNum && x.Encoder != encoder)?.Clone();
                if (oldPath != null)
                {
                    SPHole aHole = hole2;
                    SPEncoderLink aEncLink = aHole.NextEncoderLinks.FirstOrDefault(x => x.Horizon == oldPath.Horizon && x.ChargeNum == oldPath.ChargeNum && x.Encoder == oldPath.Encoder);
                    // Follows the joined path from hole2 and gives each link the new encoder so
                    // both paths share one number; an open-end link reached at the tail is deleted
                    // with undo.
                    while (aEncLink != null)
                    {
                        blast.UndoManager.MarkForEditUndo(aEncLink);
                        aEncLink.Encoder = encoder;
                        aHole = aEncLink.Node2;
                        if (aHole == null)
                        {
                            aEncLink.Delete(true, false);
                            aEncLink = null;
                        }
                        else
                        {
                            aEncLink = aHole.NextEncoderLinks.FirstOrDefault(x => x.Horizon == oldPath.Horizon && x.ChargeNum == oldPath.ChargeNum && x.Encoder == oldPath.Encoder);
                        }
                    }
                }

                SPEncoderLink eNew = new SPEncoderLink {Node1 = hole1, Node2 = hole2, Encoder = encoder, Horizon = horizon, ChargeNum = chargeNum, Bent = bend};
                eNew.Link();
                eNew.Layer = blast.LayerManager.LayerByID(85);
                blast.AddEntity(eNew, false);
                eNew.Selected = false;
                blast.UndoManager.MarkForAddUndo(eNew);
                eNew.Invalidate(UndoOperationType.Delete);
                return eNew;
            }
            else
            {
                SPEncoderLink eNew = new SPEncoderLink();
                eNew.Node1 = hole1;
                eNew.Node2 = hole2;
                eNew.Encoder = encoder;
                eNew.Horizon = horizon;
                eNew.ChargeNum = chargeNum;
                eNew.Link();
                eNew.Layer = blast.LayerManager.LayerByID(85);

                blast.AddEntity(eNew, false);
                eNew.Selected = false;
                blast.UndoManager.MarkForAddUndo(eNew);
                eNew.Invalidate(UndoOperationType.Delete);
                return eNew;
            }
        }
        #endregion
    }
}
