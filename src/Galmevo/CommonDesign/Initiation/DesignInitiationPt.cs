/*
 * Holds one initiation point of a charge rule: the initiator selector, an optional primer with its
 * count, a DRX resource, a design offset, and the point's place in the charge as a position plus a
 * percentage depth. Setting Position runs UpdatePosition, which overwrites PercentageDepth with
 * 10, 50 or 90 for Top, Middle and Bottom or Grade, and leaves it alone for Custom. A custom depth
 * must therefore be set after the position. The RID string properties resolve resources through
 * the blast context, ReadXml and WriteXml persist the same fields by element name, and points sort
 * by percentage depth.
 */
using System;
using Calnoza.Utils;

using Galmevo.RMLibrary;
using Calnoza.Utils.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Galmevo.WinForms;
using QuateLio;
using Galmevo.CommonDesign.Properties;

namespace Galmevo.CommonDesign.Initiation
{
	[XSerializable()]
	public class DesignInitiationPt : IXmlSerializable, ICloneable, IComparable
	{
		#region Properties

		// RM initiator resource
		private RMISSelector _Selector = null;
		public RMISSelector Selector
		{
			get { return _Selector; }
			set { SetSelector(value); }
		}
		
		// RM Booster resource	
		private ExplResource _Primer = null;
		public ExplResource Primer
		{
			get { return _Primer; }
			set { SetPrimer(value); }
		}

		// Number of primers
        private int _PrimerCount = 0;
        public int PrimerCount
		{
			get { return _PrimerCount; }
			set { _PrimerCount = value; }
		}

        // Design offset (ms) of initiator
        private double _DesignOffset = 0;
        public double DesignOffset
        {
            get { return _DesignOffset; }
            set { SetDesignOffset(value); }
        }

		// Position of initiator as abstract: maybe derived from Custom value
		private InitPointPosition _Position = InitPointPosition.Bottom;
		public InitPointPosition Position
		{
			get { return _Position; }
			set { SetPosition(value); }
		}

        // DRX resource (IS only)
        private ISResource _Drx = null;
        public ISResource Drx
        {
            get { return _Drx; }
            set { _Drx = value; }
        }

        // Custom  percentage depth for primer
		private double _PercentageDepth = 90.0;
		public double PercentageDepth
		{
			get { return _PercentageDepth; }
			set { _PercentageDepth = value; }
		}

        public string PositionStr
        {
            get { return GetPosition(); }
        }
        public string BoosterStr
        {
            get { return GetBooster(); }
        }

        public string InitiatorStr
        {
            get
            {
                return GetInitiator();
            }
        }

        public string InitiatorRID
        {
            // Returns null when there is no selector. The setter looks the id up and keeps the old
            // selector if the lookup throws.
            get { return _Selector?.XRID; }
            set { SetSelector(value); }
        }

        public string DrxRID
        {
            // Returns an empty string rather than null when there is no DRX. Setting null or ""
            // clears it.
            get { return _Drx?.GetGRID() ?? string.Empty; }
            set { SetDrx(value); }
        }

        public string PrimerRID
        {
            get
            {
                // Returns "" for no primer. On set, only exactly "" clears the primer; any other
                // id is looked up.
                if (_Primer == null)
            	    return "";

                return _Primer.GetGRID();
            }
            set { SetPrimer(value); }
        }

		#endregion
		
		public DesignInitiationPt()
		{
			
		}

        public DesignInitiationPt(RMISSelector selector)
        {
            _Selector = selector;
        }
 

		/// <summary>
		/// Custom has no case here, so a custom depth survives. Grade shares the 90% used for
		/// Bottom.
		/// </summary>
		public void UpdatePosition()
		{
			switch(_Position)
			{
				case InitPointPosition.Top:
					_PercentageDepth = 10;
					break;
				case InitPointPosition.Middle:
					_PercentageDepth = 50;
					break;
				case InitPointPosition.Bottom:
				case InitPointPosition.Grade:
					_PercentageDepth = 90;
					break;
			}
		}

        private void SetDesignOffset(double offset)
        {
            _DesignOffset = offset;
        }

