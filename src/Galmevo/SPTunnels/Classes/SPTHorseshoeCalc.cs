/*
 * Computes a horseshoe profile with radius R and height H. Two side arcs of radius 2R rise from
 * the floor corners at y = 0 to height H, and a crown semicircle of radius R centred at (0, H)
 * joins them. Horseshoe traces that outline as points and lays out evenly spaced floor holes.
 * HorseshoeOffset measures an inward-offset copy by arc length, mapping distance along it to
 * points and heights to distances. The static methods build a fresh HorseshoeOffset per call,
 * passing height before radius, which reverses their own parameter order.
 */
using Galmevo.EVLibrary;
using System;
using System.Collections.Generic;

namespace Galmevo.SPTunnels.Classes
{
    public class SPTHorseshoeCalc
    {
        public static double GetPartialPerimeterLength(double radius, double height, double offset) {
            return new HorseshoeOffset(height, radius, offset).GetPartialPerimeterLength();
        }

        public static void GetPointAroundPerimeter(double radius, double height, double offset, double distAround, out double x, out double y) {
            new HorseshoeOffset(height, radius, offset).GetPointAroundPerimeter(distAround, out x, out y);
        }

        public static double GetPerimeterLengthToHeight(double radius, double height, double offset, double y) {
            return new HorseshoeOffset(height, radius, offset).GetPerimeterLengthToHeight(y);
        }

        public class Horseshoe
        {
            protected double _Radius;
            protected double _Height;
            /// <summary>
            /// optional achievedspacing.
            /// </summary>
            public double _AchievedSpacing;

            public Horseshoe(double h, double r) {
                InternalSet(h, r);
            }

            private void InternalSet(double h, double r) {
                _Radius = r;
                _Height = h;
            }


            /// <summary>
            /// Marker for the left corner of the horseshoe
            /// </summary>
            public T3DVector LeftMarker {
                get {
                    // For R = 2 and H = 3, h = √7 ≈ 2.646, which puts the corners at x = ±0.646. A
                    // real root needs H ≤ 2R.
                    var h = Math.Sqrt((4.0 * (_Radius * _Radius)) - (_Height * _Height));
                    return new T3DVector(_Radius - h, 0.0, 0.0);
                }
            }

            /// <summary>
            /// marker for the right corner of the horseshoe.
            /// </summary>
            public T3DVector RightMarker {
                get {
                    var h = Math.Sqrt((4.0 * (_Radius * _Radius)) - (_Height * _Height));
                    // Mirror of LeftMarker across x = 0.
                    return new T3DVector(-_Radius + h, 0.0, 0.0);

                }
            }

            /// <summary>
            /// Max height of the blast at the back curve.
            /// </summary>
            /// <returns></returns>
            public double ProfileMaxHeight() {
                // Crown centre height plus crown radius: 5 for R = 2, H = 3.
                return _Height + _Radius;
            }

            /// <summary>
            /// Being an iterator, this produces points only while the caller enumerates. It yields
            /// both floor corners first. Then it yields the arc about (R, H) from the left corner,
            /// the crown about (0, H), and the arc about (−R, H) down toward the floor. angStep is
            /// radians per point and must be positive for the loops to end.
            /// </summary>
            public IEnumerable<T3DVector> MakePerimeter(double angStep) {
                double newx, newy;

                var h = Math.Sqrt((4.0 * (_Radius * _Radius)) - (_Height * _Height));
                yield return new T3DVector(0 - _Radius + h, 0.0, 0.0);
                yield return new T3DVector(_Radius - h, 0.0, 0.0);

                var ang = 0 - angStep;
                do {
                    EVGeometricAlgor.RotatePointAroundCentre(_Radius - h, 0.0, _Radius, _Height, ang, out newx, out newy);
                    // The first point past height H is dropped, so this arc stops at or below (−R,
                    // H), where the crown begins.
                    if (newy <= _Height)
                        yield return new T3DVector(newx, newy, 0.0);
                    ang -= angStep;
                } while (newy <= _Height);

                ang = 0;
                do {
                    // Sweeps the crown up to π radians, starting from (−R, H).
                    EVGeometricAlgor.RotatePointAroundCentre(0 - _Radius, _Height, 0.0, _Height, ang, out newx, out newy);
                    yield return new T3DVector(newx, newy, 0.0);
                    ang -= angStep;
                } while (ang >= -Math.PI);

                ang = 0 - angStep;
                do {
                    EVGeometricAlgor.RotatePointAroundCentre(_Radius, _Height, -_Radius, _Height, ang, out newx, out newy);
                    // Only points strictly above the floor are kept, since the floor corner was
                    // already yielded at the start.
                    if (newy > 0)
                        yield return new T3DVector(newx, newy, 0);
                    ang -= angStep;
                } while (newy >= 0);

            }
            /// <summary>
            /// returns positions of the floor holes.
            /// </summary>
            /// <param name="desiredSpacing"></param>
            /// <param name="offsetFromSides"></param>
            /// <param name="offsetFromFloor"></param>
            /// <returns></returns>
            public IEnumerable<T3DVector> GetFloorHoles(double desiredSpacing, double offsetFromSides, double offsetFromFloor, double xoffset) {
                // Floor span between the corners, 2(h − R): about 1.29 for R = 2, H = 3.
                var width = 2.0 * (Math.Sqrt((4.0 * _Radius * _Radius) - (_Height * _Height)) - _Radius);

                var totalWidth = width - (2.0 * offsetFromSides) + (2.0 * xoffset);

                // Rounds the interval count, then takes one more interval if that lands closer to
                // desiredSpacing. Example: totalWidth 5 and spacing 1.2 give 4 intervals (errors
                // 0.05 vs 0.2), so the achieved spacing is 1.25.
                int numHoles = Convert.ToInt32(totalWidth / desiredSpacing);
                var err1 = Math.Abs((totalWidth / numHoles) - desiredSpacing);
                var err2 = Math.Abs((totalWidth / (numHoles + 1)) - desiredSpacing);
                if (err1 > err2)
                    numHoles += 1;

                // Set only once enumeration begins, because this method is an iterator. The count
                // then turns from intervals into holes, one at each end, so the example yields
                // five holes.
                _AchievedSpacing = totalWidth / numHoles;
                numHoles += 1;
                for (var i = 0; i < numHoles; i++) {
                    // Holes run left to right, starting offsetFromSides inside the left corner and
                    // shifted left by xoffset, all at height offsetFromFloor.
                    yield return new T3DVector(0 - (width / 2.0) - xoffset + offsetFromSides + (_AchievedSpacing * i), offsetFromFloor, 0);
                }
            }
        }

