/*
 * Carries one location fix from a device: user and equipment names, the position as longitude,
 * latitude and altitude, and a timestamp.
 */
namespace Cosmos.ReportingApi.Contracts.Post;
public class DeviceLocationPost
{
    public string? UserName { get; set; }
    public string? EquipmentName { get; set; }
    public decimal Longitude { get; set; }
    public decimal Latitude { get; set; }
    public decimal Altitude { get; set; }
    /// <summary>
    /// Accuracies are nullable because a fix need not report them, while the position values always
    /// have a value.
    /// </summary>
    public decimal? HorizontalAccuracy { get; set; }
    public decimal? VerticalAccuracy { get; set; }
    public DateTime Timestamp { get; set; }

}
