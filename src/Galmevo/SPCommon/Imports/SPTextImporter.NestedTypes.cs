/*
 * Supports text import by defining the nested helpers SPTextImporter uses: a sortable
 * measure-while-drilling reading, the kinds of import, small state structs passed by ref, and
 * predicate objects for matching strings and holes. AddPointOrPolyline turns a collected
 * coordinate list into a point or a polyline on a layer and updates the counters in CoordsState.
 * RowImportContext holds one parsed row with its line number, target hole and importer, and adds
 * an actual backfill deck from that row. The deck's length is subtracted from the shared
 * HorizonState, so the caller sees the new running horizon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmevo.CommonDesign;
using QuateLio;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Imports.Text;

namespace Galmevo.SPCommon.Imports
{
    public partial class SPTextImporter
    {

        #region Import MWD Class
        /// <summary>
        /// One MWD reading. CompareTo sorts readings by HoleID, then by depth, so a sorted list
        /// groups each hole's readings in increasing depth, e.g. ("A",5), ("A",10), ("B",1).
        /// </summary>
        private class MwdImportClass: IComparable
        {
            public string HoleID;
            public double DepthDownHole;
            public double MwdValue;

            public int CompareTo(object obj)
            {
                if (obj is MwdImportClass)
                {
                    int nHoleId = HoleID.CompareTo(((MwdImportClass)obj).HoleID);
                    if (nHoleId == 0)
                        return DepthDownHole.CompareTo(((MwdImportClass)obj).DepthDownHole);
                    else
                        return nHoleId;
                }
                else
                {
                    // Any object of another type compares as equal instead of throwing.
                    return 0;
                }
            }
        }

        #endregion

        /// <summary>
        /// Unknown has no explicit value, so it takes 4, the next after measureWhileDrilling.
        /// </summary>
        public enum ImportType
        {
            polyline = 0,
            blastholes = 1,
            points = 2,
            measureWhileDrilling = 3,
            Unknown
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        private struct HorizonState

        {

            /// <summary>
            /// Running horizon owned by the caller; AddActualBackfillDeck lowers it by each
            /// backfill deck it adds.
            /// </summary>
            public double currentHorizon;
    }
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        private struct EntityContext

        {

            public string DisplayText;
            public SPBaseBlast project;
    }
        /// <summary>
        /// Does nothing when the layer is null. One coordinate becomes a point, two or more become
        /// a polyline, and an empty list adds nothing. Each entity is added to the project and then
        /// marked for undo, and the matching counter in coords goes up, which the caller sees
        /// through the ref.
        /// </summary>
        private static void AddPointOrPolyline(Galmevo.EVLibrary.ILayer aLayer, ref SPTextImporter.EntityContext context, ref SPTextImporter.CoordsState coords)
        {
            if (aLayer != null)
            {
                if (coords.coordsList.Count == 1)
                {
                    Galmevo.EVLibrary.PointClass pointClass = new Galmevo.EVLibrary.PointClass(coords.coordsList[0], aLayer);
                    pointClass.DisplayText = context.DisplayText;
                    context.project.AddEntity((Galmevo.EVLibrary.BaseEntity)pointClass, false);
                    context.project.UndoManager.MarkForAddUndo((QuateLio.IUndoDataObject)pointClass);
                    coords.pointsAdded++;
                }
                else
                {
                    // Reached only when the count is not 1, so this returns on an empty list.
                    if (coords.coordsList.Count <= 1)
                    {
                        return;
                    }
                    Galmevo.EVLibrary.PolylineClass polylineClass = new Galmevo.EVLibrary.PolylineClass(Galmevo.EVLibrary.PolylineClassType.Polyline, aLayer);
                    ((Galmevo.EVLibrary.BasePolyline)polylineClass).CoordsList = coords.coordsList;
                    polylineClass.DisplayText = context.DisplayText;
                    context.project.AddEntity((Galmevo.EVLibrary.BaseEntity)polylineClass, false);
                    context.project.UndoManager.MarkForAddUndo((QuateLio.IUndoDataObject)polylineClass);
                    coords.linesAdded++;
                }
            }
            
        }
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        private struct CoordsState

        {

            /// <summary>
            /// Coordinates collected for the current entity. The list object is assigned to the
            /// polyline's CoordsList.
            /// </summary>
            public System.Collections.Generic.List<Galmevo.EVLibrary.T3DVector> coordsList;

            public int pointsAdded;

            public int linesAdded;
    }

        /// <summary>
        /// Per-row data shared by the predicate methods below and by AddActualBackfillDeck.
        /// </summary>
        private sealed class RowImportContext

        {

            public string strValue;

            public Galmevo.CommonDesign.BaseHole hole;

            public SPTextImporter importer;

            public string[] row;

            public int lineNum;

            /// <summary>
            /// Only x is lowered and trimmed, so strValue must already be lowercase and trimmed for
            /// a match. The next two methods use the same test.
            /// </summary>
            internal bool MatchesStrValue(string x)
            {
            return x.ToLower().Trim() == this.strValue;
            }

            internal bool MatchesStrValueSecond(string x)
            {
            return x.ToLower().Trim() == this.strValue;
            }

            /// <summary>
            /// HoleID is compared exactly, with case and spaces significant, and redrilled holes
            /// are excluded.
            /// </summary>
            internal bool IsSameHoleNotRedrilled(Galmevo.CommonDesign.BaseHole x)
            {
            return x.HoleID == this.hole.HoleID && !x.IsRedrilled;
            }

            internal bool MatchesStrValueThird(string x)
            {
            return x.ToLower().Trim() == this.strValue;
            }
            /// <summary>
            /// Returns false when the row names a product that cannot be resolved or is not a
            /// stemming product. Otherwise it returns true, whether or not a deck was added.
            /// </summary>
            internal bool AddActualBackfillDeck(ref SPTextImporter.HorizonState horizonState)
            {
                // Starts from the project's default backfill, which is null if that resource is
                // not an ExplResource.
                Galmevo.RMLibrary.ExplResource explResource = ((Galmevo.RMLibrary.RMResourceMgr)this.importer._Project.Resources).GetResource(((Galmevo.CommonDesign.IBaseDesignContext)this.importer._Project.SPDesignData).BackfillRID) as Galmevo.RMLibrary.ExplResource;
                double? backfillLength = null;
                double? backfillHorizon = null;
                string productName = null;
                // The project's default backfill is used unless the file has a backfill product
                // column, in which case the row must name its own product.
                if (this.importer._Parser.Format.HasField(Galmevo.SPCommon.Imports.Text.SPTextImporterFieldType.ActualBackfillProduct))
                {
                    explResource = null;
                    productName = this.importer._Parser.Cell(this.row, Galmevo.SPCommon.Imports.Text.SPTextImporterFieldType.ActualBackfillProduct) ;
                    if (productName == null)
                    {
                        // A missing product cell ends the step with success and adds no deck.
                        return true;
                    }
                    productName = productName.Trim() ;
                    // A blank name leaves explResource null, so the check below returns false.
                    if (!string.IsNullOrWhiteSpace(productName))
                    {
                        explResource = ((Galmevo.RMLibrary.RMResourceMgr)this.importer._Project.Resources).GetResource(this.importer._Lookup.GetLookup(productName)) as Galmevo.RMLibrary.ExplResource;
                    }
                    if (explResource == null)
                    {
                        return false;
                    }
                    if (!explResource.Stemming)
                    {
                        // An error text is recorded only for a non-stemming product; an unknown
                        // product returns false without adding one here.
                        this.importer._Errors.Add(string.Format(Galmevo.SPCommon.Properties.StrResources.stBackfillNotInert, this.lineNum, this.importer._Parser.Cell(this.row, Galmevo.SPCommon.Imports.Text.SPTextImporterFieldType.ID)));
                        return false;
                    }
                }
                backfillLength = null;
                if (this.importer._Parser.Format.HasField(Galmevo.SPCommon.Imports.Text.SPTextImporterFieldType.ActualBackfillLength) && this.importer._Parser.Cell(this.row, Galmevo.SPCommon.Imports.Text.SPTextImporterFieldType.ActualBackfillLength) != null)
                {
                    // The cell is parsed as a local number and converted from external length
                    // units.
                    backfillLength=new double?( QuateLio.UnitsMgr.ConvertExternal(this.importer.LocalParse(this.importer._Parser.Cell(this.row, Galmevo.SPCommon.Imports.Text.SPTextImporterFieldType.ActualBackfillLength)), QuateLio.UnitType.Length));
                }
                backfillHorizon = null;
                if (this.importer._Parser.Format.HasField(Galmevo.SPCommon.Imports.Text.SPTextImporterFieldType.ActualBackfillHorizon) && this.importer._Parser.Cell(this.row, Galmevo.SPCommon.Imports.Text.SPTextImporterFieldType.ActualBackfillHorizon) != null)
                {
                    backfillHorizon = new double?(QuateLio.UnitsMgr.ConvertExternal(this.importer.LocalParse(this.importer._Parser.Cell(this.row, Galmevo.SPCommon.Imports.Text.SPTextImporterFieldType.ActualBackfillHorizon)), QuateLio.UnitType.Length));
                }
                // A deck needs a resource and either an explicit length or a horizon above the
                // hole's length. For a 12 m hole, horizon 3 qualifies, while horizon 12 or more
                // adds nothing.
                if (explResource != null && (backfillLength.HasValue || (backfillHorizon.HasValue && backfillHorizon.Value < this.hole.Length)))
                {
                    // The backfill deck is inserted at position 0 of the actual loading.
                    Galmevo.CommonDesign.HoleLoadingDeck holeLoadingDeck = this.hole.ActualLoading.AddDeck(0, Galmevo.CommonDesign.HoleDeckType.BackFill);
                    holeLoadingDeck.Explosive = explResource;
                    // These flags record which deck properties came from imported actuals.
                    holeLoadingDeck.ActualsEnteredForProperties |= Galmevo.CommonDesign.DeckProperties.NameExpl;
                    // An explicit length takes priority when both length and horizon are given.
                    if (backfillLength.HasValue)
                    {
                        holeLoadingDeck.Length = backfillLength.Value;
                        holeLoadingDeck.ActualsEnteredForProperties |= Galmevo.CommonDesign.DeckProperties.Length;
                    }
                    else if (backfillHorizon.HasValue)
                    {
                        // Length is measured from the horizon to the hole length, e.g. 12 − 3 = 9.
                        holeLoadingDeck.Length = this.hole.Length - backfillHorizon.Value;
                        holeLoadingDeck.ActualsEnteredForProperties |= Galmevo.CommonDesign.DeckProperties.Length;
                    }
                    // With the 9 m deck above, a running horizon of 12 drops to 3.
                    horizonState.currentHorizon -= holeLoadingDeck.Length;
                }
                return true;
            }
    }
        /// <summary>
        /// Matches hole IDs ignoring surrounding spaces and case, so " a1 " matches "A1".
        /// </summary>
        private sealed class HoleIdMatcher

        {

            public string holeId;

            internal bool Matches(Galmevo.CommonDesign.BaseHole x)
            {
            return x.HoleID.Trim().ToUpper() == this.holeId.Trim().ToUpper();
            }
    }
        /// <summary>
        /// Ordinal, case-insensitive equality with no trimming, unlike the lowercase-and-trim tests
        /// in RowImportContext.
        /// </summary>
        private sealed class TempValueMatcher

        {

            public string tempValue;

            internal bool Matches(string x)
            {
            return string.Equals(this.tempValue, x, System.StringComparison.OrdinalIgnoreCase) ;
            }
    }
        /// <summary>
        /// Behaves exactly like TempValueMatcher.
        /// </summary>
        private sealed class OtherTempValueMatcher

        {

            public string tempValue;

            internal bool Matches(string x)
            {
            return string.Equals(this.tempValue, x, System.StringComparison.OrdinalIgnoreCase) ;
            }
    }
    }
}
