using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Galmevo.Common.Net
{
    /// <summary>
    /// Collection of recipients to email to.
    /// </summary>
    public class RecipientCollection : CollectionBase
    {
        /// <summary>
        /// Add a recipient to the collection. 
        /// </summary>
        /// <param name="value"></param>
        public void Add(Recipient value)
        {
            // CollectionBase rejects null with ArgumentNullException, so every entry is a
            // Recipient.
            List.Add(value);
        }

        /// <summary>
        /// Add a recipient with the supplied email address to the list.
        /// </summary>
        /// <param name="address"></param>
        public void Add(string address)
        {
            Add(new Recipient(address));
        }

        /// <summary>
        /// Add a recipient with the supplied email address and display name
        /// to the list.
        /// </summary>
        /// <param name="address"></param>
        /// <param name="displayName"></param>
        public void Add(string address, string displayName)
        {
            Add(new Recipient(address, displayName));
        }

        /// <summary>
        /// Add a recipient with the supplied email address and Recipient type
        /// to the list.
        /// </summary>
        /// <param name="address"></param>
        /// <param name="recipientType"></param>
        public void Add(string address, MapiMailMessage.RecipientType recipientType)
        {
            Add(new Recipient(address, recipientType));
        }

        /// <summary>
        /// Add a recipient with the supplied email address, display name and Recipient type
        /// to the list.
        /// </summary>
        /// <param name="address"></param>
        /// <param name="displayName"></param>
        /// <param name="recipientType"></param>
        public void Add(string address, string displayName, MapiMailMessage.RecipientType recipientType)
        {
            Add(new Recipient(address, displayName, recipientType));
        }

        /// <summary>
        /// Indexer for the RecipientCollection class. Returns a recipient from the
        /// supplied integer index.
        /// </summary>
        /// <param name="index"></param>
        public Recipient this[int index] // Indexer declaration
        {
            get
            {
                return (Recipient)List[index];
            }
        }

        /// <summary>
        /// Internal method to get an interopable representation of the collection.
        /// </summary>
        /// <returns></returns>
        internal InteropRecipientCollection GetInteropRepresentation()
        {
            // The caller must Dispose the returned struct to free its unmanaged block. As it is a
            // struct, exactly one copy should be disposed.
            return new InteropRecipientCollection(this);
        }

        /// <summary>
        /// Class to help interop with unmanaged code
        /// </summary>
        internal struct InteropRecipientCollection : IDisposable
        {
            private IntPtr _handle;
            private int _count;

            public InteropRecipientCollection(RecipientCollection outer)
            {
                // The count is fixed here. Later changes to the collection do not affect this
                // block or Dispose.
                _count = outer.Count;

                // if we have zero recipients, then we don't need to do anything more
                if (_count == 0)
                {
                    // With no recipients, nothing is allocated and Dispose does nothing.
                    _handle = IntPtr.Zero;
                    return;
                }

                int size = Marshal.SizeOf(typeof(MapiMailMessage.MAPIHelperInterop.MapiRecipDesc));

                // The recipients are laid out as one contiguous native array, so 3 recipients of
                // size S take 3*S bytes.
                _handle = Marshal.AllocHGlobal(_count * size);

                IntPtr ptr = _handle;

                foreach (Recipient native in outer)
                {
                    // fDeleteOld is false because the memory is fresh from AllocHGlobal and holds
                    // no structure to destroy.
                    Marshal.StructureToPtr(native.GetInteropRepresentation(), ptr, false);
                    // The pointer arithmetic goes through Int64 so it works in both 32-bit and
                    // 64-bit processes.
                    ptr = new IntPtr(ptr.ToInt64() + size);
                }
            }

            public IntPtr Handle
            {
                get
                {
                    return _handle;
                }
            }

            public void Dispose()
            {
                if (_handle != IntPtr.Zero)
                {
                    // The size must be computed the same way as in the constructor, or the destroy
                    // loop goes out of step.
                    Type t = typeof(MapiMailMessage.MAPIHelperInterop.MapiRecipDesc);

                    int size = Marshal.SizeOf(t);
                    IntPtr ptr = _handle;

                    // We have to destroy the members of the struct, before we
                    // free the memory the struct is in
                    // (if we don't, we'll get a memory leak)
                    for (int i = 0; i < _count; ++i)
                    {
                        Marshal.DestroyStructure(ptr, t);
                        ptr = new IntPtr(ptr.ToInt64() + size);
                    }

                    Marshal.FreeHGlobal(_handle);
                    // Resetting makes a second Dispose on this copy a no-op. Other copies of the
                    // struct still hold the old handle.
                    _handle = IntPtr.Zero;
                    _count = 0;
                }
            }
        }
    }
}
