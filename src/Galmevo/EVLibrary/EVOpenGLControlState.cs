using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using OpenTK;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// The camera of an EVOpenGLControl. World points are drawn relative to WorldOrigin (so
    /// single-precision OpenGL keeps its accuracy far from 0,0,0): CentreView and EyePoint are
    /// local to it. The eye looks at the centre from the end of EyeLine (the vector from the
    /// centre to the eye, EyeDistance long), with EyeUpVector up on the screen. Orthographic views show
    /// OrthoScale world units across the view's height.
    /// </summary>
    [Serializable]
    [XSerializable]
    public class EVOpenGLControlState : ICloneable, IXmlSerializable
    {
        private T3DVector _WorldOrigin = new T3DVector(0, 0, 0);
        private T3DVector _WorldCentre = new T3DVector(0, 0, 0);
        private Vector3 _EyeLine = Vector3.UnitZ;
        private Vector3 _EyeUpVector = Vector3.UnitY;

        public EVOpenGLControlState() : this(false) { }

        public EVOpenGLControlState(bool perspective)
        {
            Perspective = perspective;
        }

        public bool Perspective { get; set; }

        /// <summary>Vertical field of view of the perspective projection, in radians.</summary>
        public double ViewAngle { get; set; } = Math.PI / 4;

        public double NearClip { get; set; } = 1;
        public double FarClip { get; set; } = 100000;
        public double NearClipOrtho { get; set; } = 1;
        public double FarClipOrtho { get; set; } = 9999;

        /// <summary>World units shown across the height of an orthographic view.</summary>
        public double OrthoScale { get; set; } = 100;

        public double EyeDistance { get; set; } = 5000;

        /// <summary>The world point all drawing is made relative to.</summary>
        public T3DVector WorldOrigin
        {
            get { return _WorldOrigin; }
            set { _WorldOrigin = new T3DVector(value); }
        }

        /// <summary>The world point the eye looks at.</summary>
        public T3DVector WorldCentre
        {
            get { return _WorldCentre; }
            set { _WorldCentre = new T3DVector(value); }
        }

        /// <summary>The centre relative to WorldOrigin.</summary>
        public Vector3 CentreView
        {
            get { return ConvertToLocal(_WorldCentre); }
            set { _WorldCentre = new T3DVector(value.X + _WorldOrigin.X, value.Y + _WorldOrigin.Y, value.Z + _WorldOrigin.Z); }
        }

        /// <summary>The vector from the centre to the eye (its length is EyeDistance).</summary>
        public Vector3 EyeLine
        {
            get { return Vector3.Multiply(_EyeLine, (float)EyeDistance); }
            set
            {
                if (value.LengthSquared <= 0 || float.IsNaN(value.X)) return;
                EyeDistance = value.Length;
                _EyeLine = Vector3.Normalize(value);
            }
        }

        public Vector3 EyeUpVector
        {
            get { return _EyeUpVector; }
            set { if (value.LengthSquared > 0) _EyeUpVector = Vector3.Normalize(value); }
        }

        /// <summary>The eye relative to WorldOrigin; setting it moves the eye line and distance, not the centre.</summary>
        public Vector3 EyePoint
        {
            get { return Vector3.Add(CentreView, Vector3.Multiply(_EyeLine, (float)EyeDistance)); }
            set
            {
                Vector3 line = Vector3.Subtract(value, CentreView);
                if (line.LengthSquared <= 0 || float.IsNaN(line.X)) return;
                EyeDistance = line.Length;
                _EyeLine = Vector3.Normalize(line);
                MakeUpPerpendicular();
            }
        }

        /// <summary>A world point relative to WorldOrigin.</summary>
        public Vector3 ConvertToLocal(T3DVector p)
        {
            return new Vector3((float)(p.X - _WorldOrigin.X), (float)(p.Y - _WorldOrigin.Y), (float)(p.Z - _WorldOrigin.Z));
        }

        /// <summary>A point relative to WorldOrigin as a world point.</summary>
        public T3DVector ConvertFromLocal(Vector3 p)
        {
            return new T3DVector(p.X + _WorldOrigin.X, p.Y + _WorldOrigin.Y, p.Z + _WorldOrigin.Z);
        }

        /// <summary>Looks along -(right x up): right goes to the screen's right, up to its top.</summary>
        public void SetOrientation(Vector3 right, Vector3 up)
        {
            Vector3 line = Vector3.Cross(right, up);
            if (line.LengthSquared <= 0) return;
            _EyeLine = Vector3.Normalize(line);
            _EyeUpVector = Vector3.Normalize(up);
        }

        /// <summary>Plan view: looking down with north up.</summary>
        public void SetViewPlanDown()
        {
            SetOrientation(Vector3.UnitX, Vector3.UnitY);
        }

        /// <summary>Tunnel view: looking along +Y of the tunnel's local axes (down the tunnel), Z up.</summary>
        public void SetViewTunnelLookDown()
        {
            SetOrientation(Vector3.UnitX, Vector3.UnitZ);
        }

        /// <summary>Elevation view looking along the bearing (radians clockwise from north), Z up.</summary>
        public void SetViewElevationSliceDir(double bearing)
        {
            UpdateEyePosition(0, bearing);
        }

        /// <summary>
        /// Places the eye by angles: elevation above the horizontal (pi/2 looks straight down) and
        /// the bearing the eye looks along (radians clockwise from north).
        /// </summary>
        public void UpdateEyePosition(double elevation, double bearing)
        {
            // The view direction points from the eye to the centre; the eye line is its opposite.
            double ch = Math.Cos(elevation);
            var look = new Vector3((float)(Math.Sin(bearing) * ch), (float)(Math.Cos(bearing) * ch), (float)-Math.Sin(elevation));
            _EyeLine = Vector3.Normalize(Vector3.Multiply(look, -1));
            // Up is the horizontal bearing tilted towards Z: straight down keeps the bearing at the top of the screen.
            var horizontal = new Vector3((float)Math.Sin(bearing), (float)Math.Cos(bearing), 0);
            Vector3 right = Vector3.Cross(look, Vector3.UnitZ);
            if (right.LengthSquared < 1e-8) right = Vector3.Cross(horizontal, Vector3.UnitZ);
            _EyeUpVector = Vector3.Normalize(Vector3.Cross(right, look));
        }

        /// <summary>The angles UpdateEyePosition takes for the current eye.</summary>
        public void GetEyeAngles(out double elevation, out double bearing)
        {
            Vector3 look = Vector3.Multiply(_EyeLine, -1);
            elevation = Math.Asin(Math.Max(-1, Math.Min(1, -look.Z)));
            Vector3 dir = Math.Abs(look.Z) > 0.9999f ? _EyeUpVector : look;
            bearing = EVGeometricAlgor.LimitAngle(Math.Atan2(dir.X, dir.Y));
        }

        /// <summary>The angle the screen's right side turns from the X axis about Z, radians anticlockwise.</summary>
        public double GetZRotateAngle()
        {
            Vector3 right = Vector3.Cross(_EyeUpVector, _EyeLine);
            if (Math.Abs(right.X) < 1e-9 && Math.Abs(right.Y) < 1e-9) return 0;
            return Math.Atan2(right.Y, right.X);
        }

        /// <summary>Moves the centre across the screen by world distances along the screen's right and up.</summary>
        public void OrthoPan(double deltaX, double deltaY)
        {
            Vector3 right = Vector3.Normalize(Vector3.Cross(_EyeUpVector, _EyeLine));
            Vector3 move = Vector3.Add(Vector3.Multiply(right, (float)-deltaX), Vector3.Multiply(_EyeUpVector, (float)deltaY));
            CentreView = Vector3.Add(CentreView, move);
        }

        /// <summary>Turns the eye about the centre: deltaX (pixels/100 radians) about the screen's up, deltaY about its right.</summary>
        public void OrthoRotate(double deltaX, double deltaY)
        {
            Vector3 right = Vector3.Normalize(Vector3.Cross(_EyeUpVector, _EyeLine));
            Rotate(_EyeUpVector, -deltaX / 100);
            Rotate(right, -deltaY / 100);
        }

        /// <summary>As OrthoRotate, but the horizontal turn is about the given world axis and the eye never passes over it.</summary>
        public void OrthoRotateConstrained(double deltaX, double deltaY, Vector3 axis)
        {
            Rotate(axis, -deltaX / 100);
            Vector3 right = Vector3.Normalize(Vector3.Cross(_EyeUpVector, _EyeLine));
            Vector3 oldLine = _EyeLine, oldUp = _EyeUpVector;
            Rotate(right, -deltaY / 100);
            // Keep the up vector on the axis' side, so the view does not turn over.
            if (Vector3.Dot(_EyeUpVector, axis) < 0)
            {
                _EyeLine = oldLine;
                _EyeUpVector = oldUp;
            }
        }

        private void Rotate(Vector3 axis, double angle)
        {
            if (axis.LengthSquared <= 0 || angle == 0) return;
            Matrix4 m = Matrix4.CreateFromAxisAngle(Vector3.Normalize(axis), (float)angle);
            _EyeLine = Vector3.Normalize(Vector3.TransformVector(_EyeLine, m));
            _EyeUpVector = Vector3.Normalize(Vector3.TransformVector(_EyeUpVector, m));
            MakeUpPerpendicular();
        }

        private void MakeUpPerpendicular()
        {
            Vector3 right = Vector3.Cross(_EyeUpVector, _EyeLine);
            if (right.LengthSquared < 1e-10)
                right = Vector3.Cross(Math.Abs(_EyeLine.Z) > 0.9f ? Vector3.UnitY : Vector3.UnitZ, _EyeLine);
            _EyeUpVector = Vector3.Normalize(Vector3.Cross(_EyeLine, right));
        }

        /// <summary>World to view transform: world points relative to the centre, turned so X runs right, Y up and Z towards the eye.</summary>
        public T3DTransform GetTransform()
        {
            var t = new T3DTransform();
            Vector3 right = Vector3.Normalize(Vector3.Cross(_EyeUpVector, _EyeLine));
            t.Translate(-_WorldCentre.X, -_WorldCentre.Y, -_WorldCentre.Z);
            t.RotateToAxes(new T3DVector(right.X, right.Y, right.Z), new T3DVector(_EyeUpVector.X, _EyeUpVector.Y, _EyeUpVector.Z), new T3DVector(_EyeLine.X, _EyeLine.Y, _EyeLine.Z));
            t.ReadyToUse();
            return t;
        }

        /// <summary>Takes the other view's camera (centre, direction, distance, scale and projection).</summary>
        public void SetFromOtherViewport(EVOpenGLControlState other)
        {
            AssignData(other);
        }

        public void AssignData(EVOpenGLControlState other)
        {
            Perspective = other.Perspective;
            ViewAngle = other.ViewAngle;
            NearClip = other.NearClip;
            FarClip = other.FarClip;
            NearClipOrtho = other.NearClipOrtho;
            FarClipOrtho = other.FarClipOrtho;
            OrthoScale = other.OrthoScale;
            EyeDistance = other.EyeDistance;
            _WorldOrigin = new T3DVector(other._WorldOrigin);
            _WorldCentre = new T3DVector(other._WorldCentre);
            _EyeLine = other._EyeLine;
            _EyeUpVector = other._EyeUpVector;
        }

        public object Clone()
        {
            var c = new EVOpenGLControlState(Perspective);
            c.AssignData(this);
            return c;
        }

        public XmlSchema GetSchema() => null;

        /// <summary>The saved view of a drawing (its window's UI defaults): every camera value, in the order WriteXml writes them.</summary>
        public void ReadXml(XmlReader reader)
        {
            var xr = (XmlExtendedReader)reader;
            Perspective = xr.ReadBool("Perspective", Perspective);
            ViewAngle = xr.ReadDouble("ViewAngle", ViewAngle);
            NearClip = xr.ReadDouble("NearClip", NearClip);
            FarClip = xr.ReadDouble("FarClip", FarClip);
            NearClipOrtho = xr.ReadDouble("NearClipOrtho", NearClipOrtho);
            FarClipOrtho = xr.ReadDouble("FarClipOrtho", FarClipOrtho);
            OrthoScale = xr.ReadDouble("OrthoScale", OrthoScale);
            EyeDistance = xr.ReadDouble("EyeDistance", EyeDistance);
            if (xr.ReadObjectValue("WorldOrigin") is T3DVector origin) _WorldOrigin = origin;
            if (xr.ReadObjectValue("WorldCentre") is T3DVector centre) _WorldCentre = centre;
            _EyeLine = new Vector3((float)xr.ReadDouble("EyeLineX", _EyeLine.X), (float)xr.ReadDouble("EyeLineY", _EyeLine.Y), (float)xr.ReadDouble("EyeLineZ", _EyeLine.Z));
            _EyeUpVector = new Vector3((float)xr.ReadDouble("EyeUpX", _EyeUpVector.X), (float)xr.ReadDouble("EyeUpY", _EyeUpVector.Y), (float)xr.ReadDouble("EyeUpZ", _EyeUpVector.Z));
        }

        public void WriteXml(XmlWriter writer)
        {
            var xw = (XmlExtendedWriter)writer;
            xw.WriteValue("Perspective", Perspective);
            xw.WriteValue("ViewAngle", ViewAngle);
            xw.WriteValue("NearClip", NearClip);
            xw.WriteValue("FarClip", FarClip);
            xw.WriteValue("NearClipOrtho", NearClipOrtho);
            xw.WriteValue("FarClipOrtho", FarClipOrtho);
            xw.WriteValue("OrthoScale", OrthoScale);
            xw.WriteValue("EyeDistance", EyeDistance);
            xw.WriteValue("WorldOrigin", _WorldOrigin);
            xw.WriteValue("WorldCentre", _WorldCentre);
            xw.WriteValue("EyeLineX", (double)_EyeLine.X);
            xw.WriteValue("EyeLineY", (double)_EyeLine.Y);
            xw.WriteValue("EyeLineZ", (double)_EyeLine.Z);
            xw.WriteValue("EyeUpX", (double)_EyeUpVector.X);
            xw.WriteValue("EyeUpY", (double)_EyeUpVector.Y);
            xw.WriteValue("EyeUpZ", (double)_EyeUpVector.Z);
        }
    }
}
