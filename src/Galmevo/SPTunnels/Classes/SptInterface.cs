/*
 * Moves selected tunnel holes to and from an XML exchange file with the u2t extension.
 * ExportSPTHoles wraps the blast's selected SPTHole entries in a Spu2SptOwner, mapping each collar
 * and toe through the inverse of the blast's LastSpuTransform, and writes that as the root.
 * ImportSPUHoles reads the root, passing CheckAssemblyForLoad to the reader as an assembly filter.
 * It then lets ProcessImport build a transform from the hole positions and add one SPTHole per
 * record inside a single undo transaction. The transform left on the owner is stored on the blast
 * as LastSpuTransform, and the next export uses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galmevo.SPTunnels.Entities;
using Galmevo.EVLibrary;
using System.Xml;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using Galmevo.SPTunnels.Properties;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;
using System.IO;
using Galmevo.SPCommon;

namespace Galmevo.SPTunnels.Classes
{
    public class SptInterface
    {
        public static string SPU2SPT_EXTENSION = "u2t";
        /// <summary>
        /// Static fields initialise in textual order, so SPU2SPT_EXTENSION is already set here and
        /// the pattern becomes "*.u2t".
        /// </summary>
        public static string SPU2SPT_EXTENSION_FILTER = "*."+ SPU2SPT_EXTENSION;

        public static void ExportSPTHoles(String filename, SPTBlast blast)
        {
            // Only selected entities that are SPTHole are written; when LastSpuTransform is null,
            // the coordinates are written unchanged.
            Spu2SptOwner data = Spu2SptOwner.FromSptHoles( blast.Selected().OfType<SPTHole>(), blast.LastSpuTransform);
            
            using (XmlExtendedWriter dataWriter = new XmlExtendedWriter(filename, Encoding.UTF8))
            {
                dataWriter.WriteRoot(data);
                dataWriter.Flush();
            }
        }

        public static void ImportSPUHoles(String filename, SPTBlast blast)
        {
            using (FileStream str = new FileStream(filename, FileMode.Open))
            {
                XmlExtendedReader reader = new XmlExtendedReader(str);
                reader.AddDefaultClasses(CheckAssemblyForLoad);
                Spu2SptOwner data = new Spu2SptOwner();
                reader.ReadRoot(data);
                // The file is closed as soon as the data is read, before the import changes the
                // blast; disposing the stream again at the end of the using block has no further
                // effect.
                reader.Close();
                str.Close();
                
                // All holes added by ProcessImport fall within one undo transaction, so one undo
                // step covers the whole import.
                blast.UndoManager.BeginTransaction(strResources.stImportSpuHoles);
                data.ProcessImport(blast);
                blast.UndoManager.CommitTransaction();
                // Keeps the transform that ProcessImport built, or the one read from the file when
                // there were no records, so a later export maps holes back into that frame.
                blast.LastSpuTransform = data._Transform;
            }
            // Invalidation and view refresh run once after the whole import rather than once per
            // hole.
            blast.Invalidate(SPInvalidationSet.INVLD_ALL);
            blast.RefreshViews();
        }

        /// <summary>
        /// Takes the simple name before the first comma of the full name and lowercases it. It
        /// accepts the name if it contains one of three words or equals one of five exact names;
        /// for example, an assembly named SPCommon gives "spcommon" and passes the exact test.
        /// </summary>
        public static bool CheckAssemblyForLoad(System.Reflection.Assembly asm)
        {
            string[] splitname = asm.FullName.Split(',');
            string oName = splitname[0].ToLower();
            return (oName.Contains("shotplus") ||
                    oName.Contains("calnoza") ||
                    oName.Contains("galmevo") ||
                    (oName == "rmlibrary") ||
                    (oName == "evlibrary") ||
                    (oName == "commondesign") ||
                    (oName == "sptunnels") ||
                    (oName == "spcommon"));
        }
    }

    /// <summary>
    /// One hole record in the exchange file: its identifier, collar and toe points, diameter, type
    /// code and delay time.
    /// </summary>
    [XSerializable]
    public class Spu2SptHole : IXmlSerializable
    {
        public string HoleID { get; set; }
        public T3DVector Coords { get; set; }
        public T3DVector ToePt { get; set; }
        public double Diameter { get; set; }
        public int HoleType { get; set; }
        public double DelayTime { get; set; }
        public Spu2SptHole()
        {
        }

        /// <summary>
        /// With a transform, collar and toe are mapped through its inverse, reversing the mapping
        /// ProcessImport applies on import; the hole's first firing time becomes DelayTime.
        /// </summary>
        public static Spu2SptHole FromSptHole(SPTHole hole, T3DTransform transform)
        {
            return new Spu2SptHole()
            {
                HoleID = hole.HoleID,
                Coords = (transform == null) ? hole.Coords : transform.Invert(hole.Coords),
                ToePt = (transform == null) ? hole.ToePt : transform.Invert(hole.ToePt),
                Diameter = hole.Diameter,
                HoleType = hole.HoleType,
                DelayTime = hole.FirstFiringTime
            };
        }
        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The reader must be an XmlExtendedReader, since the as cast gives null for any other
        /// type; fields are read in the same order WriteXml writes them.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xReader = reader as XmlExtendedReader;
            HoleID = xReader.ReadString("HoleID");
            Coords = (T3DVector)xReader.ReadObjectValue("Coords");
            ToePt = (T3DVector)xReader.ReadObjectValue("ToePt");
            Diameter = xReader.ReadDouble("Diameter", Diameter);
            HoleType = xReader.ReadInt("HoleType", HoleType);
            DelayTime = xReader.ReadDouble("DelayTime", DelayTime);
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xWriter = writer as XmlExtendedWriter;
            xWriter.WriteValue("HoleID", HoleID);
            xWriter.WriteValue("Coords", Coords);
            xWriter.WriteValue("ToePt", ToePt);
            xWriter.WriteValue("Diameter", Diameter);
            xWriter.WriteValue("HoleType", HoleType);
            xWriter.WriteValue("DelayTime", DelayTime);
        }
        #endregion
    }

    /// <summary>
    /// Root of the exchange file: the list of hole records plus the transform written with them.
    /// </summary>
    [XSerializable]
    public class Spu2SptOwner : IXmlSerializable
    {
        public List<Spu2SptHole> Holes = new List<Spu2SptHole>();
        public T3DTransform _Transform = new T3DTransform();    //Make public for dataReader

        public Spu2SptOwner()
        {
        }

        /// <summary>
        /// Builds a transform from file coordinates into the blast from the collar points, then
        /// adds one hole per record with the record's type, ID and diameter, and optional timing.
        /// </summary>
        public void ProcessImport(SPTBlast blast)
        {
            // With no records, nothing is added and MaxDrillLength is left unchanged.
            if (Holes.Count == 0)
                return;
            //First define the transform from the file to the current blast, based
            //on the number of points.
            SPTHoleDesignData defaultDesign = new SPTHoleDesignData();
            // The transform read from the file may be null; the one- and two-hole cases below
            // modify it in place, so it needs an instance.
            if (_Transform == null)
                _Transform = new T3DTransform();
            if (Holes.Count == 1)
            {
                //One hole. Just make the transform a translation
                _Transform.Translate(Holes[0].Coords);
                _Transform.ReadyToUse();
            }
            else if (Holes.Count == 2)
            {
                //Two holes, make the transform a translation to the midpoint
                //  between the holes
                _Transform.Translate(T3DVector.FindIntermediate(Holes[0].Coords, Holes[1].Coords, 0.5));
                _Transform.ReadyToUse();
            }
            else
            {
                //Three or more holes, find a plane to fit to the holes and 
                //  set the rotation based on this plane.
                T3DVector orig, normal;
                EVGeometricAlgor.OrthogonalPlaneFit(Holes.Select(x => x.Coords).ToList(), out orig, out normal);

                T3DVector east = normal - orig;
                _Transform = new T3DTransform(normal, east, 
                    T3DTransform.CreateUpVector(east, normal));
                _Transform.ReadyToUse();

                //We want to ensure that holes are positioned "upwards", so make
                //sure the average toe height in the new plane isn't positive.
                if (Holes.Average(x => _Transform.Transform(x.ToePt).Z) > 0)
                {
                    //If so, change the current east to get the correct orientation
                    east = normal + orig;
                    _Transform = new T3DTransform(normal, east, 
                        T3DTransform.CreateUpVector(east, normal));
                    _Transform.ReadyToUse();
                }
            }

            // Find the default element - this makes wild guesses
            // based on the use of SPU to determine the most likely
            // explosive to use for the holes. No sense in adding detonators
            // for NONEL.
            PickList pList = BlastContext.Context.PickLists.GetPickList(
                RMPickListMgr.GetEBS + RMPickListMgr.GetNoPackages + RMPickListMgr.GetInhole,
                false, false);
            // String.Contains is case-sensitive, so only a name holding the text in exactly this
            // case matches; with no match, resource stays null.
            PickListItem firstPick = pList.Items.FirstOrDefault(x => x.Name.Contains("i-kon"));
            RMISSelector resource = (firstPick == null) ? null : BlastContext.Context.Resources.GetSelector(firstPick.XRID, true);
            // The import continues without a resource: a warning is shown and holes are added
            // without initiation points.
            if (resource == null)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(strResources.stNoIkonProductAvailable, strResources.stWarning);
            }

            //OK, we now have a transform. Now we process each hole. 
            double maxLength = 0;
            foreach (Spu2SptHole hole in Holes)
            {
                // Collar and toe are mapped into blast coordinates; each hole gets the default
                // design data and a new Guid.
                SPTHole newHole = SPTHole.AddHoleCollarKnown(blast,
                    _Transform.Transform(hole.Coords),
                    _Transform.Transform(hole.ToePt),
                    defaultDesign,
                    Guid.NewGuid());
                newHole.HoleType = hole.HoleType;
                newHole.HoleID = hole.HoleID;
                newHole.Diameter = hole.Diameter;
                // The loading diameter is kept equal to the hole diameter.
                newHole.Loading.Diameter = hole.Diameter;
                //Firing time for hole
                if (resource != null && hole.DelayTime < ISResource.EBS_UNDEF_TIME)
                {
                    //Create an initiation point.
                    InitiationPoint ip = new InitiationPoint(
                        newHole.Loading,
                        resource);
                    // Reached only when a resource exists and DelayTime is below EBS_UNDEF_TIME;
                    // the point sits at the hole's full length, and the delay becomes the program
                    // time of both the point and the hole and also the hole's mean time.
                    ip.Depth = newHole.Length;
                    ip.ProgramTime = hole.DelayTime;
                    newHole.ProgramTime = hole.DelayTime;
                    newHole.MeanTime = hole.DelayTime;
                    newHole.Loading.AddInitPt(ip, 0);
                    newHole.InvalidateCalculations();
                }
                // Tracks the longest hole added, for the limit set after the loop.
                maxLength = Math.Max(maxLength, newHole.Length);
            }
            // Leaves a tenth of headroom; for example, a longest new hole of 4.0 gives 4.4.
            blast.BlastHeader.MaxDrillLength = maxLength * 1.1;
        }

        /// <summary>
        /// The transform applied to every hole is also stored on the owner, so it is written with
        /// the file; a null transform exports blast coordinates as they are.
        /// </summary>
        public static Spu2SptOwner FromSptHoles(IEnumerable<SPTHole> holes, T3DTransform transform)
        {
            Spu2SptOwner owner = new Spu2SptOwner();
            owner._Transform = transform;
            owner.Holes.AddRange(holes.Select( x=> Spu2SptHole.FromSptHole(x, transform)));
            return owner;
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the list and then the transform, in the order WriteXml writes them; a null
        /// transform is replaced later in ProcessImport.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xReader = reader as XmlExtendedReader;
            xReader.ReadList("Holes", Holes);
            _Transform = (T3DTransform)xReader.ReadObjectValue("Transform");
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xWriter = writer as XmlExtendedWriter;
            xWriter.WriteList("Holes", Holes);
            xWriter.WriteValue("Transform", _Transform);
        }
        #endregion
    }
}
