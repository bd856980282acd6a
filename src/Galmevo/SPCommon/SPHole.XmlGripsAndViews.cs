/*
 * Adds to the hole entity its XML persistence, its move-tool grips, its drilling and edit hooks,
 * its clipboard and status text, the lines for the information panel, and factories for the view
 * objects that draw it. ReadXml and WriteXml use the same element names. ReadXml fills defaults
 * for anything absent, and the intercept arrays it builds are later read by AfterMove, DrillHole
 * and AddInformation. AddLoggedDetsToActual turns logged initiators and boosters into initiation
 * points on the actual loading before the base class runs. The volume helpers pick collar and toe
 * coordinates by display mode and fall back to the current position when design or actual values
 * are missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.ComponentModel.DataAnnotations;

using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;

using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Classes;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.CommonDesign.Initiation;
using Galmevo.RMLibrary;
using QuateLio;
using Galmevo.WinForms;
using Galmevo.EVLibrary.Classes;
using Galmevo.SPCommon.HoleTracking;


namespace Galmevo.SPCommon
{
  public partial class SPHole : BaseHole, ILoadingRulesHoleData, Galmevo.CommonDesign.Initiation.IInitiationRulesHoleData, IBlastHoleData,
              IHoleLoading, IHoleSnapshotData, IHoleParameters, IVoronoiHole
  {
    #region Persistence
    /// <summary>
    /// Reads the base state first, then this class's elements. Tracking, Cosmos measurements, EBS
    /// properties and hole comments are replaced with new empty instances when absent, so later
    /// code can use them without null checks. The bore track, the profiles and the gamma log can
    /// stay null.
    /// </summary>
    public override void ReadXml(XmlReader reader)
    {
      // Callers must pass an XmlExtendedReader; with any other reader the cast gives null and the
      // first read through xml throws.
      XmlExtendedReader xml = reader as XmlExtendedReader;

      base.ReadXml(reader);

      _PositionOptimized = xml.ReadBool("Optimized");                       // Holes specified in this way are never optimized if the user drags them

      _UseManualIntercepts = xml.ReadBool("UseManual");


      // Every slot is first set to MAX_INTERCEPT so strata missing from the file read as unset.
      // Stored values then overwrite the leading slots, and entries past MAX_INTERCEPTS are
      // dropped; a file holding 3 intercepts leaves slot 3 onward at MAX_INTERCEPT.
      _Intercepts = new double[CDDefinitions.MAX_STRATA];
      for (int i = 0; i < CDDefinitions.MAX_INTERCEPTS; i++)
      {
        _Intercepts[i] = MAX_INTERCEPT;
      }

      // Starts empty so a missing element leaves nothing to copy and the MAX_INTERCEPT fill stays
      // in place.
      double[] intercepts = new double[0];
      xml.ReadArray("Intercepts", ref intercepts);
      for (int i = 0; i < Math.Min(intercepts.Length, CDDefinitions.MAX_INTERCEPTS); i++)
      {
        _Intercepts[i] = intercepts[i];
      }

      // Each profile that is read is pointed back at this hole; an absent element leaves the field
      // null and nothing is linked.
      _Boretrack = (SPBoreTrack)xml.ReadObjectValue("BoreTrack");
      _BaseProfile = (SPProfile)xml.ReadObjectValue("BaseProfile");
      if (_BaseProfile != null)
      {
        _BaseProfile.Hole = this;
      }
      _DevProfile = (SPProfile)xml.ReadObjectValue("DevProfile");
      if (_DevProfile != null)
      {
        _DevProfile.Hole = this;
      }
      _GammaLog = (SPGammaLog)xml.ReadObjectValue("GammaLog");
      // Reads into the existing flags array by reference, so its result replaces whatever the
      // field held before.
      xml.ReadArray("Flags", ref _Flags);

      // A fresh array starts all false; only flags present in the file are copied in below, capped
      // at MAX_INTERCEPTS entries.
      _ActualIntercepts = new bool[CDDefinitions.MAX_STRATA];

      bool[] act_intercepts = new bool[0];
      // ReadInt returns 0 when the element is absent, while WriteXml always stores 1, so 0 marks a
      // file in which a false actual flag cannot be told apart from an unset one.
      int actuals_defined = xml.ReadInt("ActualsDefined", 0);            // Legacy - Jira #ASIL-531 -  pre 6.2.1, there was no a way to distinguish between False values read in due to defaulting and ones actually set
      xml.ReadArray("ActualIntercepts", ref act_intercepts);
      for (int i = 0; i < Math.Min(act_intercepts.Length, CDDefinitions.MAX_INTERCEPTS); i++)
      {
        _ActualIntercepts[i] = act_intercepts[i];
      }

      // For such files with manual intercepts, the flags read above are discarded and rebuilt from
      // the values. A slot counts as actual only when it lies strictly between MIN_INTERCEPT and
      // MAX_INTERCEPT, so slots still holding the MAX_INTERCEPT fill become false.
      if ((actuals_defined == 0) && _UseManualIntercepts)          // Legacy
      {
        for (int i = 0; i < CDDefinitions.MAX_STRATA; i++)
        {
          _ActualIntercepts[i] = (_Intercepts[i] > MIN_INTERCEPT) && (_Intercepts[i] < MAX_INTERCEPT);
        }
      }

      _Tracking = (HoleLoadingTracking)xml.ReadObjectValue("Tracking");
      if (_Tracking == null)
      {
        _Tracking = new HoleLoadingTracking();
      }

      _CosmosGuid = xml.ReadNullableGuid("CosmosGuid");
      _CosmosMeasurements = (SPCosmosMeasurements)xml.ReadObjectValue("CosmosMeasurements");
      if (_CosmosMeasurements == null)
      {
        _CosmosMeasurements = new SPCosmosMeasurements();
      }

      // Defaults to 0 when the element is absent.
      _IgnoreInterceptsAbove = xml.ReadInt("IgnoreInterceptsAbove", 0);
      var cosmosIntercepts = new List<bool>();
      xml.ReadList("CosmosIntercepts", cosmosIntercepts);
      // Pads with false up to MAX_STRATA so later indexing by stratum stays in range; a list of 3
      // gains MAX_STRATA - 3 false entries, and a longer list is kept whole.
      while (cosmosIntercepts.Count < CDDefinitions.MAX_STRATA)
        cosmosIntercepts.Add(false);
      _CosmosIntercepts = cosmosIntercepts.ToArray();

      // Each read passes the field's current value as the default, so an absent element leaves the
      // field unchanged.
      _IsAbandoned = xml.ReadBool("IsAbandoned", _IsAbandoned);
      _NotDrilled = xml.ReadBool("NotDrilled", _NotDrilled);
      _IsPotentialMisfire = xml.ReadBool("IsPotentialMisfire", _IsPotentialMisfire);

      _EbsHoleProperties = (SPEbsHoleProperties)xml.ReadObjectValue("EbsHoleProperties") ?? new SPEbsHoleProperties();

      // Load any multiple sequential comments
      _HoleComments = (MultipleHoleComments)xml.ReadObjectValue("HoleComments") ?? new MultipleHoleComments();
    }

    /// <summary>
    /// Writes the base state first, then each field under the name ReadXml looks for, so a written
    /// hole reads back into the same fields.
    /// </summary>
    public override void WriteXml(XmlWriter writer)
    {
      XmlExtendedWriter xml = writer as XmlExtendedWriter;
      base.WriteXml(writer);
      xml.WriteValue("Optimized", _PositionOptimized);
      xml.WriteValue("UseManual", _UseManualIntercepts);
      xml.WriteArray("Intercepts", _Intercepts);
      xml.WriteValue("BoreTrack", _Boretrack);
      xml.WriteValue("BaseProfile", _BaseProfile);
      xml.WriteValue("DevProfile", _DevProfile);
      xml.WriteValue("GammaLog", _GammaLog);
      xml.WriteArray("Flags", _Flags);
      // Always writes 1, so ReadXml takes the stored ActualIntercepts as they are and skips
      // rebuilding them from the intercept values.
      xml.WriteValue("ActualsDefined", 1);                    // Jira #ASIL-531 - legacy, pre 6.2.1
      xml.WriteArray("ActualIntercepts", _ActualIntercepts);
      xml.WriteValue("Tracking", _Tracking);
      xml.WriteValue("CosmosGuid", _CosmosGuid);
      xml.WriteValue("CosmosMeasurements", _CosmosMeasurements);
      xml.WriteValue("IgnoreInterceptsAbove", _IgnoreInterceptsAbove);
      xml.WriteList("CosmosIntercepts", _CosmosIntercepts);
      xml.WriteValue("IsAbandoned", _IsAbandoned);
      xml.WriteValue("NotDrilled", _NotDrilled);
      xml.WriteValue("IsPotentialMisfire", _IsPotentialMisfire);
      xml.WriteValue("EbsHoleProperties", _EbsHoleProperties);
      xml.WriteValue("HoleComments", _HoleComments);
    }
    #endregion

    /// <summary>
    /// Two grips, which GetGrip maps to the collar (0) and the toe (1).
    /// </summary>
    public override int GripCount()
    {
      return 2;
    }

    #region GetGrip/Move for MoveTool
    /// <summary>
    /// Grip 0 is the collar position and grip 1 the toe; any other index goes to the base
    /// implementation.
    /// </summary>
    public override T3DVector GetGrip(int grip)
    {
      switch (grip)
      {
      case 0:
        return Coords;
      case 1:
        return ToePt;
      }
      return base.GetGrip(grip);
    }

    public override void Move(T3DVector offset, int grip)
    {
      base.Move(offset, grip);
    }
    #endregion

    public override void AfterMove()
    {
      base.AfterMove();

      if (UseManualIntercepts)                    // If we're using manual intercepts recalculate so they aren't lost, they are relative to the surface.
      {
        Invalidate(SPInvalidationSet.INVLD_STRATA_SURF);
      }
    }

    #region Drilling
    /// <summary>
    /// Intercepts are recalculated after the base drilling step even when it returns false, and the
    /// base result is passed back unchanged.
    /// </summary>
    public override bool DrillHole()
    {
      bool res = base.DrillHole();

      CalcIntercepts();

      return res;
    }
    #endregion

    #region Edit
    /// <summary>
    /// Ignores the manager, the view object and the grip, and opens the edit dialog for the whole
    /// group. The dialog is read-only only when the owner is an IBlastContext whose Readonly is
    /// true; any other owner gets an editable dialog.
    /// </summary>
    public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
    {
      return frmEditHoleDlg.Execute(AppUtils.MainForm, Owner, group, Owner is Galmevo.CommonDesign.IBlastContext bc && bc.Readonly);
    }
    #endregion

    #region Copy
    /// <summary>
    /// Every value is converted to display units first. The coordinates use three decimals, and the
    /// other fields use default number formatting.
    /// </summary>
    public override string CopyText()
    {
      // Copy to cliboard format required for Gecko:  X\tY\tZ\tName\tLength\tAngle\tBearing\tDiameter
      return string.Format("{0:f3}\t{1:f3}\t{2:f3}\t{3}\t{4}\t{5}\t{6}\t{7}", UnitsMgr.Convert(_Coords.X, UnitType.Length),
                                                                              UnitsMgr.Convert(_Coords.Y, UnitType.Length),
                                                                              UnitsMgr.Convert(_Coords.Z, UnitType.Length),
                                                                              HoleID, UnitsMgr.Convert(Length, UnitType.Length),
                                                                              UnitsMgr.Convert(Angle, UnitType.Angle),
                                                                              UnitsMgr.Convert(Bearing, UnitType.Bearing),
                                                                              UnitsMgr.Convert(Diameter, UnitType.Diameter));
    }
    #endregion

    #region Values for reports and display
    /// <summary>
    /// Builds a comma-separated list of charge sequence numbers; sequences 2, -1 and 5 give
    /// "2,?,5", and a hole with no charges gives an empty string.
    /// </summary>
    public string DeckSequence()
    {
      string _decksequence = "";
      for (int i = 0; i < Charges.Length; i++)
      {
        // add comma between each deck but not before the first one
        if (i > 0) _decksequence += ",";

        // Add sequence number.  Use "?" if sequence is not yet set
        _decksequence += Charges[i].Sequence == -1 ? "?" :
                                     Charges[i].Sequence.ToString();
      }

      return _decksequence;
    }

    /// <summary>
    /// Appends summary lines to info in a fixed order, each section gated by a feature flag, with
    /// blank lines between sections and at the end. The grip argument is not used.
    /// </summary>
    public override void AddInformation(List<string> info, int grip)
    {
      // The default delay format is replaced when the loading contains EBS, and the
      // sub-millisecond design setting chooses which EBS format is used.
      string delayFormat = UIEditControlsMgr.UINumberFormat("DELAY_TIME");
      if (Loading.ContainsEBS())
        delayFormat = BlastContext.Context.SPDesignData.AllowSubMSTiming
          ? UIEditControlsMgr.UINumberFormat("EBSDELAY_TIME_SUBMILLISECOND")
          : UIEditControlsMgr.UINumberFormat("EBSDELAY_TIME");

      // With segregation on, the line also names the material type, looked up by MaterialType in
      // the default values.
      if (SPFeatures.Segregate)
        info.Add(string.Format(Properties.StrResources.stHoleInfo3, HoleID, BlastContext.Context.SPDesignData.HoleDefaults[HoleType].Name, BlastContext.Context.SPDefaultValues.MaterialTypes[MaterialType]));
      else
        info.Add(string.Format(Properties.StrResources.stHoleInfo0, HoleID, BlastContext.Context.SPDesignData.HoleDefaults[HoleType].Name));

      info.Add(UIEditControlsMgr.ShowCoords(null, Coords.X, Coords.Y, Coords.Z));

      // A hole that is not a redrill shows only its redrill number; a redrill also shows the ID of
      // the hole it replaces.
      if (RedrillOf == null)
      {
        info.Add(string.Format(Properties.StrResources.stHoleInfo21, RedrillNum));
      }
      else
      {
        info.Add(string.Format(Properties.StrResources.stHoleInfo22, RedrillNum, RedrillOf.HoleID));
      }

      // Any design mode other than Updated or Actual is labelled as plain design.
      if (SPFeatures.AdvDrilling)
      {
        string mode = Properties.StrResources.stDesign;
        if (DesignMode == DesignModeType.Updated)
          mode = Properties.StrResources.stUpdatedDesign;
        else if (DesignMode == DesignModeType.Actual)
          mode = Properties.StrResources.stActualLoading;
        info.Add(string.Format(Properties.StrResources.stHoleInfo8, mode));

        if (HoleGroup != null)
          info.Add(string.Format(Properties.StrResources.stHoleInfo16, HoleGroup.ID));
      }

      info.Add(""); // Required for the Add Hole dialogue to show the initial summary
      info.Add(string.Format(Properties.StrResources.stHoleInfo1, UIEditControlsMgr.DecimalFormatStr("HOLE_LENGTH", Length, UnitType.Length),
                                                                   UIEditControlsMgr.DecimalFormatStr("HOLE_ANGLE", Angle, UnitType.Angle),
                                                                   UIEditControlsMgr.DecimalFormatStr("BEARING", Bearing, UnitType.Bearing),
                                                                   UIEditControlsMgr.DecimalFormatStr("DIAMETER", Diameter, UnitType.Diameter)));
      if (SPFeatures.AdvDrilling)
      {
        info.Add("");
        if (DrillFromBench)
        {
          info.Add(string.Format(Properties.StrResources.stHoleInfo15,
                                          UIEditControlsMgr.DecimalFormatStr("DIAMETER", Diameter, UnitType.Diameter), DrillMethodName));
        }
        else
        {
          info.Add(string.Format(Properties.StrResources.stHoleInfo4,
                                          UIEditControlsMgr.DecimalFormatStr("DIAMETER", Diameter, UnitType.Diameter), DrillMethodName));
        }
        // A missing design subdrill or bench height is shown as an empty string rather than zero.
        info.Add(string.Format(Properties.StrResources.stHoleInfo2,
                                        DesignSubDrill.HasValue ? UIEditControlsMgr.DecimalFormatStr("HOLE_MEASURE", DesignSubDrill.Value, UnitType.Length) : "",
                                        DesignBenchHeight.HasValue ? UIEditControlsMgr.DecimalFormatStr("MEASURE", DesignBenchHeight.Value, UnitType.Length) : ""));
        if (WetState == WetStateType.NoWater)
        {
          info.Add(Properties.StrResources.stHoleInfo5);
        }
        else
        {
          info.Add(string.Format(Properties.StrResources.stHoleInfo6,
                                                 UIEditControlsMgr.DecimalFormatStr("HOLE_MEASURE", AmtWaterEx ?? 0.0, UnitType.Length),
                                                 UIEditControlsMgr.DecimalFormatStr("HOLE_MEASURE", WetSidesEx ?? 0.0, UnitType.Length)));
        }
        // Shown as "?" unless a temperature is set.
        string tempStr = "?";
        if (Temperature.HasValue)
        {
          tempStr = UIEditControlsMgr.DecimalFormatStr("TEMPERATURE", Temperature ?? 0.0, UnitType.Temperature);
        }
        info.Add(string.Format(Properties.StrResources.stHoleInfo7,
                               UIEditControlsMgr.DecimalFormatStr("HOLE_MEASURE", Backfill, UnitType.Length), tempStr));


      }
      if (SPFeatures.UseHorizons)
      {
        info.Add("");
        string strata = Properties.StrResources.stHoleInfo9 + Environment.NewLine; // "Geology:" + Environment.NewLine
        // The strata count starts at the PRM limit, the Galmevo variant raises it, and
        // Allow24Intercepts, checked last, overrides both with MAX_STRATA.
        int max_strata = CDDefinitions.MAX_STRATA_PRM;                                       // Current limit in Cosmos
        if (SPFeatures.Variant == SPFeatures.SPVariant.ShotplusGalmevo)
          max_strata = CDDefinitions.MAX_STRATA_GALMEVO;                                       // Current limit in Galmevo

        // Bug 2907 - developer option to show all strata - regardless of Production restrictions
        if (SPFeatures.Allow24Intercepts)
          max_strata = CDDefinitions.MAX_STRATA;

        // bug 2821 - Don't show Pts for the base variant
        if (SPFeatures.Variant != SPFeatures.SPVariant.Shotplus)
          for (int i = 0; i < max_strata; i++)
          {
            // Values are comma-separated; for the base Shotplus variant the loop is skipped and
            // only the heading is added.
            if (i != 0) strata += ",";

            strata += UIEditControlsMgr.DecimalFormatStr("MEASURE", _Intercepts[i], UnitType.Length);
          }
        info.Add(strata);
      }
      info.Add(""); // Required for the Add Hole dialogue to show the initial summary

      if (Loading.IsEmpty)
      {
        info.Add(Properties.StrResources.stHoleInfo10);
      }
      else
      {
        // An empty template name selects the format without a template name.
        if (Loading.TemplateName == "")
        {
          info.Add(string.Format(Properties.StrResources.stHoleInfo11, Loading.NumDecks, Loading.NumInitPoints, Loading.NumberOfCharges()));
        }
        else
        {
          info.Add(string.Format(Properties.StrResources.stHoleInfo12, Loading.TemplateName, Loading.NumDecks, Loading.NumInitPoints, Loading.NumberOfCharges()));
        }
        string spStr = Properties.StrResources.stHoleInfo13 + Environment.NewLine;
        string delayStr = Properties.StrResources.stHoleInfo14 + Environment.NewLine;
        string delayStatsStr = Properties.StrResources.stHoleInfo17 + Environment.NewLine;
        // Builds three parallel lists, one entry per charge: weight with its sequence in brackets,
        // nominal delay, and mean delay with its standard deviation. A charge whose NomTime is at
        // or above MAX_FIRING_TIME is shown as a dash in both delay lists.
        for (int i = 0; i < Charges.Length; i++)
        {
          if (i != 0) spStr += ",";
          spStr += " " + UIEditControlsMgr.DecimalFormatStr("DECK_WEIGHT", Charges[i].ExplWeight, UnitType.ProductWeight);
          spStr += "[" + (Charges[i].Sequence == -1 ? "?" : Charges[i].Sequence.ToString()) + "]";
          if (i != 0) delayStr += ",";
          if (Charges[i].NomTime < MAX_FIRING_TIME)
            delayStr += string.Format(" {0:" + delayFormat + "}", Charges[i].NomTime, Charges[i].MeanTime);
          else
            delayStr += " - ";
          if (i != 0) delayStatsStr += ",";
          if (Charges[i].NomTime < MAX_FIRING_TIME)
            delayStatsStr += string.Format(" {0:F1}({1:F1})ms", Charges[i].MeanTime, Math.Sqrt(Charges[i].VarianceTime));
          else
            delayStatsStr += " -(-)";
        }
        info.Add(spStr);
        info.Add(delayStr);
        info.Add(delayStatsStr);
      }

      if (SPFeatures.UseMWD)
      {
        info.Add("");
        string name = Properties.StrResources.stBurdenProfile;
        // A source index of 0 keeps the burden profile name. Other values are one-based into
        // LogDataNames, so source 2 reads entry 1.
        if ((BlastContext.Context != null) && (BlastContext.Context.SPDefaultValues != null))
          if (BlastContext.Context.SPDefaultValues.HoleLogDataSource != 0)
            name = BlastContext.Context.SPDefaultValues.LogDataNames[BlastContext.Context.SPDefaultValues.HoleLogDataSource - 1];

        if (ProfileAvailable)
        {
          GetProfileStats(out double average, out double min, out double max);
          info.Add(string.Format(Properties.StrResources.stHoleInfo19,
                                 name,
                                 average,
                                 min,
                                 max));
        }
        else
        {
          info.Add(string.Format(Properties.StrResources.stNoProfileAvailable, name));
        }
      }

      // Skipped when there are no measurements or they hold no states.
      if (_CosmosMeasurements?.HasStates ?? false)
      {
        info.Add(Properties.StrResources.stHoleInfo20 + " " + string.Join(";", _CosmosMeasurements.HoleTags));
      }

      info.Add("");
    }
    #endregion

    /// <summary>
    /// HoleType is shown one-based, and all measures are converted to display units.
    /// </summary>
    public override string GetStatusString()
    {
      return string.Format(Properties.StrResources.stHoleStatus, HoleID, HoleType + 1,
                                                                  UnitsMgr.Convert(Length, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length),
                                                                  UnitsMgr.Convert(Diameter, UnitType.Diameter),
                                                                  UnitsMgr.Convert(Angle, UnitType.Angle), UnitsMgr.Convert(Bearing, UnitType.Bearing), UnitsMgr.Convert(DesignSubDrill, UnitType.Length), UnitsMgr.Convert(DesignBenchHeight, UnitType.Length));
    }

    /// <summary>
    /// Only the OpenGL view control gets a view object; any other viewer gets null, and the other
    /// view factories below follow the same rule.
    /// </summary>
    public override IViewObject GetViewObject(IDataView viewer)
    {
      if (viewer is EVOpenGLControl)
        return new SPHoleViewObj(this, viewer);
      return null;
    }

    #region Voronoi Experiment
    public override void AddLoggedDetsToActual()
    {
      // Both lists are built once. When both are empty the actual loading is left as it is and
      // only the base step runs.
      List<SPCosmosInitiator> initiators = CosmosMeasurements.GetInitiators().ToList(),boosters = CosmosMeasurements.GetBoosters().ToList();

      // If we have any initiators or boosters
      if (initiators.Count > 0 || boosters.Count > 0)
      {
        // Clear all intiation points as they will be replaced by the detonators in the log file
        ActualLoading.ClearIS();

        // Add initiators
        foreach (var init in initiators)
        {
          // Validate init
          // Make sure the ProductId, Depth, and VariantId are not null
          if (init.ProductId != null && init.Depth != null && init.VariantId != null)
          {
            // Search the KBase for the initiator
            if (BlastContext.Context.Resources.TryGetValue(init.ProductId.Value, init.VariantId, out var prod) && prod != null)
            {
              // Get the associated IS
              var prodIS = BlastContext.Context.Resources.GetSelector(prod.GetGRID(),true);

              // If we have a valid IS
              if (prodIS != null)
              {
                // Add the initiation point
                RMISSelector.AddRef(prodIS);
                // Only initiators with a product, a depth and a variant that resolve to a product
                // and a selector are added, and the rest are skipped. The selector is
                // reference-counted before the point takes it.
                var init_pt = new InitiationPoint(ActualLoading, prodIS);

                // Set the depth, if the depth logged is greater than the drilled depth,
                // set it to the drilled depth
                if (init.Depth > ActualLoading.Length)
                  init_pt.Depth = ActualLoading.Length;
                else
                  init_pt.Depth = init.Depth.Value;

                // Set as custom depth
                init_pt.FixedCustomDepth();
                // Depth is clamped to the actual loading length and fixed as a custom depth before
                // the variant's length index is set.
                init_pt.SetLengthIndexForVariant(init.VariantId);

                // Add the entry
                ActualLoading.InitPoints.Add(init_pt);
              }
            }
          }
        }

        // Add boosters
        foreach (var init in boosters)
        {
          // Validate init
          if (init.ProductId != null && init.Depth != null)
          {
            // Find the primer
            if (BlastContext.Context.Resources.TryGetValue(init.ProductId.Value, init.VariantId, out var product) && product != null)
            {
              // Increment the reference count
              product.AddRef();

              // Ensure we don't exceed the length of the hole (as this will throw an exception
              var booster_depth = init.Depth.Value;
              // Clamped so the booster never sits below the actual loading length.
              if (booster_depth > ActualLoading.Length)
                booster_depth = ActualLoading.Length;

              // Check if we have an existing init point
              bool added_to_existing = false;
              // Searches for the first point less than 0.1 from the booster depth. A point with
              // the same primer gets its count increased, and a point with no primer takes this
              // product with count 1. A point with a different primer is passed over; a booster at
              // 5.05 beside an empty point at 5.0 is assigned to it.
              for (int i = 0; i < ActualLoading.InitPoints.Count; i++)
                if (Math.Abs(booster_depth - ActualLoading.InitPoints[i].Depth) < 0.1)
                {
                  // Check if the primer matches
                  if (ActualLoading.InitPoints[i].Primer != null &&
                      ActualLoading.InitPoints[i].Primer.GetGRID() == product.GetGRID())
                  {
                    ActualLoading.InitPoints[i].PrimerCount++;
                    added_to_existing = true;
                    break;
                  }
                  else if (ActualLoading.InitPoints[i].Primer == null)
                  {
                    ActualLoading.InitPoints[i].Primer = (ExplResource)product;
                    ActualLoading.InitPoints[i].PrimerCount = 1;
                    added_to_existing = true;
                    break;
                  }
                }

              // If we didn't add to an existing point, attempt to create a new one
              if (!added_to_existing)
              {
                // Create a new init point
                var initPoint = new InitiationPoint(ActualLoading, null)
                {
                  Depth = booster_depth
                };
                // A new point made for a booster has no initiation selector, only the primer, and
                // its depth is fixed as custom.
                initPoint.FixedCustomDepth();
                initPoint.Primer = (ExplResource)product;
                initPoint.PrimerCount = 1;

                ActualLoading.InitPoints.Add(initPoint);
              }
            }
          }
        }
      }

      // Runs whether or not any logged detonators were found.
      base.AddLoggedDetsToActual();
    }

    public IViewObject GetSectionViewObject(IDataView viewer, SPSectionClass section, bool showInterceptHorizons,
      bool showDeckHorizons)
    {
      if (viewer is EVOpenGLControl)
        return new SPSectionHoleViewObj(this, viewer, section, showInterceptHorizons, showDeckHorizons);

      return null;
    }

    public override IViewObject GetTimingViewObject(IDataView viewer, object data)
    {
      if (viewer is EVOpenGLControl)
        return new SPTimingHoleViewObj(this, viewer, (Set<SPHoleVisibilityType>)data);

      return null;
    }

    public IViewObject GetExceptionViewObject(IDataView viewer, int exceptionType,
      int submode, bool voronoiMode, bool showAbandoned, bool showNotDrilled,
      SPExceptionViewObj.DrawElements drawElements, string gammaTraceName, bool showPotentialMisfire = false)
    {
      if (viewer is EVOpenGLControl)
        return new SPExceptionViewObj(this, viewer, (SPHoleException)exceptionType, submode, voronoiMode, showAbandoned, showNotDrilled, drawElements, gammaTraceName, showPotentialMisfire);

      return null;
    }

    #endregion
    public IViewObject GetVolumeViewObject(IDataView viewer, SPVolumeViewObj.VolumeViewDisplayOptions options)
    {
      if (viewer is EVOpenGLControl)
        return new SPVolumeViewObj(this, viewer, options);

      return null;
    }

    /// <summary>
    /// Adjusted is checked first, so it wins when both Adjusted and Actuals are set; with neither
    /// set the mode is Design.
    /// </summary>
    SPVolumeInstance.VolumeMode VolumeGetDesignMode(SPVolumeViewObj.VolumeViewDisplayOptions options)
    {
      if (options.HasFlag(SPVolumeViewObj.VolumeViewDisplayOptions.Adjusted)) return SPVolumeInstance.VolumeMode.Adjusted;
      if (options.HasFlag(SPVolumeViewObj.VolumeViewDisplayOptions.Actuals)) return SPVolumeInstance.VolumeMode.Actual;
      return SPVolumeInstance.VolumeMode.Design;
    }

    /// <summary>
    /// Design and Actual fall back to the current collar when their own coordinates are null;
    /// Adjusted always uses the current collar.
    /// </summary>
    public T3DVector VolumeGetCollarCoord(SPVolumeViewObj.VolumeViewDisplayOptions options)
    {
      switch (VolumeGetDesignMode(options))
      {
      case SPVolumeInstance.VolumeMode.Design:
        return DesignCoords ?? Coords;
      case SPVolumeInstance.VolumeMode.Adjusted:
        return Coords;
      case SPVolumeInstance.VolumeMode.Actual:
        return GetActualCoords() ?? Coords;
      }
      return null;
    }

    /// <summary>
    /// Mirrors the collar lookup: design and actual toes fall back to the current toe when unknown.
    /// </summary>
    public T3DVector VolumeGetToeCoord(SPVolumeViewObj.VolumeViewDisplayOptions options)
    {
      switch (VolumeGetDesignMode(options))
      {
      case SPVolumeInstance.VolumeMode.Design:
        return DesignToe ?? ToePt;
      case SPVolumeInstance.VolumeMode.Adjusted:
        return ToePt;
      case SPVolumeInstance.VolumeMode.Actual:
        // In Actual mode the toe is the actual toe when it is known, as the collar is the actual
        // collar.
        return GetActualToeCoords() ?? ToePt;
      }
      return null;
    }
  }
}
