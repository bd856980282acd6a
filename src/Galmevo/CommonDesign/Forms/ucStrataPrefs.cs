/*
 * Provides a settings page that lets a user edit up to 25 horizon names, 24 intercept names, 25
 * horizon colours with coal flags, and 24 background colours, all kept on a DefaultValues object.
 * The constructor builds the controls and reads two feature flags from QuateLio.SPFeatures once,
 * hiding the second and third groups of rows when their flag is off. SetupForSettings stores the
 * settings object and calls LoadData, which copies every stored value into its editor by matching
 * number or letter. SaveData does the reverse, trimming names and recording whether any horizon
 * name differs from what was stored. Both copy methods need SetupForSettings to have run first.
 */
using Calnoza.WinForms;
using DevExpress.XtraEditors;

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;

namespace Galmevo.CommonDesign.Forms
{
    public partial class ucStrataPrefs : XtraUserControl, IModuleAppSettingsPage, IucTranslationCheck
    {
        #region Fields

        /// <summary>
        /// The settings object that LoadData reads and SaveData writes. It is assigned only in
        /// SetupForSettings, so calling either copy method before that leaves it null, and the
        /// first property access throws NullReferenceException.
        /// </summary>
        private DefaultValues _Settings;

        /// <summary>
        /// Set by each SaveData call to true when at least one of the 25 trimmed horizon-name edits
        /// differs from the name stored just before that save. It is recomputed rather than
        /// accumulated, so a second save with no further edits sets it back to false.
        /// </summary>
        private bool _HorizonNamesChanged;

        /// <summary>
        /// True only while SetupForSettings is running LoadData. It is false before and after that
        /// call.
        /// </summary>
        private bool _Setup;

