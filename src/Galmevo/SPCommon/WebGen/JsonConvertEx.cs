/*
 * Serializes a value to compact JSON with Json.NET's default settings, formatting numbers and
 * dates with the invariant culture so output does not change with the machine's locale.
 */
using System.Text;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace Galmevo.SPCommon.WebGen
{
	public static class JsonConvertEx
	{
		public static string SerializeObject<T>(T value)
		{
			StringBuilder sb = new StringBuilder(256);
			StringWriter sw = new StringWriter(sb, CultureInfo.InvariantCulture);

			using (JsonTextWriter jsonWriter = new JsonTextWriter(sw))
			{
				jsonWriter.Formatting = Formatting.None;
				JsonSerializer jsonSerializer = JsonSerializer.CreateDefault();
				// Passing typeof(T) gives the serializer the declared type rather than only the
				// runtime type; the writer is disposed before the StringWriter is read, so all
				// output has been flushed.
				jsonSerializer.Serialize(jsonWriter, value, typeof(T));
			}

			return sw.ToString();
		}
	}
}
