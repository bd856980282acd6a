using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels.Exports
{
    /// <summary>
    /// The column names of the tunnel text export. A field is stored under the name it is shown
    /// with; the per-deck and per-initiation-point fields expand into one column (or a group of
    /// columns) for each deck or initiation point, as SPTextExporter's field map fills them.
    /// </summary>
    public class SPTTextExporterFieldConverter
    {
        /// <summary>The column heading of a field: its own name.</summary>
        public string Display(string field)
        {
            return field;
        }

        /// <summary>True for the fields written once per deck or per initiation point.</summary>
        public bool RequiresExpansion(string field)
        {
            return IsDeckField(field) || IsInitiationPointField(field);
        }

        /// <summary>
        /// The headings of one repeat of an expanded field, in the order the field map writes the
        /// values: the combined deck field has length, weight, start and contents; the combined
        /// initiation point field has depth and delay; the actual as loaded field has the product, the
        /// booster and the loaded flag; the others are one column each.
        /// </summary>
        public string[] ExpandList(string field)
        {
            if (field == strResources.stExportDecks)
                return new[] { strResources.stExportDeckLength, strResources.stExportDeckWeight, strResources.stExportDeckStart, strResources.stExportDeckContents };
            if (field == strResources.stExportEBSInitiationPoints)
                return new[] { strResources.stExportDetDepth, strResources.stExportDetDelay };
            if (field == strResources.stExportActualAsLoaded)
                return new[] { strResources.stExportDeckContents, strResources.stBoosters, strResources.stExportActualAsLoaded };
            return new[] { field };
        }

        /// <summary>How often an expanded field repeats: once per deck or per initiation point.</summary>
        public int WhichMax(string field, int maxDecks, int maxInitiationPoints)
        {
            return IsDeckField(field) ? maxDecks : maxInitiationPoints;
        }

        private static bool IsDeckField(string field)
        {
            return field == strResources.stExportDecks || field == strResources.stExportDeckLength ||
                   field == strResources.stExportDeckWeight || field == strResources.stExportDeckContents ||
                   field == strResources.stExportActualAsLoaded;
        }

        private static bool IsInitiationPointField(string field)
        {
            return field == strResources.stExportEBSInitiationPoints || field == strResources.stExportDetDepth ||
                   field == strResources.stExportDetDelay || field == strResources.stExportDetSerial;
        }
    }
}
