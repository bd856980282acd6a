/*
 * Lays out blast holes in rows that follow a curved reference line, keeping only the holes that
 * fall inside a bench polygon. UpdateSelection stores a selected polygon, reference polyline or
 * point and reruns CalculateHolePositions. That calculation needs all three inputs, a hole type
 * other than -1 and a current BlastContext. Each row is the reference line offset by the burden,
 * and AddHolesToRow walks it at hole spacing from a start derived from the reference point,
 * appending to Holes and advancing the shared hole ID. Results replace the previous Holes and
 * Rows, and the next free hole ID is written back to the design data.
 */
using System.Collections.Generic;
using System.Linq;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.SPCommon.Entities;
using QuateLio;
using ICoordinate = Galmevo.EVLibrary.ICoordinate;

namespace Galmevo.SPCommon.Classes
{

    public class CurvedReferenceCalculator
    {
        private EVPolyline _Polygon;            /* Bench Polygon                                */
        private T3DVector _ReferencePoint;      /* Reference point                              */
        private EVPolyline _ReferenceLine;      /* Reference line                               */
        private IEntityOwner _EntityOwner;

        /// <summary>
        /// The settings constructor replaces this with the caller's own instance, so later edits to
        /// that object affect the next calculation.
        /// </summary>
        private readonly CurvedReferenceSettings _Settings = new CurvedReferenceSettings();
        private readonly List<CurvedReferenceBaselineHoleToAdd> _Holes = new List<CurvedReferenceBaselineHoleToAdd>();
        private readonly List<EVPolyline> _Rows = new List<EVPolyline>();

        #region Constructor

        public CurvedReferenceCalculator()
        {
        }

        public CurvedReferenceCalculator(CurvedReferenceSettings settings)
        {
            _Settings = settings;
        }
        #endregion

        #region Properties

        public IEntityOwner EntityOwner
        {
            get { return _EntityOwner; }
            set { _EntityOwner = value; }
        }

        public EVPolyline Polygon
        {
            get { return _Polygon; }
            set { _Polygon = value; }
        }

        public T3DVector ReferencePoint
        {
            get { return _ReferencePoint; }
            set { _ReferencePoint = value; }
        }

        public EVPolyline ReferenceLine
        {
            get { return _ReferenceLine; }
            set { _ReferenceLine = value; }
        }

        public CurvedReferenceSettings Settings
        {
            get { return _Settings; }
        }

        public List<CurvedReferenceBaselineHoleToAdd> Holes
        {
            get { return _Holes; }
        }

