/*
 * Keeps an ordered list of Vector3D and converts it to and from bytes. ToArray writes an int32
 * format value of 1, then BinarySave writes an int32 count followed by 24 bytes per vector; the
 * byte-array constructor reads the format back and passes it to BinaryLoad.
 */
using System.Collections.Generic;
using System.IO;

namespace Galmevo.Blis.Coordinates
{
    public class Vector3DList
    {
        private List<Vector3D> _Items = new List<Vector3D>();

        /// <summary>
        /// Returns the live list, so changes made through it affect this object.
        /// </summary>
        public List<Vector3D> Items => this._Items;

        public int Count => this._Items.Count;

        public Vector3D this[int i]
        {
            get => this._Items[i];
            set => this._Items[i] = value;
        }

        public Vector3DList()
        {
        }

        public void Add(Vector3D v)
        {
            _Items.Add(v);
        }

        /// <summary>
        /// Null or empty data leaves the list empty. Two vectors round-trip as 4 + 4 + 2 × 24 = 56
        /// bytes.
        /// </summary>
        public Vector3DList(byte[] data)
        {
            if (data == null || data.Length == 0)
                return;
            using (MemoryStream input = new MemoryStream(data))
            {
                BinaryReader br = new BinaryReader((Stream)input);
                int format = br.ReadInt32();
                BinaryLoad(br, format);
            }
        }

        public virtual void BinarySave(BinaryWriter bw)
        {
            int count = this._Items.Count;
            bw.Write(count);
            foreach (Vector3D vector3D in this._Items)
                vector3D.BinarySave(bw);
        }

        public virtual void BinaryLoad(BinaryReader br, int format)
        {
            // Clearing first makes a load replace existing items instead of appending to them.
            this._Items.Clear();
            int count = br.ReadInt32();
            this._Items.Capacity = count;
            for (int index = 0; index < count; ++index)
            {
                Vector3D aVector = new Vector3D();
                aVector.BinaryLoad(br, format);
                this._Items.Add(aVector);
            }
        }

        public byte[] ToArray()
        {
            using (MemoryStream output = new MemoryStream())
            {
                BinaryWriter bw = new BinaryWriter((Stream)output);
                int format = 1;
                bw.Write(format);
                this.BinarySave(bw);
                return output.ToArray();
            }
        }
    }
}
