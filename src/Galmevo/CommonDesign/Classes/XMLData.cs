/*
 * Enumerations marked serializable and as anonymous XML types, covering blaster models, logger
 * modes and log parameters, detonator test results, leakage status and missing-hole flags. None of
 * them carry XmlEnum attributes, so XmlSerializer writes and reads each value as its exact member
 * name, and renaming or recasing a member changes the XML it accepts.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Galmevo.CommonDesign.Classes
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum rootPatternBlasterType {
        
        Single,
        
        Blaster3000,
        
        Blaster2400M,
        
        Blaster2400S,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum rootPatternBlasterLoggerLogMode {
        
        Auto,
        
        Manual,
        
        ManualInc,
        
        DelayNo,
        
        SP5,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum rootPatternBlasterLoggerLogParamsDirection {

        /// <summary>
        /// The lower-case names are the XML text itself, so "up" and "down" must match the
        /// document's case exactly.
        /// </summary>
        up,

        down,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum rootPatternBlasterLoggerLogParamsFireUnlogged {

        DoNotFire,

        FireAlways,

        FireTemporary,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum rootPatternBlasterLoggerHoleDetTestResult {

        Ok,

        NoReply,

        Faulty,

        NotTested,

        NotProg,

        DataError,

        LowVolt,

        Prog,

        Unlogged,

        Undefined,

        Fusehead,

        Testing,

        CommWarning,

        DetLowVolt,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum rootPatternBlasterLoggerBlastLeakageStatus {

        untested,

        ok,

        undervolt,

        overvolt,

        /// <summary>
        /// The @ prefix lets the C# keyword short serve as an identifier; the member's name, and
        /// the XML text it stands for, is just "short".
        /// </summary>
        @short,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum rootPatternBlasterLoggerHoleDetFlagsMissing {

        NotMissing,

        Missing,

        Blocked,

        NotDrilled,

        CannotLog,

        Deleted,

        NotLogged,
    }
}
