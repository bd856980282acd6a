namespace Galmevo.EVLibrary.Classes
{
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;
    using Calnoza.Utils.IO;
    using static QuateLio.UndoManager;

    // This class is a simple container for multiple Tagged3DVectors. The coordinates are stored as doubles and can be easily streamed.
    [XSerializable]
    public class StreamableTaggedVectorArray : StreamableCoordinateArray, IXmlSerializable, IBinaryStreamable, System.ICloneable
    {
        /// <summary>
        /// This array is parallel to the coordinates, with one id per point.
        /// </summary>
        private DelPointID[] _FieldIds;

        // ***************************************************************************
        // constructors
        // ***************************************************************************

        // Creates an instance of the StreamableTaggedVectorArray.
        public StreamableTaggedVectorArray()
            : base()
        {
        }

        // Creates an instance of the StreamableTaggedVectorArray. The coords parameter specifies the coordinates that will be used to populate this instance.
        public StreamableTaggedVectorArray(IList<Tagged3DVector> coords)
            : this(coords, coords.Count)
        {
        }

        // Creates an instance of the StreamableTaggedVectorArray. The coords parameter specifies the coordinates that will be used to populate this instance.
        public StreamableTaggedVectorArray(IEnumerable<Tagged3DVector> coords, int length)
            : base(coords, length)
        {
            // The base constructor enumerates coords once and this loop enumerates it again. A
            // lazy sequence must yield the same items in the same order both times.
            this._FieldIds = new DelPointID[length];
            int i = 0;
            foreach (Tagged3DVector c in coords)
            {
                this._FieldIds[i] = c.FieldID;
                i++;
            }
        }

        // ***************************************************************************
        // convenient method for the copy
        // ***************************************************************************

        // returns an enumerator that iterates to the Tagged3DVectors. Enumeration takes place in the order TaggedVectors were added to the StreamableTaggedVectorArray.
        public IEnumerable<Tagged3DVector> TaggedVectorList()
        {
            for (int i = 0; i < this._X.Length; i++)
            {
                // _FieldIds must be at least as long as _X.
                yield return new Tagged3DVector(this._X[i], this._Y[i], this._Z[i], this._FieldIds[i]);
            }
        }

        // ***************************************************************************
        // Clone - just so we can get an actual copy
        // ***************************************************************************

        public override object Clone()
        {
            StreamableTaggedVectorArray s = new StreamableTaggedVectorArray();
            s.AssignData(this);
            return s;
        }

        // ***************************************************************************
        // Serialization
        // ***************************************************************************

        public override void AssignData(object anObj)
        {
            this.AssignData(anObj, AssignDataType.Clone);
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            StreamableTaggedVectorArray stva = anObj as StreamableTaggedVectorArray;
            if (stva == null)
            {
                throw new System.ArgumentException("Attempted AssignData from non StreamableTaggedVectorArray object");
            }

            this._X = new double[stva._X.Length];
            System.Array.Copy(stva._X, this._X, stva._X.Length);
            this._Y = new double[stva._Y.Length];
            System.Array.Copy(stva._Y, this._Y, stva._Y.Length);
            this._Z = new double[stva._Z.Length];
            System.Array.Copy(stva._Z, this._Z, stva._Z.Length);
            // The ids are copied as well, so the clone is independent of the source.
            this._FieldIds = new DelPointID[stva._FieldIds.Length];
            System.Array.Copy(stva._FieldIds, this._FieldIds, stva._FieldIds.Length);
        }

        // Reads this object from a Xml input stream.  See ISerialize for more details on Reading/Writing Xml.
        public override void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xer = reader as XmlExtendedReader;
            // "Coordinates" is read first and "Fields" second, matching the order WriteXml uses.
            base.ReadXml(xer);
            XmlStreamBinaryData.ReadFromXml(this, xer.ReadString("Fields"));
        }

        // Writes this object to an Xml output stream.  See ISerialize for more details on Reading/Writing Xml.
        public override void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xew = writer as XmlExtendedWriter;
            base.WriteXml(xew);
            xew.WriteValue("Fields", XmlStreamBinaryData.WriteToXml(this));
        }

        // ***************************************************************************
        // ISteamBinary
        // ***************************************************************************

        // Reads this object from a binary input stream.  See ISerialize for more details on Reading/Writing Xml.
        public override void ReadBinary(BinaryReader br)
        {
            base.ReadBinary(br);
            // read EVField
            int size = br.ReadInt32();
            this._FieldIds = new DelPointID[size];
            for (int i = 0; i < size; i++)
            {
                // Ids are stored as one Int32 count then one Int32 each. The cast to DelPointID
                // keeps any integer, including values with no named member.
                this._FieldIds[i] = (DelPointID)br.ReadInt32();
            }
        }

        // Write this object to a binary output stream.  See ISerialize for more details on Reading/Writing Xml.
        public override void WriteBinary(BinaryWriter bw)
        {
            base.WriteBinary(bw);
            bw.Write(this._FieldIds.Length);
            for (int i = 0; i < this._FieldIds.Length; i++)
            {
                bw.Write((int)this._FieldIds[i]);
            }
        }
    }
}
