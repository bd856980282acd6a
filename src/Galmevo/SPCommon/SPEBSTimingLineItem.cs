/*
 * Holds one timing row of three lengths, burn rate, relief and progress, stored in internal units.
 * The Display properties convert to and from the user's length units through UnitsMgr. SegmentID
 * is worked out from the item's position in the shared Owner list. The XML form and clones carry
 * only the three values, so code that loads or clones an item must set Owner before SegmentID is
 * read.
 */
using System;
using System.Collections.Generic;
using Calnoza.Utils.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using QuateLio;

namespace Galmevo.SPCommon
{
    [XSerializable()]
    public class SPEBSTimingLineItem : IXmlSerializable, ICloneable
    {
        #region Private Members

        /// <summary>
        /// List that contains this item, which SegmentID depends on; it is not written by WriteXml
        /// and not copied by AssignData.
        /// </summary>
        private List<SPEBSTimingLineItem> _Owner;
        private double _BurnRate;
        private double _Relief;
        private double _Progress;

        #endregion

        #region Public Properties

        public List<SPEBSTimingLineItem> Owner
        {
            get { return _Owner; }
            set { _Owner = value; }
        }

        public string SegmentID
        {
            get 
            { 
                // Label is the one-based list position, so the third item in Owner gives "#3"; an
                // item missing from the list gives "#0" because IndexOf returns -1.
                return String.Format("#{0}", _Owner.IndexOf(this) + 1); 
            }
        }

        public double BurnRate
        {
            get { return _BurnRate; }
            set { _BurnRate = value; }
        }

        public double Relief
        {
            get { return _Relief; }
            set { _Relief = value; }
        }
        public double Progress
        {
            get { return _Progress;}
            set { _Progress = value; }
        }
        #endregion

        #region Public methods

        public double DisplayRelief
        {
            // The getter converts the stored internal value for display and the setter converts
            // back, so the field stays in internal units whichever property writes it; the other
            // two Display properties work the same way.
            get { return UnitsMgr.Convert(_Relief, UnitType.Length); }
            set { _Relief = UnitsMgr.ConvertExternal(value, UnitType.Length); }
        }

        public double DisplayProgress
        {
            get { return UnitsMgr.Convert(_Progress, UnitType.Length); }
            set { _Progress = UnitsMgr.ConvertExternal(value, UnitType.Length); }
        }

        public double DisplayBurnRate
        {
            get { return UnitsMgr.Convert(_BurnRate, UnitType.Length); }
            set { _BurnRate = UnitsMgr.ConvertExternal(value, UnitType.Length); }
        }

        #endregion

        #region Construction & Destruction

        public SPEBSTimingLineItem()
        {

        }

        public SPEBSTimingLineItem(double burnRate, double relief, double progress, List<SPEBSTimingLineItem> owner)
        {
            this._BurnRate = burnRate;
            this._Relief = relief;
            this._Progress = progress;
            this._Owner = owner;
        }

        #endregion

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xreader = reader as XmlExtendedReader;

            // Reads the three values in the order WriteXml writes them; Owner is not restored here
            // and must be set by the code that builds the list.
            _BurnRate = xreader.ReadDouble("BurnRate",0);
            _Relief = xreader.ReadDouble("Relief",0);
            _Progress = xreader.ReadDouble("Progress", 0);
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xwriter = writer as XmlExtendedWriter;
            xwriter.WriteValue("BurnRate", this._BurnRate);
            xwriter.WriteValue("Relief", this._Relief);
            xwriter.WriteValue("Progress", this._Progress);
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            SPEBSTimingLineItem newObj = new SPEBSTimingLineItem();
            newObj.AssignData(this);
            return newObj;
        }

        #endregion

        /// <summary>
        /// Copies the three values only, leaving this item's Owner unchanged; any argument that is
        /// not an SPEBSTimingLineItem, including null, raises ArgumentException.
        /// </summary>
        public void AssignData(Object anObj)
        {
            SPEBSTimingLineItem newObj = anObj as SPEBSTimingLineItem;
            if (newObj == null)
            {
                throw new ArgumentException("Attempted AssignData from non SPEBSTimingLineItem object");
            }

            _BurnRate = newObj._BurnRate;
            _Relief = newObj._Relief;
            _Progress = newObj._Progress;
        }
    }
}
