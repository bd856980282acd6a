/*
 * Top-level JSON payload that pairs a pattern with a fingerprint computed from that pattern's
 * serialized text.
 */
using Newtonsoft.Json;
using Galmevo.SPCommon;
using Galmevo.SPCommon.WebGen;

namespace Galmevo.SPCommon.WebGen;

public class WirelessDto
{
	[global::Newtonsoft.Json.JsonProperty("pattern")]
	public Pattern Pattern { get; set; }

	// This fingerprint has the crc32 check over the pattern data.
	[JsonProperty("fingerprint")]
	public string Fingerprint { get; set; }

	public WirelessDto()
	{
	}

	public WirelessDto(SPBlast blast, int encoderid)
	{
		Pattern = new Pattern(blast, encoderid);
		// The fingerprint matches Pattern as serialized at this moment, so any later change to
		// Pattern needs SetFingerprint to keep the two in step.
		Fingerprint = CreateFingerprint();
	}

	public void SetFingerprint()
	{
		Fingerprint = CreateFingerprint();
	}

	private string CreateFingerprint()
	{
		string text = JsonConvertEx.SerializeObject(Pattern);
		return WebGenCrc32.calculateCrc32Ccitt(text);
	}
}
