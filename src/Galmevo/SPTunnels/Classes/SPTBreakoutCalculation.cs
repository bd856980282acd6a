using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Entities;
using System;
using System.Collections.Generic;

namespace Galmevo.SPTunnels.Classes
{
    /// <summary>
    /// Breakout calculation: one event per fired hole, placed at its firing charge, then run in
    /// firing order to build up a void and the area each hole adds.
    /// </summary>
    public class SPTBreakoutCalculation : ICalculation
    {
        protected SPTBlast _Blast;
        protected SPTBreakoutCalculator _Calculator = new SPTBreakoutCalculator();

        public List<BreakoutEvent> Events
        {
            get { return _Calculator.Events; }
        }

        public SPTBreakoutCalculation()
        {
        }

        public virtual bool FireCommonDelaysTogether
        {
            set { _Calculator.FireCommonDelaysTogether = value; }
        }

        public virtual void DoCalculation(List<string> problems)
        {
            // determine if we are using nominal times only
            bool useNomitiesOnly = AppUtils.UserData.asBool("SPDesignData/UseNomTimesOnly", false);

            #region Add Events
            // clear the collection of events
            _Calculator.Clear();

            // add a event for each mikrosplit seperately

            // Get nodes
            foreach (BaseNode aNode in _Blast.Nodes)
            {
                if (aNode is BaseHole)
                {
                    SPTHole iHole = aNode as SPTHole;

                    // clear the iHole Break/Cut stats.
                    if (!iHole.ContainsEdev())
                        iHole.ClearEdev();


                    T3DVector ichStartPt;
                    Galmevo.CommonDesign.Classes.ChargeInfo ichStart;
                    if (iHole.HasInHoleFiringEvent()
                               && iHole.GetFiringCharge(out ichStartPt, out ichStart))
                    {
                        // check if it's a board cut, so showing assigned delay
                        if (iHole.EdevMajor > -1)
                        {
                            _Calculator.AddEvent(ichStartPt.X, ichStartPt.Y, ichStart.NomTime, iHole.EdevMajor, iHole);
                        }
                        else
                        {
                            // Check for detonator in selector
                            int holeDelay = -1;
                            // A selector detonator on the first initiation point gives the delay
                            // number, rounded to a whole number. If there is none, -1 marks the
                            // in-hole time as the fallback.
                            if (iHole.HasInHoleFiringEvent() && iHole.Loading.NumInitPoints > 0)
                            {
                                if(iHole.Loading.InitPoints[0].Selector != null)
                                {
                                    holeDelay = Convert.ToInt32(Math.Round(iHole.Loading.InitPoints[0].Selector.NomDelay));
                                }
                            }

                            if(holeDelay != -1)
                            {
                                _Calculator.AddEvent(ichStartPt.X, ichStartPt.Y, ichStart.NomTime, holeDelay, iHole);
                            } 
                            else if (useNomitiesOnly)
                            {
                                _Calculator.AddEvent(ichStartPt.X, ichStartPt.Y, ichStart.NomTime, Convert.ToInt32(Math.Round(ichStart.NomInholeTime)), iHole);
                            }
                            else
                            {
                                // Only the event time changes between nominal and mean; the delay
                                // number is the rounded nominal in-hole time in both cases.
                                _Calculator.AddEvent(ichStartPt.X, ichStartPt.Y, ichStart.MeanTime, Convert.ToInt32(Math.Round(ichStart.NomInholeTime)), iHole);
                            }
                        }

                    }

                }
            }
            #endregion Add Events
            _Calculator.RunComplete();
        }

        /// <summary>
        /// Recalculated only when timing is invalidated.
        /// </summary>
        public void Update(IInvalidationSet mask, List<string> problems)
        {
            if (mask.IsInvalid(SPInvalidationSet.INVLD_TIMING))
                DoCalculation(problems);
        }

