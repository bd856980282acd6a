namespace Galmevo.SPCommon.MSW
{
    /// <summary>
    /// Index of each component's series in the seed waveform chart (the order the chart's
    /// series are added in: radial, transverse, vertical, vector sum).
    /// </summary>
    public enum ChartComponentType
    {
        Radial = 0,
        Transverse = 1,
        Vertical = 2,
        VectorSum = 3
    }
}
