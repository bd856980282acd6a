/*
 * Declares a serializable exception type with the three standard constructors, adding no fields or
 * behavior beyond Exception.
 */
using System;

namespace Galmevo.RMLibrary
{
    [Serializable]
    public class NoSpareSurfaceSlots : Exception
    {
        public NoSpareSurfaceSlots() { }
        public NoSpareSurfaceSlots(string message) : base(message) { }
        public NoSpareSurfaceSlots(string message, Exception innerException) : base(message, innerException) { }
    }
}
