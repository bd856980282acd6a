/*
 * Keeps a line annotation whose start is the inherited Coords and whose end is its own vector,
 * plus a text, end ticks, bold flag and optional colour. Every path that edits or copies the
 * entity has to carry both points and all four display settings together: grips and Move,
 * TransformMove, AssignData, Clone and the XML read and write. Clone builds an empty line and
 * pulls everything through AssignData, so a new setting must be added there and in ReadXml and
 * WriteXml to survive copying and saving. Drawing happens only in the OpenGL view, through
 * EVTaggedLineViewObj.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using Calnoza.Utils.IO;
using QuateLio;
using static QuateLio.UndoManager;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// A line from Coords to EndCoords with a text drawn along its middle (a measured distance or a
    /// level on a profile); optional end marks, bold text and its own colour.
    /// </summary>
    [XSerializable]
    public class TaggedLineClass : BasePoint
    {
        /// <summary>
        /// Second end of the line, starting at the origin until a constructor, the EndCoords
        /// setter, AssignData or ReadXml gives it a value.
        /// </summary>
        private T3DVector _EndCoords = new T3DVector(0, 0, 0);

        public TaggedLineClass()
        {
        }

        /// <summary>
        /// Both points take over the values of the given vectors, and the text stays null until
        /// set.
        /// </summary>
        public TaggedLineClass(T3DVector start, T3DVector end, ILayer layer)
        {
            _Coords.AssignValues(start);
            _EndCoords.AssignValues(end);
            Layer = layer;
        }

        public TaggedLineClass(T3DVector start, T3DVector end, ILayer layer, string text)
            : this(start, end, layer)
        {
            DisplayText = text;
        }

        public T3DVector EndCoords
        {
            get { return _EndCoords; }
            // The setter copies the coordinates into the existing end vector rather than replacing
            // the field.
            set { _EndCoords.AssignValues(value); }
        }

        public string DisplayText { get; set; }

        /// <summary>The line's colour; the layer's colour when not set.</summary>
        public Color? DrawColor { get; set; }

        /// <summary>Short ticks across both ends.</summary>
        public bool EndMarks { get; set; }

        public bool IsBold { get; set; }

        public override IEnumerable<T3DVector> Grips()
        {
            yield return _Coords;
            yield return _EndCoords;
        }

        public override int GripCount() => 2;

        /// <summary>
        /// Grip 0 is the start, and any other number, including -1 or a number past the count,
        /// gives the end.
        /// </summary>
        public override T3DVector GetGrip(int grip) => grip == 0 ? _Coords : _EndCoords;

        /// <summary>A grip moves its end; grip -1 moves the whole line.</summary>
        public override void Move(T3DVector offset, int grip)
        {
            // Dragging the start leaves the end where it is, so only the base point moves.
            if (grip == 0)
            {
                base.Move(offset, grip);
                return;
            }
            // Grip -1 moves the start through the base as if it were grip 0, then falls through so
            // the end gets the same offset and the whole line shifts. Any positive grip moves only
            // the end, so the entity is marked for undo here before the end changes.
            if (grip < 0) base.Move(offset, 0);
            else _Owner?.UndoManager.MarkForEditUndo(this);
            _EndCoords.AddOffset(offset.X, offset.Y, offset.Z);
        }

        public override void TransformMove(T3DTransform aMoveTrans, double scale, double angle, T3DTransform rotate, bool provUndo)
        {
            // The base handles Coords, and the end then gets the same move transform, so both ends
            // stay under one transformation.
            base.TransformMove(aMoveTrans, scale, angle, rotate, provUndo);
            aMoveTrans.ApplyTransform(_EndCoords);
        }

        /// <summary>
        /// The extent of the line is just its two ends.
        /// </summary>
        public override IEnumerable<T3DVector> GetExtentPoints() => Grips();

        public override IViewObject GetViewObject(IDataView viewer)
        {
            // Any view other than the OpenGL control gets null, so the line is drawn there and
            // nowhere else.
            return viewer is EVOpenGLControl ? new EVTaggedLineViewObj(this, viewer) : null;
        }

        public override string CopyText()
        {
            // Gives six tab-separated coordinates with three decimals, then the text; for example,
            // (1,2,3) to (4,5,6) with text Level gives 1.000, 2.000, 3.000, 4.000, 5.000, 6.000
            // and Level, separated by tabs.
            return string.Format("{0:f3}\t{1:f3}\t{2:f3}\t{3:f3}\t{4:f3}\t{5:f3}\t{6}", _Coords.X, _Coords.Y, _Coords.Z,
                _EndCoords.X, _EndCoords.Y, _EndCoords.Z, DisplayText);
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            // Copying from any other type throws ArgumentException before anything is changed.
            if (!(anObj is TaggedLineClass other))
                throw new ArgumentException("Attempted AssignData from non TaggedLineClass object");
            // The base part, including Coords, is copied first, and then this class's own fields
            // follow.
            base.AssignData(anObj, assignType);
            _EndCoords.AssignValues(other._EndCoords);
            DisplayText = other.DisplayText;
            DrawColor = other.DrawColor;
            EndMarks = other.EndMarks;
            IsBold = other.IsBold;
        }

        public override object Clone()
        {
            var clone = new TaggedLineClass();
            clone.AssignData(this, AssignDataType.Clone);
            return clone;
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            if (reader is XmlExtendedReader xr)
            {
                // When the stored end is missing, the current end is kept.
                if (xr.ReadObjectValue("EndCoords") is T3DVector p) _EndCoords = p;
                DisplayText = xr.ReadString("Text", null);
                EndMarks = xr.ReadBool("EndMarks", false);
                IsBold = xr.ReadBool("Bold", false);
                // A missing Color reads as 0, which maps back to null, so the line falls back to
                // its layer's colour.
                int argb = xr.ReadInt("Color", 0);
                DrawColor = argb == 0 ? (Color?)null : Color.FromArgb(argb);
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            if (writer is XmlExtendedWriter xw)
            {
                xw.WriteValue("EndCoords", _EndCoords);
                xw.WriteValue("Text", DisplayText); // always, as the reader looks for it before later values
                xw.WriteValue("EndMarks", EndMarks);
                xw.WriteValue("Bold", IsBold);
                // The colour is written only when one is set, which is what makes a missing Color
                // mean the layer colour on reading.
                if (DrawColor.HasValue) xw.WriteValue("Color", DrawColor.Value.ToArgb());
            }
        }
    }
}