        /// <summary>
        /// extends base to provide offset profile.
        /// </summary>
        public class HorseshoeOffset : Horseshoe
        {

            /// <summary>
            /// protected offset property
            /// </summary>
            protected double _Offset;

            /// <summary>
            /// Create a HorseshoeOffset.
            /// </summary>
            /// <param name="h"></param>
            /// <param name="r"></param>
            /// <param name="offset">height of the bench cut.</param>
            public HorseshoeOffset(double h, double r, double offset) : base(h, r) {
                _Offset = offset;
            }


            /// <summary>
            /// Floor-to-floor length of the offset outline: two side arcs of radius 2R − offset up
            /// to height H, plus a crown semicircle of radius R − offset. For R = 2, H = 3, offset
            /// 0.5: 2·3.5·asin(3/3.5) ≈ 7.20 plus π·1.5 ≈ 4.71, about 11.92.
            /// </summary>
            public double GetPartialPerimeterLength() {
                var bigRad = (2.0 * _Radius) - _Offset;
                var smallRad = _Radius - _Offset;
                var len = (2.0 * bigRad * Math.Asin(_Height / bigRad)) + (Math.PI * smallRad);

                return len;
            }

            /// <summary>
            /// Walks the three segments in the order GetPartialPerimeterLength adds them, with ahh
            /// as one side arc's length. Each segment turns distance into a rotation angle by
            /// dividing by its radius. Distances past the total are not clamped and keep turning on
            /// the last arc.
            /// </summary>
            public void GetPointAroundPerimeter(double distAround, out double x, out double y) {
                var bigRad = (2.0 * _Radius) - _Offset;
                var smallRad = _Radius - _Offset;
                var hh = Math.Sqrt((bigRad * bigRad) - (_Height * _Height));
                var ahh = bigRad * Math.Asin(_Height / bigRad);

                if (distAround < ahh) {
                    EVGeometricAlgor.RotatePointAroundCentre(_Radius - hh, 0.0, _Radius, _Height, 0 - (distAround / bigRad), out x, out y);
                } else if (distAround < (ahh + (Math.PI * smallRad))) {
                    EVGeometricAlgor.RotatePointAroundCentre(0 - smallRad, _Height, 0.0, _Height, 0 - ((distAround - ahh) / smallRad), out x, out y);
                } else {
                    EVGeometricAlgor.RotatePointAroundCentre(smallRad, _Height, 0 - _Radius, _Height, 0 - ((distAround - ahh - (Math.PI * smallRad)) / bigRad), out x, out y);
                }
            }


            /// <summary>
            /// returns the length along the perimeter of the bench cut to a given distance above the floor.
            /// </summary>
            public double GetPerimeterLengthToHeight(double y) {
                var bigRad = (2.0 * _Radius) - _Offset;
                var smallRad = _Radius - _Offset;
                var ahh = bigRad * Math.Asin(_Height / bigRad);

                // Measured along the first side: y = 0 gives 0, and y = H gives ahh (about 3.60 in
                // the example above). y = H + (R − offset) gives ahh plus a quarter of the crown.
                if (y <= _Height) {
                    var angRad = Math.Asin((_Height - y) / bigRad);
                    return ahh - (bigRad * angRad);
                } else {
                    var angRad = Math.Asin((y - _Height) / smallRad);
                    return ahh + (smallRad * angRad);
                }
            }

        }
    }
}
