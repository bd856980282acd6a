namespace Galmevo.EVLibrary.Classes
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;
    using Calnoza.Utils.IO;
    using static Calnoza.WinForms.AppUtils;
    using static QuateLio.UndoManager;

    // This class provides a method to the application to offer the operator a simple method of defining contoured colour bands when gridding an EVField.
    [XSerializable]
    public class UserDefinedColours : System.Xml.Serialization.IXmlSerializable, ICloneable
    {
        private List<Color> _Colors = new List<Color>();
        /// <summary>
        /// The palette has 17 entries and every index into it wraps modulo its length.
        /// </summary>
        private Color[] MyPalette ={
                                       Color.FromArgb(0, 0, 0),
                                       Color.FromArgb(255, 0, 255), // magenta
					                   Color.FromArgb(255, 0, 192), // magenta-red
					                   Color.FromArgb(255, 0, 128), // red-magenta
					                   Color.FromArgb(255, 0, 64),  // red-magenta 2
					                   Color.FromArgb(255, 0, 0),   // red
					                   Color.FromArgb(255, 80, 0),
					                   Color.FromArgb(255, 160, 0),
					                   Color.FromArgb(255, 255, 0), // yellow
					                   Color.FromArgb(160, 255, 0),
					                   Color.FromArgb(80, 255, 0),
					                   Color.FromArgb(0, 255, 0),   // green
					                   Color.FromArgb(0, 255, 128),
					                   Color.FromArgb(0, 255, 255), // cyan
					                   Color.FromArgb(0, 160, 255),
					                   Color.FromArgb(0, 80, 255),
					                   Color.FromArgb(0, 0, 255)};  // blue


        // Creates a new instance of the UserDefinedColours object.
        public UserDefinedColours()
        {
        }

        // Creates a new instance of the UserDefinedColours object using the windows preference root to recover the saved colours.
        public UserDefinedColours(string preferenceRoot)
            : this()
        {
            this.LoadColours(preferenceRoot);
        }

        // Creates a new instance of the UserDefinedColours object using the count to reset the object.
        public UserDefinedColours(int count)
            : this()
        {
            this.Reset(count);
        }

        // Creates a new instance of the UserDefinedColours object using the count to reset the object sets the initial colour to defaultColor.
        public UserDefinedColours(int count, Color defaultColor)
            : this()
        {
            this.ResetToColor(count, defaultColor);
        }

        // The indexer to return colour by index in the vector of stored colour values.
        public Color this[int i]
        {
            get { return this.GetColor(i); }
            set { this.SetColor(i, value); }
        }

        // The list of colours available in the object..
        public List<Color> Colors
        {
            get
            {
                return this._Colors;
            }
        }

        // resets the values to the default (intended for use when deserializing)
        public void Reset()
        {
            // This replaces the list instead of clearing it, so a reference taken earlier from
            // Colors keeps the old list.
            this._Colors = new List<Color>(this.MyPalette);
        }

        // fills counts amount of defined colours in the vector of colours
        public void Reset(int count)
        {
            this._Colors.Clear();
            // For a count of 20, entries 17, 18 and 19 wrap to palette entries 0, 1 and 2. A count
            // of 0 leaves the list empty.
            this._Colors.AddRange(Enumerable.Range(0, count).Select(x => this.MyPalette[x % this.MyPalette.Length]));
        }

        // resets the array of colours to be the same colour in the count supplied as a parameter.
        public void ResetToColor(int count, Color defaultColor)
        {
            this._Colors.Clear();
            this._Colors.AddRange(Enumerable.Range(0, count).Select(x => defaultColor));
        }

        // returns a colour by index from the list - loops back on the list to continue in principle to the enumeration requested.
        public Color GetColorByIndex(int i)
        {
            if (this._Colors.Count == 0)
            {
                // An empty list falls back to the palette. A negative i gives a negative remainder
                // and throws.
                return this.MyPalette[i % this.MyPalette.Length];
            }

            return this._Colors[i % this._Colors.Count];
        }

        // restores the colours from the user's preference root value.
        public void LoadColours(string preferenceRoot)
        {
            // A trailing slash is ensured so keys become root + "UserDefinedColorNum" and root +
            // "UserDefinedColor0" and so on.
            if (!preferenceRoot.EndsWith("/"))
            {
                preferenceRoot += "/";
            }

            this._Colors.Clear();
            // A missing count reads as 0 and leaves the list empty.
            int count = UserData.asInteger(preferenceRoot + "UserDefinedColorNum", 0);
            for (int i = 0; i < count; i++)
            {
                this._Colors.Add(Color.FromArgb(UserData.asInteger(preferenceRoot + "UserDefinedColor" + i.ToString())));
            }
        }

        // saves the users defined colours to the saved user preference root.
        public void SaveColours(string preferenceRoot)
        {
            if (!preferenceRoot.EndsWith("/"))
            {
                preferenceRoot += "/";
            }

            // Keys beyond the new count are not removed, but loading never reads them because the
            // count bounds the loop.
            UserData.SetValue(preferenceRoot + "UserDefinedColorNum", this._Colors.Count);
            for (int i = 0; i < this._Colors.Count; i++)
            {
                UserData.SetValue(preferenceRoot + "UserDefinedColor" + i.ToString(), this._Colors[i].ToArgb());
            }
        }

        // private method to scan colour, counting up to find the requested value. returns black on value below zero - this to indicate error.
        private Color GetColor(int i)
        {
            if (i < 0)
            {
                return Color.Black;
            }

            // This pads the list up to index i. Every added entry gets the palette colour of its own
            // index: an empty list read at 3 gains palette entries 0 to 3.
            for (; i >= this._Colors.Count; )
            {
                this._Colors.Add(this.MyPalette[this._Colors.Count % this.MyPalette.Length]);
            }

            return this._Colors[i];
        }

        // private method to scan colour, counting up to find the requested value and save the colour in the scan value.
        private void SetColor(int i, Color color)
        {
            // Negative indices are ignored on set, while get returns black for them.
            if (i < 0)
            {
                return;
            }

            for (; i >= this._Colors.Count; )
            {
                this._Colors.Add(this.MyPalette[this._Colors.Count % this.MyPalette.Length]);
            }

            this._Colors[i] = color;
        }

        // A ICloneable required method to return a new instance of this object as a clone of the instance of this object.
        public object Clone()
        {
            UserDefinedColours c = new UserDefinedColours();
            c.AssignData(this, AssignDataType.Clone);
            return c;
        }

        public void AssignData(object anObj, AssignDataType assignType)
        {
            UserDefinedColours udc = anObj as UserDefinedColours;
            if (udc == null)
            {
                throw new System.ArgumentException("UserDefinedColours.AssignData() argument is not a UserDefinedColours object");
            }

            // Color is a value type, so the new list is fully independent of the source.
            this._Colors = new List<Color>(udc._Colors);
        }

        // Gets the schema for the object. We just return a null for this.
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        // Reads this object from a Xml input stream.  See ISerialize for more details on Reading/Writing Xml.
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xer = reader as XmlExtendedReader;
            List<int> temp = new List<int>();
            // Colours are stored as a list of ARGB integers under "UserDefinedColours".
            xer.ReadList("UserDefinedColours", temp);
            this._Colors.Clear();
            this._Colors.AddRange(temp.Select(x => Color.FromArgb(x)));
        }

        // Writes this object to an Xml output stream.  See ISerialize for more details on Reading/Writing Xml.
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xew = writer as XmlExtendedWriter;
            xew.WriteList("UserDefinedColours", this._Colors.Select(x => x.ToArgb()).ToList());
        }
    }
}
