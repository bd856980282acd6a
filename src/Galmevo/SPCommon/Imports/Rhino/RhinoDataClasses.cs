using System;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;
using QuateLio;

namespace Galmevo.SPCommon.Imports.Rhino
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RhinoHole
    {
        private string holeIDField;

        private RhinoCoordinate collarField;

        private RhinoCoordinate toeField;

        private double? drillDepthField;

        private bool drillDepthFieldSpecified;

        private double? angleField;

        private bool angleFieldSpecified;

        private double? bearingField;

        private bool bearingFieldSpecified;

        private double? diameterField;

        private bool diameterFieldSpecified;

        private RhinoHoleProfileData profileDataField;

        private RhinoHoleIntercepts interceptsField;

        private System.DateTime timestampField;

        public string HoleID
        {
            get
            {
                return this.holeIDField;
            }
            set
            {
                this.holeIDField = value;
            }
        }

        public RhinoCoordinate Collar
        {
            get
            {
                return this.collarField;
            }
            set
            {
                this.collarField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public RhinoCoordinate Toe
        {
            get
            {
                return this.toeField;
            }
            set
            {
                this.toeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? DrillDepth
        {
            get
            {
                return this.drillDepthField;
            }
            set
            {
                this.drillDepthField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DrillDepthSpecified
        {
            get
            {
                return this.drillDepthFieldSpecified;
            }
            set
            {
                this.drillDepthFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? Angle
        {
            get
            {
                return this.angleField;
            }
            set
            {
                this.angleField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AngleSpecified
        {
            get
            {
                return this.angleFieldSpecified;
            }
            set
            {
                this.angleFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? Bearing
        {
            get
            {
                return this.bearingField;
            }
            set
            {
                this.bearingField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BearingSpecified
        {
            get
            {
                return this.bearingFieldSpecified;
            }
            set
            {
                this.bearingFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? Diameter
        {
            get
            {
                return this.diameterField;
            }
            set
            {
                this.diameterField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DiameterSpecified
        {
            get
            {
                return this.diameterFieldSpecified;
            }
            set
            {
                this.diameterFieldSpecified = value;
            }
        }

        public RhinoHoleProfileData ProfileData
        {
            get
            {
                return this.profileDataField;
            }
            set
            {
                this.profileDataField = value;
            }
        }

        public RhinoHoleIntercepts Intercepts
        {
            get
            {
                return this.interceptsField;
            }
            set
            {
                this.interceptsField = value;
            }
        }

        public System.DateTime Timestamp
        {
            get
            {
                return this.timestampField;
            }
            set
            {
                this.timestampField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RhinoCoordinate
    {
        private double eastingField;

        private double northingField;

        private double elevationField;

        public double Easting
        {
            get
            {
                return this.eastingField;
            }
            set
            {
                this.eastingField = value;
            }
        }

        public double Northing
        {
            get
            {
                return this.northingField;
            }
            set
            {
                this.northingField = value;
            }
        }

        public double Elevation
        {
            get
            {
                return this.elevationField;
            }
            set
            {
                this.elevationField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RhinoStrataIntercept
    {
        private string interceptNameField;

        private double depthDownHoleField;

        public string InterceptName
        {
            get
            {
                return this.interceptNameField;
            }
            set
            {
                this.interceptNameField = value;
            }
        }

        public double DepthDownHole
        {
            get
            {
                return this.depthDownHoleField;
            }
            set
            {
                this.depthDownHoleField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RhinoProfileData
    {
        private string traceNameField;

        private RhinoProfileDataProfile profileField;

        public string TraceName
        {
            get
            {
                return this.traceNameField;
            }
            set
            {
                this.traceNameField = value;
            }
        }

        public RhinoProfileDataProfile Profile
        {
            get
            {
                return this.profileField;
            }
            set
            {
                this.profileField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class RhinoProfileDataProfile
    {
        private RhinoProfileDataPoint[] pointField;

        [System.Xml.Serialization.XmlElementAttribute("Point")]
        public RhinoProfileDataPoint[] Point
        {
            get
            {
                return this.pointField;
            }
            set
            {
                this.pointField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RhinoProfileDataPoint
    {
        private double depthDownHoleField;

        private double? profileValueField;

        public double DepthDownHole
        {
            get
            {
                return this.depthDownHoleField;
            }
            set
            {
                this.depthDownHoleField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? ProfileValue
        {
            get
            {
                return this.profileValueField;
            }
            set
            {
                this.profileValueField = value;
            }
        }
    }
}
