/*
 * JSON data classes for the wireless export: file info from the blast header with length-limited
 * text, a hole type, an id pair, and arm and fire codes. Json.NET maps each property to the name
 * in its JsonProperty attribute.
 */
using System;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Galmevo.SPCommon.WebGen
{
	public class Info
	{

		string _title = string.Empty;
		string _description = string.Empty;
		string _author = string.Empty;
		InfoSource _infoSource;

        [JsonProperty("title")]
        public string Title
        {
			get
			{
				return _title;
			}
            set
            {
                // Null, as judged by IsNull, is stored as given; longer titles are cut to their
                // first 128 characters, so 130 characters become 128.
                _title = value.IsNull() ? value : ((value.Length > 128) ? value.Substring(0, 128) : value);
            }
        }

		[JsonProperty("description")]
        public string Description
        {
			get
			{
				return _description;
			}
            set
            {
                _description = value.IsNull() ? value : ((value.Length > 512) ? value.Substring(0, 512) : value);
            }
        }

        [JsonProperty("author")]
        public string Author
        {
			get
			{
				return _author;
			}
            set
            {
                _author = value.IsNull() ? value : ((value.Length > 128) ? value.Substring(0, 128) : value);
            }
        }

		/// <summary>
		/// A private member is still serialized because it has JsonProperty; it carries InfoSource
		/// as its integer value.
		/// </summary>
		[JsonProperty("source")]
		int Source
		{
			get { return (int)_infoSource; }
			set { _infoSource = (InfoSource)value; }
		}

        public enum InfoSource
        {
            SHOTPlusSurface = 0,
            SHOTPlusUnderground = 1,
            SHOTPlusTunnel = 2
        }

        public Info()
		{
		}

		/// <summary>
		/// Goes through the property setters, so the header text is truncated; the source stays at
		/// its default, 0.
		/// </summary>
		public Info(SPBlast blast)
		{
			Title = blast.FileHeader.Title;
			Description = blast.FileHeader.Description;
			Author = blast.FileHeader.Author;
		}
	}

	public class HoleTemplate
	{
		public HoleTemplate()
		{
		}

		public HoleTemplate(string holeType)
		{
			HoleType = holeType;
		}

		/// <summary>
		/// The JSON key contains a space, so the attribute is needed for the name to round-trip.
		/// </summary>
		[JsonProperty("Hole Type")]
		public string HoleType { get; set; }

	}

	public class Gid
	{
		public Gid()
		{
		}

		[JsonProperty("id")]
		public int Id { get; set; }

		[JsonProperty("gid")]
		public string GidId { get; set; } = string.Empty;

	}

	public class Code
	{
		public Code()
		{
		}

		/// <summary>
		/// Empty-string defaults mean an unset code is written as "" rather than null.
		/// </summary>
		[JsonProperty("armCode")]
		public string ArmCode { get; set; } = string.Empty;

		[JsonProperty("fireCode")]
		public string FireCode { get; set; } = string.Empty;

		[JsonProperty("bid")]
		public string Bid { get; set; } = string.Empty;

	}
}
