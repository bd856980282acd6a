/*
 * Turns an object into indented JSON with default settings, returning null for null.
 */
using Newtonsoft.Json;

namespace SPCosmos.Classes
{
	public static class ApiHelperClasses
	{
		public static string ToJson(object obj)
		{
			if (obj == null) return null;

			return JsonConvert.SerializeObject(obj, Formatting.Indented);
		}
	}
}
