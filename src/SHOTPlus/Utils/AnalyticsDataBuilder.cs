/*
 * Collects named analytics properties as pairs of trimmed name and string value, and hands them
 * out as a read-only view. Names that are null, empty or whitespace are skipped. Byte counts are
 * formatted by StringManipulation.IntToGb.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SHOTPlus.Utils
{
    public class AnalyticsDataBuilder
    {
        #region methods.

        public AnalyticsDataBuilder()
        {
            Properties = new Dictionary<string, string>();
        }

        /// <summary>
        /// A name repeated after trimming makes Dictionary.Add throw. A null value is stored as
        /// null.
        /// </summary>
        public void Add(string name, object value)
        {
            name = name?.Trim();

            if (!string.IsNullOrEmpty(name))
                Properties.Add(name, value?.ToString());
        }

        public void AddAmountOfBytes(string name, long value, int decimalPlaces = 1)
        {
            name = name?.Trim();

            if (!string.IsNullOrEmpty(name))
                Properties.Add(name, StringManipulation.IntToGb(value, decimalPlaces));
        }

        public IDictionary<string, string> ToDictionary()
        {
            return new ReadOnlyDictionary<string, string>(Properties);
        }

        #endregion



        #region properties.

        protected Dictionary<string, string> Properties
        {
            get; private set;
        }

        #endregion
    }
}
