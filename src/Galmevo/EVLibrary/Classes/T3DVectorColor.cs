namespace Galmevo.EVLibrary.Classes
{
    using System.Drawing;
    using System.Xml;
    using System.Xml.Serialization;
    using Calnoza.Utils.IO;
    using static QuateLio.UndoManager;
    using ICloneable = System.ICloneable;

    // This class is a simple extension to the normal 3D Vector class. This adds a defined colour to the vector.
    [XSerializable]
    public class T3DVectorColor : T3DVector, IXmlSerializable, ICloneable
    {
        protected Color _Colour;

        public T3DVectorColor()
        {
        }

        public T3DVectorColor(double x, double y, double z, Color col)
            : base(x, y, z)
        {
            this._Colour = col;
        }

        public Color Colour
        {
            get { return this._Colour; }
        }

        // Reads this object from a Xml input stream.  See ISerialize for more details on Reading/Writing Xml.
        public override void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xer = reader as XmlExtendedReader;
            // The base fields are read first, the same order as WriteXml.
            base.ReadXml(reader);
            // The colour is held as an ARGB integer. A missing value gives 0, which is fully
            // transparent black.
            this._Colour = Color.FromArgb(xer.ReadInt("Colour", 0));
        }

        // Writes this object to an Xml output stream.  See ISerialize for more details on Reading/Writing Xml.
        public override void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xew = writer as XmlExtendedWriter;
            base.WriteXml(writer);
            xew.WriteValue("Colour", this._Colour.ToArgb());
        }

        // Assigns provided object values to this object using the provided assignment method (for use by certain classes by the Undo/Redo manager).  See ISerialize for more details on Reading/Writing Xml.
        public override void AssignData(object anObj, AssignDataType assignType)
        {
            T3DVectorColor cPoint = anObj as T3DVectorColor;
            if (cPoint == null)
            {
                throw new System.ArgumentException("Attempted AssignData from non T3DVectorColor object");
            }

            // The type check comes before the base call, so a wrong type throws this class's
            // message.
            base.AssignData(anObj, assignType);
            this._Colour = cPoint._Colour;
        }

        // A ICloneable required method to return a new instance of this object as a clone of the instance of this object.
        public override object Clone()
        {
            T3DVectorColor cPoint = new T3DVectorColor();
            cPoint.AssignData(this, AssignDataType.Clone);
            return cPoint;
        }
    }
}
