/*
 * Represents a caller's identity as four GUIDs (site, user, node and tracking) and converts it to
 * and from a 64-byte token and its Base64 text. FromHttp decodes a Base64 header to bytes, and the
 * byte constructor splits those bytes into four 16-byte GUIDs. ToToken and ToEncodedToken write
 * the same layout back, so a decoded token round-trips to the same four ids.
 */
using System;
using System.Linq;
using Cosmos.Common;

namespace Cosmos.Services
{
    public class CosmosCaller
    {
        /// <summary>
        /// Backing store for the four properties in fixed slots: site 0, user 1, node 2, tracking
        /// 3. The slot order must match the 16-byte offsets used in the token.
        /// </summary>
        readonly Guid[] data = new Guid[4];

        public CosmosCaller() { }

        /// <summary>
        /// Takes bytes 0–15, 16–31, 32–47 and 48–63 as the four GUIDs. A shorter array gives a
        /// slice under 16 bytes, so the Guid constructor throws. Bytes after the 64th are ignored.
        /// </summary>
        public CosmosCaller(byte[] data)
            : this(new Guid(Enumerable.ToArray(Enumerable.Take(data, 16))),
                   new Guid(Enumerable.ToArray(Enumerable.Take(Enumerable.Skip(data, 16), 16))),
                   new Guid(Enumerable.ToArray(Enumerable.Take(Enumerable.Skip(data, 32), 16))),
                   new Guid(Enumerable.ToArray(Enumerable.Take(Enumerable.Skip(data, 48), 16))))
        {
        }

        /// <summary>
        /// When trackingId is omitted, it is Guid.Empty.
        /// </summary>
        public CosmosCaller(Guid siteId, Guid userId, Guid nodeId, Guid trackingId = new Guid())
        {
            data[0] = siteId;
            data[1] = userId;
            data[2] = nodeId;
            data[3] = trackingId;
        }

        public Guid SiteId
        {
            get { return data[0]; }
            set { data[0] = value; }
        }

        public Guid UserId
        {
            get { return data[1]; }
            set { data[1] = value; }
        }

        public Guid NodeId
        {
            get { return data[2]; }
            set { data[2] = value; }
        }

        public Guid Tracking
        {
            get { return data[3]; }
            set { data[3] = value; }
        }

        /// <summary>
        /// Checks hdr with Ensure.NotNullOrEmpty before decoding; text that is not valid Base64
        /// makes Convert.FromBase64String throw FormatException.
        /// </summary>
        public static CosmosCaller FromHttp(string hdr)
        {
            Ensure.NotNullOrEmpty(hdr, "hdr");
            return new CosmosCaller(Convert.FromBase64String(hdr));
        }

        /// <summary>
        /// Writes each GUID's 16 bytes at offsets 0, 16, 32 and 48, the same slices the byte
        /// constructor reads back.
        /// </summary>
        public byte[] ToToken()
        {
            var token = new byte[4 * 16];
            SiteId.ToByteArray().CopyTo(token, 0);
            UserId.ToByteArray().CopyTo(token, 16);
            NodeId.ToByteArray().CopyTo(token, 32);
            Tracking.ToByteArray().CopyTo(token, 48);
            return token;
        }

        public string ToEncodedToken()
        {
            return Convert.ToBase64String(ToToken());
        }
    }
}