        private IContainer components;
        private LabelControl labelHeading;
        /// <summary>
        /// Editor fields form numbered or lettered rows. editHorizon1–25 hold horizon names and
        /// editInterceptA–X hold 24 intercept names. EditHorzColor1–25 and chkIsCoal1–25 share the
        /// horizon numbering. colorEdit1–24 follow the same visibility groups as the intercept
        /// edits.
        /// </summary>
        private TextEdit editHorizon2;
        private TextEdit editInterceptA;
        private LabelControl labelControl1;
        private TextEdit editHorizon1;
        private TextEdit editInterceptB;
        private LabelControl labelControl3;
        private LabelControl labelControl4;
        private LabelControl labelControl5;
        private LabelControl labelControl7;
        private TextEdit editInterceptD;
        private TextEdit editHorizon4;
        private LabelControl labelControl8;
        private TextEdit editHorizon3;
        private TextEdit editInterceptC;
        private LabelControl labelControl9;
        private LabelControl labelControl11;
        private TextEdit editInterceptF;
        private TextEdit editHorizon6;
        private LabelControl labelControl12;
        private TextEdit editHorizon5;
        private TextEdit editInterceptE;
        private LabelControl labelControl13;
        private LabelControl labelControl15;
        private TextEdit editInterceptH;
        private TextEdit editHorizon8;
        private LabelControl labelControl16;
        private TextEdit editHorizon7;
        private TextEdit editInterceptG;
        private LabelControl labelControl17;
        private LabelControl labelControl19;
        private TextEdit editInterceptJ;
        private TextEdit editHorizon10;
        private LabelControl labelControl20;
        private TextEdit editHorizon9;
        private TextEdit editInterceptI;
        private LabelControl labelControl21;
        private LabelControl labelControl23;
        private TextEdit editInterceptL;
        private TextEdit editHorizon12;
        private LabelControl labelControl24;
        private TextEdit editHorizon11;
        private TextEdit editInterceptK;
        private LabelControl labelControl25;
        private TextEdit editHorizon13;
        private ColorEdit colorEdit12;
        private ColorEdit colorEdit11;
        private ColorEdit colorEdit10;
        private ColorEdit colorEdit9;
        private ColorEdit colorEdit8;
        private ColorEdit colorEdit7;
        private ColorEdit colorEdit6;
        private ColorEdit colorEdit5;
        private ColorEdit colorEdit4;
        private ColorEdit colorEdit3;
        private ColorEdit colorEdit2;
        private ColorEdit colorEdit1;
        private SimpleButton btnColourToBlue;
        private SimpleButton btnRainbowColours;
        private ColorEdit colorEdit16;
        private ColorEdit colorEdit15;
        private ColorEdit colorEdit14;
        private ColorEdit colorEdit13;
        private TextEdit editInterceptM;
        private TextEdit editInterceptN;
        private LabelControl labelControl40;
        private LabelControl labelControl41;
        private ColorEdit colorEdit24;
        private TextEdit editInterceptO;
        private ColorEdit colorEdit23;
        private TextEdit editHorizon15;
        private ColorEdit colorEdit22;
        private LabelControl labelControl43;
        private ColorEdit colorEdit21;
        private TextEdit editInterceptP;
        private ColorEdit colorEdit20;
        private LabelControl labelControl44;
        private ColorEdit colorEdit19;
        private LabelControl labelControl45;
        private ColorEdit colorEdit18;
        private ColorEdit colorEdit17;
        private TextEdit editInterceptQ;
        private TextEdit editHorizon17;
        private LabelControl labelControl47;
        private TextEdit editInterceptR;
        private LabelControl labelControl48;
        private TextEdit editHorizon24;
        private LabelControl labelControl49;
        private TextEdit editHorizon22;
        private TextEdit editHorizon20;
        private TextEdit editInterceptS;
        private TextEdit editHorizon18;
        private TextEdit editHorizon19;
        private TextEdit editHorizon16;
        private LabelControl labelControl51;
        private TextEdit editHorizon14;
        private TextEdit editInterceptT;
        private LabelControl labelControl52;
        private LabelControl labelControl53;
        private TextEdit editHorizon25;
        private LabelControl labelControl54;
        private LabelControl labelControl55;
        private LabelControl labelControl57;
        private TextEdit editInterceptU;
        private TextEdit editInterceptX;
        private TextEdit editHorizon21;
        private LabelControl labelControl58;
        private LabelControl labelControl59;
        private TextEdit editHorizon23;
        private TextEdit editInterceptV;
        private TextEdit editInterceptW;
        private LabelControl labelControl60;
        private LabelControl labelControl62;
        private XtraScrollableControl xtraScrollableControl1;
        private LabelControl labelControl31;
        private LabelControl labelControl30;
        private LabelControl labelControl29;
        private LabelControl labelControl28;
        private LabelControl labelControl27;
        private LabelControl labelControl26;
        private LabelControl labelControl22;
        private LabelControl labelControl18;
        private LabelControl labelControl14;
        private LabelControl labelControl10;
        private LabelControl labelControl6;
        private LabelControl labelControl2;
        /// <summary>
        /// Coal checkboxes and horizon colour edits are declared in out-of-order pairs here. Only
        /// the number in each name ties a control to its horizon row and to the IsCoal or
        /// HorizonColor setting with the same number in LoadData and SaveData.
        /// </summary>
        private CheckEdit chkIsCoal9;
        private ColorEdit EditHorzColor9;
        private CheckEdit chkIsCoal10;
        private ColorEdit EditHorzColor10;
        private CheckEdit chkIsCoal11;
        private ColorEdit EditHorzColor11;
        private CheckEdit chkIsCoal12;
        private ColorEdit EditHorzColor12;
        private CheckEdit chkIsCoal13;
        private ColorEdit EditHorzColor13;
        private CheckEdit chkIsCoal14;
        private ColorEdit EditHorzColor14;
        private CheckEdit chkIsCoal15;
        private ColorEdit EditHorzColor15;
        private CheckEdit chkIsCoal16;
        private ColorEdit EditHorzColor16;
        private CheckEdit chkIsCoal18;
        private ColorEdit EditHorzColor18;
        private CheckEdit chkIsCoal19;
        private ColorEdit EditHorzColor19;
        private CheckEdit chkIsCoal20;
        private ColorEdit EditHorzColor20;
        private CheckEdit chkIsCoal24;
        private ColorEdit EditHorzColor24;
        private CheckEdit chkIsCoal25;
        private ColorEdit EditHorzColor25;
        private CheckEdit chkIsCoal5;
        private ColorEdit EditHorzColor5;
        private CheckEdit chkIsCoal23;
        private ColorEdit EditHorzColor23;
        private CheckEdit chkIsCoal22;
        private ColorEdit EditHorzColor22;
        private CheckEdit chkIsCoal21;
        private ColorEdit EditHorzColor21;
        private CheckEdit chkIsCoal8;
        private ColorEdit EditHorzColor8;
        private CheckEdit chkIsCoal7;
        private ColorEdit EditHorzColor7;
        private CheckEdit chkIsCoal6;
        private ColorEdit EditHorzColor6;
        private CheckEdit chkIsCoal17;
        private ColorEdit EditHorzColor17;
        private CheckEdit chkIsCoal4;
        private ColorEdit EditHorzColor4;
        private CheckEdit chkIsCoal3;
        private ColorEdit EditHorzColor3;
        private CheckEdit chkIsCoal2;
        private ColorEdit EditHorzColor2;
        private CheckEdit chkIsCoal1;
        private ColorEdit EditHorzColor1;

        #endregion

        #region CTOR

