/*
 * Static helpers used across the program: Roman numerals, list cloning that can attach clones to a
 * new owner, text formatting and escaping, reads from data readers that tolerate DBNull, password
 * salts and hashes, folder copying and syncing, colour conversion, and one-dimensional
 * minimisation. BracketData and FunctionMin work as a pair: the first walks downhill from two
 * points until it holds three that enclose a minimum, and the second narrows those three down to
 * the minimum itself. The class keeps no shared state, so each call stands on its own.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Drawing;
using System.Net;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Net.NetworkInformation;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.Utils.Properties;

namespace Calnoza.Utils
{
  public class CalnozaUtils
  {
    /// <summary>
    /// Win32 Beep from kernel32 takes the frequency in hertz and the duration in milliseconds, and
    /// it blocks until the tone ends.
    /// </summary>
    [DllImport("kernel32.dll")]
    public static extern bool Beep(int BeepFreq, int BeepDuration);

    /// <summary>
    /// Builds the numeral greedily from the largest value down. The subtractive pairs (IV, IX, XL
    /// and so on) sit in the table, so they are taken before their smaller parts. Example: 1994
    /// takes M, CM, XC and IV to give MCMXCIV. Zero gives "0", and a negative number gives an empty
    /// string because no table value fits.
    /// </summary>
    public static string DecimalToRoman(int iDecimal)
    { 
      // The two arrays are parallel and sorted ascending. The loop walks them from index 12 down,
      // so they must keep the same length and order.
      string[] roman = new string[] { "I", "IV", "V", "IX", "X", "XL", "L", "XC", "C", "CD", "D", "CM", "M" };
      int[] arabic = new int[] { 1, 4, 5, 9, 10, 40, 50, 90, 100, 400, 500, 900, 1000 };

      if (iDecimal == 0) return "0";

      String str = "";
      for (int i = 12; i >= 0; i--)
      {
        while (iDecimal >= arabic[i])
        {
          iDecimal -= arabic[i];
          str += roman[i];
        }
      }
      return str;
    } 



    /// <summary>
    /// Each element is copied through its own Clone, so the copy is only as deep as that Clone
    /// makes it. A null element throws.
    /// </summary>
    public static List<T> DeepCloneList<T>(List<T> list) where T: ICloneable
    {
      var result = new List<T>(); 
      foreach (var curr in list)
      {
        var copy = (T)curr.Clone();
        result.Add(copy);
      }
      return result;
    }

    /// <summary>
    /// Like the overload above, but each clone that implements IParentLinked gets owner as its
    /// Owner, so the copies belong to the new parent.
    /// </summary>
    public static List<T> DeepCloneList<T>(List<T> list, object owner) where T: ICloneable
    {
      var result = new List<T>();
      foreach (var curr in list)
      {
        var copy = (T)curr.Clone();
        result.Add(copy);
        if (copy is IParentLinked)
        {
          (copy as IParentLinked).Owner = owner;
        }
      }
      return result;
    }

    /// <summary>
    /// Fills list in place rather than returning a new one, so references that others hold to list
    /// stay valid. Null elements are kept as null instead of being cloned. Passing the same list as
    /// both arguments leaves it empty, because Clear runs before the loop reads source.
    /// </summary>
    public static void DeepCopyList<T>(List<T> list, List<T> source) where T: ICloneable
    {
      list.Clear();
      foreach (var curr in source)
      {
        if (curr == null)
        {
          list.Add(curr);
        }
        else
        {
          list.Add((T) curr.Clone());
        }
      }
    }

    /// <summary>
    /// Same as the overload above, and also sets Owner on the clones that implement IParentLinked.
    /// </summary>
    public static void DeepCopyList<T>(List<T> list, List<T> source, object owner) where T: ICloneable
    {
      list.Clear();
      foreach (var curr in source)
      {
        if (curr == null)
        {
          list.Add(curr);
        }
        else
        {
          var copy = (T) curr.Clone();
          list.Add(copy);
          if (copy is IParentLinked)
          {
            (copy as IParentLinked).Owner = owner;
          }
        }
      }
    }

    /// <summary>
    /// Shallow copy: destination ends up holding the same element references as source.
    /// </summary>
    public static void CopyList<T>(List<T> destination, List<T> source)
    {
      destination.Clear();
      foreach (var curr in source)
      {
        destination.Add(curr);
      }
    }

    /// <summary>
    /// Returns at most the first n characters. Null stays null, an n of zero or less gives an empty
    /// string, and an n past the end returns the whole string instead of letting Substring throw.
    /// </summary>
    public static string Left(string astr, int n)
    {
      if (astr == null) return null;
      if (n <= 0) return string.Empty;
      if (n >= astr.Length) return astr;
      return astr.Substring(0, n);
    }

    /// <summary>
    /// Works in two passes. The first records each column's widest cell, and the second pads every
    /// cell to that width plus one space, so the columns line up in a monospaced font. Example:
    /// "ab\tc" and "x\tyz" give widths 2 and 2, which produce "ab c  " and "x  yz ". The split
    /// treats CR, LF and CRLF alike and drops blank lines. Rows may have different numbers of
    /// cells, and every output line ends with CRLF.
    /// </summary>
    public static string TabSeparatedToFixedWidth(string tabbed)
    {
      string[] lines = tabbed.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

      var columnWidths = new List<int>();
      var strlines = new List<string[]>();

      foreach (string l in lines)
      {
        string[] strs = l.Split(new char[] { '\t' });
        strlines.Add(strs);
        for (int i = 0; i < strs.Length; i++)
        {
          if (i < columnWidths.Count)
          {
            if (strs[i].Length > columnWidths[i]) columnWidths[i] = strs[i].Length;
          }
          else columnWidths.Add(strs[i].Length);
        }
      }

      string result = "";

      foreach (var curr in strlines)
      {
        for (int i = 0; i < curr.Length; i++)
        {
          result += curr[i].PadRight(columnWidths[i] + 1, ' ');
        }
        result += "\r\n";
      }

      return result;
    }

    /// <summary>
    /// Draws six non-zero random bytes from the cryptographic generator and returns them as 8
    /// Base64 characters.
    /// </summary>
    public static string GetPasswordSalt()
    {
      var randomBytes = new byte[6];
      var rngCsp = new RNGCryptoServiceProvider();

      rngCsp.GetNonZeroBytes(randomBytes);
      return Convert.ToBase64String(randomBytes);
    }

    /// <summary>
    /// Hashes Salt, then the password, then Magic, encoded as ASCII, with SHA-1, and returns the
    /// 20-byte digest as 28 Base64 characters. A stored hash can only be matched again while the
    /// order of the three parts, the encoding and Magic all stay the same.
    /// </summary>
    public static string SHA1PasswordHash64(string PasswordStr, string Salt, string Magic)
    {
      string strSaltPassword = Salt + PasswordStr + Magic;
      var encoding = new ASCIIEncoding();
      byte[] data = encoding.GetBytes(strSaltPassword);
      HashAlgorithm algorithm = new SHA1Managed();
      byte[] byteHash = algorithm.ComputeHash(data);
      return Convert.ToBase64String(byteHash);
    }

    public static string NullAsEmpty(string astr)
    {
      return astr != null ? astr : "";
    }

    /// <summary>
    /// Joins with commas after turning every comma inside a value into a space, so the result
    /// splits back into the same number of fields; null values become empty fields. Example: "a,b",
    /// null, "c" gives "a b,,c". The comma variable is empty only for the first item.
    /// </summary>
    public static string CommaSeparated(List<string> list)
    {
      string result = "";
      string comma = "";
      foreach (string curr in list)
      {
        result = result + comma + NullAsEmpty(curr).Replace(',', ' ');
        if (comma == "") comma = ",";
      }
      return result;
    }

    public static string CommaSeparated(params string[] paramlist)
    {
      string result = "";
      string comma = "";
      foreach (string curr in paramlist)
      {
        result = result + comma + NullAsEmpty(curr).Replace(',', ' ');
        if (comma == "") comma = ",";
      }

      return result;
    }

    /// <summary>
    /// Writes True or False for each value, joined with commas.
    /// </summary>
    public static string CommaSeparated(params bool[] paramlist)
    {
      string result = "";
      string comma = "";
      foreach (bool curr in paramlist)
      {
        result = result + comma + curr.ToString().Replace(',', ' ');
        if (comma == "") comma = ",";
      }

      return result;
    }

    /// <summary>
    /// Puts the separator between items only, never before the first or after the last. Null items
    /// become empty text.
    /// </summary>
    public static string MakeListStr(string[] arrayofstrings, string seperator)
    {
      var stb = new StringBuilder();
      for (int i = 0; i < arrayofstrings.Length; i++)
      {
        if (i > 0) stb.Append(seperator);
        stb.Append(NullAsEmpty(arrayofstrings[i]));
      }
      return stb.ToString();
    }


    /// <summary>
    /// The index-based readers return 0 or an empty string for DBNull. Otherwise they use the typed
    /// getter, which expects the column's own type.
    /// </summary>
    public static double SafeGetDouble(IDataReader dr, int fieldnum)
    {
      if (dr.IsDBNull(fieldnum)) return 0;
      else return dr.GetDouble(fieldnum);
    }

    public static int SafeGetInt(IDataReader dr, int fieldnum)
    {
      if (dr.IsDBNull(fieldnum)) return 0;
      else return dr.GetInt32(fieldnum);
    }

    public static string SafeGetString(IDataReader dr, int fieldnum)
    {
      if (dr.IsDBNull(fieldnum)) return "";
      else return dr.GetString(fieldnum);
    }

    /// <summary>
    /// The by-name reads unbox the value with a cast, which succeeds only when the column's runtime
    /// type is exactly the requested one. For example, an int column read through SafeGetDouble
    /// throws InvalidCastException.
    /// </summary>
    public static double SafeGetDouble(IDataReader dr, string fieldname)
    {
      if (dr[fieldname] == DBNull.Value) return 0;
      else return (double)dr[fieldname];
    }

    public static int SafeGetInt(IDataReader dr, string fieldname)
    {
      if (dr[fieldname] == DBNull.Value) return 0;
      else return (int)dr[fieldname];
    }

    public static string SafeGetString(IDataReader dr, string fieldname)
    {
      if (dr[fieldname] == DBNull.Value) return "";
      else return (string)dr[fieldname];
    }

    /// <summary>
    /// DBNull becomes Guid.Empty.
    /// </summary>
    public static Guid SafeGetGuid(IDataReader dr, string fieldname)
    {
      if (dr[fieldname] == DBNull.Value) return Guid.Empty;
      else return (Guid)dr[fieldname];
    }


    /// <summary>
    /// Formats a date column with the given format string, or gives an empty string for DBNull.
    /// </summary>
    public static string FormatDateTimeReader(IDataReader dr, int fieldnum, string format)
    {
      if (dr.IsDBNull(fieldnum)) return "";
      else return dr.GetDateTime(fieldnum).ToString(format);
    }

    public static string FormatDateTimeReader(IDataReader dr, string fieldname, string format)
    {
      if (dr[fieldname] == DBNull.Value) return "";
      else return ((DateTime)dr[fieldname]).ToString(format);
    }



    // Same as above versions but atake IDataRecord instead of IDataReader (exec proc)

    public static double SafeGetDouble(IDataRecord dr, string fieldname)
    {
      if (dr[fieldname] == DBNull.Value) return 0;
      else return (double)dr[fieldname];
    }

    public static int SafeGetInt(IDataRecord dr, string fieldname)
    {
      if (dr[fieldname] == DBNull.Value) return 0;
      else return (int)dr[fieldname];
    }

    public static string SafeGetString(IDataRecord dr, string fieldname)
    {
      if (dr[fieldname] == DBNull.Value) return "";
      else return (string)dr[fieldname];
    }

    public static string FormatDateTimeReader(IDataRecord dr, string fieldname, string format)
    {
      if (dr[fieldname] == DBNull.Value) return "";
      else return ((DateTime)dr[fieldname]).ToString(format);
    }



    //// String

    public static string ToPropercase(string astr)
    {
      // Uppercases the first character only and leaves the rest as it is. Empty and one-character
      // strings go through ToUpper, and null throws.
      if (astr.Length < 2) return astr.ToUpper();
      else return char.ToUpper(astr[0]) + astr.Substring(1);
    }


    // Same as windows version
    public static string IncludeTrailingPathDelimiter(string path)
    {
      // Appends the separator only when the path does not already end with
      // Path.DirectorySeparatorChar, so a second call adds nothing. An empty path becomes just the
      // separator.
      if (!path.EndsWith(Path.DirectorySeparatorChar.ToString())) path = path + Path.DirectorySeparatorChar.ToString();
      return path;
    }


    /// <summary>
    /// Turns the two-character sequences for backslash, CR and LF back into the single characters.
    /// </summary>
    public static string ParseEscapes(string instr)
    {
      var result = new StringBuilder(instr);
      result.Replace("\\\\", "\\");
      result.Replace("\\r", "\r");
      result.Replace("\\n", "\n");
      return result.ToString();
    }

    public static string EscapeString(string instr)
    {
      var result = new StringBuilder(instr);
      // Backslashes must be doubled first. If this ran after the next two lines, it would also
      // double the backslashes they insert, turning a CR into three characters instead of two.
      result.Replace("\\", "\\\\");
      result.Replace("\r", "\\r");
      result.Replace("\n", "\\n");
      return result.ToString();
    }

    /// <summary>
    /// Copies up to maxLines lines by walking from one line feed to the next, and each line keeps
    /// its own '\n'; only the final line may lack one. Example: "a\nb\nc" with 2 gives "a\nb\n". A
    /// maxLines of zero or less gives an empty string.
    /// </summary>
    public static string LimitMaxLines(string instr, int maxLines)
    {
      var result = new StringBuilder();
      int index = 0;
      int linefound = instr.IndexOf('\n', index);
      for (int i = 0; index < instr.Length && i < maxLines; i++)
      {
        if (linefound < 0)
        {
          result.Append(instr.Substring(index));
          index = instr.Length;
        }
        else
        {
          result.Append(instr.Substring(index, linefound - index + 1));
          index = linefound + 1;
          linefound = instr.IndexOf('\n', index);
        }
      }

      return result.ToString();
    }

    /// <summary>
    /// Shortens a long path by keeping its leading folders and the file name, with "..." in place
    /// of the folders that do not fit. Example: C:\a\bb\ccc\file.txt with a limit of 15 keeps only
    /// C:, because 2 + 8 + 1 + 5 = 16 is not under 15, and the result is C:\...\file.txt, exactly
    /// 15 characters.
    /// </summary>
    public static string LimitFilePathToNChars(string instr, int maxChars)
    {
      if (instr.Length <= maxChars) return instr;
      try
      {
        string fname = Path.GetFileName(instr);
        string path = Path.GetDirectoryName(instr);
        string[] folders = path.Split(Path.DirectorySeparatorChar);
        string result = fname;
        if (folders.Length > 0)
        {
          result = folders[0];
          int i = 1;
          // The 5 leaves room for the separators and the three dots. A long first folder or file
          // name can still make the result longer than maxChars.
          for (i = 1; i < folders.Length && (result.Length + fname.Length + folders[i].Length + 5) < maxChars; i++)
          {
            result = result + Path.DirectorySeparatorChar + folders[i];
          }

          if (i < folders.Length)
          {
            result = result + Path.DirectorySeparatorChar + "..." + Path.DirectorySeparatorChar + fname;
          }
          else
          {
            result = result + Path.DirectorySeparatorChar + fname;
          }
        }
        return result;
      }
      catch (Exception)
      {
        // If taking the path apart throws, the last maxChars characters are kept instead.
        return instr.Substring(instr.Length - maxChars);
      }
    }


    /// <summary>
    /// Plays a 200 Hz tone for 400 ms through the Beep import.
    /// </summary>
    public static void ErrorBeep()
    {
      Beep(200, 400);

    }

    /// <summary>
    /// Copies the files first, then recurses into each subfolder, creating destination folders as
    /// needed. With overwrite false, File.Copy throws on the first file that already exists, and
    /// the files copied before it stay in place.
    /// </summary>
    public static void CopyFolder(string sourceFolder, string destFolder, bool overwrite)
    {
      if (!Directory.Exists(destFolder))
        Directory.CreateDirectory(destFolder);
      string[] files = Directory.GetFiles(sourceFolder);
      foreach (string file in files)
      {
        string name = Path.GetFileName(file);
        string dest = Path.Combine(destFolder, name);
        File.Copy(file, dest, overwrite);
      }
      string[] folders = Directory.GetDirectories(sourceFolder);
      foreach (string folder in folders)
      {
        string name = Path.GetFileName(folder);
        string dest = Path.Combine(destFolder, name);
        CopyFolder(folder, dest, overwrite);

      }
    }

    /// <summary>
    /// Copies a file only when it is missing from the destination or the existing copy has an older
    /// last-write time. Nothing is ever deleted from the destination. fileCount receives the number
    /// of files copied across all subfolders.
    /// </summary>
    public static void UpdateFolder(string sourceFolder, string destFolder, out int fileCount)
    {
      fileCount = 0;
      InternalUpdateFolder(sourceFolder, destFolder, ref fileCount);
    }

    /// <summary>
    /// fileCount is passed by ref, so every level of the recursion adds to the single total that
    /// UpdateFolder returns.
    /// </summary>
    private static void InternalUpdateFolder(string sourceFolder, string destFolder, ref int fileCount)
    {
      if (!Directory.Exists(destFolder))
        Directory.CreateDirectory(destFolder);
      string[] files = Directory.GetFiles(sourceFolder);
      foreach (string file in files)
      {
        string name = Path.GetFileName(file);
        string dest = Path.Combine(destFolder, name);
        if (!File.Exists(dest) || File.GetLastWriteTime(dest) < File.GetLastWriteTime(file))
        {
          File.Copy(file, dest, true);
          fileCount++;
        }
      }
      string[] folders = Directory.GetDirectories(sourceFolder);
      foreach (string folder in folders)
      {
        string name = Path.GetFileName(folder);
        string dest = Path.Combine(destFolder, name);
        InternalUpdateFolder(folder, dest, ref fileCount);

      }
    }




    // CSIDL values are the values of Environment.SpecialFolder, so the folder is found where
    // shell32 is absent too.
    internal static bool SHGetSpecialFolderPath(IntPtr hwndOwner, System.Text.StringBuilder lpszPath, int nFolder, bool fCreate)
    {
      // Appends to the builder rather than replacing its content, so the builder must start empty.
      // With fCreate set, the folder is created if it does not exist. Returns false when
      // GetFolderPath gives an empty path.
      lpszPath.Append(Environment.GetFolderPath((Environment.SpecialFolder)nFolder,
        fCreate ? Environment.SpecialFolderOption.Create : Environment.SpecialFolderOption.None));
      return lpszPath.Length > 0;
    }

    /// <summary>
    /// Builds the special folder path followed by company, product and version, skipping any part
    /// given as an empty string. folderIndex is read as an Environment.SpecialFolder value. Only
    /// the special folder itself is created, not the subfolders. The result ends with a separator,
    /// or is empty when the special folder has no path.
    /// </summary>
    public static string ApplicationDataFolderPath(int folderIndex, string company, string product, string version)
    {
      string path;

      // Call the API.
      const int MAX_PATH = 260;
      var stbPath = new System.Text.StringBuilder(MAX_PATH);
      SHGetSpecialFolderPath(IntPtr.Zero, stbPath, folderIndex, true);
      path = stbPath.ToString();

      // If an empty string is returned, return an empty path.
      if ("" == path)
        return "";

      // Make sure the specified path is terminated with a backslash.
      path = CalnozaUtils.IncludeTrailingPathDelimiter(path);

      // Make sure we add a directory named based on the product and version information


      if (company != "")
        path = path + company + Path.DirectorySeparatorChar;

      if (product != "")
        path = path + product + Path.DirectorySeparatorChar;

      if (version != "")
        path = path + version + Path.DirectorySeparatorChar;




      return path;


    }



    //Check if file is writeable
    public static bool IsFileWritable(string filename)
    {

      bool wret = false;
      try
      {
        // The test is to open the existing file for read-write and close it at once. A missing
        // file, an exclusive lock held elsewhere or missing permission all end in the catch and
        // give false.
        using (var f = new FileStream(filename, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite)) {}
        wret = true;

      }
      catch
      {
      }

      return wret;


    }

    public static string BoolToString(bool value)
    {
      // Returns localised text from the resource strings, not the bool's own ToString.
      return value ? StrResources.stTrue : StrResources.stFalse;
    }

    public static bool IsFileNameValid(string filename)
    {
      // Checks characters only. The invalid list includes the path separators, so a full path
      // counts as invalid.
      var invalidnames = Path.GetInvalidFileNameChars();
      foreach (var curr in invalidnames)
      {
        if (filename.IndexOf(curr) > -1) return false;
      }

      return true; 
    }

    public static bool TryParseDoubleAU(string str, out double d)
    {
      try
      {
        // XmlConvert parses the culture-independent XML number format: '.' is always the decimal
        // point whatever the user's culture, thousand separators are rejected, and INF, -INF and
        // NaN are accepted. Null or unparsable input lands in the catch and returns false with d
        // set to 0.
        d = XmlConvert.ToDouble(str.Trim());
      }
      catch 
      {
        d = 0;
        return false;
      }
      return true;
    }

    public static string LocalIPAddress()
    {
      // Returns the first IPv4 address (AddressFamily.InterNetwork) that the host name resolves
      // to, in resolver order, and skips IPv6 addresses. Returns an empty string when there is
      // none.
      var host = Dns.GetHostEntry(Dns.GetHostName());

      foreach (var ip in host.AddressList)
      {
        if (ip.AddressFamily.ToString() == "InterNetwork")
        {
          return ip.ToString();
        }
      }
      return "";

    }

    /// <summary>
    /// Replaces every character that Path.GetInvalidFileNameChars lists with replaceChar. If
    /// replaceChar is itself in that list, the result is still not a valid name.
    /// </summary>
    public static string MakeSafeFilename(string filename, char replaceChar)
    {
      var errs = Path.GetInvalidFileNameChars();
      foreach (var curr in errs)
      {
        filename = filename.Replace(curr, replaceChar);
      }

      return filename;
    }

    /// <summary>
    /// Walks downhill from ax and bx until f(cx) rises above f(bx), so the three points enclose a
    /// minimum that FunctionMin can search. Each step tries the vertex of a parabola through the
    /// three points and otherwise widens by the golden ratio. A function that keeps falling in that
    /// direction keeps the loop running. The points may come back in descending order; FunctionMin
    /// sorts the ends itself.
    /// </summary>
    public static void BracketData(ref double ax, ref double bx, ref double cx, FunctionOfX F, object dataBlock)
    {
      const double gold = 1.618034;

      double t;
      double fa = F(ax, dataBlock);
      double fb = F(bx, dataBlock);  
      // The swap makes the search run downhill from ax towards bx, so fa >= fb holds before the
      // loop starts.
      if (fb > fa)
      {
        t = ax;
        ax = bx;
        bx = t;
        t = fa;
        fa = fb;
        fb = t;
      }
      // The first guess steps past bx by the golden ratio times the last step. Example: ax 0 and
      // bx 1 give cx 2.618034.
      cx = bx + gold*(bx - ax);
      double fc = F(cx, dataBlock);
      while (fb >= fc)
      {
        double r = (bx - ax)*(fb - fc);
        double q = (bx - cx)*(fb - fa);
        // Computes the vertex of the parabola through the three points. The 1.0e-20 floor keeps
        // the divisor's magnitude from getting tiny when q and r nearly match.
        double u = bx - ((bx - cx)*q - (bx - ax)*r)/(2.0*Math.Max(Math.Abs(q - r), 1.0e-20)*Math.Sign(q - r));
        // ulim caps an extrapolated step at 100 times the current distance from bx to cx.
        double ulim = bx + 100.0*(cx - bx);

        double fu;
        if ((bx - u)*(u - cx) > 0.0)
        {                                   // Parabolic u between bx and cx.
          fu = F(u, dataBlock);
          if (fu < fc)
          {                                 // Got min between B and cx: gives (ax, b, u).
            ax = bx;
            bx = u;
            return;
          }
          else if (fu > fb)
          {                            // Got min betwen ax, u: gives (ax, b, cx).
            cx = u;
            return;
          }
          u = cx + gold*(cx - bx);
          fu = F(u, dataBlock);
        }
        else if ((cx - u)*(u - ulim) > 0.0)
        {                                   // Parabolic fit between cx, ulim.
          fu = F(u, dataBlock);
          if (fu < fc)
          {
            bx = cx;
            cx = u;
            u = cx + gold*(cx-bx);
            fb = fc;
            fc = fu;
            fu = F(u, dataBlock);
          }
        }
        else if ((u - ulim)*(ulim - cx) > 0.0)
        {                                    // Limit parabolic use to max magnification.
          u = ulim;
          fu = F(u, dataBlock);
        }
        else
        {                                      // Reject parabolic use: use default magnification.
          u = cx + gold*(cx - bx);
          fu = F(u, dataBlock);
        }
        // Shifts the triple one step on: the oldest point drops out, u becomes the new far end,
        // and the function values move with their points.
        ax = bx;
        bx = cx;
        cx = u;
        fa = fb;
        fb = fc;
        fc = fu;
      }
    }


    /// <summary>
    /// Narrows the bracket (ax, bx, cx) from BracketData to a minimum within relative tolerance
    /// tol, writes its position to xmin and returns the function value there. Each iteration makes
    /// one evaluation: a parabolic step through the three best points when that step is accepted,
    /// otherwise a golden-section step. After 99 iterations it stops and returns the best point
    /// found, without any signal.
    /// </summary>
    public static double FunctionMin(double ax, double bx, double cx, double tol, FunctionOfX F, ref double xmin, object DataBlock)
    {
      const double cgold = 0.381966;

      // x is the best point so far, w the second best and v the previous w. a and b bound the
      // interval. e is the step before last and d the latest step.
      double  d, e, fu, u, v, w, x, fx, fv, fw, xm, t1, t2, r, q, p, etemp;

      // Routine for detemining minmum of a function using Brents method

      double a = Math.Min(ax, cx);
      double b = Math.Max(ax, cx);

      v = bx;
      w = v;
      x = v;
      e = 0;
      d = 0;
      fx = F(x, DataBlock);
      fv = fx;
      fw = fx;
      for (int iter = 1; iter < 100; iter++)
      {
        xm = 0.5*(a + b);
        // t1 combines the relative tolerance with an absolute floor of 1e-10, so a minimum at zero
        // still ends the search.
        t1 = tol*Math.Abs(x) + 1.0E-10;
        t2 = 2.0*t1;
        // The search stops once x lies within about twice the tolerance of the midpoint of a
        // narrowed interval.
        if (Math.Abs(x - xm) <= t2 - 0.5*(b - a)) break;
        bool Golden = true;
        if (Math.Abs(e) > t1)
        {                         // Construct a trial parabolic fit.
          r = (x - v)*(fx - fw);
          q = (x - w)*(fx - fv);
          p = (x - w)*q - (x - v)*r;
          q = 2.0*(q - r);
          if (q > 0)
            p = -p;
          q = Math.Abs(q);
          etemp = e;
          e = d;
          // The parabolic step is refused when it would move at least half the step before last
          // (steps must keep shrinking) or land outside (a, b).
          if (Math.Abs(p) >= Math.Abs(0.5*q*etemp) || p <= q*(a - x) || p >= q*(b - x))
          {
            Golden = true;
          }
          else
          {
            
            d = p/q;                      // Parabolic fit.
            u = x + d;
            // A point too close to either end is replaced by a step of t1 towards the midpoint.
            if (u - a < t2 || b - u < t2)
            {
              d = t1*Math.Sign(xm - x);
            }
            Golden = false;
          }
        }
        if (Golden)
        {
          // Take the golden section step.
          if (x >= xm)
          {
            e = a - x;
          }
          else
          {
            e = b - x;
          }
          // 0.381966 is one minus the reciprocal of the golden ratio. The step goes that fraction
          // into the larger of the two segments beside x.
          d = cgold*e;
        }
        // Steps shorter than t1 are lengthened to t1, so the function is never evaluated at a
        // point that cannot be told apart from x.
        if (Math.Abs(d) >= t1)
        {
          u = x + d;
        }
        else
        {
          u = x + t1*Math.Sign(d);
        }

        fu = F(u, DataBlock);                       // This the one function evaluation per iteration.

                                        // Housekeeping
        if (fu <= fx)
        {
          // u is at least as good as x, so the part of the interval beyond x is dropped. The
          // points then shift down: x becomes w, w becomes v, and u becomes x.
          if (u >= x)
          {
            a = x;
          }
          else
          {
            b = x;
          }
          v = w;
          fv = fw;
          w = x;
          fw = fx;
          x = u;
          fx = fu;
        }
        else
        {
          // u is worse than x, so it becomes the new end on its side, and it replaces w or v if it
          // beats them.
          if (u < x)
          {
            a = u;
          }
          else
          {
            b = u;
          }
          if (fu <= fw || w == x)
          {
            v = w;
            fv = fw;
            w = u;
            fw = fu;
          }
          else if (fu <= fv || v == x || v == w)
          {
            v = u;
            fv = fu;
          }
        }
      }
      xmin = x;
      return fx;
    }

    /// <summary>
    /// Copies from each stream's current position to the end of the source in 4096-byte chunks,
    /// then flushes the target. Neither stream is rewound or closed.
    /// </summary>
    public static  void CopyStream(Stream FromStream, Stream ToStream)
    {
      var buffer = new byte[4096];
      int bytesRead;
      while ((bytesRead = FromStream.Read(buffer, 0, 4096)) > 0)
      {
        ToStream.Write(buffer, 0, bytesRead);
      }
      ToStream.Flush();
    }

    /// <summary>
    /// Uses HSV, not HSL. Hue comes in degrees from Color.GetHue, which gives the same angle in
    /// both models; saturation is 1 - min/max and value is max/255. Example: (255, 128, 0) gives
    /// hue about 30.1, saturation 1 and value 1. Black gives saturation 0.
    /// </summary>
    public static void ColorToHSV(Color color, out double hue, out double saturation, out double value)
    {
      int max = Math.Max(color.R, Math.Max(color.G, color.B));
      int min = Math.Min(color.R, Math.Min(color.G, color.B));

      hue = color.GetHue();
      saturation = (max == 0) ? 0 : 1d - (1d*min/max);
      value = max/255d;
    }

    /// <summary>
    /// Inverse of ColorToHSV. hi picks one of six 60-degree hue sectors and f is the position
    /// within it. v is the largest component, p the smallest, q the falling one and t the rising
    /// one. Example: hue 30, saturation 1, value 1 gives hi 0, f 0.5, v 255, p 0 and t 128, so
    /// (255, 128, 0). Saturation and value outside 0 to 1 make Color.FromArgb throw. Alpha is
    /// always 255.
    /// </summary>
    public static Color ColorFromHSV(double hue, double saturation, double value)
    {
      int hi = Convert.ToInt32(Math.Floor(hue/60d))%6;
      double f = hue/60d - Math.Floor(hue/60d);

      value = value*255;
      int v = Convert.ToInt32(value);
      int p = Convert.ToInt32(value*(1 - saturation));
      int q = Convert.ToInt32(value*(1 - f*saturation));
      int t = Convert.ToInt32(value*(1 - (1 - f)*saturation));

      if (hi == 0)
        return Color.FromArgb(255, v, t, p);
      else if (hi == 1)
        return Color.FromArgb(255, q, v, p);
      else if (hi == 2)
        return Color.FromArgb(255, p, v, t);
      else if (hi == 3)
        return Color.FromArgb(255, p, q, v);
      else if (hi == 4)
        return Color.FromArgb(255, t, p, v);
      else
        return Color.FromArgb(255, v, p, q);
    }

  }
}
