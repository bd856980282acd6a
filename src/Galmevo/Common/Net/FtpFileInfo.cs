/*
 * Turns one line of a Unix-style FTP LIST reply into an entry object. Parse matches the line
 * against LINE and creates an FtpDirectoryInfo when the access string starts with 'd'. It sets the
 * nine permission flags from the access characters, builds LastModified from the month, the day
 * and either a time or a year, and takes the name from a fixed column. Directory links set by
 * FtpDirectoryInfo.Add let FullName rebuild a slash-separated path.
 */
using Galmevo.Common.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Galmevo.Common.Net
{
    public class FtpFileInfo
    {
        public static readonly IList<String> MONTHS = new List<String> { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" }.AsReadOnly();
        public static readonly IDictionary<String, Int32> MONTH_INDEX;

        /// <summary>
        /// Group 1 is the ten-character access string, 2 the space-padded 14-character size, 3 the
        /// month, 4 the two-character day, 6 an "HH:mm" time and 7 a five-character year; only
        /// lines with a one-digit link count and owner and group both "ftp" match.
        /// </summary>
        public static readonly Regex LINE = new Regex("^([d|-][r|-][w|-][x|-][r|-][w|-][x|-][r|-][w|-][x|-]) \\d ftp ftp ([ \\d]{14}) (Jan|Feb|Mar|Apr|May|Jun|Jul|Aug|Sep|Oct|Nov|Dec) ([ \\d]{2}) (([ \\d]{2}\\:[ \\d]{2})|([ \\d]{5}))");

        static FtpFileInfo()
        {
            var dict = new Dictionary<String, Int32>();
            for (ushort index = 0; index < FtpFileInfo.MONTHS.Count; index++)
            {
                // Maps "Jan" to 1 through "Dec" to 12, the month numbers DateTime expects.
                dict[FtpFileInfo.MONTHS[index]] = index + 1;
            }
            MONTH_INDEX = new ReadOnlyDictionary<String, Int32>(dict);
        }


        public static FtpFileInfo Parse(String s)
        {
            var match = LINE.Match(s);
            if (match.Success)
            {
                FtpFileInfo info;
                var accessString = match.Groups[1].Value;
                if (accessString[0] == 'd')
                {
                    info = new FtpDirectoryInfo();
                }
                else
                {
                    info = new FtpFileInfo();
                    // Only files get a Size; directories keep 0. The default integer style accepts
                    // the leading spaces of the padded group.
                    info.Size = UInt32.Parse(match.Groups[2].Value);
                }
                info.IsOwnerReadable = accessString[1] == 'r';
                info.IsOwnerWritable = accessString[2] == 'w';
                info.IsOwnerExecutable = accessString[3] == 'x';
                info.IsGroupReadable = accessString[4] == 'r';
                info.IsGroupWritable = accessString[5] == 'w';
                info.IsGroupExecuteable = accessString[6] == 'x';
                info.IsOtherReadable = accessString[7] == 'r';
                info.IsOtherWritable = accessString[8] == 'w';
                info.IsOtherExecuteable = accessString[9] == 'x';

                var month = MONTH_INDEX[match.Groups[3].Value];
                // A single-digit day arrives as " 5"; the leading space is accepted.
                var day = Int32.Parse(match.Groups[4].Value);
                // Lines that show a time carry no year, so the current year is assumed, or the
                // previous year when the month and day lie after tomorrow (the server's clock
                // may run up to a day ahead of ours).
                var tomorrow = DateTime.Today.AddDays(1);
                var year = tomorrow.Year;
                // Stays zero when the line shows a year, so those entries get midnight.
                TimeSpan time = default(TimeSpan);

                if (match.Groups[6].Success)
                {
                    time = TimeSpan.Parse(match.Groups[6].Value);
                    // With tomorrow on 11 Jan, "Dec 31 10:00" has month 12 > 1 and moves to the
                    // previous year, while "Jan 11" stays in the current year.
                    if (month > tomorrow.Month || (month == tomorrow.Month && day > tomorrow.Day))
                    {
                        year--;
                    }
                }
                else if (match.Groups[7].Success)
                {
                    // The year group is space-padded to five characters.
                    year = Int32.Parse(match.Groups[7].Value);
                }

                info.LastModified = new DateTime(year, month, day, time.Hours, time.Minutes, time.Seconds);
                // Ten access characters, " 1 ftp ftp ", 14 size characters, a space, the month, a
                // space, the day, a space, five time or year characters and a space fill columns 0
                // to 48, so the name starts at 49.
                info.Name = s.Substring(49);
                return info;
            }
            // FtpClient parses every listing line, so a single line that does not match aborts the
            // whole listing.
            throw new FormatException();
        }

        internal FtpFileInfo()
        {
        }

        public FtpDirectoryInfo Directory { get; internal set; }

        public virtual Boolean IsDirectory
        {
            get { return false; }
        }

        public Boolean IsOwnerReadable { get; internal set; }
        public Boolean IsOwnerWritable { get; internal set; }
        public Boolean IsOwnerExecutable { get; internal set; }

        public Boolean IsGroupReadable { get; internal set; }
        public Boolean IsGroupWritable { get; internal set; }
        public Boolean IsGroupExecuteable { get; internal set; }

        public Boolean IsOtherReadable { get; internal set; }
        public Boolean IsOtherWritable { get; internal set; }
        public Boolean IsOtherExecuteable { get; internal set; }

        public String Access
        {
            get
            {
                // Rebuilds the ten-character string from the flags, matching the parsed access
                // string.
                return new String(new Char[] {
                    IsDirectory ? 'd' : '-',
                    IsOwnerReadable ? 'r' : '-',
                    IsOwnerWritable ? 'w' : '-',
                    IsOwnerExecutable ? 'x' : '-',
                    IsGroupReadable ? 'r' : '-',
                    IsGroupWritable ? 'w' : '-',
                    IsGroupExecuteable ? 'x' : '-',
                    IsOtherReadable ? 'r' : '-',
                    IsOtherWritable ? 'w' : '-',
                    IsOtherExecuteable ? 'x' : '-'
                });
            }
        }

        public UInt32 Size { get; internal set; }

        public DateTime LastModified { get; internal set; }

        public String Name { get; internal set; }

        public String FullName
        {
            get
            {
                var builder = new StringBuilder();
                // Prepends each ancestor's name and a '/' until Directory is null: "a.txt" in
                // "sub" under "docs" gives "docs/sub/a.txt".
                InsertDirectory(builder, Directory);
                return builder.Append(Name).ToString();
            }
        }

        private void InsertDirectory(StringBuilder builder, FtpDirectoryInfo dir)
        {
            if (dir != null)
            {
                builder.Insert(0, dir.Name + Path.AltDirectorySeparatorChar);
                this.InsertDirectory(builder, dir.Directory);
            }
        }

        public String Extension
        {
            get
            {
                int lastIndex = this.Name.LastIndexOf('.');
                // "archive.tar.gz" gives "gz", and "readme" gives an empty string. "file." also
                // gives an empty string, because Substring at the length returns an empty string.
                if (-1 >= lastIndex || lastIndex >= this.Name.Length)
                {
                    return String.Empty;
                }

                return this.Name.Substring(lastIndex + 1);
            }
        }

        public override string ToString()
        {
            // Right-aligns Size in ten characters so that the columns line up.
            return String.Format("{0} {1,10} {2:yyyy MMM dd HH:mm} {3}", Access, Size, LastModified, Name);
        }
    }
}
