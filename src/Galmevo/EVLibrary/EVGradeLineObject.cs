/*
 * Holds the settings for two crossing reference lines with tick marks and draws them in the OpenGL
 * control: a blue grade line parallel to X at Y = GradeLocation, and a red centre line parallel to
 * Y at X = CentreLocation. Each line is centred on the other's location, so they cross at
 * (CentreLocation, GradeLocation). The constructor seeds the fields from user preferences, and
 * ToPreferences writes them back under the same keys. ReadXml and WriteXml persist the same eight
 * fields, and Clone copies them through AssignData.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Calnoza.Utils.IO;
using Calnoza.WinForms;
using OpenTK.Graphics.OpenGL;
using static QuateLio.UndoManager;

namespace Galmevo.EVLibrary
{
  [XSerializable]
  public class EVGradeLineObject : IXmlSerializable, ICloneable
  {
    private bool _GradeVisible = false;
    private bool _CentreVisible = false;
    private Double _GradeLocation = 0;
    private Double _CentreLocation = 0;
    /// <summary>
    /// A spacing of zero or less draws no ticks, because every tick loop in Draw requires aSpacing
    /// &gt; 0.
    /// </summary>
    private Double _GradeSpacing = 0.25, _CentreSpacing = 0.25;
    /// <summary>
    /// These are full lengths. Draw halves them, so the default of 2 spans ±1 around the crossing
    /// point.
    /// </summary>
    private Double _GradeLength = 2, _CentreLength = 2;
    /// <summary>
    /// Field initialisers run before this call, so their values are the fallbacks passed to each
    /// preference read.
    /// </summary>
    public EVGradeLineObject() { FromPreferences(); }

    public bool GradeVisible
    {
      get { return _GradeVisible; }
      set { _GradeVisible = value; }
    }

    public bool CentreVisible
    {
      get { return _CentreVisible; }
      set { _CentreVisible = value; }
    }

    public Double GradeLocation
    {
      get { return _GradeLocation; }
      set { _GradeLocation = value; }
    }

    public Double CentreLocation
    {
      get { return _CentreLocation; }
      set { _CentreLocation = value; }
    }

    public Double GradeSpacing
    {
      get { return _GradeSpacing; }
      set { _GradeSpacing = value; }
    }

    public Double CentreSpacing
    {
      get { return _CentreSpacing; }
      set { _CentreSpacing = value; }
    }

    public Double GradeLength
    {
      get { return _GradeLength; }
      set { _GradeLength = value; }
    }

    public Double CentreLength
    {
      get { return _CentreLength; }
      set { _CentreLength = value; }
    }

    //****************************************************
    public void FromPreferences()
    {
      //****************************************************
      IPreferenceNode node = AppUtils.UserData.NavigatePath("");
      // Each read passes the current field as its default, so a missing key keeps the initialiser
      // value. The key names differ from the property names (for example CentreLineLength) and
      // must match those in ToPreferences.
      _CentreVisible = node.asBool("GradeLineObject/CentreVisible", _CentreVisible);
      _CentreLength = node.asDouble("GradeLineObject/CentreLineLength", _CentreLength);
      _CentreLocation = node.asDouble("GradeLineObject/CentreLineLocation", _CentreLocation);
      _CentreSpacing = node.asDouble("GradeLineObject/CentreTickSpacing", _CentreSpacing);
      _GradeVisible = node.asBool("GradeLineObject/GradeVisible", GradeVisible);
      _GradeLength = node.asDouble("GradeLineObject/GradeLineLength", _GradeLength);
      _GradeLocation = node.asDouble("GradeLineObject/GradeLineLocation", _GradeLocation);
      _GradeSpacing = node.asDouble("GradeLineObject/GradeTickSpacing", _GradeSpacing);
    }

    //****************************************************
    public void ToPreferences()
    {
      //****************************************************
      IPreferenceNode node = AppUtils.UserData.NavigatePath("");
      // Writes exactly the keys FromPreferences reads, so a later construction restores these
      // values.
      node.SetValue("GradeLineObject/CentreVisible", _CentreVisible);
      node.SetValue("GradeLineObject/CentreLineLength", _CentreLength);
      node.SetValue("GradeLineObject/CentreLineLocation", _CentreLocation);
      node.SetValue("GradeLineObject/CentreTickSpacing", _CentreSpacing);
      node.SetValue("GradeLineObject/GradeVisible", GradeVisible);
      node.SetValue("GradeLineObject/GradeLineLength", _GradeLength);
      node.SetValue("GradeLineObject/GradeLineLocation", _GradeLocation);
      node.SetValue("GradeLineObject/GradeTickSpacing", _GradeSpacing);
    }

    //****************************************************
    public void Draw(EVOpenGLControl glControl)
    //****************************************************
    {
      Double aPosn, aPerp, aCentre, aSpacing, aLineLength;
      // Ticks reach 0.1 either side of their line in world units, whatever the line length.
      Double aTickHalfHeight = 0.1;

      if (_GradeVisible)
      {
        aPerp = _GradeLocation;
        aCentre = _CentreLocation;
        aSpacing = _GradeSpacing;
        // The grade line spans CentreLocation ± half its length along X.
        aLineLength = _GradeLength / 2;

        GL.Color3(Color.Blue);
        GL.Begin(PrimitiveType.Lines);
        // Every vertex subtracts the control's Origin, so the geometry is drawn relative to that
        // origin, in the z = 0 plane.
        GL.Vertex3(aCentre - aLineLength - glControl.Origin.X, aPerp - glControl.Origin.Y, 0 - glControl.Origin.Z);
        GL.Vertex3(aCentre + aLineLength - glControl.Origin.X, aPerp - glControl.Origin.Y, 0 - glControl.Origin.Z);
        //Draw positive ticks
        aPosn = aCentre + aSpacing;
        // Example: centre 0, spacing 0.25, length 2 gives a half length of 1, so ticks fall at
        // 0.25, 0.5, 0.75 and 1.0 (the end is included by <=). With a spacing not exact in binary,
        // repeated addition can land just past the end and leave out the last tick.
        while (aSpacing > 0 && aPosn <= (aCentre + aLineLength))
        {
          GL.Vertex3(aPosn - glControl.Origin.X, aPerp - aTickHalfHeight - glControl.Origin.Y, 0 - glControl.Origin.Z);
          GL.Vertex3(aPosn - glControl.Origin.X, aPerp + aTickHalfHeight - glControl.Origin.Y, 0 - glControl.Origin.Z);
          aPosn += aSpacing;
        }
        //Draw negative ticks
        aPosn = aCentre - aSpacing;
        // This mirrors the positive loop. It starts one spacing below the centre, so the crossing
        // point itself never gets a tick.
        while (aSpacing > 0 && aPosn >= (aCentre - aLineLength))
        {
          GL.Vertex3(aPosn - glControl.Origin.X, aPerp - aTickHalfHeight - glControl.Origin.Y, 0 - glControl.Origin.Z);
          GL.Vertex3(aPosn - glControl.Origin.X, aPerp + aTickHalfHeight - glControl.Origin.Y, 0 - glControl.Origin.Z);
          aPosn -= aSpacing;
        }
        // One Begin/End block holds the line and all its ticks. Under Lines, each consecutive
        // vertex pair forms one segment, so vertices must stay paired.
        GL.End();
      }

      if (_CentreVisible)
      {
        aPerp = _CentreLocation;
        // The roles swap here: this line is centred on GradeLocation and placed at x =
        // CentreLocation, so it runs along Y.
        aCentre = _GradeLocation;
        aSpacing = _CentreSpacing;
        aLineLength = _CentreLength / 2;

        GL.Color3(Color.Red);
        GL.Begin(PrimitiveType.Lines);
        //Draw the line
        GL.Vertex3(aPerp - glControl.Origin.X, aCentre - aLineLength - glControl.Origin.Y, 0 - glControl.Origin.Z);
        GL.Vertex3(aPerp - glControl.Origin.X, aCentre + aLineLength - glControl.Origin.Y, 0 - glControl.Origin.Z);
        //Draw positive ticks
        aPosn = aCentre + aSpacing;
        while (aSpacing > 0 && aPosn <= (aCentre + aLineLength))
        {
          // Ticks on this line are horizontal, offset in X by the half height.
          GL.Vertex3(aPerp - aTickHalfHeight - glControl.Origin.X, aPosn - glControl.Origin.Y, 0 - glControl.Origin.Z);
          GL.Vertex3(aPerp + aTickHalfHeight - glControl.Origin.X, aPosn - glControl.Origin.Y, 0 - glControl.Origin.Z);
          aPosn += aSpacing;
        }
        //Draw negative ticks
        aPosn = aCentre - aSpacing;
        while (aSpacing > 0 && aPosn >= (aCentre - aLineLength))
        {
          GL.Vertex3(aPerp - aTickHalfHeight - glControl.Origin.X, aPosn - glControl.Origin.Y, 0 - glControl.Origin.Z);
          GL.Vertex3(aPerp + aTickHalfHeight - glControl.Origin.X, aPosn - glControl.Origin.Y, 0 - glControl.Origin.Z);
          aPosn -= aSpacing;
        }
        GL.End();
      }
    }

    // IXmlSerializable members
    public XmlSchema GetSchema()
    {
      // No schema is supplied; serialisation relies only on ReadXml and WriteXml.
      return null;
    }

    public void ReadXml(XmlReader reader)
    {
      // Requires an XmlExtendedReader. With any other reader the cast gives null, and the first
      // read throws.
      XmlExtendedReader xr = reader as XmlExtendedReader;
      // The current value is passed to each read as its second argument, the same pattern as
      // FromPreferences. The element names must match those written by WriteXml.
      _GradeVisible = xr.ReadBool("GradeVisible", _GradeVisible);
      _CentreVisible = xr.ReadBool("CentreVisible", _CentreVisible);
      _GradeLocation = xr.ReadDouble("GradeLocation", _GradeLocation);
      _CentreLocation = xr.ReadDouble("CentreLocation", _CentreLocation);
      _GradeSpacing = xr.ReadDouble("GradeSpacing", _GradeSpacing);
      _CentreSpacing = xr.ReadDouble("CentreSpacing", _CentreSpacing);
      _GradeLength = xr.ReadDouble("GradeLength", _GradeLength);
      _CentreLength = xr.ReadDouble("CentreLength", _CentreLength);
    }

    public void WriteXml(XmlWriter writer)
    {
      // As in ReadXml, this requires an XmlExtendedWriter, or the first write throws.
      XmlExtendedWriter xw = writer as XmlExtendedWriter;
      xw.WriteValue("GradeVisible", _GradeVisible);
      xw.WriteValue("CentreVisible", _CentreVisible);
      xw.WriteValue("GradeLocation", _GradeLocation);
      xw.WriteValue("CentreLocation", _CentreLocation);
      xw.WriteValue("GradeSpacing", _GradeSpacing);
      xw.WriteValue("CentreSpacing", _CentreSpacing);
      xw.WriteValue("GradeLength", _GradeLength);
      xw.WriteValue("CentreLength", _CentreLength);
    }

    /// <summary>
    /// Copies all eight fields, whatever assignType is. A null or differently typed source throws
    /// ArgumentException before any field changes.
    /// </summary>
    public void AssignData(Object anObj, AssignDataType assignType)
    {
      EVGradeLineObject ThatLine = anObj as EVGradeLineObject;
      if (ThatLine == null)
        throw (new ArgumentException("Attempted AssignData from non EVGradeLineObject object"));

      _GradeVisible = ThatLine._GradeVisible;
      _CentreVisible = ThatLine._CentreVisible;
      _GradeLocation = ThatLine._GradeLocation;
      _CentreLocation = ThatLine._CentreLocation;
      _GradeSpacing = ThatLine._GradeSpacing;
      _CentreSpacing = ThatLine._CentreSpacing;
      _GradeLength = ThatLine._GradeLength;
      _CentreLength = ThatLine._CentreLength;
    }

    public object Clone()
    {
      // The constructor first loads preferences, and AssignData then overwrites every field, so
      // the clone matches this object whatever the stored preferences are.
      EVGradeLineObject ThatLine = new EVGradeLineObject();
      ThatLine.AssignData(this, default(AssignDataType));
      return ThatLine;
    }
  }
}
