using Galmevo.EVLibrary;

namespace Galmevo.SPTunnels.Classes
{
    /// <summary>
    /// A face or end plane is laid out from the design advance, never from a survey.
    /// </summary>
    public partial class SPTEndPlane
    {
        public bool SkipCalculation { get; set; }

        public bool IsActual() => false;
    }
}
