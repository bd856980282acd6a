/*
 * Models a geological profile as an ordered stack of layers, top first, under a dip angle held in
 * radians. GeologyStrata owns the layer list, and each GeologyLayer keeps a reference back to it.
 * Editing a layer's thickness or depth calls back into the strata, which walks the whole list to
 * recompute every layer's cumulative position, depth and 1-based number. Positions are measured
 * perpendicular to the dip from a top shifted by GeologyOffset, and depths are positions divided
 * by cos(dip). Depth and layer number are not serialized; they are rebuilt after XML reading, undo
 * assignment and cloning.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Galmevo.RMLibrary;
using QuateLio;
using Calnoza.Utils.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using Calnoza.Utils;
using static QuateLio.UndoOperation;
using static QuateLio.UndoManager;

namespace Galmevo.CommonDesign
{
    [XSerializableAttribute]
    public class GeologyLayer : IXmlSerializable, ICloneable, IComparable, IUndoDataObject, IParentLinked
    {
        RMRockClass _Rock;
        bool _DMCUseBonds;
        /// <summary>
        /// Thickness perpendicular to the dip. SetThickness and SetDepth clamp it at zero; the
        /// strata sums these values into _Position.
        /// </summary>
        internal double _Thickness;
        /// <summary>
        /// Position / cos(dip), filled in by the strata. It is null when cos(dip) is below 0.001,
        /// because no finite depth can be derived then.
        /// </summary>
        internal double? _Depth;
        /// <summary>
        /// Bottom boundary of this layer: the sum of the thicknesses of this layer and every layer
        /// above it, minus the strata's GeologyOffset.
        /// </summary>
        internal double _Position;
        /// <summary>
        /// Owning strata. The thickness and depth setters and DisplayThickness2 dereference it, so
        /// a layer made with the parameterless constructor needs Owner set, or XML read, before
        /// those members are used.
        /// </summary>
        GeologyStrata _Strata;
        int _LayerNum;
        bool _ExcludeFromCast;

        public RMRockClass Rock
        {
            get { return _Rock; }
            set
            {
                _Rock = value;
            }
        }
        public bool DMCUseBonds
        {
            get { return _DMCUseBonds; }
            set
            {
                _DMCUseBonds = value;
            }
        }

        public double Thickness
        {
            get { return _Thickness; }
            set
            {
                SetThickness(value);
            }
        }

        public double? Depth
        {
            get
            {
                return _Depth;
            }
            set
            {
                // Assigning null throws InvalidOperationException here. SetDepth derives this
                // layer's thickness from the depth, and the strata then recomputes the depths.
                SetDepth(value.Value);
            }
        }


        /// <summary>
        /// Read-only to callers. It is written only by the strata's update passes and by XML or
        /// undo loads.
        /// </summary>
        public double Position
        {
            get { return _Position; }
        }

        public int LayerNum
        {
            get { return _LayerNum; }
            set { _LayerNum = value; }
        }


        public bool ExcludeFromCast
        {
            get { return _ExcludeFromCast; }
            set { _ExcludeFromCast = value; }
        }
        

        /// <summary>
        /// Thickness in display units. The setter converts back to internal units and goes through
        /// SetThickness, so the depths of the whole strata are recomputed.
        /// </summary>
        public double DisplayThickness
        {
            get
            {
                return UnitsMgr.Convert(_Thickness, UnitType.Length);
            }
            set
            {
                Thickness = UnitsMgr.ConvertExternal(value, UnitType.Length);
            }
        }


        /// <summary>
        /// Thickness stretched along the dip: the internal thickness divided by cos(dip), with the
        /// divisor floored at 0.001 to avoid dividing by zero. At a dip of 60° (cos 0.5), a
        /// thickness of 2 shows as 4 before unit conversion. The setter reverses this by
        /// multiplying by cos(dip).
        /// </summary>
        public  double DisplayThickness2
        {
            get
            {
                return UnitsMgr.Convert(_Thickness / Math.Max(Math.Cos(_Strata.DipAngle), 0.001), UnitType.Length);	// Design mode
            }
            set
            {
                Thickness = UnitsMgr.ConvertExternal(value, UnitType.Length) * Math.Cos(_Strata.DipAngle);	// Design mode
            }
        }

        /// <summary>
        /// Null passes through in both directions. The getter returns null for an undefined depth,
        /// and the setter ignores null instead of reaching Depth, whose setter needs a value.
        /// </summary>
        public  double? DisplayDepth
        {
            get
            {
                if (_Depth != null)
                {
                    return UnitsMgr.Convert(_Depth.Value, UnitType.Length);
                }
                return null;
            }
            set
            {
                if (value != null)
                {
                    Depth = UnitsMgr.ConvertExternal(value.Value, UnitType.Length);
                }
            }
        }


        public string DisplayRock
        {
            get
            {
                if (_Rock != null)
                {
                    return _Rock.Name;
                }
                return "";
            }
        }


        public GeologyLayer()
        {
            _Rock = null;
        }

        public GeologyLayer(GeologyStrata strata)
            : this()
        {
            _Strata = strata;
        }

        /// <summary>
        /// A null depth formats as an empty string, and the value is printed in internal units, not
        /// converted. A missing rock shows the inferred-value placeholder text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0:f1}(m) {1}", _Depth, _Rock == null ? Properties.StrResources.stInferredValuePlaceholder : _Rock.Name);
        }

        /// <summary>
        /// Works in the vertical X-Z section: each 3D point is projected by putting its Z into the
        /// 2D Y coordinate and dropping its Y. The result is 1000 when the layer has no depth, 0
        /// when the boundary and hole lines do not intersect, and otherwise the first out value of
        /// Intersection2D.
        /// </summary>
        public double Calc2DIntersection(Galmevo.WinForms.Point3D refPoint, double dip, Galmevo.WinForms.Point3D Collar, double holeAngle)
        {
            if (_Depth == null) return 1000;

            Galmevo.WinForms.Point3D tempP = new Galmevo.WinForms.Point3D();

            // convert in 2D coordinate
            tempP.X = refPoint.X;
            tempP.Y = refPoint.Z;
            tempP.Z = 0;

            // The point that FindIntermediate returns for the layer depth on this reference line
            // through refPoint anchors the boundary line.
            Galmevo.WinForms.Line3D HLine = new Galmevo.WinForms.Line3D(tempP, 1, 0, -1, 0);    // Consider only X, Z plane	

            // Define heading line, inclined down towards dip direction
            Galmevo.WinForms.Point3D midPt = HLine.FindIntermediate(_Depth.Value);
            // The boundary line through that anchor point is tilted by the dip angle.
            Galmevo.WinForms.Line3D HLine1 = new Galmevo.WinForms.Line3D(midPt, -dip - (Math.PI / 2), 0);	// 2D dip

            // Define rock boundary line - 2D                           
            tempP.X = Collar.X;
            tempP.Y = Collar.Z;
            tempP.Z = 0;
            Galmevo.WinForms.Line3D HLine2 = new Galmevo.WinForms.Line3D(tempP, Math.PI + holeAngle, 0);	// angle from positive Z axis, up or down

            Double tempD1, tempD2;
            Boolean retVal = Galmevo.WinForms.Line3D.Intersection2D(HLine2, HLine1, out tempD1, out tempD2);
            if (retVal) return tempD1;

            else return 0;
        }



        /// <summary>
        /// Clamps a negative value to zero, then has the strata recompute every layer's position
        /// and depth, because every boundary below this layer shifts.
        /// </summary>
        void SetThickness(double value)
        {
            _Thickness = value;
            if (_Thickness < 0)
            {
                _Thickness = 0;
            }
            _Strata.UpdateDepths();
        }

        /// <summary>
        /// Derives thickness from a requested depth. The layer's position is depth × cos(dip), and
        /// its thickness is that position minus the previous layer's position (or minus
        /// -GeologyOffset for the top layer), floored at zero. Example with offset 0, dip 0 and
        /// layers 2 and 3 thick: setting the second depth to 6 gives thickness 6 − 2 = 4, and
        /// positions become 2 and 6. A depth above the previous boundary gives thickness 0.
        /// </summary>
        void SetDepth(double value)
        {

            _Depth = value;
            if (_Depth < 0)
            {
                _Depth = 0;
            }
            // IndexOf returns -1 for a layer that is not in the list, and such a layer is treated
            // like the top layer.
            int index = _Strata._Layers.IndexOf(this);
            double top = index > 0 ? _Strata._Layers[index - 1]._Position : -_Strata.GeologyOffset;
            _Thickness = Math.Max(_Depth.Value * Math.Cos(_Strata.DipAngle) - top, 0);
            // Rebuilds positions and depths from thicknesses, so _Depth is overwritten with the
            // value implied by the clamped thickness.
            _Strata.UpdateThicknesses();
        }


        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Expects an XmlExtendedReader. Depth and layer number are not read here; the owning
        /// strata's ReadXml recomputes them after its layer list is loaded.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader r = reader as XmlExtendedReader;

            _Strata = (GeologyStrata)r.ReadObjectValue("Strata");
            // The resource form of the rock takes precedence. The RockClass entry is read only
            // when that resource is absent.
            RockResource res = (RockResource)r.ReadObjectValue("Rock");
            if (res != null)
            {
                _Rock = RMRockClass.FromResource(res);
            }
            _DMCUseBonds = r.ReadBool("DMCUseBonds");
            _Thickness = r.ReadDouble("Thickness");
            _Position = r.ReadDouble("Position");
            // When the entry is missing, the current field value is kept.
            _ExcludeFromCast = r.ReadBool("ExcludeFromCast", _ExcludeFromCast);

            if (res == null)
            {
                // This is for compatibility for ProSpect 3.5.2.9	//#0203
                _Rock = (RMRockClass)r.ReadObjectValue("RockClass");
            }
        }

        /// <summary>
        /// Writes the entries in the same order that ReadXml reads them.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter w = writer as XmlExtendedWriter;

            w.WriteValue("Strata", _Strata);

            // Don't write this, teh Rock property will look after it
            w.WriteValue("Rock", null);

            w.WriteValue("DMCUseBonds", _DMCUseBonds);
            w.WriteValue("Thickness", _Thickness);
            w.WriteValue("Position", _Position);

            w.WriteValue("ExcludeFromCast", _ExcludeFromCast);

            // Write this out for compatibility for ProSpect 3.5.2.9  //#0203
            w.WriteValue("RockClass", _Rock);

        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Shallow copy: the clone shares the same rock object and owning strata. It is not added
        /// to that strata's list, even though its Collection points there.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Orders layers by cumulative position, so sorting gives top-to-bottom order. Null or a
        /// non-layer compares as smaller than this layer.
        /// </summary>
        public int CompareTo(object obj)
        {
            GeologyLayer second = obj as GeologyLayer;
            if (second == null)
            {
                return 1;
            }
            return this._Position.CompareTo(second._Position);
        }

        #endregion

        #region IUndoDataObject Members

        /// <summary>
        /// The undo system sees the parent's live list; assignments to this property are ignored.
        /// </summary>
        public System.Collections.IList Collection
        {
            get { return _Strata._Layers; }
            set { }
        }

        /// <summary>
        /// Copies every data field except the owner and layer number, so the layer stays attached
        /// to its current strata. Nothing is recomputed here, and a non-layer argument is ignored.
        /// </summary>
        public void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            GeologyLayer layer = anObj as GeologyLayer;
            if (layer != null)
            {
                _DMCUseBonds = layer._DMCUseBonds;
                _Thickness = layer._Thickness;
                _Depth = layer._Depth;
                _Position = layer._Position;
                _ExcludeFromCast = layer._ExcludeFromCast;
                _Rock = layer._Rock;
            }
        }

        public void Link()
        {
        }

        public void Unlink()
        {
        }

        public void MarkEdit()
        {
        }

        public void Invalidate(UndoOperationType uType)
        {
        }

        public int UndoSize()
        {
            return 1;
        }

        #endregion

        #region IParentLinked Members

        /// <summary>
        /// Assigning anything other than a GeologyStrata sets the owner to null.
        /// </summary>
        public object Owner
        {
            get
            {
                return _Strata;
            }
            set
            {
                _Strata = value as GeologyStrata;
            }
        }

        #endregion
    }


    /// <summary>
    /// Represents a geological profile.
    /// </summary>
    [XSerializableAttribute]
    public class GeologyStrata : IXmlSerializable, ICloneable, IUndoDataObject
    {
        /// <summary>
        /// Layers in top-to-bottom order. After each update, index i holds LayerNum i + 1.
        /// </summary>
        internal List<GeologyLayer> _Layers;
        double _DipAngle; // in radian
        /// <summary>
        /// Shifts the whole stack: the top of the first layer sits at -GeologyOffset.
        /// </summary>
        double _GeologyOffset;


        public double DipAngle
        {
            get { return _DipAngle; }
            set { SetDipAngle(value); }
        }


        public double GeologyOffset
        {
            get { return _GeologyOffset; }
            set { SetStartingDepth(value); }
        }



        public int Count
        {
            get { return _Layers.Count; }
        }

        /// <summary>
        /// Returns the live list. Direct changes to it do not recompute positions or depths; only
        /// this class's methods and the layer setters do that.
        /// </summary>
        public List<GeologyLayer> Layers
        {
            get
            {
                return _Layers;
            }
        }

        // Return a layer at a give index
        public GeologyLayer this[int i]
        {
            get
            {
                return _Layers[i];
            }
        }


        public GeologyStrata()
        {
            _Layers = new List<GeologyLayer>();
            _DipAngle = 0;
        }

        /// <summary>
        /// Returns the complete height of all the layers in the boundary, taking into consideration the dip angle of the boundery.
        /// This is the height as measured in the direction along the dip of the boundery profile, not the vertical.
        /// </summary>
        public double GeologyHeight()
        {
            double height = 0;

            foreach (GeologyLayer layer in _Layers)
            {
                height = height + layer.Thickness;
            }
            return height;
        }

        /// <summary>
        /// Returns whether the indicated point lies inside this boundary.
        /// </summary>
        public bool InsideGeology(Galmevo.WinForms.Point3D testPoint, Galmevo.WinForms.Point3D crestPt)
        {
            // Projects the offset from the crest onto the dip normal, using only X and Z, so delta
            // = sin(dip)·dx − cos(dip)·dz. With dip 0, a point 3 below the crest (dz = −3) gives
            // delta 3, which is inside when the offset is 0 and the stack is at least 3 thick.
            Galmevo.WinForms.Point3D tempPt = new Galmevo.WinForms.Point3D(testPoint.X - crestPt.X, 0, testPoint.Z - crestPt.Z);

            // Vector normal to dip
            Galmevo.WinForms.Point3D N = new Galmevo.WinForms.Point3D(-Math.Sin(_DipAngle), 0, Math.Cos(_DipAngle));

            // THIS IS IS IMPORTANT NOTE, Please dont remove. 
            // The testpoint is usually a calculated rock intersection point or hole collar, 
            // if the layer's thickness = 0.0 then the rock profile will be rejected. Thus a 
            // small tolerance is added to the bottom of the geology   ------  //#016
            double delta = -N.DotProduct(tempPt);

            return ((delta >= -_GeologyOffset) && (delta <= GeologyHeight() - _GeologyOffset + 0.01));
        }

        public override string ToString()
        {
            return base.ToString();
        }

        public GeologyLayer AddLayer(int index, RMRockClass rock, double thickness)		// Design mode
        {
            GeologyLayer layer = null;
            // The index may range from 0 to Count (inserting before that layer, or appending at
            // Count) and may not exceed CDDefinitions.MAX_STRATA. A bad index, a null rock or a
            // negative thickness returns null instead of throwing.
            if (index < 0 || index > _Layers.Count || index > CDDefinitions.MAX_STRATA)
            {
                // Invalid index - adding too many strata
                return null;
            }
            if (rock == null || thickness < 0)
            {
                // Invalid parameters
                return null;
            }
            layer = new GeologyLayer(this);

            layer.Rock = rock;
            _Layers.Insert(index, layer);
            // The field is written directly, so the single UpdateDepths call after the insert
            // renumbers and repositions every layer.
            layer._Thickness = thickness;

            // Recalculate depths
            UpdateDepths();
            // Ok all done
            return layer;
        }

        public void DeleteLayer(int index)
        {
            // An out-of-range index throws from List.RemoveAt before any recompute happens.
            _Layers.RemoveAt(index);
            UpdateDepths();
        }

        public void DeleteLayer(GeologyLayer layer)
        {
            // A layer that is not in the list leaves the list unchanged, but positions are still
            // recomputed.
            _Layers.Remove(layer);
            UpdateDepths();
        }

        /// <summary>
        /// Thicknesses stay fixed while depths change with the dip. UpdateThicknesses produces the
        /// same positions, depths and numbers as UpdateDepths.
        /// </summary>
        void SetDipAngle(double dipAngle)
        {
            _DipAngle = dipAngle;
            UpdateThicknesses();
        }

        /// <summary>
        /// Changing the offset moves every boundary. With offset 1 and layers 2 and 3 thick, the
        /// positions become 1 and 4.
        /// </summary>
        void SetStartingDepth(double start)
        {
            _GeologyOffset = start;
            UpdateDepths();
        }

        /// <summary>
        /// Internal function to renumber the layers and recalculate their positions and depths.
        /// </summary>
        internal void UpdateThicknesses()
        {

            for (int ii = 0; ii < _Layers.Count; ii++)
            {
                _Layers[ii].LayerNum = ii + 1;
            }

            // The running sum starts at -offset. With dip 60° (cos 0.5), offset 0 and layers 2 and
            // 3 thick, the positions are 2 and 5 and the depths are 4 and 10.
            double depth = -_GeologyOffset;
            foreach (GeologyLayer layer in _Layers)
            {
                depth += layer.Thickness;
                layer._Position = depth;
                // A dip near 90°, or beyond where cos is negative, leaves the depth null instead
                // of dividing by a near-zero or negative value.
                if (Math.Cos(_DipAngle) < 0.001)
                {
                    layer._Depth = null;
                }
                else
                {
                    layer._Depth = layer.Position / Math.Cos(_DipAngle);
                }
            }
        }

        /// <summary>
        /// Internal function to recalculate all the layer depths from their thicknesses.
        /// </summary>
        internal void UpdateDepths()
        {
            // Same running sum as UpdateThicknesses, but numbering is done in the same pass.
            double depth = -_GeologyOffset;
            int i = 1;
            foreach (GeologyLayer layer in _Layers)
            {
                depth += layer.Thickness;
                layer._Position = depth;
                if (Math.Cos(_DipAngle) < 0.001)
                {
                    layer._Depth = null;
                }
                else
                {
                    layer._Depth = layer.Position / Math.Cos(_DipAngle);
                }
                layer.LayerNum = i;
                i++;
            }
        }

        /// <summary>
        /// Swaps the layer with the one above it. Index 0 is a no-op, and an index past the end
        /// throws. Thicknesses move with their layers, so the boundaries of the two swapped layers
        /// move while positions below the pair stay the same.
        /// </summary>
        public void MoveUp(int inx)
        {
            if (inx < 1)
            {
                return;
            }

            GeologyLayer temp = _Layers[inx];
            _Layers[inx] = _Layers[inx - 1];
            _Layers[inx - 1] = temp;
            this.UpdateDepths();

        }

        /// <summary>
        /// Swaps the layer with the one below it. The last index and anything beyond it are no-ops,
        /// while a negative index throws.
        /// </summary>
        public void MoveDown(int inx)
        {
            if (inx > _Layers.Count - 2)
            {
                return;
            }

            GeologyLayer temp = _Layers[inx];
            _Layers[inx] = _Layers[inx + 1];
            _Layers[inx + 1] = temp;
            this.UpdateDepths();
        }

        /// <summary>
        /// Saves the full geology data of this object to the specified file.
        /// </summary>
        /// <exception cref="System.IO.IOException">If the file could not be opened or written to.
        /// </exception>
        public void SaveToFile(string fileName, RMSelectorMgr mgr)
        {
            try
            {
                // FileMode.Create truncates an existing file. Any exception during opening or
                // writing is handed to CheckWritingException with the file name.
                using (System.IO.Stream s = new System.IO.FileStream(fileName, System.IO.FileMode.Create))
                {
                    SaveToStream(s, mgr);
                    s.Close();
                }
            }
            catch (Exception e)
            {
                Calnoza.WinForms.IOExceptionCheck.CheckWritingException(e, fileName);
            }
        }

        /// <summary>
        /// Saves the full geology data of this object to the specified stream.
        /// </summary>
        /// <exception cref="System.IO.IOException">If the file could not be opened or written to.
        /// </exception>
        public void SaveToStream(System.IO.Stream s, RMSelectorMgr mgr)
        {
            XmlExtendedWriter w = new XmlExtendedWriter(s, System.Text.Encoding.UTF8);
            w.XmlRootName = "GeologyStrata";
            w.Description = "A collection of geology layers, mostly used by BDA";
            w.BeginDoc();
            // The strata is written as a single value named Strata under the GeologyStrata root,
            // which is the layout LoadFromStream reads.
            w.WriteValue("Strata", this);
            w.EndDoc();
            w.Flush();
        }

        /// <summary>
        /// Loads geology data from the specified stream.  This will replace any
        /// geology data that was already loaded in this object.
        /// </summary>
        /// <exception cref="System.IO.IOException">If the file could not be opened or read.
        /// </exception>
        public void LoadFromStream(System.IO.Stream s, RMSelectorMgr mgr)
        {
            XmlExtendedReader r = new XmlExtendedReader(s);
            // Registering this assembly and the resource manager's assembly lets the reader
            // resolve the strata, layer and rock types it meets.
            r.AddDefaultClasses(this.GetType().Assembly);
            r.AddDefaultClasses(typeof(RMResourceMgr).Assembly);

            r.XmlRootName = "GeologyStrata";		// This works only for XML
            r.BeginDoc();
            GeologyStrata newStrata = (GeologyStrata)r.ReadObjectValue("Strata");
            r.EndDoc();
            // Reads into a new object and then copies its data into this instance, so references
            // already held to this strata stay valid.
            AssignData(newStrata, UndoManager.AssignDataType.Clone);
        }

        /// <summary>
        /// Loads the geology data from the specified file.  This will replace any
        /// geology data that was already loaded in this object.
        /// </summary>
        /// <exception cref="System.IO.IOException">If the file could not be opened or read.
        /// </exception>
        public void LoadFromFile(string fileName, RMSelectorMgr mgr)
        {
            try
            {
                // The file is opened read-only with read sharing, so other readers of the same
                // file are not blocked.
                using (System.IO.Stream s = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                {
                    LoadFromStream(s, mgr);
                    s.Close();
                }
            }
            catch (Exception e)
            {
                Calnoza.WinForms.IOExceptionCheck.CheckReadingException(e, fileName);
            }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader r = reader as XmlExtendedReader;
            // Layers are read before the dip and offset, and UpdateDepths then fills in the depths
            // and numbers, which are not stored.
            r.ReadList("Layers", _Layers);
            // A missing dip or offset entry defaults to 0.
            _DipAngle = r.ReadDouble("Dip", 0);
            _GeologyOffset = r.ReadDouble("GeologyOffset", 0);

            UpdateDepths();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter w = writer as XmlExtendedWriter;
            w.WriteList("Layers", _Layers);
            w.WriteValue("Dip", _DipAngle);
            w.WriteValue("GeologyOffset", _GeologyOffset);
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // Goes through AssignData, so the copy gets its own layer list built by DeepCopyList
            // with the copy as owner, unlike the shallow GeologyLayer.Clone.
            GeologyStrata copy = new GeologyStrata();
            copy.AssignData(this, UndoManager.AssignDataType.Clone);
            return copy;
        }

        #endregion

        #region IUndoDataObject Members

        public System.Collections.IList Collection
        {
            get { return null; }
            set { }
        }

        public void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            GeologyStrata strata = anObj as GeologyStrata;
            if (anObj != null)
            {
                // Replaces all layers with copies of the source's, passing this strata as their
                // owner, then renumbers and repositions them.
                _Layers.Clear();
                _DipAngle = strata._DipAngle;
                _GeologyOffset = strata._GeologyOffset;

                CalnozaUtils.DeepCopyList(_Layers, strata._Layers, this);

                UpdateDepths();
            }
        }

        public void Link()
        {
        }

        public void Unlink()
        {
        }

        public void MarkEdit()
        {
        }

        public void Invalidate(UndoOperationType uType)
        {
        }

        public int UndoSize()
        {
            return 1;
        }

        #endregion
    }
}
