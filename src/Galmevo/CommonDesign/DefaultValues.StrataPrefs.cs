/*
 * Exposes each strata setting as its own numbered property over the shared lists. Every getter and
 * setter goes straight to one list entry by a fixed index and keeps no copy, so a write through a
 * property is seen at once by anything reading that list, and the other way round. Horizon names,
 * horizon colours and coal flags cover 25 entries, while intercept names and strata colours cover
 * 24. The lists must be filled to those lengths before any of these properties is used.
 */
using System.Drawing;

namespace Galmevo.CommonDesign
{
    /// <summary>
    /// The strata settings one by one, as the strata preferences page reads and writes them: each
    /// horizon name, intercept name, horizon colour, strata colour and coal flag is the entry of the
    /// matching list (HorizonNames, InterceptNames, HorizonDefinedColours, StrataDefinedColours,
    /// HorizonIsCoal), so the list defaults apply to them.
    /// </summary>
    public partial class DefaultValues
    {
        /// <summary>
        /// Property numbers start at one and list indexes at zero, so HorizonNameN reads and writes
        /// _HorizonNames[N - 1]. HorizonName1 is entry 0.
        /// </summary>
        public string HorizonName1 { get { return _HorizonNames[0]; } set { _HorizonNames[0] = value; } }
        public string HorizonName2 { get { return _HorizonNames[1]; } set { _HorizonNames[1] = value; } }
        /// <summary>
        /// For example, HorizonName3 is entry 2, and setting it replaces that list entry itself
        /// rather than a copy held by this class.
        /// </summary>
        public string HorizonName3 { get { return _HorizonNames[2]; } set { _HorizonNames[2] = value; } }
        public string HorizonName4 { get { return _HorizonNames[3]; } set { _HorizonNames[3] = value; } }
        public string HorizonName5 { get { return _HorizonNames[4]; } set { _HorizonNames[4] = value; } }
        public string HorizonName6 { get { return _HorizonNames[5]; } set { _HorizonNames[5] = value; } }
        /// <summary>
        /// HorizonName7 is entry 6. No range or null check is made, so whatever string the page
        /// passes, null or empty included, is stored as given.
        /// </summary>
        public string HorizonName7 { get { return _HorizonNames[6]; } set { _HorizonNames[6] = value; } }
        public string HorizonName8 { get { return _HorizonNames[7]; } set { _HorizonNames[7] = value; } }
        public string HorizonName9 { get { return _HorizonNames[8]; } set { _HorizonNames[8] = value; } }
        /// <summary>
        /// HorizonName10 is entry 9. From here on the name's number has two digits while the index
        /// stays one lower.
        /// </summary>
        public string HorizonName10 { get { return _HorizonNames[9]; } set { _HorizonNames[9] = value; } }
        public string HorizonName11 { get { return _HorizonNames[10]; } set { _HorizonNames[10] = value; } }
        public string HorizonName12 { get { return _HorizonNames[11]; } set { _HorizonNames[11] = value; } }
        /// <summary>
        /// HorizonName13 is entry 12, the middle one of the 25 horizon names.
        /// </summary>
        public string HorizonName13 { get { return _HorizonNames[12]; } set { _HorizonNames[12] = value; } }
        public string HorizonName14 { get { return _HorizonNames[13]; } set { _HorizonNames[13] = value; } }
        public string HorizonName15 { get { return _HorizonNames[14]; } set { _HorizonNames[14] = value; } }
        /// <summary>
        /// HorizonName16 is entry 15.
        /// </summary>
        public string HorizonName16 { get { return _HorizonNames[15]; } set { _HorizonNames[15] = value; } }
        public string HorizonName17 { get { return _HorizonNames[16]; } set { _HorizonNames[16] = value; } }
        public string HorizonName18 { get { return _HorizonNames[17]; } set { _HorizonNames[17] = value; } }
        /// <summary>
        /// HorizonName19 is entry 18. The index is written twice on each line, once in the getter
        /// and once in the setter, and both must change together.
        /// </summary>
        public string HorizonName19 { get { return _HorizonNames[18]; } set { _HorizonNames[18] = value; } }
        public string HorizonName20 { get { return _HorizonNames[19]; } set { _HorizonNames[19] = value; } }
        public string HorizonName21 { get { return _HorizonNames[20]; } set { _HorizonNames[20] = value; } }
        /// <summary>
        /// HorizonName22 is entry 21.
        /// </summary>
        public string HorizonName22 { get { return _HorizonNames[21]; } set { _HorizonNames[21] = value; } }
        public string HorizonName23 { get { return _HorizonNames[22]; } set { _HorizonNames[22] = value; } }
        public string HorizonName24 { get { return _HorizonNames[23]; } set { _HorizonNames[23] = value; } }
        /// <summary>
        /// HorizonName25 is entry 24, the last. It needs _HorizonNames to hold at least 25 entries,
        /// and a 26th horizon would need both a longer list and a new property.
        /// </summary>
        public string HorizonName25 { get { return _HorizonNames[24]; } set { _HorizonNames[24] = value; } }

