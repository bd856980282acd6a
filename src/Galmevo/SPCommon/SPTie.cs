/*
 * Models a directed connection between two nodes that carries an initiation-system selector, and
 * derives everything else from that selector plus the tie's length. The selector's item type
 * decides the delay and variance figures, how much product the tie consumes and how it is drawn.
 * Its length index comes from UpdateProductLength, and GetResourceUsed, AddInformation and
 * UpdateConsumption read that index. XML reading and writing use matching element names and order.
 * The static AddTie helpers replace any tie already joining the same pair of nodes, then register
 * the new tie with the context blast, its undo manager and timing invalidation.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Xml;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using Calnoza.Utils.IO;
using Calnoza.WinForms;
using QuateLio;
using static QuateLio.UndoOperation;
using static QuateLio.UndoManager;
using Galmevo.WinForms;

using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.CommonDesign.Initiation;

using Galmevo.RMLibrary;

using Galmevo.EVLibrary;

using Galmevo.SPCommon.Forms;

using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Serializable tie whose state beyond the base tie is the selector, the chosen product length
    /// index, the programmed delay and ID, and the bend used when drawing.
    /// </summary>
    [XSerializable()]
    public class SPTie: BaseTie
    {
        /// <summary>
        /// Chosen device family. Most timing, consumption and drawing members dereference it
        /// without a null test, so it must be set before they run. Verify reports a null selector.
        /// </summary>
        protected RMISSelector _Selector;
        /// <summary>
        /// Starts as ISResource.EBS_UNDEF_ID and is stored in XML under the element name "IkonID".
        /// </summary>
        protected ulong _ProgramID = ISResource.EBS_UNDEF_ID;
        /// <summary>
        /// ISResource.EBS_UNDEF_TIME marks a delay that was never programmed. AddInformation,
        /// Verify and GetTieDisplayProperties test for that value, and MeanDelay treats any
        /// negative value as unprogrammed.
        /// </summary>
        protected double _ProgDelay = ISResource.EBS_UNDEF_TIME;
        /// <summary>
        /// Index into the selector's resources for the product length used. A value of -1 means the
        /// longest available length. There is no public setter: only UpdateProductLength,
        /// AssignData and ReadXml change it.
        /// </summary>
        protected int _ISLengthInx;
        /// <summary>
        /// Whether the drawn tie curves, and to which side. It has no effect on the timing or
        /// quantity figures.
        /// </summary>
        protected BendType _Bent = BendType.None;

        private const float MAX_HEAD_SIZE = 15.0f;
        /// <summary>
        /// Base arrowhead size in print pixels, scaled by line weight in PrintRender. For example,
        /// a weight of 1 gives 15 × (1 + 1) / 2 = 15.
        /// </summary>
        private const float FIXED_HEAD_SIZE = 15.0f;

        public RMISSelector Selector
        {
            get { return _Selector; }
            set { _Selector = value; }
        }

        public double ProgramDelay
        {
            get { return _ProgDelay; }
            set { _ProgDelay = value;  }
        }

        public ulong ProgramID
        {
            get { return _ProgramID; }
            set { _ProgramID = value; }
        }

        /// <summary>
        /// Read-only from outside, so the product length can only be changed by recalculating it
        /// with UpdateProductLength.
        /// </summary>
        public int ISLengthInx
        {
            get { return _ISLengthInx; }
        }

        public BendType Bent
        {
            get { return _Bent; }
            set { _Bent = value; }
        }

        public SPTie()
            : base()
        {
        }

        /// <summary>
        /// Needs a selector, because it reads its XRID directly.
        /// </summary>
        public override string  GetRID()
        {
            return Selector.XRID;
        }

        public override RMISSelector GetSelector()
        {
            return Selector;
        }

        /// <summary>
        /// Unlike most members, it tolerates a null selector, so it can be used while diagnosing
        /// incomplete ties.
        /// </summary>
        public override string ToString()
        {
            return String.Format("SPTie {0} {1}, length {2}, inx {3}, delay {4} ID {5}", GetID(), _Selector != null ? _Selector.ToString() : "null selector", Length, _ISLengthInx, _ProgDelay, _ProgramID);
        }

        public string ToSimpleString()
        {
            return String.Format("{0} {1}, length required {2:f2}m", GetID(), _Selector?.XRID, this.Length);
        }

        /// <summary>
        /// The copy goes through AssignData, so the clone refers to the same selector object as the
        /// original rather than a copy of it.
        /// </summary>
        public override object Clone()
        {
            SPTie tieTT = new SPTie();
            tieTT.AssignData(this);
            return tieTT;
        }

        /// <summary>
        /// Prefers the collection the owner reports for this entity. If that owner gives none, a
        /// blast owner's Ties list is used, and any other owner yields null.
        /// </summary>
        protected override IList GetCollection()
        {
            if ((Owner != null) && (Owner is BaseEntityOwner))
            {
                IList list = (Owner as BaseEntityOwner).GetCollection(this);
                if (list != null) return list;
            }
            if ((Owner != null) && (Owner is SPBaseBlast))
            {
                return (Owner as SPBaseBlast).Ties;
            }

            return null;
        }

        public override bool Delete(bool withUndo, bool massive)
        {
            return base.Delete(withUndo, massive);
        }

        /// <summary>
        /// Quantities are flagged as well, because consumption and product length are derived from
        /// this tie.
        /// </summary>
        public override void InvalidateCalculations()
        {
            base.InvalidateCalculations();
            Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
        }

        /// <summary>
        /// The tie counts as visible only when both end nodes are visible.
        /// </summary>
        public override bool IsVisible()
        {
            return ((BaseEntity)Node1).IsVisible() && ((BaseEntity)Node2).IsVisible();
        }

        /// <summary>
        /// The base data is copied before the type check, so a non-SPTie argument throws only after
        /// the base part has been assigned. The selector reference is shared, not duplicated.
        /// </summary>
        public override void AssignData(object anObj, AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);
            if (!(anObj is SPTie sp))
            {
                throw new Exception("SPTie.AssignData anObj is not a SPTie");
            }
            _Selector = sp._Selector;
            _ISLengthInx = sp._ISLengthInx;
            _ProgramID = sp._ProgramID;
            _ProgDelay = sp._ProgDelay;
            _Bent = sp._Bent;
			
        }

        /// <summary>
        /// Rebinds the selector to an equivalent one owned by the new manager's resources, which
        /// must be an IResourceOwner. A special programmable device is matched on its pack, tie
        /// type and the Nom1, Mean1, Nom2 and Mean2 values. Every other selector, or a programmable
        /// one with no match, is looked up by XRID.
        /// </summary>
        public override void SetNewManager(IEntityOwner newOwner)
        {
            base.SetNewManager(newOwner);
            IResourceOwner no = newOwner as IResourceOwner;

            // Match Selector by Programmed Detonators
            RMISSelector matchedSelector = null;
            if (this.Selector.DeviceResource != null && this.Selector.DeviceResource.TieType == ISResource.TTSPECIAL && this.Selector.DeviceResource.PackName == ISResource.RID_PROGRAMMABLE)
            {
                // FirstOrDefault returns null when nothing matches, which sends control to the
                // XRID lookup below. Empty selectors are excluded before their DeviceResource is
                // read.
                matchedSelector = no.Resources.Selectors.Where(x=> !x.IsEmpty()
                  && x.DeviceResource.TieType == ISResource.TTSPECIAL
                  && x.DeviceResource.PackName == ISResource.RID_PROGRAMMABLE
                  && x.DeviceResource.Nom1 == this.Selector.DeviceResource.Nom1
                  && x.DeviceResource.Mean1 == this.Selector.DeviceResource.Mean1
                  && x.DeviceResource.Nom2 == this.Selector.DeviceResource.Nom2
                  && x.DeviceResource.Mean2 == this.Selector.DeviceResource.Mean2
                   ).FirstOrDefault();
            }
               
            // replace selector
            Selector = matchedSelector ?? no.Resources.GetSelector(Selector.XRID, false);
        }

        public override void Link()
        {
            base.Link();
        }

        public override void Unlink()
        {
            base.Unlink();
        }

        /// <summary>
        /// The reader must be an XmlExtendedReader. Elements are read in the order WriteXml writes
        /// them, and the selector's reference is registered with AddRef after it is resolved.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xerdr = reader as XmlExtendedReader;

            base.ReadXml(reader);
            _Selector = (RMISSelector)xerdr.ReadObjectValue("Selector");
            RMISSelector.AddRef(_Selector);
            _ISLengthInx = xerdr.ReadInt("LengthInx");
            // The element name "IkonID" must stay the same as the one WriteXml uses.
            _ProgramID = xerdr.ReadUInt32("IkonID");
            _ProgDelay = xerdr.ReadDouble("ProgramDelay");
            _Bent = (BendType)xerdr.ReadEnum("Bent", typeof(BendType));
        }

        /// <summary>
        /// The selector is written as an object reference, not as its full contents, so loading
        /// relies on the referenced selector being resolvable.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xewr = writer as XmlExtendedWriter;

            base.WriteXml(writer);
            xewr.WriteObjectRef("Selector", _Selector);
            xewr.WriteValue("LengthInx", _ISLengthInx);
            xewr.WriteValue("IkonID", _ProgramID);
            xewr.WriteValue("ProgramDelay", _ProgDelay);
            xewr.WriteValue("Bent", _Bent);

        }

        /// <summary>
        /// The tie's geometry follows its nodes, so the offset and grip are ignored and only the
        /// after-move handling runs.
        /// </summary>
        public override void Move(Galmevo.EVLibrary.T3DVector offset, int grip)
        {
            AfterMove();
        }

        /// <summary>
        /// Returns false for Normal ties without opening anything. Other tie types open the tie
        /// dialog for the whole selected group.
        /// </summary>
        public override bool Edit(Galmevo.EVLibrary.ToolManager manager, List<BaseEntity> group, Galmevo.EVLibrary.IViewObject editViewObj, int grip)
        {
            if (TieType == InholeTieType.Normal)
            {
                return false;
            }

            return Forms.frmEditTieDlg.Execute(AppUtils.MainForm, Owner, group);
        }

        /// <summary>
        /// Copies the selector's nominal delay as text, or an empty string when there is no
        /// selector.
        /// </summary>
        public override String  CopyText()
        {
            if (_Selector != null)
            {
                return _Selector.NomDelay.ToString();
            }
            return "";
        }

        /// <summary>
        /// Adds nothing when there is no selector. Otherwise it adds lines in a fixed order: the
        /// tie type and length, then product length details, then delay details, and finally the
        /// base information.
        /// </summary>
        public override void AddInformation(List<string> info, Int32 grip)
        {
            if (_Selector == null) return;

            switch (TieType)
            {
                case InholeTieType.Downline:
                    info.Add(String.Format(StrResources.stTieInfo1, _Selector.Abbreviation, Galmevo.WinForms.UIEditControlsMgr.DecimalFormatStr("MEASURE", Length, UnitType.Length)));
                    break;
                case InholeTieType.Normal:
                    info.Add(String.Format(StrResources.stTieInfo2, _Selector.Abbreviation, Galmevo.WinForms.UIEditControlsMgr.DecimalFormatStr("MEASURE", Length, UnitType.Length)));
                    break;
                case InholeTieType.DoubleEnded:
                    info.Add(String.Format(StrResources.stTieInfo3, _Selector.Abbreviation, Galmevo.WinForms.UIEditControlsMgr.DecimalFormatStr("MEASURE", Length, UnitType.Length)));
                    break;
            } 
            
            // For products sold in lengths: an index of -1 reports the longest available unit
            // length, a real index reports that resource's pack name, and the available lengths
            // are always listed afterwards.
            if (_Selector.SoldInLengths())
            {
                if (_ISLengthInx < 0)
                {
                    ISResource rsc = _Selector[_Selector.LongestAvailable()];
                    info.Add(String.Format(StrResources.stTieInfo4, Galmevo.WinForms.UIEditControlsMgr.DecimalFormatStr("MEASURE", rsc.UnitLength, UnitType.Length) ));
                }
                else
                {
                    ISResource rsc = _Selector[_ISLengthInx];
                    info.Add(String.Format(StrResources.stTieInfo5, rsc.PackName));
                }

                info.Add(String.Format(StrResources.stTieInfo10, _Selector.AvailableLengths()));
            }

            // Electronic selectors show either an "unprogrammed" line or the programmed delay with
            // its ID.
            if (_Selector.IsEBS())
            {
                if (_ProgDelay == ISResource.EBS_UNDEF_TIME)
                {
                    info.Add(String.Format(StrResources.stTieInfo6));
                }
                else
                {
                    info.Add(String.Format(StrResources.stTieInfo7, _ProgDelay, _ProgramID));
                }
            }
            else
            {
                // Non-electronic selectors show a delay only when the nominal delay is positive.
                // The node's nominal time is included when Node1 reports that its collar is
                // firing.
                if (_Selector.NomDelay > 0)
                {
                    if (Node1.IsCollarIsFiring())
                    {
                        info.Add(String.Format(StrResources.stTieInfo8, _Selector.NomDelay, Node1.NominalTime)); 
                    }
                    else
                        info.Add(String.Format(StrResources.stTieInfo9, _Selector.NomDelay));
                }
            }
            
            base.AddInformation(info, grip);
        }

        /// <summary>
        /// Uses the same rule for choosing a length as AddInformation and UpdateConsumption: -1
        /// means the longest available length, otherwise the stored index. Products not sold in
        /// lengths use the selector's first resource.
        /// </summary>
        public ISResource GetResourceUsed()
        {
            if (_Selector.SoldInLengths())
            {
                if (_ISLengthInx < 0)
                {
                    return _Selector[_Selector.LongestAvailable()];
                }
                else
                {
                    return _Selector[_ISLengthInx];
                }
            }
            else
            {
                return Selector.GetFirstResource();
            }
        }

        public override String GetStatusString()
        {
            return StrResources.stSurfaceTie;
        }

        /// <summary>
        /// Only the OpenGL control gets a view object; any other viewer receives null.
        /// </summary>
        public override Galmevo.EVLibrary.IViewObject GetViewObject(Galmevo.EVLibrary.IDataView viewer)
        {
            if (viewer is Galmevo.EVLibrary.EVOpenGLControl)
            {
                return new SPTieViewObj(this, viewer);
            }
            return null;
        }

        /// <summary>
        /// With both nodes present, the ID names them in tie direction, so reversing a tie changes
        /// its ID.
        /// </summary>
        public override String GetID()
        {
            if ((Node1 != null) && (Node2 != null))
            {
                return String.Format("Tie {0} -> {1}", ((BaseEntity)Node1).GetID(), ((BaseEntity)Node2).GetID());
            }
            else
                return base.GetID();
        }

        /// <summary>
        /// Collects every problem rather than stopping at the first one, and combines the results
        /// with the base verification. The valid index range is -1 to Count - 1. For example, with
        /// 3 resources the values -1, 0, 1 and 2 pass, while 3 or -2 are reported.
        /// </summary>
        public override bool Verify(List<string> messages)
        {
            bool verified = base.Verify(messages);
            String ident = GetID();

            if ((_ProgDelay != ISResource.EBS_UNDEF_TIME) && (_ProgDelay < 0))
            {
                messages.Add(String.Format("Invalid program delay {1} in tie {0}", ident, _ProgDelay));
                verified = false;
            }
            
            if (_Selector == null)
            {
                messages.Add(String.Format("Null selector in tie {0}", ident));
                verified = false;
            }
            
            if ((_Selector != null) && _Selector.IsEmpty())
            {
                messages.Add(String.Format("Non active selector in tie {0}", ident));
                verified = false;
            }

            if ((_Selector != null) && (_ISLengthInx > _Selector.Resources.Count - 1))
            {
                messages.Add(String.Format("Length index {1} invalid in tie {0}", ident, _ISLengthInx));
                    verified = false;
            }
            
            if ((_Selector != null) && (_ISLengthInx < 0) && (_ISLengthInx != -1))
            {
                messages.Add(String.Format("Length index {1} invalid in tie {0}", ident, _ISLengthInx));
                    verified = false;
            }

            return verified;
        }

        /// <summary>
        /// Two ties are exact matches when they refer to the very same selector object. Their
        /// lengths and delays are not compared.
        /// </summary>
        public virtual bool IsExact(SPTie testTie)
        {
            if (testTie == null)
            {
                return false;
            }
            return _Selector == testTie._Selector;
        }

        public override bool IsExact(IEntity testEntity)
        {
            return IsExact(testEntity as SPTie);
        }

        public override bool IsEBS()
        {
            return _Selector.IsEBS();
        }

        public bool IsProgramable()
        {
            return _Selector.IsProgramable();
        }

        /// <summary>
        /// Programmable selectors (ISPAL_EBS and eIKON) return the programmed delay, which may
        /// still be the undefined marker.
        /// </summary>
        public override double NomDelay()
        {
            if ((_Selector.ItemType == SelectorType.ISPAL_EBS) || (_Selector.ItemType == SelectorType.eIKON))
            {
                return _ProgDelay;
            }
            else
            {
                // A down-line tie to a hole's in-hole detonator adds no nominal delay (the
                // detonator's delay is the hole's); a surface tie adds its connector's delay.
                if (TieType == InholeTieType.Downline)
                {
                    return 0; // tie is turned off for NONEL see bug #5773
                }
                return _Selector.NomDelay;
            }
        }

        /// <summary>
        /// Picks one of four formulas by selector type and tie type. Any negative result falls back
        /// to NomDelay.
        /// </summary>
        public override double MeanDelay()
        {
            double delay = 0;

            if ((_Selector.ItemType == SelectorType.ISPAL_EBS) || (_Selector.ItemType == SelectorType.eIKON))
            {
                // An unprogrammed or negative delay is treated as the latest possible firing time,
                // so the tie does not appear to fire early.
                if (_ProgDelay >= 0)
                {
                    delay = _ProgDelay;
                }
                else
                {
                    delay = BaseNode.MAX_FIRING_TIME;
                }
            }
            else if ((_Selector.ItemType == SelectorType.ISPAL_GOLDDET) && (InitiationPt != null) && (Node1 is BaseHole))
            {
                // In-hole detonator on a hole: the chosen product length is used, and the
                // initiation depth is capped at that length. For example, with mean 25,
                // propagation 0.5, length 10, depth 6 and compensation 1, the delay is 25 + 0.5 ×
                // (10 − 6 − 1) = 26.5.
                double length = 0;
                if (_ISLengthInx < 0)
                {
                    length = _Selector[_Selector.LongestAvailable()].UnitLength;
                }
                else
                {
                    length = _Selector[_ISLengthInx].UnitLength;
                }

                double dep = InitiationPt.Depth;
                if (dep > length)
                {
                    dep = length;
                }

                delay = _Selector.MeanDelay + (_Selector.PropagationDelay * (length - dep - _Selector.CompensationLength));
            }
            else if (TieType == InholeTieType.Downline)
            {
                // A down-line tie adds only propagation along its length beyond the compensation
                // length, with no connector mean delay.
                delay = _Selector.PropagationDelay * (Length - _Selector.CompensationLength);
            }
            else
            {
                // A surface tie adds its connector's mean delay plus propagation along its own
                // length.
                delay = _Selector.MeanDelay + (_Selector.PropagationDelay * (Length - _Selector.CompensationLength));
            }

            // A negative value, for example when the compensation length exceeds the tie length,
            // is replaced by the nominal delay.
            if (delay < 0)
            {
                delay = this.NomDelay();
            }
            return delay;
        }

        /// <summary>
        /// Returns a variance: the sum of the squared standard deviations that apply.
        /// </summary>
        public override double Variance()
        {
            if ((_Selector.ItemType == SelectorType.ISPAL_EBS) || (_Selector.ItemType == SelectorType.eIKON))
            {
                // Programmable selectors use the first resource, which must exist, with PropCV as
                // a percentage of the mean delay and PropDel added as a fixed spread. For example,
                // CV 1 with a mean of 200 gives 2² = 4, and PropDel 0.5 adds 0.25, for a total of
                // 4.25.
                return Math.Pow(_Selector.Resources[0].PropCV * MeanDelay() / 100.0, 2) + Math.Pow(_Selector.Resources[0].PropDel, 2);
            }
            else if (TieType == InholeTieType.Downline)
            {
                // A down-line tie only adds propagation scatter along its length: (delay per length
                // × length × CV%)².
                return Math.Pow(_Selector.PropagationDelay * Length * _Selector.PropagationCV / 100.0, 2);
            }
            else
            {
                // A surface tie adds the selector's own variance to the length scatter. For
                // example, propagation 0.5, length 20 and CV 10 give (0.5 × 20 × 10 / 100)² = 1 on
                // top of the selector's variance.
                return _Selector.Variance +
                    Math.Pow(_Selector.PropagationDelay * Length * _Selector.PropagationCV / 100.0, 2);
            }
        }

        /// <summary>
        /// Only relay, cord relay, cord delay and eIKON selectors count as bidirectional.
        /// </summary>
        public override bool IsBidirectional()
        {
            return ((_Selector.ItemType == SelectorType.eNONEL_RELAY)
                || (_Selector.ItemType == SelectorType.eCORD_RELAY)
                || (_Selector.ItemType == SelectorType.ISPAL_CORDDEL)
                || (_Selector.ItemType == SelectorType.eIKON));
        }

        /// <summary>
        /// After deserialization the tie's position is recomputed from its nodes.
        /// </summary>
        public override void AfterLoad()
        {
            this.UpdatePosition();
        }

        /// <summary>
        /// Does nothing without a blast context, and leaves the index unchanged when there is no
        /// selector. The required length is inflated by SurfaceWastePC. For a double-ended tie from
        /// a hole, or a down-line tie into a hole, the initiation depth is added first. For
        /// example, depth 8, length 4 and 10% waste give (8 + 4) × 1.1 = 13.2 for GetBestLength.
        /// </summary>
        public override void UpdateProductLength()
        {
            if (BlastContext.Context == null)
            {
                return;
            }

            if ((TieType == InholeTieType.DoubleEnded) && (InitiationPt != null) && (Node1 is SPHole))
            {
                if (_Selector != null)
                {
                    _ISLengthInx = (_Selector as RMISSelector).GetBestLength((InitiationPt.Depth + Length) * (1 + BlastContext.Context.BaseDesignData.SurfaceWastePC / 100.0));
                }
            }
            else if ((TieType == InholeTieType.Downline) && (InitiationPt != null) && (Node2 is SPHole))
            {
                if (_Selector != null)
                {
                    _ISLengthInx = (_Selector as RMISSelector).GetBestLength((InitiationPt.Depth + Length) * (1 + BlastContext.Context.BaseDesignData.SurfaceWastePC / 100.0));
                }
            }
            else if (_Selector != null)
            {
                _ISLengthInx = (_Selector as RMISSelector).GetBestLength(Length * (1 + BlastContext.Context.BaseDesignData.SurfaceWastePC / 100.0));
            }
        }

        /// <summary>
        /// Adds this tie's product use according to the selector type. Types not listed add
        /// nothing, and a null selector adds nothing.
        /// </summary>
        public override void UpdateConsumption(RMConsumption consumption)
        {
            if (_Selector != null)
            {

                switch (_Selector.ItemType)
                {
                    case SelectorType.ISPAL_SIGTUBE:
                    case SelectorType.ISPAL_EBS:
                    case SelectorType.eCORD_NONEL:
                    case SelectorType.eIKON:
                        // A down-line tie is the lead of the hole's in-hole detonator, which the hole
                        // loading counts; surface ties count one connector each.
                        if (TieType != InholeTieType.Downline)
                        {
                            // An index of -1 books the longest available length with the fourth
                            // argument set to true. A chosen index books that resource with it set
                            // to false.
                            if (ISLengthInx < 0)
                            {
                                consumption.Add(_Selector[_Selector.LongestAvailable()], 1, RMConsumptionType.ISItems,
                                                true, 0, _Selector, RMConsumption.ConsumptionSource.Plan);
                            }
                            else
                            {
                                consumption.Add(_Selector[_ISLengthInx], 1, RMConsumptionType.ISItems,
                                                false, 0, _Selector, RMConsumption.ConsumptionSource.Plan);
                            }
                        }
                        break;
                    case SelectorType.eNONEL_RELAY:
                    case SelectorType.eCORD_RELAY:
                        // Relays are booked by length, inflated by the waste percentage. For
                        // example, 20 m with 5% waste gives 21.
                        consumption.Add(_Selector[0], Length * (1 + BlastContext.Context.BaseDesignData.SurfaceWastePC / 100.0), RMConsumptionType.ISLength,
                                        false, 0, _Selector, RMConsumption.ConsumptionSource.Plan);
                        break;
                    case SelectorType.ISPAL_CORDDEL:
                        // A cord delay books one delay unit plus the cord length with waste.
                        consumption.Add(_Selector.CordDelayResource, 1, RMConsumptionType.ISItems,
                                        false, 0, _Selector, RMConsumption.ConsumptionSource.Plan);
                        consumption.Add(_Selector.CordResource, Length * (1 + BlastContext.Context.BaseDesignData.SurfaceWastePC / 100.0), RMConsumptionType.ISLength,
                                        false, 0, _Selector, RMConsumption.ConsumptionSource.Plan);
                        break;
                    case SelectorType.eRCORD:
                        // One unit of the selector's first resource is booked per tie.
                        consumption.Add(_Selector[0], 1, RMConsumptionType.ISItems,
                                        false, 0, _Selector, RMConsumption.ConsumptionSource.Plan);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Draws nothing if either node is hidden. If the blast shows grade points but none of the
        /// collar, track or charge views, the ends move to each hole's grade point so the tie joins
        /// the points actually drawn. World points are then mapped into the rectangle, and a
        /// non-zero screenPrint becomes true.
        /// </summary>
        public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, Single screenPrint)
        {
            if ((!((BaseEntity)Node1).IsVisible()) || (!((BaseEntity)Node2).IsVisible()))
            {
                return;
            }

            Galmevo.EVLibrary.T3DVector t1 = ((BasePoint)Node1).Coords;
            Galmevo.EVLibrary.T3DVector t2 = ((BasePoint)Node2).Coords;

            if (Owner is SPBlast)
            {
                SPBlast blast = (Owner as SPBlast);

                bool holesVisible = blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar)
                    || blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualHoleCollar)
                    || blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.BestCollar)
                    || blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Charges)
                    || blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation)
                    || blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDesignTrack)
                    || blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDrilledTrack)
                    || blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualChargeTrack)
                    || blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.BestTrack)
                    || blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.DippedTrack);

                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint) && !holesVisible)
                {
                    BaseHole bh1 = Node1 as BaseHole;
                    if (bh1 != null)
                        t1 = bh1.GradePt;

                    BaseHole bh2 = Node2 as BaseHole;
                    if (bh2 != null)
                        t2 = bh2.GradePt;
                }
            }

            PrintRender(gr, viewport, viewport.WorldToRect(t1, rect), viewport.WorldToRect(t2, rect), 1f, screenPrint != 0.0f);
        }

        /// <summary>
        /// Black-and-white viewports force every tie colour to black.
        /// </summary>
        private Color CheckPrintColor(IScalePrintViewport viewport, Color color)
        {
            if (viewport.BlackAndWhite)
                return Color.Black;
            return color;
        }

        /// <summary>
        /// Draws the tie in device pixels: arrowheads stacked back from node2, a straight or bent
        /// line from node1 up to the last arrowhead, ticks near the middle, and an optional centred
        /// label.
        /// </summary>
        public void PrintRender(Graphics gr, IScalePrintViewport viewport, Point node1, Point node2, float lineWeight, bool screenPrint)
        {
            // The unit vector and the normal are derived from the pixel delta. The normal is left
            // at the tie's own pixel length, so bend displacements act as fractions of that
            // length. For example, dx = 100 and dy = 0 give a normal of (0, 100), so a
            // displacement of 0.225 shifts a point by 22.5 pixels.
            float dx = node2.X - node1.X, dy = node2.Y - node1.Y;
            float mag = (float)Math.Sqrt(Convert.ToDouble(dx * dx) + Convert.ToDouble(dy * dy));
            float xUnit = (mag == 0.0f) ? 0.0f : dx / mag;
            float yUnit = (mag == 0.0f) ? 0.0f : dy / mag;
            float xN = -dy; // normal to line
            float yN = dx; // normal to line

            int segments = 6;

            // A zero-length tie has no direction to draw, so nothing is rendered.
            if (mag == 0)
            {
                // not possible to render this tie
                return;
            }

            // Line width comes from the layer if there is one, otherwise from the given weight. It
            // is doubled for screen prints.
            float pWeight = (Layer == null) ? lineWeight * 1.5f : Layer.LineWeight * 2.5f;
            if (screenPrint)
            {
                pWeight *= 2.0f;
            }
            Color drawColor = CheckPrintColor(viewport, _Selector.DeviceColor);
            // When tie colouring is turned off in the default values, black overrides the device
            // colour.
            if (!BlastContext.Context.SPDefaultValues.UseColorTies)
            {
                drawColor = System.Drawing.Color.Black;
            }
            
            int nheads, nticks;
            string label;
            SPTie._LabelStyle labelStyle;
            bool solidArrow;
            SPTie._LineStyle linestyle;
            bool cordtick;
            GetTieDisplayProperties(_Selector, _ProgDelay, out nheads, out nticks, out label, out labelStyle, out solidArrow, out linestyle, out cordtick);

            using (Brush mainBrush = new SolidBrush(drawColor))
            using (Pen pen = new Pen(drawColor))
            {
                float headSize = (Layer == null) ? (FIXED_HEAD_SIZE * (lineWeight + 1.0f) / 2.0f) : (FIXED_HEAD_SIZE * (Layer.LineWeight + 1) / 2.0f);
                if (screenPrint)
                {
                    headSize *= 1.0f;
                }
                float bendStartLength = 1.0f;
                int x;

                // Arrowhead x spans from headSize × x to headSize × (x + 1) back from node2.
                // bendStartLength ends as the fraction where the line must stop. For example, mag
                // 150, headSize 15 and 2 heads give 1 − 30/150 = 0.8. With no heads it stays 1, so
                // the line reaches node2.
                for (x = 0; x < nheads; x++)
                {
                    PointF tail = new PointF(node2.X - headSize * x * xUnit, node2.Y - headSize * x * yUnit);
                    PointF head = new PointF(node2.X - headSize * (x+1) * xUnit, node2.Y - headSize * (x+1) * yUnit);
                    bendStartLength = 1.0f - (headSize * (x+1) / mag);
                    
                    // Both ends of each arrowhead are shifted by the bend at their own fractions
                    // along the tie, so the heads sit on the curve.
                    if (_Bent != BendType.None)
                    {
                        // Adjust the position of the head and tail end points
                        // for displacement of tie bias.
                        float tBend = -GetBendDisp(1.0f - (headSize * x / mag));
                        tail.X += Convert.ToInt32(tBend * xN);
                        tail.Y += Convert.ToInt32(tBend * yN);
                        tBend = -GetBendDisp(bendStartLength);
                        head.X += Convert.ToInt32(tBend * xN);
                        head.Y += Convert.ToInt32(tBend * yN);
                    }

                    PointF tailhead = new PointF(head.X - tail.X, head.Y - tail.Y);
                    // Half of the tail-to-head vector, turned sideways, gives the two base corners
                    // at the farther point. The triangle's apex is the end nearer node2.
                    PointF headShift = new PointF(tailhead.Y / 2, tailhead.X / 2);
                    Point[] arrow = { new Point(Convert.ToInt32(tail.X), // backnode
                                                Convert.ToInt32(tail.Y)),
                                      new Point(Convert.ToInt32(head.X + headShift.X), // Up
                                                Convert.ToInt32(head.Y - headShift.Y)),
                                      new Point(Convert.ToInt32(head.X - headShift.X), // Down
                                                Convert.ToInt32(head.Y + headShift.Y))
                                    };
                    if (solidArrow)
                    {
                        gr.FillPolygon(mainBrush, arrow);
                    }

                    gr.DrawPolygon(pen, arrow);
                }

                // Wire-style ties are drawn dashed, and every other style is drawn solid.
                if (linestyle == _LineStyle.Wire)
                {
                    pen.DashStyle = DashStyle.Dash;
                }
                else
                {
                    pen.DashStyle = DashStyle.Solid;
                }

                pen.Width = pWeight;
                // A bent line is approximated by six straight segments, from node1 up to
                // bendStartLength. For example, at 0.8 the segments end at 0.133, 0.267, and so on
                // up to 0.8.
                if (_Bent != BendType.None)
                {
                    Point lastPt = node1;
                    for (int m = 1; m <= segments; m++)
                    {
                        float dist = m * bendStartLength / segments;
                        float tBend = -GetBendDisp(dist);
                        Point newPt = new Point(Convert.ToInt32(node1.X + (dist * dx) + (tBend * xN)),
                                                Convert.ToInt32(node1.Y + (dist * dy) + (tBend * yN)));
                        gr.DrawLine(pen, lastPt, newPt);

                        lastPt = newPt;
                    }
                }
                else
                {
                    gr.DrawLine(pen, node1, new Point(Convert.ToInt32(node1.X + (bendStartLength * dx)),
                                                      Convert.ToInt32(node1.Y + (bendStartLength * dy))));
                }

                pen.DashStyle = DashStyle.Solid;
                // Ticks return to a solid pen. Their start is pulled back along the line by nticks
                // × headSize / 4 so the group sits around the midpoint.
                PointF midPoint = new PointF(((node1.X + node2.X) / 2.0f) - (nticks * headSize * xUnit) / 4,
                                             ((node1.Y + node2.Y) / 2.0f) - (nticks * headSize * yUnit) / 4);

                // Each tick moves forward by half a head size. When cordtick is false a chevron is
                // drawn through the tip; otherwise a single slash is drawn.
                for (int y = 0; y < nticks; y++)
                {
                    float tickLength = headSize * xUnit / 2.0f;
                    float tickHeight = headSize * yUnit / 2.0f;
                    PointF lastTip = new PointF(midPoint.X + y * tickLength, midPoint.Y + y * tickHeight);
                    if (_Bent != BendType.None)
                    {
                        // On a bent tie, ticks follow the bend displacement at the midpoint.
                        float tBend = -GetBendDisp(0.5f);
                        lastTip.X += (tBend * xN);
                        lastTip.Y += (tBend * yN);
                    }
                    PointF tip = new PointF(lastTip.X, lastTip.Y);
                    PointF ltail = new PointF(lastTip.X - tickLength - tickHeight, lastTip.Y + tickLength - tickHeight);
                    PointF rtail = new PointF(lastTip.X - tickLength + tickHeight, lastTip.Y - tickLength - tickHeight);
                    PointF rside = new PointF(lastTip.X + tickLength + tickHeight, lastTip.Y - tickLength + tickHeight);

                    if (!cordtick)
                    {
                        gr.DrawLine(pen, ltail, tip);
                        gr.DrawLine(pen, tip, rtail);
                    }
                    else
                    {
                        gr.DrawLine(pen, ltail, rside);
                    }
                }

                // The box is sized with the full print font, but the text uses a font at 0.66 of
                // that size, centred at the (possibly bent) midpoint. Boxed gives an outlined
                // white box, Solid gives white text on black, and other styles give black text on
                // white.
                if (label != "")
                {
                    PointF middle = new PointF((node1.X + node2.X) / 2.0f, (node1.Y + node2.Y) / 2.0f);
                    if (_Bent != BendType.None)
                    {
                        float tBend = -GetBendDisp(0.5f);
                        middle.X += Convert.ToInt32(tBend * xN);
                        middle.Y += Convert.ToInt32(tBend * yN);
                    }
                    
                    SizeF size = gr.MeasureString(label, viewport.TextPrintFont);
                    RectangleF rect = new RectangleF(new PointF(middle.X - size.Width / 2f, middle.Y - size.Height / 2), size);

                    // The smaller font is created on each call and disposed by the using block.
                    using (Font smallerFont = new Font(viewport.TextPrintFont.FontFamily, viewport.TextPrintFont.Size * 0.66f))
                    {
                        SizeF size2 = gr.MeasureString(label, smallerFont);
                        PointF middle2 = new PointF(middle.X - size2.Width / 2f, middle.Y - size2.Height / 2);

                        if (labelStyle == SPTie._LabelStyle.Boxed)
                        {
                            gr.FillRectangle(Brushes.White, rect);
                            gr.DrawRectangle(pen, Rectangle.Truncate(rect));
                            gr.DrawString(label, smallerFont, mainBrush, middle2);
                        }
                        else if (labelStyle == SPTie._LabelStyle.Solid)
                        {
                            gr.FillRectangle(Brushes.Black, rect);
                            gr.DrawString(label, smallerFont, Brushes.White, middle2);
                        }
                        else
                        {
                            gr.FillRectangle(Brushes.White, rect);
                            gr.DrawString(label, smallerFont, Brushes.Black, middle2);
                        }
                    }
                       
                }

            }
        }

        /// <summary>
        /// Determines number of head ticks, overall ticks and label of tie for rendering
        /// </summary>
        public static void GetTieDisplayProperties(RMISSelector _Selector, double _ProgDelay, out int nheads, out int nticks, out string label, out _LabelStyle labelStyle, out bool solidArrow, out _LineStyle linestyle, out bool cordtick)
        {
            // default props
            nheads = 0;
            nticks = 0;
            label = "";
            labelStyle = _LabelStyle.Normal;
            solidArrow = true;
            linestyle = _LineStyle.Normal;
            cordtick = true;

            // Each selector type sets its own subset of the defaults above.
            switch (_Selector.ItemType)
            {
                case SelectorType.ISPAL_GOLDDET:
                case SelectorType.ISPAL_SIGTUBE:
                    // Index values 1 to 12 are encoded as 1 to 3 heads plus 0 to 3 ticks. For
                    // example, Index 5 gives (4 % 3) + 1 = 2 heads and 4 / 3 = 1 tick. Above 12,
                    // one head plus the index as a label is used. Index 0 gives 0 heads and 0
                    // ticks, because C# remainder and division truncate toward zero.
                    if (_Selector.Index <= 12)
                    {
                        nheads = (_Selector.Index - 1) % 3 + 1;
                        nticks = (_Selector.Index - 1) / 3;
                    }
                    else
                    {
                        nheads = 1;
                        label = " " + _Selector.Index.ToString() + " ";
                        labelStyle = _LabelStyle.Normal;
                    }
                    break;

                // Relays have no arrowheads and are labelled only when Index is above 1.
                case SelectorType.eNONEL_RELAY:
                    if (_Selector.Index > 1)
                    {
                        label = _Selector.Index.ToString();
                    }
                    labelStyle = _LabelStyle.Normal;
                    break;

                // A cord delay shows its nominal delay in a box.
                case SelectorType.ISPAL_CORDDEL:
                    label = String.Format(" {0} ", _Selector.NomDelay);
                    labelStyle = _LabelStyle.Boxed;
                    break;

                // Index 1 gets a single chevron tick in place of a label. Higher indices are
                // labelled.
                case SelectorType.eCORD_RELAY:
                    if (_Selector.Index > 1)
                    {
                        label = " " + _Selector.Index.ToString() + " ";
                    }
                    else
                    {
                        cordtick = false;
                        nticks = 1;
                    }
                    linestyle = _LineStyle.Wire;
                    break;

                // For example, Index 5 gives 2 heads and 1 tick. From Index 7 the head count is
                // forced to 1 and the index is labelled, while the single tick remains.
                case SelectorType.eCORD_NONEL:
                    nheads = (_Selector.Index - 1) % 3 + 1;
                    if (_Selector.Index > 3)
                    {
                        nticks = 1;
                    }
                    if (_Selector.Index > 6)
                    {
                        nheads = 1;
                        label = " " + _Selector.Index.ToString() + " ";
                        labelStyle = _LabelStyle.Normal;
                    }
                    linestyle = _LineStyle.Wire;
                    break;

                // An unprogrammed delay shows "?". Otherwise the delay is rounded to whole units.
                case SelectorType.ISPAL_EBS:
                    if (_ProgDelay == ISResource.EBS_UNDEF_TIME)
                    {
                        label = " ? ";
                    }
                    else
                    {
                        label = " " + _ProgDelay.ToString("F0") + " ";
                    }
                    labelStyle = _LabelStyle.Boxed;
                    linestyle = _LineStyle.Wire;
                    break;

                // Shows one head and its nominal delay, rounded and boxed.
                case SelectorType.eRCORD:
                    nheads = 1;
                    labelStyle = _LabelStyle.Boxed;
                    label = " " + _Selector.NomDelay.ToString("F0") + " ";
                    break;

                // Encoded the same way as the cord relay case.
                case SelectorType.eIKON:
                    if (_Selector.Index > 1)
                    {
                        label = " " + _Selector.Index.ToString() + " ";
                    }
                    else
                    {
                        cordtick = false;
                        nticks = 1;
                    }
                    linestyle = _LineStyle.Wire;
                    break;

                // Any other type draws one head only.
                default:
                    nheads = 1;
                    break;
            }
        }

        /// <summary>
        /// Searches only Node1's forward ties for one ending at Node2, so a tie in the opposite
        /// direction is not found. Every forward tie is cast to SPTie.
        /// </summary>
        public static SPTie GetTie(BaseNode aNode1, BaseNode aNode2)
        {
            foreach (SPTie tie in aNode1.ForwardTies)
            {
                if (tie.Node2 == aNode2)
                    return tie;
            }

            return null;
        }

        public static SPTie AddTie(BaseNode aNode1, BaseNode aNode2, RMISSelector selector, BendType bend)
        {
            // The forward tie is looked up before anything is deleted, so its initiation point can
            // still be reused below.
            SPTie existingTie = SPTie.GetTie(aNode1, aNode2);
            InitiationPoint initPt = null;
            // An in-hole detonator needs a hole with a free initiation point. If there is none,
            // an existing tie with the same selector gives its initiation point to the new tie;
            // otherwise the call returns null.
            if (selector.ItemType == SelectorType.ISPAL_GOLDDET)
            {
                // get first unallocated detonator
                if (!(aNode1 is BaseHole))
                    return null;

                initPt = (aNode1 as BaseHole).GetUnassignedGolddet(selector);
                if (initPt == null) // need to keep existing tie's detonator
                {
                    if ((existingTie == null) || (existingTie.Selector != selector))
                        return null;
                    initPt = existingTie.InitiationPt;
                }
            }

            // Deletions are recorded for undo. The detonator's initiation point has already been
            // captured.
            if (existingTie != null)
            {
                existingTie.Delete(true, false);
            }

            // A tie in the reverse direction is removed too, so at most one tie joins the pair
            // after this call.
            existingTie = SPTie.GetTie(aNode2, aNode1);
            if (existingTie != null)
            {
                existingTie.Delete(true, false);
            }

            return AddTie(aNode1, aNode2, selector, bend, initPt);
        }

        /// <summary>
        /// Needs BlastContext.Context to be an SPBaseBlast. A non-null initiation point makes the
        /// tie double-ended. The tie is linked before it is put on the system initiation layer,
        /// added to the blast and marked for undo. Its position is updated and blast timing is
        /// invalidated last.
        /// </summary>
        public static SPTie AddTie(BaseNode aNode1, BaseNode aNode2, RMISSelector selector, BendType bend, InitiationPoint initPt)
        {
            SPTie newTT = new SPTie();

            newTT.Node1 = aNode1;
            newTT.Node2 = aNode2;

            newTT.Selector = selector;
            newTT.Bent = bend;

            if (initPt != null)
            {
                newTT.TieType = InholeTieType.DoubleEnded;
                newTT.InitiationPt = initPt;
            }

            SPBaseBlast blast = BlastContext.Context as SPBaseBlast;
            newTT.Link();

            newTT.Layer = blast.LayerManager.LayerByID(SPLayerDefs.INIT_SYSLAYER);
            blast.AddEntity(newTT, false);
            blast.UndoManager.MarkForAddUndo(newTT);
            newTT.Invalidate(UndoOperationType.Add);
            newTT.UpdatePosition();
            blast.Invalidate(SPInvalidationSet.INVLD_TIMING);
            return newTT;
        }

        /// <summary>
        /// The sign of the bend: AntiClockwise negates the displacement in GetBendDisp.
        /// </summary>
        public enum BendType
        {
            None = 0,
            Clockwise,
            AntiClockwise
        }

        /// <summary>
        /// Seven samples taken at steps of 1/6 along the tie. They are zero at both ends, so a bent
        /// tie still meets its nodes.
        /// </summary>
        private static readonly float[] BENDY_DISPS = new float[] { 0.0f, 0.125f, 0.200f, 0.225f, 0.200f, 0.125f, 0.0f };
        private const float BEND_SCALE = 1.0f;

        /// <summary>
        /// Linearly interpolates the table and returns 0 outside the range 0 to 1. For example, a
        /// fraction of 0.25 gives 1.5 steps: 0.125 × 0.5 + 0.2 × 0.5 = 0.1625. A fraction of
        /// exactly 1 gives index 6, which has no next sample, so the result is 0.
        /// </summary>
        public float GetBendDisp(float dist)
        {
            if ((dist < 0.0f) || (dist > 1.0f))
            {
                return 0.0f;
            }

            float incr = 1.0f / (BENDY_DISPS.Length - 1);
            int inx = Convert.ToInt32(Math.Truncate(dist / incr));
            float relInx = (dist / incr) - inx;
            float disp = 0.0f;
            if (inx < BENDY_DISPS.Length - 1)
            {
                disp = BEND_SCALE * (BENDY_DISPS[inx] * (1 - relInx) + BENDY_DISPS[inx + 1] * relInx);
            }

            if (_Bent == BendType.AntiClockwise)
            {
                return -disp;
            }
            else
            {
                return disp;
            }
        }

        /// <summary>
        /// The label appearance chosen per selector type and applied by PrintRender.
        /// </summary>
        public enum _LabelStyle
        {
            Normal,
            Boxed,
            Solid
        }

        /// <summary>
        /// Wire ties are drawn dashed, and Normal ties solid.
        /// </summary>
        public enum _LineStyle
        {
            Normal,
            Wire
        }

    }
}
