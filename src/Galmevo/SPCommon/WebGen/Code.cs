/*
 * JSON model of a code entry with two text lines, all three strings starting empty.
 */
using Newtonsoft.Json;

namespace Galmevo.SPCommon.WebGen;

public class Code
{
	[JsonProperty("code")]
	public string CodeIn { get; set; } = string.Empty;

	[JsonProperty("line1")]
	public string Line1 { get; set; } = string.Empty;

	[JsonProperty("line2")]
	public string Line2 { get; set; } = string.Empty;
}
