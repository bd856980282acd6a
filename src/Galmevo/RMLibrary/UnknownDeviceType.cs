using System;

namespace Galmevo.RMLibrary
{
    /// <summary>
    /// Thrown when a product's TieType maps to no selector type.
    /// </summary>
    [Serializable]
    public class UnknownDeviceType : Exception
    {
        //
        // For guidelines regarding the creation of new exception types, see
        //    http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cpgenref/html/cpconerrorraisinghandlingguidelines.asp
        // and
        //    http://msdn.microsoft.com/library/default.asp?url=/library/en-us/dncscol/html/csharp07192001.asp
        //
        public UnknownDeviceType() {}
        public UnknownDeviceType(string message) : base(message){ }
        public UnknownDeviceType(string message, Exception innerException) : base(message, innerException) { }
    }
}
