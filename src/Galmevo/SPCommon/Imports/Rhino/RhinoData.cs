using System;
using System.IO;
using System.Linq;
using System.Xml;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon.Imports.Rhino
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class RhinoData
    {
        private RhinoDataHoles holesField;

        private RhinoDataSurfaces surfacesField;

        public RhinoDataHoles Holes
        {
            get
            {
                return this.holesField;
            }
            set
            {
                this.holesField = value;
            }
        }

        public RhinoDataSurfaces Surfaces
        {
            get
            {
                return this.surfacesField;
            }
            set
            {
                this.surfacesField = value;
            }
        }

        public static RhinoData FromFile(string filePath)
        {
            try
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(RhinoData));
                using (StreamReader reader = new StreamReader(filePath))
                using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                {
                    RhinoData retVal = (RhinoData)serializer.Deserialize(xmlReader);
                    reader.Close();
                    return retVal;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static SPHole AddOrUpdateHoleToBlast(SPBlast blast, RhinoHole hole, HoleDesignData holeData, ImportOptions importOptions)
        {
            var existingHole = blast.FindHoleByID(hole.HoleID) as SPHole;
            if (existingHole != null)
            {
                UpdateHole(existingHole, hole, importOptions);
                return null;
            }
            else
            {
                return AddHoleToBlast(blast, hole, holeData, importOptions);
            }
        }

        public static SPHole AddHoleToBlast(SPBlast blast, RhinoHole hole, HoleDesignData holeData, ImportOptions importOptions)
        {
            var holeDefaults = (HoleDesignData) holeData.Clone();

            if (importOptions.HasFlag(ImportOptions.Diameter) && hole.DiameterSpecified && hole.Diameter > 0)
                holeDefaults.DrillDiameter = hole.Diameter.Value * 1000;

            SPHole newHole;
            if (hole.Toe == null)
            {
                if(hole.Angle != null) holeDefaults.Angle = hole.Angle.Value;
                if(hole.Bearing != null) holeDefaults.Bearing = hole.Bearing.Value;
                if(hole.DrillDepth != null) holeDefaults.Length = hole.DrillDepth.Value;
                
                newHole = SPHole.AddHole(blast, FromCoordinate(hole.Collar), holeDefaults, Guid.NewGuid(), false);
                newHole.EnterUpdatedMode(true);
                newHole.HoleID = hole.HoleID;
                newHole.DrilledAngle = hole.Angle;
                newHole.DrilledBearing = hole.Bearing;
                newHole.DrilledLength = hole.DrillDepth;
            }
            else
            {
                newHole = SPHole.AddHole(blast, FromCoordinate(hole.Collar), FromCoordinate(hole.Toe), holeData, Guid.NewGuid());
                newHole.EnterUpdatedMode(true);
                newHole.HoleID = hole.HoleID;
                newHole.DrilledToe = FromCoordinate(hole.Toe);
            }

            if (importOptions.HasFlag(ImportOptions.Diameter) && hole.DiameterSpecified && hole.Diameter > 0)
                newHole.DrilledDiameter = hole.Diameter.Value * 1000;  

            if (importOptions.HasFlag(ImportOptions.ProfileData)) AddProfileData(newHole, hole);

            newHole.UpdateBestAvailableData(false, false);
            newHole.MakeSnapshot(HoleUpdateSource.Import, null, null, null, true);

            return newHole;
        }

        public static void UpdateHole(SPHole spHole, RhinoHole hole, ImportOptions importOptions)
        {
            (spHole.Owner as SPBlast).UndoManager.MarkForEditUndo(spHole);
            spHole.EnterUpdatedMode(true);
            if (importOptions.HasFlag(ImportOptions.Collar)) spHole.DrilledCoords = FromCoordinate(hole.Collar);
            if (importOptions.HasFlag(ImportOptions.Diameter) && hole.DiameterSpecified && hole.Diameter > 0)
            {
                spHole.DrilledDiameter = hole.Diameter.Value * 1000;
                spHole.Diameter = spHole.MeasuredDiameter.Value;
            }
            if (importOptions.HasFlag(ImportOptions.Track))
            {
                if (hole.Toe == null)
                {
                    if (hole.Angle > -900) spHole.DrilledAngle = hole.Angle;
                    if (hole.Bearing > -900) spHole.DrilledBearing = hole.Bearing;
                    if (hole.DrillDepth > 0) spHole.DrilledLength = hole.DrillDepth;
                }
                else
                {
                    T3DVector calcVector = FromCoordinate(hole.Toe) - spHole.DrilledCoords;
                    spHole.DrilledBearing = (calcVector.HorzAngle() + (2 * Math.PI)) % (2 * Math.PI);
                    spHole.DrilledAngle = Math.PI - calcVector.VertAngle();
                    spHole.DrilledLength = calcVector.Magnitude();
                }

                spHole.UpdateBestAvailableData(false, false);
                spHole.SliceDir = spHole.Bearing;
            }
            if(importOptions.HasFlag(ImportOptions.ProfileData)) AddProfileData(spHole, hole);

            spHole.MakeSnapshot(HoleUpdateSource.Import, null, null, null, true);
            spHole.InvalidateDisplay();
            spHole.InvalidateCalculations();
        }

        private static void AddProfileData(SPHole spHole, RhinoHole hole)
        {
            if(spHole.GammaLog == null) spHole.SPGammaLog = new SPGammaLog();
            foreach (RhinoProfileData t in hole.ProfileData?.Profile ?? new RhinoProfileData[0])
            {
                var logData = spHole.SPGammaLog.FindByName(t.TraceName);
                if (logData == null)
                {
                    logData = new HoleLogData(t.TraceName, SPGammaLog.GammaLogDataSource.RHINO);
                    spHole.SPGammaLog.LogData.Add(logData);
                }
                else
                {
                    logData.Data.Clear();
                }
                logData.Data.AddRange(t.Profile.Point.Where(x => x.ProfileValue.HasValue).Select(x => new HoleLogDataItem { Depth = x.DepthDownHole, Value = x.ProfileValue.Value }));
                logData.SetRanges();
            }
        }

        public static bool IsValid(RhinoHole hole)
        {
            bool IsValidNumber(double num) => !double.IsInfinity(num) && !double.IsNaN(num);

            if (string.IsNullOrEmpty(hole.HoleID)) return false;
            if (hole.Collar == null) return false;
            if (hole.Collar == null || !IsValidNumber(hole.Collar.Easting) ||
                !IsValidNumber(hole.Collar.Northing) || !IsValidNumber(hole.Collar.Elevation)) return false;
            if (hole.Toe == null && (!hole.AngleSpecified || !hole.BearingSpecified || !hole.DrillDepthSpecified)) return false;

            return true;
        }

        public static T3DVector FromCoordinate(RhinoCoordinate coord)
        {
            return new T3DVector(coord.Easting, coord.Northing, coord.Elevation);
        }

        [Flags]
        public enum ImportOptions
        {
            None = 0,
            Collar = 1,
            Track = 1 << 1,
            Diameter = 1 << 2,
            ProfileData = 1 << 3,
            Intercepts = 1 << 4,
            Surfaces = 1 << 5,
        }

        public static string HoleDetails(RhinoHole hole)
        {
            return $"Profiles: {string.Join(",", hole.ProfileData.Profile.Select(x => ProfileDetails(x)))}";
        }

        public static string ProfileDetails(RhinoProfileData data)
        {
            return $"{data.TraceName} ({data.Profile.Point.Length})";
        }

        public static bool AddSurface(SPBlast blast, RhinoSurface rhinoSurface)
        {
            var surface = rhinoSurface.Points.Point.Select(x => FromCoordinate(x)).ToList();
            if (surface.Count == 0) return false;
            var importLayerGroup = blast.LayerManager.EnsureGroupExists(101, StrResources.stImportLayerGroupName, 800);
            var layerName = EVDxfHelper.DecodeSpaces(rhinoSurface.Name.Trim());
            if (layerName == "") layerName = surface.Count.ToString();
            var layer = blast.LayerManager.LayerByName(layerName);
            if (layer == null)
            {
                layer = importLayerGroup.CreateLayer(0, layerName);
                layer.LineStyle = 0;
                layer.PointStyle = 0;
                layer.BrushStyle = BaseLayer.LayerBrushStyle.Solid;
                layer.InFillPolygons = true;
                layer.ShowLabels = false;
            }
            var sp = new SPSurfaceClass(layer);
            sp.CreateSurfaceFromPoints(surface);
            sp.IDString = rhinoSurface.Name;
            blast.AddEntity(sp, false);
            blast.UndoManager.MarkForAddUndo(sp);
            return true;
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class RhinoDataHoles
    {
        private RhinoHole[] holeField;

        [System.Xml.Serialization.XmlElementAttribute("Hole")]
        public RhinoHole[] Hole
        {
            get
            {
                return this.holeField;
            }
            set
            {
                this.holeField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class RhinoDataSurfaces
    {
        private RhinoSurface[] surfaceField;

        [System.Xml.Serialization.XmlElementAttribute("Surface")]
        public RhinoSurface[] Surface
        {
            get
            {
                return this.surfaceField;
            }
            set
            {
                this.surfaceField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RhinoSurface
    {
        private string nameField;

        private RhinoSurfacePoints pointsField;

        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public RhinoSurfacePoints Points
        {
            get
            {
                return this.pointsField;
            }
            set
            {
                this.pointsField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class RhinoSurfacePoints
    {
        private RhinoCoordinate[] pointField;

        [System.Xml.Serialization.XmlElementAttribute("Point")]
        public RhinoCoordinate[] Point
        {
            get
            {
                return this.pointField;
            }
            set
            {
                this.pointField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class RhinoHoleIntercepts
    {
        private RhinoStrataIntercept[] interceptField;

        [System.Xml.Serialization.XmlElementAttribute("Intercept")]
        public RhinoStrataIntercept[] Intercept
        {
            get
            {
                return this.interceptField;
            }
            set
            {
                this.interceptField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class RhinoHoleProfileData
    {
        private RhinoProfileData[] profileField;

        [System.Xml.Serialization.XmlElementAttribute("Profile")]
        public RhinoProfileData[] Profile
        {
            get
            {
                return this.profileField;
            }
            set
            {
                this.profileField = value;
            }
        }
    }
}
