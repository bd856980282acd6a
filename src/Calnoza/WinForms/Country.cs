using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Calnoza.WinForms
{
	/// <summary>
	/// A country the user can pick: its English name and its ISO 3166 three-letter code, taken
	/// from the regions the framework knows.
	/// </summary>
	public class Country
	{
		private static List<Country> _List;

		public string Name { get; private set; }
		public string ThreeLetterCode { get; private set; }

		/// <summary>Every country once, sorted by name.</summary>
		public static List<Country> List
		{
			get
			{
				if (_List == null)
				{
					_List = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
						.Select(culture => { try { return new RegionInfo(culture.Name); } catch (ArgumentException) { return null; } })
						.Where(region => region != null && region.ThreeLetterISORegionName.Length == 3)
						.GroupBy(region => region.ThreeLetterISORegionName)
						.Select(group => new Country { Name = group.First().EnglishName, ThreeLetterCode = group.Key })
						.OrderBy(country => country.Name)
						.ToList();
				}
				return _List;
			}
		}
	}
}
