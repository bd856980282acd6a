namespace Galmevo.Common.Net
{
    /// <summary>
    /// Recipients that are part of the MapiMailMessage.Recipients list.
    /// </summary>
    public class Recipient
    {
        /// <summary>
        /// Create a new recipient with a specified address.
        /// </summary>
        /// <param name="address">The recipient address.</param>
        public Recipient(string address)
            : this(address, null)
        {
        }

        /// <summary>
        /// Creates a new recipient with a specified address and display name.
        /// </summary>
        /// <param name="address">The recipient address.</param>
        /// <param name="displayName">The recipient display name.</param>
        public Recipient(string address, string displayName)
            : this(address, displayName, MapiMailMessage.RecipientType.To)
        {
        }

        /// <summary>
        /// Creates a new recipient with a specified address and recipienttype.
        /// </summary>
        /// <param name="address">The recipient address.</param>
        /// <param name="recipientType">The recipient's type.</param>
        public Recipient(string address, MapiMailMessage.RecipientType recipientType)
            : this(address, null, recipientType)
        {
        }

        /// <summary>
        /// Creates a new recipient with a specified address, name and Recipienttype.
        /// </summary>
        /// <param name="address">The recipient address.</param>
        /// <param name="displayName">The recipient display name.</param>
        /// <param name="recipientType">The recipient's type.</param>
        public Recipient(string address, string displayName, MapiMailMessage.RecipientType recipientType)
        {
            // The shorter constructors chain here, defaulting to no display name and
            // RecipientType.To.
            this.Address = address;
            this.DisplayName = displayName;
            this.RecipientType = recipientType;
        }

        /// <summary>
        /// the email address of the recipient.
        /// </summary>
        public string Address;

        /// <summary>
        /// The display name.
        /// </summary>
        public string DisplayName;

        /// <summary>
        /// The type of recipient e.g. Cc, Bcc, To etc.
        /// </summary>
        public MapiMailMessage.RecipientType RecipientType = MapiMailMessage.RecipientType.To;

        /// <summary>
        /// Internal method to get the interop representation of the recipient.
        /// </summary>
        internal MapiMailMessage.MAPIHelperInterop.MapiRecipDesc GetInteropRepresentation()
        {
            // A new struct is built on each call. Nothing is cached between calls.
            var native = new MapiMailMessage.MAPIHelperInterop.MapiRecipDesc();

            // we must have a display name for the recipient so if  one is
            // not supplied, copy the address into the display name
            // (If you don't do this, problems can occur if the recipient has been
            // resolved as Outlook might show mail as having no recipient,
            // and smpt servers might bounce mail with the error
            // "451 5.5.0 Requested action not taken: mailbox unavailable"
            if (this.DisplayName == null)
            {
                // Address stays unset here; the address travels in Name.
                native.Name = Address;
            }
            else
            {
                native.Name = this.DisplayName;
                native.Address = Address;
            }
            // The enum's numeric value is passed straight through, so its values have to stay in
            // step with the native recipient classes.
            native.RecipientClass = (int)this.RecipientType;

            return native;
        }
    }
}