        /// <summary>
        /// Builds the controls, then splits the rows into three visibility groups. Horizons 1–7 and
        /// intercepts A–F are not touched. Horizons 8–13 and intercepts G–L follow
        /// Allow12Intercepts, and horizons 14–25 and intercepts M–X follow Allow24Intercepts.
        /// </summary>
        public ucStrataPrefs()
        {
            // Comes before every Visible assignment so that those assignments act on the
            // designer-built controls and override whatever Visible value the designer gave them.
            InitializeComponent();

            // Both flags are read only here, so later changes to the feature settings do not
            // change which rows this instance shows.
            var show12Horizons = QuateLio.SPFeatures.Allow12Intercepts;
            var show24Horizons = QuateLio.SPFeatures.Allow24Intercepts;

            // Six horizon rows, 8 to 13, belong to the 12 flag. This matches the six intercepts G
            // to L that it also reveals.
            editHorizon8.Visible = show12Horizons;
            editHorizon9.Visible = show12Horizons;
            editHorizon10.Visible = show12Horizons;
            editHorizon11.Visible = show12Horizons;
            editHorizon12.Visible = show12Horizons;
            editHorizon13.Visible = show12Horizons;
            // The two flags act independently. With Allow24Intercepts true and Allow12Intercepts
            // false, horizons 14–25 show while 8–13 stay hidden, so the visible rows are not
            // contiguous.
            editHorizon14.Visible = show24Horizons;
            editHorizon15.Visible = show24Horizons;
            editHorizon16.Visible = show24Horizons;
            editHorizon17.Visible = show24Horizons;
            editHorizon18.Visible = show24Horizons;
            editHorizon19.Visible = show24Horizons;
            editHorizon20.Visible = show24Horizons;
            editHorizon21.Visible = show24Horizons;
            editHorizon22.Visible = show24Horizons;
            editHorizon23.Visible = show24Horizons;
            editHorizon24.Visible = show24Horizons;
            editHorizon25.Visible = show24Horizons;

            // Intercept letters run one behind horizon numbers within each group. G, the seventh
            // letter, is switched together with horizon 8, and M, the thirteenth, together with
            // horizon 14.
            editInterceptG.Visible = show12Horizons;
            editInterceptH.Visible = show12Horizons;
            editInterceptI.Visible = show12Horizons;
            editInterceptJ.Visible = show12Horizons;
            editInterceptK.Visible = show12Horizons;
            editInterceptL.Visible = show12Horizons;
            editInterceptM.Visible = show24Horizons;
            editInterceptN.Visible = show24Horizons;
            editInterceptO.Visible = show24Horizons;
            editInterceptP.Visible = show24Horizons;
            editInterceptQ.Visible = show24Horizons;
            editInterceptR.Visible = show24Horizons;
            editInterceptS.Visible = show24Horizons;
            editInterceptT.Visible = show24Horizons;
            editInterceptU.Visible = show24Horizons;
            editInterceptV.Visible = show24Horizons;
            editInterceptW.Visible = show24Horizons;
            editInterceptX.Visible = show24Horizons;

            // Labels are switched by the same two flags as the edits, so each flag's group of rows
            // changes visibility as a unit.
            labelControl13.Visible = show12Horizons;
            labelControl14.Visible = show12Horizons;
            labelControl15.Visible = show12Horizons;
            labelControl15.Visible = show12Horizons;
            labelControl17.Visible = show12Horizons;
            labelControl18.Visible = show12Horizons;
            labelControl19.Visible = show12Horizons;
            labelControl20.Visible = show12Horizons;
            labelControl21.Visible = show12Horizons;
            labelControl22.Visible = show12Horizons;
            labelControl23.Visible = show12Horizons;
            labelControl24.Visible = show12Horizons;
            labelControl25.Visible = show12Horizons;

            // With the 24 flag off, the intercept M–X edits, horizon 14–25 edits, their colour and
            // coal controls, and these labels are all hidden together.
            labelControl40.Visible = show24Horizons;
            labelControl41.Visible = show24Horizons;
            labelControl43.Visible = show24Horizons;
            labelControl44.Visible = show24Horizons;
            labelControl45.Visible = show24Horizons;
            labelControl47.Visible = show24Horizons;
            labelControl48.Visible = show24Horizons;
            labelControl49.Visible = show24Horizons;
            labelControl51.Visible = show24Horizons;
            labelControl52.Visible = show24Horizons;
            labelControl53.Visible = show24Horizons;
            labelControl54.Visible = show24Horizons;
            labelControl55.Visible = show24Horizons;
            labelControl57.Visible = show24Horizons;
            labelControl58.Visible = show24Horizons;
            labelControl59.Visible = show24Horizons;
            labelControl60.Visible = show24Horizons;
            labelControl62.Visible = show24Horizons;

            // Background colour edits follow the intercept grouping. colorEdit7–12 go with G–L,
            // colorEdit13–24 go with M–X, and colorEdit1–6 keep their designer visibility like
            // intercepts A–F.
            colorEdit7.Visible = show12Horizons;
            colorEdit8.Visible = show12Horizons;
            colorEdit9.Visible = show12Horizons;
            colorEdit10.Visible = show12Horizons;
            colorEdit11.Visible = show12Horizons;
            colorEdit12.Visible = show12Horizons;

            // With the 24 flag off, none of background colours 13–24 can be edited here. SaveData
            // still writes back the values LoadData placed in these hidden edits.
            colorEdit13.Visible = show24Horizons;
            colorEdit14.Visible = show24Horizons;
            colorEdit15.Visible = show24Horizons;
            colorEdit16.Visible = show24Horizons;
            colorEdit17.Visible = show24Horizons;
            colorEdit18.Visible = show24Horizons;
            colorEdit19.Visible = show24Horizons;
            colorEdit20.Visible = show24Horizons;
            colorEdit21.Visible = show24Horizons;
            colorEdit22.Visible = show24Horizons;
            colorEdit23.Visible = show24Horizons;
            colorEdit24.Visible = show24Horizons;

            // Horizon colour edits and coal checkboxes are toggled only for rows 8 to 25. Rows 1
            // to 7 keep their designer visibility.
            EditHorzColor13.Visible = show12Horizons;
            EditHorzColor8.Visible = show12Horizons;
            EditHorzColor9.Visible = show12Horizons;
            EditHorzColor10.Visible = show12Horizons;
            EditHorzColor11.Visible = show12Horizons;
            EditHorzColor12.Visible = show12Horizons;

            EditHorzColor25.Visible = show24Horizons;
            EditHorzColor14.Visible = show24Horizons;
            EditHorzColor15.Visible = show24Horizons;
            EditHorzColor16.Visible = show24Horizons;
            EditHorzColor17.Visible = show24Horizons;
            EditHorzColor18.Visible = show24Horizons;
            EditHorzColor19.Visible = show24Horizons;
            EditHorzColor20.Visible = show24Horizons;
            EditHorzColor21.Visible = show24Horizons;
            EditHorzColor22.Visible = show24Horizons;
            EditHorzColor23.Visible = show24Horizons;
            EditHorzColor24.Visible = show24Horizons;

            // For rows 8 to 25, each coal checkbox uses the same flag as that row's horizon colour
            // edit. The colour and coal controls of a row therefore show or hide together.
            chkIsCoal13.Visible = show12Horizons;
            chkIsCoal8.Visible = show12Horizons;
            chkIsCoal9.Visible = show12Horizons;
            chkIsCoal10.Visible = show12Horizons;
            chkIsCoal11.Visible = show12Horizons;
            chkIsCoal12.Visible = show12Horizons;

            chkIsCoal25.Visible = show24Horizons;
            chkIsCoal14.Visible = show24Horizons;
            chkIsCoal15.Visible = show24Horizons;
            chkIsCoal16.Visible = show24Horizons;
            chkIsCoal17.Visible = show24Horizons;
            chkIsCoal18.Visible = show24Horizons;
            chkIsCoal19.Visible = show24Horizons;
            chkIsCoal20.Visible = show24Horizons;
            chkIsCoal21.Visible = show24Horizons;
            chkIsCoal22.Visible = show24Horizons;
            chkIsCoal23.Visible = show24Horizons;
            chkIsCoal24.Visible = show24Horizons;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Loads data.
        /// </summary>
        private void LoadData()
        {
            // Fills every editor whether or not the constructor hid it. Hidden rows therefore
            // carry their stored values, and SaveData later writes those values back instead of
            // blanks. Names go in untrimmed, so any surrounding spaces in a stored name appear in
            // the edit.
            editHorizon1.Text = _Settings.HorizonName1;
            editHorizon2.Text = _Settings.HorizonName2;
            editHorizon3.Text = _Settings.HorizonName3;
            editHorizon4.Text = _Settings.HorizonName4;
            editHorizon5.Text = _Settings.HorizonName5;
            editHorizon6.Text = _Settings.HorizonName6;
            editHorizon7.Text = _Settings.HorizonName7;
            editHorizon8.Text = _Settings.HorizonName8;
            editHorizon9.Text = _Settings.HorizonName9;
            editHorizon10.Text = _Settings.HorizonName10;
            editHorizon11.Text = _Settings.HorizonName11;
            editHorizon12.Text = _Settings.HorizonName12;
            editHorizon13.Text = _Settings.HorizonName13;
            editHorizon14.Text = _Settings.HorizonName14;
            editHorizon15.Text = _Settings.HorizonName15;
            editHorizon16.Text = _Settings.HorizonName16;
            editHorizon17.Text = _Settings.HorizonName17;
            editHorizon18.Text = _Settings.HorizonName18;
            editHorizon19.Text = _Settings.HorizonName19;
            editHorizon20.Text = _Settings.HorizonName20;
            editHorizon21.Text = _Settings.HorizonName21;
            editHorizon22.Text = _Settings.HorizonName22;
            editHorizon23.Text = _Settings.HorizonName23;
            editHorizon24.Text = _Settings.HorizonName24;
            editHorizon25.Text = _Settings.HorizonName25;

            // Intercept names, like the horizon names, go into the edits as they are stored.
            editInterceptA.Text = _Settings.InterceptA.ToString();
            editInterceptB.Text = _Settings.InterceptB.ToString();
            editInterceptC.Text = _Settings.InterceptC.ToString();
            editInterceptD.Text = _Settings.InterceptD.ToString();
            editInterceptE.Text = _Settings.InterceptE.ToString();
            editInterceptF.Text = _Settings.InterceptF.ToString();
            editInterceptG.Text = _Settings.InterceptG.ToString();
            editInterceptH.Text = _Settings.InterceptH.ToString();
            editInterceptI.Text = _Settings.InterceptI.ToString();
            editInterceptJ.Text = _Settings.InterceptJ.ToString();
            editInterceptK.Text = _Settings.InterceptK.ToString();
            editInterceptL.Text = _Settings.InterceptL.ToString();
            editInterceptM.Text = _Settings.InterceptM.ToString();
            editInterceptN.Text = _Settings.InterceptN.ToString();
            editInterceptO.Text = _Settings.InterceptO.ToString();
            editInterceptP.Text = _Settings.InterceptP.ToString();
            editInterceptQ.Text = _Settings.InterceptQ.ToString();
            editInterceptR.Text = _Settings.InterceptR.ToString();
            editInterceptS.Text = _Settings.InterceptS.ToString();
            editInterceptT.Text = _Settings.InterceptT.ToString();
            editInterceptU.Text = _Settings.InterceptU.ToString();
            editInterceptV.Text = _Settings.InterceptV.ToString();
            editInterceptW.Text = _Settings.InterceptW.ToString();
            editInterceptX.Text = _Settings.InterceptX.ToString();

            // Colours and coal flags go straight into the editors' Color and Checked properties
            // with no conversion. If the user changes nothing, SaveData reads back the same
            // values.
            EditHorzColor1.Color = _Settings.HorizonColor1;
            EditHorzColor2.Color = _Settings.HorizonColor2;
            EditHorzColor3.Color = _Settings.HorizonColor3;
            EditHorzColor4.Color = _Settings.HorizonColor4;
            EditHorzColor5.Color = _Settings.HorizonColor5;
            EditHorzColor6.Color = _Settings.HorizonColor6;
            EditHorzColor7.Color = _Settings.HorizonColor7;
            EditHorzColor8.Color = _Settings.HorizonColor8;
            EditHorzColor9.Color = _Settings.HorizonColor9;
            EditHorzColor10.Color = _Settings.HorizonColor10;
            EditHorzColor11.Color = _Settings.HorizonColor11;
            EditHorzColor12.Color = _Settings.HorizonColor12;
            EditHorzColor13.Color = _Settings.HorizonColor13;
            EditHorzColor14.Color = _Settings.HorizonColor14;
            EditHorzColor15.Color = _Settings.HorizonColor15;
            EditHorzColor16.Color = _Settings.HorizonColor16;
            EditHorzColor17.Color = _Settings.HorizonColor17;
            EditHorzColor18.Color = _Settings.HorizonColor18;
            EditHorzColor19.Color = _Settings.HorizonColor19;
            EditHorzColor20.Color = _Settings.HorizonColor20;
            EditHorzColor21.Color = _Settings.HorizonColor21;
            EditHorzColor22.Color = _Settings.HorizonColor22;
            EditHorzColor23.Color = _Settings.HorizonColor23;
            EditHorzColor24.Color = _Settings.HorizonColor24;
            EditHorzColor25.Color = _Settings.HorizonColor25;

            // There are 24 background colours against 25 horizon colours, matching the 24
            // intercepts. BackColor1–24 map onto colorEdit1–24 by number.
            colorEdit1.Color = _Settings.BackColor1;
            colorEdit2.Color = _Settings.BackColor2;
            colorEdit3.Color = _Settings.BackColor3;
            colorEdit4.Color = _Settings.BackColor4;
            colorEdit5.Color = _Settings.BackColor5;
            colorEdit6.Color = _Settings.BackColor6;
            colorEdit7.Color = _Settings.BackColor7;
            colorEdit8.Color = _Settings.BackColor8;
            colorEdit9.Color = _Settings.BackColor9;
            colorEdit10.Color = _Settings.BackColor10;
            colorEdit11.Color = _Settings.BackColor11;
            colorEdit12.Color = _Settings.BackColor12;
            colorEdit13.Color = _Settings.BackColor13;
            colorEdit14.Color = _Settings.BackColor14;
            colorEdit15.Color = _Settings.BackColor15;
            colorEdit16.Color = _Settings.BackColor16;
            colorEdit17.Color = _Settings.BackColor17;
            colorEdit18.Color = _Settings.BackColor18;
            colorEdit19.Color = _Settings.BackColor19;
            colorEdit20.Color = _Settings.BackColor20;
            colorEdit21.Color = _Settings.BackColor21;
            colorEdit22.Color = _Settings.BackColor22;
            colorEdit23.Color = _Settings.BackColor23;
            colorEdit24.Color = _Settings.BackColor24;

            // The 25 coal flags map one-to-one onto chkIsCoal1–25 by number, matching the horizon
            // rows.
            chkIsCoal1.Checked = _Settings.IsCoal1;
            chkIsCoal2.Checked = _Settings.IsCoal2;
            chkIsCoal3.Checked = _Settings.IsCoal3;
            chkIsCoal4.Checked = _Settings.IsCoal4;
            chkIsCoal5.Checked = _Settings.IsCoal5;
            chkIsCoal6.Checked = _Settings.IsCoal6;
            chkIsCoal7.Checked = _Settings.IsCoal7;
            chkIsCoal8.Checked = _Settings.IsCoal8;
            chkIsCoal9.Checked = _Settings.IsCoal9;
            chkIsCoal10.Checked = _Settings.IsCoal10;
            chkIsCoal11.Checked = _Settings.IsCoal11;
            chkIsCoal12.Checked = _Settings.IsCoal12;
            chkIsCoal13.Checked = _Settings.IsCoal13;
            chkIsCoal14.Checked = _Settings.IsCoal14;
            chkIsCoal15.Checked = _Settings.IsCoal15;
            chkIsCoal16.Checked = _Settings.IsCoal16;
            chkIsCoal17.Checked = _Settings.IsCoal17;
            chkIsCoal18.Checked = _Settings.IsCoal18;
            chkIsCoal19.Checked = _Settings.IsCoal19;
            chkIsCoal20.Checked = _Settings.IsCoal20;
            chkIsCoal21.Checked = _Settings.IsCoal21;
            chkIsCoal22.Checked = _Settings.IsCoal22;
            chkIsCoal23.Checked = _Settings.IsCoal23;
            chkIsCoal24.Checked = _Settings.IsCoal24;
            chkIsCoal25.Checked = _Settings.IsCoal25;
        }

        /// <summary>
        /// Saves data to settings controller.
        /// </summary>
        private void SaveData()
        {
            // Must be computed before the assignments below. Once the trimmed text is copied into
            // _Settings, every comparison would be equal and the flag would come out false. The
            // stored name is compared with the trimmed edit text, so spaces typed around a name
            // are ignored: a stored "Top" against an edit holding " Top " counts as unchanged. A
            // difference in letter case counts as a change. The || chain stops evaluating at the
            // first row that differs.
            _HorizonNamesChanged =
                _Settings.HorizonName1 != editHorizon1.Text.Trim() ||
                _Settings.HorizonName2 != editHorizon2.Text.Trim() ||
                _Settings.HorizonName3 != editHorizon3.Text.Trim() ||
                _Settings.HorizonName4 != editHorizon4.Text.Trim() ||
                _Settings.HorizonName5 != editHorizon5.Text.Trim() ||
                _Settings.HorizonName6 != editHorizon6.Text.Trim() ||
                _Settings.HorizonName7 != editHorizon7.Text.Trim() ||
                _Settings.HorizonName8 != editHorizon8.Text.Trim() ||
                _Settings.HorizonName9 != editHorizon9.Text.Trim() ||
                _Settings.HorizonName10 != editHorizon10.Text.Trim() ||
                _Settings.HorizonName11 != editHorizon11.Text.Trim() ||
                _Settings.HorizonName12 != editHorizon12.Text.Trim() ||
                _Settings.HorizonName13 != editHorizon13.Text.Trim() ||
                _Settings.HorizonName14 != editHorizon14.Text.Trim() ||
                _Settings.HorizonName15 != editHorizon15.Text.Trim() ||
                _Settings.HorizonName16 != editHorizon16.Text.Trim() ||
                _Settings.HorizonName17 != editHorizon17.Text.Trim() ||
                _Settings.HorizonName18 != editHorizon18.Text.Trim() ||
                _Settings.HorizonName19 != editHorizon19.Text.Trim() ||
                _Settings.HorizonName20 != editHorizon20.Text.Trim() ||
                _Settings.HorizonName21 != editHorizon21.Text.Trim() ||
                _Settings.HorizonName22 != editHorizon22.Text.Trim() ||
                _Settings.HorizonName23 != editHorizon23.Text.Trim() ||
                _Settings.HorizonName24 != editHorizon24.Text.Trim() ||
                _Settings.HorizonName25 != editHorizon25.Text.Trim();

            // Names are always stored trimmed, hidden rows included. For example, a stored
            // HorizonName20 of "  Base" is loaded untrimmed into a hidden edit. It trims to
            // "Base", which differs from the stored value, so the check above reports a change
            // even though the user could not see the row. This line then saves "Base".
            _Settings.HorizonName1 = editHorizon1.Text.Trim();
            _Settings.HorizonName2 = editHorizon2.Text.Trim();
            _Settings.HorizonName3 = editHorizon3.Text.Trim();
            _Settings.HorizonName4 = editHorizon4.Text.Trim();
            _Settings.HorizonName5 = editHorizon5.Text.Trim();
            _Settings.HorizonName6 = editHorizon6.Text.Trim();
            _Settings.HorizonName7 = editHorizon7.Text.Trim();
            _Settings.HorizonName8 = editHorizon8.Text.Trim();
            _Settings.HorizonName9 = editHorizon9.Text.Trim();
            _Settings.HorizonName10 = editHorizon10.Text.Trim();
            _Settings.HorizonName11 = editHorizon11.Text.Trim();
            _Settings.HorizonName12 = editHorizon12.Text.Trim();
            _Settings.HorizonName13 = editHorizon13.Text.Trim();
            _Settings.HorizonName14 = editHorizon14.Text.Trim();
            _Settings.HorizonName15 = editHorizon15.Text.Trim();
            _Settings.HorizonName16 = editHorizon16.Text.Trim();
            _Settings.HorizonName17 = editHorizon17.Text.Trim();
            _Settings.HorizonName18 = editHorizon18.Text.Trim();
            _Settings.HorizonName19 = editHorizon19.Text.Trim();
            _Settings.HorizonName20 = editHorizon20.Text.Trim();
            _Settings.HorizonName21 = editHorizon21.Text.Trim();
            _Settings.HorizonName22 = editHorizon22.Text.Trim();
            _Settings.HorizonName23 = editHorizon23.Text.Trim();
            _Settings.HorizonName24 = editHorizon24.Text.Trim();
            _Settings.HorizonName25 = editHorizon25.Text.Trim();

            // Every intercept name is saved trimmed, visible or not, so hidden rows write back
            // whatever LoadData put in them.
            _Settings.InterceptA = editInterceptA.Text.Trim();
            _Settings.InterceptB = editInterceptB.Text.Trim();
            _Settings.InterceptC = editInterceptC.Text.Trim();
            _Settings.InterceptD = editInterceptD.Text.Trim();
            _Settings.InterceptE = editInterceptE.Text.Trim();
            _Settings.InterceptF = editInterceptF.Text.Trim();
            _Settings.InterceptG = editInterceptG.Text.Trim();
            _Settings.InterceptH = editInterceptH.Text.Trim();
            _Settings.InterceptI = editInterceptI.Text.Trim();
            _Settings.InterceptJ = editInterceptJ.Text.Trim();
            _Settings.InterceptK = editInterceptK.Text.Trim();
            _Settings.InterceptL = editInterceptL.Text.Trim();
            _Settings.InterceptM = editInterceptM.Text.Trim();
            _Settings.InterceptN = editInterceptN.Text.Trim();
            _Settings.InterceptO = editInterceptO.Text.Trim();
            _Settings.InterceptP = editInterceptP.Text.Trim();
            _Settings.InterceptQ = editInterceptQ.Text.Trim();
            _Settings.InterceptR = editInterceptR.Text.Trim();
            _Settings.InterceptS = editInterceptS.Text.Trim();
            _Settings.InterceptT = editInterceptT.Text.Trim();
            _Settings.InterceptU = editInterceptU.Text.Trim();
            _Settings.InterceptV = editInterceptV.Text.Trim();
            _Settings.InterceptW = editInterceptW.Text.Trim();
            _Settings.InterceptX = editInterceptX.Text.Trim();

            // Colours and coal flags are copied back without any comparison. Only horizon names
            // feed _HorizonNamesChanged, so changing a colour or coal flag alone leaves that field
            // false.
            _Settings.HorizonColor1 = EditHorzColor1.Color;
            _Settings.HorizonColor2 = EditHorzColor2.Color;
            _Settings.HorizonColor3 = EditHorzColor3.Color;
            _Settings.HorizonColor4 = EditHorzColor4.Color;
            _Settings.HorizonColor5 = EditHorzColor5.Color;
            _Settings.HorizonColor6 = EditHorzColor6.Color;
            _Settings.HorizonColor7 = EditHorzColor7.Color;
            _Settings.HorizonColor8 = EditHorzColor8.Color;
            _Settings.HorizonColor9 = EditHorzColor9.Color;
            _Settings.HorizonColor10 = EditHorzColor10.Color;
            _Settings.HorizonColor11 = EditHorzColor11.Color;
            _Settings.HorizonColor12 = EditHorzColor12.Color;
            _Settings.HorizonColor13 = EditHorzColor13.Color;
            _Settings.HorizonColor14 = EditHorzColor14.Color;
            _Settings.HorizonColor15 = EditHorzColor15.Color;
            _Settings.HorizonColor16 = EditHorzColor16.Color;
            _Settings.HorizonColor17 = EditHorzColor17.Color;
            _Settings.HorizonColor18 = EditHorzColor18.Color;
            _Settings.HorizonColor19 = EditHorzColor19.Color;
            _Settings.HorizonColor20 = EditHorzColor20.Color;
            _Settings.HorizonColor21 = EditHorzColor21.Color;
            _Settings.HorizonColor22 = EditHorzColor22.Color;
            _Settings.HorizonColor23 = EditHorzColor23.Color;
            _Settings.HorizonColor24 = EditHorzColor24.Color;
            _Settings.HorizonColor25 = EditHorzColor25.Color;

            // BackColor1–24 are taken from colorEdit1–24 by number, including edits the
            // constructor hid. A hidden edit returns the colour LoadData gave it.
            _Settings.BackColor1 = colorEdit1.Color;
            _Settings.BackColor2 = colorEdit2.Color;
            _Settings.BackColor3 = colorEdit3.Color;
            _Settings.BackColor4 = colorEdit4.Color;
            _Settings.BackColor5 = colorEdit5.Color;
            _Settings.BackColor6 = colorEdit6.Color;
            _Settings.BackColor7 = colorEdit7.Color;
            _Settings.BackColor8 = colorEdit8.Color;
            _Settings.BackColor9 = colorEdit9.Color;
            _Settings.BackColor10 = colorEdit10.Color;
            _Settings.BackColor11 = colorEdit11.Color;
            _Settings.BackColor12 = colorEdit12.Color;
            _Settings.BackColor13 = colorEdit13.Color;
            _Settings.BackColor14 = colorEdit14.Color;
            _Settings.BackColor15 = colorEdit15.Color;
            _Settings.BackColor16 = colorEdit16.Color;
            _Settings.BackColor17 = colorEdit17.Color;
            _Settings.BackColor18 = colorEdit18.Color;
            _Settings.BackColor19 = colorEdit19.Color;
            _Settings.BackColor20 = colorEdit20.Color;
            _Settings.BackColor21 = colorEdit21.Color;
            _Settings.BackColor22 = colorEdit22.Color;
            _Settings.BackColor23 = colorEdit23.Color;
            _Settings.BackColor24 = colorEdit24.Color;

            // Each coal flag is saved from its checkbox's Checked state whether the box is visible
            // or not. A hidden box still holds the value LoadData set, so that flag is written
            // back unchanged.
            _Settings.IsCoal1 = chkIsCoal1.Checked;
            _Settings.IsCoal2 = chkIsCoal2.Checked;
            _Settings.IsCoal3 = chkIsCoal3.Checked;
            _Settings.IsCoal4 = chkIsCoal4.Checked;
            _Settings.IsCoal5 = chkIsCoal5.Checked;
            _Settings.IsCoal6 = chkIsCoal6.Checked;
            _Settings.IsCoal7 = chkIsCoal7.Checked;
            _Settings.IsCoal8 = chkIsCoal8.Checked;
            _Settings.IsCoal9 = chkIsCoal9.Checked;
            _Settings.IsCoal10 = chkIsCoal10.Checked;
            _Settings.IsCoal11 = chkIsCoal11.Checked;
            _Settings.IsCoal12 = chkIsCoal12.Checked;
            _Settings.IsCoal13 = chkIsCoal13.Checked;
            _Settings.IsCoal14 = chkIsCoal14.Checked;
            _Settings.IsCoal15 = chkIsCoal15.Checked;
            _Settings.IsCoal16 = chkIsCoal16.Checked;
            _Settings.IsCoal17 = chkIsCoal17.Checked;
            _Settings.IsCoal18 = chkIsCoal18.Checked;
            _Settings.IsCoal19 = chkIsCoal19.Checked;
            _Settings.IsCoal20 = chkIsCoal20.Checked;
            _Settings.IsCoal21 = chkIsCoal21.Checked;
            _Settings.IsCoal22 = chkIsCoal22.Checked;
            _Settings.IsCoal23 = chkIsCoal23.Checked;
            _Settings.IsCoal24 = chkIsCoal24.Checked;
            _Settings.IsCoal25 = chkIsCoal25.Checked;
        }

        #endregion

        #region IModuleAppSettingsPage Members

        /// <summary>
        /// Binds the page to a settings object, then fills the editors from it. Any
        /// IAppSettingsController that is not a DefaultValues fails the cast with
        /// InvalidCastException. A null settings leads to a NullReferenceException, at the latest
        /// when LoadData reads the first name.
        /// </summary>
        public void SetupForSettings(IAppSettingsController settings, DataSet translations)
        {
            // Raised just before LoadData and lowered just after, so _Setup is true exactly while
            // editor values are being written by code.
            _Setup = true;
            // The cast is stored before LoadData runs because LoadData reads every value through
            // _Settings.
            _Settings = (DefaultValues)settings;
            // Reloads on every call and overwrites each editor, so any edits not yet saved through
            // SaveData are replaced by the stored values.
            LoadData();
            _Setup = false;
        }

        /// <summary>
        /// Returns true whatever settings object is passed, null included, because the argument is
        /// never examined.
        /// </summary>
        public bool WillDisplay(IAppSettingsController settings)
        {
            // no deps for this page
            return true;
        }
        #endregion

        #region IucTranslationCheck Members

        /// <summary>
        /// Returns true without inspecting any control, so the page reports itself complete in
        /// every state.
        /// </summary>
        public bool TranslationSetComplete()
        {
            // not a translated UC, so doesn't need to say it's complete
            return true;
        }
        #endregion
    }
}
