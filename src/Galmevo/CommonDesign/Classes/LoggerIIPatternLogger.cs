using System;
using System.Xml.Serialization;

namespace Galmevo.CommonDesign.Classes
{
    /// <summary>
    /// One logger of a Logger II pattern file: its ID and log mode, the two description lines shown on
    /// the logger, whether delays are in tenths of a millisecond, and the holes it logs. The Blast and
    /// LogParams elements are only written by the logger itself; a file sent from here has neither.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class rootPatternBlasterLogger
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public rootPatternBlasterLoggerBlast Blast { get; set; }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public rootPatternBlasterLoggerLogParams LogParams { get; set; }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Line1 { get; set; }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Line2 { get; set; }

        [XmlElement("Hole", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public rootPatternBlasterLoggerHole[] Holes { get; set; }

        [XmlAttribute]
        public string ID { get; set; }

        [XmlAttribute]
        public string Alias { get; set; }

        [XmlAttribute]
        public rootPatternBlasterLoggerLogMode LogMode { get; set; }

        [XmlAttribute]
        public bool SubMsMode { get; set; }

        [XmlAttribute]
        public uint SerialNo { get; set; }

        [XmlAttribute]
        public string Version { get; set; }

        [XmlAttribute]
        public string PreviousId { get; set; }

        [XmlAttribute]
        public string LIFVersion { get; set; }

        [XmlAttribute]
        public uint Unlogged { get; set; }
    }

    /// <summary>The blast state a logger reports: the leakage test of its harness.</summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class rootPatternBlasterLoggerBlast
    {
        [XmlAttribute]
        public rootPatternBlasterLoggerBlastLeakageStatus LeakageStatus { get; set; }
    }

    /// <summary>The logging parameters a logger reports: its logging direction and how it fires unlogged detonators.</summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class rootPatternBlasterLoggerLogParams
    {
        [XmlAttribute]
        public rootPatternBlasterLoggerLogParamsDirection Direction { get; set; }

        [XmlAttribute]
        public rootPatternBlasterLoggerLogParamsFireUnlogged FireUnlogged { get; set; }
    }

    /// <summary>
    /// One hole of a Logger II logger: its name and UUID, whether it is an extra hole, its collar
    /// position (Blaster 3000 Onego only) and its detonators in logging order.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class rootPatternBlasterLoggerHole
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public rootPatternBlasterLoggerHolePosition Position { get; set; }

        [XmlElement("Det", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public rootPatternBlasterLoggerHoleDet[] Det { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string UUID { get; set; }

        [XmlAttribute]
        public bool Extra { get; set; }

        [XmlAttribute]
        public string Comment { get; set; }
    }

    /// <summary>The collar position of a Logger II hole: latitude, longitude and height above sea level.</summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class rootPatternBlasterLoggerHolePosition
    {
        [XmlAttribute]
        public decimal Lat { get; set; }

        [XmlAttribute]
        public decimal Long { get; set; }

        [XmlAttribute]
        public decimal Hmsl { get; set; }
    }

    /// <summary>
    /// One detonator of a Logger II hole: its RIM id (8 hex digits, or "unlogged"), logging order,
    /// the delay sent (DelaySP5) and the delay logged, its status word (8 hex digits), test result,
    /// flags, logging time and position.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class rootPatternBlasterLoggerHoleDet
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public rootPatternBlasterLoggerHoleDetFlags Flags { get; set; }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public rootPatternBlasterLoggerHoleDetPosition Position { get; set; }

        [XmlAttribute]
        public string RimId { get; set; }

        [XmlAttribute]
        public uint Order { get; set; }

        [XmlAttribute]
        public string DelaySP5 { get; set; }

        [XmlAttribute]
        public string Delay { get; set; }

        // A detonator written before logging has no status bits yet.
        [XmlAttribute]
        public string Status { get; set; } = "00000000";

        [XmlAttribute]
        public rootPatternBlasterLoggerHoleDetTestResult TestResult { get; set; }

        [XmlAttribute]
        public DateTime Timestamp { get; set; }

        [XmlIgnore]
        public bool TimestampSpecified { get; set; }
    }
}
