using System;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Fixed values of the blast model. Hole angles are in radians from vertical.
    /// </summary>
    public static class BlastConstants
    {
        public const double RIGHT_ANGLE = Math.PI / 2.0;
    }
}
