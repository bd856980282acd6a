/*
 * Plain JSON model of blaster device fields: a battery level, eight description strings, a serial
 * number, a version and two UUID strings. Every string starts empty rather than null. A new
 * instance, such as the one Blaster creates, therefore serializes each string as empty and
 * BattLevel as 0.
 */
using Newtonsoft.Json;

namespace Galmevo.SPCommon.WebGen;

public class BlasterW
{
	[JsonProperty("battLevel")]
	public int BattLevel { get; set; }

	[JsonProperty("blastNameDesc1")]
	public string BlastNameDesc1 { get; set; } = string.Empty;

	[JsonProperty("blastNameDesc2")]
	public string BlastNameDesc2 { get; set; } = string.Empty;

	[JsonProperty("blastNameDesc3")]
	public string BlastNameDesc3 { get; set; } = string.Empty;

	[JsonProperty("blastNameDesc4")]
	public string BlastNameDesc4 { get; set; } = string.Empty;

	[JsonProperty("blastNameDesc5")]
	public string BlastNameDesc5 { get; set; } = string.Empty;

	[JsonProperty("blastNameDesc6")]
	public string BlastNameDesc6 { get; set; } = string.Empty;

	[JsonProperty("blastNameDesc7")]
	public string BlastNameDesc7 { get; set; } = string.Empty;

	[JsonProperty("blastNameDesc8")]
	public string BlastNameDesc8 { get; set; } = string.Empty;

	[JsonProperty("serialNo")]
	public string SerialNo { get; set; } = string.Empty;

	[JsonProperty("version")]
	public string Version { get; set; } = string.Empty;

	[JsonProperty("fileUUID")]
	public string FileUuid { get; set; } = string.Empty;

	[JsonProperty("pcUUID")]
	public string PcUuid { get; set; } = string.Empty;
}
