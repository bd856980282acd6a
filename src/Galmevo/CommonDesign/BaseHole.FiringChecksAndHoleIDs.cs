using System;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;

using Calnoza;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo;
using QuateLio;
using Galmevo.RMLibrary;
using Galmevo.EVLibrary;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Interfaces;

namespace Galmevo.CommonDesign
{
    public partial class BaseHole
    {
        /// <summary>
        /// Is any charge of this hole firing within 20ms of the hole firing time?
        /// </summary>
        public override bool IsInstantaneous()
        {
            foreach (ChargeInfo ci in _Charges)
            {
                // Charges within 20 ms of the hole time count as instantaneous.
                if (Math.Abs(MeanTime - ci.MeanTime) <= 20)
                    return true;
            }
            return false;
        }

        public override bool ContainsEBS()
        {
            return _Loading.ContainsEBS();
        }

        public static bool ContainsEBS(HoleLoading loading)
        {
            return loading.ContainsEBS();
        }

        public override bool ContainsProgrammedEBS()
        {
            return _Loading.ContainsProgrammedEBS();
        }

        public static bool ContainsProgrammedEBS(HoleLoading loading)
        {
            return loading.ContainsProgrammedEBS();
        }

        public InitiationPoint ContainsDetId(uint detid)
        {
            if (detid == ISResource.EBS_UNDEF_ID)
            {
                return null;
            }
            return _Loading.ContainsDetId(detid);
        }

        public override bool ContainsUnProgrammedEBS()
        {
            return _Loading.ContainsUnProgrammedEBS();
        }

        public bool ContainsTiming()
        {
            return _Loading.NumInitPoints > 0;
        }

        /// <summary>
        /// Is this BlastHole a firing hole ... eg have firing points?
        /// </summary>
        /// <returns></returns>
        public override bool HasInHoleFiringEvent()
        {
            return _Charges.Any(x => x.NomInholeTime < MAX_FIRING_TIME) && HasFiringEvent();
        }

        public static bool HasInHoleFiringEvent(HoleLoading loading, ChargeInfo[] charges, double meanTime)
        {
            return charges.Any(x => x.NomInholeTime < MAX_FIRING_TIME) && HasFiringEvent(loading, meanTime);
        }

        public static bool IsCollarIsFiring(double MeanTime)
        {
            // Collar time below the maximum means the hole fires.
            return MeanTime < MAX_FIRING_TIME - 1;
        }

        public static bool HasFiringEvent(HoleLoading loading, double meanTime)
        {
            return ContainsProgrammedEBS(loading) || IsCollarIsFiring(meanTime);
        }

        /// <returns></returns>
        public bool HasAnyNonFiringCharges()
        {
            return _Charges.Any(x => x.NomInholeTime > MAX_FIRING_TIME - 1);
        }

        /// <param name="charges"></param>
        /// <returns></returns>
        public bool HasAnyNonFiringCharges(ChargeInfo[] charges)
        {
            return charges.Any(x => x.NomInholeTime > MAX_FIRING_TIME - 1);
        }

        /// <summary>
        /// !!! Some double loading hole classes have different loadings
        /// </summary>
        /// <param name="consumption"></param>
        public override void UpdateConsumption(Galmevo.RMLibrary.RMConsumption consumption, LoadingStateType loadingState = LoadingStateType.Design)
        {
            base.UpdateConsumption(consumption, loadingState);
            switch (loadingState)
            {
                case LoadingStateType.UpdatedDesign:
                    if (DesignMode == DesignModeType.Updated || DesignMode == DesignModeType.Design)
                    {
                        Loading.UpdateConsumption(consumption);
                    }
                    else 
                    {
                        // Past design, the last snapshot supplies the loading for consumption
                        // totals.
                        ISnapshot snap = AvailableUpdatedLoadings().LastOrDefault();
                        if (snap != null)
                            snap.Loading.UpdateConsumption(consumption); 
                    }
                    break;
                case LoadingStateType.Design:
                    if (DesignMode == DesignModeType.Design)
                    {
                        Loading.UpdateConsumption(consumption);
                    }
                    else
                    {
                        ISnapshot snap = AvailableDesignLoadings().LastOrDefault();
                        if (snap != null)
                            snap.Loading.UpdateConsumption(consumption);
                    }
                    break;
                case LoadingStateType.Actual:
                    ActualLoading.UpdateConsumption(consumption);
                    break;
                case LoadingStateType.Final:
                default:                            
                    Loading.UpdateConsumption(consumption);
                    break;
            }
            // Drill metres are always counted from the design loading length.
            consumption.AddDrillLength(_DrillDiameter, _Loading.Length, false, 1);
        }

