/*
 * Declares colour scheme kinds and a contract that maps a value within a set range to a colour.
 */
using System.Drawing;

namespace Galmevo.SPTunnels.Controls
{
    public enum ColourProviderType { Rainbow, Saturation }

    interface IColourProvider
    {
        void SetMinMax(double min, double max);
        void GetMinMax(out double min, out double max);
        Color GetColor(double z);
    }
}
