/*
 * JSON model of a position with Lat, Long and Hmsl values, all defaulting to 0.
 */
using Newtonsoft.Json;

namespace Galmevo.SPCommon.WebGen;

public class GpsCoordinate
{
	[JsonProperty("Lat")]
	public double Lat { get; set; }

	[JsonProperty("Long")]
	public double Long { get; set; }

	[JsonProperty("Hmsl")]
	public double Hmsl { get; set; }
}
