/*
 * Holds one template row of delay settings: a one-character prefix, a number, and start, increment
 * and offset values, plus a quantity and a percent. DelayNumString joins and splits the prefix and
 * number as a single editable text such as "B12". ReadXml and WriteXml round-trip the prefix,
 * number, start, increment and offset through the project's extended XML reader and writer. Clone
 * builds an empty record and fills it through AssignData.
 */
using System;
using Galmevo.EVLibrary;
using QuateLio;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using Calnoza.Utils;
using Calnoza.Utils.IO;

namespace Galmevo.SPTunnels.Classes
{
  [XSerializable]
  public class EdevTemplateRecord : IXmlSerializable, ICloneable
  {
    /// <summary>
    /// A space means "no prefix". Both the DelayNumString getter and setter rely on this marker.
    /// </summary>
    private char _DelayPrefix = ' ';
    private int _DelayNum;
    private int _DelayStart;
    private int _DelayIncrement;
    private int _DelayOffset;
    private int _Quantity;
    private double _Percent;

    public EdevTemplateRecord()
    {
    }

    public EdevTemplateRecord(char delayPrefix, int delayNum, int delayStart, int delayIncrement, int delayOffset)
    {
      _DelayPrefix = delayPrefix;
      _DelayNum = delayNum;
      _DelayStart = delayStart;
      _DelayIncrement = delayIncrement;
      _DelayOffset = delayOffset;
    }

    public char DelayPrefix
    {
      get
      {
        return _DelayPrefix;
      }
      set
      {
        _DelayPrefix = value;
      }
    }

    public int DelayNum
    {
      get
      {
        return _DelayNum;
      }
      set
      {
        _DelayNum = value;
      }
    }

    public int DelayStart
    {
      get
      {
        return _DelayStart;
      }
      set
      {
        _DelayStart = value;
      }
    }

    public int DelayIncrement
    {
      get
      {
        return _DelayIncrement;
      }
      set
      {
        _DelayIncrement = value;
      }
    }

    public int DelayOffset
    {
      get
      {
        return _DelayOffset;
      }
      set
      {
        _DelayOffset = value;
      }
    }

    public int Quantity
    {
      get
      {
        return _Quantity;
      }
      set
      {
        _Quantity = value;
      }
    }

    public double Percent
    {
      get
      {
        return _Percent;
      }
      set
      {
        _Percent = value;
      }
    }

    public string DelayNumString
    {
      get
      {
        // With no prefix only the number is shown, e.g. 25 gives "25". Prefix 'B' with 12 gives
        // "B12".
        if (DelayPrefix == ' ')
          return DelayNum.ToString();
        else
          return DelayPrefix.ToString() + DelayNum.ToString();
      }
      set
      {
        // TryParse writes _DelayNum even when it fails, leaving 0. So "25" gives no prefix and 25,
        // and null or "" give no prefix and 0. Text such as "B12" fails here and takes the else
        // branch.
        if (Int32.TryParse(value, out _DelayNum) == true || string.IsNullOrEmpty(value))
          _DelayPrefix = ' ';
        else
        {
          // Only the first character becomes the prefix and the rest is parsed: "B12" gives 'B'
          // and 12, while "B" alone gives 'B' and 0.
          _DelayPrefix = value[0];
          Int32.TryParse(value.Substring(1), out _DelayNum);
        }
      }
    }

    /// <summary>
    /// Copies the delay fields and quantity from another record. Anything that is not an
    /// EdevTemplateRecord throws ArgumentException.
    /// </summary>
    private void AssignData(object anObj, UndoManager.AssignDataType assignType)
    {
      EdevTemplateRecord aEdevTemplateRecord = anObj as EdevTemplateRecord;
      if (aEdevTemplateRecord == null)
        throw new System.ArgumentException("AssignData anObj is not a EdevTemplateRecord");

      _DelayPrefix = aEdevTemplateRecord._DelayPrefix;
      _DelayNum = aEdevTemplateRecord._DelayNum;
      _DelayStart = aEdevTemplateRecord._DelayStart;
      _DelayIncrement = aEdevTemplateRecord._DelayIncrement;
      _DelayOffset = aEdevTemplateRecord._DelayOffset;
      _Quantity = aEdevTemplateRecord._Quantity;
    }

    #region IXmlSerializable Members

    public System.Xml.Schema.XmlSchema GetSchema()
    {
      return null;
    }

    /// <summary>
    /// Each read falls back to the current property value, so a missing element keeps whatever the
    /// constructor set.
    /// </summary>
    public void ReadXml(System.Xml.XmlReader reader)
    {
      XmlExtendedReader extReader = reader as XmlExtendedReader;
      // Convert.ToChar on a string needs exactly one character. The default " " restores the
      // no-prefix marker.
      DelayPrefix = Convert.ToChar(extReader.ReadString("DelayPrefix", " "));
      DelayNum = extReader.ReadInt("DelayNum", DelayNum);
      DelayStart = extReader.ReadInt("DelayStart", DelayStart);
      DelayIncrement = extReader.ReadInt("DelayIncrement", DelayIncrement);
      DelayOffset = extReader.ReadInt("DelayOffset", DelayOffset);
    }

    public void WriteXml(System.Xml.XmlWriter writer)
    {
      XmlExtendedWriter extWriter = writer as XmlExtendedWriter;
      extWriter.WriteValue("DelayPrefix", DelayPrefix);
      extWriter.WriteValue("DelayNum", DelayNum);
      extWriter.WriteValue("DelayStart", DelayStart);
      extWriter.WriteValue("DelayIncrement", DelayIncrement);
      extWriter.WriteValue("DelayOffset", DelayOffset);
    }
    #endregion

    #region ICloneable Members

    /// <summary>
    /// Builds a blank record and copies this one into it through AssignData.
    /// </summary>
    public object Clone()
    {
      EdevTemplateRecord retCopy = new EdevTemplateRecord();
      retCopy.AssignData(this, UndoManager.AssignDataType.Clone);
      return retCopy;
    }

    #endregion
  }
}
