/*
 * Records a hole's parameters at one moment, together with its design and actual loading,
 * timestamp, design mode, the update source, the user and a bitmask of which parameters differ
 * from an earlier state. The full constructor hands the hole to the base class, takes its own
 * copies of the loadings, and computes the mask by comparing the new values against the originals
 * with per-field tolerances. Description turns that mask and the source into readable text built
 * from resource strings. The class also handles XML round-tripping, deep-ish cloning and
 * undo-style AssignData. Its ISnapshot members return fixed values or throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using Calnoza.Utils.IO;
using QuateLio;
using static QuateLio.UndoManager;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using System.Linq;

namespace Galmevo.SPCommon.HoleTracking
{
  /// <summary>
  /// Exact copy of all hole parameters at a point in time. Separated from HoleData mainly for historical reasons
  /// </summary>
  [XSerializable]
  public class HoleParamsSnapshot : BaseHoleParamsSnapshot, IXmlSerializable, ICloneable, IUndoDataObject, ISnapshot
  {
    /// <summary>
    /// Time stamp as defined in ZeroChargeHoleData.CreateSnapshot()
    /// </summary>
    public DateTime Timestamp { get; set; }

    /// <summary>
    /// The full constructor stores Updated as Actual, but ReadXml and AssignData copy whatever
    /// value they are given, so Updated can still appear here.
    /// </summary>
    public DesignModeType DesignMode { get; set; }

    /// <summary>
    /// ZeroChargeHoleData.Loading
    /// </summary>
    public HoleLoading Loading { get; set; }

    /// <summary>
    /// Bitmask of fields which have changed
    /// </summary>
    public HoleParamChangeMask ChangeMask { get; set; }

    /// <summary>
    /// Who or what initiated the change, determines description of change
    /// </summary>

    public HoleUpdateSource ChangeSource { get; set; }

    /// <summary>
    /// Used by Description: for a User edit, a non-empty value selects the extended format, and for
    /// Import it is the first format argument.
    /// </summary>
    public string ExtraText { get; set; }

    /// <summary>
    /// ReadXml replaces a missing or empty value with "Unknown". Description appends it in square
    /// brackets only when it is non-empty.
    /// </summary>
    public string Username { get; set; }

    /// <summary>
    /// Recomputed on every read from ChangeMask, ChangeSource, Username and ExtraText, so it tracks
    /// any later change to those properties.
    /// </summary>
    public string Description
    {
      get { return GetDescription(); }
    }

    /// <summary>
    /// Only Design maps to the initial label; every other mode, including Actual, gets the updated
    /// label.
    /// </summary>
    public string DesignModeStr
    {
      get { return GetDesignModeStr(); }
    }

    /// <summary>
    /// Not set in this class, not written by WriteXml and not copied by AssignData; Clone carries
    /// it over only through MemberwiseClone.
    /// </summary>
    public bool LoadingRuleValid { get; set; }
    #region Constructors

    /// <summary>
    /// Only Loading is created here, so it is never null. ActualLoading is not assigned by this
    /// constructor.
    /// </summary>
    public HoleParamsSnapshot()
    {
        Loading = new HoleLoading();
    }

    /// <summary>
    /// base(hole) receives the current values; CalculateChangeMask later compares those inherited
    /// values against originalValues.
    /// </summary>
    public HoleParamsSnapshot(IHoleParameters hole, IHoleParameters originalValues,
      DateTime timestamp, DesignModeType mode, HoleLoading loading, HoleUpdateSource source, string extra, string user, HoleLoading actualLoading)
      : base(hole)
    {
      // Both loadings are new objects owned by the snapshot, and the caller's data is moved in
      // with AssignData rather than by keeping the caller's references. A null actualLoading
      // leaves ActualLoading as a fresh object typed Actual.
      Loading = new HoleLoading();
      ActualLoading = new HoleLoading { LoadingType = HoleLoadingType.Actual };

      Timestamp = timestamp;
      DesignMode = mode;
      // Updated is folded into Actual so stored snapshots use Design or Actual only.
      if (DesignMode == DesignModeType.Updated)
        DesignMode = DesignModeType.Actual;

      Loading.AssignData(loading);
      if (actualLoading != null)
        ActualLoading.AssignData(actualLoading);

      ChangeSource = source;
      // With no original values, the mask is exactly NewHole and no field comparison is done.
      if (originalValues == null) // new hole - no orginal values
        ChangeMask = HoleParamChangeMask.NewHole;
      else
        ChangeMask = CalculateChangeMask(originalValues, loading);

      ExtraText = extra;
      Username = user;
    }

    #endregion

    public bool IsDesignMode
    {
      get { return DesignMode == DesignModeType.Design; }
    }
  
    private string GetDesignModeStr()
    {
        if (DesignMode == DesignModeType.Design)
            return StrResources.stInitial;
        else
            return StrResources.stUpdated;
    }

    /// <summary>
    /// Appends one resource string per set flag in a fixed order, then picks a sentence format by
    /// source. ToePt, Length and FirstLength have no entry here, so a mask holding only those
    /// yields an empty change list.
    /// </summary>
    private string GetDescription()
    {
      string makestr = "";
      string loadingstr = "";

      if (ChangeMask.HasFlag(HoleParamChangeMask.AmtWater))
        loadingstr = loadingstr + StrResources.stChWater;
      if (ChangeMask.HasFlag(HoleParamChangeMask.Angle))
        loadingstr = loadingstr + StrResources.stChAngle;
      if (ChangeMask.HasFlag(HoleParamChangeMask.Bearing))
        loadingstr = loadingstr + StrResources.stChBearing;
      if (ChangeMask.HasFlag(HoleParamChangeMask.Collar))
        loadingstr = loadingstr + StrResources.stChCollar;
      if (ChangeMask.HasFlag(HoleParamChangeMask.DesignLength))
        loadingstr = loadingstr + StrResources.stChDesignLength;
      if (ChangeMask.HasFlag(HoleParamChangeMask.AdjustedDesignLength))
        loadingstr = loadingstr + StrResources.stChAdjustedDesignLength;
      if (ChangeMask.HasFlag(HoleParamChangeMask.Diameter))
        loadingstr = loadingstr + StrResources.stChDiameter;
      if (ChangeMask.HasFlag(HoleParamChangeMask.DippedLength))
        loadingstr = loadingstr + StrResources.stChDipLength;
      if (ChangeMask.HasFlag(HoleParamChangeMask.DrillLength))
        loadingstr = loadingstr + StrResources.stChDrillLength;
      if (ChangeMask.HasFlag(HoleParamChangeMask.Gamma))
        loadingstr = loadingstr + StrResources.stChGammaLog;
      if (ChangeMask.HasFlag(HoleParamChangeMask.HoleType))
        loadingstr = loadingstr + StrResources.stChHoleType;
      if (ChangeMask.HasFlag(HoleParamChangeMask.Intercepts))
        loadingstr = loadingstr + StrResources.stChIntercepts;
      if (ChangeMask.HasFlag(HoleParamChangeMask.MatType))
        loadingstr = loadingstr + StrResources.stChMaterialType;
      if (ChangeMask.HasFlag(HoleParamChangeMask.NewHole))
        loadingstr = loadingstr + StrResources.stChNewHole;
      if (ChangeMask.HasFlag(HoleParamChangeMask.SpecificEnergy))
        loadingstr = loadingstr + StrResources.stChSpecificEnergy;
      if (ChangeMask.HasFlag(HoleParamChangeMask.Temperature))
        loadingstr = loadingstr + StrResources.stChTemperature;
      if (ChangeMask.HasFlag(HoleParamChangeMask.WetSides))
        loadingstr = loadingstr + StrResources.stChWetSides;
      if (ChangeMask.HasFlag(HoleParamChangeMask.WetState))
        loadingstr = loadingstr + StrResources.stChWetState;
      if (ChangeMask.HasFlag(HoleParamChangeMask.Comment))
        loadingstr = loadingstr + StrResources.stChComment;
      if (ChangeMask.HasFlag(HoleParamChangeMask.ActualLoading))
        loadingstr = loadingstr + StrResources.stChActualLoading;
      if (ChangeMask.HasFlag(HoleParamChangeMask.Loading))
        loadingstr = loadingstr + StrResources.stChLoading;
      if (ChangeMask.HasFlag(HoleParamChangeMask.NotDrilled))
        loadingstr = loadingstr + StrResources.stChNotDrilled;
      if (ChangeMask.HasFlag(HoleParamChangeMask.Abandoned))
        loadingstr = loadingstr + StrResources.stChAbandoned;
      if (ChangeMask.HasFlag(HoleParamChangeMask.PotentialMisfire))
        loadingstr = loadingstr + StrResources.stChMisfire;
      if (ChangeMask.HasFlag(HoleParamChangeMask.SubDrill))
        loadingstr = loadingstr + StrResources.stChSubDrill;
      if (ChangeMask.HasFlag(HoleParamChangeMask.GradeRL))
        loadingstr = loadingstr + StrResources.stChGradeRL;

      // Removes the last character of the combined change text. For a mask with Angle and
      // Diameter, the result is stChAngle followed by stChDiameter, minus its final character.
      if (loadingstr.Length > 0)
        loadingstr = loadingstr.Substring(0, loadingstr.Length - 1);
      // Username is wrapped as " [name]" only when present, so nothing is appended when it is null
      // or empty.
      string userstr = string.IsNullOrEmpty(Username) ? "" : " [" + Username + "]";
      // User, RulesLoading and ManualLoading append the user suffix; the surface, import and
      // external-system sources do not. A source not listed leaves the description empty.
      switch (ChangeSource)
      {
        case HoleUpdateSource.User:
          // A newly created hole gets a fixed sentence, and the change list is ignored.
          if (ChangeMask.HasFlag(HoleParamChangeMask.NewHole))
              makestr = StrResources.stSnapshotCreatedHole + userstr;
          else
          {
            if (string.IsNullOrEmpty(ExtraText))
              makestr = string.Format(StrResources.stSnapshotEdittedHole, Username, loadingstr) + userstr;
            else
              makestr = string.Format(StrResources.stSnapshotEdittedHoleEx, Username, loadingstr, ExtraText) + userstr;
          }
          break;
        case HoleUpdateSource.BenchSurfaceUpdate:
          makestr = string.Format(StrResources.stUpdatedBenchSurface, Username, loadingstr);
          break;
        case HoleUpdateSource.FloorSurfaceUpdate:
          makestr = string.Format(StrResources.stUpdatedFloorSurface, Username, loadingstr);
          break;
        case HoleUpdateSource.RulesLoading:
          makestr = StrResources.stSnapshotAppliedRules + userstr;
          break;
        case HoleUpdateSource.ManualLoading:
          makestr = string.Format(StrResources.stSnapshotManuallyLoaded, Username, loadingstr) + userstr;
          break;
        case HoleUpdateSource.Import:
          // ExtraText fills the first placeholder and the change list fills the second, unlike the
          // other formats, which take Username first.
          makestr = string.Format(StrResources.stImportedData, ExtraText, loadingstr);
          break;
        case HoleUpdateSource.Cosmos:
          makestr = string.Format(StrResources.stCosmosUpdate, loadingstr);
          break;
        case HoleUpdateSource.EBS:
          makestr = string.Format(StrResources.stEBSUpdate, loadingstr);
          break;
        case HoleUpdateSource.StrataCalc:
          makestr = string.Format(StrResources.stStrataUpdate, loadingstr);
          break;
        case HoleUpdateSource.CosmosDesign:
          makestr = string.Format(StrResources.stCosmosUpdate2, loadingstr);
          break;
        case HoleUpdateSource.CosmosUpdated:
          makestr = string.Format(StrResources.stCosmosUpdate3, loadingstr);
          break;
        default:
          break;
      }

      return makestr;
    }

    /// <summary>
    /// Maps one parameter to its mask bit. All three toe coordinates share ToePt and X, Y and Z
    /// share Collar. Unlisted parameters return an empty mask, so OR-ing the result into a mask
    /// changes nothing.
    /// </summary>
    public static HoleParamChangeMask MaskForParam(HoleParamType param)
    {
      switch (param)
      {
        case HoleParamType.actualLoading: return HoleParamChangeMask.ActualLoading;
        case HoleParamType.AmtWater: return HoleParamChangeMask.AmtWater;
        case HoleParamType.Angle: return HoleParamChangeMask.Angle;
        case HoleParamType.Bearing: return HoleParamChangeMask.Bearing;
        case HoleParamType.Comment: return HoleParamChangeMask.Comment;
        case HoleParamType.DesignLength: return HoleParamChangeMask.DesignLength;
        case HoleParamType.AdjustedDesignLength: return HoleParamChangeMask.AdjustedDesignLength;
        case HoleParamType.Diameter: return HoleParamChangeMask.Diameter;
        case HoleParamType.DippedLength: return HoleParamChangeMask.DippedLength;
        case HoleParamType.DrillLength: return HoleParamChangeMask.DrillLength;
        case HoleParamType.NotDrilled: return HoleParamChangeMask.NotDrilled;
        case HoleParamType.FirstLength: return HoleParamChangeMask.FirstLength;
        case HoleParamType.HoleType: return HoleParamChangeMask.HoleType;
        case HoleParamType.MatType: return HoleParamChangeMask.MatType;
        case HoleParamType.SpecificEnergy: return HoleParamChangeMask.SpecificEnergy;
        case HoleParamType.Temperature: return HoleParamChangeMask.Temperature;
        case HoleParamType.ToeZ:
        case HoleParamType.ToeX:
        case HoleParamType.ToeY: return HoleParamChangeMask.ToePt;
        case HoleParamType.WetSides: return HoleParamChangeMask.WetSides;
        case HoleParamType.WetState: return HoleParamChangeMask.WetState;
        case HoleParamType.X:
        case HoleParamType.Y:
        case HoleParamType.Z: return HoleParamChangeMask.Collar;
        case HoleParamType.SubDrill: return HoleParamChangeMask.SubDrill;
        case HoleParamType.GradeRL: return HoleParamChangeMask.GradeRL;
        case HoleParamType.Abandoned: return HoleParamChangeMask.Abandoned;
        case HoleParamType.PotentialMisfire: return HoleParamChangeMask.PotentialMisfire;
        default:
          return (HoleParamChangeMask)0;
      }
    }
    
    /// <summary>
    /// For nullable values a field is flagged when one side has a value and the other does not, or
    /// when both have values that differ by more than the tolerance. For example, a DesignLength of
    /// 12.05 against 12.0 differs by 0.05, which is within 0.1 and not flagged, while null against
    /// 12.0 is flagged. Tolerances are 0.01 for points, water and intercepts, 0.1 for lengths,
    /// diameter and temperature, and 0.001 for angle, bearing and specific energy.
    /// </summary>
    private HoleParamChangeMask CalculateChangeMask(IHoleParameters original, HoleLoading loading)
    {
      HoleParamChangeMask mask = (HoleParamChangeMask)0;

      // walk all the params of the hole, and mark any that have changed from their originals
      if (!Coords.Equals(original.Coords, 0.01))
        mask |= HoleParamChangeMask.Collar;

      // Coords and ToePt are compared with the same 0.01 tolerance.
      if (!ToePt.Equals(original.ToePt, 0.01))
        mask |= HoleParamChangeMask.ToePt;

      if (Math.Abs(Diameter - original.Diameter) > 0.1)
        mask |= HoleParamChangeMask.Diameter;

      if (Math.Abs(Length - original.Length) > 0.1)
        mask |= HoleParamChangeMask.Length;  // Currently all drill lengths are set by the surface update. This situation should not occur.

      if (DesignLength.HasValue != original.DesignLength.HasValue ||
        (DesignLength.HasValue && original.DesignLength.HasValue &&
        Math.Abs(DesignLength.Value - original.DesignLength.Value) > 0.1))
        mask |= HoleParamChangeMask.DesignLength;

      // Adjusted design length (loading adjusted for measured collars)
      if (AdjustedDesignLength.HasValue != original.AdjustedDesignLength.HasValue ||
        (AdjustedDesignLength.HasValue && original.AdjustedDesignLength.HasValue &&
        Math.Abs(AdjustedDesignLength.Value - original.AdjustedDesignLength.Value) > 0.1))
      {
        mask |= HoleParamChangeMask.AdjustedDesignLength;
      }

      // hole lengths might have been set in some of the following ways...

      // 1. measured collar (mask is HoleParamChangeMask.DippedLength)
      if (MeasuredLength.HasValue != original.MeasuredLength.HasValue ||
        (MeasuredLength.HasValue && original.MeasuredLength.HasValue &&
        Math.Abs(MeasuredLength.Value - original.MeasuredLength.Value) > 0.1))
      {
        mask |= HoleParamChangeMask.DippedLength;
      }

      // 2. first length (mask is HoleParamChangeMask.FirstLength)
      if (FirstLength.HasValue != original.FirstLength.HasValue || //  set initially during import
        (FirstLength.HasValue && original.FirstLength.HasValue &&
        Math.Abs(FirstLength.Value - original.FirstLength.Value) > 0.1))
      {
        mask |= HoleParamChangeMask.FirstLength;
      }

      // 3. Actual drilled length (mask is HoleParamChangeMask.DrillLength)
      if (DrilledLength.HasValue != original.DrilledLength.HasValue ||
        (DrilledLength.HasValue && original.DrilledLength.HasValue &&
        Math.Abs(DrilledLength.Value - original.DrilledLength.Value) > 0.1))
      {
        mask |= HoleParamChangeMask.DrillLength;
      }

      // Angle and Bearing use a finer tolerance than lengths: a 0.0005 change is ignored and a
      // 0.002 change is flagged.
      if (Math.Abs(Angle - original.Angle) > 0.001)
        mask |= HoleParamChangeMask.Angle;

      if (Math.Abs(Bearing - original.Bearing) > 0.001)
        mask |= HoleParamChangeMask.Bearing;

      if (HoleType != original.HoleType)
        mask |= HoleParamChangeMask.HoleType;

      if (MaterialType != original.MaterialType)
        mask |= HoleParamChangeMask.MatType;

      // Water amount and wet sides are compared only when the new state has water. Moving to
      // NoWater is still recorded, through the WetState check below.
      if (WetState != WetStateType.NoWater)
      {
        if (AmtWater.HasValue != original.AmtWater.HasValue ||
          (AmtWater.HasValue && original.AmtWater.HasValue &&
          Math.Abs(AmtWater.Value - original.AmtWater.Value) > 0.01))
        {
          mask |= HoleParamChangeMask.AmtWater;
        }
      }

      if (WetState != WetStateType.NoWater)
      {
        if (WetSides.HasValue != original.WetSides.HasValue ||
          (WetSides.HasValue && original.WetSides.HasValue &&
          Math.Abs(WetSides.Value - original.WetSides.Value) > 0.01))
        {
          mask |= HoleParamChangeMask.WetSides;
        }
      }

      if (WetState != original.WetState)
        mask |= HoleParamChangeMask.WetState;

      // Comment uses string equality, so a null and an empty comment count as a change.
      if (Comment != original.Comment)
        mask |= HoleParamChangeMask.Comment;

      if (Temperature.HasValue != original.Temperature.HasValue ||
        (Temperature.HasValue && original.Temperature.HasValue &&
        Math.Abs(Temperature.Value - original.Temperature.Value) > 0.1))
      {
        mask |= HoleParamChangeMask.Temperature;
      }

      if (DesignSubDrill.HasValue != original.DesignSubDrill.HasValue ||
        (DesignSubDrill.HasValue && original.DesignSubDrill.HasValue &&
        Math.Abs(DesignSubDrill.Value - original.DesignSubDrill.Value) > 0.1))
      {
        mask |= HoleParamChangeMask.SubDrill;
      }

      // Same presence-or-tolerance rule as the other nullable fields, with the two conditions
      // written in the opposite order.
      if ((DesignGradeRL.HasValue && original.DesignGradeRL.HasValue &&
        Math.Abs(DesignGradeRL.Value - original.DesignGradeRL.Value) > 0.1) || (DesignGradeRL.HasValue != original.DesignGradeRL.HasValue))
      {
        mask |= HoleParamChangeMask.GradeRL;
      }

      if (NotDrilled != original.NotDrilled)
        mask |= HoleParamChangeMask.NotDrilled;

      if (IsAbandoned != original.IsAbandoned)
        mask |= HoleParamChangeMask.Abandoned;

      if (IsPotentialMisfire != original.IsPotentialMisfire)
        mask |= HoleParamChangeMask.PotentialMisfire;

      if (SpecificEnergy.HasValue != original.SpecificEnergy.HasValue ||
        (SpecificEnergy.HasValue && original.SpecificEnergy.HasValue &&
        Math.Abs(SpecificEnergy.Value - original.SpecificEnergy.Value) > 0.001))
      {
        mask |= HoleParamChangeMask.SpecificEnergy;
      }

      // Intercept lists of different lengths are flagged outright. Lists of equal length are
      // compared element by element, and setting the flag more than once has no further effect.
      if (Intercepts.Length == original.Intercepts.Length)
      {
        for (int i = 0; i < Intercepts.Length; ++i)
          if (Math.Abs(Intercepts[i] - original.Intercepts[i]) > 0.01)
            mask |= HoleParamChangeMask.Intercepts;
      }
      else
        mask |= HoleParamChangeMask.Intercepts;

      // Design loading is compared only when the original is itself a HoleParamsSnapshot; for any
      // other IHoleParameters this flag is never set.
      if ((original is HoleParamsSnapshot) && (!Loading.IsSame((original as HoleParamsSnapshot).Loading)))
        mask |= HoleParamChangeMask.Loading;

      // Differences in actual loading are ignored while the snapshot is in Design mode.
      if ((!ActualLoading.IsSame(original.ActualLoading)) && (DesignMode != DesignModeType.Design))
        mask |= HoleParamChangeMask.ActualLoading;

      // The gamma log is compared by hash value, with no tolerance.
      if (GammaLogHash != original.GammaLogHash)
        mask |= HoleParamChangeMask.Gamma;

      return mask;
    }

    #region IXmlSerializable
    /// <summary>
    /// Returning null is the usual IXmlSerializable answer when no schema is provided.
    /// </summary>
    public XmlSchema GetSchema()
    {
      return null;
    }
    /// <summary>
    /// Expects an XmlExtendedReader. After the base data it reads the fields in the same order
    /// WriteXml writes them, so the two methods must change together.
    /// </summary>
    public override void ReadXml(XmlReader reader)
    {
      XmlExtendedReader myReader = reader as XmlExtendedReader;

      base.ReadXml(reader);

      Timestamp = myReader.ReadDateTime("Timestamp");
      DesignMode = (DesignModeType)myReader.ReadEnum("Mode", typeof(DesignModeType));

      // Replaces the Loading object with the deserialized one instead of copying into the existing
      // instance.
      Loading = (HoleLoading)myReader.ReadObjectValue("Loading");

      ChangeMask = (HoleParamChangeMask)myReader.ReadEnum("Mask", typeof(HoleParamChangeMask));
      ChangeSource = (HoleUpdateSource)myReader.ReadEnum("Source", typeof(HoleUpdateSource));

      Username = myReader.ReadString("User");
      if (string.IsNullOrEmpty(Username))
        Username = "Unknown";

      ExtraText = myReader.ReadString("Extra");
    }
    /// <summary>
    /// Expects an XmlExtendedWriter. ActualLoading is not written here alongside Loading.
    /// </summary>
    public override void WriteXml(XmlWriter writer)
    {
      XmlExtendedWriter myWriter = writer as XmlExtendedWriter;

      base.WriteXml(writer);

      myWriter.WriteValue("Timestamp", Timestamp);

      myWriter.WriteValue("Mode", DesignMode);

      myWriter.WriteValue("Loading", Loading);

      myWriter.WriteValue("Mask", ChangeMask);
      myWriter.WriteValue("Source", ChangeSource);

      myWriter.WriteValue("User", Username);
      myWriter.WriteValue("Extra", ExtraText);
    }


    /// <summary>
    /// MemberwiseClone gives a shallow copy. The two loadings and both point vectors are then
    /// replaced with new copies, so editing them on the clone does not reach this snapshot. Any
    /// other reference-typed members remain shared with the source.
    /// </summary>
    public object Clone()
    {
      HoleParamsSnapshot newSnapshot = (HoleParamsSnapshot)this.MemberwiseClone();
      newSnapshot.Loading = new HoleLoading();
      newSnapshot.Loading.AssignData((HoleLoading)Loading);
      newSnapshot.ActualLoading = new HoleLoading();
      newSnapshot.ActualLoading.AssignData((HoleLoading)ActualLoading);

      newSnapshot.Coords = (T3DVector)Coords.Clone();
      newSnapshot.ToePt = (T3DVector)ToePt.Clone();

      return (newSnapshot);
    }

    #endregion
    #region ISnapShot Members

    /// <summary>
    /// These ISnapshot members return fixed values: no collection, an empty ID and a constant
    /// grade.
    /// </summary>
    public IList Collection
    {
      get { return null; }
    }

    public string HoleID
    {
      get { return ""; }
    }

    public double Grade
    {
      get { return 1000.0; }
    }

    /// <summary>
    /// The collar level is the Z component of the inherited Coords.
    /// </summary>
    public double CollarRL
    {
      get { return this.Coords.Z; }
    }

    public void AfterDeckEdit()
    {
    }

    /// <summary>
    /// Equals the length of the inherited Intercepts array.
    /// </summary>
    public int NumIntercepts
    {
      get { return Intercepts.Length; }
    }

    /// <summary>
    /// Returns the same Loading instance, not a copy.
    /// </summary>
    public HoleLoading DesignLoading
    {
      get { return Loading; }
    }
    #endregion


    #region IUndoDataObject Members


    /// <summary>
    /// Throws ArgumentException for anything other than a HoleParamsSnapshot. It then runs the
    /// single-argument AssignData for the inherited data and copies the snapshot fields. The
    /// loadings are copied into the existing instances, so outside references to them stay valid.
    /// </summary>
    public void AssignData(object anObj, AssignDataType assignType)
    {
      HoleParamsSnapshot inputSnapshot = anObj as HoleParamsSnapshot;
      if (inputSnapshot == null)
        throw new ArgumentException("Attempted AssignData from non HoleParamsSnapshot object");
      this.AssignData(anObj);
      Timestamp = inputSnapshot.Timestamp;
      DesignMode = inputSnapshot.DesignMode;
      Loading.AssignData(inputSnapshot.Loading);
      ActualLoading.AssignData(inputSnapshot.ActualLoading);
      ChangeMask = inputSnapshot.ChangeMask;
      ChangeSource = inputSnapshot.ChangeSource;
      Username = inputSnapshot.Username;
      ExtraText = inputSnapshot.ExtraText;
    }

    /// <summary>
    /// Link, Unlink, MarkEdit and Invalidate do nothing for this type.
    /// </summary>
    public void Link()
    {
    }

    public void Unlink()
    {
    }

    public void MarkEdit()
    {
    }

    public void Invalidate(UndoOperation.UndoOperationType utype)
    {
    }

    /// <summary>
    /// Reports a constant size of 1, whatever the snapshot contains.
    /// </summary>
    public int UndoSize()
    {
      const int ret = 1;  // number of bytes this instance occupies when stored in the undo manager
      return ret;
    }


    #endregion

    public override string ToString()
    {
        return string.Format("HoleParamsSnapshot {0} mode={1}, mask={2}, source={3}, user={4}, extra={5}, loading={6}",
            Timestamp, DesignMode, ChangeMask, ChangeSource, Username, ExtraText, Loading);
    }

    /// <summary>
    /// Intercept numbers are 1-based. With three intercepts, GetIntercept(1) returns Intercepts[0],
    /// while GetIntercept(0) or GetIntercept(4) returns 0.0.
    /// </summary>
    public double GetIntercept(int intercept)
    {
      return (intercept < 1 || intercept > Intercepts.Length) ? 0.0 : Intercepts[intercept - 1];
    }
    /// <summary>
    /// Returns an empty series, zero limits and an empty name for every profile type.
    /// </summary>
    public void GetProfileData(ProfileDataType aType, out List<XYPoint> series, out double minLimit, out double maxLimit, out string name)
    {
      minLimit = 0;
      maxLimit = 0;
      name = "";
      series = new List<XYPoint>();
    }

    /// <summary>
    /// The createdByUser argument is not used; the result depends only on whether ActualLoading is
    /// empty.
    /// </summary>
    public bool HasActualChargingData(string createdByUser = null)
    {
        return !ActualLoading.IsEmpty;
    }

    /// <summary>
    /// These loading lists and ShowHistory throw NotSupportedException, so callers must not use
    /// them on this type.
    /// </summary>
    public IEnumerable<ISnapshot> AvailableLoadings()
    {
      throw new NotSupportedException();
    }

    public IEnumerable<ISnapshot> AvailableDesignLoadings()
    {
      throw new NotSupportedException();
    }

    public IEnumerable<ISnapshot> AvailableUpdatedLoadings()
    {
      throw new NotSupportedException();
    }

    public void ShowHistory()
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Returns null for every source name rather than an empty list.
    /// </summary>
    public List<MwdRockStrataDefinition.MwdSection> GetMWDSections(string sourceName)
    {
      return null;
    }
  }
}
