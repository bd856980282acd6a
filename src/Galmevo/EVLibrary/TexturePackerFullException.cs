using System;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Thrown when a texture has no room left for another item
    /// </summary>
    internal class TexturePackerFullException : Exception
    {
        /// <summary>
        /// Carries only this fixed message. Nothing about the rejected item or the remaining space
        /// is recorded.
        /// </summary>
        public TexturePackerFullException()
            : base("There is not enough space to add this item. Consider calling the Clear() method.")
        {
        }
    }
}
