/*
 * Static argument guards. Each method checks one argument and, when the check fails, throws
 * ArgumentNullException carrying the given parameter name, so a caller can validate an input in
 * one line.
 */
using System;

namespace Cosmos.Common
{
    /// <summary>
    /// Argument guards that throw the matching argument exception naming the parameter.
    /// </summary>
    public static class Ensure
    {
        public static void NotNull(object argument, string argumentName)
        {
            if (argument == null)
                throw new ArgumentNullException(argumentName);
        }

        public static void NotNullOrEmpty(string argument, string argumentName)
        {
            if (string.IsNullOrEmpty(argument))
                throw new ArgumentNullException(argumentName, argumentName + " must not be null or empty.");
        }

        /// <summary>
        /// This is stricter than NotNullOrEmpty: a string of only spaces or tabs also fails here.
        /// An empty string raises ArgumentNullException here too, not ArgumentException.
        /// </summary>
        public static void NotNullOrWhiteSpace(string argument, string argumentName)
        {
            if (string.IsNullOrWhiteSpace(argument))
                throw new ArgumentNullException(argumentName, argumentName + " must not be null, empty or white space.");
        }
    }
}
