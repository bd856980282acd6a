namespace Galmevo.SPCommon
{
    /// <summary>
    /// Colour modes of the powder factor and energy factor exception views, stored as integers in
    /// the user settings (ExceptionPowderFactorMode, ExceptionEnergyFactorMode): 0 colours by the
    /// design value, 1 by the actual value, 2 shows both.
    /// </summary>
    public static class SPExceptionViewException
    {
        public enum PowderFactorColourMode { Design = 0, Actual = 1, MinMax = 2 }

        public enum EnergyFactorColourMode { Design = 0, Actual = 1, MinMax = 2 }
    }
}
