using System.Xml;

namespace Galmevo.IREDES
{
    /// <summary>
    /// Validation of one kind of IREDES text: Validate gives an error text or null, Convert gives
    /// the text made to fit.
    /// </summary>
    public interface IIredesStringFormat
    {
        string Validate(string s);
        string Convert(string s);
    }

    /// <summary>
    /// An IREDES document part that writes itself under a target node.
    /// </summary>
    public interface IBaseIredesClass
    {
        void Generate(XmlDocument doc, XmlNode target, DocumentVersion version);
    }

    // The enums below are indexed into the string tables of IredesConversions, so their order
    // follows those tables.
    public enum IRLength { mm, cm, m, km, ft }

    /// <summary>
    /// Handedness of a coordinate system ("L" or "R"); the export's YXZ order is the left-handed
    /// one, XYZ the right-handed one.
    /// </summary>
    public enum CSysType { Left, Right, YXZ = Left, XYZ = Right }

    public enum DrBitType { Button, Cross, Reaming, Others, Undefined, eDTT_ConcentricCasing }

    public enum TypeOfHole { Reference, CutHole, ReamingHole, EasersHole, BoltHole, InjectionHole, SecondContour, Bottom, Contour, Casing, Probe, Grout, Spiling, Cleaning, Others, Undefined }

    public enum DispFlag { MachStart, FileLoad }

    public enum LineSegType { Top, Bottom, Wall }

    public enum PointPointType { Node }

    public enum QualHStatus { Success, Failure }
}
