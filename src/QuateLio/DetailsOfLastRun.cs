/*
 * Stores the license type and program version of the last run as JSON in DetailsOfLastRun.info
 * under the user settings folder. Get reads the file back, returning null when it is absent or
 * cannot be read, and Set writes a new record, logging rather than throwing on failure. The
 * version is written as a string under the JSON name Version and parsed into a Version object
 * whenever that string is set.
 */
using System;
using System.IO;

using Calnoza.WinForms;

using Cosmos.Authentication;

using Newtonsoft.Json;

namespace QuateLio
{
  public class DetailsOfLastRun
  {
    private string versionString;

    private DetailsOfLastRun()
    { }

    public string LicenseType { get; set; }

    [JsonIgnore]
    public Version Version { get; private set; }

    [JsonProperty("Version")]
    private string VersionString
    {
      get
      {
        return this.versionString;
      }
      set
      {
        this.versionString = value;
        // A string that fails to parse, such as null, leaves Version as it was (null on a fresh
        // object), while the raw string is still kept and written back.
        if (Version.TryParse(this.versionString, out Version result))
        {
          Version = result;
        }
      }
    }

    public static DetailsOfLastRun Get()
    {
      DetailsOfLastRun loaded = null;
      var file = Path.Combine ( CommonUtils.GetUserSettingsPath (), "DetailsOfLastRun.info");
      if (File.Exists(file))
      {
        try
        {
          using (var stream = File.OpenRead(file))
          using (var textReader = new JsonTextReader(new StreamReader(stream)))
          {
            // Deserialization goes through the private VersionString setter, so Version is rebuilt
            // from the stored string.
            loaded = new JsonSerializer().Deserialize<DetailsOfLastRun>(textReader);
          }
        }
        catch (Exception ex)
        {
          // The error is logged and loaded stays null, so an unreadable file looks the same to
          // callers as no previous run.
          AppUtils.LogError($"An error occurred when loading details of the last run." +
            $"{Environment.NewLine}" +
            $"{ex}");
        }
      }
      return loaded;
    }

    public static void Set(string licenseType, Version version)
    {
      // Trim drops surrounding whitespace; null inputs stay null through the ?. operators.
      var toSave = new DetailsOfLastRun
      {
        LicenseType = licenseType?.Trim(),
        VersionString = version?.ToString()
      };
      Set(toSave);
    }

    private static void Set(DetailsOfLastRun details)
    {
      try
      {
        var file = Path.Combine(CommonUtils.GetUserSettingsPath(), "DetailsOfLastRun.info");
        using (var stream = File.OpenWrite(file))
        {
          // File.OpenWrite does not truncate an existing file, so the length is reset first;
          // otherwise a shorter record would leave old bytes after the new JSON.
          stream.SetLength(0);
          stream.Position = 0;
          using (var textWriter = new JsonTextWriter(new StreamWriter(stream)))
          {
            var serializer = new JsonSerializer();
            serializer.Serialize(textWriter, details);
          }
        }
      }
      catch (Exception ex)
      {
        // Don't fail because the file may not be saved for all sorts of reasons,
        // eg. no permissions, etc.
        AppUtils.LogError($"An error occurred when updating details of the last run." +
          $"{Environment.NewLine}" +
          $"{ex}");
      }
    }

  }
}
