/*
 * Holds the settings for a vibration contour: start level, end level, spacing, an automatic flag
 * and the EVIETimingDelaunay object used for the calculation. It only stores these values. It
 * builds no view object, offers no grips or extent points, and reports its origin as a new
 * T3DVector.
 */
using System.Collections;
using System.Collections.Generic;
// VibrationContourEntity class
namespace Galmevo.SPCommon.Vibration
{
    using Galmevo.EVLibrary;

    public class VibrationContourEntity : BaseEntity
    {
        private EVIETimingDelaunay _CalcObj;
        private double _EndLevel;
        private double _StartLevel;
        private double _ContourInterval;
        private bool _AutoContour;

        public EVIETimingDelaunay CalcObj
        {
            get { return _CalcObj; }
            set { _CalcObj = value; }
        }
        
        public bool AutoContour
        {
            get
            {
                return _AutoContour;
            }
            set
            {
                _AutoContour = value;
            }
        }
        
        public double EndLevel
        {
            get
            {
                return _EndLevel;
            }
            set
            {
                _EndLevel = value;
            }
        }
        
        public double StartLevel
        {
            get
            {
                return _StartLevel;
            }
            set
            {
                _StartLevel = value;
            }
        }
        
        /// <summary>
        /// Reads and writes _ContourInterval, so the value set here is the spacing between contour
        /// levels, not a single level.
        /// </summary>
        public double ContourLevel
        {
            get
            {
                return _ContourInterval;
            }
            set
            {
                _ContourInterval = value;
            }
        }
        
        /// <summary>
        /// No view object is built, so callers must handle a null result.
        /// </summary>
        public override IViewObject GetViewObject(IDataView viewer)
        {
            return null;
        }

        /// <summary>
        /// Has no body; calling it changes no state.
        /// </summary>
        public void Refresh()
        {
            ;
        }

        public override IEnumerable<T3DVector> Grips()
        {
            yield break;
        }

        public override IEnumerable<T3DVector> GetExtentPoints()
        {
            yield break;
        }

        public override T3DVector GetOrigin()
        {
            return new T3DVector();
        }
    }
}
