/*
 * Declares the heat map regions and the data it draws: a NumX by NumY grid of Z values, axis
 * positions, Z range and a message for invalid data.
 */
namespace Galmevo.SPTunnels.Controls
{
    public enum HeatMapRegion { Margin, Graph, Legend }

    public interface IHeatMapData
    {
        bool ValidData { get; }

        int NumX { get; }  //Total number of measurements
        int NumY { get; }  //Total number of measurements
        double GetZ(int i, int j);

        double MinZ { get; }
        double MaxZ { get; }

        double GetX(int i);
        double GetY(int i);

        string MissingDataMessage { get; }

    }
}