        public override void UpdateProductLength()
        {
            base.UpdateProductLength();
            _Loading.UpdateProductLength();
        }
    }

    public partial class BaseHole
    {
        #region Static Methods

        /// <summary>
        /// Is this hole name valid to have explicitly in the design database of this ? 
        /// This does not invoke for example id compatible characters.
        /// </summary>
        /// <param name="holeName"></param>
        /// <param name="loggerType"></param>
        /// <returns></returns>
        public bool IsValidHoleName(string holeName, CDDefinitions.EBSLoggerType loggerType)
        {
            if (loggerType == CDDefinitions.EBSLoggerType.IKON_LOGGER_II ||
                loggerType == CDDefinitions.EBSLoggerType.UNI_SCANNER)
            {
                string lIIRowId; uint lIIHoleId; 
                return IsValidLoggerIIHoleName(ref holeName, out lIIRowId, out lIIHoleId);
            }
            else
            {
                string rowID, sep, holeID;
                // The holeID argument to this method is checked; the row test below reads the row
                // split from it.
                SplitHoleID(holeName, out rowID, out sep, out holeID);    //NB: This will return "" if the ID is all digits.
                int holeIDNum = 1;
                if (!int.TryParse(holeID, out holeIDNum))
                {
                    return false;
                }
                holeID = rowID + sep + holeIDNum.ToString();
                // Hole numbers above 65536 are rejected.
                if (holeIDNum > 65536)
                {
                    return false;
                }
                if (rowID.Length > 4 && BlastContext.Context.SPDesignData.EBSApplyIDsAndDelaysFromUploads)
                {
                    return false;
                }
                return true;
            }
        }

        // Logger II Compatibility
        /// <summary>
        /// To Validate and reformat the hole Name
        /// </summary>
        /// <param name="baseHoleId"></param>
        /// <param name="lIIHoleId"></param>
        /// <param name="lIIRowId"></param>
        /// <returns></returns>
        public static bool IsValidLoggerIIHoleName(ref string baseHoleId, out string lIIRowId, out uint lIIHoleId, bool formatLeadingZeros = false)
        {
            bool isValid = true;

            lIIRowId = string.Empty;
            lIIHoleId = 0;

            if (baseHoleId == null)
            {
                lIIRowId = "Surf";
                return isValid;
            }

            string rowId;
            string holeId;
            string formattingChar;

            SplitHoleID(baseHoleId, out rowId, out formattingChar, out holeId);

            if (!string.IsNullOrEmpty(rowId))
            {
                if (rowId.Length > 7)
                {
                    lIIRowId = rowId.Substring(0, 7);
                    isValid = false;
                }
                else
                {                    
                    lIIRowId = rowId;
                }
            }

            // A non-numeric hole part falls back to its leading digits.
            if (!UInt32.TryParse(holeId, out lIIHoleId))
            {
                int charId = -1;
                for (; charId < holeId.Length - 1 && Char.IsNumber(holeId[charId + 1]); charId++)
                {   
                    // find the first non-digit character.
                }
                if (charId < 0)
                {
                    lIIHoleId = 1;
                    isValid = false;
                }
                else
                {
                    UInt32.TryParse(holeId.Substring(0, charId + 1), out lIIHoleId);
                }
            }
            else if (holeId.Length > 8)
            {
                lIIHoleId = (UInt32)Convert.ToInt32(holeId.Substring(0, 8));
                isValid = false;
            }
            else if (holeId.Length != lIIHoleId.ToString().Length)
            {
                //If ikons are uploaded they do not carry leading zero's.
                if (!formatLeadingZeros)
                {
                    isValid = false;
                }
            }
            // Resets validity, so only the total-length and ISO checks below count.
            isValid = true;
            // Row and hole together must be 8 characters or fewer.
            if ((rowId + holeId).Length > 8)
                isValid = false;

            if (!IsValidISO(baseHoleId))
            {
                isValid = false;
            }

            if (isValid)
            {
                baseHoleId = lIIRowId + formattingChar + holeId;
            }

            return isValid;
        }

