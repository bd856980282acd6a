/*
 * Holds the parameters for blast exclusion zones: three K-factors, a cratering dispersion angle, a
 * throw direction, three safety factors, maximum horizontal and vertical distances, and a list of
 * contacts. A new instance starts from the static defaults and then takes each value from the user
 * preferences. It builds the contacts either from stored delimited strings or from eight default
 * titles. ReadXml and WriteXml move the same values through the extended XML reader and writer.
 * ExclusionContact serializes each list entry the same way.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Calnoza.Utils.IO;

using Galmevo.SPCommon.Forms;
using System.Windows.Forms;

namespace Galmevo.SPCommon.Classes
{
    /// <summary>
    /// Each of the ten numeric settings sits in a private field behind a plain get/set property,
    /// and no property checks its range.
    /// </summary>
    [XSerializable]
    public class ExclusionZoneSettings : IXmlSerializable
    {
        /// <summary>
        /// The field initializers have already set the defaults before this body runs. Each
        /// preference read passes the same default again, so a missing preference leaves the value
        /// as it was. Keys are the PREF_ names placed under the PREF_NODENAME5 node.
        /// </summary>
        public ExclusionZoneSettings()
        {
            //Populate the user preferences
            _ExclusionKFactorBurden = PreferenceMgr.UserData.asDouble(SPUserSettings.PREF_NODENAME5 + "/" + PREF_ExclusionKFactorBurden, DEF_ExclusionKFactorBurden);
            _ExclusionKFactorEjection = PreferenceMgr.UserData.asDouble(SPUserSettings.PREF_NODENAME5 + "/" + PREF_ExclusionKFactorEjection, DEF_ExclusionKFactorEjection);
            _ExclusionKFactorCratering = PreferenceMgr.UserData.asDouble(SPUserSettings.PREF_NODENAME5 + "/" + PREF_ExclusionKFactorCratering, DEF_ExclusionKFactorCratering);
            _ExclusionCrateringDispersionAngle = PreferenceMgr.UserData.asDouble(SPUserSettings.PREF_NODENAME5 + "/" + PREF_ExclusionCrateringDispersionAngle, DEF_ExclusionCrateringDispersionAngle);
            _ExclusionDirectionOfThrow = PreferenceMgr.UserData.asDouble(SPUserSettings.PREF_NODENAME5 + "/" + PREF_ExclusionDirectionOfThrow, DEF_ExclusionDirectionOfThrow);
            _ExclusionSafetyFactor = PreferenceMgr.UserData.asDouble(SPUserSettings.PREF_NODENAME5 + "/" + PREF_ExclusionSafetyFactor, DEF_ExclusionSafetyFactor);
            _ExclusionSafetyFactor2 = PreferenceMgr.UserData.asDouble(SPUserSettings.PREF_NODENAME5 + "/" + PREF_ExclusionSafetyFactor2, DEF_ExclusionSafetyFactor2);
            _ExclusionSafetyFactor3 = PreferenceMgr.UserData.asDouble(SPUserSettings.PREF_NODENAME5 + "/" + PREF_ExclusionSafetyFactor3, DEF_ExclusionSafetyFactor3);
            _ExclusionMaxHorizontalDistance = PreferenceMgr.UserData.asDouble(SPUserSettings.PREF_NODENAME5 + "/" + PREF_ExclusionMaxHorizontalDistance, DEF_ExclusionMaxHorizontalDistance);
            _ExclusionMaxVerticalDistance = PreferenceMgr.UserData.asDouble(SPUserSettings.PREF_NODENAME5 + "/" + PREF_ExclusionMaxVerticalDistance, DEF_ExclusionMaxVerticalDistance);

            string[] contactStrings = PreferenceMgr.UserData.asStringArray(SPUserSettings.PREF_NODENAME5 + "/" + PREF_ExclusionContacts);
            // When no contacts are stored, the eight title-only default contacts are used.
            if (contactStrings.Length == 0)
            {
                PopulateContacts(_Contacts);
            }
            else
            {
                _Contacts.Clear();
                foreach (string contactString in contactStrings)
                {
                    // Each stored contact is one string of Title, Name and PhoneNumber joined by
                    // CONTACT_DELIMITER. StringSplitOptions.None keeps empty parts, so a contact
                    // with a blank name still splits into three.
                    string[] cs = contactString.Split(new string[] { ucExclusionAreaPrefs.CONTACT_DELIMITER }, StringSplitOptions.None);
                    // A string that splits into any other number of parts is dropped without
                    // notice, for example one whose name contains the delimiter.
                    if (cs.Length == 3)
                    {
                        _Contacts.Add(new ExclusionContact() { Title = cs[0], Name = cs[1], PhoneNumber = cs[2] });
                    }
                }
            }
        }

        /// <summary>
        /// Preference key names. They are public static rather than const, so assigning one at run
        /// time changes where later instances read.
        /// </summary>
        public static string PREF_ExclusionKFactorBurden = "KFactorBurden";
        public static string PREF_ExclusionKFactorEjection = "KFactorEjection";
        public static string PREF_ExclusionKFactorCratering = "KFactorCratering";
        public static string PREF_ExclusionCrateringDispersionAngle = "CrateringDispersionAngle";
        public static string PREF_ExclusionDirectionOfThrow = "DirectionOfThrow";
        public static string PREF_ExclusionSafetyFactor = "SafetyFactor";
        public static string PREF_ExclusionSafetyFactor2 = "SafetyFactor2";
        public static string PREF_ExclusionSafetyFactor3 = "SafetyFactor3";

        /// <summary>
        /// Defaults used at construction and passed to every read in ReadXml. They are mutable
        /// statics, so a change affects the instances created and the XML read afterwards.
        /// </summary>
        public static double DEF_ExclusionKFactorBurden = 27.0;
        public static double DEF_ExclusionKFactorEjection = 27.0;
        public static double DEF_ExclusionKFactorCratering = 27.0;
        /// <summary>
        /// Math.PI / 4.0 is about 0.785, which is 45 degrees when read as radians.
        /// </summary>
        public static double DEF_ExclusionCrateringDispersionAngle = Math.PI / 4.0;
        public static double DEF_ExclusionDirectionOfThrow = 0.0;
        public static double DEF_ExclusionSafetyFactor = 1.0;
        public static double DEF_ExclusionSafetyFactor2 = 2.0;
        public static double DEF_ExclusionSafetyFactor3 = 4.0;
        public static double DEF_ExclusionMaxHorizontalDistance = 100.0;
        public static double DEF_ExclusionMaxVerticalDistance = 50.0;

        public static string PREF_ExclusionMaxHorizontalDistance = "MaxHorizontalDistance";
        public static string PREF_ExclusionMaxVerticalDistance = "MaxVerticalDistance";

        public static string PREF_ExclusionContacts = "Contacts";

        //Settings:
        private double _ExclusionKFactorBurden = DEF_ExclusionKFactorBurden;
        private double _ExclusionKFactorEjection = DEF_ExclusionKFactorEjection;
        private double _ExclusionKFactorCratering = DEF_ExclusionKFactorCratering;
        private double _ExclusionCrateringDispersionAngle = DEF_ExclusionCrateringDispersionAngle;
        private double _ExclusionDirectionOfThrow = DEF_ExclusionDirectionOfThrow;
        private double _ExclusionSafetyFactor = DEF_ExclusionSafetyFactor;
        private double _ExclusionSafetyFactor2 = DEF_ExclusionSafetyFactor2;
        private double _ExclusionSafetyFactor3 = DEF_ExclusionSafetyFactor3;
        private double _ExclusionMaxHorizontalDistance = DEF_ExclusionMaxHorizontalDistance;
        private double _ExclusionMaxVerticalDistance = DEF_ExclusionMaxVerticalDistance;

        /// <summary>
        /// The list reference never changes. Callers reach it through Contacts and edit it in
        /// place, and there is no setter to replace it.
        /// </summary>
        private readonly List<ExclusionContact> _Contacts = new List<ExclusionContact>();

        public double ExclusionKFactorBurden
        {
            get { return _ExclusionKFactorBurden; }
            set { _ExclusionKFactorBurden = value; }
        }

        public double ExclusionKFactorEjection
        {
            get { return _ExclusionKFactorEjection; }
            set { _ExclusionKFactorEjection = value; }
        }

        public double ExclusionKFactorCratering
        {
            get { return _ExclusionKFactorCratering; }
            set { _ExclusionKFactorCratering = value; }
        }

        public double ExclusionCrateringDispersionAngle
        {
            get { return _ExclusionCrateringDispersionAngle; }
            set { _ExclusionCrateringDispersionAngle = value; }
        }

        public double ExclusionDirectionOfThrow
        {
            get { return _ExclusionDirectionOfThrow; }
            set { _ExclusionDirectionOfThrow = value; }
        }

        public double ExclusionSafetyFactor
        {
            get { return _ExclusionSafetyFactor; }
            set { _ExclusionSafetyFactor = value; }
        }

        public double ExclusionSafetyFactor2
        {
            get { return _ExclusionSafetyFactor2; }
            set { _ExclusionSafetyFactor2 = value; }
        }

        public double ExclusionSafetyFactor3
        {
            get { return _ExclusionSafetyFactor3; }
            set { _ExclusionSafetyFactor3 = value; }
        }

        public double ExclusionMaxHorizontalDistance
        {
            get { return _ExclusionMaxHorizontalDistance; }
            set { _ExclusionMaxHorizontalDistance = value; }
        }

        public double ExclusionMaxVerticalDistance
        {
            get { return _ExclusionMaxVerticalDistance; }
            set { _ExclusionMaxVerticalDistance = value; }
        }

        public List<ExclusionContact> Contacts
        {
            get { return _Contacts; }
        }

        /// <summary>
        /// Counts contacts up to the last one that has a name, scanning back from the end past
        /// entries whose Name is null or empty. With eight contacts named only at indexes 0 and 2,
        /// the scan stops at 2 and returns 3; the unnamed entry at 1 still counts. Index 0 is never
        /// tested, so an all-blank list returns 1, and an empty list returns 0.
        /// </summary>
        public int ActiveContacts
        {
            get
            {
                int i = _Contacts.Count - 1;
                while (i > 0 && String.IsNullOrEmpty(_Contacts[i].Name)) i--;
                return i + 1;
            }
        }

        /// <summary>
        /// Appends the eight defaults to this instance's list without clearing it, so on a filled
        /// list the old entries stay ahead of the new ones.
        /// </summary>
        public void PopulateContacts()
        {
            PopulateContacts(_Contacts);
        }

        /// <summary>
        /// Adds eight contacts with titles from the string resources and empty Name and
        /// PhoneNumber. It only appends and never clears.
        /// </summary>
        public static void PopulateContacts(List<ExclusionContact> contacts)
        {
            contacts.Add(new ExclusionContact() { Title = Properties.StrResources.stExclusionZoneContact1 });
            contacts.Add(new ExclusionContact() { Title = Properties.StrResources.stExclusionZoneContact2 });
            contacts.Add(new ExclusionContact() { Title = Properties.StrResources.stExclusionZoneContact3 });
            contacts.Add(new ExclusionContact() { Title = Properties.StrResources.stExclusionZoneContact4 });
            contacts.Add(new ExclusionContact() { Title = Properties.StrResources.stExclusionZoneContact5 });
            contacts.Add(new ExclusionContact() { Title = Properties.StrResources.stExclusionZoneContact6 });
            contacts.Add(new ExclusionContact() { Title = Properties.StrResources.stExclusionZoneContact7 });
            contacts.Add(new ExclusionContact() { Title = Properties.StrResources.stExclusionZoneContact8 });
        }

        /// <summary>
        /// No schema is offered; the element layout is set by ReadXml and WriteXml.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Needs an XmlExtendedReader: the as cast yields null for any other reader, and the
            // first read then throws.
            XmlExtendedReader xReader = reader as XmlExtendedReader;

            _ExclusionKFactorBurden = xReader.ReadDouble("ExclusionKFactorBurden", DEF_ExclusionKFactorBurden);
            _ExclusionKFactorEjection = xReader.ReadDouble("ExclusionKFactorEjection", DEF_ExclusionKFactorEjection);
            _ExclusionKFactorCratering = xReader.ReadDouble("ExclusionKFactorCratering", DEF_ExclusionKFactorCratering);
            _ExclusionCrateringDispersionAngle = xReader.ReadDouble("ExclusionCrateringDispersionAngle", DEF_ExclusionCrateringDispersionAngle);
            _ExclusionDirectionOfThrow = xReader.ReadDouble("ExclusionDirectionOfThrow", DEF_ExclusionDirectionOfThrow);
            _ExclusionSafetyFactor = xReader.ReadDouble("ExclusionSafetyFactor", DEF_ExclusionSafetyFactor);
            _ExclusionMaxHorizontalDistance = xReader.ReadDouble("ExclusionMaxHorizontalDistance", DEF_ExclusionMaxHorizontalDistance);
            _ExclusionMaxVerticalDistance = xReader.ReadDouble("ExclusionMaxVerticalDistance", DEF_ExclusionMaxVerticalDistance);
            xReader.ReadList("Contacts", _Contacts);

            // SafetyFactor2 and SafetyFactor3 come after the contact list, in the same order
            // WriteXml writes them. Keep the two methods in step when adding settings.
            _ExclusionSafetyFactor2 = xReader.ReadDouble("ExclusionSafetyFactor2", DEF_ExclusionSafetyFactor2);
            _ExclusionSafetyFactor3 = xReader.ReadDouble("ExclusionSafetyFactor3", DEF_ExclusionSafetyFactor3);
        }

        public void WriteXml(XmlWriter writer)
        {
            // Needs an XmlExtendedWriter, for the same reason ReadXml needs the extended reader.
            // Each value is written under its property's name.
            XmlExtendedWriter xWriter = writer as XmlExtendedWriter;

            xWriter.WriteValue("ExclusionKFactorBurden", _ExclusionKFactorBurden);
            xWriter.WriteValue("ExclusionKFactorEjection", _ExclusionKFactorEjection);
            xWriter.WriteValue("ExclusionKFactorCratering", _ExclusionKFactorCratering);
            xWriter.WriteValue("ExclusionCrateringDispersionAngle", _ExclusionCrateringDispersionAngle);
            xWriter.WriteValue("ExclusionDirectionOfThrow", _ExclusionDirectionOfThrow);
            xWriter.WriteValue("ExclusionSafetyFactor", _ExclusionSafetyFactor);
            xWriter.WriteValue("ExclusionMaxHorizontalDistance", _ExclusionMaxHorizontalDistance);
            xWriter.WriteValue("ExclusionMaxVerticalDistance", _ExclusionMaxVerticalDistance);
            xWriter.WriteList("Contacts", _Contacts);

            xWriter.WriteValue("ExclusionSafetyFactor2", _ExclusionSafetyFactor2);
            xWriter.WriteValue("ExclusionSafetyFactor3", _ExclusionSafetyFactor3);
        }
    }

    /// <summary>
    /// All three strings start empty, so a contact built from a title alone writes empty Name and
    /// PhoneNumber elements.
    /// </summary>
    [XSerializable]
    public class ExclusionContact : IXmlSerializable, ICloneable
    {
        private string _Title = "";
        private string _Name = "";
        private string _PhoneNumber = "";

        public ExclusionContact()
        {
        }

        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string PhoneNumber
        {
            get { return _PhoneNumber; }
            set { _PhoneNumber = value; }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Each read passes the field's current value as its second argument; on a new contact
            // that value is an empty string.
            XmlExtendedReader xReader = reader as XmlExtendedReader;

            _Title = xReader.ReadString("Title", _Title);
            _Name = xReader.ReadString("Name", _Name);
            _PhoneNumber = xReader.ReadString("PhoneNumber", _PhoneNumber);
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xWriter = writer as XmlExtendedWriter;

            xWriter.WriteValue("Title", _Title);
            xWriter.WriteValue("Name", _Name);
            xWriter.WriteValue("PhoneNumber", _PhoneNumber);
        }
        /// <summary>
        /// Copies the three strings into a new contact. Strings are immutable, so the copy can be
        /// edited without changing the original.
        /// </summary>
        public object Clone()
        {
            return new ExclusionContact() { Title = _Title, Name = _Name, PhoneNumber = _PhoneNumber };
        }
    }
}
