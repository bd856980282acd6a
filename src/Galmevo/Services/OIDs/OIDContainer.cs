/*
 * Base for objects identified by an OID; equality and hashing defer to that OID, and comparing
 * containers of different runtime types throws instead of returning false.
 */
using System;

namespace Galmevo.Services.OIDs
{
    public abstract class OIDContainer : IEquatable<OIDContainer>
    {
        public OID OID { get; protected set; }

        public override int GetHashCode()
        {
            return OID.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as OIDContainer);
        }

        public bool Equals(OIDContainer other)
        {
            if (other == null)
            {
                return false;
            }

            if (GetType().Equals(other.GetType()))
            {
                // Matches by GUID, or by name when either GUID is empty.
                return OID == other.OID;
            }
            throw new ArgumentException("Cannot compare this instance (of type " + GetType().Name + ") with an object of type " + other.GetType().Name + ".");
        }
    }
}
