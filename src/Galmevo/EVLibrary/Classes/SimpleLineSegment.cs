/*
 * Holds a start and an end point, both null after the parameterless constructor. It returns points
 * between them by the parameter alpha, or new segments whose endpoints are mapped through a
 * T3DTransform.
 */
using Calnoza.Utils;
using OpenTK;

namespace Galmevo.EVLibrary.Classes
{
    public class SimpleLineSegment
    {
        private T3DVector _Start;
        private T3DVector _End;

        public SimpleLineSegment()
        { }

        public SimpleLineSegment(T3DVector start, T3DVector end)
        {
            _Start = start;
            _End = end;
        }

        public T3DVector Start
        {
            get { return _Start; }
            set { _Start = value; }
        }
        public T3DVector End
        {
            get { return _End; }
            set { _End = value; }
        }
        public T3DVector PointAlongLineSegment(double alpha)
        {
            return T3DVector.FindIntermediate(_Start, _End, alpha);
        }

        public T3DVector PointAlongLine(double alpha)
        {
            return T3DVector.FindIntermediateFull(_Start, _End, alpha);
        }

        /// <summary>
        /// Returns null for alpha outside 0 to 1 instead of giving a point beyond either end.
        /// </summary>
        public T3DVector PointAlongLineSegmentClipped(double alpha)
        {
            if (alpha < 0 || alpha > 1)
                return null;
            return T3DVector.FindIntermediate(_Start, _End, alpha);
        }

        /// <summary>
        /// Both this method and InvTransform return a new segment and assign nothing to this one's
        /// fields; InvTransform maps each endpoint through transform.Invert.
        /// </summary>
        public SimpleLineSegment Transform(T3DTransform transform)
        {
            return new SimpleLineSegment(transform.Transform(_Start), transform.Transform(_End));
        }

        public SimpleLineSegment InvTransform(T3DTransform transform)
        {
            return new SimpleLineSegment(transform.Invert(_Start), transform.Invert(_End));
        }
    }
}
