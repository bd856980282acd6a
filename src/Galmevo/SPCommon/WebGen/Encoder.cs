/*
 * JSON model of one encoder's state and its holes, built from a blast for a given encoder id. The
 * constructor matches the encoder's harness holes to its detonator records by hole Guid. It
 * creates one Hole for each hole that has at least one detonator, with that hole's detonators in
 * DetNum order. Serial number, timestamps, state and key fields keep their defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Galmevo.CommonDesign;

namespace Galmevo.SPCommon.WebGen;

public class Encoder
{
	[JsonProperty("serialNo")]
	public string SerialNo { get; set; }

	[JsonProperty("line1")]
	public string Line1 { get; set; } = string.Empty;

	[JsonProperty("line2")]
	public string Line2 { get; set; } = string.Empty;

	[JsonProperty("battLevel")]
	public int BattLevel { get; set; }

	/// <summary>
	/// Starts at 1, and the blast constructor leaves it unchanged.
	/// </summary>
	[JsonProperty("id")]
	public int Id { get; set; } = 1;

	[JsonProperty("version")]
	public string Version { get; set; } = string.Empty;

	[JsonProperty("timestamp")]
	public DateTime? Timestamp { get; set; }

	[JsonProperty("expiry")]
	public DateTime? Expiry { get; set; }

	[JsonProperty("standoffSeconds")]
	public int StandoffSeconds { get; set; }

	[JsonProperty("state")]
	public string State { get; set; } = string.Empty;

	[JsonProperty("armTime")]
	public DateTime? ArmTime { get; set; }

	[JsonProperty("firingTime")]
	public DateTime? FiringTime { get; set; }

	[JsonProperty("validationKey")]
	public string ValidationKey { get; set; } = string.Empty;

	[JsonProperty("holes")]
	public List<Hole> Holes { get; set; }

	[JsonProperty("beaconID")]
	public string BeaconID { get; set; } = string.Empty;

	[JsonProperty("codes")]
	public List<Code> Codes { get; set; } = new List<Code>();

	[JsonProperty("availableUID")]
	[JsonIgnore]
	public List<string> AvailableUid { get; set; } = new List<string>();

	public Encoder()
	{
	}

	public Encoder(SPBlast blast, int encoderid)
		: this()
	{
		IEBSDataHolder eBSDataHolder = blast.EncoderDataMgr.GetEncoderData(encoderid);
		// Sub-millisecond delays are kept only when the encoder data is in sub-ms mode and the
		// design allows sub-ms timing. Otherwise Primer rounds each delay.
		bool allowSubMs = eBSDataHolder.IsSubMSMode && BlastContext.Context.SPDesignData.AllowSubMSTiming;
		// ToDictionary throws if two harness holes share a Guid.
		Dictionary<Guid, SPHole> holes = eBSDataHolder.HarnessNodes().OfType<SPHole>().ToDictionary((SPHole x) => x.Guid);
		// Detonator records with no HoleGuid are dropped. The rest are grouped per hole and sorted
		// by DetNum, so detonators 3 and 1 on one hole become [1, 3].
		Dictionary<Guid, List<IkonDetUpData>> initiators = (from x in (from x in eBSDataHolder.DetData
				where x.HoleGuid.HasValue
				select x).GroupBy((IkonDetUpData x) => x.HoleGuid.Value)
			select x).ToDictionary((IGrouping<Guid, IkonDetUpData> x) => x.Key, (IGrouping<Guid, IkonDetUpData> x) => x.OrderBy((IkonDetUpData y) => y.DetNum).ToList());
		// A detonator whose HoleGuid matches none of the harness holes makes this lookup throw
		// KeyNotFoundException.
		Holes = initiators.Keys.Select((Guid x) => new Hole(holes[x], initiators[x], allowSubMs)).ToList();
		// Codes starts empty, so the exported encoder carries at least one blank Code.
		if (Codes.Count == 0)
		{
			Codes.Add(new Code());
		}
	}
}