        /// <summary>
        /// Intercepts are lettered instead of numbered. The index is the letter's place in the
        /// alphabet less one, so InterceptA is entry 0 of _InterceptNames.
        /// </summary>
        public string InterceptA { get { return _InterceptNames[0]; } set { _InterceptNames[0] = value; } }
        public string InterceptB { get { return _InterceptNames[1]; } set { _InterceptNames[1] = value; } }
        public string InterceptC { get { return _InterceptNames[2]; } set { _InterceptNames[2] = value; } }
        public string InterceptD { get { return _InterceptNames[3]; } set { _InterceptNames[3] = value; } }
        /// <summary>
        /// InterceptE is entry 4, as E is the fifth letter.
        /// </summary>
        public string InterceptE { get { return _InterceptNames[4]; } set { _InterceptNames[4] = value; } }
        public string InterceptF { get { return _InterceptNames[5]; } set { _InterceptNames[5] = value; } }
        public string InterceptG { get { return _InterceptNames[6]; } set { _InterceptNames[6] = value; } }
        /// <summary>
        /// InterceptH is entry 7, as H is the eighth letter.
        /// </summary>
        public string InterceptH { get { return _InterceptNames[7]; } set { _InterceptNames[7] = value; } }
        public string InterceptI { get { return _InterceptNames[8]; } set { _InterceptNames[8] = value; } }
        public string InterceptJ { get { return _InterceptNames[9]; } set { _InterceptNames[9] = value; } }
        /// <summary>
        /// InterceptK is entry 10, as K is the eleventh letter.
        /// </summary>
        public string InterceptK { get { return _InterceptNames[10]; } set { _InterceptNames[10] = value; } }
        public string InterceptL { get { return _InterceptNames[11]; } set { _InterceptNames[11] = value; } }
        /// <summary>
        /// InterceptM is entry 12, as M is the thirteenth letter.
        /// </summary>
        public string InterceptM { get { return _InterceptNames[12]; } set { _InterceptNames[12] = value; } }
        public string InterceptN { get { return _InterceptNames[13]; } set { _InterceptNames[13] = value; } }
        public string InterceptO { get { return _InterceptNames[14]; } set { _InterceptNames[14] = value; } }
        /// <summary>
        /// InterceptP is entry 15, as P is the sixteenth letter.
        /// </summary>
        public string InterceptP { get { return _InterceptNames[15]; } set { _InterceptNames[15] = value; } }
        public string InterceptQ { get { return _InterceptNames[16]; } set { _InterceptNames[16] = value; } }
        public string InterceptR { get { return _InterceptNames[17]; } set { _InterceptNames[17] = value; } }
        /// <summary>
        /// InterceptS is entry 18, as S is the nineteenth letter.
        /// </summary>
        public string InterceptS { get { return _InterceptNames[18]; } set { _InterceptNames[18] = value; } }
        public string InterceptT { get { return _InterceptNames[19]; } set { _InterceptNames[19] = value; } }
        public string InterceptU { get { return _InterceptNames[20]; } set { _InterceptNames[20] = value; } }
        public string InterceptV { get { return _InterceptNames[21]; } set { _InterceptNames[21] = value; } }
        public string InterceptW { get { return _InterceptNames[22]; } set { _InterceptNames[22] = value; } }
        /// <summary>
        /// InterceptX is entry 23, the last. A to X give 24 intercept names, one fewer than the 25
        /// horizon names, so _InterceptNames needs at least 24 entries.
        /// </summary>
        public string InterceptX { get { return _InterceptNames[23]; } set { _InterceptNames[23] = value; } }

