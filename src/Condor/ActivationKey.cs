/*
 * Holds a 20-byte activation key and reads its fields: byte 0 is a check byte, byte 1 a licence
 * code, bytes 2–3 a little-endian 16-bit day value, and bytes 4–19 a 16-byte response block. The
 * stored bytes stay encrypted. Each query that needs licence fields first copies the key and
 * decrypts the copy through CopyProtection.DecryptActKey, so the stored bytes are never altered.
 * Full validation hashes the product key, installation ID and request sequence with MD5, compares
 * the result with the decrypted response, then checks the licence code against whole days counted
 * from CopyProtection.BaseDate. An all-zero key counts as empty and short-circuits most checks.
 */
using System;

namespace Condor
{
    // Activation key data structure.
    // Activation key code blocks consist of a zero byte,
    //    followed by a byte code whose values specify
    //    1: The product never expires 
    //    2: There is a licence expiry date xx after customer installs
    //    Thereafter, the number of days.
    // Thereafter 16 bytes of MD5 encoded block based on the installation and request sequence,
    //    encrypted using the product key.
    public class ActivationKey
    {
        public const int SECBLOCK_SIZE = 20;

        /// <summary>
        /// These are the raw, still-encrypted key bytes. The accessors below read and write
        /// positions in this array directly, so they give meaningful values only when called on a
        /// decrypted copy.
        /// </summary>
        public byte[] data = new byte[20];
  
        // Default constructor
        public ActivationKey() { }

        // Copy constructor
        public ActivationKey(ActivationKey copy)
        {
            // Takes its own copy of the key bytes, so decrypting the new instance leaves the
            // source unchanged.
            Array.Copy(copy.data, data, 20);
        }

        // the first byte, which should always be zero
        public byte zerobyte
        {
            get { return data[0]; }
            set { data[0] = value; }
        }

        // the licence code
        public byte LicenceCode
        {
            get { return data[1]; }
            set { data[1] = value; }
        }

        // the data value
        public ushort DataVal
        {
            // The value is little-endian: data[2] is the low byte and data[3] the high byte. For
            // example, bytes 0x2C and 0x01 give 0x012C, which is 300.
            get { return (ushort)(data[3] * 256 + data[2]); }
            set
            {
                // Masking and shifting keep each part within 0–255, so Convert.ToByte never
                // overflows.
                data[2] = Convert.ToByte(value & 255);
                data[3] = Convert.ToByte(value >> 8);
            }
        }
        
        // the sequence number of the activation request at which this licence activated the product
        public ushort FirstActivation { get; set; }

        // MD5 encrypted response block
        public byte[] Response
        {
            get
            {
                byte[] outdata = new byte[16];
                // Returns a fresh copy of bytes 4–19, so callers cannot change the key through it.
                System.Buffer.BlockCopy(data, 4, outdata, 0, 16);
                return outdata;
            }
        }

        // Expiry date (if present)
        public DateTime? ExpiryDate
        {
            get
            {
                ActivationKey testkey = new ActivationKey(this);
                CopyProtection.DecryptActKey(ref testkey);
                // An empty key maps to -1, which matches no case and yields null. Code 1 and
                // unrecognised codes also fall through to null.
                switch (IsEmpty() ? -1 : testkey.LicenceCode)
                {
                    // For code 2, DataVal is an absolute day offset from BaseDate; for example,
                    // 100 gives BaseDate plus 100 days.
                    case 2: return CopyProtection.BaseDate.AddDays(testkey.DataVal);
                    // For code 3, the offset counts from FirstActivation; for example,
                    // FirstActivation 50 and DataVal 30 give BaseDate plus 80 days.
                    case 3:
                        //we know the activation date so make sure we return an actual expiry date not jut a number of days - just to avoid confusion
                        return CopyProtection.BaseDate.AddDays(testkey.FirstActivation + testkey.DataVal);
                    // For code 4, the date counts from the current clock rather than BaseDate, so
                    // it moves each time it is read.
                    case 4: return DateTime.Now.AddDays(testkey.DataVal);
                }
                return null;
            }
        }
        // Set this structure to its default value
        public void Reset()
        {
            // Replaces the array with a new all-zero one, which IsEmpty then reports as empty.
            data = new byte[20];
        }

        // String representation of the binary data
        public string AsString
        { 
            get 
            {
                string retvar = "";
                for (int i = 0; i < data.Length; i++)
                {
                    // Maps each byte to the char with the same code, one char per byte, so the
                    // string is always 20 chars long.
                    retvar += Convert.ToChar(data[i]);
                }
                return retvar;
            }
            set
            {
                // Writes one byte per char and keeps only the low 8 bits of each. A string longer
                // than 20 chars throws, and a shorter one leaves the remaining bytes unchanged.
                for (int i = 0; i < value.Length; i++)
                {
                    data[i] = (byte)value[i];
                }
            }
        }
        
