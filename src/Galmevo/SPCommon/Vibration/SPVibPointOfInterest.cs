using System;
using System.Linq;
using System.Xml;
using Galmevo.EVLibrary;
using System.Globalization;
using static QuateLio.UndoManager;
using Utils = QuateLio;

namespace Galmevo.SPCommon.Vibration
    {
    /// <summary>
    /// This class encapsulates all of the vibration data for a single point of interest in a blast
    /// </summary>
    public class SPVibPointOfInterest : ICloneable
        {
        /// <summary>
        /// Constructor
        /// </summary>
        public SPVibPointOfInterest() : base()
            {
            }

        #region Variables
        /// <summary>
        /// Culture info for conversions to text
        /// </summary>
        private CultureInfo ci = CultureInfo.InvariantCulture;

        /// <summary>
        /// Global ID of the Vibration POI
        /// </summary>
        protected Guid FGuid;

        /// <summary>
        /// 3D location of the object
        /// </summary>
        protected T3DVector FCoords = new T3DVector();

        /// <summary>
        /// ID of the point of interest
        /// </summary>
        protected string FID;

        /// <summary>
        /// Description of the point of interest
        /// </summary>
        protected string FDescription;

        /// <summary>
        /// Should vibration scatter be included in vibration modelling
        /// </summary>
        protected bool   FVIB_SCATTER;

        /// <summary>
        /// Are we trying to optimize for the least charge
        /// </summary>
        protected bool   FVIB_SCREENING;

        /// <summary>
        /// Should fluctuations be included in vibrations
        /// </summary>
        protected bool FVIB_FLUCTUATIONS;

        /// <summary>
        /// What is jScreeninging zone
        /// </summary>
        protected int FVIB_JSCREENING;

        /// <summary>
        /// How many vaibration simulations should be used
        /// </summary>
        protected int FVIB_SIMULATIONS;

        /// <summary>
        /// Does this POI have airblast data
        /// </summary>
        protected bool _HasAirblast = false;

        /// <summary>
        /// Does this POI have vibration data
        /// </summary>
        protected bool _HasVibration = false;

        /// <summary>
        /// Empirical damping model
        /// </summary>
        protected double FVIB_DAMPAR;

        /// <summary>
        /// Attenuation constant
        /// </summary>
        protected double FVIB_CS;

        /// <summary>
        /// Scaling exponent
        /// </summary>
        protected double FVIB_ES;

        /// <summary>
        /// Regression Scaling A parameter
        /// </summary>
        protected double FVIB_SCALE_A;

        /// <summary>
        /// Regression Scaling B parameter
        /// </summary>
        protected double FVIB_SCALE_B;

        /// <summary>
        /// Phase Angle of wave
        /// </summary>
        protected double FVIB_P_WAVE;

        /// <summary>
        /// Coefficient of variation
        /// </summary>
        protected double FVIB_COV;

        /// <summary>
        /// Design Safe Peak Particle Velocity
        /// </summary>
        protected double FVIB_DESIGNSP;

        /// <summary>
        /// How many monte carlo simulations to do for AB
        /// </summary>
        protected int FAB_SIMULATIONS;

        /// <summary>
        /// Coefficient of variation %
        /// </summary>
        protected double FAB_COV;

        /// <summary>
        /// Scale A
        /// </summary>
        protected double FAB_SCALE_A;

        /// <summary>
        /// Scale B
        /// </summary>
        protected double FAB_SCALE_B;

        /// <summary>
        /// P Wave Amplitude factor
        /// </summary>
        protected double FAB_P_WAVE;

        /// <summary>
        /// Should AB be scattered
        /// </summary>
        protected bool FAB_SCATTER;

        /// <summary>
        /// Object containing the seed data for air blast modelling
        /// </summary>
        protected AirBlastArray FABSeedData = new AirBlastArray();

        /// <summary>
        /// Object contain vib seed data
        /// </summary>
        protected VibrationArray FVibSeedData = new VibrationArray();

        /// <summary>
        /// Is the vibration seed in acceleration units
        /// </summary>
        protected bool FVibSeedInG;

        /// <summary>
        /// Is the vibration alert on/off
        /// </summary>
        protected bool FPPVAlertOn;

        /// <summary>
        /// Is the AB alert on/off
        /// </summary>
        protected bool FABAlertOn;

        /// <summary>
        /// Value of the vibration alert
        /// </summary>
        protected double FPPVAlert;

        /// <summary>
        /// Airblast alert
        /// </summary>
        protected double FABAlert;

        /// <summary>
        /// Design limit PPV
        /// </summary>
        protected double FPPVLimit;

        /// <summary>
        /// Design limit AB
        /// </summary>
        protected double FABLimit;

        /// <summary>
        /// Name of the seed vibration file
        /// </summary>
        protected string FVibSeedFName;

        /// <summary>
        /// Name of the seed airblast file
        /// </summary>
        protected string FABSeedFname;
        #endregion

        #region Properties
        /// <summary>
        /// Access to id of the point of interest
        /// </summary>
        public string ID
            {
            get
                {
                return FID;
                }
            }

        /// <summary>
        /// Unique id of this POI
        /// </summary>
        public Guid GUID
            {
            get
                {
                return FGuid;
                }

            set
                {
                FGuid = value;
                }

            }

        /// <summary>
        /// Access to description of the point of interest
        /// </summary>
        public string Description
            {
            get
                {
                return FDescription;
                }
            }

        /// <summary>
        /// Access to the coordinates of the point of interest
        /// </summary>
        public T3DVector Coords
            {
            get
                {
                return FCoords;
                }
            }

        /// <summary>
        /// Should vibration scatter be included in vibration modelling
        /// </summary>
        public bool VIB_SCATTER
            {
            get
                {
                return FVIB_SCATTER;
                }

            set
                {
                FVIB_SCATTER = value;
                }
            }

        /// <summary>
        /// Are we trying to optimize for the least charge
        /// </summary>
        public bool VIB_SCREENING
            {
            get
                {
                return FVIB_SCREENING;
                }

            set
                {
                FVIB_SCREENING = value;
                }
            }


        /// <summary>
        /// What is jScreeninging zone
        /// </summary>
        public int VIB_JSCREENING
            {
            get
                {
                return FVIB_JSCREENING;
                }

            set
                {
                FVIB_JSCREENING = value;
                }
            }

        /// <summary>
        /// Should we include Fluctuations in vibration modelling
        /// </summary>
        public bool VIB_FLUCTUATIONS
            {
            get
                {
                return FVIB_FLUCTUATIONS;
                }

            set
                {
                FVIB_FLUCTUATIONS = value;
                }
            }


        /// <summary>
        /// How many vaibration simulations should be used
        /// </summary>
        public int VIB_SIMULATIONS
            {
            get
                {
                return FVIB_SIMULATIONS;
                }

            set
                {
                FVIB_SIMULATIONS = value;
                }
            }

        /// <summary>
        /// Regression Scaling A parameter
        /// </summary>
        public double VIB_SCALE_A
            {
            get
                {
                return FVIB_SCALE_A;
                }

            set
                {
                FVIB_SCALE_A = value;
                }
            }

        /// <summary>
        /// Regression Scaling B parameter
        /// </summary>
        public double VIB_SCALE_B
            {
            get
                {
                return FVIB_SCALE_B;
                }

            set
                {
                FVIB_SCALE_B = value;
                }
            }

        /// <summary>
        /// Phase Angle of wave
        /// </summary>
        public double VIB_P_WAVE
            {
            get
                {
                return FVIB_P_WAVE;
                }

            set
                {
                FVIB_P_WAVE = value;
                }
            }

        /// <summary>
        /// Coefficient of variation
        /// </summary>
        public double VIB_COV
            {
            get
                {
                return FVIB_COV;
                }

            set
                {
                FVIB_COV = value;
                }
            }

        /// <summary>
        /// Design Safe Peak Particle Velocity
        /// </summary>
        public double VIB_DESIGNSP
            {
            get
                {
                return FVIB_DESIGNSP;
                }

            set
                {
                FVIB_DESIGNSP = value;
                }
            }

        /// <summary>
        /// Empirical damping model
        /// </summary>
        public double VIB_DAMPAR
            {
            get
                {
                return FVIB_DAMPAR;
                }

            set
                {
                FVIB_DAMPAR = value;
                }
            }

        /// <summary>
        /// Attenuation constant
        /// </summary>
        public double VIB_CS
            {
            get
                {
                return FVIB_CS;
                }

            set
                {
                FVIB_CS = value;
                }
            }

        /// <summary>
        /// Scaling exponent
        /// </summary>
        public double VIB_ES
            {
            get
                {
                return FVIB_ES;
                }

            set
                {
                FVIB_ES = value;
                }
            }

        /// <summary>
        /// How many monte carlo simulations to do for AB 
        /// </summary>
        public int AB_SIMULATIONS
            {
            get
                {
                return FAB_SIMULATIONS;
                }

            set
                {
                FAB_SIMULATIONS = value;
                }
            }

        /// <summary>
        /// Coefficient of variation %
        /// </summary>
        public double AB_COV
            {
            get
                {
                return FAB_COV;
                }

            set
                {
                FAB_COV = value;
                }
            }

        /// <summary>
        /// Scale A
        /// </summary>
        public double AB_SCALE_A
            {
            get
                {
                return FAB_SCALE_A;
                }

            set
                {
                FAB_SCALE_A = value;
                }
            }

        /// <summary>
        /// Scale B
        /// </summary>
        public double AB_SCALE_B
            {
            get
                {
                return FAB_SCALE_B;
                }

            set
                {
                FAB_SCALE_B = value;
                }
            }

        /// <summary>
        /// P Wave Amplitude factor
        /// </summary>
        public double AB_P_WAVE
            {
            get
                {
                return FAB_P_WAVE;
                }

            set
                {
                FAB_P_WAVE = value;
                }
            }

        /// <summary>
        /// Should AB be scattered
        /// </summary>
        public bool AB_SCATTER
            {
            get
                {
                return FAB_SCATTER;
                }

            set
                {
                FAB_SCATTER = value;
                }
            }

        /// <summary>
        /// Is the Vibration Seed Data in acceleration units
        /// </summary>
        public bool VibSeedInG
            {
            get
                {
                return FVibSeedInG;
                }

            set
                {
                FVibSeedInG = value;
                }
            }

        /// <summary>
        /// Object containing the seed data for air blast modelling
        /// </summary>
        public AirBlastArray ABSeedData
            {
            get
                {
                return FABSeedData;
                }

            set
                {
                FABSeedData = value;
                }
            }

        /// <summary>
        /// Object contains Vib seed data
        /// </summary>
        public VibrationArray VibSeedData
            {
            get
                {
                return FVibSeedData;
                }

            set
                {
                FVibSeedData = value;
                }
            }

        /// <summary>
        /// Vibration design limit
        /// </summary>
        public double VIBLimit
            {
            get
                {
                return FPPVLimit;
                }

            set
                {
                FPPVLimit = value;
                }
            }

        /// <summary>
        /// AB Design limit
        /// </summary>
        public double ABLimit
            {
            get
                {
                return FABLimit;
                }

            set
                {
                FABLimit = value;
                }
            }

        /// <summary>
        /// Vibration alert
        /// </summary>
        public double VibAlert
            {
            get
                {
                return FPPVAlert;
                }

            set
                {
                FPPVAlert = value;
                }
            }

        /// <summary>
        /// AB alert
        /// </summary>
        public double ABAlert
            {
            get
                {
                return FABAlert;
                }

            set
                {
                FABAlert = value;
                }
            }

        /// <summary>
        /// Is Vibration alert on
        /// </summary>
        public bool VibAlertOn
            {
            get
                {
                return FPPVAlertOn;
                }

            set
                {
                FPPVAlertOn = value;
                }
            }

        /// <summary>
        /// Is AB alert on
        /// </summary>
        public bool ABAlertOn
            {
            get
                {
                return FABAlertOn;
                }

            set
                {
                FABAlertOn = value;
                }
            }

        /// <summary>
        /// Name of the Vibration seed file
        /// </summary>
        public string SeedFileName
            {
            get
                {
                return FVibSeedFName;
                }

            set
                {
                FVibSeedFName = value;
                }
            }

       /// <summary>
        /// Name of the seed airblast file
        /// </summary>
        public string ABSeedFileName
            {
            get
                {
                return FABSeedFname;
                }

            set
                {
                FABSeedFname = value;
                }
            }
        /// <summary>
        /// Does this POI have any airblast data
        /// </summary>
        public bool HasAirblast
            {
            get
                {
                return _HasAirblast;
                }
            }

        /// <summary>
        /// Does this POI have vibration data
        /// </summary>
        public bool HasVibration
            {
            get
                {
                return _HasVibration;
                }
            }

        #endregion

        #region Methods
        /// <summary>
        /// Override String method
        /// </summary>
        /// <returns></returns>
        public override string ToString()
            {
            // ToString returns the ID, so it returns null until an ID has been loaded.
            return FID;
            }

        /// <summary>
        /// String containing Airblast seed data 
        /// </summary>
        /// <returns></returns>
        public string ABSeedDataStr()
            {
            string result = "";

            // The result is built by repeated string concatenation, so the time taken grows with
            // the square of the sample count.
            foreach(AirBlastData lData in FABSeedData._Data)
                {
                // Time and pressure are written with "g" and invariant formatting, one
                // comma-separated pair per line, and every line ends with CRLF. An empty seed
                // gives an empty string.
                result += string.Format("{0},{1}", lData._Time.ToString("g", ci), lData._Pressure.ToString("g", ci)) + "\r\n";
                }

            return result;
            }

            /// <summary>
            /// Assign a coordinate to a T3DVector
            /// </summary>
            /// <param name="astr">String to parse</param>
            /// <param name="acoord">Vector to assign to</param>
            private static void SetCoords(string astr, T3DVector acoord)
                {
                // Only the first three parts are used, and any extra parts are ignored.
                string[] lNames = astr.Split(',');

                acoord.X = Convert.ToDouble(lNames[0], CultureInfo.InvariantCulture);
                acoord.Y = Convert.ToDouble(lNames[1], CultureInfo.InvariantCulture);
                acoord.Z = Convert.ToDouble(lNames[2], CultureInfo.InvariantCulture);
                }

            /// <summary>
            /// Get an int value from text... returns default if any errors
            /// </summary>
            ///<param name="reader">xml node to get value from</param>
            ///<param name="nodeName">text of node to get</param>
            ///<param name="defaultValue">return this on error</param>
            /// <returns></returns>
            int GetInt(XmlTextReader reader, string nodeName, int defaultValue)
                {
                string lStr;

                // ReadElementContentAsString requires the reader to be positioned on an element
                // with this name and moves the reader past it. If the name does not match, it
                // throws rather than returning the default.
                lStr = reader.ReadElementContentAsString(nodeName, "");
                if(lStr == "")
                    {
                    return defaultValue;
                    }

                int lValue;

                // int.TryParse uses the current culture here, unlike GetDouble, which parses with
                // the invariant culture.
                if(int.TryParse(lStr, out lValue))
                    {
                    return lValue;
                    }
                else
                    {
                    return defaultValue;
                    }

                }

            /// <summary>
            /// Get a double value from text... returns default if any errors
            /// </summary>
            ///<param name="reader">xml node to get value from</param>
            ///<param name="nodeName">text of node to get</param>
            ///<param name="defaultValue">return this on error</param>
            /// <returns></returns>
            double GetDouble(XmlTextReader reader, string nodeName, double defaultValue)
                {
                string lStr;

                lStr = reader.ReadElementContentAsString(nodeName, "");
                if(lStr == "")
                    {
                    return defaultValue;
                    }

                double lValue;

                // NumberStyles.Float rejects thousands separators, so text such as "1,000" returns
                // the default.
                if(double.TryParse(lStr, NumberStyles.Float, ci, out lValue))
                    {
                    return lValue;
                    }
                else
                    {
                    return defaultValue;
                    }

                }

            /// <summary>
            /// Get a bool value from text... Y is true, else false...returns default if any errors
            /// </summary>
            ///<param name="reader">xml node to get value from</param>
            ///<param name="nodeName">text of node to get</param>
            ///<param name="defaultValue">return this on error</param>
            /// <returns></returns>
            bool GetBool(XmlTextReader reader, string nodeName, bool defaultValue)
                {
                string lStr;

                lStr = reader.ReadElementContentAsString(nodeName, "");
                if(lStr == "")
                    {
                    return defaultValue;
                    }

                // Only an exact "Y" gives true. Text such as "N" or "y" gives false rather than
                // the default, which is returned only for empty content.
                return (lStr == "Y");
                }

      

            /// <summary>
            /// Set object from vibration template point
            /// </summary>
            /// <param name="point">template point to set from</param>
            public void LoadXML(VIBTEMPLATEPOINT point)
                {
                // COORDS must hold at least three comma-separated numbers in invariant format.
                // SetCoords throws if there are fewer, or if any part does not parse.
                SetCoords(point.COORDS, FCoords);
                FID = point.ID;
                // The Guid constructor throws if GUID is null or not valid GUID text, so a
                // template point without a valid GUID cannot be loaded.
                FGuid = new Guid(point.GUID);
                FDescription = point.DESCRIPTION;

                FVIB_SIMULATIONS = point.VIB_SIMULATIONS;
                FAB_SIMULATIONS = point.AB_SIMULATIONS;
                FVIB_JSCREENING = point.VIB_JSCREENING;

                // Only an exact "Y" sets a flag; "N", empty text or null all give false.
                FVIB_SCATTER     = point.VIB_SCATTER == "Y";
                FVIB_SCREENING   = point.VIB_SCREENING == "Y";
                FVIB_FLUCTUATIONS = point.VIB_FLUCTUATIONS == "Y";
                FAB_SCATTER      = point.AB_SCATTER == "Y";

                FVIB_SCALE_A = point.VIB_SCALE_A;
                FVIB_SCALE_B = point.VIB_SCALE_B;
                FVIB_P_WAVE = point.VIB_P_WAVE;
                FVIB_COV = point.VIB_COV;
                FVIB_DESIGNSP = point.VIB_DESIGNSP;
                FVIB_DAMPAR = point.VIB_DAMPAR;
                FVIB_CS = point.VIB_CS;
                FVIB_ES = point.VIB_ES;

                FAB_COV = point.AB_COV;
                FAB_SCALE_A = point.AB_SCALE_A;
                FAB_SCALE_B = point.AB_SCALE_B;
                FAB_P_WAVE = point.AB_P_WAVE;

                FPPVLimit = point.VIBLIMIT;
                FABLimit = point.ABLIMIT;
                FPPVAlert = point.VIBALERT;
                FABAlert = point.ABALERT;
                FPPVAlertOn = point.VIBALERTON == "Y";
                FABAlertOn = point.ABALERTON == "Y";

                FVibSeedFName = point.SEEDFILENAME;
                FABSeedFname = point.ABSEEDFILENAME;
                FVibSeedInG = point.SEEDTYPE == MonitorSeedType.SeedInG.ToString();

                // The seeds are loaded through the public properties, so they fill whatever arrays
                // are assigned at the time. The _HasAirblast and _HasVibration flags are not
                // changed here.
                VibSeedData.LoadXML(point.SEED);
                ABSeedData.LoadXML(point.ABSEED);
                }

            /// <summary>
            /// Save object to xml writer... object must be instantiated
            /// </summary>
            /// <param name="writer">xml writer to write to</param>
            public void SaveXML(XmlTextWriter writer)
                {
                writer.WriteStartElement("POINT");
                // Coordinates are written with three decimals, so anything finer than 0.001 is
                // lost when the point is saved and read back.
                writer.WriteElementString("COORDS", string.Format("{0},{1},{2}", FCoords.X.ToString("f3", ci), FCoords.Y.ToString("f3", ci), FCoords.Z.ToString("f3", ci)));
                writer.WriteElementString("ID", FID);
                // The "B" format writes the GUID in braces, and LoadXML passes this text straight
                // to the Guid constructor, which accepts that form.
                writer.WriteElementString("GUID", FGuid.ToString("B")); // use the inbrackets format
                writer.WriteElementString("DESCRIPTION", FDescription);

                // Integers are written with the current culture rather than ci; for plain integers
                // this normally gives the same digits.
                writer.WriteElementString("VIB_SIMULATIONS", FVIB_SIMULATIONS.ToString());
                writer.WriteElementString("AB_SIMULATIONS", FAB_SIMULATIONS.ToString());
                writer.WriteElementString("VIB_JSCREENING", FVIB_JSCREENING.ToString());

                // Flags are written as "Y" or "N". The readers here treat only an exact "Y" as
                // true, so any other text, including a lower-case "y", reads back as false.
                writer.WriteElementString("VIB_SCATTER", FVIB_SCATTER ? "Y" : "N");
                writer.WriteElementString("VIB_SCREENING", FVIB_SCREENING ? "Y" : "N");
                writer.WriteElementString("VIB_FLUCTUATIONS", FVIB_FLUCTUATIONS ? "Y" : "N");
                writer.WriteElementString("AB_SCATTER", FAB_SCATTER ? "Y" : "N");

                // "g" with the invariant culture keeps a '.' decimal separator whatever the
                // machine's locale, which matches the invariant parsing on the read side.
                writer.WriteElementString("VIB_SCALE_A", FVIB_SCALE_A.ToString("g", ci));
                writer.WriteElementString("VIB_SCALE_B", FVIB_SCALE_B.ToString("g", ci));
                writer.WriteElementString("VIB_P_WAVE", FVIB_P_WAVE.ToString("g", ci));
                writer.WriteElementString("VIB_COV", FVIB_COV.ToString("g", ci));
                writer.WriteElementString("VIB_DESIGNSP", FVIB_DESIGNSP.ToString("g", ci));
                writer.WriteElementString("VIB_DAMPAR", FVIB_DAMPAR.ToString("g", ci));
                writer.WriteElementString("VIB_CS", FVIB_CS.ToString("g", ci));
                writer.WriteElementString("VIB_ES", FVIB_ES.ToString("g", ci));

                writer.WriteElementString("AB_COV", FAB_COV.ToString("g", ci));
                writer.WriteElementString("AB_SCALE_A", FAB_SCALE_A.ToString("g", ci));
                writer.WriteElementString("AB_SCALE_B", FAB_SCALE_B.ToString("g", ci));
                writer.WriteElementString("AB_P_WAVE", FAB_P_WAVE.ToString("g", ci));

                writer.WriteElementString("VIBLIMIT", FPPVLimit.ToString("g", ci));
                writer.WriteElementString("ABLIMIT", FABLimit.ToString("g", ci));
                writer.WriteElementString("VIBALERT", FPPVAlert.ToString("g", ci));
                writer.WriteElementString("ABALERT", FABAlert.ToString("g", ci));
                writer.WriteElementString("VIBALERTON", FPPVAlertOn ? "Y" : "N");
                writer.WriteElementString("ABALERTON", FABAlertOn ? "Y" : "N");

                writer.WriteElementString("SEEDFILENAME", FVibSeedFName);
                writer.WriteElementString("ABSEEDFILENAME", FABSeedFname);
                writer.WriteElementString("SEEDTYPE", (FVibSeedInG ? MonitorSeedType.SeedInG : MonitorSeedType.SeedInVelocity).ToString());

                writer.WriteStartElement("SEED");

                // When the vibration seed has fewer than two samples, 0.0005 is written as the
                // time step, so an empty or single-sample seed still gets a TIMESTEP element.
                double lStep = 0.0005;

                if(FVibSeedData._Data.Count > 1)
                    {
                    // The step is taken only from the first two samples, so the saved seed assumes
                    // even spacing. Samples at 0.000, 0.001 and 0.003 would be saved with a step
                    // of 0.001, and the third sample's spacing is not kept.
                    lStep = FVibSeedData._Data[1]._Time - FVibSeedData._Data[0]._Time;
                    }

                writer.WriteElementString("TIMESTEP", lStep.ToString("g", ci));

                //vibration data is in velocity, or in g when SEEDTYPE says so
                foreach(VibrationData lData in FVibSeedData._Data)
                    {
                    // Only the three components are written per VAL, with no time or vector sum;
                    // each sample's time is carried by its position and the TIMESTEP above.
                    writer.WriteElementString("VAL", string.Format("{0},{1},{2}", lData._Radial.ToString("f6", ci), lData._Transverse.ToString("f6", ci), lData._Vertical.ToString("f6", ci)));
                    }

                writer.WriteEndElement(); //end seed

                writer.WriteStartElement("ABSEED");

                // The step is reset to the same 0.0005 fallback for the airblast seed, so a short
                // airblast seed does not reuse the vibration step.
                lStep = 0.0005;

                if(FABSeedData._Data.Count > 1)
                    {
                    // As with the vibration seed, only the first two airblast samples set the
                    // step, so uneven spacing later in the series is lost on save.
                    lStep = FABSeedData._Data[1]._Time - FABSeedData._Data[0]._Time;
                    }

                writer.WriteElementString("TIMESTEP", lStep.ToString("g", ci));

                foreach(AirBlastData lData in FABSeedData._Data)
                    {
                    // Only the pressure is written per VAL, at five decimals; its time again comes
                    // from position times TIMESTEP.
                    writer.WriteElementString("VAL", string.Format("{0}", lData._Pressure.ToString("f5", ci)));
                    }

                writer.WriteEndElement(); //end airblast seed
                writer.WriteEndElement(); //end point
                }

            /// <summary>
            /// String containing Vibration seed data 
            /// </summary>
            /// <returns></returns>
            public string SeedDataStr()
                {
                string result = "";

                foreach(VibrationData lData in FVibSeedData._Data)
                    {
                    // Each line holds time to five decimals, then radial, transverse, vertical and
                    // vector sum to six, so this export keeps times that SaveXML drops.
                    result += string.Format("{0},{1},{2},{3},{4}", lData._Time.ToString("f5", ci), lData._Radial.ToString("f6", ci), lData._Transverse.ToString("f6", ci), lData._Vertical.ToString("f6", ci), lData._VectorSum.ToString("f6", ci)) + "\r\n";
                    }

                return result;
                }

            /// <summary>
            /// Set vibration data from an existing monitor point
            /// </summary>
            /// <param name="aMonPt">Monitor point object</param>
            public void SetFromMonPt(BaseEntity aMonPt)
            {
            // Casting with 'as' gives null for anything that is not an SPMonitorPointClass, and
            // the first member access below then throws a NullReferenceException instead of an
            // argument error.
            SPMonitorPointClass lMonPt = aMonPt as SPMonitorPointClass;

            // The coordinates are copied into the existing FCoords instance rather than replacing
            // it, so any holder of the Coords reference sees the new values.
            FCoords.AssignData(lMonPt.Coords);
            FID = lMonPt.ID;
            FGuid = lMonPt.GUID;
            // The monitor point's Notes become this object's description, and SetMonitorPtData
            // writes the description back to Notes.
            FDescription = lMonPt.Notes;
            FPPVLimit = lMonPt.PPVLimit;
            FABLimit = lMonPt.ABLimit;
            FPPVAlert = lMonPt.PPVAlert;
            FABAlert = lMonPt.ABAlert;
            FPPVAlertOn = lMonPt.PPVAlertOn;
            FABAlertOn = lMonPt.ABAlertOn;
            FVibSeedFName = lMonPt.VibSeedFileName;
            FABSeedFname = lMonPt.ABSeedFileName;

            FVIB_SCATTER = lMonPt.VibModelData.VIB_Scatter;
            FVIB_SCREENING = lMonPt.VibModelData.VIB_Screening;
            FVIB_JSCREENING = lMonPt.VibModelData.VIB_JScreening;
            FVIB_FLUCTUATIONS = lMonPt.VibModelData.VIB_Fluctuations;
            FVIB_SIMULATIONS = lMonPt.VibModelData.VIB_Simulations;
            FVIB_SCALE_A = lMonPt.VibModelData.VIB_ScaleA;
            FVIB_SCALE_B = lMonPt.VibModelData.VIB_ScaleB;
            FVIB_P_WAVE = lMonPt.VibModelData.VIB_PWave;
            FVIB_COV = lMonPt.VibModelData.VIB_COV;
            FVIB_DESIGNSP = lMonPt.VibModelData.VIB_DesignSp;
            FVIB_DAMPAR = lMonPt.VibModelData.VIB_DampAr;
            FVIB_CS = lMonPt.VibModelData.VIB_CS;
            FVIB_ES = lMonPt.VibModelData.VIB_ES;
            FAB_SIMULATIONS = lMonPt.VibModelData.AB_Simulations;
            FAB_COV = lMonPt.VibModelData.AB_COV;
            FAB_SCALE_A = lMonPt.VibModelData.AB_ScaleA;
            FAB_SCALE_B = lMonPt.VibModelData.AB_ScaleB;
            FAB_P_WAVE = lMonPt.VibModelData.AB_PWave;
            FAB_SCATTER = lMonPt.VibModelData.AB_Scatter;

            // The seed arrays keep their own instances and take the monitor point's data through
            // AssignData, so changes made here stay separate from the monitor point only as far as
            // AssignData copies.
            FABSeedData.AssignData(lMonPt.ABSeedData);
            FVibSeedData.AssignData(lMonPt.VibSeedData);

            // Any seed type other than SeedInG is treated as velocity.
            FVibSeedInG = lMonPt.SeedType == MonitorSeedType.SeedInG;

            // Both flags are set to true whether or not the monitor point's seed arrays hold any
            // samples.
            _HasAirblast = true;
            _HasVibration = true;
            }

        /// <summary>
        /// Set the data of an existing monitor point with values from this object
        /// </summary>
        /// <param name="aMonPt">Monitor point to set</param>
        public void SetMonitorPtData(BaseEntity aMonPt)
            {
            // As in SetFromMonPt, a non-SPMonitorPointClass argument becomes null and fails with a
            // NullReferenceException on the next line.
            SPMonitorPointClass lMonPt = aMonPt as SPMonitorPointClass;

            lMonPt.Coords.AssignData(Coords);
            lMonPt.ID = ID;
            lMonPt.GUID = GUID;
            lMonPt.Notes = Description;
            lMonPt.PPVLimit = FPPVLimit;
            lMonPt.ABLimit = FABLimit;
            lMonPt.PPVAlert = FPPVAlert;
            lMonPt.ABAlert = FABAlert;
            lMonPt.PPVAlertOn = FPPVAlertOn;
            lMonPt.ABAlertOn = FABAlertOn;

            lMonPt.VibSeedFileName = FVibSeedFName;
            lMonPt.ABSeedFileName = FABSeedFname;

            // Defaults are loaded before the individual values are copied in. Any model settings
            // this object does not hold keep their default values, while every value set
            // afterwards overrides its default; moving this call lower would wipe those values.
            lMonPt.VibModelData.GetVibrationDefaults();
            lMonPt.VibModelData.VIB_Scatter = FVIB_SCATTER;
            lMonPt.VibModelData.VIB_Screening = FVIB_SCREENING;
            lMonPt.VibModelData.VIB_JScreening = FVIB_JSCREENING;
            lMonPt.VibModelData.VIB_Fluctuations = FVIB_FLUCTUATIONS;
            // The filter, airblast screening and fluctuation switches have no field in this class,
            // so they are always forced off on the monitor point.
            lMonPt.VibModelData.VIB_Filter = false;
            lMonPt.VibModelData.VIB_Simulations = FVIB_SIMULATIONS;
            lMonPt.VibModelData.VIB_ScaleA = FVIB_SCALE_A;
            lMonPt.VibModelData.VIB_ScaleB = FVIB_SCALE_B;
            lMonPt.VibModelData.VIB_PWave = FVIB_P_WAVE;
            lMonPt.VibModelData.VIB_COV = FVIB_COV;
            lMonPt.VibModelData.VIB_DesignSp = FVIB_DESIGNSP;
            lMonPt.VibModelData.VIB_DampAr = FVIB_DAMPAR;
            lMonPt.VibModelData.VIB_CS = FVIB_CS;
            lMonPt.VibModelData.VIB_ES = FVIB_ES;
            lMonPt.VibModelData.AB_Simulations = FAB_SIMULATIONS;
            lMonPt.VibModelData.AB_COV = FAB_COV;
            lMonPt.VibModelData.AB_ScaleA = FAB_SCALE_A;
            lMonPt.VibModelData.AB_ScaleB = FAB_SCALE_B;
            lMonPt.VibModelData.AB_PWave = FAB_P_WAVE;
            lMonPt.VibModelData.AB_Scatter = FAB_SCATTER;
            lMonPt.VibModelData.AB_Screening = false;
            lMonPt.VibModelData.AB_Fluctuations = false;
            lMonPt.VibModelData.AB_Filter = false;
            // The airblast seed step is always set to 1.0 here, regardless of the time spacing in
            // ABSeedData.
            lMonPt.VibModelData.AB_SeedStep = 1.0;

            lMonPt.ABSeedData.AssignData(ABSeedData);
            lMonPt.VibSeedData.AssignData(VibSeedData);

            // The flag maps to just two seed types, so a monitor point set from this object is
            // always either SeedInG or SeedInVelocity.
            if(FVibSeedInG)
                {
                lMonPt.SeedType = MonitorSeedType.SeedInG;
                }
            else
                {
                lMonPt.SeedType = MonitorSeedType.SeedInVelocity;
                }

        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Assign a source data to destination
        /// </summary>
        /// <param name="anObj"></param>
        /// <param name="assignType"></param>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            // The assign type is not used; every assignment is a full copy.
            SPVibPointOfInterest lSource = anObj as SPVibPointOfInterest;

			// Unlike the monitor-point methods, a wrong type is rejected here with an
			// ArgumentException before any field changes.
			if (lSource == null)
            {
                throw new ArgumentException("AssignData anObj is not a SPVibPointOfInterest");
            }

            FGuid = lSource.FGuid;
            // The coordinates and seed arrays are cloned so that the copy and the source do not
            // share these instances.
            FCoords = (T3DVector )lSource.FCoords.Clone();
            FID = lSource.FID;
            FDescription = lSource.FDescription;
            FVIB_SCATTER = lSource.FVIB_SCATTER;
            FVIB_SCREENING = lSource.FVIB_SCREENING;
            FVIB_FLUCTUATIONS = lSource.FVIB_FLUCTUATIONS;
            FVIB_JSCREENING = lSource.FVIB_JSCREENING;
            FVIB_SIMULATIONS = lSource.FVIB_SIMULATIONS;
            FVIB_DAMPAR = lSource.FVIB_DAMPAR;
            FVIB_CS = lSource.FVIB_CS;
            FVIB_ES = lSource.FVIB_ES;
            FVIB_SCALE_A = lSource.FVIB_SCALE_A;
            FVIB_SCALE_B = lSource.FVIB_SCALE_B;
            FVIB_P_WAVE = lSource.FVIB_P_WAVE;
            FVIB_COV = lSource.FVIB_COV;
            FVIB_DESIGNSP = lSource.FVIB_DESIGNSP;
            FAB_SIMULATIONS = lSource.FAB_SIMULATIONS;
            FAB_COV = lSource.FAB_COV;
            FAB_SCALE_A = lSource.FAB_SCALE_A;
            FAB_SCALE_B = lSource.FAB_SCALE_B;
            FAB_P_WAVE = lSource.FAB_P_WAVE;
            FAB_SCATTER = lSource.FAB_SCATTER;

            // The seed arrays are replaced with new clones rather than filled in place, so
            // references obtained earlier from ABSeedData or VibSeedData keep pointing at the old
            // arrays.
            FABSeedData = (AirBlastArray)lSource.FABSeedData.Clone(); 
            FVibSeedData = (VibrationArray)lSource.FVibSeedData.Clone(); 

            FVibSeedInG = lSource.FVibSeedInG;

            FPPVAlertOn = lSource.FPPVAlertOn;
            FABAlertOn = lSource.FABAlertOn;
            FPPVAlert = lSource.FPPVAlert;
            FABAlert = lSource.FABAlert;

            FPPVLimit = lSource.FPPVLimit;
            FABLimit = lSource.FABLimit;

            FVibSeedFName = lSource.FVibSeedFName;
            FABSeedFname = lSource.FABSeedFname;

            // The data-present flags are copied too, so a clone reports the same HasAirblast and
            // HasVibration as its source.
            _HasAirblast = lSource._HasAirblast;
            _HasVibration = lSource._HasVibration;
        }

        /// <summary>
        /// Return an exact copy of object
        /// </summary>
        public object Clone()
        {
            // A clone is a fresh instance filled by AssignData, so it follows the same deep-copy
            // rules for coordinates and seeds.
            SPVibPointOfInterest lObj = new SPVibPointOfInterest();

            lObj.AssignData(this, AssignDataType.Clone);
            return lObj;
        }

        #endregion

        #region Avm Conversions

        /// <summary>
        /// Create a SPVibPointOfInterest from an AVMPOIDataDetailItem
        /// </summary>
        /// <param name="CopyFrom">AVMPOIDataDetailItem to copy</param>
        /// <returns>New SPVibPointOfInterest</returns>
        public static SPVibPointOfInterest CreateFromAvmPointOfInterest(Utils.BlueBlisWebService.AVMPOIDataDetailItem CopyFrom)
        {
            SPVibPointOfInterest newPOI = new SPVibPointOfInterest();

            newPOI.SetFromAvmPointOfInterest(CopyFrom);

            return newPOI;
        }

        /// <summary>
        /// Set this object from an AVMPOIDataDetailItem
        /// </summary>
        /// <param name="CopyFrom">AVMPOIDataDetailItem to copy</param>
        public void SetFromAvmPointOfInterest(Utils.BlueBlisWebService.AVMPOIDataDetailItem CopyFrom)
        {
            // The Guid constructor throws if _GlobalID is null or not valid GUID text.
            FGuid = new Guid(CopyFrom._GlobalID);

            // This builds a new vector instead of filling the old one, unlike SetFromMonPt, so
            // earlier references to Coords are not updated.
            FCoords = new T3DVector(CopyFrom._Easting, CopyFrom._Northing, CopyFrom._Elevation);

            FID = CopyFrom._POIName;
            FDescription = CopyFrom._Description;
            FVIB_SCATTER = CopyFrom._VIB_SCATTER;
            FVIB_SCREENING = CopyFrom._VIB_SCREENING;
            FVIB_FLUCTUATIONS = CopyFrom._VIB_FLUCTUATIONS;
            FVIB_JSCREENING = CopyFrom._VIB_JSCREENING;
            FVIB_SIMULATIONS = CopyFrom._VIB_SIMULATIONS;
            FVIB_DAMPAR = CopyFrom._VIB_DAMPAR;
            FVIB_CS = CopyFrom._VIB_CS;
            FVIB_ES = CopyFrom._VIB_ES;
            FVIB_SCALE_A = CopyFrom._VIB_SCALEA;
            FVIB_SCALE_B = CopyFrom._VIB_SCALEB;
            FVIB_P_WAVE = CopyFrom._VIB_P_WAVE;
            FVIB_COV = CopyFrom._VIB_COV;
            FVIB_DESIGNSP = CopyFrom._VIB_DESIGNSP;
            FAB_SIMULATIONS = CopyFrom._AB_SIMULATIONS;
            FAB_COV = CopyFrom._AB_COV;
            FAB_SCALE_A = CopyFrom._AB_SCALEA;
            FAB_SCALE_B = CopyFrom._AB_SCALEB;
            FAB_P_WAVE = CopyFrom._AB_P_WAVE;
            FAB_SCATTER = CopyFrom._AB_SCATTER;

            FABSeedData.SetFromAvmPoi(CopyFrom._AirSeed);
            FVibSeedData.SetFromAvmPoi(CopyFrom._VibSeed);

            // A missing vibration seed counts as velocity; only a present seed marked SeedInG sets
            // the acceleration flag.
            FVibSeedInG = (CopyFrom._VibSeed != null && CopyFrom._VibSeed.seedTypeField == Utils.BlueBlisWebService.BlisSeedFileSeedType.SeedInG);

            // As with monitor points, both flags are set to true however much seed data came
            // across.
            _HasAirblast = true;
            _HasVibration = true;
        }
        #endregion Avm Conversions
    }
    }
