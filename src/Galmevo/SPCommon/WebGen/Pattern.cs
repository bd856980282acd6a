/*
 * JSON model of a blast pattern, built from a blast and an encoder id. It holds the pattern's
 * UUID, creation time, info, hole templates and blaster section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Galmevo.SPCommon.WebGen;

public class Pattern
{
	[JsonProperty("uuid")]
	public Guid Uuid { get; set; }

	[JsonProperty("created")]
	public DateTime? Created { get; set; }

	[JsonProperty("modified")]
	public DateTime? Modified { get; set; }

	[JsonProperty("info")]
	public Info Info { get; set; }

	[JsonProperty("holeTemplates")]
	public List<HoleTemplate> HoleTemplates { get; set; }

	[JsonProperty("blaster")]
	public Blaster Blaster { get; set; }

	public Pattern()
	{
	}

	public Pattern(SPBlast blast, int encoderid)
	{
		Uuid = blast.BlastHeader.Guid;
		// Created is local time from DateTime.Now, and Modified stays null.
		Created = DateTime.Now;
		Info = new Info(blast);
		// If there are no hole type names, HoleTemplates stays null rather than becoming an empty
		// list.
		if (blast.HoleTypeNames.Any())
		{
			HoleTemplates = new List<HoleTemplate>();
			foreach (string holeTypeName in blast.HoleTypeNames)
			{
				HoleTemplates.Add(new HoleTemplate(holeTypeName));
			}
		}
		Blaster = new Blaster(blast, encoderid);
	}
}
