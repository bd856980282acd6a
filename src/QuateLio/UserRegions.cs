/*
 * Supplies a fixed set of region codes, turns each code into a display name read from a resource
 * class, and fills a caller's list with items that pair the name with the code. PopulateList
 * drives the flow: it takes a fresh list from GetRegionCodes and passes each code through
 * TranslateRegion before wrapping it in an item. The class holds no fields, so calls share no
 * state and may come in any order. The only outside input is the resource culture in effect at
 * call time, which decides the names produced.
 */
using System.Collections.Generic;
using System.Windows;
using Calnoza.WinForms;

namespace QuateLio
{
    /// <summary>
    /// Static helper that pairs each supported region code with its localized display name. The
    /// code list and the name lookup are kept as two separate hand-written sequences, so adding or
    /// removing a region means editing both GetRegionCodes and TranslateRegion.
    /// </summary>
    public class UserRegions
    {
        /// <summary>
        /// Builds a new list on every call, so callers may change the returned list without
        /// affecting later calls. The order of the Add calls is the order the entries appear in any
        /// list filled by PopulateList. Nothing here sorts the entries by their translated names.
        /// </summary>
        public static List<string> GetRegionCodes()
        {
            // Most entries are three-letter codes, but a few are two letters ("BE", "DE", "FR",
            // "HK", "PL", "UK"). These strings are matched exactly by TranslateRegion, so any code
            // stored elsewhere must use the same spelling and case.
            List<string> res = new List<string>();
            // The list starts empty, so this first Add puts "AFG" at index 0 and makes it the
            // first entry in any list built by PopulateList. Inserting a new code between two
            // existing Add calls moves every later entry's index up by one.
            res.Add("AFG");
            res.Add("ALB");
            res.Add("DZA");
            res.Add("AGO");
            // Nothing checks for duplicate codes when they are added. A repeated Add would give a
            // populated list two identical entries with the same name, because TranslateRegion
            // returns the same string for the same code.
            res.Add("AIA");
            res.Add("ATG");
            res.Add("ARG");
            res.Add("ARM");
            res.Add("AUS");
            res.Add("AUT");
            res.Add("AZE");
            // "BHS" and "BHR" share their first two letters. Nothing here or in TranslateRegion
            // looks at prefixes, so a new code that begins like an existing one needs no special
            // handling.
            res.Add("BHS");
            res.Add("BHR");
            res.Add("BGD");
            res.Add("BRB");
            res.Add("BLR");
            // Two-letter code kept as written. TranslateRegion compares against this exact string.
            res.Add("BE");
            // The sequence mixes two-letter and three-letter codes. Code length alone cannot tell
            // whether a string belongs to this set; only a match against these entries, or against
            // a TranslateRegion branch, settles that.
            res.Add("BLZ");
            res.Add("BEN");
            res.Add("BMU");
            res.Add("BTN");
            res.Add("BOL");
            res.Add("BIH");
            res.Add("BWA");
            res.Add("BRA");
            res.Add("BRN");
            res.Add("BGR");
            res.Add("BFA");
            res.Add("BDI");
            res.Add("KHM");
            res.Add("CMR");
            res.Add("CAN");
            res.Add("CAF");
            res.Add("TCD");
            res.Add("CHL");
            res.Add("CHN");
            res.Add("COL");
            res.Add("COD");
            res.Add("COG");
            res.Add("CRI");
            res.Add("CIV");
            res.Add("HRV");
            res.Add("CUB");
            res.Add("CYP");
            res.Add("CZE");
            res.Add("DNK");
            res.Add("DJI");
            res.Add("DMA");
            res.Add("DOM");
            res.Add("ECU");
            res.Add("EGY");
            res.Add("SLV");
            res.Add("GNQ");
            res.Add("ERI");
            res.Add("EST");
            res.Add("ETH");
            res.Add("FJI");
            // "FR" and "FRA" are separate entries here, and TranslateRegion gives each its own
            // resource string.
            res.Add("FR");
            // This entry follows directly after "FR". Removing either one leaves the other in
            // place, because TranslateRegion compares the two strings separately and never treats
            // them as variants of one code.
            res.Add("FRA");
            res.Add("GAB");
            res.Add("GMB");
            res.Add("GEO");
            // Another two-letter entry. String equality in TranslateRegion matches only "DE"
            // itself, not a longer or shorter spelling.
            res.Add("DE");
            res.Add("GHA");
            res.Add("GIB");
            res.Add("GRC");
            res.Add("GRL");
            res.Add("GRD");
            res.Add("GUM");
            res.Add("GTM");
            res.Add("GIN");
            res.Add("GUY");
            res.Add("HTI");
            res.Add("HND");
            // PopulateList passes this exact string as the second constructor argument of its
            // item, next to the translated name. Its spelling therefore has to stay in step with
            // the "HK" branch.
            res.Add("HK");
            res.Add("HUN");
            res.Add("ISL");
            res.Add("IND");
            res.Add("IDN");
            res.Add("IRN");
            res.Add("IRQ");
            res.Add("IRL");
            res.Add("ISR");
            res.Add("ITA");
            res.Add("JAM");
            res.Add("JPN");
            res.Add("JOR");
            res.Add("KAZ");
            res.Add("KEN");
            // "PRK" and "KOR" sit next to each other and map to separate resource strings. Every
            // comparison in TranslateRegion uses the whole string, so neighbouring or similar
            // codes never interfere.
            res.Add("PRK");
            res.Add("KOR");
            res.Add("KWT");
            res.Add("KGZ");
            res.Add("LVA");
            res.Add("LBN");
            res.Add("LSO");
            res.Add("LBR");
            res.Add("LBY");
            res.Add("LTU");
            res.Add("LUX");
            // Position in this sequence is the only ordering a populated list gets. Entries are
            // not grouped by length or sorted by display name, so a translated list need not look
            // alphabetical in every culture.
            res.Add("MAC");
            res.Add("MKD");
            res.Add("MDG");
            res.Add("MWI");
            res.Add("MYS");
            res.Add("MLI");
            res.Add("MLT");
            res.Add("MRT");
            res.Add("MUS");
            res.Add("MEX");
            res.Add("MDA");
            res.Add("MCO");
            res.Add("MNG");
            res.Add("MSR");
            res.Add("MAR");
            res.Add("MOZ");
            res.Add("MMR");
            res.Add("NAM");
            res.Add("NPL");
            res.Add("NLD");
            res.Add("NCL");
            res.Add("NZL");
            res.Add("NIC");
            res.Add("NER");
            res.Add("NGA");
            res.Add("NIU");
            res.Add("NOR");
            res.Add("OMN");
            res.Add("PAK");
            res.Add("PAN");
            res.Add("PNG");
            res.Add("PRY");
            res.Add("PER");
            res.Add("PHL");
            // A two-letter entry among three-letter neighbours. Changing its spelling also needs
            // the same edit to the "PL" branch in TranslateRegion. Otherwise the new code would
            // fall through to the fallback and be shown raw.
            res.Add("PL");
            res.Add("PRT");
            res.Add("PRI");
            res.Add("QAT");
            res.Add("ROU");
            res.Add("RUS");
            res.Add("RWA");
            res.Add("WSM");
            res.Add("SAU");
            res.Add("SEN");
            // Each Add grows the list by one, and the finished list holds 186 codes. PopulateList
            // adds one item per code, so a list passed in with 3 old items ends with 186 entries.
            res.Add("SCG");
            res.Add("SYC");
            res.Add("SLE");
            res.Add("SGP");
            res.Add("SVK");
            res.Add("SVN");
            res.Add("SLB");
            res.Add("SOM");
            res.Add("ZAF");
            res.Add("ESP");
            res.Add("LKA");
            res.Add("SDN");
            res.Add("SUR");
            res.Add("SWZ");
            res.Add("SWE");
            res.Add("CHE");
            res.Add("SYR");
            res.Add("TWN");
            res.Add("TJK");
            res.Add("TZA");
            res.Add("THA");
            res.Add("TLS");
            res.Add("TGO");
            res.Add("TON");
            res.Add("TTO");
            res.Add("TUN");
            res.Add("TUR");
            res.Add("TKM");
            res.Add("UGA");
            res.Add("UKR");
            res.Add("ARE");
            // Changing this spelling alone would leave the "UK" branch in TranslateRegion
            // unreached from the list. PopulateList would then show the new string itself as
            // display text, unless it equals some other branch's code.
            res.Add("UK");
            res.Add("USA");
            res.Add("URY");
            res.Add("UZB");
            res.Add("VUT");
            res.Add("VEN");
            res.Add("VNM");
            res.Add("ESH");
            res.Add("YEM");
            res.Add("ZMB");
            // The final Add sets the last entry of any populated list. Codes added after this line
            // appear at the end of a filled list, whatever their translated names are.
            res.Add("ZWE");

            // Returns the new list itself rather than a read-only view, so a caller may sort,
            // filter or extend it. PopulateList does none of this and iterates the list as built.
            return res;
        }

