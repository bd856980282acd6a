/*
 * Finds holes in the blast's node list by hole ID, external ID, GUID, row and number, or detonator
 * ID, orders holes by coordinates or by hole ID, and selects holes that sit on top of each other.
 * It also runs the loading-rule commands. Lookups scan _Nodes or Holes(), skip nodes that are not
 * holes, and return the first match or null. Duplicate selection sorts holes by X then Y and tests
 * pairs inside a sliding X window. The rule commands ask which holes to use, wrap the change in
 * one UndoManager transaction, refresh the views, report counts, and finish with VerifyLoading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using C5;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.LookAndFeel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid;
using DevExpress.XtraBars;

using Calnoza.Utils;
using Calnoza.WinForms;
using QuateLio;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Forms;
using Galmevo.CommonDesign.Initiation;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
  public abstract partial class SPBaseBlast : BaseEntityOwner, INodeOwner, IHoleOwner, IScalePrint, IResourceOwner, IHoleVisibilityOwner
  {



    #region Item selection stuff

    public void RemoveWireless()                    // Remove all ties that connect to a wireless leadin.
    {
      List<SPEBSLeadin> EBSLeadins = _Leadins.OfType<SPEBSLeadin>().Where(x => { return x.IsWireless; }).ToList();
      List<SPTie> WirelessTies = _Ties.OfType<SPTie>().Where(x => x.Selector.ItemType == SelectorType.ISPAL_WIRELESS).ToList();
      // Wireless EBS leadins and ties whose selector type is ISPAL_WIRELESS are joined into one
      // sequence, so a single DeleteRange call removes both kinds.
      IEnumerable<BaseEntity> delitems = EBSLeadins.Cast<BaseEntity>().Concat(WirelessTies);
      DeleteRange(delitems, false);

      // A point counts if any one of BoosterID, Drx or DrxID is set, and then all three are
      // cleared together.
      List<InitiationPoint> wirelessInitPoints = Holes().SelectMany(x => x.InitPoints.Select(y => y.InitPt)).Where(x => x.BoosterID != null || x.Drx != null || x.DrxID != null).ToList();
      foreach (InitiationPoint initPoint in wirelessInitPoints)
      {
        initPoint.BoosterID = null;
        initPoint.Drx = null;
        initPoint.DrxID = null;
      }
    }

    /// <summary>
    /// Returns the first EBS leadin with the given ID, or null when none has it.
    /// </summary>
    public SPEBSLeadin GetEBSLeadin(int id)
    {
      return _Leadins.OfType<SPEBSLeadin>().FirstOrDefault(x => x.ID == id);
    }

    /// <summary>
    /// Get number of holes in the Nodes list that are of type BaseHole
    /// </summary>
    /// <returns></returns>
    public int GetNumHoles()
    {
      int count = 0;
      foreach (BaseNode node in _Nodes)
      {
        if (node is BaseHole)
        {
          count++;
        }
      }

      return count;
    }

    /// <summary>
    /// Get number of leadins in the Leadins list that are of type SPEBSLeadin
    /// </summary>
    /// <returns></returns>
    public int GetNumEBSLeadins()
    {
      int count = 0;

      foreach (BaseLeadin leading in _Leadins)
      {
        if (leading is SPEBSLeadin)
        {
          count++;
        }
      }

      return count;
    }

    /// <summary>
    /// Both the argument and each HoleID are trimmed before an ordinal case-insensitive compare, so
    /// " a12 " matches "A12". A null argument returns null, and if IDs repeat the first hole found
    /// wins.
    /// </summary>
    public BaseHole FindHoleByID(string holeID)		                   // Case-insensitive, selected & unselected holes
    {
      holeID = holeID?.Trim();
      return holeID == null ? null : Holes().FirstOrDefault(h => string.Equals(h.HoleID?.Trim(), holeID, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Works like FindHoleByID but on ExternalID. A hole whose ExternalID is null never matches a
    /// non-null argument.
    /// </summary>
    public BaseHole FindHoleByExternalID(string externalID)		                   // Case-insensitive, selected & unselected holes
    {
      externalID = externalID?.Trim();
      return externalID == null ? null : Holes().FirstOrDefault(h => string.Equals(h.ExternalID?.Trim(), externalID, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Compares against IkonHoleId(HoleID) rather than the raw HoleID, trimming and upper-casing
    /// both sides. It walks _Nodes directly instead of using Holes().
    /// </summary>
    public BaseHole FindHoleByIDIkon1(string holeID)		                   // Case-insensitive, selected & unselected holes
    {
      if (holeID == null)
        return null;
      holeID = holeID.Trim().ToUpper();
      foreach (BaseNode Node in _Nodes)
      {
        if (Node is BaseHole)
        {
          BaseHole Hole = Node as BaseHole;
          if (IkonHoleId(Hole.HoleID).Trim().ToUpper().Equals(holeID))
            return Hole;
        }
      }
      return null;
    }

    public BaseHole FindHoleByGuid(Guid? holeGuid)		                   // Case-insensitive, selected & unselected holes
    {
      if (holeGuid == null)
      {
        return null;
      }
      // Both GUIDs are formatted the same way and upper-cased, so the string match gives the same
      // result as comparing the values.
      string holeGuidStr = holeGuid.ToString().ToUpper();
      foreach (BaseHole Hole in _Nodes.OfType<BaseHole>())
      {
        if (Hole.Guid.ToString().ToUpper().Equals(holeGuidStr))
          return Hole;
      }
      return null;
    }

    /// <summary>
    /// RowID is matched case-insensitively and the hole number numerically. For example,
    /// HoleInRowID "007" parses to 7 and equals holenum 7's string "7", while "7A" stays as is and
    /// never matches. rowID, RowID and HoleInRowID are dereferenced without null checks.
    /// </summary>
    public BaseHole FindHoleByID(string rowID, int holenum)    // Case-insensitive, selected & unselected holes
    {
      string holeNumStr = holenum.ToString();
      foreach (BaseNode node in _Nodes)
      {
        if (node is BaseHole)
        {
          BaseHole hole = node as BaseHole;
          string testStr = hole.HoleInRowID;
          if (int.TryParse(testStr.Trim(), out int testInt))
          {
            testStr = testInt.ToString();
          }
          if (hole.RowID.ToUpper().Equals(rowID.ToUpper()) && testStr.Equals(holeNumStr))
            return hole;
        }
      }
      return null;
    }

    /// <summary>
    /// Returns the first hole whose ContainsDetId gives a non-null result for detid.
    /// FindHoleListByDetID below collects every such hole instead.
    /// </summary>
    public BaseHole FindHoleByDetID(uint detid)
    {
      foreach (BaseNode node in _Nodes)
      {
        if (node is BaseHole)
        {
          BaseHole hole = node as BaseHole;
          if (hole.ContainsDetId(detid) != null)
            return hole;
        }
      }
      return null;
    }

    public List<BaseHole> FindHoleListByDetID(uint detid)
    {
      List<BaseHole> holeList = new List<BaseHole>();
      foreach (BaseNode node in _Nodes)
      {
        if (node is BaseHole)
        {
          BaseHole hole = node as BaseHole;
          if (hole.ContainsDetId(detid) != null)
            holeList.Add(hole);
        }
      }
      return holeList;
    }

    /// <summary>
    /// Searches through each hole's Loading.GetIkonDetById rather than ContainsDetId.
    /// </summary>
    public BaseHole FindHoleByDetIDIncDeleted(uint detid)
    {
      foreach (BaseNode node in _Nodes)
      {
        if (node is BaseHole)
        {
          BaseHole hole = node as BaseHole;
          if (hole.Loading.GetIkonDetById(detid) != null)
            return hole;
        }
      }
      return null;
    }

    /// <summary>
    /// Orders by X, then by Y, both ascending, using exact comparisons with no tolerance. Used as
    /// the sort key in SelectDuplicateHoles, so holes close in X end up next to each other.
    /// </summary>
    protected static int CoordCompare(BaseHole aHole, BaseHole bHole)
    {
      if (aHole.Coords.X > bHole.Coords.X)
        return 1;
      else if (aHole.Coords.X < bHole.Coords.X)
        return -1;
      else
      {
        if (aHole.Coords.Y > bHole.Coords.Y)
          return 1;
        else if (aHole.Coords.Y < bHole.Coords.Y)
          return -1;
        else
          return 0;
      }
    }

    /// <summary>
    /// Splits both IDs with BaseHole.SplitHoleID and ignores the row part. Prefixes are compared
    /// first. If both hole numbers parse as integers they compare numerically, so "A9" sorts before
    /// "A10"; otherwise they compare as strings, where "10" sorts before "9".
    /// </summary>
    public static int CompareHoleID(BaseHole hole1, BaseHole hole2)
    {
      string h1Prefix, h1RowID, h1HoleNum;
      string h2Prefix, h2RowID, h2HoleNum;

      BaseHole.SplitHoleID(hole1.HoleID, out h1Prefix, out h1RowID, out h1HoleNum);
      BaseHole.SplitHoleID(hole2.HoleID, out h2Prefix, out h2RowID, out h2HoleNum);

      // h1Prefix == "" for holes without a prefix
      int PrefixCompare = h1Prefix.CompareTo(h2Prefix);
      if (PrefixCompare != 0)
        return PrefixCompare;

      if (int.TryParse(h1HoleNum, out var h1no) && int.TryParse(h2HoleNum, out var h2no))
        return h1no.CompareTo(h2no);
      return h1HoleNum.CompareTo(h2HoleNum);
    }

    /// <summary>
    /// All-digit IDs compare as integers ("9" before "10") and all-letter IDs compare as strings.
    /// Any other mix falls back to CompareHoleID.
    /// </summary>
    public static int CompareHoleIDBML(BaseHole hole1, BaseHole hole2)
    {
      if (int.TryParse(hole1.HoleID, out var hole1Num) && int.TryParse(hole2.HoleID, out var hole2Num))
        return hole1Num.CompareTo(hole2Num);

      Regex runAnnotationRegex = new Regex(@"^[a-zA-Z]+$");
      if (runAnnotationRegex.IsMatch(hole1.HoleID) && runAnnotationRegex.IsMatch(hole2.HoleID))
      {
        return hole1.HoleID.CompareTo(hole2.HoleID);
      }
      return CompareHoleID(hole1, hole2);
    }

    public void SelectDuplicateHoles(double tolerance, bool selectFirst)
    {
      // Detection is handed to EVDelaunay.FindDuplicates over SPHole nodes. The result is added to
      // the current selection, which this overload does not clear first.
      List<ICoordinate> Dupes = EVDelaunay.FindDuplicates(Nodes.OfType<SPHole>(), tolerance, selectFirst);
      SelectRange(Dupes.OfType<BaseEntity>());
    }

    /// <summary>
    /// Checks every pair in sorted[left..right], with right included, against tolerance. For a
    /// matching pair, the first hole is selected if its Handle is 1, otherwise the second.
    /// Selection is only ever set here, so windows that overlap and test a pair twice do no harm.
    /// </summary>
    private void SelectDuplicate_SearchSubset(List<BaseHole> sorted, int left, int right, double tolerance)
    {
      for (int first = left; first < right; first++)
      {
        for (int second = first + 1; second <= right; second++)
        {
          if (sorted[first].Coords.Equals(sorted[second].Coords, tolerance))
          {
            if (sorted[first].Handle == 1)
              sorted[first].Selected = true;
            else
              sorted[second].Selected = true;
          }
        }
      }
    }

    // Sort and search the list for duplicates
    public void SelectDuplicateHoles(double tolerance)
    {
      // Clearing first means that afterwards only the duplicates found in this pass are selected.
      SelectNone();
      List<BaseHole> sorted = new List<BaseHole>();
      foreach (BaseNode node in _Nodes)
      {
        if (node is BaseHole)
        {
          sorted.Add(node as BaseHole);
        }
      }

      sorted.Sort(CoordCompare);
      int left;
      for (left = 0; left <= sorted.Count - 2; left = left + 1)
      {
        int right;
        // The loop moves right forward while the X gap to sorted[left] is under 2*tolerance. With
        // tolerance 0.5 and X values 0, 0.4, 0.9, 1.2, starting from left 0 it stops at index 3,
        // because a gap of 1.2 is not below 1.0. That index is still passed on and tested,
        // inclusive.
        for (right = left + 1; right <= sorted.Count - 1 && Math.Abs(sorted[left].Coords.X - sorted[right].Coords.X) < 2 * tolerance; right = right + 1) ;
        // If the scan ran past the end, right is clamped back to the last index before the subset
        // search.
        if (right > sorted.Count - 1)
          right = sorted.Count - 1;
        SelectDuplicate_SearchSubset(sorted, left, right, tolerance);
      }
    }
    #endregion

    public void ClearRules()
    {
      // On Yes, LoadingRules is recorded for undo and then both the loading rules and their
      // initiation rules are cleared, all in one transaction, so a single undo restores both.
      if (XtraMessageBox.Show(StrResources.stAreYouSure, StrResources.stClearRules, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
      {
        IsDirty = true;
        UndoManager.BeginTransaction(StrResources.stUndoClearRules);
        UndoManager.MarkForEditUndo(LoadingRules);
        LoadingRules.Clear();
        LoadingRules.InitiationRules.ClearInitiationRules();
        UndoManager.CommitTransaction();
      }
    }

    /// <summary>
    /// Replaces LoadingRules with copies of the given rules and drops null entries. A null or empty
    /// sequence leaves the list cleared. Unlike ClearRules, it opens no undo transaction of its
    /// own.
    /// </summary>
    public void SetRules(IEnumerable<HoleLoadingRule> rules)
    {
      IsDirty = true;
      UndoManager.MarkForEditUndo(LoadingRules);
      LoadingRules.Clear();

      rules = rules?.Where(x => x != null);
      if ((rules != null) && rules.Any())
      {
        foreach (HoleLoadingRule r in rules)
        {
          HoleLoadingRule rule = LoadingRules.AddRule();
          rule.AssignData(r, QuateLio.UndoManager.AssignDataType.Undo);
        }
      }
    }

    public virtual void EditRules()
    {
      // Readonly is passed to the editor, and the blast is marked dirty only when the dialog
      // returns true.
      if (frmEditOldLoadingRules.Execute(AppUtils.MainForm, LoadingRules, UndoManager, Readonly, 0, 0, 0))
      {
        IsDirty = true;
      }
    }

    public virtual void ApplyRules()
    {
      ItemSelection itemSelection;
      // The dialog defaults to Selected when any SPHole is selected, otherwise to Visible. The
      // user's choice comes back through itemSelection.
      if (Selected<SPHole>().Any())
        itemSelection = ItemSelection.Selected;
      else
        itemSelection = ItemSelection.Visible;
      if (frmAllOrVisibleOrSelectedDlg.Execute(AppUtils.MainForm,
                                               out itemSelection,
                                               StrResources.stApplyLoadingRulesTo,
                                               StrResources.stHoles,
                                               itemSelection, true))
      {
        UndoManager.BeginTransaction(StrResources.stUndoApplyRules);
        // The overload with counts does the real work inside one undo transaction, so a single
        // undo reverses every hole it changed.
        ApplyRules(itemSelection, out int holeCount, out int successCount, out int unprogrammedEBSInitCount, out int successInitiatingCount, true);
        UndoManager.CommitTransaction();

        RefreshViews(false);

        // A positive successInitiatingCount chooses the warning message, which also shows the
        // initiation count. Otherwise the information message shows three counts.
        if (successInitiatingCount > 0)
        {
          XtraMessageBox.Show(string.Format(StrResources.stApplyRulesResultWithUnprogrammedEBSInitiators,
            successCount,
            holeCount,
            successInitiatingCount,
            unprogrammedEBSInitCount),
            StrResources.stResults,
            MessageBoxButtons.OK,
            MessageBoxIcon.Warning);
        }
        else
        {
          XtraMessageBox.Show(string.Format(StrResources.stApplyRulesResult,
              successCount,
              holeCount,
              unprogrammedEBSInitCount),
              StrResources.stResults,
              MessageBoxButtons.OK,
              MessageBoxIcon.Information);
        }

        // Verify Loading, if any hole fails the check list status with list
        VerifyLoading();
      }
    }

    /// <summary>
    /// Same flow as ApplyRules but runs only the initiation overload. The loading-success slot in
    /// both messages is fixed at 0.
    /// </summary>
    public virtual void ApplyInitRules()
    {
      ItemSelection itemSelection;
      if (Selected<SPHole>().Any())
        itemSelection = ItemSelection.Selected;
      else
        itemSelection = ItemSelection.Visible;
      if (frmAllOrVisibleOrSelectedDlg.Execute(AppUtils.MainForm,
                                               out itemSelection,
                                               StrResources.stApplyLoadingRulesTo,
                                               StrResources.stHoles,
                                               itemSelection, true))
      {
        UndoManager.BeginTransaction(StrResources.stUndoApplyRules);
        ApplyInitRules(itemSelection, out int holeCount, out int successCount, out int unprogrammedEBSInitCount, true);
        UndoManager.CommitTransaction();

        RefreshViews(false);

        // Here the warning depends on unprogrammedEBSInitCount, and the format arguments are
        // passed in a different order from ApplyRules.
        if (unprogrammedEBSInitCount > 0)
        {
          XtraMessageBox.Show(string.Format(StrResources.stApplyRulesResultWithUnprogrammedEBSInitiators,
            0,
            holeCount,
            unprogrammedEBSInitCount,
            successCount),
            StrResources.stResults,
            MessageBoxButtons.OK,
            MessageBoxIcon.Warning);
        }
        else
        {
          XtraMessageBox.Show(string.Format(StrResources.stApplyRulesResult, 0, holeCount, successCount),
              StrResources.stResults,
              MessageBoxButtons.OK,
              MessageBoxIcon.Information);
        }

        // Verify Loading, if any hole fails the check list status with list
        VerifyLoading();
      }
    }

    // Equivalent to ApplyRules but with a defaultSelection param
    public virtual void ApplyRulesEx(ItemSelection defaultSelection)
    {
      // The caller picks the dialog's default instead of having it derived from the current
      // selection. Everything after the dialog matches ApplyRules.
      ItemSelection itemSelection = defaultSelection;
      if (frmAllOrVisibleOrSelectedDlg.Execute(AppUtils.MainForm,
                                               out itemSelection,
                                               StrResources.stApplyLoadingRulesTo,
                                               StrResources.stHoles,
                                               defaultSelection, true))
      {
        UndoManager.BeginTransaction(StrResources.stUndoApplyRules);
        ApplyRules(itemSelection, out int holeCount, out int successLoading, out int unprogrammedEBSInitCount, out int successInitiatingCount, true);
        UndoManager.CommitTransaction();

        RefreshViews(false);

        if (successInitiatingCount > 0)
        {
          XtraMessageBox.Show(string.Format(StrResources.stApplyRulesResultWithUnprogrammedEBSInitiators,
            successLoading,
            holeCount,
            successInitiatingCount,
            unprogrammedEBSInitCount),
            StrResources.stResults,
            MessageBoxButtons.OK,
            MessageBoxIcon.Warning);
        }
        else
        {
          XtraMessageBox.Show(string.Format(StrResources.stApplyRulesResult,
              successLoading,
              holeCount,
              unprogrammedEBSInitCount),
              StrResources.stResults,
              MessageBoxButtons.OK,
              MessageBoxIcon.Information);
        }


        //Verify Loading, if any hole fails the check list status with list
        VerifyLoading();
      }
    }

    /// <summary>
    /// Calls VerifyLoading on each SPHole. Only failures while ErrorCount is under 4 are described,
    /// so five failures list three lines followed by a total of 5. Returns false after showing the
    /// warning, or true with no message when nothing fails, including when there are no holes.
    /// </summary>
    public bool VerifyLoading()
    {
      int ErrorCount = 0;
      string strErrors = "";
      string strError;

      foreach (SPHole hole in Nodes.OfType<SPHole>())
      {
        if (!hole.VerifyLoading(out strError))
        {
          ErrorCount++;
          if (ErrorCount < 4)
            strErrors += string.Format(StrResources.stHoleLoadError, hole.HoleID, strError) + Environment.NewLine;
        }
      }

      if (ErrorCount > 0)
      {
        strErrors += Environment.NewLine;
        strErrors += string.Format(StrResources.stTotalLoadWarns, ErrorCount);

        XtraMessageBox.Show(AppUtils.MainForm,
                            strErrors,
                            StrResources.stWarning,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
        return false;
      }
      return true;
    }
  }
}