        public IEntityOwner Owner
        {
            get { return _Blast; }
            set { _Blast = (SPTBlast)value; }
        }
    }


    /// An ojbect that represents a Vertex for the Breakout system.
    public class BreakoutVertex : ICloneable
    {
        public double x, y, z;
        public double t;
        public Object _data;

        public BreakoutVertex()
        {

        }

        public BreakoutVertex(double ax, double ay, double az, double atime, Object data)
        {
            x = ax;
            y = ay;
            z = az;
            t = atime;
            _data = data;
        }

        // IClonable
        private void AssignData(object data)
        {
            BreakoutVertex dataObj = data as BreakoutVertex;
            if (dataObj == null)
                throw new ArgumentException("Attempt to assign from non-BreakoutVertex object");

            x = dataObj.x;
            y = dataObj.y;
            z = dataObj.z;
            t = dataObj.t;
            _data = dataObj._data;
        }

        public object Clone()
        {
            BreakoutVertex retV = new BreakoutVertex();
            retV.AssignData(this);
            return retV;
        }
    }

    /// An object that captures a Breakout Event.
    public class BreakoutEvent
    {
        public int _DelayNum;
        public double _Area;
        public double _NominalTime;
        public List<T3DVector> _Poly = new List<T3DVector>();

        public List<BreakoutVertex> _Points = new List<BreakoutVertex>();

        public BreakoutEvent()
        {
        }

        public BreakoutEvent(double ax, double ay, double az, double atime, int delaynum, object data)
        {
            _DelayNum = delaynum;
            _Points.Clear();
            _Points.Add(new BreakoutVertex(ax, ay, az, atime, data));
            _NominalTime = atime;
        }

        // Add a common delay event.
        public void AddCommonEvent(BreakoutEvent aEvent)
        {
            // Only the first point of the merged event is copied, which matches the single point
            // that each added event holds.
            _Points.Add((BreakoutVertex)aEvent._Points[0].Clone());
        }
    }

    /// The void polygon opened up by the breakout so far.
    public class BreakoutVoidPolygon
    {
        private List<T3DVector> _Points = new List<T3DVector>();

        // empty constructor
        public BreakoutVoidPolygon()
        {
            // no need to do anything
        }

        // empty the underlying list from its data
        public void Clear()
        {
            _Points.Clear();
        }

        // Add an event's points to the void.
        public void AddPoint(BreakoutEvent aEvent)
        {
            // create a copy and add a general polyline to the existing polyline
            // this means we have all points in one polyline
            AddGeneralPoints(aEvent._Points, aEvent._Poly);

            // update the void to be the new combination of the two polylines
            _Points.Clear();
            // The event keeps its own copy of the hull polygon, and the void takes the same
            // points.
            _Points.AddRange(aEvent._Poly);
        }

        /// Copy a point list and add a general polyline to it.
        private void AddGeneralPoints(List<BreakoutVertex> points, List<T3DVector> poly)
        {
            // An event with no points leaves the void untouched and its polygon empty.
            if (points.Count == 0) return;

            // create a copy of the main void points, which is used to create the convex hull
            List<T3DVector> hullPoints = new List<T3DVector>();
            foreach (T3DVector pp in _Points)
            {
                hullPoints.Add(pp);
            }

            // add a general polyline to the list of main void points.  this general polyline
            // is what the next breakout loop will be calculated from
            foreach (BreakoutVertex pp in points)
            {
                hullPoints.Add(new T3DVector(pp.x, pp.y, pp.z));
            }

            // get the convex hull for this new combination. 
            global::SPTunnels.Classes.GeometricCalculations.CreateConvexHull(hullPoints, poly);
        }

        // return the area of the undelying polygon
        public double Area()
        {
            return EVGeometricAlgor.Get2DArea(_Points);
        }
    }

    /// A calculator for Breakout calculations.
    public class SPTBreakoutCalculator
    {
        private bool _Complete;
        private bool _Sorted;
        private int _Index;
        private double _MinArea;
        private double _MaxArea;