        /// <summary>
        /// Maps a region code to its localized name by exact, case-sensitive string comparison. For
        /// example, "usa" or "USA " does not match "USA". Any code without a branch, including an
        /// empty string, is returned unchanged. A null code matches no branch and is returned as
        /// null. The lookup uses the culture the resource strings resolve for at call time, so
        /// names are read fresh on every call.
        /// </summary>
        public static string TranslateRegion(string region)
        {
            // The branches are tested one after another, so a lookup costs up to one comparison
            // per supported code. Each code appears only once, so the order of the branches does
            // not change the result.
            if (region == "AFG")
                return Properties.StrResources.stAFGHANISTAN;
            // Every check uses the string == operator, which compares content character by
            // character and does not throw on null. A null region fails each test in turn and
            // reaches the final return.
            if (region == "ALB")
                return Properties.StrResources.stALBANIA;
            if (region == "DZA")
                return Properties.StrResources.stALGERIA;
            if (region == "AGO")
                return Properties.StrResources.stANGOLA;
            if (region == "AIA")
                return Properties.StrResources.stANGUILLA;
            if (region == "ATG")
                return Properties.StrResources.stANTIGUABARBUDA;
            if (region == "ARG")
                return Properties.StrResources.stARGENTINA;
            if (region == "ARM")
                return Properties.StrResources.stARMENIA;
            if (region == "AUS")
                return Properties.StrResources.stAUSTRALIA;
            if (region == "AUT")
                return Properties.StrResources.stAUSTRIA;
            if (region == "AZE")
                return Properties.StrResources.stAZERBAIJAN;
            if (region == "BHS")
                return Properties.StrResources.stBAHAMAS;
            if (region == "BHR")
                return Properties.StrResources.stBAHRAIN;
            if (region == "BGD")
                return Properties.StrResources.stBANGLADESH;
            if (region == "BRB")
                return Properties.StrResources.stBARBADOS;
            if (region == "BLR")
                return Properties.StrResources.stBELARUS;
            // A two-letter branch. Passing "BEL" does not reach it: "BEL" fails every comparison
            // and is returned as "BEL".
            if (region == "BE")
                return Properties.StrResources.stBELGIUM;
            if (region == "BLZ")
                return Properties.StrResources.stBELIZE;
            if (region == "BEN")
                return Properties.StrResources.stBENIN;
            if (region == "BMU")
                return Properties.StrResources.stBERMUDA;
            if (region == "BTN")
                return Properties.StrResources.stBHUTAN;
            if (region == "BOL")
                return Properties.StrResources.stBOLIVIA;
            if (region == "BIH")
                return Properties.StrResources.stBOSNIAHERZEGOWINA;
            if (region == "BWA")
                return Properties.StrResources.stBOTSWANA;
            if (region == "BRA")
                return Properties.StrResources.stBRAZIL;
            if (region == "BRN")
                return Properties.StrResources.stBRUNEI;
            if (region == "BGR")
                return Properties.StrResources.stBULGARIA;
            if (region == "BFA")
                return Properties.StrResources.stBURKINAFASO;
            if (region == "BDI")
                return Properties.StrResources.stBURUNDI;
            if (region == "KHM")
                return Properties.StrResources.stCAMBODIA;
            if (region == "CMR")
                return Properties.StrResources.stCAMEROON;
            if (region == "CAN")
                return Properties.StrResources.stCANADA;
            if (region == "CAF")
                return Properties.StrResources.stCENTRALAFRICANREPUBLIC;
            if (region == "TCD")
                return Properties.StrResources.stCHAD;
            if (region == "CHL")
                return Properties.StrResources.stCHILE;
            if (region == "CHN")
                return Properties.StrResources.stCHINA;
            if (region == "COL")
                return Properties.StrResources.stCOLOMBIA;
            // "COD" and "COG" differ only in their last letter, and each returns its own resource
            // property. A value with trailing whitespace, such as "COD ", matches neither and is
            // returned unchanged.
            if (region == "COD")
                return Properties.StrResources.stCONGODemocratic;
            if (region == "COG")
                return Properties.StrResources.stCONGO;
            if (region == "CRI")
                return Properties.StrResources.stCOSTARICA;
            if (region == "CIV")
                return Properties.StrResources.stCOTEDIVOIRE;
            if (region == "HRV")
                return Properties.StrResources.stCROATIA;
            if (region == "CUB")
                return Properties.StrResources.stCUBA;
            if (region == "CYP")
                return Properties.StrResources.stCYPRUS;
            if (region == "CZE")
                return Properties.StrResources.stCZECHREPUBLIC;
            if (region == "DNK")
                return Properties.StrResources.stDENMARK;
            if (region == "DJI")
                return Properties.StrResources.stDJIBOUTI;
            if (region == "DMA")
                return Properties.StrResources.stDOMINICA;
            if (region == "DOM")
                return Properties.StrResources.stDOMINICANREPUBLIC;
            if (region == "ECU")
                return Properties.StrResources.stECUADOR;
            if (region == "EGY")
                return Properties.StrResources.stEGYPT;
            if (region == "SLV")
                return Properties.StrResources.stELSALVADOR;
            if (region == "GNQ")
                return Properties.StrResources.stEQUATORIALGUINEA;
            if (region == "ERI")
                return Properties.StrResources.stERITREA;
            if (region == "EST")
                return Properties.StrResources.stESTONIA;
            if (region == "ETH")
                return Properties.StrResources.stETHIOPIA;
            if (region == "FJI")
                return Properties.StrResources.stFIJI;
            // This branch is matched by "FR", not "FRA". The "FRA" branch follows.
            if (region == "FR")
                return Properties.StrResources.stFINLAND;
            // Reached only when region is exactly "FRA". The earlier "FR" test fails for it
            // because equality needs the whole string, not a prefix.
            if (region == "FRA")
                return Properties.StrResources.stFRANCE;
            if (region == "GAB")
                return Properties.StrResources.stGABON;
            if (region == "GMB")
                return Properties.StrResources.stGAMBIA;
            if (region == "GEO")
                return Properties.StrResources.stGEORGIA;
            // Lower-case "de" fails this test, since the comparison is case-sensitive. Callers
            // that hold codes in another case must change them to this casing before calling, or
            // they get the raw code back.
            if (region == "DE")
                return Properties.StrResources.stGERMANY;
            if (region == "GHA")
                return Properties.StrResources.stGHANA;
            if (region == "GIB")
                return Properties.StrResources.stGIBRALTAR;
            if (region == "GRC")
                return Properties.StrResources.stGREECE;
            if (region == "GRL")
                return Properties.StrResources.stGREENLAND;
            if (region == "GRD")
                return Properties.StrResources.stGRENADA;
            if (region == "GUM")
                return Properties.StrResources.stGUAM;
            if (region == "GTM")
                return Properties.StrResources.stGUATEMALA;
            if (region == "GIN")
                return Properties.StrResources.stGUINEA;
            if (region == "GUY")
                return Properties.StrResources.stGUYANA;
            if (region == "HTI")
                return Properties.StrResources.stHAITI;
            if (region == "HND")
                return Properties.StrResources.stHONDURAS;
            // A code stored elsewhere in another form, for example with a leading space, skips
            // this branch and reaches the fallback. It is then shown as the raw string rather than
            // as this name.
            if (region == "HK")
                return Properties.StrResources.stHONGKONG;
            if (region == "HUN")
                return Properties.StrResources.stHUNGARY;
            if (region == "ISL")
                return Properties.StrResources.stICELAND;
            if (region == "IND")
                return Properties.StrResources.stINDIA;
            if (region == "IDN")
                return Properties.StrResources.stINDONESIA;
            if (region == "IRN")
                return Properties.StrResources.stIRAN;
            if (region == "IRQ")
                return Properties.StrResources.stIRAQ;
            if (region == "IRL")
                return Properties.StrResources.stIRELAND;
            if (region == "ISR")
                return Properties.StrResources.stISRAEL;
            if (region == "ITA")
                return Properties.StrResources.stITALY;
            if (region == "JAM")
                return Properties.StrResources.stJAMAICA;
            if (region == "JPN")
                return Properties.StrResources.stJAPAN;
            if (region == "JOR")
                return Properties.StrResources.stJORDAN;
            if (region == "KAZ")
                return Properties.StrResources.stKAZAKHSTAN;
            if (region == "KEN")
                return Properties.StrResources.stKENYA;
            if (region == "PRK")
                return Properties.StrResources.stKOREADEMOCRATIC;
            if (region == "KOR")
                return Properties.StrResources.stKOREAREPUBLIC;
            if (region == "KWT")
                return Properties.StrResources.stKUWAIT;
            if (region == "KGZ")
                return Properties.StrResources.stKYRGYZSTAN;
            if (region == "LVA")
                return Properties.StrResources.stLATVIA;
            if (region == "LBN")
                return Properties.StrResources.stLEBANON;
            if (region == "LSO")
                return Properties.StrResources.stLESOTHO;
            if (region == "LBR")
                return Properties.StrResources.stLIBERIA;
            if (region == "LBY")
                return Properties.StrResources.stLIBYANARABJAMAHIRIYA;
            if (region == "LTU")
                return Properties.StrResources.stLITHUANIA;
            if (region == "LUX")
                return Properties.StrResources.stLUXEMBOURG;
            if (region == "MAC")
                return Properties.StrResources.stMACAU;
            if (region == "MKD")
                return Properties.StrResources.stMACEDONIA;
            if (region == "MDG")
                return Properties.StrResources.stMADAGASCAR;
            if (region == "MWI")
                return Properties.StrResources.stMALAWI;
            if (region == "MYS")
                return Properties.StrResources.stMALAYSIA;
            if (region == "MLI")
                return Properties.StrResources.stMALI;
            if (region == "MLT")
                return Properties.StrResources.stMALTA;
            if (region == "MRT")
                return Properties.StrResources.stMAURITANIA;
            if (region == "MUS")
                return Properties.StrResources.stMAURITIUS;
            if (region == "MEX")
                return Properties.StrResources.stMEXICO;
            if (region == "MDA")
                return Properties.StrResources.stMOLDOVA;
            // Each branch returns as soon as it matches, so once a code is found no later branch
            // is evaluated. For "MCO", the checks for the codes listed below it are skipped.
            if (region == "MCO")
                return Properties.StrResources.stMONACO;
            if (region == "MNG")
                return Properties.StrResources.stMONGOLIA;
            if (region == "MSR")
                return Properties.StrResources.stMONTSERRAT;
            if (region == "MAR")
                return Properties.StrResources.stMOROCCO;
            if (region == "MOZ")
                return Properties.StrResources.stMOZAMBIQUE;
            if (region == "MMR")
                return Properties.StrResources.stMYANMAR;
            if (region == "NAM")
                return Properties.StrResources.stNAMIBIA;
            if (region == "NPL")
                return Properties.StrResources.stNEPAL;
            if (region == "NLD")
                return Properties.StrResources.stNETHERLANDS;
            if (region == "NCL")
                return Properties.StrResources.stNEWCALEDONIA;
            if (region == "NZL")
                return Properties.StrResources.stNEWZEALAND;
            if (region == "NIC")
                return Properties.StrResources.stNICARAGUA;
            if (region == "NER")
                return Properties.StrResources.stNIGER;
            if (region == "NGA")
                return Properties.StrResources.stNIGERIA;
            if (region == "NIU")
                return Properties.StrResources.stNIUE;
            if (region == "NOR")
                return Properties.StrResources.stNORWAY;
            if (region == "OMN")
                return Properties.StrResources.stOMAN;
            if (region == "PAK")
                return Properties.StrResources.stPAKISTAN;
            if (region == "PAN")
                return Properties.StrResources.stPANAMA;
            if (region == "PNG")
                return Properties.StrResources.stPAPUANEWGUINEA;
            if (region == "PRY")
                return Properties.StrResources.stPARAGUAY;
            if (region == "PER")
                return Properties.StrResources.stPERU;
            if (region == "PHL")
                return Properties.StrResources.stPHILIPPINES;
            if (region == "PL")
                return Properties.StrResources.stPOLAND;
            if (region == "PRT")
                return Properties.StrResources.stPORTUGAL;
            if (region == "PRI")
                return Properties.StrResources.stPUERTORICO;
            if (region == "QAT")
                return Properties.StrResources.stQATAR;
            if (region == "ROU")
                return Properties.StrResources.stROMANIA;
            if (region == "RUS")
                return Properties.StrResources.stRUSSIANFEDERATION;
            if (region == "RWA")
                return Properties.StrResources.stRWANDA;
            if (region == "WSM")
                return Properties.StrResources.stSAMOA;
            if (region == "SAU")
                return Properties.StrResources.stSAUDIARABIA;
            if (region == "SEN")
                return Properties.StrResources.stSENEGAL;
            // Returns whatever the resource class supplies for this code in the active culture.
            // This method does no formatting, trimming or case change on that text.
            if (region == "SCG")
                return Properties.StrResources.stSERBIAANDMONTENEGRO;
            if (region == "SYC")
                return Properties.StrResources.stSEYCHELLES;
            if (region == "SLE")
                return Properties.StrResources.stSIERRALEONE;
            if (region == "SGP")
                return Properties.StrResources.stSINGAPORE;
            if (region == "SVK")
                return Properties.StrResources.stSLOVAKIA;
            if (region == "SVN")
                return Properties.StrResources.stSLOVENIA;
            if (region == "SLB")
                return Properties.StrResources.stSOLOMONISLANDS;
            if (region == "SOM")
                return Properties.StrResources.stSOMALIA;
            if (region == "ZAF")
                return Properties.StrResources.stSOUTHAFRICA;
            if (region == "ESP")
                return Properties.StrResources.stSPAIN;
            if (region == "LKA")
                return Properties.StrResources.stSRILANKA;
            if (region == "SDN")
                return Properties.StrResources.stSUDAN;
            if (region == "SUR")
                return Properties.StrResources.stSURINAME;
            // Adding a new region means adding a branch like this one and an Add call in
            // GetRegionCodes. With only the Add call, the new entry appears in populated lists
            // under its raw code.
            if (region == "SWZ")
                return Properties.StrResources.stSWAZILAND;
            if (region == "SWE")
                return Properties.StrResources.stSWEDEN;
            if (region == "CHE")
                return Properties.StrResources.stSWITZERLAND;
            if (region == "SYR")
                return Properties.StrResources.stSYRIANARABREPUBLIC;
            if (region == "TWN")
                return Properties.StrResources.stTAIWAN;
            if (region == "TJK")
                return Properties.StrResources.stTAJIKISTAN;
            if (region == "TZA")
                return Properties.StrResources.stTANZANIA;
            if (region == "THA")
                return Properties.StrResources.stTHAILAND;
            if (region == "TLS")
                return Properties.StrResources.stTIMORLESTE;
            if (region == "TGO")
                return Properties.StrResources.stTOGO;
            if (region == "TON")
                return Properties.StrResources.stTONGA;
            if (region == "TTO")
                return Properties.StrResources.stTRINIDAD;
            if (region == "TUN")
                return Properties.StrResources.stTUNISIA;
            if (region == "TUR")
                return Properties.StrResources.stTURKEY;
            if (region == "TKM")
                return Properties.StrResources.stTURKMENISTAN;
            if (region == "UGA")
                return Properties.StrResources.stUGANDA;
            if (region == "UKR")
                return Properties.StrResources.stUKRAINE;
            if (region == "ARE")
                return Properties.StrResources.stUNITEDARABEMIRATES;
            // Two-letter code. It must match the "UK" entry in GetRegionCodes exactly.
            if (region == "UK")
                return Properties.StrResources.stUNITEDKINGDOM;
            if (region == "USA")
                return Properties.StrResources.stUNITEDSTATES;
            if (region == "URY")
                return Properties.StrResources.stURUGUAY;
            if (region == "UZB")
                return Properties.StrResources.stUZBEKISTAN;
            if (region == "VUT")
                return Properties.StrResources.stVANUATU;
            if (region == "VEN")
                return Properties.StrResources.stVENEZUELA;
            if (region == "VNM")
                return Properties.StrResources.stVIETNAM;
            if (region == "ESH")
                return Properties.StrResources.stWESTERNSAHARA;
            if (region == "YEM")
                return Properties.StrResources.stYEMEN;
            if (region == "ZMB")
                return Properties.StrResources.stZAMBIA;
            // Last branch. A code that fails this test, such as "XYZ", has failed all the
            // comparisons above and drops through to the fallback return below.
            if (region == "ZWE")
                return Properties.StrResources.stZIMBABWE;
            // The fallback for an unknown code. The caller gets back the raw code as the display
            // text rather than an error or an empty string. This keeps codes stored elsewhere
            // visible even when no translation exists.
            return region;
        }

        /// <summary>
        /// Replaces the whole contents of the given list with one entry per supported code, in
        /// GetRegionCodes order. Each entry is built from the translated name and the raw code. The
        /// list must allow Clear and Add: a read-only or fixed-size IList throws
        /// NotSupportedException. A null list throws NullReferenceException before anything is
        /// added.
        /// </summary>
        public static void PopulateList(System.Collections.IList list)
        {
            // Clearing first means repeated calls never leave duplicate entries. Any items the
            // caller added earlier are also removed, including a current selection held by a bound
            // control.
            list.Clear();
            // Calls GetRegionCodes once and iterates a fresh copy, so nothing else can change the
            // sequence during the loop.
            foreach (string region in UserRegions.GetRegionCodes())
            {
                // The display text comes from the current resource culture at the time of this
                // call. If the UI language changes later, the list keeps the old names until
                // PopulateList is run again.
                list.Add(new ListItemHelper<string>(TranslateRegion(region), region));
            }
        }
    }
}