        // based on inits depth can be overridden by calculation
        public static double GetDepth(double deckLength, InitPointPosition position, double percentageDepth)
        {
            // Only Custom uses percentageDepth; the other positions use fixed places, measured
            // from the top of the deck. Any result closer than MaxPrimerOffset to either end falls
            // back to mid-deck. For a deck of 10 with an offset of 0.5: Top gives 0.5, Bottom
            // gives 9.5, Custom 90% gives 9.0, and Custom 98% gives 9.8, which is past 9.5 and
            // becomes 5.
            double depth;
            var maxdepth = BlastContext.Context.BaseDesignData.MaxPrimerOffset;
            var enddepth = deckLength - maxdepth;
            switch(position)
            {
                case InitPointPosition.Top:
                    depth = maxdepth;
                    break;
                case InitPointPosition.Middle:
                    depth = deckLength / 2.0;
                    break;
                case InitPointPosition.Custom:
                    depth = (percentageDepth/100.0) * deckLength;
                    break;
                default:
                    depth = deckLength - maxdepth;
                    break;
            }
            // When the deck is shorter than twice the offset, no depth passes this test and every
            // position ends at half the deck. Math.Max then keeps a negative deck length from
            // giving a negative depth.
            if(depth < maxdepth || depth > (deckLength - maxdepth))
                depth = deckLength/2.0;
            depth = Math.Max(depth, 0);
            return depth;

        }

		public void TopPrime()
		{
			_Position = InitPointPosition.Top;
			_PercentageDepth = 10.0;
			UpdatePosition();
		}

		public void BottomPrime()
		{
			_Position = InitPointPosition.Bottom;
			_PercentageDepth = 90.0;
			UpdatePosition();
		}

		public void MidPrime()
		{
			_Position = InitPointPosition.Middle;
			_PercentageDepth = 50.0;
			UpdatePosition();
		}

        /// <summary>
        /// UpdatePosition turns Grade into a 90% depth.
        /// </summary>
        public void GradePrime()
        {
            _Position = InitPointPosition.Grade;
            UpdatePosition();
        }

		public void CustomPrime()
		{
			_Position = InitPointPosition.Custom;
			// UpdatePosition leaves Custom untouched, so this 50% is the depth that stands.
			_PercentageDepth = 50.0;
			UpdatePosition();
		}
		
		public override string ToString()
		{
			string s = "Unknown";
			
			if(_Selector != null)
				s = _Selector.XRID;

			return string.Format("{0} depth {1:F1} position {2} ", s, 
				_PercentageDepth, _Position );
		}

        public string ToStringRule()
        {
            string sInit = "Unknown";
            // The selector's XRID is looked up in its own manager; a null at any step leaves
            // "Unknown".
            var init = _Selector?.Manager?.GetResource(_Selector?.XRID) as ISResource;
            if(init != null)
                    sInit = init.GetUsefulDisplayString();

            string sPos = _Position.ToString();
            // Only a Custom position appends the percentage, for example "Custom 35%".
            if(_Position == InitPointPosition.Custom)
            {
                sPos += string.Format(" {0:F0}%", _PercentageDepth );
            }
            return sInit + " position "+sPos;
        }

		public string ToStringX()
		{
			string s = "";
            // Selector is dereferenced without a check, so it must be set.
            if(Selector.IsEBS())
            {
                s = string.Format("{0} (?)ms", Selector.DeviceResource.Abbrev);
            }
            else if(Selector.IsGoldDet())
            {
                s = string.Format("{0} {1:F0}ms", Selector.DeviceResource.Abbrev, Selector.DeviceResource.Nom2);
            }
            else if(Selector.HasDelay())
            {
                s = string.Format("{0} {1:F0}ms", Selector.DeviceResource.Abbrev, Selector.DeviceResource.Nom1);
            }
            else
            {
                s = String.Format("{0}", Selector.Abbreviation);
            }
            // The depth always goes on a second line. A primer adds a third line with its total
            // weight converted to display units.
            s = s + System.Environment.NewLine + string.Format("Positioned at {0:f0}%", _PercentageDepth);

            if (_Primer != null)
                s = s + System.Environment.NewLine + 
                    string.Format("{0} {1:F1}{2}", Primer.Abbrev, UnitsMgr.Convert(Primer.PackWght*PrimerCount, UnitType.ProductWeight), UnitsMgr.UnitStr(UnitType.ProductWeight));

			return s;
		}

        public double PrimerWeight()
        {
            if (_Primer == null)
                return 0.0;

            // For example, a pack weight of 0.4 with a count of 2 gives 0.8.
            return _Primer.PackWght * _PrimerCount;
        }


		public void SetNewManager(RMSelectorMgr mgr)
		{
            // Rebinds the point to the matching objects held by another manager: the selector by
            // XRID, and the primer and DRX through GetResource.
            if (_Selector != null)
            {
                _Selector = mgr.GetSelector(_Selector.XRID, true);
            }
			_Primer = (ExplResource)mgr.GetResource(_Primer);
            _Drx = (ISResource)mgr.GetResource(_Drx);
		}
        #region ICloneable Members

        public object Clone()
        {
            // MemberwiseClone is shallow, so the copy shares the selector, primer and DRX objects.
            // The remaining fields are value types.
            DesignInitiationPt pt = (DesignInitiationPt)this.MemberwiseClone();
            return pt;
        }

