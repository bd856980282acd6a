using System;

namespace Galmevo.RMLibrary
{
    /// <summary>
    /// Класс ошибки, возникающей при недостатке свободных слотов для новой поверхности.
    /// </summary>
    [Serializable()]
    public class NoSpareSurfaceSlots : System.Exception
    {
        /// <summary>
        /// The three constructors follow the standard exception pattern so callers can raise it
        /// with no message, a message, or a wrapped cause.
        /// </summary>
        public NoSpareSurfaceSlots() : base() { }
        public NoSpareSurfaceSlots(string message) : base(message) { }
        public NoSpareSurfaceSlots(string message, System.Exception innerException) : base(message, innerException) { }
    }
}
