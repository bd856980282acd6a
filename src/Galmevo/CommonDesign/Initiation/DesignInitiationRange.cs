/*
 * Describes one charge-length band of an initiation rule: the charge it applies to (ChargeInx),
 * its MinLength and MaxLength, and the initiation points placed on that charge. Clone goes through
 * AssignData, which deep-clones the point list so the copy's points are independent. Overlaps,
 * CompareTo and the XML methods all work on these same length bounds and charge index.
 */
using System;
using static QuateLio.UndoManager;

using System.Collections.Generic;
using Calnoza.Utils;
using QuateLio;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections;
using Calnoza.Utils.IO;
using Galmevo.RMLibrary;
using Galmevo.WinForms;

namespace Galmevo.CommonDesign.Initiation 
{
	/// <summary>
	/// Represents the definition of a Common Charge Initiation Point
	/// </summary>
	[XSerializable()]
	public class DesignInitiationRange : ICloneable, IXmlSerializable, IComparable
	{
		#region Properties

		// Minimum length of the charge the rule applies to
		private double _MinLength = 0.0;
		public double MinLength
		{
			get { return _MinLength; }
			set { _MinLength = value; }
		}

		// Maximum length of the charge the rule applies to
		private double _MaxLength = 0.0;
		public double MaxLength
		{
			get { return _MaxLength; }
			set { _MaxLength = value; }
		}

		// Charge to show rule on 0-indexed from left
		private int _ChargeInx = 0;
		/// <summary>
		/// The chart draws index 0 as its top stub and bolds the stub of the selected range.
		/// </summary>
		public int ChargeInx
		{
			get {	return _ChargeInx;		}
			set {	_ChargeInx = value; }
		}

        public string ChargeLabel {get; set;}

		public string ConditionsStr
		{
			get { return GetConditions(); }
		}

		// Initiation points of the range
		private List<DesignInitiationPt> _Points = null;
		/// <summary>
		/// Read-only. ReadXml fills the list created in the constructor, and AssignData replaces
		/// it.
		/// </summary>
		public List<DesignInitiationPt> Points
		{
			get { return _Points; }
		}
		
		#endregion
		
		public DesignInitiationRange()
		{
			_Points = new List<DesignInitiationPt>();
		}

		public override string ToString()
		{
			return string.Format("Charge {0} from {1:F1} to {2:F1}", _ChargeInx, _MinLength, _MaxLength);
		}

        #region ICloneable Members

        public object Clone()
        {
			DesignInitiationRange pt = new DesignInitiationRange();
			pt.AssignData(this, AssignDataType.Clone);

			return pt;
        }

        #endregion

        #region IUndo Members
        public void AssignData(object anObj, AssignDataType assignType)
        {
            DesignInitiationRange obj = anObj as DesignInitiationRange;
            if (obj == null)
            {
                throw new ArgumentException("Attempted AssignData from non DesignInitiationRange object");
            }

            _ChargeInx = obj._ChargeInx;
            _MaxLength = obj._MaxLength;            
            _MinLength = obj._MinLength;
            _Points = CalnozaUtils.DeepCloneList(obj._Points);
        }

        #endregion

        /// <summary>
        /// Ranges are treated as half-open, so bounds that only touch do not overlap. [0,10) and
        /// [10,20) return false at the first test; [0,10) and [5,15) return true.
        /// </summary>
        public bool Overlaps(DesignInitiationRange range)
        {
            if(_MaxLength<=range._MinLength) return false;
            if(_MinLength>=range._MaxLength) return false;

            return true;
        }

        /// <summary>
        /// Applies the same half-open test to a bare min/max pair.
        /// </summary>
        public bool Overlaps(double min, double max)
        {
            if(_MaxLength<=min) return false;
            if(_MinLength>=max) return false;

            return true;
        }
		
        #region IXmlSerializable Members

		public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            XmlExtendedReader r = (XmlExtendedReader)reader;
			
			_ChargeInx = r.ReadInt("ChargeInx");
			
			_MinLength = r.ReadDouble("MinLength");
			
			_MaxLength = r.ReadDouble("MaxLength");
			
			// Reads into the list the constructor created.
			r.ReadList("Points", (IList)_Points);
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter w = (XmlExtendedWriter)writer;
			
			w.WriteValue("ChargeInx", _ChargeInx);
			
			w.WriteValue("MinLength", _MinLength);
			
			w.WriteValue("MaxLength", _MaxLength);
			
			w.WriteList("Points", (IList)_Points);
        }
        #endregion

		#region IComparable Members

		/// <summary>
		/// Orders by ChargeInx ascending, then by MinLength descending within a charge because the
		/// comparison is reversed. Minimums of 0 and 5 on one charge sort as 5, then 0.
		/// </summary>
		public int CompareTo(object obj)
        {
			if(_ChargeInx == ((DesignInitiationRange)obj)._ChargeInx)
			{
				return ((DesignInitiationRange)obj).MinLength.CompareTo(MinLength);
				
			}
			else
			{
				return _ChargeInx.CompareTo(((DesignInitiationRange)obj)._ChargeInx);
			}
		}
		#endregion
		
		/// <summary>
		/// Gets a text description of the initiators
		/// </summary>
		/// <returns></returns>
		private string GetConditions()
		{
		   // Shows both bounds in display depth units to one decimal, for example "2.0 - 6.5".
		   return string.Format("{0:F1} - {1:F1}", UnitsMgr.Convert(MinLength, UnitType.Depth),
											UnitsMgr.Convert(MaxLength, UnitType.Depth));
		}
	}
}
