/*
 * Keeps a two-way mapping between fixed internal field keys and the column names shown to the
 * user, which come from the string resources. The constructor fills both tables in one pass, and
 * lookups after that only read them. A null argument or a name that is not in the table gives
 * null, because a Hashtable indexer returns null for a missing key.
 */
namespace Galmevo.SPTunnels.Imports
{
	using System.Collections;
    using Galmevo.SPTunnels.Properties;

	public sealed class SPTextImporterFieldConverter
	{
		private Hashtable xmlToDisplay;
		private Hashtable displayToXml;

		/// <summary>
		/// SPTextImporterFormat uses this to turn the column names a user picked into the keys it
		/// stores.
		/// </summary>
		public string xml(string display)
		{
			if (display != null) return (string)displayToXml[display];
			return null;
		}

		public string display(string xml)
		{
			if (xml != null) return (string)xmlToDisplay[xml];
			return null;
		}

        public SPTextImporterFieldConverter()
        {
            generateMap();
        }


        /// <summary>
        /// Names must be unique on both sides. Hashtable.Add throws ArgumentException on a
        /// duplicate key, so two keys sharing one resource text would make the constructor fail.
        /// </summary>
        private void generateMap()
		{

            xmlToDisplay = new Hashtable();
            displayToXml = new Hashtable();

            // Header/Text Row mapping
            add("X", "X");
            add("Y", "Y");
            add("Z", "Z");


            add("ID", "ID");
            add("ToeX", strResources.stExportToeX);
            add("ToeY", strResources.stExportToeY);
            add("ToeZ", strResources.stExportToeZ);
            add("Length", strResources.stExportLength);
            add("DesignLength", strResources.stExportActualDesignLength);
            add("Subdrill", strResources.stExportSubdrill);

            add("Angle", strResources.stExportAngle);
            add("Diameter", strResources.stExportDiameter);
            add("Bearing", strResources.stExportBearing);
            add("Depth", strResources.stExportDetDepth);
            add("Delay", strResources.stExportDetDelay);
            add("Serial", strResources.stExportDetSerial);
            add("DeckLength", strResources.stExportDeckLength);
            add("DeckWeight", strResources.stExportActualDeckWeight);
            add("DeckContents", strResources.stExportDeckContents);
            add("DipLength", strResources.stExportDipLength);
            add("WetDry", strResources.stExportWetDry);
            add("DepthToWater", strResources.stExportDepthToWater);
            add("AmountOfWater", strResources.stExportAmountOfWater);
            add("WetSides", strResources.stExportWetSides);
            add("Comment", strResources.stExportComment);
            add("Layer", strResources.stExportLayer);
            add("HoleType", strResources.stExportHoleType);
            add("MaterialType", strResources.stExportMaterialType);
            add("Temperature", strResources.stExportTemperature);
            add("Stemming", strResources.stExportActualStemming);
            add("SpecificEnergy", strResources.stExportSpecificEnergy);
        }

		/// <summary>
		/// Writing both directions together keeps each table the exact inverse of the other.
		/// </summary>
		private void add(string xml, string display)
		{
			xmlToDisplay.Add(xml, display);
			displayToXml.Add(display, xml);
		}
	}
}
