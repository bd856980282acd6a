/*
 * JSON model of encode parameters: Confirmation and Index default to 0, and Direction starts
 * empty.
 */
using Newtonsoft.Json;

namespace Galmevo.SPCommon.WebGen;

public class EncodeParams
{
	[JsonProperty("confirmation")]
	public int Confirmation { get; set; }

	[JsonProperty("direction")]
	public string Direction { get; set; } = string.Empty;

	[JsonProperty("index")]
	public int Index { get; set; }
}
