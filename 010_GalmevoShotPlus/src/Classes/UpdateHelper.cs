using System.IO;
using System.Reflection;

namespace Fis.Updater
{
    /// <summary>Finds the update program that is installed beside the program.</summary>
    public static class UpdateHelper
    {
        /// <summary>The update program run in the folder of the program it updates.</summary>
        private const string UPDATER_EXE = "wyUpdate.exe";

        /// <summary>
        /// True when the update program is in folder, or beside the running program when folder is
        /// null, so that "Check for updates" can run it.
        /// </summary>
        public static bool IsUpdaterPresent(string folder)
        {
            folder = folder ?? Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location ?? Assembly.GetExecutingAssembly().Location);
            return File.Exists(Path.Combine(folder, UPDATER_EXE));
        }
    }
}
