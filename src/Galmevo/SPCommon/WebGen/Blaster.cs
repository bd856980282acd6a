/*
 * JSON model of the blaster section of an export, filled from a blast's header and one encoder's
 * data. The four text setters cap length. Strings over the limit are cut to their leading
 * characters, while shorter strings and values for which IsNull() is true are stored as given.
 */
using System;
using Newtonsoft.Json;

namespace Galmevo.SPCommon.WebGen;

public class Blaster
{
	[JsonProperty("blasterW")]
	public BlasterW BlasterW { get; set; }

	[JsonProperty("encoder")]
	public Encoder Encoder { get; set; }

	private string _customer = string.Empty;

	[JsonProperty("customer")]
	public string Customer
	{
		get
		{
			return _customer;
		}
		set
		{
			// A 200-character customer is stored as its first 128 characters, and a 128-character
			// one is kept whole.
			_customer = (value.IsNull() || value.Length <= 128) ? value : value.Substring(0, 128);
		}
	}

	private string _mine = string.Empty;

	[JsonProperty("mine")]
	public string Mine
	{
		get
		{
			return _mine;
		}
		set
		{
			_mine = (value.IsNull() || value.Length <= 128) ? value : value.Substring(0, 128);
		}
	}

	private string _location = string.Empty;

	[JsonProperty("location")]
	public string Location
	{
		get
		{
			return _location;
		}
		set
		{
			_location = (value.IsNull() || value.Length <= 256) ? value : value.Substring(0, 256);
		}
	}

	private string _comment = string.Empty;

	[JsonProperty("comment")]
	public string Comment
	{
		get
		{
			return _comment;
		}
		set
		{
			_comment = (value.IsNull() || value.Length <= 512) ? value : value.Substring(0, 512);
		}
	}

	[JsonProperty("type")]
	public string Type { get; set; } = "BlasterW";

	public Blaster()
	{
	}

	/// <summary>
	/// The header values go through the setters, so any that are too long are trimmed here.
	/// </summary>
	public Blaster(SPBlast blast, int encoderid)
	{
		BlasterW = new BlasterW();
		Encoder = new Encoder(blast, encoderid);
		Customer = blast.BlastHeader.Customer;
		Mine = blast.BlastHeader.Mine;
		Location = blast.BlastHeader.Location;
		Comment = blast.BlastHeader.Comment;
	}
}
