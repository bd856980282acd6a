/*
 * Holds an INI document in memory as named sections of key/value settings, built from a file or
 * from a string and written back out as text. FromFile reads the file's text and hands it to the
 * same line parser FromString uses, which fills the one SectionCollection that the indexers and
 * section methods expose. ToString renders that collection back to INI text, and both WriteIniFile
 * overloads write that text to a file, replacing any existing content.
 */
using System;
using System.IO;
using System.Text;

namespace Galmevo.Common.IO.INI
{
    public class IniFile
    {
        /// <summary>
        /// The only state: parsing, lookups and ToString all work on this collection, so sections
        /// added by code and sections added by parsing share it.
        /// </summary>
        readonly SectionCollection _sections = new SectionCollection();

        public SectionCollection Sections
        {
            get
            {
                return _sections;
            }
        }

        public Section GetSection(string name)
        {
            return _sections[name];
        }

        public Section GetSection(int index)
        {
            return _sections[index];
        }

        public Section this[int index]
        {
            get
            {
                return _sections[index];
            }
        }

        public Section this[string name]
        {
            get
            {
                return _sections[name];
            }
        }

        public Section AddSection(string name)
        {
            return _sections.AddSection(name);
        }

        public void RemoveSection(string name)
        {
            _sections.RemoveSection(name);
        }

        /// <summary>
        /// Any failure is wrapped again with the file path, including a parse error
        /// ReadFileContents has already wrapped, so parse errors arrive two levels deep.
        /// </summary>
        private void ReadFile(string filePath)
        {
            try
            {
                var fileContents = FileHelper.ReadAllText(filePath);
                ReadFileContents(fileContents);
            }
            catch (Exception ex)
            {
                throw new IniFileException("Error reading in ini file: " + filePath, ex);
            }
        }

        private void ReadFileContents(string fileContents)
        {
            try
            {
                using (StringReader reader = new StringReader(fileContents))
                {
                    // Tracks the most recent heading; settings are added to it, and a setting
                    // before any heading is an error.
                    Section section = null;

                    var line = reader.ReadLine();
                    while (line != null)
                    {
                        line = line.Trim();
                        if (line.Length > 0 && !line.StartsWith(";"))
                        {
                            if (line.StartsWith("["))
                            {
                                // Drops the first and last characters, so "[Main]" gives "Main".
                                string sectionName = line.Substring(1, line.Length - 2);
                                section = _sections.AddSection(sectionName);
                            }
                            else if (section != null)
                            {
                                // The line is split at the first "=" only, so the value keeps any
                                // further "=". A line with no "=" throws IndexOutOfRange, which is
                                // wrapped below.
                                string[] parts = line.Split(new[] { '=' }, 2);
                                string key = parts[0].Trim();
                                string value = parts[1].Trim();

                                // AddSetting uses Dictionary.Add, so a key repeated within one
                                // section throws and surfaces as an IniFileException from the
                                // catch below.
                                section.AddSetting(key, value);
                            }
                            else
                            {
                                throw new IniFileException("Cannot have settings without a section heading.");
                            }
                        }

                        line = reader.ReadLine();
                    }
                }
            }
            catch (Exception ex)
            {
                // Wraps every failure, including the heading error above and a line with no "=",
                // so callers see one exception type.
                throw new IniFileException("Error while parsing the contents of the ini file.", ex);
            }
        }

        public void WriteIniFile(string fileName)
        {
            // The whole document is rendered before the file is opened, so FileMode.Create
            // truncates an existing file only once the text is ready.
            var iniContents = ToString();

            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    writer.Write(iniContents);
                }
            }
        }

        /// <summary>
        /// Same as the overload above but with the caller's encoding; the other overload uses
        /// StreamWriter's default encoding.
        /// </summary>
        public void WriteIniFile(string fileName, Encoding encoding)
        {
            var iniContents = ToString();

            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                using (StreamWriter writer = new StreamWriter(stream, encoding))
                {
                    writer.Write(iniContents);
                }
            }
        }

        public override string ToString()
        {
            var stringBuilder = "";

            // Each section becomes its heading line, then one key=value line per setting in the
            // order ElementAt walks the dictionary, then a blank line.
            for (int sectionIndex = 0; sectionIndex < _sections.Count; sectionIndex++)
            {
                Section section = this[sectionIndex];

                stringBuilder += string.Format("[{0}]{1}", section.Name, Environment.NewLine);

                for (int settingIndex = 0; settingIndex < section.SettingsCount; settingIndex++)
                {
                    string value = section[settingIndex];
                    string key = section.GetKey(settingIndex);

                    stringBuilder += string.Format("{0}={1}{2}",
                        key,
                        value,
                        Environment.NewLine);

                }

                stringBuilder += Environment.NewLine;
            }

            // Trim removes the trailing blank line; for one section A holding x=1 the result is
            // "[A]", a newline, and "x=1".
            return stringBuilder.Trim();
        }

        public static IniFile FromFile(string filePath)
        {
            var result = new IniFile();
            result.ReadFile(filePath);
            return result;
        }

        public static IniFile FromString(string fileContents)
        {
            var result = new IniFile();
            result.ReadFileContents(fileContents);
            return result;
        }
    }
}
