using Galmevo.EVLibrary.Classes;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Settings page of the site coordinate system: the well-known-text transform from site to
    /// geographic coordinates (or the three known points, when that is chosen) and the elevation offset.
    /// </summary>
    public class ucSiteCoordinateSystem : ucSettingsPropertyPage
    {
        public ucSiteCoordinateSystem()
            : base("Coordinate System", "SpatialTransform", () => new EVSpatialTransform(), c => ((SPBlast)c).SpatialTransform,
                   ("Use the three known points", nameof(EVSpatialTransform.UseThreeKnown)),
                   ("Transform (WKT)", nameof(EVSpatialTransform.WktTransform)),
                   ("Elevation offset (m)", nameof(EVSpatialTransform.ElevationOffset)))
        {
        }
    }
}
