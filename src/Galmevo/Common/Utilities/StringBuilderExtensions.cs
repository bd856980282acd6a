/*
 * Joins items into an existing StringBuilder, converting each with the caller's function;
 * returning the builder lets further Append calls chain on.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Galmevo.Common.Utilities
{
    public static class StringBuilderExtensions
    {
        /// <summary>
        /// Appends the text of each item, with the separator between items.
        /// </summary>
        public static StringBuilder AppendCollection<T>(this StringBuilder builder, IEnumerable<T> items, string separator, Func<T, string> toText)
        {
            bool first = true;
            foreach (T item in items)
            {
                // The flag skips the separator before the first item, so an empty sequence appends
                // nothing.
                if (!first)
                    builder.Append(separator);
                builder.Append(toText(item));
                first = false;
            }
            return builder;
        }
    }
}
