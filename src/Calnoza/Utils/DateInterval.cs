/*
 * Holds a span between two DateTime values with a description and tells whether a moment lies
 * inside, before or after it. Both ends are inclusive, so a whole day runs from midnight to
 * 23:59:59. The binary and XML routines persist only the two end points and leave the description
 * out.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;

#endregion

namespace Calnoza.Utils
{
    // This is slowly getting to be a max complicated 
    // because XmlSerializer cannot operate directly on properties
    [XSerializable]
	public class DateInterval:
        ICloneable, 
        IBinaryFiler,
        IXmlSerializable
	{
		#region Declarations

		DateTime	_StartDay;
		DateTime	_EndDay;
		String		_Description;

        #endregion

        #region Properties && access methods

        public DateTime StartDay
		{
			set { _StartDay = value; }
			get { return _StartDay; }
		}

		public DateTime	EndDay
		{
			set { _EndDay = value; }
			get { return _EndDay; }
		}

		public String Description
		{
			set { _Description = value; }
			get { return _Description; }
		}

        #endregion

        #region Constructor && destructor

        // Default construction
        public DateInterval()
        {
            // With no arguments the interval covers one fixed whole day, midnight to 23:59:59.
            _StartDay     = new DateTime(2000,1,1,0,0,0);
            _EndDay        = new DateTime(2000,1,1,23,59,59);
            _Description   = "";
        }
        

        public DateInterval(DateTime startDay)
		{
			_StartDay       = startDay;
			// The start keeps its time, but the end moves to 23:59:59 on the same calendar day. A
			// 10:30 start therefore gives 10:30 until the end of that day.
			_EndDay         = startDay.Date.Add(new TimeSpan(23, 59, 59));
			_Description    = "";
		}

		public DateInterval(DateTime startDay, DateTime endDay)
		{
			_StartDay		= startDay;
			_EndDay			= endDay;
			_Description	= "";
		}

		public DateInterval(DateTime startDay, DateTime endDay, String description)
		{
			_StartDay		= startDay;
			_EndDay			= endDay;
			_Description	= description;
        }

        #endregion

        #region functions

        // EnsureFullDays
        public void EnsureFullDays()
        {
            // Widens the interval to whole days. A moment after 23:59:59 on the end day, such as
            // 23:59:59.5, still falls outside it.
            _StartDay = _StartDay.Date;
            _EndDay   = _EndDay.Date.Add(new TimeSpan(23, 59, 59));
        }

        public override String ToString()
        {
            return String.Format("DateInterval {0} to {1}", _StartDay, _EndDay);
        }

        // Time included in interval?
		public bool IsIncluded(DateTime testDate)
		{
			return ((_StartDay <= testDate) && (_EndDay >= testDate));
        }

        // Next day when interval ends
        public DateTime NextDayOutsideInterval(DateTime testDate)
        {
            // An included moment yields midnight after the end day. For example, an interval
            // ending Tuesday 17:00 gives Wednesday 00:00; moments outside the interval come back
            // unchanged.
            if (IsIncluded(testDate)) return _EndDay.Date.AddDays(1);
            return testDate;
        }


        public void Assign(DateInterval copyfrom)
        {
            _StartDay         = copyfrom._StartDay;
            _EndDay           = copyfrom._EndDay;
            _Description      = copyfrom._Description;
        }

        // clone all exclusions in source into destination
        public static void CloneList(List<DateInterval> source, List<DateInterval> destination)
        {
            // The destination is emptied first, so it ends up holding one independent copy of each
            // source entry, in the same order.
            destination.Clear();

            foreach (DateInterval exclusion in source)
            {
                destination.Add((DateInterval)exclusion.Clone());
            }
        }

        public bool IsValid
        {
            get { return _StartDay.CompareTo(_EndDay) <= 0; }
        }



        // IsAvailable => is greater than or is less than
        public bool IsAfter(DateTime date)
        {
            // True only when the interval starts strictly later than the moment; IsBefore is the
            // strict mirror using the end.
            return (_StartDay.CompareTo(date) > 0);
        }

        public bool IsBefore(DateTime date)
        {
            return (_EndDay.CompareTo(date) < 0);
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Return a copy of the object
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            return new DateInterval(_StartDay, _EndDay, _Description);
        }

        #endregion

        #region IBinaryFiler Members

        public void Load(BinaryFiler aFiler)
        {
           // The read order must match Save: start, then end. The description is not stored, so
           // the instance keeps its existing one.
           _StartDay            = (DateTime)aFiler.Read();
           _EndDay              = (DateTime)aFiler.Read();
        }

        public void Save(BinaryFiler aFiler)
        {
            aFiler.Write((Object)_StartDay);
            aFiler.Write((Object)_EndDay);
        }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Expects an XmlExtendedReader; with any other reader, r is null and the next call
            // throws.
            XmlExtendedReader r = reader as XmlExtendedReader;
            _StartDay = r.ReadDateTime("Start");
            _EndDay = r.ReadDateTime("End");
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter w = writer as XmlExtendedWriter;
            w.WriteValue("Start", _StartDay);
            w.WriteValue("End", _EndDay);
        }

        #endregion
    }

}
