/*
 * Reads and writes a parameter set for VibBParams plus one extra double, _Q, using the file
 * bparams.txt in a given working directory. ToFile writes three comma-separated lines: ten fields,
 * then five ending with _Q, then ten. InternalFromFile reads them back by position, so both
 * methods must keep the same field order and count.
 */
using System;
using System.Globalization;
using System.IO;

namespace MonteCarloLib
{
  public class VibConBParams : VibBParams
  {
    /// <summary>
    /// The only field this subclass adds; it travels as the fifth and last value of the second
    /// line.
    /// </summary>
    public double _Q;

    public VibConBParams() : base() { }
    public VibConBParams(string workingDir) : base(workingDir) { }

    /// <summary>
    /// Only forwards to the constructor that takes a working directory; this method itself does no
    /// file access.
    /// </summary>
    public static VibConBParams FromFile(string workingDir)
    {
      return new VibConBParams(workingDir);
    }

    /// <summary>
    /// Writes three comma-separated lines whose field order must match InternalFromFile. Decimal
    /// numbers are written in the invariant culture, matching how they are read back.
    /// </summary>
    public override void ToFile(string workingDir)
    {
      // CreateText replaces any existing bparams.txt, and the using block closes the writer even
      // if a write throws.
      using (TextWriter tw = File.CreateText(Path.Combine(workingDir, "bparams.txt")))
      {
        // Integer fields are passed straight to Write without an explicit culture, while each
        // double below is formatted with the invariant culture.
        tw.Write(this._NHOLE);
        tw.Write(",");

        tw.Write(this._NDECK);
        tw.Write(",");

        tw.Write(this._AW.ToString(CultureInfo.InvariantCulture));
        tw.Write(",");

        tw.Write(this._BW.ToString(CultureInfo.InvariantCulture));
        tw.Write(",");

        tw.Write(this._JSCREEN);
        tw.Write(",");

        tw.Write(this._VP.ToString(CultureInfo.InvariantCulture));
        tw.Write(",");

        tw.Write(this._SP.ToString(CultureInfo.InvariantCulture));
        tw.Write(",");

        tw.Write(this._DAMPAR.ToString(CultureInfo.InvariantCulture));
        tw.Write(",");

        tw.Write(this._CS.ToString(CultureInfo.InvariantCulture));
        tw.Write(",");

        tw.Write(this._PHI.ToString(CultureInfo.InvariantCulture));
        // Ends the first line; the reader expects exactly ten values here.
        tw.WriteLine();

        tw.Write(this._SIDE.ToString(CultureInfo.InvariantCulture));
        tw.Write(",");

        tw.Write(this._XCEN.ToString(CultureInfo.InvariantCulture));
        tw.Write(",");

        tw.Write(this._YCEN.ToString(CultureInfo.InvariantCulture));
        tw.Write(",");

        tw.Write(this._JFILT);
        tw.Write(",");

        // Written last on the second line, so the reader finds it at vals[4].
        tw.Write(this._Q.ToString(CultureInfo.InvariantCulture));
        tw.WriteLine();

        tw.Write(this._XM.ToString(CultureInfo.InvariantCulture));
        tw.Write(",");

        tw.Write(this._YM.ToString(CultureInfo.InvariantCulture));
        tw.Write(",");

        tw.Write(this._ZM.ToString(CultureInfo.InvariantCulture));
        tw.Write(",");

        tw.Write(this._FU.ToString(CultureInfo.InvariantCulture));
        tw.Write(",");

        tw.Write(this._DFREQ.ToString(CultureInfo.InvariantCulture));
        tw.Write(",");

        tw.Write(this._JSCAT);
        tw.Write(",");

        tw.Write(this._NSIM);
        tw.Write(",");

        tw.Write(this._JR);
        tw.Write(",");

        tw.Write(this._COV.ToString(CultureInfo.InvariantCulture));
        tw.Write(",");

        tw.Write(this._DT.ToString(CultureInfo.InvariantCulture));
        tw.WriteLine();
      }
    }

    protected override void InternalFromFile(string workingDir)
    {
      // A missing file throws here. A missing line makes ReadLine return null and the Split call
      // throw, a short line throws when indexing vals, and a malformed number throws
      // FormatException; extra trailing fields are ignored.
      using (TextReader tw = File.OpenText(Path.Combine(workingDir, "bparams.txt")))
      {
        // Spaces, tabs and commas all split fields. Empty entries are dropped, so repeated
        // separators are allowed, but missing fields shift every later value.
        char[] delims = new char[] { ' ', '\t', ',' };
        // A value written as "0.25" parses back to 0.25 even when the machine's own culture uses a
        // comma as its decimal mark.
        CultureInfo ci = CultureInfo.InvariantCulture;
        string[] vals;

        // For example, a line beginning "4, 2,0.5" splits into "4", "2", "0.5", giving _NHOLE 4,
        // _NDECK 2 and _AW 0.5.
        vals = tw.ReadLine().Split(delims, StringSplitOptions.RemoveEmptyEntries);
        this._NHOLE = int.Parse(vals[0], ci);
        this._NDECK = int.Parse(vals[1], ci);
        this._AW = double.Parse(vals[2], ci);
        this._BW = double.Parse(vals[3], ci);
        this._JSCREEN = int.Parse(vals[4], ci);
        this._VP = double.Parse(vals[5], ci);
        this._SP = double.Parse(vals[6], ci);
        this._DAMPAR = double.Parse(vals[7], ci);
        this._CS = double.Parse(vals[8], ci);
        this._PHI = double.Parse(vals[9], ci);

        vals = tw.ReadLine().Split(delims, StringSplitOptions.RemoveEmptyEntries);
        this._SIDE = double.Parse(vals[0], ci);
        this._XCEN = double.Parse(vals[1], ci);
        this._YCEN = double.Parse(vals[2], ci);
        this._JFILT = int.Parse(vals[3], ci);
        // _Q is the one field this subclass adds. It scales every decay rate linearly, so doubling
        // it halves pulse duration and DURMAX.
        this._Q = double.Parse(vals[4], ci);

        // The third line must hold ten values; vals[5] to vals[7] are parsed as integers and the
        // rest as doubles.
        vals = tw.ReadLine().Split(delims, StringSplitOptions.RemoveEmptyEntries);
        this._XM = double.Parse(vals[0], ci);
        this._YM = double.Parse(vals[1], ci);
        this._ZM = double.Parse(vals[2], ci);
        this._FU = double.Parse(vals[3], ci);
        this._DFREQ = double.Parse(vals[4], ci);
        this._JSCAT = int.Parse(vals[5], ci);
        this._NSIM = int.Parse(vals[6], ci);
        this._JR = int.Parse(vals[7], ci);
        this._COV = double.Parse(vals[8], ci);
        this._DT = double.Parse(vals[9], ci);
      }
    }
  }
}
