/*
 * Builds a multi-line summary of the current machine's hardware, OS, screens and registered
 * applications. Get calls each section reader in turn, prefixes a label and passes a
 * newline-plus-tab delimiter, so sections with several items continue on indented lines. The WMI,
 * drive and registry readers each catch their own exceptions and return ERROR_RESULT instead, so
 * one failing query does not stop the summary. GetScreenInfo has no such catch. WMI names pass
 * through FixHardwareName, drive roots through FixDriveName, and byte counts through
 * StringManipulation.IntToGb.
 */
using Calnoza.WinForms;
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SHOTPlus.Utils
{
    public static class SystemInfo
    {
        /// <summary>
        /// Returned in place of a section's text when its query throws, and printed by Get like any
        /// other value.
        /// </summary>
        private const string ERROR_RESULT = "COULD NOT DETERMINE";

        #region methods.

        public static string Get()
        {
            var result = new StringBuilder();
            // Each item after the first in a list section starts on its own line, indented one tab
            // under the label.
            string nl = Environment.NewLine + "\t";

            AppUtils.LogSession("SystemInfo.Get()..");

            result.AppendLine("Operating System: " + GetOSInfo());
            AppUtils.LogSession("  operating details..");

            result.AppendLine("CPU(s): " + GetCPUInfo(nl));
            AppUtils.LogSession("  CPU details..");

            result.AppendLine("RAM: " + GetRAMInfo());
            AppUtils.LogSession("  RAM details..");

            result.AppendLine("GPU(s): " + GetGPUInfo(nl));
            AppUtils.LogSession("  GPU details..");

            result.AppendLine("HDD(s): " + GetHDDInfo(nl));
            AppUtils.LogSession("  HDD details..");

            result.AppendLine("Monitor(s): " + GetMonitorInfo(nl));
            AppUtils.LogSession("  monitor details..");

            result.AppendLine("Screen(s): " + GetScreenInfo(nl));
            AppUtils.LogSession("  screen details..");

            // The label is written only for non-empty text. An empty result, such as when the
            // registry key is absent, leaves the line out, while ERROR_RESULT is still shown.
            string others = GetOtherInstalledApplications(nl);
            if (!string.IsNullOrEmpty(others))
                result.AppendLine("Other Installed Applications: " + others);

            AppUtils.LogSession("  other apps details..");

            return result.ToString();
        }

        /// <returns>Eg. "AMD Phenom™ 9850 Quad-Core Processor (4 cores)\nAMD Phenom™ 9850 Quad-Core Processor (4 cores)"</returns>
        public static string GetCPUInfo(string delimiter = "\n")
        {
            // Any exception returns ERROR_RESULT rather than a partial list, including an unboxing
            // failure when NumberOfCores or NumberOfLogicalProcessors is missing.
            try
            {
                var result = new StringBuilder();

                using (var searcher = new ManagementClass("Win32_Processor"))
                {
                    using (var instances = searcher.GetInstances())
                    {
                        // One entry per Win32_Processor instance, so each processor on a
                        // multi-socket machine is listed. Entries whose name is null or empty
                        // after FixHardwareName are dropped.
                        var cpus = (
                            from x in instances.OfType<ManagementObject>()
                            select new
                            {
                                Name = FixHardwareName((string)x["Name"]),
                                NumberOfCores = (uint)x["NumberOfCores"],
                                NumberOfLogicalProcessors = (uint)x["NumberOfLogicalProcessors"]
                            })
                            .Where(x => !string.IsNullOrEmpty(x.Name))
                            .ToList();

                        // The flag starts false and becomes true after the first item, so the
                        // delimiter goes before every later item only.
                        bool first = false;
                        foreach (var processor in cpus)
                        {
                            if (first)
                                result.Append(delimiter);
                            else
                                first = true;

                            result.Append(processor.Name);

                            // Example: 4 cores and 8 logical processors give " (4 cores, 8 logical
                            // processors)". 1 core and 2 give " (2 logical processors)". 1 and 1
                            // add nothing.
                            bool hasCores = processor.NumberOfCores > 1;
                            bool hasLogicalProcessors = processor.NumberOfLogicalProcessors > processor.NumberOfCores;
                            if (hasCores || hasLogicalProcessors)
                            {
                                result.Append(" (");
                                if (hasCores)
                                {
                                    result.Append(string.Format("{0} cores", processor.NumberOfCores));
                                    if (hasLogicalProcessors)
                                        result.Append(", ");
                                }

                                if (hasLogicalProcessors)
                                    result.Append(string.Format("{0} logical processors", processor.NumberOfLogicalProcessors));

                                result.Append(")");
                            }
                        }
                    }
                }
                 
                return result.ToString().Trim();
            }
            catch
            {
                return ERROR_RESULT;
            }
        }

        /// <returns>Eg. "ATI Radeon HD 2600 Series, 1.0 Gb"</returns>
        public static string GetGPUInfo(string delimiter = "\n")
        {
            try
            {
                var result = new StringBuilder();

                using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_VideoController"))
                {
                    using (var instances = searcher.Get())
                    {
                        var gpus = 
                            (
                                from gpu in instances.OfType<ManagementObject>()
                                select new
                                {
                                    // Only a null name becomes UNKNOWN GPU; an empty one stays
                                    // empty. AdapterRAM is unboxed as uint, so 1073741824 formats
                                    // as "1.0 Gb". IsCurrent marks adapters that report a
                                    // CurrentBitsPerPixel value.
                                    Name = FixHardwareName((string)gpu["Name"]) ?? "UNKNOWN GPU",
                                    RAM = gpu["AdapterRAM"] != null ? StringManipulation.IntToGb((uint)gpu["AdapterRAM"]) : null,
                                    IsCurrent = gpu["CurrentBitsPerPixel"] != null
                                }
                            )
                            .OrderByDescending(x => x.IsCurrent)
                            .ThenBy(x => x.Name)
                            .ToList();

                        bool first = false;
                        foreach (var gpu in gpus)
                        {
                            if (first)
                                result.Append(delimiter);
                            else
                                first = true;

                            result.Append(gpu.Name);

                            if (!string.IsNullOrEmpty(gpu.RAM))
                                result.Append(", " + gpu.RAM);

                            // The CURRENT tag is added only when more than one adapter is listed.
                            if (gpu.IsCurrent & gpus.Count > 1)
                                result.Append(" (CURRENT)");
                        }
                    }
                }

                return result.ToString().Trim();
            }
            catch
            {
                return ERROR_RESULT;
            }
        }

        /// <returns>Eg. "Drive C, 223.8 Gb (100.0 Gb available)\nDrive E, 466.3 Gb (193.0 Gb available)"</returns>
        public static string GetHDDInfo(string delimiter = "\n")
        {
            try
            {
                var result = new StringBuilder();

                // Only fixed drives that report ready are listed, sorted by root name, so
                // removable and unmounted drives are left out.
                var drives = (
                        from x in DriveInfo.GetDrives()
                        where x.DriveType == DriveType.Fixed
                        where x.IsReady
                        orderby x.Name ascending
                        select x)
                    .ToList();

                bool first = false;
                foreach (DriveInfo drive in drives)
                {
                    if (first)
                        result.Append(delimiter);
                    else
                        first = true;

                    // FixDriveName turns a root such as C:\ into C.
                    result.Append("Drive " + FixDriveName(drive.Name) + ", ");

                    // Each size has its own catch, so a drive whose size cannot be read still gets
                    // its line, with ? in place of that value.
                    try { result.Append(StringManipulation.IntToGb(drive.TotalSize)); }
                    catch { result.Append("?"); }

                    result.Append(" (");

                    try { result.Append(StringManipulation.IntToGb(drive.AvailableFreeSpace)); }
                    catch { result.Append("?"); }

                    result.Append(" available)");
                }

                return result.ToString().Trim();
            }
            catch
            {
                return ERROR_RESULT;
            }
        }

        /// <example>Dell P2412Hb, 1920px x 1200px, 96 DPI\nDell 2405FPW, 1920px x 1200px, 96 DPI</example>
        public static string GetMonitorInfo(string delimiter = "\n")
        {
            try
            {
                var result = new StringBuilder();

                // the monitors themselves
                var names = new[] { new { DeviceID = (string)null, Name = (string)null } }.Take(0).ToList();
                // First query: PnP entities served by the monitor driver supply device IDs and
                // their descriptive names, kept for the join below.
                using (var something = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Service = 'monitor'"))
                {
                    // The list starts empty, built from a one-element template with Take(0), so
                    // the variable already has the anonymous type before this block assigns it.
                    using (var otherthing = something.Get())
                    {
                        names = (
                            from x in otherthing.OfType<ManagementObject>()
                            select new
                            {
                                DeviceID = (string)x["DeviceID"],
                                Name = (string)x["Name"]
                            })
                            .ToList();
                    }
                }

                // some details
                using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_DesktopMonitor"))
                {
                    using (var instances = searcher.Get())
                    {
                        // Second query: Win32_DesktopMonitor supplies resolution and DPI. Nullable
                        // casts let absent values print as ? or be omitted.
                        var monitors = (
                            from x in instances.OfType<ManagementObject>()
                            select new
                            {
                                PNPDeviceID = (string)x["PNPDeviceID"],
                                Name = (string)x["Name"],
                                ScreenWidth = (uint?)x["ScreenWidth"],
                                ScreenHeight = (uint?)x["ScreenHeight"],
                                DPI = (uint?)x["PixelsPerXLogicalInch"]
                            })
                            .ToList();

                        // compile data
                        bool first = false;
                        foreach (var monitor in monitors)
                        {
                            if (first)
                                result.Append(delimiter);
                            else
                                first = true;

                            // monitor name
                            // the monitor names which are in Win32_DesktopMonitor are rubbish (like Generic PnP Monitor), so we'll
                            // also check Win32_PnPEntity for the actual name (in addition to other details)
                            var match = names.Where(x => string.Equals(x.DeviceID, monitor.PNPDeviceID, StringComparison.OrdinalIgnoreCase)).Select(x => x.Name).FirstOrDefault();
                            // The PnP entry whose DeviceID equals this PNPDeviceID, ignoring case,
                            // supplies the name. When none matches or its name is empty, the
                            // desktop monitor's own name is used.
                            string name =
                                string.IsNullOrEmpty(match) ?
                                monitor.Name :
                                match;

                            result.Append(name);

                            // resolution
                            if (monitor.ScreenWidth.HasValue || monitor.ScreenHeight.HasValue)
                            {
                                // Written when either dimension is known. A missing one prints as
                                // ?, e.g. ", 1920px x ?px".
                                result.Append(", ");
                                result.Append(monitor.ScreenWidth.HasValue ? monitor.ScreenWidth.Value.ToString() : "?");
                                result.Append("px x ");
                                result.Append(monitor.ScreenHeight.HasValue ? monitor.ScreenHeight.Value.ToString() : "?");
                                result.Append("px");
                            }

                            // dpi
                            if (monitor.DPI.HasValue)
                                result.Append(string.Format(", {0} DPI", monitor.DPI.Value));
                        }
                    }
                }

                return result.ToString().Trim();
            }
            catch
            {
                return ERROR_RESULT;
            }
        }

        /// <summary>Returns an OS identifier (eg. "Windows 10 Pro, 64-bit (10.0.19045)").</summary>
        public static string GetOSInfo()
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
                {
                    using (var instances = searcher.Get())
                    {
                        // Only the first Win32_OperatingSystem instance is read.
                        var details = instances.OfType<ManagementObject>().FirstOrDefault();
                        if (details == null)
                        {
                            // With no WMI instance, the text falls back to Environment.OSVersion
                            // and the 64-bit flag, so its format differs from the WMI branch.
                            string bits = Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit";
                            string classie = string.Format("{0}, {1}", Environment.OSVersion, bits);

                            return classie;
                        }
                        else
                        {
                            string caption = ((string)details["Caption"])?.Trim();
                            string version = (string)details["Version"];
                            string bits = (string)details["OSArchitecture"];

                            // A null caption, architecture or version concatenates as empty text,
                            // e.g. ", 64-bit (10.0.19045)" when there is no caption.
                            string result = caption + ", " + bits + " (" + version + ")";
                            return result;
                        }
                    }
                }
            }
            catch
            {
                return ERROR_RESULT;
            }
        }

        /// <returns>The names of the other applications registered under Software\Galmevo, separated by the delimiter.</returns>
        public static string GetOtherInstalledApplications(string delimiter = "\n")
        {
            var result = new StringBuilder();

            try
            {
                // Path of the entry executable, compared below with each registered open command
                // so the running program is left out of the list.
                string currentInstance = Assembly.GetEntryAssembly().Location;

                // Reads the 32-bit registry view of the local machine. A missing key leaves
                // container null, so value is null and the method returns an empty string.
                RegistryKey container = RegistryKey
                    .OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32)
                    .OpenSubKey(@"Software\Galmevo");

                var value = container?
                    .GetSubKeyNames()
                    .Select(x =>
                    {
                        string name;
                        // One fixed key name gets a hard-coded display name. Other keys use their
                        // Capabilities ApplicationName value, or else the key name split into
                        // words by GetItemNameForDisplay.
                        if (string.Equals(x, "SHOTPlusLauncher", StringComparison.OrdinalIgnoreCase))
                            name = "SHOTPlus Launcher";
                        else
                        {
                            name = x + @"\Capabilities";
                            name = (container.OpenSubKey(name)?.GetValue("ApplicationName") as string)?.Trim();
                            if (string.IsNullOrEmpty(name))
                                name = StringManipulation.GetItemNameForDisplay(x.Substring(x.LastIndexOf(@"\") + 1));
                        }

                        string paths = x + @"\Capabilities\shell\Open\command";
                        string path = container.OpenSubKey(paths)?.GetValue(null) as string;
                        // The command is cut at its last space, dropping the trailing argument,
                        // and its quotes are removed, e.g. "C:\App\app.exe" "%1" becomes
                        // C:\App\app.exe.
                        if (path != null)
                            path = path.Substring(0, path.LastIndexOf(" ")).Replace("\"", string.Empty);

                        return new
                        {
                            Name = name,
                            Path = path
                        };
                    })
                    .Where(x => !string.IsNullOrEmpty(x.Name))
                    .Where(x => !string.Equals(x.Path, currentInstance, StringComparison.OrdinalIgnoreCase))
                    .Select(x => x.Name)
                    .OrderBy(x => x, StringComparer.OrdinalIgnoreCase)
                    .ToList();

                // compile list
                if (value != null && value.Any())
                {
                    foreach (string name in value)
                    {
                        // delimiter
                        if (result.Length > 0)
                            result.Append(delimiter);

                        result.Append(name);
                    }
                }

                return result.ToString().Trim();
            }
            catch { return ERROR_RESULT; }
        }

        /// <summary>Eg. "8.0 Gb"</summary>
        public static string GetRAMInfo()
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT Capacity FROM Win32_PhysicalMemory"))
                using (var instances = searcher.Get())
                {
                    // Sums Capacity over all memory modules. Two modules of 4294967296 bytes total
                    // 8589934592, which IntToGb shows as 8.0 Gb. With no modules the total is 0,
                    // giving 0.0 bytes.
                    long total = (
                        from x in instances.OfType<ManagementObject>()
                        select Convert.ToInt64(x["Capacity"])
                        ).Sum();

                    string result = StringManipulation.IntToGb(total);

                    return result;
                }
            }
            catch
            {
                return ERROR_RESULT;
            }
        }

        /// <example>\\.\DISPLAY2, 1280px x 800px (PRIMARY)\n\\.\DISPLAY1, 1920px x 1200px</example>
        public static string GetScreenInfo(string delimiter = "\n")
        {
            // No try/catch here, so an exception from Screen escapes to Get and ends the whole
            // summary.
            var result = new StringBuilder();

            // Primary screen first, then the rest by device name.
            var screens = Screen.AllScreens
                .OrderByDescending(x => x.Primary)
                .ThenBy(x => x.DeviceName)
                .ToList();

            bool first = false;
            foreach (var screen in screens)
            {
                if (first)
                    result.Append(delimiter);
                else
                    first = true;

                result.Append(
                    string.Format(
                        "{0}, {1}px x {2}px",
                        screen.DeviceName,
                        screen.Bounds.Width,
                        screen.Bounds.Height
                    )
                );

                // PRIMARY is marked only when more than one screen exists.
                if (screen.Primary & Screen.AllScreens.Length > 1)
                    result.Append(" (PRIMARY)");
            }

            return result.ToString().Trim();
        }

        #endregion
        #region methods (private).

        /// <summary>
        /// Removes every backslash and colon, e.g. C:\ becomes C. Null stays null.
        /// </summary>
        private static string FixDriveName(string name)
        {
            name = name?.Trim();

            if (!string.IsNullOrEmpty(name))
                name = rgxPathCharacters.Replace(name, string.Empty);

            return name;
        }

        /// <summary>
        /// Trims, turns (c), (r) and (tm) in any case into ©, ® and ™, then collapses whitespace
        /// runs to one space. For example, "Intel(R)  Core(TM) i7" becomes "Intel® Core™ i7". Null
        /// or empty input comes back unchanged.
        /// </summary>
        private static string FixHardwareName(string name)
        {
            name = name?.Trim();

            if (!string.IsNullOrEmpty(name))
            {
                name = rgxCopyright.Replace(name, "©");
                name = rgxRegisteredTrademark.Replace(name, "®");
                name = rgxTrademark.Replace(name, "™");
                name = rgxWhitespace.Replace(name, " ");
            }

            return name;
        }

        #endregion
        #region data.

        private static readonly Regex rgxCopyright = new Regex(@"\(c\)", RegexOptions.IgnoreCase);
        private static readonly Regex rgxPathCharacters = new Regex(@"\\|\:");
        private static readonly Regex rgxRegisteredTrademark = new Regex(@"\(r\)", RegexOptions.IgnoreCase);
        private static readonly Regex rgxTrademark = new Regex(@"\(tm\)", RegexOptions.IgnoreCase);
        private static readonly Regex rgxWhitespace = new Regex(@"\s+");

        #endregion
    }
}
