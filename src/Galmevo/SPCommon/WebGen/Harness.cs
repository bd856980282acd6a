/*
 * JSON models for the holes in an encoder export and the primers in each hole. A Hole takes its
 * name and UUID from a design hole and turns each detonator record into a Primer, keeping the
 * order it is given. A Primer copies the detonator number and its delay, which is rounded to a
 * whole number unless sub-millisecond timing is allowed. All other fields keep their defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Galmevo.CommonDesign;

namespace Galmevo.SPCommon.WebGen;

public class Primer
{
	[JsonProperty("detNumber")]
	public int DetNumber { get; set; }

	[JsonProperty("delaySp")]
	public double DelaySp { get; set; }

	[JsonProperty("delayProgrammed")]
	public double DelayProgrammed { get; set; }

	[JsonProperty("timestamp")]
	public DateTime Timestamp { get; set; }

	[JsonProperty("positionHmsl")]
	public double Hmsl { get; set; }

	[JsonProperty("positionLat")]
	public double Lat { get; set; }

	[JsonProperty("positionLong")]
	public double Long { get; set; }

	[JsonProperty("exceptionType")]
	public string ExceptionType { get; set; } = string.Empty;

	[JsonProperty("exceptionReason")]
	public string ExceptionReason { get; set; } = string.Empty;

	[JsonProperty("exceptionComment")]
	public string ExceptionComment { get; set; } = string.Empty;

	[JsonProperty("primerUID")]
	public string PrimerUid { get; set; } = string.Empty;

	[JsonProperty("detStatus")]
	public string DetStatus { get; set; } = string.Empty;

	[JsonProperty("detRimId")]
	public string DetRimId { get; set; } = string.Empty;

	[JsonProperty("DRXId")]
	public string DrxId { get; set; } = string.Empty;

	[JsonProperty("boosterId")]
	public string BoosterId { get; set; } = string.Empty;

	[JsonProperty("testResult")]
	public string TestResult { get; set; } = string.Empty;

	public Primer()
	{
	}

	public Primer(IkonDetUpData det, bool allowSubMs)
	{
		// Only DetNumber and DelaySp come from the detonator. DelayProgrammed, Timestamp and the
		// position fields keep their defaults.
		DetNumber = det.DetNum;
		if (allowSubMs)
		{
			DelaySp = det.Delay;
		}
		else
		{
			// Math.Round uses banker's rounding by default, so 12.4 gives 12, 12.5 gives 12 and
			// 13.5 gives 14.
			DelaySp = Math.Round(det.Delay);
		}
	}
}

public class Hole
{
	[JsonProperty("uuid")]
	public Guid? Uuid { get; set; }

	[JsonProperty("ring")]
	public string Ring { get; set; } = string.Empty;

	[JsonProperty("name")]
	public string Name { get; set; } = string.Empty;

	[JsonProperty("exceptionType")]
	public string ExceptionType { get; set; } = string.Empty;

	[JsonProperty("exceptionReason")]
	public string ExceptionReason { get; set; } = string.Empty;

	[JsonProperty("primers")]
	public List<Primer> Primers { get; set; }

	/// <summary>
	/// Leaves Primers null.
	/// </summary>
	public Hole()
	{
	}

	public Hole(SPHole hole, List<IkonDetUpData> initiators, bool allowSubMs)
	{
		Name = hole.HoleID;
		Uuid = hole.HoleGuid;
		// Primers follow the order of the list passed in, which Encoder has already sorted by
		// DetNum.
		Primers = initiators.Select((IkonDetUpData x) => new Primer(x, allowSubMs)).ToList();
	}
}
