/*
 * Keeps the show/hide state for each category of item drawn on a 2D hole canvas in a dictionary
 * keyed by SPHoleVisibilityType. It also holds a text offset and angle, and lookup tables of
 * half-transparent colours and display names for flag and log-exception types. The constructor and
 * ReadXml both call EnsureAllExist, so every listed type has an entry before the indexer,
 * IsVisible or IsHoleVisible reads one. UI check items are bound with AttachMenuItem or
 * AttachCheckEdit; their change handlers write IsVisible back and post
 * NotifyHoleVisibilityChanged, and DetachProject removes those handlers again. IsHoleVisible
 * combines the hole-type, material, drill-surface and Cosmos-state filters, while EbsLoggerVisible
 * and IsGIDVisible filter against the logger or encoder selection passed to SetVisibleLoggers or
 * SetVisibleEncoders.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

using QuateLio;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Properties;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Calnoza.WinForms;
using Calnoza.Utils.IO;

using Galmevo.CommonDesign;
using static Galmevo.CommonDesign.BlastContext;

using Galmevo.EVLibrary;

using static Galmevo.CommonDesign.CDDefinitions;
using Galmevo.SPCommon.Classes;

namespace Galmevo.SPCommon
{
    /// <summary> Holds information about visibility & color of objects on a 2D canvas.</summary>
    [XSerializable()]
    public class SPHoleVisibility : IXmlSerializable
    {
        /// <summary>
        /// One SPHoleVisibilityData per visibility type. Both the indexer and IsVisible read it
        /// with the dictionary indexer, which throws KeyNotFoundException for a type that was never
        /// added. EnsureAllExist is what guarantees its listed types are present.
        /// </summary>
        private Dictionary<SPHoleVisibilityType, SPHoleVisibilityData> _List 
            = new Dictionary<SPHoleVisibilityType, SPHoleVisibilityData>();

        /// <summary>
        /// Text placement values. Inc/Dec methods move the offsets by 1 and the angle by 5,
        /// ResetText zeroes all three, AssignData copies them, and the XML methods persist them.
        /// </summary>
        private int _TextXOffset;
        private int _TextYOffset;
        private double _TextAngle;

        /// <summary>
        /// Colours keyed by type, each with alpha 128. Only the four generic flags, the 24
        /// hole-type flags, the 24 material flags and the log exceptions get an entry, so a lookup
        /// for any other type throws.
        /// </summary>
        public Dictionary<SPHoleVisibilityType, Color> HoleColors = new Dictionary<SPHoleVisibilityType, Color>();
        /// <summary>
        /// Display names for the generic flags, the log exceptions and the loading-state flags. The
        /// hole-type and material flags have no entry here.
        /// </summary>
        public Dictionary<SPHoleVisibilityType, string> TypeNames = new Dictionary<SPHoleVisibilityType, string>();

        /// <summary>
        /// Eight colours in the order of the trailing comments; callers index it by position. It is
        /// static and public, so one mutable array is shared by every instance.
        /// </summary>
        public static Color[] LoadingStateFlagColors
            = new Color[] 
            {
                Color.Red,     //SPHoleVisibilityLoadingStates.Designed
                Color.Orange,  //SPHoleVisibilityLoadingStates.Drilled
                Color.Yellow,  //SPHoleVisibilityLoadingStates.Measured
                Color.Green,   //SPHoleVisibilityLoadingStates.PartiallyLoaded
                Color.Cyan,    //SPHoleVisibilityLoadingStates.Loaded
                Color.Blue,    //SPHoleVisibilityLoadingStates.Stemmed
                Color.Magenta, //SPHoleVisibilityLoadingStates.NotDrilled
                Color.Violet,  //SPHoleVisibilityLoadingStates.Abandoned
            };
        /// <summary>
        /// Current logger selection from SetVisibleLoggers. It starts as an empty array, not null,
        /// so the Length and foreach checks in EbsLoggerVisible work before any selection is made.
        /// </summary>
        private ListBoxLeadin[] _VisibleLoggers = new ListBoxLeadin[] { };
        /// <summary>
        /// Current encoder selection from SetVisibleEncoders, also starting empty. Each element's
        /// Id is compared one-based against encoder numbers.
        /// </summary>
        private ListBoxEncoder[] _VisibleEncoders = new ListBoxEncoder[] { };
        /// <summary>
        /// Total number of loggers or encoders available. When the selection's length equals this
        /// count, every item is treated as selected and the filter passes everything.
        /// </summary>
        private int _NumLoggers;
        /// <summary>
        /// Only stored and returned by its property; no logic in this class reads it.
        /// </summary>
        private bool _FilterSelected;

        /// <summary>Creates For intial visibility of Holes</summary>
        public SPHoleVisibility()
        {
            // Fills the fresh dictionary with every listed type at its default visibility before
            // the colour and name tables are built; the tables do not depend on _List.
            EnsureAllExist();

            // hole colors
            this.HoleColors.Add(SPHoleVisibilityType.FlagBlue, Color.FromArgb(128, Color.Blue));
            // Dictionary.Add throws on a duplicate key, so each type may appear only once in these
            // lists.
            this.HoleColors.Add(SPHoleVisibilityType.FlagGreen, Color.FromArgb(128, Color.Green));
            this.HoleColors.Add(SPHoleVisibilityType.FlagOrange, Color.FromArgb(128, Color.Orange));
            this.HoleColors.Add(SPHoleVisibilityType.FlagRed, Color.FromArgb(128, Color.Red));
            // 24 hole types
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType1, Color.FromArgb(128, BaseHole.ExceptionColoursFull[0]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType2, Color.FromArgb(128, BaseHole.ExceptionColoursFull[1]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType3, Color.FromArgb(128, BaseHole.ExceptionColoursFull[2]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType4, Color.FromArgb(128, BaseHole.ExceptionColoursFull[3]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType5, Color.FromArgb(128, BaseHole.ExceptionColoursFull[4]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType6, Color.FromArgb(128, BaseHole.ExceptionColoursFull[5]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType7, Color.FromArgb(128, BaseHole.ExceptionColoursFull[6]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType8, Color.FromArgb(128, BaseHole.ExceptionColoursFull[7]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType9, Color.FromArgb(128, BaseHole.ExceptionColoursFull[8]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType10, Color.FromArgb(128, BaseHole.ExceptionColoursFull[9]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType11, Color.FromArgb(128, BaseHole.ExceptionColoursFull[10]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType12, Color.FromArgb(128, BaseHole.ExceptionColoursFull[11]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType13, Color.FromArgb(128, BaseHole.ExceptionColoursFull[12]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType14, Color.FromArgb(128, BaseHole.ExceptionColoursFull[13]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType15, Color.FromArgb(128, BaseHole.ExceptionColoursFull[14]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType16, Color.FromArgb(128, BaseHole.ExceptionColoursFull[15]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType17, Color.FromArgb(128, BaseHole.ExceptionColoursFull[16]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType18, Color.FromArgb(128, BaseHole.ExceptionColoursFull[17]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType19, Color.FromArgb(128, BaseHole.ExceptionColoursFull[18]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType20, Color.FromArgb(128, BaseHole.ExceptionColoursFull[19]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType21, Color.FromArgb(128, BaseHole.ExceptionColoursFull[20]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType22, Color.FromArgb(128, BaseHole.ExceptionColoursFull[21]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType23, Color.FromArgb(128, BaseHole.ExceptionColoursFull[22]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsHoleType24, Color.FromArgb(128, BaseHole.ExceptionColoursFull[23]));
            // 24 material types
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType1, Color.FromArgb(128, BaseHole.ExceptionColoursFull[0]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType2, Color.FromArgb(128, BaseHole.ExceptionColoursFull[1]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType3, Color.FromArgb(128, BaseHole.ExceptionColoursFull[2]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType4, Color.FromArgb(128, BaseHole.ExceptionColoursFull[3]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType5, Color.FromArgb(128, BaseHole.ExceptionColoursFull[4]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType6, Color.FromArgb(128, BaseHole.ExceptionColoursFull[5]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType7, Color.FromArgb(128, BaseHole.ExceptionColoursFull[6]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType8, Color.FromArgb(128, BaseHole.ExceptionColoursFull[7]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType9, Color.FromArgb(128, BaseHole.ExceptionColoursFull[8]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType10, Color.FromArgb(128, BaseHole.ExceptionColoursFull[9]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType11, Color.FromArgb(128, BaseHole.ExceptionColoursFull[10]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType12, Color.FromArgb(128, BaseHole.ExceptionColoursFull[11]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType13, Color.FromArgb(128, BaseHole.ExceptionColoursFull[12]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType14, Color.FromArgb(128, BaseHole.ExceptionColoursFull[13]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType15, Color.FromArgb(128, BaseHole.ExceptionColoursFull[14]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType16, Color.FromArgb(128, BaseHole.ExceptionColoursFull[15]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType17, Color.FromArgb(128, BaseHole.ExceptionColoursFull[16]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType18, Color.FromArgb(128, BaseHole.ExceptionColoursFull[17]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType19, Color.FromArgb(128, BaseHole.ExceptionColoursFull[18]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType20, Color.FromArgb(128, BaseHole.ExceptionColoursFull[19]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType21, Color.FromArgb(128, BaseHole.ExceptionColoursFull[20]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType22, Color.FromArgb(128, BaseHole.ExceptionColoursFull[21]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType23, Color.FromArgb(128, BaseHole.ExceptionColoursFull[22]));
            this.HoleColors.Add(SPHoleVisibilityType.FlagsMaterialType24, Color.FromArgb(128, BaseHole.ExceptionColoursFull[23]));
            // logs
            this.HoleColors.Add(SPHoleVisibilityType.LogExBlockedHole, Color.FromArgb(128, Color.Purple));
            this.HoleColors.Add(SPHoleVisibilityType.LogExExtraDet, Color.FromArgb(128, Color.Green));
            // Alpha 128 with red 0, green 64 and blue 0, given as components rather than a named
            // colour.
            this.HoleColors.Add(SPHoleVisibilityType.LogExExtraHole, Color.FromArgb(128, 0, 64, 0));
            this.HoleColors.Add(SPHoleVisibilityType.LogExMissingDet, Color.FromArgb(128, Color.Orange));
            this.HoleColors.Add(SPHoleVisibilityType.LogExNoLog, Color.FromArgb(128, Color.Red));
            this.HoleColors.Add(SPHoleVisibilityType.LogExNotDrilled, Color.FromArgb(128, Color.Blue));
            // Uses the same colour as LogExNoLog, so the two cannot be told apart by colour alone.
            this.HoleColors.Add(SPHoleVisibilityType.LogExDeleted, Color.FromArgb(128, Color.Red));
            // Type Names
            this.TypeNames.Add(SPHoleVisibilityType.FlagBlue, StrResources.stBlue);
            this.TypeNames.Add(SPHoleVisibilityType.FlagGreen, StrResources.stGreen);
            this.TypeNames.Add(SPHoleVisibilityType.FlagOrange, StrResources.stOrange);
            this.TypeNames.Add(SPHoleVisibilityType.FlagRed, StrResources.stRed);
            this.TypeNames.Add(SPHoleVisibilityType.LogExBlockedHole, StrResources.stBlockedHole);
            this.TypeNames.Add(SPHoleVisibilityType.LogExExtraDet, StrResources.stExtraDet);
            this.TypeNames.Add(SPHoleVisibilityType.LogExExtraHole, StrResources.stExtraHole);
            this.TypeNames.Add(SPHoleVisibilityType.LogExMissingDet, StrResources.stMissingDet);
            this.TypeNames.Add(SPHoleVisibilityType.LogExNoLog, StrResources.stNotLogged);
            this.TypeNames.Add(SPHoleVisibilityType.LogExNotDrilled, StrResources.stNotDrilled);
            this.TypeNames.Add(SPHoleVisibilityType.LogExDeleted, StrResources.stDetDeleted);
            // The eight loading-state flag types get names here but no HoleColors entry.
            this.TypeNames.Add(SPHoleVisibilityType.FlagsLoadingStateDesigned, StrResources.stFlagLoadingStateDesigned);
            this.TypeNames.Add(SPHoleVisibilityType.FlagsLoadingStateDrilled, StrResources.stFlagLoadingStateDrilled);
            this.TypeNames.Add(SPHoleVisibilityType.FlagsLoadingStateMeasured, StrResources.stFlagLoadingStateMeasured);
            this.TypeNames.Add(SPHoleVisibilityType.FlagsLoadingStatePartiallyLoaded, StrResources.stFlagLoadingStatePartiallyLoaded);
            this.TypeNames.Add(SPHoleVisibilityType.FlagsLoadingStateLoaded, StrResources.stFlagLoadingStateLoaded);
            this.TypeNames.Add(SPHoleVisibilityType.FlagsLoadingStateStemmed, StrResources.stFlagLoadingStateStemmed);
            this.TypeNames.Add(SPHoleVisibilityType.FlagsLoadingStateNotDrilled, StrResources.stFlagLoadingStateNotDrilled);
            this.TypeNames.Add(SPHoleVisibilityType.FlagsLoadingStateAbandoned, StrResources.stFlagLoadingStateAbandoned);
        }

        /// <summary> Human set Text X Offset for readability.</summary>
        public int TextXOffset
        {
            get { return _TextXOffset; }
            set {_TextXOffset = value; }
        }
        /// <summary> Human set Text Y Offset for readability.</summary>
        public int TextYOffset
        {
            get { return _TextYOffset; }
            set { _TextYOffset = value; }
        }
        /// <summary>Human set Text Angle for readability.</summary>
        public double TextAngle
        {
            get { return _TextAngle; }
            set { _TextAngle = value; }
        }
        /// <summary>
        /// When in SignAndUnlock mode we also want to flag if we are filtering by blast or filtering by selected holes.</summary>
        public bool FilterSelected
        {
            get { return _FilterSelected; }
            set { _FilterSelected = value; }
        }

        /// <summary>
        /// Throws KeyNotFoundException if the type has no entry. Every type added by EnsureAllExist
        /// is safe to pass.
        /// </summary>
        public bool IsVisible(SPHoleVisibilityType instance)
        {
            return _List[instance].IsVisible;
        }

        /// <summary>
        /// Returns the live entry, not a copy. Setting IsVisible through it skips the notification
        /// that SetVisible posts.
        /// </summary>
        public SPHoleVisibilityData this[SPHoleVisibilityType id]
        {
            get { return this._List[id]; }
        }

        /// <summary>
        /// Applies only for the EDev and EDevII blaster models; every other model gets false. The
        /// zero-based id is matched against one-based encoder Ids, so id 2 matches a selected
        /// encoder with Id 3. The check also passes when the whole set is selected.
        /// </summary>
        public bool IsGIDVisible(int id)
        {
            // Model check against the shared default values in Context.
            if (Context.SPDefaultValues.EBSBlasterModel == EBSBlasterType.EDev || Context.SPDefaultValues.EBSBlasterModel == EBSBlasterType.EDevII)
            {
                // All selected (length equals _NumLoggers) short-circuits before the Any scan.
                return ((_VisibleEncoders.Length == _NumLoggers) || 
                    _VisibleEncoders.Any(x => x.Id == id+1));
            }
            return false;
        }

        /// <summary>Uses the EBSLeadin object wither through OriginNode.Leadin or through the PrevEncoder to establish if visible</summary>
        public bool EbsLoggerVisible(BaseHole hole)
        {
            if (Context.SPDefaultValues.EBSBlasterModel == EBSBlasterType.EDev || Context.SPDefaultValues.EBSBlasterModel == EBSBlasterType.EDevII)
            {
                // Shows the hole when every encoder is selected, or when the owning blast's
                // EncoderFilter is anything other than -1. That value means filtering is being
                // done in the grid.
                if (_VisibleEncoders.Length == _NumLoggers || (hole.Owner as SPBlast).EncoderFilter != -1)    //show all encoders or filtering in the grid
                {
                    return true;
                }

                // Each selected encoder is tried in turn, and the first match returns true.
                var _h = hole as SPHole;
                foreach (var _enc in _VisibleEncoders)  //for none(no encoder holes), look for unlabelled holes
                {
                    // A selected encoder with Id 0 stands for "no encoder". It matches holes that
                    // have neither next nor previous encoder links.
                    if (_enc.Id == 0 && _h.NextEncoderLinks.Count == 0 && _h.PrevEncoderLinks.Count == 0)
                    {
                        return true;
                    }

                    // Link Encoder values are zero-based, hence the +1. For example, a link with
                    // Encoder 0 matches a selected entry with Id 1. Links in either direction
                    // count.
                    if (_h.NextEncoderLinks.Exists(x => x.Encoder+1 == _enc.Id) || _h.PrevEncoderLinks.Exists(x => x.Encoder+1 == _enc.Id))
                    {
                        return true;
                    }
                }
                // No selected encoder matched any of the hole's links.
                return false;
            }

            // With zero loggers there is nothing to filter by, so every hole is shown.
            if (_NumLoggers == 0)
                return true;

            // Every logger is selected, so every hole is shown.
            if (_VisibleLoggers.Length == _NumLoggers)
                return true;
            // Null-conditional chain: a hole that is not a BaseNode, or has no origin node, or
            // whose leadin is not an SPEBSLeadin, yields null. It then matches only a selected
            // entry whose leadin is also null.
            SPEBSLeadin _tLead = ((hole as BaseNode)?.OriginNode?.Leadin as SPEBSLeadin);
            // Compared with ==, against each selected logger.
            foreach (ListBoxLeadin _log in _VisibleLoggers)
            {
                if (_log.leadin == _tLead)
                    return true;
            }
            // The hole's leadin is not among the selected loggers.
            return false;
        }

        /// <summary>
        /// A hole passes only if it survives every stage in order: manual intercepts, hole type,
        /// material type, drill surface, then Cosmos state. Each stage either rejects the hole or
        /// falls through. Values outside a stage's known cases pass that stage unchanged.
        /// </summary>
        public bool IsHoleVisible(int holeType, int matType, bool manualIntercepts, int drillSurf, CosmosHoleStateFlags holeStates)
        {
            // When the ManualIntercepts filter is on, only holes that have manual intercepts pass.
            if (this._List[SPHoleVisibilityType.ManualIntercepts].IsVisible == true && manualIntercepts == false)
            {
                return false;
            }
            // holeType is zero-based and maps to HoleType(N+1); -1 marks a dummy hole. Values
            // above 23 or below -1 match no case and are not filtered here.
            switch (holeType)
            {
                // Dummy holes are decided by DummyHole alone and return immediately. The material,
                // drill-surface and state stages are skipped for them.
                case -1:
                    if (this._List[SPHoleVisibilityType.DummyHole].IsVisible == false)
                    {
                        return false;
                    }
                    return true;

                // Example: holeType 0 is checked against HoleType1. A visible type breaks out to
                // the later stages rather than returning true.
                case 0:
                    if (this._List[SPHoleVisibilityType.HoleType1].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 1:
                    if (this._List[SPHoleVisibilityType.HoleType2].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 2:
                    if (this._List[SPHoleVisibilityType.HoleType3].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 3:
                    if (this._List[SPHoleVisibilityType.HoleType4].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 4:
                    if (this._List[SPHoleVisibilityType.HoleType5].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 5:
                    if (this._List[SPHoleVisibilityType.HoleType6].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 6:
                    if (this._List[SPHoleVisibilityType.HoleType7].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 7:
                    if (this._List[SPHoleVisibilityType.HoleType8].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 8:
                    if (this._List[SPHoleVisibilityType.HoleType9].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 9:
                    if (this._List[SPHoleVisibilityType.HoleType10].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 10:
                    if (this._List[SPHoleVisibilityType.HoleType11].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 11:
                    if (this._List[SPHoleVisibilityType.HoleType12].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 12:
                    if (this._List[SPHoleVisibilityType.HoleType13].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 13:
                    if (this._List[SPHoleVisibilityType.HoleType14].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 14:
                    if (this._List[SPHoleVisibilityType.HoleType15].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 15:
                    if (this._List[SPHoleVisibilityType.HoleType16].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 16:
                    if (this._List[SPHoleVisibilityType.HoleType17].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 17:
                    if (this._List[SPHoleVisibilityType.HoleType18].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 18:
                    if (this._List[SPHoleVisibilityType.HoleType19].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 19:
                    if (this._List[SPHoleVisibilityType.HoleType20].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 20:
                    if (this._List[SPHoleVisibilityType.HoleType21].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 21:
                    if (this._List[SPHoleVisibilityType.HoleType22].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 22:
                    if (this._List[SPHoleVisibilityType.HoleType23].IsVisible == false)
                    {
                        return false;
                    }
                    break;
                case 23:
                    if (this._List[SPHoleVisibilityType.HoleType24].IsVisible == false)
                    {
                        return false;
                    }
                    break;
            }
            // Material filtering only runs when the UseMaterialType feature is on. Otherwise
            // matType is ignored completely.
            if (SPFeatures.UseMaterialType)
            {
                switch (matType)
                {
                    // -1 means no material, so the stage always passes.
                    case -1:
                        break;

                    // Same zero-based mapping as hole types: matType 0 checks MatType1 and matType
                    // 23 checks MatType24.
                    case 0:
                        if (this._List[SPHoleVisibilityType.MatType1].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 1:
                        if (this._List[SPHoleVisibilityType.MatType2].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 2:
                        if (this._List[SPHoleVisibilityType.MatType3].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 3:
                        if (this._List[SPHoleVisibilityType.MatType4].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 4:
                        if (this._List[SPHoleVisibilityType.MatType5].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 5:
                        if (this._List[SPHoleVisibilityType.MatType6].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 6:
                        if (this._List[SPHoleVisibilityType.MatType7].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 7:
                        if (this._List[SPHoleVisibilityType.MatType8].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 8:
                        if (this._List[SPHoleVisibilityType.MatType9].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 9:
                        if (this._List[SPHoleVisibilityType.MatType10].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 10:
                        if (this._List[SPHoleVisibilityType.MatType11].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 11:
                        if (this._List[SPHoleVisibilityType.MatType12].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 12:
                        if (this._List[SPHoleVisibilityType.MatType13].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 13:
                        if (this._List[SPHoleVisibilityType.MatType14].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 14:
                        if (this._List[SPHoleVisibilityType.MatType15].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 15:
                        if (this._List[SPHoleVisibilityType.MatType16].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 16:
                        if (this._List[SPHoleVisibilityType.MatType17].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 17:
                        if (this._List[SPHoleVisibilityType.MatType18].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 18:
                        if (this._List[SPHoleVisibilityType.MatType19].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 19:
                        if (this._List[SPHoleVisibilityType.MatType20].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 20:
                        if (this._List[SPHoleVisibilityType.MatType21].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 21:
                        if (this._List[SPHoleVisibilityType.MatType22].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 22:
                        if (this._List[SPHoleVisibilityType.MatType23].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 23:
                        if (this._List[SPHoleVisibilityType.MatType24].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                }
            }
            // Drill-surface filtering only runs when the AdvDrilling feature is on.
            if (SPFeatures.AdvDrilling)
            {
                switch (drillSurf)
                {
                    // Surface 0 passes unfiltered; 1 to 4 map to DrillSurfA to DrillSurfD, and any
                    // other value also passes.
                    case 0:
                        break;
                    case 1:
                        if (this._List[SPHoleVisibilityType.DrillSurfA].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 2:
                        if (this._List[SPHoleVisibilityType.DrillSurfB].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 3:
                        if (this._List[SPHoleVisibilityType.DrillSurfC].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                    case 4:
                        if (this._List[SPHoleVisibilityType.DrillSurfD].IsVisible == false)
                        {
                            return false;
                        }
                        break;
                }
            }
            // A hole whose states equal All skips the state stage entirely.
            if (holeStates != CosmosHoleStateFlags.All)
            {
                // Builds a mask of the states the user has left visible, one bit per Cosmos state
                // entry.
                CosmosHoleStateFlags visibleStates = CosmosHoleStateFlags.None;

                if (this._List[SPHoleVisibilityType.CosmosHoleStateDesigned].IsVisible == true)
                {
                    visibleStates |= CosmosHoleStateFlags.Designed;
                }
                if (this._List[SPHoleVisibilityType.CosmosHoleStateDrilled].IsVisible == true)
                {
                    visibleStates |= CosmosHoleStateFlags.Drilled;
                }
                if (this._List[SPHoleVisibilityType.CosmosHoleStateNotDrilled].IsVisible == true)
                {
                    visibleStates |= CosmosHoleStateFlags.NotDrilled;
                }
                if (this._List[SPHoleVisibilityType.CosmosHoleStateDipped].IsVisible == true)
                {
                    visibleStates |= CosmosHoleStateFlags.Dipped;
                }
                if (this._List[SPHoleVisibilityType.CosmosHoleStatePartiallyLoaded].IsVisible == true)
                {
                    visibleStates |= CosmosHoleStateFlags.PartiallyLoaded;
                }
                if (this._List[SPHoleVisibilityType.CosmosHoleStateFullyLoaded].IsVisible == true)
                {
                    visibleStates |= CosmosHoleStateFlags.FullyLoaded;
                }
                if (this._List[SPHoleVisibilityType.CosmosHoleStateRedrilled].IsVisible == true)
                {
                    visibleStates |= CosmosHoleStateFlags.Redrilled;
                }
                if (this._List[SPHoleVisibilityType.CosmosHoleStateRedrillRequired].IsVisible == true)
                {
                    visibleStates |= CosmosHoleStateFlags.RedrillRequired;
                }
                if (this._List[SPHoleVisibilityType.CosmosHoleStateBackfilled].IsVisible == true)
                {
                    visibleStates |= CosmosHoleStateFlags.Backfilled;
                }
                if (this._List[SPHoleVisibilityType.CosmosHoleStateBackfillRequired].IsVisible == true)
                {
                    visibleStates |= CosmosHoleStateFlags.BackfillRequired;
                }
                if (this._List[SPHoleVisibilityType.CosmosHoleStateStemmed].IsVisible == true)
                {
                    visibleStates |= CosmosHoleStateFlags.Stemmed;
                }
                if (this._List[SPHoleVisibilityType.CosmosHoleStateWet].IsVisible == true)
                {
                    visibleStates |= CosmosHoleStateFlags.Wet;
                }

                // The hole is hidden only when it shares no bit with the visible mask. For
                // example, a hole that is Drilled and Wet stays visible if Wet is shown, even with
                // Drilled hidden. A hole with None has no bits, so it is always hidden here.
                if ((visibleStates & holeStates) == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stores the caller's array, not a copy, together with the total count. It then posts a
        /// NotifyHoleVisibilityChanged built with its parameterless constructor.
        /// </summary>
        internal void SetVisibleLoggers(ListBoxLeadin[] visible, int numLoggers)
        {
            this._VisibleLoggers = visible;          
            this._NumLoggers = numLoggers;
            NotificationMgr.PostNotification(new NotifyHoleVisibilityChanged());
        }

        /// <summary>
        /// Writes the same _NumLoggers as SetVisibleLoggers, so whichever of the two was called
        /// last decides the total used by both filters.
        /// </summary>
        internal void SetVisibleEncoders(ListBoxEncoder[] visible, int numLoggers)
        {
            this._VisibleEncoders = visible;
            this._NumLoggers = numLoggers;
            NotificationMgr.PostNotification(new NotifyHoleVisibilityChanged());
        }

        /// <summary>
        /// Zeroes offsets and angle without posting a notification.
        /// </summary>
        public void ResetText()
        {
            this._TextXOffset = 0;
            this._TextYOffset = 0;
            this._TextAngle = 0;
        }
        /// <summary> Increment X text offset.</summary>
        public void IncXoffset()
        {
            // Steps are 1 unit per call, with no limit.
            this._TextXOffset++;
        }
        /// <summary> Decrement X text offset.</summary>
        public void DecXoffset()
        {
            this._TextXOffset--;
        }
        /// <summary> Increment Y text offset.</summary>
        public void IncYoffset()
        {
            this._TextYOffset++;
        }
        /// <summary> Decrement Y text offset.</summary>
        public void DecYoffset()
        {
            this._TextYOffset--;
        }
        /// <summary> Increment Angular text offset.</summary>
        public void IncAngle()
        {
            // Adds 5 per call with no wrap or clamp. For example, 72 calls starting from 0 reach
            // 360 and a further call gives 365.
            this._TextAngle += 5;
        }
        /// <summary> Decrement Angular text offset.</summary>
        public void DecAngle()
        {
            this._TextAngle -= 5;
        }

        /// <summary>
        /// Unknown types are ignored. Unlike AttachCheckEdit, it does not set the item's Checked
        /// state from IsVisible. Attaching the same item twice subscribes the handler twice.
        /// </summary>
        public void AttachMenuItem(SPHoleVisibilityType atype, BarCheckItem barCheckItem)
        {
            if (this._List.ContainsKey(atype))
            {
                this._List[atype].MenuItem = barCheckItem;
                barCheckItem.CheckedChanged += new ItemClickEventHandler(this.mnuItem_CheckedChanged);
            }
        }

        public void AttachCheckEdit(SPHoleVisibilityType atype, CheckEdit checkEdit)
        {
            if (this._List.ContainsKey(atype))
            {
                this._List[atype].CheckEdit = checkEdit;
                // Checked is synced before subscribing, so this initial assignment does not run
                // checkItem_CheckedChanged or post a notification.
                checkEdit.Checked = this._List[atype].IsVisible;
                checkEdit.CheckedChanged += new EventHandler(this.checkItem_CheckedChanged);
            }
        }
        /// <summary>
        /// Same binding as the overload above, and also sets the control's text to the given
        /// caption.
        /// </summary>
        public void AttachCheckEdit(SPHoleVisibilityType atype, CheckEdit checkEdit, string caption)
        {
            if (this._List.ContainsKey(atype))
            {
                this._List[atype].CheckEdit = checkEdit;
                checkEdit.Checked = this._List[atype].IsVisible;
                checkEdit.CheckedChanged += new EventHandler(this.checkItem_CheckedChanged);
                // The caption is applied after the handler is attached. Setting Text does not
                // change Checked.
                checkEdit.Text = caption;
            }
        }

        /// <summary>
        /// Unsubscribes the handlers added by the Attach methods. A new delegate removes the old
        /// one because delegate equality compares target and method. The MenuItem and CheckEdit
        /// references stay stored in each entry.
        /// </summary>
        public void DetachProject()
        {
            foreach (KeyValuePair<SPHoleVisibilityType, SPHoleVisibilityData> _vis in this._List)
            {
                if (_vis.Value.MenuItem != null)
                {
                    _vis.Value.MenuItem.CheckedChanged -= new ItemClickEventHandler(this.mnuItem_CheckedChanged);
                }
                if (_vis.Value.CheckEdit != null)
                {
                    _vis.Value.CheckEdit.CheckedChanged -= new EventHandler(this.checkItem_CheckedChanged);
                }
            }
        }

        /// <summary>
        /// Asks each entry's SPHoleVisibilityData to update its own bound menu item.
        /// </summary>
        public void SetAllMenuItems()
        {
            foreach (KeyValuePair<SPHoleVisibilityType, SPHoleVisibilityData> _vis in this._List)
            {
                _vis.Value.SetMenuItem();
            }
        }
        /// <summary>
        /// Same pass over all entries, for their bound CheckEdit controls.
        /// </summary>
        public void SetAllCheckItems()
        {
            foreach (KeyValuePair<SPHoleVisibilityType, SPHoleVisibilityData> _vis in this._List)
            {
                _vis.Value.SetCheckEdit();
            }
        }

        /// <summary>
        /// Unknown types are silently ignored. A notification with (isVisible, false) is posted
        /// only when the value actually changes, so repeating a call is quiet.
        /// </summary>
        public void SetVisible(SPHoleVisibilityType aType, bool isVisible)
        {
            SPHoleVisibilityData _data;
            if (this._List.TryGetValue(aType, out _data))
            {
                if (_data.IsVisible != isVisible)
                {
                    _data.IsVisible = isVisible;
                    NotificationMgr.PostNotification(new NotifyHoleVisibilityChanged(isVisible, false));
                }
            }
        }

        /// <summary>
        /// Hides the listed annotation types one by one. Each type that actually changes posts its
        /// own notification, so a single call can post several.
        /// </summary>
        public void ClearAllHoleData()
        {
            SetVisible(SPHoleVisibilityType.HoleLabels,    false);
            SetVisible(SPHoleVisibilityType.DippedTrack,   false);
            SetVisible(SPHoleVisibilityType.HoleDrilledTrack,   false);
            SetVisible(SPHoleVisibilityType.SurfaceNominal, false);
            SetVisible(SPHoleVisibilityType.InholeNominal,  false);
            SetVisible(SPHoleVisibilityType.InholeDelayNumbers, false);
            SetVisible(SPHoleVisibilityType.InholeDelayNumbersSub, false);
            SetVisible(SPHoleVisibilityType.Sequence, false);
            SetVisible(SPHoleVisibilityType.ChargeSequence, false);
            SetVisible(SPHoleVisibilityType.Angle, false);
            SetVisible(SPHoleVisibilityType.HoleAngleFrontRow, false);
            SetVisible(SPHoleVisibilityType.Bearing, false);
            SetVisible(SPHoleVisibilityType.Diameter, false);
            SetVisible(SPHoleVisibilityType.Depth,         false);
            SetVisible(SPHoleVisibilityType.Elevation, false);
            SetVisible(SPHoleVisibilityType.ExplosivesPerHole, false);
            SetVisible(SPHoleVisibilityType.ExplosivesPerDeck, false);
            SetVisible(SPHoleVisibilityType.HoleDesignTrack, false);
            SetVisible(SPHoleVisibilityType.Charges,       false);
            SetVisible(SPHoleVisibilityType.ActualChargeTrack, false);
            SetVisible(SPHoleVisibilityType.Temperature, false);
            SetVisible(SPHoleVisibilityType.GradePoint,   false);
            SetVisible(SPHoleVisibilityType.HoleDeviation, false);
            SetVisible(SPHoleVisibilityType.HoleProfile,   false);
            SetVisible(SPHoleVisibilityType.BurdenMarker, false);
            SetVisible(SPHoleVisibilityType.IkonDetonatorIds, false);
            SetVisible(SPHoleVisibilityType.ItemCount, false);
            SetVisible(SPHoleVisibilityType.FragmentationPrediction,   false);
            SetVisible(SPHoleVisibilityType.MwdIndicator,   false);
            SetVisible(SPHoleVisibilityType.ActualHoleCollar, false);
            SetVisible(SPHoleVisibilityType.ActualBurdenMarker, false);
            SetVisible(SPHoleVisibilityType.ProgramTime, false);
            SetVisible(SPHoleVisibilityType.BestCollar, false);
            SetVisible(SPHoleVisibilityType.BestTrack, false);
            SetVisible(SPHoleVisibilityType.StemmingAmt, false);
            SetVisible(SPHoleVisibilityType.Subdrill, false);
            SetVisible(SPHoleVisibilityType.HoleToeRL, false);
            SetVisible(SPHoleVisibilityType.HasComments, false);
        }

        /// <summary>
        /// Turns ManualIntercepts off and shows dummy holes, the four HoleState types, all drill
        /// surfaces and every hole and material type. The Cosmos state entries that IsHoleVisible
        /// checks are left as they are.
        /// </summary>
        public void ShowAllHoles()
        {
            SetVisible(SPHoleVisibilityType.ManualIntercepts,  false);
            SetVisible(SPHoleVisibilityType.DummyHole,         true);
            SetVisible(SPHoleVisibilityType.HoleStateDesigned, true);
            SetVisible(SPHoleVisibilityType.HoleStateDipped,   true);
            SetVisible(SPHoleVisibilityType.HoleStateReleased, true);
            SetVisible(SPHoleVisibilityType.HoleStateLoaded,   true);
            SetVisible(SPHoleVisibilityType.DrillSurfA, true);
            SetVisible(SPHoleVisibilityType.DrillSurfB, true);
            SetVisible(SPHoleVisibilityType.DrillSurfC, true);
            SetVisible(SPHoleVisibilityType.DrillSurfD, true);

            // Builds each name, such as HoleType1, and parses it into the enum. Numbers up to
            // MAX_HOLE_TYPES that have no enum member are skipped silently.
            for (int i = 1; i <= MAX_HOLE_TYPES; i++)
            {
                if (Enum.TryParse(String.Format(@"HoleType{0}", i), out SPHoleVisibilityType _type))
                {
                    SetVisible(_type, true);
                }
            }
            for (int i = 1; i <= MAX_MATERIAL_TYPES; i++)
            {
                if (Enum.TryParse(String.Format(@"MatType{0}", i), out SPHoleVisibilityType _type))
                {
                    SetVisible(_type, true);
                }
            }
        }

        /// <summary>
        /// Only hole types are checked, not material types. IsVisible cannot throw here, because
        /// EnsureAllExist adds the same parsed names over the same range.
        /// </summary>
        public bool AllHoleTypesVisible()
        {
            for (int i = 1; i <= MAX_HOLE_TYPES; i++)
            {
                if (Enum.TryParse(String.Format(@"HoleType{0}", i), out SPHoleVisibilityType _type) && this.IsVisible(_type) == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Copies only IsVisible for types present in both objects, plus the text offsets and
        /// angle. Bound controls, colours and names stay as they are, and no notification is
        /// posted. A null or foreign object throws ArgumentException.
        /// </summary>
        public void AssignData(object anObj)
        {
            SPHoleVisibility holeVis = anObj as SPHoleVisibility;
            if (holeVis == null)
            {
                throw new ArgumentException("Attempted AssignData from non SPHoleVisibility object");
            }
            foreach (KeyValuePair<SPHoleVisibilityType, SPHoleVisibilityData> _vis in holeVis._List)
            {
                if (this._List.ContainsKey(_vis.Key))
                {
                    this._List[_vis.Key].IsVisible = _vis.Value.IsVisible;
                }

            }
            this._TextXOffset = holeVis._TextXOffset;
            this._TextYOffset = holeVis._TextYOffset;
            this._TextAngle = holeVis._TextAngle;
        }

        /// <summary>
        /// Does nothing if the type already has an entry, so values already present, such as those
        /// read from XML, are kept. This overload starts new entries hidden.
        /// </summary>
        private void EnsureItExists(SPHoleVisibilityType atype)
        {
            if (!this._List.ContainsKey(atype))
            {
                this._List.Add(atype, new SPHoleVisibilityData(atype, false));
            }
        }
        /// <summary>
        /// Same as above, with the starting visibility passed in.
        /// </summary>
        private void EnsureItExists(SPHoleVisibilityType atype, bool startVisible)
        {
            if (!this._List.ContainsKey(atype))
            {
                this._List.Add(atype, new SPHoleVisibilityData(atype, startVisible));
            }
        }
        /// <summary>
        /// Called from the constructor and again at the end of ReadXml. Because EnsureItExists only
        /// adds missing types, saved settings win over these defaults, and a type missing from a
        /// saved file is filled in with its default here.
        /// </summary>
        private void EnsureAllExist()
        {
            // The grid itself starts hidden while its labels and the axes start shown.
            this.EnsureItExists(SPHoleVisibilityType.Grid, false);
            this.EnsureItExists(SPHoleVisibilityType.GridLabels, true);
            this.EnsureItExists(SPHoleVisibilityType.Axes, true);
            this.EnsureItExists(SPHoleVisibilityType.HoleLegend, true);
            this.EnsureItExists(SPHoleVisibilityType.HoleColorLegend);
            this.EnsureItExists(SPHoleVisibilityType.HoleStateLegend);
            this.EnsureItExists(SPHoleVisibilityType.FlagsLegend);
            this.EnsureItExists(SPHoleVisibilityType.TieLegend);

            this.EnsureItExists(SPHoleVisibilityType.HoleLabels, true);
            this.EnsureItExists(SPHoleVisibilityType.DippedTrack, true);
            this.EnsureItExists(SPHoleVisibilityType.HoleDrilledTrack, true);
            this.EnsureItExists(SPHoleVisibilityType.SurfaceNominal);
            this.EnsureItExists(SPHoleVisibilityType.ProgramTime);
            this.EnsureItExists(SPHoleVisibilityType.BestCollar);
            this.EnsureItExists(SPHoleVisibilityType.BestTrack);
            this.EnsureItExists(SPHoleVisibilityType.InholeNominal);
            this.EnsureItExists(SPHoleVisibilityType.InholeDelayAbbrev);
            this.EnsureItExists(SPHoleVisibilityType.InholeDelayNumbers);
            this.EnsureItExists(SPHoleVisibilityType.InholeDelayNumbersSub);
            this.EnsureItExists(SPHoleVisibilityType.Sequence);
            this.EnsureItExists(SPHoleVisibilityType.ChargeSequence);
            this.EnsureItExists(SPHoleVisibilityType.IkonDetonatorIds);
            this.EnsureItExists(SPHoleVisibilityType.Angle);
            this.EnsureItExists(SPHoleVisibilityType.HoleAngleFrontRow);
            this.EnsureItExists(SPHoleVisibilityType.Bearing);
            this.EnsureItExists(SPHoleVisibilityType.Diameter);
            this.EnsureItExists(SPHoleVisibilityType.StemmingAmt);
            this.EnsureItExists(SPHoleVisibilityType.Depth, true);
            this.EnsureItExists(SPHoleVisibilityType.Elevation);
            this.EnsureItExists(SPHoleVisibilityType.ExplosivesPerHole);
            this.EnsureItExists(SPHoleVisibilityType.ExplosivesPerDeck);
            this.EnsureItExists(SPHoleVisibilityType.HoleDesignTrack, true);
            this.EnsureItExists(SPHoleVisibilityType.BurdenMarker);
            this.EnsureItExists(SPHoleVisibilityType.Charges, true);
            this.EnsureItExists(SPHoleVisibilityType.ActualChargeTrack);
            this.EnsureItExists(SPHoleVisibilityType.Temperature);
            this.EnsureItExists(SPHoleVisibilityType.SpecificEnergy);
            this.EnsureItExists(SPHoleVisibilityType.HoleCollar, true);
            this.EnsureItExists(SPHoleVisibilityType.GradePoint, true);
            this.EnsureItExists(SPHoleVisibilityType.HoleDeviation);
            this.EnsureItExists(SPHoleVisibilityType.HoleProfile);
            this.EnsureItExists(SPHoleVisibilityType.FragmentationPrediction);
            this.EnsureItExists(SPHoleVisibilityType.MwdIndicator);
            this.EnsureItExists(SPHoleVisibilityType.ActualHoleCollar, true);
            this.EnsureItExists(SPHoleVisibilityType.ActualBurdenMarker);
            this.EnsureItExists(SPHoleVisibilityType.WirelessDrxId);
            this.EnsureItExists(SPHoleVisibilityType.WirelessBoosterId);
            this.EnsureItExists(SPHoleVisibilityType.WirelessDetId);
            this.EnsureItExists(SPHoleVisibilityType.Subdrill);
            this.EnsureItExists(SPHoleVisibilityType.HoleToeRL);
            this.EnsureItExists(SPHoleVisibilityType.HasComments);

            this.EnsureItExists(SPHoleVisibilityType.DummyHole, true);
            this.EnsureItExists(SPHoleVisibilityType.ManualIntercepts, false);

            this.EnsureItExists(SPHoleVisibilityType.HoleStateDesigned, true);
            this.EnsureItExists(SPHoleVisibilityType.HoleStateDipped, true);
            this.EnsureItExists(SPHoleVisibilityType.HoleStateReleased, true);
            this.EnsureItExists(SPHoleVisibilityType.HoleStateLoaded, true);

            this.EnsureItExists(SPHoleVisibilityType.DrillSurfA, true);
            this.EnsureItExists(SPHoleVisibilityType.DrillSurfB, true);
            this.EnsureItExists(SPHoleVisibilityType.DrillSurfC, true);
            this.EnsureItExists(SPHoleVisibilityType.DrillSurfD, true);

            this.EnsureItExists(SPHoleVisibilityType.FlagBlue, false);
            this.EnsureItExists(SPHoleVisibilityType.FlagGreen, false);
            this.EnsureItExists(SPHoleVisibilityType.FlagOrange, false);
            this.EnsureItExists(SPHoleVisibilityType.FlagRed, false);

            this.EnsureItExists(SPHoleVisibilityType.LogExBlockedHole, false);
            this.EnsureItExists(SPHoleVisibilityType.LogExExtraDet, false);
            this.EnsureItExists(SPHoleVisibilityType.LogExExtraHole, false);
            this.EnsureItExists(SPHoleVisibilityType.LogExMissingDet, false);
            this.EnsureItExists(SPHoleVisibilityType.LogExNoLog, false);
            this.EnsureItExists(SPHoleVisibilityType.LogExNotDrilled, false);
            this.EnsureItExists(SPHoleVisibilityType.LogExDeleted, false);

            this.EnsureItExists(SPHoleVisibilityType.ItemCount, false);

            this.EnsureItExists(SPHoleVisibilityType.FlagsUseGeneric, true);
            this.EnsureItExists(SPHoleVisibilityType.FlagsUseHoleTypes, false);
            this.EnsureItExists(SPHoleVisibilityType.FlagsUseMaterialTypes, false);
            this.EnsureItExists(SPHoleVisibilityType.FlagsUseEbsExceptions, false);
            this.EnsureItExists(SPHoleVisibilityType.FlagsUseLoadingState, false);

            // Hole types and their flag counterparts are added by name, all visible; names with no
            // enum member are skipped.
            for (int i = 1; i <= MAX_HOLE_TYPES; i++)
            {
                if (Enum.TryParse(String.Format(@"HoleType{0}", i), out SPHoleVisibilityType _type))
                {
                    this.EnsureItExists(_type, true);
                }

                if (Enum.TryParse(String.Format(@"FlagsHoleType{0}", i), out SPHoleVisibilityType _flgType))
                {
                    this.EnsureItExists(_flgType, true);
                }
            }
            // Material types and their flag counterparts are added the same way, up to
            // MAX_MATERIAL_TYPES.
            for (int i = 1; i <= MAX_MATERIAL_TYPES; i++)
            {
                if (Enum.TryParse(String.Format(@"MatType{0}", i), out SPHoleVisibilityType _type))
                {
                    this.EnsureItExists(_type, true);
                }

                if (Enum.TryParse(String.Format(@"FlagsMaterialType{0}", i), out SPHoleVisibilityType _flgType))
                {
                    this.EnsureItExists(_flgType, true);
                }
            }
            this.EnsureItExists(SPHoleVisibilityType.InterceptA, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptB, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptC, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptD, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptE, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptF, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptG, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptH, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptI, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptJ, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptK, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptL, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptM, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptN, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptO, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptP, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptQ, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptR, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptS, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptT, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptU, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptV, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptW, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptX, true);
            this.EnsureItExists(SPHoleVisibilityType.InterceptLabels, true);

            this.EnsureItExists(SPHoleVisibilityType.DrawCoal, false);

            // All twelve Cosmos state types start visible. At those defaults the IsHoleVisible
            // state stage rejects only holes with no state bits set.
            this.EnsureItExists(SPHoleVisibilityType.CosmosHoleStateDesigned, true);
            this.EnsureItExists(SPHoleVisibilityType.CosmosHoleStateDrilled, true);
            this.EnsureItExists(SPHoleVisibilityType.CosmosHoleStateNotDrilled, true);
            this.EnsureItExists(SPHoleVisibilityType.CosmosHoleStateDipped, true);
            this.EnsureItExists(SPHoleVisibilityType.CosmosHoleStatePartiallyLoaded, true);
            this.EnsureItExists(SPHoleVisibilityType.CosmosHoleStateFullyLoaded, true);
            this.EnsureItExists(SPHoleVisibilityType.CosmosHoleStateRedrilled, true);
            this.EnsureItExists(SPHoleVisibilityType.CosmosHoleStateRedrillRequired, true);
            this.EnsureItExists(SPHoleVisibilityType.CosmosHoleStateBackfillRequired, true);
            this.EnsureItExists(SPHoleVisibilityType.CosmosHoleStateBackfilled, true);
            this.EnsureItExists(SPHoleVisibilityType.CosmosHoleStateStemmed, true);
            this.EnsureItExists(SPHoleVisibilityType.CosmosHoleStateWet, true);

            // Only the Designed loading-state flag starts on.
            this.EnsureItExists(SPHoleVisibilityType.FlagsLoadingStateDesigned, true);
            this.EnsureItExists(SPHoleVisibilityType.FlagsLoadingStateDrilled, false);
            this.EnsureItExists(SPHoleVisibilityType.FlagsLoadingStateMeasured, false);
            this.EnsureItExists(SPHoleVisibilityType.FlagsLoadingStatePartiallyLoaded, false);
            this.EnsureItExists(SPHoleVisibilityType.FlagsLoadingStateLoaded, false);
            this.EnsureItExists(SPHoleVisibilityType.FlagsLoadingStateStemmed, false);
            this.EnsureItExists(SPHoleVisibilityType.FlagsLoadingStateNotDrilled, false);
            this.EnsureItExists(SPHoleVisibilityType.FlagsLoadingStateAbandoned, false);

            // The tunnel views' display options; they start hidden until a view turns them on.
            this.EnsureItExists(SPHoleVisibilityType.ShowLocations);
            this.EnsureItExists(SPHoleVisibilityType.ShowEBSTags);
            this.EnsureItExists(SPHoleVisibilityType.ShowTPADelays);
            this.EnsureItExists(SPHoleVisibilityType.hvHoleToe);
            this.EnsureItExists(SPHoleVisibilityType.hvInitiationPoints);
            this.EnsureItExists(SPHoleVisibilityType.hvHoleLoadNumber);
            this.EnsureItExists(SPHoleVisibilityType.hvDeckNumber);
            this.EnsureItExists(SPHoleVisibilityType.hvTime);
            this.EnsureItExists(SPHoleVisibilityType.hvHoleLoadTime);
            this.EnsureItExists(SPHoleVisibilityType.hvDeckType);
            this.EnsureItExists(SPHoleVisibilityType.dvBlastTimeMajMin);
            this.EnsureItExists(SPHoleVisibilityType.dvPackageCodes);
            this.EnsureItExists(SPHoleVisibilityType.Remain);
            this.EnsureItExists(SPHoleVisibilityType.RemainDeviated);
            this.EnsureItExists(SPHoleVisibilityType.RemainDeviatedGE);
            this.EnsureItExists(SPHoleVisibilityType.RemainDeviatedLT);
            this.EnsureItExists(SPHoleVisibilityType.RemainOnProfile);
            this.EnsureItExists(SPHoleVisibilityType.Blasted);
            this.EnsureItExists(SPHoleVisibilityType.BlastedLT);
            this.EnsureItExists(SPHoleVisibilityType.BlastedGE);
            this.EnsureItExists(SPHoleVisibilityType.Mucked);
            this.EnsureItExists(SPHoleVisibilityType.MuckedLT);
            this.EnsureItExists(SPHoleVisibilityType.MuckedGE);
            this.EnsureItExists(SPHoleVisibilityType.Firing);
            this.EnsureItExists(SPHoleVisibilityType.HoleDiagnostics);
            this.EnsureItExists(SPHoleVisibilityType.TieDiagnostics);
            this.EnsureItExists(SPHoleVisibilityType.NullHole);
            this.EnsureItExists(SPHoleVisibilityType.HolePlot);
            this.EnsureItExists(SPHoleVisibilityType.SPHTFrosted);
            this.EnsureItExists(SPHoleVisibilityType.HoleColor);
            this.EnsureItExists(SPHoleVisibilityType.Edevs);
            this.EnsureItExists(SPHoleVisibilityType.TOE_POSITION);
            this.EnsureItExists(SPHoleVisibilityType.NUMBER_DECKS);
            this.EnsureItExists(SPHoleVisibilityType.NUMBER_OF_CHARGES);
            this.EnsureItExists(SPHoleVisibilityType.HoleAngleLine);
            this.EnsureItExists(SPHoleVisibilityType.LoadedChargePlan);
            this.EnsureItExists(SPHoleVisibilityType.FiringTimesDeck);
            this.EnsureItExists(SPHoleVisibilityType.NominalFiringTime);
            this.EnsureItExists(SPHoleVisibilityType.FiringTimes);
            this.EnsureItExists(SPHoleVisibilityType.DrillingGradeHoleStart);
            this.EnsureItExists(SPHoleVisibilityType.PlannedGradeHoleStart);
            this.EnsureItExists(SPHoleVisibilityType.HoleStatusFlags);
            this.EnsureItExists(SPHoleVisibilityType.Hole);
            this.EnsureItExists(SPHoleVisibilityType.DesignedHB);
            this.EnsureItExists(SPHoleVisibilityType.Coords);
        }

        /// <summary>
        /// Finds the entry bound to the clicked item by reference and copies its Checked value into
        /// IsVisible. If no entry matches, _type stays HoleCollar, which makes TurnOnCollars return
        /// true.
        /// </summary>
        private void mnuItem_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            SPHoleVisibilityType _type = SPHoleVisibilityType.HoleCollar;
            foreach (KeyValuePair<SPHoleVisibilityType, SPHoleVisibilityData> _vis in this._List)
            {
                if (_vis.Value.MenuItem == e.Item)
                {
                    _vis.Value.IsVisible = (e.Item as BarCheckItem).Checked;
                    _type = _vis.Key;
                    break;
                }
            }
            // The notification carries the new checked state and whether collars should be turned
            // on for this type.
            NotificationMgr.PostNotification(new NotifyHoleVisibilityChanged((e.Item as BarCheckItem).Checked, TurnOnCollars(_type)));
        }

        /// <summary>
        /// Same lookup and update as the menu handler, for CheckEdit controls, matched by the
        /// sender reference.
        /// </summary>
        private void checkItem_CheckedChanged(object sender, EventArgs e)
        {
            SPHoleVisibilityType _type = SPHoleVisibilityType.HoleCollar;
            foreach(KeyValuePair<SPHoleVisibilityType, SPHoleVisibilityData> _vis in this._List)
            {
                if (_vis.Value.CheckEdit == sender)
                {
                    _vis.Value.IsVisible = (sender as CheckEdit).Checked;
                    _type = _vis.Key;
                    break;
                }
            }

            NotificationMgr.PostNotification(new NotifyHoleVisibilityChanged((sender as CheckEdit).Checked, TurnOnCollars(_type)));
        }

        /// <summary>
        /// Returns false only for the grid, the axes and the four drill surfaces. GridLabels and
        /// every other type return true.
        /// </summary>
        private bool TurnOnCollars(SPHoleVisibilityType visType)
        {
            if (visType == SPHoleVisibilityType.Grid || visType == SPHoleVisibilityType.Axes || visType == SPHoleVisibilityType.DrillSurfA || visType == SPHoleVisibilityType.DrillSurfB ||
                visType == SPHoleVisibilityType.DrillSurfC || visType == SPHoleVisibilityType.DrillSurfD)
            {
                return false;
            }
           
            return true;
        }

        /// <summary>
        /// Returns null, as IXmlSerializable implementations normally do.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return (null);
        }
        /// <summary>
        /// The reader must be an XmlExtendedReader. Elements are read in the order WriteXml writes
        /// them: List, TextXOffset, TextYOffset, TextAngle.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            XmlExtendedReader r = reader as XmlExtendedReader;
            List<SPHoleVisibilityData> _listVisibleData = new List<SPHoleVisibilityData>();
            r.ReadList("List", _listVisibleData);
            // Clearing drops every entry along with its bound menu item or CheckEdit reference.
            // Add then throws if the saved list holds the same VisType twice.
            this._List.Clear();
            foreach (SPHoleVisibilityData _data in _listVisibleData)
            {
                this._List.Add(_data.VisType, _data);
            }
            // Restores defaults for any type the saved list lacked.
            EnsureAllExist();
            // The current value is passed to ReadInt alongside the element name.
            this._TextXOffset = r.ReadInt("TextXOffset", this._TextXOffset);
            this._TextYOffset = r.ReadInt("TextYOffset", this._TextYOffset);
            this._TextAngle = r.ReadDouble("TextAngle", this._TextAngle);
        }
        /// <summary>
        /// The writer must be an XmlExtendedWriter. Every dictionary entry is written, in
        /// dictionary order, followed by the text values. HoleColors, TypeNames, FilterSelected and
        /// the logger selections are not written.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter w = writer as XmlExtendedWriter;
            List<SPHoleVisibilityData> _listVisibleData = new List<SPHoleVisibilityData>();
            foreach (KeyValuePair<SPHoleVisibilityType, SPHoleVisibilityData> _vis in this._List)
            {
                _listVisibleData.Add(_vis.Value);
            }
            w.WriteList("List", _listVisibleData);
            w.WriteValue("TextXOffset", this._TextXOffset);
            w.WriteValue("TextYOffset", this._TextYOffset);
            w.WriteValue("TextAngle", this._TextAngle);
        }
    }
}