        /// <summary>
        /// To check Latin-1 Encoding chart
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static bool IsValidISO(string input)
        {
            // A round trip through Latin-1 changes any character outside it, so those IDs fail.
            byte[] asciiBytes = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(input);
            string encoded = System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(asciiBytes);
            return (String.Equals(input, encoded));
        }

        /// <summary>
        /// Splits Hole ID up into 3 portions: 
        /// e.g. R369-A.1 would result into rowID=R369, sep=-, holeID=A.1
        /// </summary>
        /// <param name="id"></param>
        /// <param name="rowID"></param>
        /// <param name="sep"></param>
        /// <param name="holeID"></param>
        public static void SplitHoleID(string id, out string rowID, out string sep, out string holeID)
        {
            // Upper-cases first so that letter checks and split results are consistent.
            id = id.ToUpper(); //Enforce upper case on SP Drill because of Ikon 5 character IDs being uppercase.
            rowID = "";
            sep = "";
            holeID = id;
            if (id.Length < 2)
            {
                // only number or letter... ist a hole number
                return;
            }
            // A separator splits off the row; only the first and last parts are kept, so middle
            // parts are lost.
            string[] tst = id.Split(new char[] { '/', '-', ':', '\\', '|', '#', '_' });
            if (tst.Length > 1)
            {
               rowID = tst[0];
               holeID = tst[tst.Length - 1];

               int idx = id.IndexOfAny(new char[] { '/', '-', ':', '\\', '|', '#' , '_' });
               sep = id.Substring(idx, 1);
               return;
            }

            char[] charSym = { '=', '_' };  // These need to be logged with ikon as single char = and _
            
            // Leading letters form the row, for example "AB12" gives AB and 12.
            if (Char.IsLetter(id[0]) || charSym.Contains(id[0]))  //Initial id char is a letter or special ikon or other scanner char
            {
                for (int i = 1; i < id.Length; i++)
                {
                    if (!(Char.IsLetter(id[i]) || charSym.Contains(id[i])))  //Find the first number or special id char to split
                    {
                        rowID = id.Substring(0, i);
                        holeID = id.Substring(i);
                        break;
                    }
                }
            }
            else if (Char.IsDigit(id[0]))   //Search for first number in ID otherwise the whole thing is a number
            {
                for (int i = 1; i < id.Length; i++)
                {
                    // For an ID with leading digits, the last non-digit sets the split, for
                    // example "12A3" gives 12A and 3.
                    if (!Char.IsDigit(id[i]))
                    {
                        rowID = id.Substring(0, i);
                        holeID = id.Substring(i);
                    }
                }
            }
        }

        /// <summary>
        /// Get the previous letter. e.g. a is *
        /// </summary>
        /// <param name="letter"></param>
        /// <returns></returns>
        private static char GetPrevLetter(char letter)
        {
            switch (letter)
            {
                case 'A':
                case 'a':
                    // '*' signals a borrow from the next character.
                    return '*'; //Marker for reset and increment other letters
                default:
                    letter--;
                    break;
            }
            return letter;
        }

        /// <summary>
        /// Get the next letter. e.g. z is *
        /// </summary>
        /// <param name="letter"></param>
        /// <returns></returns>
        private static char GetNextLetter(char letter)
        {
            switch (letter)
            {
                case 'z':
                case 'Z':
                    // '*' signals a carry into the next character.
                    return '*'; //Marker for reset and increment other letters
                default:
                    letter++;
                    break;
            }
            return letter;
        }