        /// <summary>
        /// Horizon colours index into the Colors member of _HorizonDefinedColours, not into that
        /// object itself. They use the same numbering as the names, so HorizonColor1 and
        /// HorizonName1 both use index 0.
        /// </summary>
        public Color HorizonColor1 { get { return _HorizonDefinedColours.Colors[0]; } set { _HorizonDefinedColours.Colors[0] = value; } }
        public Color HorizonColor2 { get { return _HorizonDefinedColours.Colors[1]; } set { _HorizonDefinedColours.Colors[1] = value; } }
        public Color HorizonColor3 { get { return _HorizonDefinedColours.Colors[2]; } set { _HorizonDefinedColours.Colors[2] = value; } }
        public Color HorizonColor4 { get { return _HorizonDefinedColours.Colors[3]; } set { _HorizonDefinedColours.Colors[3] = value; } }
        /// <summary>
        /// HorizonColor5 is Colors[4]. Color is a value type, so the getter hands out the stored
        /// colour by value.
        /// </summary>
        public Color HorizonColor5 { get { return _HorizonDefinedColours.Colors[4]; } set { _HorizonDefinedColours.Colors[4] = value; } }
        public Color HorizonColor6 { get { return _HorizonDefinedColours.Colors[5]; } set { _HorizonDefinedColours.Colors[5] = value; } }
        public Color HorizonColor7 { get { return _HorizonDefinedColours.Colors[6]; } set { _HorizonDefinedColours.Colors[6] = value; } }
        public Color HorizonColor8 { get { return _HorizonDefinedColours.Colors[7]; } set { _HorizonDefinedColours.Colors[7] = value; } }
        public Color HorizonColor9 { get { return _HorizonDefinedColours.Colors[8]; } set { _HorizonDefinedColours.Colors[8] = value; } }
        /// <summary>
        /// HorizonColor10 is Colors[9], the same index as HorizonName10 and IsCoal10.
        /// </summary>
        public Color HorizonColor10 { get { return _HorizonDefinedColours.Colors[9]; } set { _HorizonDefinedColours.Colors[9] = value; } }
        public Color HorizonColor11 { get { return _HorizonDefinedColours.Colors[10]; } set { _HorizonDefinedColours.Colors[10] = value; } }
        public Color HorizonColor12 { get { return _HorizonDefinedColours.Colors[11]; } set { _HorizonDefinedColours.Colors[11] = value; } }
        /// <summary>
        /// HorizonColor13 is Colors[12], the same index as HorizonName13.
        /// </summary>
        public Color HorizonColor13 { get { return _HorizonDefinedColours.Colors[12]; } set { _HorizonDefinedColours.Colors[12] = value; } }
        public Color HorizonColor14 { get { return _HorizonDefinedColours.Colors[13]; } set { _HorizonDefinedColours.Colors[13] = value; } }
        public Color HorizonColor15 { get { return _HorizonDefinedColours.Colors[14]; } set { _HorizonDefinedColours.Colors[14] = value; } }
        public Color HorizonColor16 { get { return _HorizonDefinedColours.Colors[15]; } set { _HorizonDefinedColours.Colors[15] = value; } }
        /// <summary>
        /// HorizonColor17 is Colors[16]. A setter call changes only that one entry and leaves the
        /// other 24 colours as they were.
        /// </summary>
        public Color HorizonColor17 { get { return _HorizonDefinedColours.Colors[16]; } set { _HorizonDefinedColours.Colors[16] = value; } }
        public Color HorizonColor18 { get { return _HorizonDefinedColours.Colors[17]; } set { _HorizonDefinedColours.Colors[17] = value; } }
        public Color HorizonColor19 { get { return _HorizonDefinedColours.Colors[18]; } set { _HorizonDefinedColours.Colors[18] = value; } }
        public Color HorizonColor20 { get { return _HorizonDefinedColours.Colors[19]; } set { _HorizonDefinedColours.Colors[19] = value; } }
        /// <summary>
        /// HorizonColor21 is Colors[20].
        /// </summary>
        public Color HorizonColor21 { get { return _HorizonDefinedColours.Colors[20]; } set { _HorizonDefinedColours.Colors[20] = value; } }
        public Color HorizonColor22 { get { return _HorizonDefinedColours.Colors[21]; } set { _HorizonDefinedColours.Colors[21] = value; } }
        public Color HorizonColor23 { get { return _HorizonDefinedColours.Colors[22]; } set { _HorizonDefinedColours.Colors[22] = value; } }
        public Color HorizonColor24 { get { return _HorizonDefinedColours.Colors[23]; } set { _HorizonDefinedColours.Colors[23] = value; } }
        /// <summary>
        /// HorizonColor25 is Colors[24], the last, so the horizon colour collection needs at least
        /// 25 entries.
        /// </summary>
        public Color HorizonColor25 { get { return _HorizonDefinedColours.Colors[24]; } set { _HorizonDefinedColours.Colors[24] = value; } }

