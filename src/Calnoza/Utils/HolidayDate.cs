/*
 * Holds named holiday dates, either singly or as a described list, and moves them to and from
 * storage. A HolidayDate compares by its date and persists its date and description in three ways:
 * through the binary filer, through the extended XML reader and writer, or as a CSV file. The CSV
 * layout is a one-field description line followed by one quoted date and description per line;
 * LoadHolidayDates reads back what SaveHolidayDates writes.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using System.Text;
using System.IO;

#endregion

namespace Calnoza.Utils
{
    public class HolidayDateList
    {
        #region Variables

        String _Description;
        String _Filename;

        List<HolidayDate> _Dates;

        #endregion

        #region Properties

        public String Filename
        {
            get { return _Filename; }
            set { _Filename = value; }
        }


        public String Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// There is no setter, so callers change the contents of the list that the constructor
        /// created.
        /// </summary>
        public List<HolidayDate> Dates
        {
            get { return _Dates; }
        }

        #endregion

        #region Constructor

        // Defautl
        public HolidayDateList()
        {
            _Description = "";
            _Filename = "";
            _Dates = new List<HolidayDate>();
        }

        #endregion

		#region Extenders

		public override string ToString()
		{
			return _Description; 
		}

		public bool IsHoliday(DateTime holiday)
		{ 
			foreach(HolidayDate date in _Dates)
			{
				// Compares calendar dates only, so the time of day on either side is ignored.
				if (date.Date.Date == holiday.Date) return true;
			}

			return false;
		}


		#endregion
    }

    // *********************** Holiday date ************************************
    [XSerializable]
    public class HolidayDate:
        IComparable<HolidayDate>, 
        IComparable,
        ICloneable,
        IBinaryFiler,
        IXmlSerializable
    {
        #region Variables

        DateTime    _Date;
        String      _Description;

        #endregion

        #region Properties

        public DateTime  Date          
        {
            get { return _Date; }
            set { _Date = value; }
        }

        public String   Description     
        {
            get { return _Description; }
            set { _Description = value; }
        }

        #endregion

        #region Constructors

        // Default
        public HolidayDate()
        {
            _Date   = DateTime.MinValue;
            _Description = "";
        }


        public HolidayDate(DateTime date, String description)
        {
            _Date = date;
            _Description = description;
        }

        #endregion

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // An argument that is null or not a HolidayDate leaves othr null, and the comparison
            // throws. Ordering uses the full DateTime, including the time of day.
            HolidayDate  othr       = obj as HolidayDate;
            
            return _Date.CompareTo(othr._Date);
        }

        public int CompareTo(HolidayDate other)
        {
            return _Date.CompareTo(other._Date);
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Return a copy of the object
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // A shallow copy is enough here, because the fields are a DateTime value and an
            // immutable string.
            return this.MemberwiseClone();
        }

        #endregion

        #region IBinaryFiler Members

        public void Load(BinaryFiler aFiler)
        {
            // The read order must match Save: date first, then description.
            _Date        = (DateTime)aFiler.Read();
            _Description = (String)aFiler.Read();
        }

        public void Save(BinaryFiler aFiler)
        {
            aFiler.Write((Object)_Date);
            aFiler.Write(_Description);
        }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader r = reader as XmlExtendedReader;

            _Date =  r.ReadDateTime("Date"); 
            _Description = r.ReadString("Descr");
            
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter w = writer as XmlExtendedWriter;

            w.WriteValue("Date", _Date);
            w.WriteValue("Descr", _Description); 
        }

        #endregion

        #region functions

        public static void SaveHolidayDates(String filename, List<HolidayDate> dates,  String description)
        {
            // The file is created or overwritten. Quote marks inside the description are doubled
            // so the line stays a single quoted CSV field.
            using (StreamWriter output = new StreamWriter(filename))
            {
                output.WriteLine("\"" + description.Replace("\"", "\"\"") + "\"");
                foreach (HolidayDate date in dates)
                {
                    // The date is written as yyyy-MM-dd, which drops any time of day.
                    string line = "\"" + String.Format("{0:yyyy-MM-dd}", date.Date) + "\"" + "," + "\"" + date.Description + "\"";
                    output.WriteLine(line);
                }
            }
        }

        public static void LoadHolidayDates(String filename, List<HolidayDate> dates, out String description)
        {
            // Existing entries are discarded even if the file yields no dates.
            dates.Clear();

            using (CSVReader input = new CSVReader(filename, Encoding.UTF8))
            {
                string[] values = input.GetCSVLine();

                // Only a first line with exactly one field becomes the description. Otherwise the
                // description is empty and that line is read as a date line.
                if ((values != null) && (values.Length == 1))
                {
                    description = values[0];
                    values = input.GetCSVLine();
                }
                else
                {
                    description = "";
                }

                while (values != null)
                {
                    DateTime day;

                    // Lines whose first field fails TryParse, which follows the current culture,
                    // are skipped. A missing second field gives an empty description, and any
                    // fields after the second are ignored.
                    if (values.Length > 0 && DateTime.TryParse(values[0], out day))
                    {
                        if(values.Length > 1)
                        {
                            dates.Add(new HolidayDate(day, values[1]));
                        }
                        else dates.Add(new HolidayDate(day, ""));
                    }

                    // The loop ends when GetCSVLine returns null.
                    values = input.GetCSVLine();
                }
            }
        }

        #endregion
    }

}