        /// <summary>
        /// Increment string e.g. a to b, aa to ab, a1 to a2 etc
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string IncrementStringWithCarry(string s)
        {
            s = s.ToUpper().Trim();
            //detect the wrap from hole 1 lineup to top of hole 4 lineup
            bool allzs = true;
            for (int i = 0; i < s.Length; i++)
            {
                if (!s.Substring(i,1).Equals("Z"))
                {
                    allzs = false;
                    break;
                }
            }
            // An all-Z string is prefixed with '@' so the carry turns '@' into 'A': "ZZ" becomes
            // "AAA".
            if (allzs)
            {
                s = "@" + s;
            }
            char[] temp = s.ToCharArray();
            int j = (s.Length - 1);

            bool carry;
            do
            {
                carry = false;
                temp[j] = GetNextLetter(temp[j]);
                if (temp[j] == '*')	//device to indicate increment of letter can occur.
                {
                    temp[j] = 'A';
                    carry = true;
                }
                --j;
            } while ((j >= 0) & carry);

            return new string(temp);
        }

        /// <summary>
        /// Decrement string e.g. b to a, aa to az, a1 to a0 etc
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string DecrementStringWithCarry(string s)
        {
            s = s.ToUpper().Trim();
            // "A" cannot decrease any further.
            if (s == "A") return s; //Wrap around does not adjust hole lineup
            char[] temp = s.ToCharArray();
            int j = (s.Length - 1);

            bool carry;
            do
            {
                carry = false;
                temp[j] = GetPrevLetter(temp[j]);
                if (temp[j] == '*')	//device to indicate increment of letter can occur.
                {
                    temp[j] = 'Z';
                    carry = true;
                }
                --j;
            } while ((j >= 0) & carry);

            // A borrow out of the top removes the leading character: "AA" becomes "Z".
            if (carry)
            {
                //unchanged everything should be an 'a' (which will be in the rowId)
                return new string(temp, 1, temp.Length - 1);
            }

            return new string(temp);
        }

        #region Hole Validation Segment

        /// <summary>
        /// Increment hole and Row IDs
        /// </summary>
        /// <param name="ID">row+holeid eg. R10A3</param>
        /// <returns>increment result eg. R10A4</returns>
        public static string ChangeHoleIDHole(string ID, int increment)
        {
            string result = ID;
            // Applies a single step |increment| times; zero returns the ID unchanged.
            for (int i = 0; i < Math.Abs(increment); i++)
            {
                result = ChangeHoleIDHole(result, increment > 0);
            }
            return result;
        }

        /// <summary>
        /// Hole ID Incrementation (e.g. a1, a2, b1, b2, etc)
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="increment"></param>
        /// <returns></returns>
        public static string ChangeHoleIDHole(string ID, bool increment)
        {
            string rowID, sep, holeID;
            SplitHoleID(ID, out rowID, out sep, out holeID);    //NB: This will return "" if the ID is all digits.

            if (holeID.Length == 0)           //Don't do anything if holeID is Empty
                return ID;

            int ivalue;
            string s;
            
            if (increment)
            {
                int cnt = holeID.Length-1;
                // Finds the last non-digit; an all-digit hole part is incremented as a number.
                for (; (cnt >= 0) && (Char.IsDigit(holeID, cnt)); cnt--);	//Move up until we hit a nonDigit

                if (cnt < 0)          //Won't Increment if there aren't letters
                {
                    s = holeID.Substring(0);
                    if (int.TryParse(s, out ivalue))
                    {
                        ivalue++;
                        holeID = ivalue.ToString();
                    }
                }
                else
                {
                    cnt = holeID.Length - 1;
                    while (!(cnt < 0) && (!holeID[cnt].Equals(' ')))//Move up until we hit a space
                        --cnt;

                    // A space at index 0 is not used as a split point.
                    if (cnt > 0)
                    {
                        s = holeID.Substring(cnt);
                        holeID = holeID.Substring(0, cnt);
                    }
                    else
                    {
                        s = holeID;
                        holeID = "";
                    }
                    // Only the part after the space is incremented and returned; the text before
                    // it is dropped.
                    holeID = IncrementStringWithCarry(s);
                }
            }
            else
            {
                int cnt = holeID.Length - 1;
                for (; (cnt >= 0) && (Char.IsDigit(holeID, cnt)); cnt--);	//Move up until we hit a nonDigit

                if (cnt < 0)          //Won't Incrememnt if there aren't letters
                {
                    s = holeID.Substring(0);
                    if (int.TryParse(s, out ivalue))
                    {
                        // Numeric decrement stops at 1.
                        if (ivalue > 1)
                            ivalue--;
                        holeID = ivalue.ToString();
                    } 
                }
                else
                {
                    cnt = holeID.Length - 1;
                    while (!(cnt < 0) && (!holeID[cnt].Equals(' ')))		//Move up until we hit a space
                        --cnt;

                    if (cnt > -1)
                    {
                        s = holeID.Substring(cnt);
                        holeID = holeID.Substring(0, cnt);
                    }
                    else
                    {
                        s = holeID;
                        holeID = "";
                    }
                    holeID = DecrementStringWithCarry(s);
                }
            }
            return rowID + sep + holeID;
        }

