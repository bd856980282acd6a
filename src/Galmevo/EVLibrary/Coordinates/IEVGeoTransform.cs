namespace Galmevo.EVLibrary.Coordinates
{
    /// <summary>Turns geographic coordinates into the local frame and back.</summary>
    public interface IEVGeoTransform
    {
        string Name { get; set; }
        void Transform(EVGeoCoordinate geo, T3DVector local);
        void Inverse(T3DVector local, EVGeoCoordinate geo);
    }
}