        private readonly List<BreakoutEvent> _Events = new List<BreakoutEvent>();
        private readonly BreakoutVoidPolygon _Void = new BreakoutVoidPolygon();

        public List<BreakoutEvent> Events
        {
            get
            {
                return _Events;
            }
        }

        private bool _FireCommonDelaysTogether;

        public bool FireCommonDelaysTogether
        {
            get { return _FireCommonDelaysTogether; }
            set { _FireCommonDelaysTogether = value; }
        }


        // compare event1's time with event2's time.
        private int TimeSort(BreakoutEvent event1, BreakoutEvent event2)
        {
            if (event1._Points[0].t < event2._Points[0].t)
            {
                return -1;
            }
            else if (event1._Points[0].t > event2._Points[0].t)
            {
                return 1;
            }
            return 0;
        }

        /// compare event1's delay num with event2's delay num
        private int DelayNumSort(BreakoutEvent event1, BreakoutEvent event2)
        {
            if (event1._DelayNum < event2._DelayNum)
            {
                return -1;
            }
            else if (event1._DelayNum > event2._DelayNum)
            {
                return 1;
            }
            return 0;
        }

        // Start the calculation.
        // At the end of the list we will actually be complete.
        private void Start()
        {
            _Index = 0;
            if (!_Sorted)
            {
                if (_FireCommonDelaysTogether)
                {
                    _Events.Sort(DelayNumSort);
                }
                else
                {
                    _Events.Sort(TimeSort);
                }
            }
            _Sorted = true;

            if (_FireCommonDelaysTogether)
            {
                // Grouping needs the list sorted by delay number, so that equal delays sit next to
                // each other.
                GroupCommonDelays();
            }

            _Complete = _Index > (_Events.Count - 1);
        }

        // make sure common delays are grouped together seamlessly.
        private void GroupCommonDelays()
        {
            if (_Events.Count <= 1) return;

            int i = 0;
            // The index does not advance after a merge, so three or more equal delays all fold
            // into the first event.
            while (i <= _Events.Count - 2)
            {
                if (DelayNumSort(_Events[i], _Events[i + 1]) == 0)
                {
                    // add the point of _Events[i+1] to _Events[i]
                    _Events[i].AddCommonEvent(_Events[i + 1]);
                    // remove _Events[i+1]
                    _Events.RemoveAt(i + 1);
                }
                else
                {
                    // if we have a common delay, the continue to the next point
                    // otherwise it's different.
                    i++;
                }
            }
        }

        /// Clear the events and the void.
        public void Clear()
        {
            _Events.Clear();
            _Void.Clear();
            // The area range starts inverted, so the first event sets both ends.
            _MinArea = Double.MaxValue;
            _MaxArea = Double.MinValue;
        }

        /// Add a generic event.
        public void AddEvent(double x, double y, double t, int delaynum, Object payload)
        {
            _Events.Add(new BreakoutEvent(x, y, 0, t, delaynum, payload));
            _Sorted = false;
            _Complete = _Index > (_Events.Count - 1);
        }

        /// Run the breakout to completion.
        public void RunComplete()
        {
            Start();
            while (!_Complete)
            {
                NextStep();
            }
        }

        private void NextStep()
        {
            if (_Complete) return;
            BreakoutEvent aEvent = _Events[_Index];
            _Index++;

            // An event's area is how much the hull grows. The first point or two give a zero area,
            // because a hull of fewer than three points has no area.
            double oldArea = _Void.Area();
            _Void.AddPoint(aEvent);
            aEvent._Area = _Void.Area() - oldArea;
            _MinArea = Math.Min(_MinArea, aEvent._Area);
            _MaxArea = Math.Max(_MaxArea, aEvent._Area);

            _Complete = _Index > (_Events.Count - 1);
        }
    }

}
