using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Blis
{
    /// <summary>
    /// Makes the blis exchange data of a blast (written with the blast as BlisData.Xml and drawn by
    /// the image generator) from the blast's own data: the header, the holes with their design and
    /// actual collars, angles, bearings, lengths, diameters and types, the hole and material types
    /// and the firing times. Angles and bearings are written in degrees (angle from vertical).
    /// </summary>
    public class SPBlisInterface
    {
        private const double RadToDeg = 180.0 / Math.PI;

        public BlisBlastData GetData(SPBlast blast)
        {
            var data = new BlisBlastData
            {
                BlastIdentification = new BlastIdentification
                {
                    Filename = blast.FileName,
                    SPGuid = blast.BlastHeader.Guid.ToString(),
                    BlastTitle = blast.FileHeader.Title,
                    Author = blast.FileHeader.Author,
                    Description = blast.FileHeader.Description,
                    Application = blast.FileHeader.ApplicationName,
                    Version = blast.FileHeader.ApplicationVersion,
                    FiringTime = blast.BlastHeader.FiringTime?.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ"),
                },
                Holes = new BlisBlastDataHoles(),
                HoleTypes = new BlisBlastDataHoleTypes(),
                MaterialTypes = new BlisBlastDataMaterialTypes(),
                FiringTimes = new BlisBlastDataFiringTimes(),
                TieTypes = new BlisBlastDataTieTypes { Ties = new BlisTieType[0] },
                TieTable = new BlisBlastDataTieTable { Tie = new BlisTieTableType[0] },
                Annotation = new BlisBlastDataAnnotation { Text = new BlisTextItem[0] },
            };

            string[] holeTypes = blast.HoleTypeNames;
            data.HoleTypes.HoleType = holeTypes.Select((name, i) => new BlisHorizonType { Index = i, Name = name }).ToArray();
            List<string> materials = blast.SPDefaultValues.MaterialTypes ?? new List<string>();
            data.MaterialTypes.MaterialType = materials.Select((name, i) => new BlisHorizonType { Index = i, Name = name }).ToArray();

            var holes = new List<BlisHoleData>();
            var firing = new List<BlisFiringTimes>();
            foreach (SPHole hole in blast.Holes().OfType<SPHole>())
            {
                int index = holes.Count;
                T3DVector design = hole.DesignCoords ?? hole.Coords;
                var h = new BlisHoleData
                {
                    Index = index,
                    Guid = hole.Guid.ToString(),
                    HoleId = hole.HoleID,
                    Domain = hole.HoleType,
                    MaterialType = hole.MaterialType,
                    DesignCoordinates = Coordinates(design),
                    DesignLength = hole.DesignLength ?? hole.Length,
                    DesignAngle = (hole.DesignAngle ?? hole.Angle) * RadToDeg,
                    DesignBearing = (hole.DesignBearing ?? hole.Bearing) * RadToDeg,
                    Diameter = hole.Diameter,
                    Comment = hole.Comment,
                };
                T3DVector actual = hole.GetActualCoords();
                if (actual != null)
                    h.ActualCoordinates = Coordinates(actual);
                double? length = hole.ActualLength;
                if (length.HasValue)
                {
                    h.ActualLength = length.Value;
                    h.ActualLengthSpecified = true;
                }
                double? angle = hole.GetActualAngle();
                if (angle.HasValue)
                {
                    h.ActualAngle = angle.Value * RadToDeg;
                    h.ActualAngleSpecified = true;
                }
                double? bearing = hole.GetActualBearing();
                if (bearing.HasValue)
                {
                    h.ActualBearing = bearing.Value * RadToDeg;
                    h.ActualBearingSpecified = true;
                }
                // A hole with no timing yet has a negative first firing time.
                if (hole.FirstFiringTime >= 0)
                {
                    h.FiringTime = hole.FirstFiringTime;
                    h.FiringTimeSpecified = true;
                    firing.Add(new BlisFiringTimes { HoleIndex = index, FiringTime = hole.FirstFiringTime });
                }
                holes.Add(h);
            }
            data.Holes.Hole = holes.ToArray();
            data.FiringTimes.FiringTime = firing.ToArray();
            return data;
        }

        private static BlisCoordinates Coordinates(T3DVector p)
        {
            return new BlisCoordinates { X = p.X, Y = p.Y, Z = p.Z };
        }
    }
}