        #endregion
		
        #region IXmlSerializable Members
        
		public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The reader must be an XmlExtendedReader; the cast throws otherwise.
            XmlExtendedReader r = (XmlExtendedReader)reader;
            // Note - update RMSelectorMgr Addref if selector are serialised
            _Selector = (RMISSelector)r.ReadObjectValue("Selector");     // Selector is member of resource mgr
            RMISSelector.AddRef(_Selector);

            _Primer = (ExplResource)r.ReadObjectValue("Primer");
            // We need to ensure this primer is from the resources
            _Primer = (ExplResource)BlastContext.Context.Resources.EnsureFromResources(_Primer);
    		BaseResource.AddRef(_Primer);
            _PrimerCount = r.ReadInt("NumPrim");
            _DesignOffset= r.ReadDouble("Offset");
            // Position is assigned to the field rather than through the setter, so UpdatePosition
            // cannot overwrite the depth read at the end.
            _Position = (InitPointPosition)r.ReadEnum("Position", typeof(InitPointPosition));

            _Drx = (ISResource)r.ReadObjectValue("Drx");
            _Drx = (ISResource)BlastContext.Context.Resources.EnsureFromResources(_Drx);
    		BaseResource.AddRef(_Drx);
			// The current value (90 on a new point) is passed as the fallback for files without
			// this element.
			_PercentageDepth = r.ReadDouble("PercentageDepth", _PercentageDepth);
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter w = (XmlExtendedWriter)writer;
            // These element names must match the ones ReadXml reads.
            w.WriteObjectRef("Selector", _Selector);
            w.WriteObjectRef("Primer", _Primer);
            w.WriteValue("NumPrim", _PrimerCount);
            w.WriteValue("Offset", _DesignOffset);
            w.WriteValue("Position", _Position);
            w.WriteObjectRef("Drx", _Drx);
			w.WriteValue("PercentageDepth", _PercentageDepth);
        }
        #endregion
		
		#region IComparable Members

		public int CompareTo(object obj)
        {
			// Sorts ascending by percentage depth. obj must be a DesignInitiationPt or the cast
			// throws.
			return _PercentageDepth.CompareTo(((DesignInitiationPt)obj)._PercentageDepth);
		}

		#endregion
		
		private string GetPosition()
		{
            // Custom shows the percentage, while Grade, Top and Bottom use string resources. Any
            // other value falls through to Middle.
            if(Position == InitPointPosition.Custom)
            {
                return string.Format("{0:F0}%", PercentageDepth);
            }
            if(Position == InitPointPosition.Grade)
            {
               return StrResources.stGrade;
            }
            
            if(Position == InitPointPosition.Top)
            {
                return StrResources.stTop;
            }
            if(Position == InitPointPosition.Bottom)
            {
               return StrResources.stBottom;
            }
            // Middle
            return StrResources.stMiddle;
		}
        
        private string GetInitiator()
        {
            if (Selector != null)
            {
                return Selector.Abbreviation;
            }
            return "";
        }
		
		private string GetBooster()
		{
			if(Primer == null)
				return "";
			
			// Empty when there is no primer or it has no pack name.
			return Primer.PackName ?? "";
		}

        #region Helpers

        private void SetSelector(RMISSelector selector)
        {
            _Selector = selector;
        }

        private void SetDepth(double depth)
        {
			// Position is set first because its setter resets the depth; the depth assigned
			// afterwards is kept.
			Position = InitPointPosition.Custom;
            PercentageDepth = depth;
        }

        private void SetPrimer(ExplResource primer)
        {
            _Primer = primer;
        }

        private void SetPosition(InitPointPosition position)
        {
			_Position = position;
            UpdatePosition();
        }

        private void SetPrimer(string xrid)
        {
            if (xrid == "")
            {
                _Primer = null;
                return;
            }

            Primer = (ExplResource)BlastContext.Context.Resources.GetResource(xrid);
        }
		
		private void SetSelector(string selectorxrid)
		{
			// On any failure a message is shown and the current selector is left in place.
			try
			{
                Selector = BlastContext.Context.Resources.GetSelector(selectorxrid, true);
			}
			catch
			{
                DevExpress.XtraEditors.XtraMessageBox.Show(StrResources.stBadSelector);
			}
			
		}

        private void SetDrx(string drxxrid)
        {
            if (string.IsNullOrEmpty(drxxrid))
            { 
                _Drx = null;
                return; 
            }

            _Drx = (ISResource)BlastContext.Context.Resources.GetResource(drxxrid);
        }

        #endregion Helpers

    }
}
