using System.Collections.Generic;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// One hole's survey string read from a Devi deviation device: the hole it belongs to, the
    /// string code and the track points relative to the hole's collar.
    /// </summary>
    public class DeviDeviceString
    {
        public string _HoleID;
        public int _Code;
        public List<T3DVector> _Polyline = new List<T3DVector>();
    }
}
