using System;
using System.IO;

namespace Calnoza.Utils.IO
{
	/// <summary>
	/// Helpers for reading characters, numbers and bytes from a StreamReader.
	/// </summary>
	public class	StreamReaderUtils
	{
		public static void	Skip(StreamReader sr, int n)
		{
			for (int i=0; i<n; i++)
				ReadChar(sr);
		}

		/// <summary>
		/// At the end of the stream gives an empty string instead of null.
		/// </summary>
		public static string	ReadLine (StreamReader sr)
		{
			if (sr.EndOfStream) 
				return "";

			return sr.ReadLine();
		}

		/// <summary>
		/// At the end of the stream gives '\0', which cannot be told apart from a real zero
		/// character.
		/// </summary>
		public static char	ReadChar(StreamReader sr)
		{
			if (sr.EndOfStream) 
				return '\0';

			char[]	c = new char[1];

			sr.Read(c, 0, 1);
			return c[0];
		}

		public static byte	ReadByte(StreamReader sr)
		{
			if (sr.EndOfStream) 
				return 0;

			return (byte)sr.Read();
		}

		/// <summary>
		/// Each character keeps only its low 8 bits; fewer bytes come back when the stream ends
		/// early.
		/// </summary>
		public static byte[]	ReadBytes(StreamReader sr, int count)
		{
			if (sr.EndOfStream) 
				return	new byte[0];

			char[]	c = new char[count];
			int actual = sr.ReadBlock(c, 0, count);
			byte[] b = new byte[actual];

			for (int i=0; i<b.Length; i++)
				b[i] = (byte)c[i];

			return b;
		}

		/// <summary>
		/// Skips the stream until a specific character is found
		/// If the character is found, the function will return true
		/// and set the char to the variable c.
		/// </summary>
		/// <param name="limit">Line terminating character</param>
		/// <param name="c">Character found</param>
		public static bool	SkipTillFound(StreamReader sr, char limit, ref char c)
		{
			if (sr.EndOfStream) 
				return false;

			while (!sr.EndOfStream) 
			{
				c = ReadChar(sr);
				// The match ignores letter case, so 'a' also stops at 'A'.
				if (Char.ToUpper(c) == Char.ToUpper(limit)) 
				{
					return true;
				}
			}
			return false;
		}
		public static bool	GetNextNum(StreamReader sr, out int num, ref char c)
		{
			string	srcnum;

			if (GetAllDigits(sr, out srcnum, ref c))
			{
				// Several signs, as in "1-2", make the conversion throw.
				num = Convert.ToInt32(srcnum);
				return	true;
			}
			else
			{
				num = 0;
				return	false;
			}
		}

		/// <summary>
		/// Collects the first run of digits and signs, skipping other characters; a letter or ':'
		/// stops the read, and that character is left in c. Later runs before it, as "-5" in
		/// "12 -5A", are skipped. Returns true only when a non-digit came after at least one digit.
		/// </summary>
		public static bool	GetAllDigits(StreamReader sr, out string str, ref char c) 
		{
			bool		hasdigits = false;
			bool		EOD = true;
			char[]	cc = new char[1];

			str = "";

			while (!sr.EndOfStream & EOD)
			{
				sr.Read(cc, 0, 1);
				c = cc[0];
				if ((Char.IsNumber(c) || c == '+' || c == '-') && !hasdigits) 
				{
					str += c.ToString();
				}
				else 
				{
					if (str.Length>0) 
						hasdigits = true;

					if (Char.IsLetter(c) || c == ':') 
						EOD = false;
				}
			}
			return(hasdigits);

		}

		/// <summary>
		/// Stops after two line-end characters in a row, so "\r\n" ends a line; a lone "\n"
		/// followed by text does not.
		/// </summary>
		public static void	ReadToLineEnd(StreamReader sr)
		{
			bool EOD = false;
			do 
			{
				char c = ReadChar(sr);
				if	(c == '\r' || c == '\n')
				{
					char n = ReadChar(sr);
					if (n == '\r' || n == '\n')
						EOD = true;
				}
			} while (!EOD & !sr.EndOfStream)							;
		}

		public static int	ReadSignedInt(StreamReader sr)
		{
			// Values above 8192 are treated as negative, so 16383 reads as -1 and 8193 as -8191.
			int	tst = ReadInt(sr);
			if (tst > 8192)
				tst -= 16384;
			return tst;
		}

		public static int	ReadInt(StreamReader sr)
		{
			if (sr.EndOfStream) 
				return 0;

			int lo = sr.Read();
			if (sr.EndOfStream) 
				return (lo);

			// The first character is the high byte, so characters 0x01 and 0x02 give 258.
			int	n = sr.Read() + (lo<<8);
			return(n);
		}
	}
}
