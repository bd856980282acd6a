/*
 * A point entity with a bearing, a burden and a spacing that define two handle directions. The
 * spacing end lies along local X and the burden end along local Y. Both are rotated by -Bearing
 * about the Z axis and then offset from the point. It exposes three grips: the point, the spacing
 * end, and a burden end three times the burden away. Moving the point sets RequiresReCalc. Copying
 * carries only bearing, burden and spacing beyond the base data, and the drawing colour follows
 * Enabled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Galmevo.EVLibrary.Properties;
using Galmevo.EVLibrary.ViewObjects;
using static QuateLio.UndoManager;
using Galmevo.WinForms;

namespace Galmevo.EVLibrary.Entities
{
    public class EVOrthogonalPoint : BasePoint
    {
        /// <summary>The grips by GetGrip index: the point, the spacing end, the burden-direction end.</summary>
        public enum gripIDs { gripOrigin = 0, gripLeft = 1, gripEnd = 2 }

        /// <summary>The place of the point in an ordered set (e.g. the firing order of timing objects).</summary>
        public int PolyOrder { get; set; }

        public EVOrthogonalPoint()
        {
        }

        public EVOrthogonalPoint(T3DVector aPt, ILayer alayer)
            : base(aPt, alayer)
        {
        }

        // Constants for how a point should be drawn
        private static readonly Color EnabledColor = Color.Green;
        private static readonly Color DisabledColor = Color.Gray;

        // ReSharper disable InconsistentNaming
        protected static Pen EnabledPen = Pens.Green;
        protected static Pen DisabledPen = Pens.Gray;
        protected static Brush EnabledBrush = Brushes.Green;
        protected static Brush DisabledBrush = Brushes.Gray;
        protected static Pen BWPen = Pens.Black;
        protected static Brush BWBrush = Brushes.Black;
        // ReSharper restore InconsistentNaming

        public Color DisplayColor => _Enabled ? EnabledColor : DisabledColor;

        // Data members for the EVOrthogonal Point Entity
        protected double _Bearing;
        protected double _Burden;
        protected double _Spacing;
        protected bool _Enabled;
        protected PolylineClass _Polygon;

        // Property accessors for EVOrthogonal Point
        public double Bearing { get => _Bearing; set => _Bearing = value; }
        public double Burden { get => _Burden; set => _Burden = value; }
        public double Spacing { get => _Spacing; set => _Spacing = value; }
        /// <summary>
        /// Set by AfterMove and never cleared in this class.
        /// </summary>
        public bool RequiresReCalc { get; set; }
        public bool ApplyToManuallyTimed { get; set; }
        public bool Enabled { get => _Enabled; set => _Enabled = value; }
        public PolylineClass Polygon { get => _Polygon; set => _Polygon = value; }

        /// <summary>
        /// Returns a new one-element list holding the point's own Coords vector.
        /// </summary>
        public List<T3DVector> TestCoords { 
            get
            {
                List<T3DVector> theCoords = new List<T3DVector>();
                theCoords.Add(Coords);
                return theCoords;
            }
        }
        /// <summary>
        /// The orthogonal point line is added before the base class's information lines.
        /// </summary>
        public override void AddInformation(List<string> info, int grip)
        {
            info.Add(strResources.stOrthogonalPointInfo + " " + UIEditControlsMgr.ShowCoords(null, Coords.X, Coords.Y, Coords.Z));
            base.AddInformation(info, grip);
        }

        public override void AfterMove()
        {
            RequiresReCalc = true;
            base.AfterMove();
        }

        // From ICloneable
        public override void AssignData(Object anObj, AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);
            EVOrthogonalPoint theEntity = anObj as EVOrthogonalPoint;
            if (theEntity == null)
            {
                throw new System.ArgumentException("Attempted AssignData from non EVOrthogonalPoint object");
            }
            // Only these three values are copied. Enabled, PolyOrder, Polygon, RequiresReCalc and
            // ApplyToManuallyTimed keep the target's own values.
            _Bearing = theEntity._Bearing;
            _Burden = theEntity._Burden;
            _Spacing = theEntity._Spacing;
        }

        public override Object Clone()
        {
            EVOrthogonalPoint theNewPoint = new EVOrthogonalPoint();
            theNewPoint.AssignData(this);
            return theNewPoint;
        }

        // From IEVCopyText
        public override string CopyText()
        {
            // Tab-separated, with coordinates to three decimals, for example 10.000, 20.000 and
            // 5.000 followed by the type name and the layer name.
            return string.Format("{0:f3}\t{1:f3}\t{2:f3}\t{3}\t{4}", _Coords.X, _Coords.Y, _Coords.Z, strResources.stOrthogonalPoint, Layer.Name);
        }

        /// <summary>
        /// Editing always reports false, so no edit is performed.
        /// </summary>
        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            return false;
        }

        /// <summary>
        /// With Bearing 0, a point (10, 20, 5) and a burden of 3, the end is (10, 23, 5). Other
        /// bearings rotate the offset (0, Burden, 0) about Z before it is added.
        /// </summary>
        public T3DVector GetBurdenEnd()
        {
            T3DVector theEnd = new T3DVector(0, _Burden, 0);
            theEnd.Rotate(T3DVector.ZUnitVector, -_Bearing);
            theEnd.AddVector(_Coords);

            return theEnd;
        }

        // From BasePoint
        public override T3DVector GetGrip(int grip)
        {
            // Grip 0 returns the point's own vector rather than a new one, so changing the result
            // moves the point.
            if (grip == 0)
            {
                return _Coords;
            }
            // Same as GetSpacingEnd: with Bearing 0 and a spacing of 4, the point (10, 20, 5)
            // gives (14, 20, 5).
            if (grip == 1)
            {
                T3DVector theEnd = new T3DVector(_Spacing, 0, 0);
                theEnd.Rotate(T3DVector.ZUnitVector, -_Bearing);
                theEnd.AddVector(_Coords);
                return theEnd;
            }
            if (grip == 2)
            {
                // Grip 2 reaches three burdens out, unlike GetBurdenEnd; a burden of 3 places it
                // at (10, 29, 5) for the same point.
                T3DVector theEnd = new T3DVector(0, 3 * _Burden, 0);
                theEnd.Rotate(T3DVector.ZUnitVector, -_Bearing);
                theEnd.AddVector(_Coords);
                return theEnd;
            }
            // Any index outside 0 to 2 returns null.
            return null;
        }

        public T3DVector GetSpacingEnd()
        {
            T3DVector theEnd = new T3DVector(_Spacing, 0, 0);
            theEnd.Rotate(T3DVector.ZUnitVector, -_Bearing);
            theEnd.AddVector(_Coords);

            return theEnd;
        }

        public override string GetStatusString()
        {
            return strResources.stOrthogonalPointStatus;
        }
        public override IViewObject GetViewObject(IDataView viewer)
        {
            if (viewer is EVOpenGLControl)
            {
                return new EVOrthogonalPointViewObj(this, viewer);
            }
            return null;
        }

        /// <summary>
        /// Matches the three indices GetGrip answers, 0 to 2.
        /// </summary>
        public override int GripCount()
        {
            return 3;
        }

        public override string ToString()
        {
            return strResources.stOrthogonalPointToString;
        }
    }
}
