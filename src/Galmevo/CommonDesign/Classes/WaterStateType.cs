/*
 * Water states by position (Wet 0, Dry 1, WetSides 2); DontCare is 999.
 */
using Galmevo.EVLibrary;
using QuateLio;
using System.Runtime.CompilerServices;

namespace Galmevo.CommonDesign.Classes
{
    public enum WaterStateType
    {
        Wet,
        Dry,
        WetSides,
        DontCare = 999
    }
}
