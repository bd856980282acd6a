using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.Common.Utilities;

namespace Galmevo.Common.IO.INI
{
    public class Section
    {
        /// <summary>
        /// Dictionary enumeration order follows insertion order only while nothing has been
        /// removed. The index-based accessors below rely on that order.
        /// </summary>
        private Dictionary<string, string> _settings = new Dictionary<string, string>();

        public Section(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public int SettingsCount
        {
            get
            {
                return _settings.Count;
            }
        }

        public void AddSetting(string name, string value)
        {
            // Throws on a duplicate name rather than replacing the existing value.
            _settings.Add(name, value);
        }

        public void RemoveSetting(string name)
        {
            if (_settings.ContainsKey(name))
            {
                _settings.Remove(name);
            }
        }

        /// <summary>
        /// Gets the value of a setting.
        /// Returns null if the setting is not found.
        /// </summary>
        public string GetSetting(string name)
        {
            if (_settings.ContainsKey(name))
            {
                return _settings[name];
            }

            return null;
        }

        /// <summary>
        /// Gets the value of a setting and parses it
        /// as an int.
        /// </summary>
        /// <returns>
        /// The value if the setting exists, otherwise
        /// the provided default value.
        /// </returns>
        public int GetSetting(string name, int defaultValue)
        {
            string value = GetSetting(name);

            // An empty value counts as absent and returns defaultValue. Only non-empty text that
            // does not parse throws.
            if (string.IsNullOrEmpty(value))
            { return defaultValue; }

            int result;
            if (!ParseHelper.TryParseInt(value, out result))
            {
                throw new IniFileException("Could not parse value as an int. Key: " + name);
            }

            return result;
        }

        /// <summary>
        /// Gets the value of a setting and parses it
        /// as a bool.
        /// </summary>
        /// <returns>
        /// The value if the setting exists, otherwise
        /// the provided default value.
        /// </returns>
        public bool GetSetting(string name, bool defaultValue)
        {
            string value = GetSetting(name);

            if (string.IsNullOrEmpty(value))
            { return defaultValue; }

            bool result;
            if (!ParseHelper.TryParseBool(value, out result))
            {
                throw new IniFileException("Could not parse value as a bool. Key: " + name);
            }

            return result;
        }

        /// <summary>
        /// Gets the value of a setting and parses it
        /// as a double.
        /// </summary>
        /// <param name="formatProvider">An IFormatProvider representing
        /// the culture in which the setting exists.</param>
        /// <returns>
        /// The value if the setting exists, otherwise
        /// the provided default value.
        /// </returns>
        public double GetSetting(string name, double defaultValue, IFormatProvider formatProvider)
        {
            string value = GetSetting(name);

            if (string.IsNullOrEmpty(value))
            { return defaultValue; }

            double result;
            if (!ParseHelper.TryParseDouble(value, formatProvider, out result))
            {
                throw new IniFileException("Could not parse value as a double. Key: " + name);
            }

            return result;
        }

        /// <summary>
        /// Gets the value of a setting and parses it
        /// as a decimal.
        /// </summary>
        /// <param name="formatProvider">An IFormatProvider representing
        /// the culture in which the setting exists.</param>
        /// <returns>
        /// The value if the setting exists, otherwise
        /// the provided default value.
        /// </returns>
        public decimal GetSetting(string name, decimal defaultValue, IFormatProvider formatProvider)
        {
            string value = GetSetting(name);

            if (string.IsNullOrEmpty(value))
            { return defaultValue; }

            decimal result;
            if (!ParseHelper.TryParseDecimal(value, formatProvider, out result))
            {
                throw new IniFileException("Could not parse value as a decimal. Key: " + name);
            }

            return result;
        }

        /// <summary>
        /// Gets the value of a setting.
        /// Returns null if the setting is not found.
        /// </summary>
        public string this[string name]
        {
            get
            {
                return GetSetting(name);
            }
        }

        internal string this[int index]
        {
            get
            {
                return GetSetting(index);
            }
        }

        /// <summary>
        /// An out-of-range index returns an empty string instead of throwing. ToString depends on
        /// the count and index staying consistent.
        /// </summary>
        internal string GetSetting(int index)
        {
            string result;
            try
            {
                result = _settings.ElementAt(index).Value;
            }
            catch (Exception)
            {
                result = string.Empty;
            }
            return result;
        }

        internal string GetKey(int index)
        {
            string result;
            try
            {
                result = _settings.ElementAt(index).Key;
            }
            catch (Exception)
            {
                result = string.Empty;
            }
            return result ?? string.Empty;
        }
    }
}
