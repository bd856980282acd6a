using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Galmevo.Services.OIDs
{
	/// <summary>
	///     Helper methods for OID comparison functions
	/// </summary>
	internal static class OIDHelper
	{
		/// <summary>
		/// The capture group makes Regex.Split keep the digit runs in its result, so "A10B" gives
		/// "A", "10", "B".
		/// </summary>
		private static readonly Regex SplitAtDigits = new Regex( @"([0-9]+)", RegexOptions.Compiled );

		/// <summary>
		///     Splits the OID naming string into a list of block strings where block strings are defined as:
		///     - strings of all numeric digits (e.g. "02321", etc.), that is, "digit" strings. Each block will be all
		///     numeric characters or not at all, so the numeric sequences are defined as blocks inside or surrounded by
		///     other strings.
		///     - OR other character strings (without numeric characters).
		/// </summary>
		/// <param name="s">The string to split</param>
		/// <returns>Collection of strings split around numeric 'blocks'</returns>
		public static List<string> Split(string s)
		{
			// Spaces are removed before splitting, so they never take part in the comparison.
			s = s.Replace(" ", "");
			var result = new List<string>(SplitAtDigits.Split(s));
			// Split yields empty strings at the edges when the name starts or ends with digits.
			// For "10A" it gives "", "10", "A", and the empty entries are removed.
			result.RemoveAll( string.IsNullOrEmpty );
			return result;
		}

		/// <summary>
		/// Increments the text portion of an OID to the next string in the "sequence",
		/// e.g. A -> B, AA -> AB, AZ -> BA, ZZ -> AAA, 123A1B -> 123A1C, etc.
		///
		/// A string whose last character is not a letter is returned unchanged.
		/// </summary>
		/// <param name="s">The input string to increment</param>
		/// <returns></returns>
		public static string Increment(string s)
		{
			if (String.IsNullOrEmpty(s))
			{
				return "A";
			}

			var lastPosition = s.Length - 1;
			var lastLetterOrDigit = s[lastPosition];

			// A trailing digit or symbol blocks incrementing. For example, "A1" is returned as it
			// is.
			if( !char.IsLetter( lastLetterOrDigit ) )
			{
				return s;
			}

			var first = s.Substring( 0, lastPosition ); // that is: input minus the last character

			switch( lastLetterOrDigit )
			{
				case 'Z':
					if( String.IsNullOrEmpty( first ) || !char.IsLetter( first[first.Length - 1] ) )
					{
						return first + "AA";
					}
					else
					{
						// The carry moves into the prefix: "AZ" becomes Increment("A") + "A",
						// which is "BA".
						return Increment( first) + "A";
					}
				case 'z':
					if( String.IsNullOrEmpty( first ) || !char.IsLetter( first[first.Length - 1] ) )
					{
						return first + "aa";
					}
					else
					{
						return Increment( first ) + "a";
					}
				default:
					// This adds one to the character code, so it only stays within the alphabet
					// for letters before Z and z. Other letters move to the next code point.
					lastLetterOrDigit++; // ++ the character value		
					return first + lastLetterOrDigit;
			}
		}

		/// <summary>
		/// Compares two strings according to whether or not either or both strings are numeric in content,
		/// or not. If the strings are not sequences of numbers, they are compared as plain vanilla strings.
		/// If the two strings are both sequences of numbers, they are compared by their numeric value,
		/// whatever their length. If only one string is found
		/// to be a sequence of numbers, both are compared as plain vanilla strings (subject to CurrentCulture
		/// comparison rules).
		///
		/// So if string s1 = "A" (a plain vanilla string) and string s2 = "10" (a 'stringified number sequence'),
		/// s1 compared with s2 will fail as a number to number comparison, so it compares them as plain vanilla
		/// strings. If however s1 = "11" and s2 = "10", then it can successfully compare them as numbers instead
		/// of as plain vanilla strings. In truth (without this comparison technique) "A10" is smaller than "A2"
		/// because we are comparing with character based comparison instead of number based comparison.
		///
		/// This comparison technique (using this method) compares sub-numeric sequences between numbers instead
		/// of character to character against an entire string, providing much more accurate sorting.
		/// </summary>
		/// <param name="s1"></param>
		/// <param name="s2"></param>
		/// <returns></returns>
		public static int PartCompare(string s1, string s2)
		{
			// There are three cases for the comparison:
			// 1. Number to string => string to number
			// 2. String to string
			// 3. Number to number
			
			// case 1. Number to string or visa versa => compare as strings:
			if (!IsDigitsOnly(s1))
			{
				// A digit-only part against a letter part is ordered by culture string rules and
				// not by number value.
				return string.Compare(s1, s2, StringComparison.CurrentCulture);
			}

			if (!IsDigitsOnly(s2))
			{
				return string.Compare(s1, s2, StringComparison.CurrentCulture);
			}

			// case 3. Number to number => compare by value, without leading zeros:
			var i1 = s1.TrimStart('0');
			// A longer digit run without leading zeros is the larger number, so no parsing is
			// needed and any length of digits can be compared.
			var i2 = s2.TrimStart('0');

			if (i1.Length != i2.Length)
			{
				return i1.Length.CompareTo(i2.Length);
			}

			return Math.Sign(string.CompareOrdinal(i1, i2));
		}

		/// <summary>
		/// Determines whether string contains digits only (no letters).
		/// </summary>
		/// <param name="str">The string to analyze for digit only content</param>
		/// <returns></returns>
		private static bool IsDigitsOnly(string str)
		{
			// Only ASCII 0-9 count as digits, which matches the [0-9] split pattern.
			return str.All(c => c >= '0' && c <= '9');
		}
	}
}