        /// <summary>
        ///  e.g. A1 to A2, A* to A(*+1), C3 to B3 and so on
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="increment"></param>
        /// <returns></returns>
        public static string ChangeHoleIDRow(string ID, bool increment)
        {
            string rowID, sep, holeID;
            SplitHoleID(ID, out rowID, out sep, out holeID);    //NB: This will return "" if the ID is all digits.

            // The hole part restarts at A or 1, matching its original style.
            if (holeID.Length == 0 || Char.IsLetter(holeID,0))
            {
                holeID = "A";
            }
            else 
            {
                holeID = "1";
            }

            if (rowID.Length == 0)           //Don't do anything if rowID is Empty
                return ID;

            int ivalue;
            string s;
            if (increment)
            {
                int cnt = rowID.Length - 1;
                for (; (cnt >= 0) && (Char.IsDigit(rowID, cnt)); cnt--); //Move up until we hit a nonDigit
                if (cnt < rowID.Length - 1)     //If the rowIDs ends in digits 
                {
                    if (int.TryParse(rowID.Substring(cnt + 1), out ivalue))
                    {
                        if (cnt >= 0)
                            rowID = rowID.Substring(0, cnt + 1);
                        else
                            rowID = "";
                    }
                    // Increments a trailing number; for example R10 becomes R11.
                    ivalue++;
                    rowID = rowID + ivalue.ToString();
                }
                else
                {
                    cnt = rowID.Length - 1;
                    while ((cnt >= 0) && (!rowID.Substring(cnt, 1).Equals(" ")))		//Move up until we hit a space
                        --cnt;

                    if (cnt >= 0)
                    {
                        s = rowID.Substring(cnt + 1);
                        // Substring(1, cnt) drops the first character of the row part.
                        rowID = rowID.Substring(1, cnt);
                    }
                    else
                    {
                        s = rowID;
                        rowID = "";
                    }
                    rowID = IncrementStringWithCarry(s);
                }
            }
            else
            {
                int cnt = rowID.Length - 1;
                for (; (cnt >= 0) && (Char.IsDigit(rowID, cnt)); cnt--);	//Move up until we hit a nonDigit

                if (cnt < rowID.Length - 1) //If the rowID ends in digits
                {
                    s = rowID.Substring(cnt + 1);
                    if (int.TryParse(s, out ivalue))
                    {
                        if (cnt >= 0)
                            rowID = rowID.Substring(0, cnt + 1);
                        else
                            rowID = "";
                        // A row number does not go below 1.
                        if (ivalue > 1)
                            ivalue--;
                        rowID = rowID + ivalue.ToString();
                    }
                }
                else
                {
                    cnt = rowID.Length - 1;
                    while ((cnt >= 0) && (!rowID.Substring(cnt, 1).Equals(" ")))		//Move up until we hit a space
                        --cnt;

                    if (cnt >= 0)
                    {
                        s = rowID.Substring(cnt + 1);
                        rowID = rowID.Substring(0, cnt);
                    }
                    else
                    {
                        s = rowID;
                        rowID = "";
                    }
                    rowID = DecrementStringWithCarry(s);
                }
            }
            return rowID + sep + holeID;
        }

        #endregion Hole Validation Segment

        #endregion Static Methods
    }
}