        /// <summary>
        /// Strata background colours use the Colors member of _StrataDefinedColours rather than the
        /// horizon colour collection. BackColorN is Colors[N - 1], so BackColor1 is entry 0.
        /// </summary>
        public Color BackColor1 { get { return _StrataDefinedColours.Colors[0]; } set { _StrataDefinedColours.Colors[0] = value; } }
        public Color BackColor2 { get { return _StrataDefinedColours.Colors[1]; } set { _StrataDefinedColours.Colors[1] = value; } }
        public Color BackColor3 { get { return _StrataDefinedColours.Colors[2]; } set { _StrataDefinedColours.Colors[2] = value; } }
        public Color BackColor4 { get { return _StrataDefinedColours.Colors[3]; } set { _StrataDefinedColours.Colors[3] = value; } }
        public Color BackColor5 { get { return _StrataDefinedColours.Colors[4]; } set { _StrataDefinedColours.Colors[4] = value; } }
        /// <summary>
        /// BackColor6 is Colors[5] of the strata collection.
        /// </summary>
        public Color BackColor6 { get { return _StrataDefinedColours.Colors[5]; } set { _StrataDefinedColours.Colors[5] = value; } }
        public Color BackColor7 { get { return _StrataDefinedColours.Colors[6]; } set { _StrataDefinedColours.Colors[6] = value; } }
        public Color BackColor8 { get { return _StrataDefinedColours.Colors[7]; } set { _StrataDefinedColours.Colors[7] = value; } }
        /// <summary>
        /// BackColor9 is Colors[8].
        /// </summary>
        public Color BackColor9 { get { return _StrataDefinedColours.Colors[8]; } set { _StrataDefinedColours.Colors[8] = value; } }
        public Color BackColor10 { get { return _StrataDefinedColours.Colors[9]; } set { _StrataDefinedColours.Colors[9] = value; } }
        public Color BackColor11 { get { return _StrataDefinedColours.Colors[10]; } set { _StrataDefinedColours.Colors[10] = value; } }
        /// <summary>
        /// BackColor12 is Colors[11]. Like the other setters, it stores the colour without any
        /// check.
        /// </summary>
        public Color BackColor12 { get { return _StrataDefinedColours.Colors[11]; } set { _StrataDefinedColours.Colors[11] = value; } }
        public Color BackColor13 { get { return _StrataDefinedColours.Colors[12]; } set { _StrataDefinedColours.Colors[12] = value; } }
        public Color BackColor14 { get { return _StrataDefinedColours.Colors[13]; } set { _StrataDefinedColours.Colors[13] = value; } }
        public Color BackColor15 { get { return _StrataDefinedColours.Colors[14]; } set { _StrataDefinedColours.Colors[14] = value; } }
        public Color BackColor16 { get { return _StrataDefinedColours.Colors[15]; } set { _StrataDefinedColours.Colors[15] = value; } }
        public Color BackColor17 { get { return _StrataDefinedColours.Colors[16]; } set { _StrataDefinedColours.Colors[16] = value; } }
        /// <summary>
        /// BackColor18 is Colors[17].
        /// </summary>
        public Color BackColor18 { get { return _StrataDefinedColours.Colors[17]; } set { _StrataDefinedColours.Colors[17] = value; } }
        public Color BackColor19 { get { return _StrataDefinedColours.Colors[18]; } set { _StrataDefinedColours.Colors[18] = value; } }
        public Color BackColor20 { get { return _StrataDefinedColours.Colors[19]; } set { _StrataDefinedColours.Colors[19] = value; } }
        /// <summary>
        /// BackColor21 is Colors[20], the same index as InterceptU.
        /// </summary>
        public Color BackColor21 { get { return _StrataDefinedColours.Colors[20]; } set { _StrataDefinedColours.Colors[20] = value; } }
        public Color BackColor22 { get { return _StrataDefinedColours.Colors[21]; } set { _StrataDefinedColours.Colors[21] = value; } }
        public Color BackColor23 { get { return _StrataDefinedColours.Colors[22]; } set { _StrataDefinedColours.Colors[22] = value; } }
        /// <summary>
        /// BackColor24 is Colors[23], the last. There are 24 strata colours, the same count as the
        /// intercept names and one fewer than the horizon colours.
        /// </summary>
        public Color BackColor24 { get { return _StrataDefinedColours.Colors[23]; } set { _StrataDefinedColours.Colors[23] = value; } }