        public List<EVPolyline> Rows
        {
            get { return _Rows; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A polygon entity replaces the bench polygon, a polyline entity replaces the reference
        /// line and a coordinate entity replaces the reference point; each recalculates at once,
        /// and any other entity is ignored.
        /// </summary>
        public void UpdateSelection(BaseEntity entity)
        {
            var pEnt = entity as PolylineClass;
            if (pEnt != null)
            {
                if (pEnt.PolylineType == PolylineClassType.Polygon)
                {
                    _Polygon = new EVPolyline(true, pEnt.CoordsList);
                    CalculateHolePositions();

                } else if(pEnt.PolylineType == PolylineClassType.Polyline)
                {
                    _ReferenceLine = new EVPolyline(false, pEnt.CoordsList);
                    CalculateHolePositions();
                    
                }
            }
            else
            {
                var pPoint = entity as ICoordinate;
                if (pPoint != null)
                {
                    _ReferencePoint = pPoint.Coords;
                    CalculateHolePositions();
                }
            }
        }

        public void CalculateHolePositions()
        {
            //This shouldn't normally be run in an import, but the calculation requires certain data that would only be present if there is a *current* blast context.  
            //During importing there is no current context so return to avoid exceptions.  
            //This can be triggered when donuts are being added during EBS import_effects having dummy rows
            if (BlastContext.Context == null)
                return; 

            // Cleared only after the context check, so with no context the previous Holes and Rows
            // stay, while with invalid data they are left empty.
            _Holes.Clear();
            _Rows.Clear();
            if (!HasValidData())
                return;
            
            var referenceLine = new EVPolyline(false, _ReferenceLine.CoordsList);
            double dDistAlong;
            referenceLine.FindClosestApproach(_ReferencePoint, out dDistAlong);

            HoleDesignData holeDefaults = BlastContext.Context.SPDesignData.HoleDefaults[(int) Settings.HoleType];

            string holeID = "A1";
            for (int i = 0; i < _Settings.NumRows; i++)
            {
                bool isEvenRow = i%2 == 1;

                // Row i lies BurdenOffset + i × Burden from the reference line, and a negative
                // total flips the offset side and uses its magnitude; with BurdenOffset -3 and
                // Burden 4, row 0 sits 3 away on the flipped side and row 1 sits 1 away on the
                // normal side.
                double burdenOffset = _Settings.BurdenOffset + i*holeDefaults.Burden;
                bool reverseOffsetLine = burdenOffset < 0 ? !_Settings.ReverseDirection : _Settings.ReverseDirection;

                EVPolyline rowLine = PolylineOffset.CreateLine(_ReferenceLine, System.Math.Abs(burdenOffset), reverseOffsetLine);
                if (rowLine != null)
                {
                    // Each row is oriented so it starts nearest the reference point, and the
                    // distance along is measured again on the row's own line.
                    if (T3DVector.Distance2D(_ReferencePoint, rowLine.CoordsList.First()) >
                        T3DVector.Distance2D(_ReferencePoint, rowLine.CoordsList.Last()))
                    {
                        rowLine.CoordsList.Reverse();
                    }
                    rowLine.FindClosestApproach(_ReferencePoint, out dDistAlong);

                    // The start is the reference point's closest-approach distance shifted by
                    // SpacingOffset, plus half a spacing on staggered rows, reduced modulo
                    // spacing; with distance 12, offset 1, spacing 5 and a stagger shift, 12 + 1 +
                    // 2.5 = 15.5 gives 0.5, so holes fall at 0.5, 5.5, 10.5 and so on.
                    double spacingOffset = _Settings.SwitchLineStart ? dDistAlong - _Settings.SpacingOffset : dDistAlong + _Settings.SpacingOffset;
                    // isEvenRow is true for i = 1, 3, …, so Odd stagger shifts the second, fourth
                    // and later alternate rows, and Even shifts the first, third and so on.
                    if ((isEvenRow && _Settings.Stagger == CurvedReferenceSettings.StaggerType.Odd) ||
                        (!isEvenRow && _Settings.Stagger == CurvedReferenceSettings.StaggerType.Even))
                    {
                        spacingOffset += _Settings.SwitchLineStart ? -holeDefaults.Spacing/2.0 : holeDefaults.Spacing/2.0;
                    }
                    // The C# remainder keeps the sign of the dividend, so a negative start stays
                    // negative, for example -7 % 5 gives -2.
                    spacingOffset %= holeDefaults.Spacing;

                    // Holes face at right angles to the row, and the side they face is set by
                    // ReverseDirection exclusive-or SwitchFrontRow.
                    double bearingDelta = (_Settings.ReverseDirection ^ _Settings.SwitchFrontRow) ? System.Math.PI/2.0 : -System.Math.PI / 2.0;

                    bool rowHasPoints = AddHolesToRow(rowLine, holeDefaults, spacingOffset, bearingDelta, ref holeID);
                    // A row with no hole inside the polygon is kept as a null placeholder, so row
                    // positions stay aligned until the trimming below.
                    _Rows.Add(rowHasPoints ? rowLine : null);

                    // The row ID is advanced only for rows whose offset line was created, so a
                    // failed offset does not use up a row ID.
                    holeID = BaseHole.ChangeHoleIDRow(holeID, true);
                }
            }

            BlastContext.Context.SPDesignData.NextHoleID = holeID;  //Reset Hole ID for new hole entering.

            // Leading and trailing empty rows are removed, while null gaps between rows that have
            // holes remain.
            while (_Rows.Count > 0 && _Rows[0] == null)
                _Rows.RemoveAt(0);
            while (_Rows.Count > 0 && _Rows.Last() == null)
                _Rows.RemoveAt(_Rows.Count - 1);

            if (_Settings.SwitchFrontRow)
                _Rows.Reverse();
        }

        /// <summary>
        /// Steps along the row one spacing at a time, adds a hole at each point inside the polygon
        /// (tolerance 0.00001) and returns whether any was added; the hole ID advances at every
        /// step, inside or not, so IDs follow position along the row.
        /// </summary>
        private bool AddHolesToRow(EVPolyline row, HoleDesignData holeDefaults, double distAlong, double bearingDelta, ref string holeID)
        {
            bool atLeastOneInside = false;
            bool endOfRowFound = false;
            while (true)
            {
                double bearing;
                T3DVector holeLoc = row.FindPointAlong(distAlong, out bearing);
                // A missing point ends the walk only after a hole has been placed; until then
                // stepping continues until distAlong leaves the range from 0 to the row length.
                if (holeLoc == null && endOfRowFound)
                {
                    break;
                }
                double ang = System.Math.PI / 2 - bearing;

                if (holeLoc != null && EVGeometricAlgor.Is2DPtInside(_Polygon.CoordsList, holeLoc, 0.00001))
                {
                    _Holes.Add(new CurvedReferenceBaselineHoleToAdd
                    {
                        _HoleID = holeID,
                        _Coords = holeLoc,
                        _Angle = holeDefaults.Angle,
                        _Bearing = EVVectorLib.LimitAngleRange2PI(ang - bearingDelta),
                        _Length = holeDefaults.Length
                    });

                    atLeastOneInside = true;
                    endOfRowFound = true;
                }

                holeID = BaseHole.ChangeHoleIDHole(holeID, 1);
                distAlong += holeDefaults.Spacing;
                if (distAlong < 0.0 || distAlong > row.LineLength())
                    break;
            }
            return atLeastOneInside;
        }

        /// <summary>
        /// HoleType -1 marks that no hole type has been chosen; any other value is used as an index
        /// into HoleDefaults by CalculateHolePositions.
        /// </summary>
        public bool HasValidData()
        {
            return _Polygon != null && Settings.HoleType != -1 && _ReferenceLine != null && _ReferencePoint != null;
        }
        #endregion
    }
}