        // Returns the activation key as a base32-encoded string
        public override string ToString()
        {
            string outstring;
            // Encodes the raw, still-encrypted bytes.
            CopyProtection.EncodeBlock(20, 4, data, out outstring);
            return outstring;
        }

        // Is this activation key zero?
        public bool IsEmpty()
        {
            return CopyProtection.CheckForZero(data, 20);
        }

        // Is this activation key valid?
        public bool Valid()
        {
            // An empty key counts as well-formed here, whereas the overload that takes an
            // installation ID rejects it.
            if (IsEmpty())
                return true;
            ActivationKey testkey = new ActivationKey(this);
            CopyProtection.DecryptActKey(ref testkey);
            // After decryption, byte 0 must be zero. A nonzero value marks a key that did not
            // decrypt to the expected layout.
            return testkey.zerobyte == 0;
        }

        // Which product licence type does this key activate?
        public int LicenceType()
        {
            if (IsEmpty())
                return 0;
            ActivationKey testkey = new ActivationKey(this);
            CopyProtection.DecryptActKey(ref testkey);
            return testkey.LicenceCode;
        }

        // Return a string representing the licence expiry date
        public string LicenceDate(ActivationRequest request)
        {
            if (IsEmpty())
                return "";
            ActivationKey actkey = new ActivationKey(this);
            CopyProtection.DecryptActKey(ref actkey);
            // The day base is the key's recorded FirstActivation when nonzero, otherwise the
            // request's sequence; only code 3 uses it.
            int reqnum = request.RequestSeq;
            if (actkey.FirstActivation > 0)
                reqnum = actkey.FirstActivation;
            if (actkey.LicenceCode == 1)
                return "No expiry";
            if (actkey.LicenceCode == 2)
                return String.Format("Expires on {0:d}", CopyProtection.BaseDate.AddDays(actkey.DataVal));
            if (actkey.LicenceCode == 3)
                return String.Format("Expires {0} days after activation on {1:d}", actkey.DataVal, CopyProtection.BaseDate.AddDays(actkey.DataVal + reqnum));
            if (actkey.LicenceCode == 4)
                return String.Format("Expires if not refreshed on {0:d}", CopyProtection.BaseDate.AddDays(actkey.DataVal + request.RequestSeq));
            return "Unknown expiry";
        }

        // Test whether this activation key activates the product
        public bool Valid(byte[] installID, ProductKey productKey, ActivationRequest request, DateTime testDate)
        {
            if (IsEmpty())
                return false;
            System.Security.Cryptography.MD5 hashAlg = System.Security.Cryptography.MD5.Create();
            // The hash input joins the string forms of the product code, the product sequence
            // number, the installation ID and the request sequence in that order. Any change to
            // this order or format changes the hash and rejects existing keys.
            string hashstr = CopyProtection.BlockToString(productKey.ProductCode, 8)
                + productKey.SequenceNum.ToString()
                + CopyProtection.BlockToString(installID, 16)
                + request.RequestSeq.ToString();
            byte[] hashdata = new byte[hashstr.Length];
            for (int i = 0; i < hashstr.Length; i++)
            {
                // Narrows each char to a single byte before hashing.
                hashdata[i] = (byte)hashstr[i];
            }
            byte[] hashrslt = hashAlg.ComputeHash(hashdata);
            ActivationKey testkey = new ActivationKey(this);
            CopyProtection.DecryptActKey(ref testkey);
            // All 16 hash bytes must match the decrypted response; a key made for another
            // installation or request fails here.
            for (int i = 0; i < 16; i++)
            {
                if (hashrslt[i] != testkey.Response[i])
                    return false;
            }
            if (testkey.zerobyte != 0)
                return false;
            // Counts whole days from BaseDate to testDate, truncated, so 45.9 days gives 45.
            int timediff = ((TimeSpan)(testDate.Subtract(CopyProtection.BaseDate))).Days;
            switch (testkey.LicenceCode)
            {
                case 1: return true;
                case 2:
                    // A code 2 key stays valid through day DataVal itself and fails from the next
                    // day.
                    if (timediff > testkey.DataVal)
                        return false;
                    break;
                case 3:
                    // The code 3 limit is DataVal days after FirstActivation when one is recorded,
                    // otherwise after the request sequence. For example, 30 and 50 give day 80.
                    if (FirstActivation > 0)
                    {
                        if (timediff > DataVal + FirstActivation)
                            return false;
                    }
                    else
                    {
                        if (timediff > DataVal + request.RequestSeq)
                            return false;
                    }
                    break;
                case 4:
                    if (timediff > (DataVal + request.RequestSeq))
                        return false;
                    break;
            }
            // Codes other than 1–4 reach this point and return true.
            return true;
        }
        public string DebugMsg()
        {
            // Decrypts a copy and reports its check byte, licence code and day value.
            ActivationKey rslt = new ActivationKey(this);
            CopyProtection.DecryptActKey(ref rslt);
            return String.Format("Check zero {0}, licence {1}, data {2}",
                rslt.zerobyte, rslt.LicenceCode, rslt.DataVal);
        }
 
    }
}