        /// <summary>
        /// Coal flags sit in _HorizonIsCoal with horizon numbering. IsCoalN is entry N - 1, so
        /// IsCoal1 shares index 0 with HorizonName1 and HorizonColor1.
        /// </summary>
        public bool IsCoal1 { get { return _HorizonIsCoal[0]; } set { _HorizonIsCoal[0] = value; } }
        public bool IsCoal2 { get { return _HorizonIsCoal[1]; } set { _HorizonIsCoal[1] = value; } }
        public bool IsCoal3 { get { return _HorizonIsCoal[2]; } set { _HorizonIsCoal[2] = value; } }
        public bool IsCoal4 { get { return _HorizonIsCoal[3]; } set { _HorizonIsCoal[3] = value; } }
        public bool IsCoal5 { get { return _HorizonIsCoal[4]; } set { _HorizonIsCoal[4] = value; } }
        /// <summary>
        /// IsCoal6 is entry 5.
        /// </summary>
        public bool IsCoal6 { get { return _HorizonIsCoal[5]; } set { _HorizonIsCoal[5] = value; } }
        public bool IsCoal7 { get { return _HorizonIsCoal[6]; } set { _HorizonIsCoal[6] = value; } }
        public bool IsCoal8 { get { return _HorizonIsCoal[7]; } set { _HorizonIsCoal[7] = value; } }
        public bool IsCoal9 { get { return _HorizonIsCoal[8]; } set { _HorizonIsCoal[8] = value; } }
        /// <summary>
        /// IsCoal10 is entry 9, the same index as HorizonName10 and HorizonColor10.
        /// </summary>
        public bool IsCoal10 { get { return _HorizonIsCoal[9]; } set { _HorizonIsCoal[9] = value; } }
        public bool IsCoal11 { get { return _HorizonIsCoal[10]; } set { _HorizonIsCoal[10] = value; } }
        public bool IsCoal12 { get { return _HorizonIsCoal[11]; } set { _HorizonIsCoal[11] = value; } }
        /// <summary>
        /// IsCoal13 is entry 12. The getter returns the flag as stored, and the setter overwrites
        /// it whether true or false.
        /// </summary>
        public bool IsCoal13 { get { return _HorizonIsCoal[12]; } set { _HorizonIsCoal[12] = value; } }
        public bool IsCoal14 { get { return _HorizonIsCoal[13]; } set { _HorizonIsCoal[13] = value; } }
        public bool IsCoal15 { get { return _HorizonIsCoal[14]; } set { _HorizonIsCoal[14] = value; } }
        public bool IsCoal16 { get { return _HorizonIsCoal[15]; } set { _HorizonIsCoal[15] = value; } }
        /// <summary>
        /// IsCoal17 is entry 16.
        /// </summary>
        public bool IsCoal17 { get { return _HorizonIsCoal[16]; } set { _HorizonIsCoal[16] = value; } }
        public bool IsCoal18 { get { return _HorizonIsCoal[17]; } set { _HorizonIsCoal[17] = value; } }
        /// <summary>
        /// IsCoal19 is entry 18.
        /// </summary>
        public bool IsCoal19 { get { return _HorizonIsCoal[18]; } set { _HorizonIsCoal[18] = value; } }
        public bool IsCoal20 { get { return _HorizonIsCoal[19]; } set { _HorizonIsCoal[19] = value; } }
        public bool IsCoal21 { get { return _HorizonIsCoal[20]; } set { _HorizonIsCoal[20] = value; } }
        /// <summary>
        /// IsCoal22 is entry 21.
        /// </summary>
        public bool IsCoal22 { get { return _HorizonIsCoal[21]; } set { _HorizonIsCoal[21] = value; } }
        public bool IsCoal23 { get { return _HorizonIsCoal[22]; } set { _HorizonIsCoal[22] = value; } }
        public bool IsCoal24 { get { return _HorizonIsCoal[23]; } set { _HorizonIsCoal[23] = value; } }
        /// <summary>
        /// IsCoal25 is entry 24, the last of 25 flags, so _HorizonIsCoal needs at least 25 entries,
        /// like the horizon names and colours.
        /// </summary>
        public bool IsCoal25 { get { return _HorizonIsCoal[24]; } set { _HorizonIsCoal[24] = value; } }
    }
}
