/*
 * Builds a snapshot of a tunnel project for the Ncvib exchange. The snapshot holds the project
 * GUID, the tunnel centre line, the exported layers and drawing entities, and the monitor points,
 * each converted into Blis coordinate and Ncvib entity types. The static GetData and SetData each
 * create a fresh instance, so the name-to-id layer map starts empty on every call. Inside
 * PopulateData, layers must be gathered before entities, because each entity's layer id is
 * resolved through the map that GetLayers fills. SetData compares the incoming project id with
 * this project's GUID.
 */
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Galmevo.SPTunnels.NCVIB
{
    public class SPTNcvibProjectDataInterface
    {
        private SPTProject _Project = null;
        /// <summary>
        /// Maps the name of each exported layer whose ID is 0 to the negative id GetLayers gave it,
        /// so that LayerId can return the same id for that layer's entities.
        /// </summary>
        private Dictionary<string, int> _Layers = new Dictionary<string, int>();

        public SPTNcvibProjectDataInterface(SPTProject project)
        {
            _Project = project;
        }

        public static SptNcvibProjectData GetData(SPTProject spProject)
        {
            return new SPTNcvibProjectDataInterface(spProject).PopulateData();
        }

        public static void SetData(SPTProject spProject, SptNcvibProjectData data)
        {
            var interf = new SPTNcvibProjectDataInterface(spProject);

            interf.SetData(data);
        }

        private void SetData(SptNcvibProjectData data)
        {
            // The ids are compared as GUID strings; on a mismatch a message box is shown and the
            // method returns.
            if (data.ProjectId != _Project.ProjectHeader.Guid.ToString())
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(strResources.stInvalidNcvibProjectId);
                return;
            }
        }


        private SptNcvibProjectData PopulateData()
        {
            var ret = new SptNcvibProjectData();
            ret.ProjectId              = _Project.ProjectHeader.Guid.ToString();
            ret.TunnelCoordinates      = GetTunnelCoordinates();
            ret.Entities               = GetEntityOwner();
            ret.PointsOfInterest       = GetPointsOfInterest();

            return ret;
        }
        
        private NcvibPointOfInterest[] GetPointsOfInterest()
        {
            var res = new List<NcvibPointOfInterest>();

            // Each monitor point becomes a point of interest, with its ID used as the name.
            foreach (SPMonitorPointClass mp in _Project.MonitorPointsEnum)
            {
                res.Add(new NcvibPointOfInterest()
                {
                    Name = mp.ID,
                    Coords = T3DVectorToBlisCoordinate(mp.Coords)
                });
            }

            return res.ToArray();
        }

        private SptNcvibEntityOwner GetEntityOwner()
        {
            var ret = new SptNcvibEntityOwner();
            // GetLayers must run before GetEntities, because it fills _Layers, which LayerId reads
            // while the entities are converted.
            ret.Layers   = GetLayers();
            ret.Entities = GetEntities();

            return ret;
        }

        private SptNcvibEntity[] GetEntities()
        {
            var res = new List<SptNcvibEntity>();

            // Only points, circles, polylines and text are exported; entities of any other type
            // are left out of the result.
            foreach (var e in _Project.Entities())
            {
               
                if (e is PointClass)
                {
                    res.Add(PointFromClass(e as PointClass));
                }
                else if (e is CircleClass)
                {
                    res.Add(CircleFromClass(e as CircleClass));
                }
                else if (e is PolylineClass)
                {
                    res.Add(PolylineFromClass(e as PolylineClass));
                }
                else if (e is TextClass)
                {
                    res.Add(TextFromClass(e as TextClass));
                }
            }

            return res.ToArray();
        }

        private SptNcvibLayer[] GetLayers()
        {
            // Synthetic ids count down from -1; for example, the first and second exported layers
            // with ID 0 receive -1 and -2.
            int layerId = -1;

            var res = new List<SptNcvibLayer>();

            var layers = _Project.LayerManager as BaseLayerManager;
            foreach(var l in layers.EnumerateLayers())
            {
                // Layers with no content are not exported, and so never enter _Layers.
                if (l.Count == 0) continue;

                int thisId = l.ID;
                // A layer whose ID is 0 takes the next synthetic id, recorded by name so its
                // entities can be matched to it later.
                if(thisId == 0)
                {
                    thisId = layerId;
                    layerId--;

                    _Layers.Add(l.Name, thisId);
                }

                res.Add(new SptNcvibLayer()
                {
                    Id = thisId,
                    Name = l.Name,
                    Colour = l.LayerColor.ToArgb()
                });
            }

            return res.ToArray();
        }

        private SptTunnelCoordinates GetTunnelCoordinates()
        {
            var ret = new SptTunnelCoordinates();
            // The tunnel line is always exported as an open polygon built from the project line's
            // points, in their original order.
            ret.useLocal = _Project.TunnelCoordinates.UseLocalCoordinates;
            ret.tunnelLine = new BlisPolygon();
            ret.tunnelLine.IsClosed = false;
            ret.tunnelLine.Coordinate = PolylineToBlisCoordinates(_Project.TunnelCoordinates.ProjectLine);

            return ret;
        }

        private BlisPolygon PolylineClassToBlisPolygon(PolylineClass poly)
        {
            // Only the Polygon polyline type is marked closed; every other type is sent as an open
            // line.
            return new BlisPolygon()
            {
                IsClosed = poly.PolylineType == PolylineClassType.Polygon,
                Coordinate = PolylineToBlisCoordinates(poly.CoordsList)
            };
        }

        private BlisCoordinates T3DVectorToBlisCoordinate (T3DVector p)
        {
           return new BlisCoordinates()
            {
                X = p.X,
                Y = p.Y,
                Z = p.Z
            };

        }

        private BlisCoordinates[] PolylineToBlisCoordinates(IEnumerable<T3DVector> poly)
        {
            var res = new List<BlisCoordinates>();

            foreach (var p in poly)
            {
                res.Add(T3DVectorToBlisCoordinate(p));
            }

            return res.ToArray();
        }

        private SptNcvibCircleEntity CircleFromClass(CircleClass circle)
        {
            var ret = new SptNcvibCircleEntity();
            ret.layerId = LayerId(circle.Layer);
            ret.Coords = T3DVectorToBlisCoordinate(circle.Coords);
            ret.Radius = circle.Radius;
            return ret;
        }

        /// <summary>
        /// Returns the layer's own ID unless that ID is 0 and GetLayers gave the layer's name a
        /// synthetic id. A layer with ID 0 that is not in the map, such as one skipped as empty,
        /// keeps 0.
        /// </summary>
        private int LayerId(ILayer layer)
        {
            var id = layer.ID;
            if (id == 0 && _Layers.ContainsKey(layer.Name))
            {
                id = _Layers[layer.Name];
            }

            return id;
        }

        private SptNcvibPointEntity PointFromClass(PointClass point)
        {
            var ret = new SptNcvibPointEntity();
            ret.layerId = LayerId(point.Layer);
            ret.Coords = T3DVectorToBlisCoordinate(point.Coords);

            return ret;
        }

        private SptNcvibPolylineEntity PolylineFromClass(PolylineClass polyline)
        {
            var ret = new SptNcvibPolylineEntity();
            ret.layerId = LayerId(polyline.Layer);
            ret.Polyline = PolylineClassToBlisPolygon(polyline);

            return ret;
        }

        private SptNcvibTextEntity TextFromClass(TextClass text)
        {
            var ret = new SptNcvibTextEntity();
            ret.layerId = LayerId(text.Layer);
            ret.Coords = T3DVectorToBlisCoordinate(text.Coords);
            ret.Text = text.Text;

            return ret;
        }
    }
}
