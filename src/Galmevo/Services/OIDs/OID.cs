using System;
using System.Globalization;
using System.Linq;
using Galmevo.Common.Utilities;

namespace Galmevo.Services.OIDs
{
    /// <summary>
    /// Equality is by GUID when both sides have one, otherwise by name; ordering is by name only.
    /// </summary>
    [Serializable]
    public class OID : IEquatable<OID>, IComparable<OID>, ICloneable
    {
        private readonly string _name;
        private readonly Guid _guid;

        public string Name { get { return _name; } }
        public Guid Guid { get { return _guid; } }

        /// <summary>
        /// Initialise a new instance of the OID class.
        /// </summary>
        public OID()
        {
            // Both are empty, so equality falls back to the name.
            _name = String.Empty;
            _guid = Guid.Empty;
        }

        /// <summary>
        /// Creates an OID with the given name and a new GUID.
        /// </summary>
        /// <param name="name"></param>
        public OID(string name)
        {
            _name = name;
            _guid = Guid.NewGuid();
        }

        /// <summary>
        /// Creates an OID with the given name and guid.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="guidStr"></param>
        public OID(string name, string guidStr)
        {
            _name = name;
            // Throws if guidStr is null or not in a valid GUID format.
            _guid = new Guid(guidStr);
        }

        /// <summary>
        /// Creates an OID with the given name and guid.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="guid"></param>
        public OID(string name, Guid guid)
        {
            _name = name;
            _guid = guid;
        }

        /// <summary>
        /// Returns the name of the OID.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        public override int GetHashCode()
        {
            // Equals may match by name or by GUID, so neither field can be hashed on its own.
            return 0;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as OID);
        }

        public static bool operator ==(OID a, OID b)
        {
            // Static object.Equals treats two nulls as equal and one null as unequal before
            // calling Equals(OID).
            return Equals(a, b);
        }

        public static bool operator !=(OID a, OID b)
        {
            return !Equals(a, b);
        }

        public OID Increment()
        {
            // Only the last name part changes; a numeric part counts up, so "9" becomes "10".
            var nameParts = OIDHelper.Split(Name);
            var lastPart = nameParts.Last();
            var postfix = String.Join("", nameParts.Take(nameParts.Count - 1).ToArray());

            string newSuffix;
            int number;
            if (ParseHelper.TryParseInt(lastPart, out number))
            {
                number++;
                newSuffix = number.ToString(NumberFormatInfo.CurrentInfo);
            }
            else
            {
                newSuffix = OIDHelper.Increment(lastPart);
            }
            // The result gets a fresh GUID rather than this one's.
            return new OID(postfix + newSuffix);
        }

        #region IEquatable Implementation

        /// <summary>
        /// Determines whether two OID instances are equal.
        /// </summary>
        public bool Equals(OID other)
        {
            // The cast to object keeps this check from recursing into operator ==.
            if ((object)other == null)
            {
                return false;
            }

            if (Guid == Guid.Empty || other.Guid == Guid.Empty)
            {
                return (Name == other.Name);
            }

            return (Guid == other.Guid);
        }

        #endregion
        #region IComparable Implementation

        /// <summary>
        /// Returns 1 if the OID name is greater than the compared OID name.  Returns -1 if the OID
        /// name is lessr than the compared OID name.  Returns 0 if names are equal.
        /// </summary>
        public int CompareTo(OID other)
        {
            // A result of 0 does not imply Equals, because the GUID is ignored; a null other
            // throws.
            return OIDHelper.PartCompare(Name, other.Name);
        }

        #endregion
        #region ICloneable

        /// <summary>
        /// Clone the OID.
        /// </summary>
        public object Clone()
        {
            // Keeps the GUID, so the clone is equal to the original.
            return new OID(Name, Guid);
        }

        #endregion
    }
}
