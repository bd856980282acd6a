/*
 * Holds two seat counts as plain integers, AvailableSeats and Seats.
 */
namespace Cosmos.Security.Contracts.Get
{
    public class DeviceApplicationSeats
    {
        public int AvailableSeats { get; set; }
        public int Seats { get; set; }
    }
}
