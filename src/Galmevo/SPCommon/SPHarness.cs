/*
 * Models a harness: a named chain of connection points, stored as sub-entities, joined by wire
 * ties and with one cord resource. CreateObjects adds the points; the tie queries then scan each
 * point's forward ties and only use SPTie wires whose two nodes are connection points of this
 * harness. The same 0.1 tolerance decides whether a point lies on the harness and which connection
 * point it matches. UpdateConsumption turns the point path into cord length plus surface waste,
 * using the whole loop when the path is closed.
 */
using System;
using System.Collections.Generic;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Forms;
using static QuateLio.UndoManager;
using Galmevo.WinForms;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Group entity whose sub-entity order is the harness path; ClosedPath adds a return from the
    /// last point to the first.
    /// </summary>
    [XSerializable]
    public class SPHarness : BaseGroupEntity, ICloneable
    {
        /// <summary>
        /// Tolerance used both for distance to a wire segment and for plan distance to a connection
        /// point.
        /// </summary>
        private const double            HARNESS_DUMMY_MIN_DISTANCE = 0.1; // 10 cm

        protected string                _HarnessName;

        protected bool                  _ClosedPath;
        protected ISResource            _CordResource;

        public string                   HarnessName                { get { return _HarnessName; }      set { _HarnessName = value; } }
        public bool                     ClosedPath                 { get { return _ClosedPath; }       set { _ClosedPath = value; } }
        /// <summary>
        /// Setting the cord goes through SetCordResource, so the owning blast is told of the
        /// change; the constructor and AssignData assign the field directly and skip that
        /// notification.
        /// </summary>
        public ISResource               CordResource               { get { return _CordResource; }     set { SetCordResource(value); } }

        //------------------------------------------------------------

        public SPHarness()
        {
        }

        //--------------------------------------------------------------

        public SPHarness(string name, ISResource cordResource, bool closedLoop)
        {
            _HarnessName = name;
            _CordResource = cordResource;
            _ClosedPath = closedLoop;
        }

        //--------------------------------------------------------------

        public override bool CanGroup()
        {
            return false;
        }

        //--------------------------------------------------------------

        public void CreateObjects(List<T3DVector> coords, bool withUndo)
        {
            // Create temporary connection points
            foreach (T3DVector tpPt in coords)
            {
                SPHarnessConnectionPoint tempPt = new SPHarnessConnectionPoint();

                // Each point keeps the caller's vector as its coordinates, shares the harness
                // owner and goes on layer 32.
                tempPt.Coords = tpPt;
                tempPt.Owner = Owner;
                tempPt.Layer = Owner.LayerManager.LayerByID(32);

                StoreEntity(tempPt);

                // With undo on, each added point is recorded on its own; no transaction is opened
                // here.
                if (withUndo)
                {
                    Owner.UndoManager.MarkForAddUndo(tempPt);
                }
            }
        }

        //--------------------------------------------------------------

        public void StoreEntity(BaseEntity entity, BaseNode node1, BaseNode node2)
        {
            // Looks for node1 immediately followed by node2 in the sub-entity order and stores the
            // entity at ii + 1, between them. Example: [A, B, C] with node1 = B and node2 = C
            // stores it at index 2. If no such adjacent pair exists, it is appended.
            for (int ii = 0; ii < _SubEntities.Count - 1; ii++)
            {
                if ((_SubEntities[ii] == node1) && (_SubEntities[ii + 1] == node2))
                {
                    StoreEntity(entity, ii + 1);
                    return;
                }
            }
            StoreEntity(entity);
        }

        //--------------------------------------------------------------

        public void SetCordResource(ISResource cordRes)
        {
            // The resource is replaced and the owner notified only when there is none yet or its
            // GRID differs; assigning the same resource again does nothing.
            if (_CordResource == null || _CordResource.GetGRID() != cordRes.GetGRID())
            {
                _CordResource = cordRes;
                (Owner as SPBaseBlast).SetHarnessCordResource(this, cordRes);
            }
        }
        //--------------------------------------------------------------

        public bool IsPointOnHarness(T3DVector aPt)
        {
            foreach (BaseEntity entity in SubEntities)
            {
                if (entity is SPHarnessConnectionPoint)
                {
                    SPHarnessConnectionPoint hPt = entity as SPHarnessConnectionPoint;

                    foreach (BaseTie tie in hPt.ForwardTies)
                    {
                        // A tie counts only if it is an SPTie whose cord is of wire type, both
                        // nodes are harness connection points and its first node belongs to this
                        // harness; it is on the harness when aPt is within 0.1 of that segment.
                        if ((tie is SPTie) && (tie as SPTie).Selector.CordResource.TieType == ISResource.TTWIRE && tie.Node1 is SPHarnessConnectionPoint && tie.Node2 is SPHarnessConnectionPoint && tie.Node1.Group == this &&
                            (EVGeometricAlgor.DistancePointToLineSegment(aPt, (tie.Node1 as BasePoint).Coords, (tie.Node2 as BasePoint).Coords) <
                                HARNESS_DUMMY_MIN_DISTANCE))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        //--------------------------------------------------------------

        public bool FindClosestPointOnHarness(T3DVector aPoint, T3DVector ClosePt, out SPTie oldTie)
        {
            // Searches every qualifying wire tie, with no distance limit, and keeps the one with
            // the nearest point to aPoint.
            oldTie = null;

            T3DVector tmpPt = new T3DVector();

            double MinDist = double.MaxValue;

            foreach (BaseEntity entity in SubEntities)
            {
                if (entity is SPHarnessConnectionPoint)
                {
                    SPHarnessConnectionPoint hPt = entity as SPHarnessConnectionPoint;

                    foreach (BaseTie tie in hPt.ForwardTies)
                    {
                        if ((tie is SPTie) && (tie as SPTie).Selector.CordResource.TieType == ISResource.TTWIRE && tie.Node1 is SPHarnessConnectionPoint && tie.Node2 is SPHarnessConnectionPoint && tie.Node1.Group == this)
                        {
                            double tDist = EVGeometricAlgor.FindClosestApproachSegment(aPoint, (tie.Node1 as BasePoint).Coords, (tie.Node2 as BasePoint).Coords, tmpPt);

                            if (tDist < MinDist)
                            {
                                MinDist = tDist;
                                // ClosePt belongs to the caller and is overwritten with the best
                                // point found so far.
                                ClosePt.AssignData(tmpPt);
                                oldTie = tie as SPTie;
                            }
                        }
                    }
                }
            }

            // False only when no qualifying tie exists; ClosePt is then left as passed in.
            return oldTie != null;
        }

        //--------------------------------------------------------------

        public SPHarnessConnectionPoint GetNearestConnectionPt(T3DVector closePt)
        {
            foreach (BaseEntity entity in SubEntities)
            {
                // Returns the first connection point in sub-entity order within 0.1 in plan;
                // height is ignored, and a later, closer point is never compared.
                if (entity is SPHarnessConnectionPoint && EVGeometricAlgor.Distance2D((entity as SPHarnessConnectionPoint).Coords, closePt) < HARNESS_DUMMY_MIN_DISTANCE)
                {
                    return entity as SPHarnessConnectionPoint;
                }
            }
            return null;
        }

        //--------------------------------------------------------------
        // IViewObject interface

        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            return frmEditHarnessDlg.Execute(AppUtils.MainForm, Owner, group, true);
        }

        //------------------------------------------

        public override IViewObject GetViewObject(IDataView viewer)
        {
            if (viewer is EVOpenGLControl)
                return new SPHarnessViewObj(this, viewer);

            return null;
        }

        //------------------------------------------

        public override void PrintRender(System.Drawing.Graphics gr, System.Drawing.Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
        }

        //--------------------------------------------------------------

        public override void ReadXml(System.Xml.XmlReader reader)
        {
            base.ReadXml(reader);

            XmlExtendedReader xmlReader = reader as XmlExtendedReader;

            // Harness fields sit inside a "Harness" wrapper; reading must open and close it in the
            // same order WriteXml writes it.
            xmlReader.ReadWrapper();

            _HarnessName = xmlReader.ReadString("Name", "");
            _ClosedPath = xmlReader.ReadBool("ClosedPath");
            // The cord is saved as an object reference, not inline data, and read back through
            // ReadObjectValue; anything that is not an ISResource becomes null.
            _CordResource = xmlReader.ReadObjectValue("CordResource") as ISResource;

            xmlReader.EndWrapper();
        }
        //--------------------------------------------------------------

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            base.WriteXml(writer);

            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;

            xmlWriter.WriteWrapper("Harness");

            xmlWriter.WriteValue("Name",       _HarnessName);
            xmlWriter.WriteValue("ClosedPath", _ClosedPath);

            xmlWriter.WriteObjectRef("CordResource", _CordResource);

            xmlWriter.EndWrapper();
       }

        //------------------------------------------------------------------------------

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            // Non-harness input throws before any base data is assigned.
            SPHarness harness = anObj as SPHarness;

            if (harness == null)
            {
                throw new ArgumentException("AssignData anObj is not a SPHarness");
            }

            base.AssignData(anObj, assignType);

            _HarnessName  = harness._HarnessName;
            // The cord resource reference is taken from the source as is.
            _CordResource = harness._CordResource;
            _ClosedPath   = harness._ClosedPath;
        }

        //--------------------------------------------------------------

        object ICloneable.Clone()
        {
            SPHarness retVal = new SPHarness();

            // The copy is made through AssignData with the Clone mode, so the base group handling
            // decides how sub-entities are carried over.
            retVal.AssignData(this, AssignDataType.Clone);

            return retVal;
        }

        //------------------------------------------------------
        public virtual void UpdateConsumption(RMConsumption consumption)
        {
            // Only connection points add to the path, in sub-entity order; ties and other
            // sub-entities are skipped.
            List<T3DVector> aCoords = new List<T3DVector>();
            foreach (BaseEntity entity in SubEntities)
            {
                if (entity is SPHarnessConnectionPoint)
                {
                    aCoords.Add((entity as SPHarnessConnectionPoint).Coords);
                }
            }

            // Closed harnesses use the perimeter routine over the points; open ones use their
            // summed 3D length. Example: open points (0,0,0) and (3,4,0) give length 5.
            double aLength = _ClosedPath ? EVGeometricAlgor.Get3DPerimeter(aCoords) : EVGeometricAlgor.Get3DLength(aCoords);
            // Length is scaled up by the design's surface waste percentage: length 5 with 10%
            // waste records 5.5 of the cord resource.
            consumption.Add(_CordResource, aLength * (1.0 + BlastContext.Context.BaseDesignData.SurfaceWastePC/100.0), RMConsumptionType.ISLength, false, 0);
        }
    }
}
