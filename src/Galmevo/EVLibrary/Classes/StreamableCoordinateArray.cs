namespace Galmevo.EVLibrary.Classes
{
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using Calnoza.Utils.IO;
    using static QuateLio.UndoManager;

    // This class is a simple container for multiple T3DVectors. The coordinates are stored as doubles and can be easily streamed.
    [XSerializable]
    public class StreamableCoordinateArray : IXmlSerializable, IBinaryStreamable, System.ICloneable
    {
        /// <summary>
        /// These are three parallel arrays of equal length. The parameterless constructor leaves
        /// them null until AssignData or ReadBinary fills them.
        /// </summary>
        protected double[] _X;
        protected double[] _Y;
        protected double[] _Z;

        // ***************************************************************************
        // constructors
        // ***************************************************************************

        public StreamableCoordinateArray()
        {
        }

        public StreamableCoordinateArray(IList<T3DVector> coords)
            : this(coords, coords.Count)
        {
        }

        /// <summary>
        /// length must be at least the number of coordinates enumerated, or an
        /// IndexOutOfRangeException is thrown. Unfilled slots stay at zero.
        /// </summary>
        public StreamableCoordinateArray(IEnumerable<T3DVector> coords, int length)
        {
            this._X = new double[length];
            this._Y = new double[length];
            this._Z = new double[length];
            int i = 0;
            foreach (T3DVector c in coords)
            {
                this._X[i] = c.X;
                this._Y[i] = c.Y;
                this._Z[i] = c.Z;
                i++;
            }
        }

        // ***************************************************************************
        // convenient method for the copy
        // ***************************************************************************

        public IEnumerable<T3DVector> CoordsList()
        {
            for (int i = 0; i < this._X.Length; i++)
            {
                // A new vector is built on every step, so edits to it do not write back into the
                // arrays.
                yield return new T3DVector(this._X[i], this._Y[i], this._Z[i]);
            }
        }

        // ***************************************************************************
        // Clone - just so we can get an actual copy
        // ***************************************************************************

        public virtual object Clone()
        {
            StreamableCoordinateArray s = new StreamableCoordinateArray();
            s.AssignData(this);
            return s;
        }

        // ***************************************************************************
        // Serialization
        // ***************************************************************************

        // Gets the schema for the object. We just return a null for this.
        public XmlSchema GetSchema()
        {
            return null;
        }

        public virtual void AssignData(object anObj)
        {
            this.AssignData(anObj, AssignDataType.Clone);
        }

        public virtual void AssignData(object anObj, AssignDataType assignType)
        {
            StreamableCoordinateArray bd = anObj as StreamableCoordinateArray;
            if (bd == null)
            {
                throw new System.ArgumentException("Attempted AssignData from non StreamableCoordinateArray object");
            }

            // Copies are deep, so the two instances share no arrays. assignType is not consulted.
            this._X = new double[bd._X.Length];
            System.Array.Copy(bd._X, this._X, bd._X.Length);
            this._Y = new double[bd._Y.Length];
            System.Array.Copy(bd._Y, this._Y, bd._Y.Length);
            this._Z = new double[bd._Z.Length];
            System.Array.Copy(bd._Z, this._Z, bd._Z.Length);
        }

        // Reads this object from a Xml input stream.  See ISerialize for more details on Reading/Writing Xml.
        public virtual void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xer = reader as XmlExtendedReader;
            // The XML holds the binary layout as base64 text under "Coordinates". The reader and
            // writer must be the extended types, or the cast yields null.
            XmlStreamBinaryData.ReadFromXml(this, xer.ReadString("Coordinates"));
        }

        // Writes this object to an Xml output stream.  See ISerialize for more details on Reading/Writing Xml.
        public virtual void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xew = writer as XmlExtendedWriter;
            xew.WriteValue("Coordinates", XmlStreamBinaryData.WriteToXml(this));
        }

        // ***************************************************************************
        // ISteamBinary
        // ***************************************************************************

        // Reads this object from a binary input stream.  See ISerialize for more details on Reading/Writing Xml.
        public virtual void ReadBinary(BinaryReader br)
        {
            // read X
            int size = br.ReadInt32();
            // The layout is one Int32 count followed by blocks of X, Y and Z doubles. Two points
            // take 4 + 6·8 = 52 bytes.
            this._X = new double[size];
            for (int i = 0; i < size; i++)
            {
                this._X[i] = br.ReadDouble();
            }

            // read Y
            this._Y = new double[size];
            for (int i = 0; i < size; i++)
            {
                this._Y[i] = br.ReadDouble();
            }

            // read Z
            this._Z = new double[size];
            for (int i = 0; i < size; i++)
            {
                this._Z[i] = br.ReadDouble();
            }
        }

        // Write this object to a binary output stream.  See ISerialize for more details on Reading/Writing Xml.
        public virtual void WriteBinary(BinaryWriter bw)
        {
            // write X
            bw.Write(this._X.Length);
            for (int i = 0; i < this._X.Length; i++)
            {
                bw.Write(this._X[i]);
            }

            // write Y
            for (int i = 0; i < this._Y.Length; i++)
            {
                bw.Write(this._Y[i]);
            }

            // write Z
            for (int i = 0; i < this._Z.Length; i++)
            {
                bw.Write(this._Z[i]);
            }
        }
    }
}
