/*
 * Modal dialog that lets the user pair entries of two string lists and returns each pair as a
 * (left index, right index) tuple into the caller's lists. Execute hands both lists to the form
 * before ShowDialog. Load builds three binding lists from them, and the buttons move items between
 * the two unmapped lists and the mapped list. Unmapped items keep their original position in the
 * caller's list, so un-mapping can put them back in order, and mapped pairs stay sorted by right
 * index. Every change ends in UpdateEnableState, which allows OK only once no left item is left
 * unmapped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Forms
{
    public partial class frmHoleMaterialTypeMapping : XtraForm
    {
        /// <summary>
        /// Bound to listLeft, listRight and listMapped. Each item carries its original index, and
        /// that index is what ends up in the result.
        /// </summary>
        private readonly BindingList<UnmappedClass> _LeftUnmapped = new BindingList<UnmappedClass>();
        private readonly BindingList<UnmappedClass> _RightUnmapped = new BindingList<UnmappedClass>();
        private readonly BindingList<MappedClass> _Mapped = new BindingList<MappedClass>();
        /// <summary>
        /// Must be set before Load runs, because SetControls enumerates both lists and a null list
        /// would throw there.
        /// </summary>
        private List<string> _Left;
        private List<string> _Right;
        private readonly UserInterfacePrefsMgr _UIPrefs;
        public frmHoleMaterialTypeMapping()
        {
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// Returns true and the pairs when the dialog closes with OK. For any other result, links
        /// is null. The pairs come out ordered by right index because _Mapped is kept in that
        /// order.
        /// </summary>
        public static bool Execute(IWin32Window parent, string caption, List<string> left, List<string> right, out List<Tuple<int, int>> links)
        {
            using (var frm = new frmHoleMaterialTypeMapping())
            {
                frm.Text = caption;
                frm._Left = left;
                frm._Right = right;

                if (frm.ShowDialog(parent) == DialogResult.OK)
                {
                    links = frm.GetControls();
                    return true;
                }

                links = null;
                return false;
            }
        }

        private void frmHoleMaterialTypeMapping_Load(object sender, EventArgs e)
        {
            // Restores the saved position and size before the lists are filled and the buttons are
            // set.
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
            SetControls();

            UpdateEnableState();
        }

        private void frmHoleMaterialTypeMapping_Shown(object sender, EventArgs e)
        {
            SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);
        }

        private void frmHoleMaterialTypeMapping_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the remembered position and size whether the dialog closes with OK or with
            // Cancel.
            _UIPrefs.Save();
        }

        /// <summary>
        /// Rebuilds all three lists from _Left and _Right, numbering items by their position, so it
        /// serves both to initialise the dialog and to undo every mapping. DisplayMember names a
        /// property by string, so renaming DisplayStr breaks the list text.
        /// </summary>
        private void SetControls()
        {
            _LeftUnmapped.Clear();
            _RightUnmapped.Clear();
            _Mapped.Clear();

            var i = 0;
            foreach (var l in _Left)
            {
                _LeftUnmapped.Add(new UnmappedClass(i, l));
                i++;
            }
            i = 0;
            foreach (var r in _Right)
            {
                _RightUnmapped.Add(new UnmappedClass(i, r));
                i++;
            }
            listLeft.DataSource = _LeftUnmapped;
            listLeft.DisplayMember = "DisplayStr";
            listRight.DataSource = _RightUnmapped;
            listRight.DisplayMember = "DisplayStr";
            listMapped.DataSource = _Mapped;
            listMapped.DisplayMember = "DisplayStr";
        }

        private List<Tuple<int, int>> GetControls()
        {
            return _Mapped.Select(x => x.Result).ToList();
        }

        /// <summary>
        /// Pairs the i-th selected left item with the i-th selected right item. UpdateEnableState
        /// disables the button when the counts differ, so the exception only guards a direct call.
        /// </summary>
        private void btnMap_Click(object sender, EventArgs e)
        {
            if (listLeft.SelectedIndices.Count != listRight.SelectedIndices.Count)
            {
                throw new ArgumentException("Number of selected items in two arrays must be equal");
            }

            for (var i = 0; i < listLeft.SelectedIndices.Count; i++)
            {
                var l = _LeftUnmapped[listLeft.SelectedIndices[i]];
                var r = _RightUnmapped[listRight.SelectedIndices[i]];
                AddMapped(new MappedClass(l.Index, l.DisplayStr, r.Index, r.DisplayStr));
            }

            // Selections are copied to arrays before removal, because removing bound items can
            // change a list's selection. Removing from the last entry back keeps the lower
            // positions valid when the positions are ascending.
            var selLeft = listLeft.SelectedIndices.Cast<int>().ToArray();
            for (var i = selLeft.Length - 1; i >= 0; i--)
            {
                _LeftUnmapped.RemoveAt(selLeft[i]);
            }

            var selRight = listRight.SelectedIndices.Cast<int>().ToArray();
            for (var i = selRight.Length - 1; i >= 0; i--)
            {
                _RightUnmapped.RemoveAt(selRight[i]);
            }

            UpdateEnableState();
        }

        private void btnAutoMap_Click(object sender, EventArgs e)
        {
            // Holds positions in the unmapped lists, not original indices.
            var newMapped = new List<Tuple<int, int>>();

            // A right item can match more than one left entry with the same name; only the first
            // such left entry is paired with it, so each right index is recorded once. Each
            // recorded pair is then added and removed once.
            for (var i = 0; i < _LeftUnmapped.Count; i++)
            {
                // Matching uses exact, case-sensitive string equality and always finds the first
                // right item with that text. For example, with left [A, A] and right [A, A], i=0
                // gives (0,0). At i=1 it finds right position 0 again, which is already taken, so
                // the second A on each side stays unmapped.
                var index = IndexOfString(_RightUnmapped, _LeftUnmapped[i].DisplayStr);
                if (index != -1 && !newMapped.Any(x => x.Item2 == index))
                {
                    newMapped.Add(new Tuple<int, int>(i, index));
                }
            }

            foreach (var item in newMapped)
            {
                var l = _LeftUnmapped[item.Item1];
                var r = _RightUnmapped[item.Item2];
                AddMapped(new MappedClass(l.Index, l.DisplayStr, r.Index, r.DisplayStr));
            }

            // Positions are removed highest first so that earlier removals don't shift later ones.
            // Left positions are unique because each i is added at most once.
            var toRemoveLIdx = newMapped.Select(x => x.Item1).OrderByDescending(x => x).ToList();
            foreach (var item in toRemoveLIdx)
            {
                _LeftUnmapped.RemoveAt(item);
            }
            var toRemoveRIdx = newMapped.Select(x => x.Item2).OrderByDescending(x => x).ToList();
            foreach (var item in toRemoveRIdx)
            {
                _RightUnmapped.RemoveAt(item);
            }
            UpdateEnableState();
        }

        /// <summary>
        /// Keeps _Mapped ordered by original right index, and that order becomes the order of the
        /// pairs Execute returns.
        /// </summary>
        private void AddMapped(MappedClass mapped)
        {
            _Mapped.Insert(IndexToInsert(_Mapped, mapped.Right), mapped);
        }

        /// <summary>
        /// Returns the first position whose text equals s, or -1 if there is none.
        /// </summary>
        private int IndexOfString(BindingList<UnmappedClass> list, string s)
        {
            for (var i = 0; i < list.Count; i++)
            {
                if (list[i].DisplayStr == s)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Pairs items by position up to the length of the shorter list, then empties both lists,
        /// so the extra items of the longer side are dropped rather than left unmapped. For
        /// example, 3 left and 2 right items give (0,0) and (1,1), and the third left item appears
        /// in no pair.
        /// </summary>
        private void btnMapAll_Click(object sender, EventArgs e)
        {
            for (var i = 0; i < Math.Min(_LeftUnmapped.Count, _RightUnmapped.Count); i++)
            {
                var l = _LeftUnmapped[i];
                var r = _RightUnmapped[i];
                AddMapped(new MappedClass(l.Index, l.DisplayStr, r.Index, r.DisplayStr));
            }
            _LeftUnmapped.Clear();
            _RightUnmapped.Clear();
            UpdateEnableState();
        }

        /// <summary>
        /// Puts both halves of each selected pair back into the unmapped lists at the place
        /// matching their original index. Then it removes the pairs, going from the last selected
        /// position back to the first.
        /// </summary>
        private void btnRemoveConnect_Click(object sender, EventArgs e)
        {
            foreach (int mappedIdx in listMapped.SelectedIndices)
            {
                var mapped = _Mapped[mappedIdx];
                _LeftUnmapped.Insert(IndexToInsert(_LeftUnmapped, mapped.Left), new UnmappedClass(mapped.Left, mapped.LeftStr));
                _RightUnmapped.Insert(IndexToInsert(_RightUnmapped, mapped.Right), new UnmappedClass(mapped.Right, mapped.RightStr));
            }

            var sel = listMapped.SelectedIndices.Cast<int>().ToArray();
            for (var i = sel.Length - 1; i >= 0; i--)
            {
                _Mapped.RemoveAt(sel[i]);
            }
            UpdateEnableState();
        }

        private void btnUnMapAll_Click(object sender, EventArgs e)
        {
            // Returns to the initial state through SetControls instead of moving the pairs back
            // one by one.
            SetControls();
            listLeft.Refresh();
            listRight.Refresh();
            listMapped.Refresh();
            UpdateEnableState();
        }

        /// <summary>
        /// Returns the first position whose Index is greater than valueToInsert, or the end of the
        /// list, so an ascending list stays ascending. For example, indices [1, 4, 7] and value 5
        /// give 2.
        /// </summary>
        private int IndexToInsert(IList<UnmappedClass> list, int valueToInsert)
        {
            if (list.Count == 0)
            {
                return 0;
            }
            for (var i = 0; i < list.Count; i++)
            {
                if (valueToInsert < list[i].Index)
                {
                    return i;
                }
            }
            return list.Count;
        }

        /// <summary>
        /// Same search on Right. An entry with an equal Right is placed after the existing ones.
        /// </summary>
        private int IndexToInsert(IList<MappedClass> list, int valueToInsert)
        {
            if (list.Count == 0)
            {
                return 0;
            }
            for (var i = 0; i < list.Count; i++)
            {
                if (valueToInsert < list[i].Right)
                {
                    return i;
                }
            }
            return list.Count;
        }

        private void UpdateEnableState()
        {
            // Also true when neither side has a selection (0 == 0); a click then changes nothing.
            btnMap.Enabled = listLeft.SelectedIndices.Count == listRight.SelectedIndices.Count;
            btnMapAll.Enabled = _LeftUnmapped.Count > 0 && _RightUnmapped.Count > 0;
            btnRemoveConnect.Enabled = listMapped.SelectedIndices.Count > 0;
            // OK needs every left item to be mapped, but right items may remain unmapped.
            btnOK.Enabled = _LeftUnmapped.Count == 0;
            btnUnMapAll.Enabled = _Mapped.Count > 0;
        }

        /// <summary>
        /// Each selection change only re-evaluates the button states.
        /// </summary>
        private void listShotplus_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }

        private void listBlastIQ_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }

        private void listMapped_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }

        /// <summary>
        /// One pair. Left and Right are original positions in the caller's lists, and the strings
        /// are kept for display and for restoring the items on un-map.
        /// </summary>
        public class MappedClass
        {
            private readonly int _Left;
            private readonly string _LeftStr;
            private readonly int _Right;
            private readonly string _RightStr;

            public MappedClass(int left, string leftStr, int right, string rightStr)
            {
                _Left = left;
                _LeftStr = leftStr;
                _Right = right;
                _RightStr = rightStr;
            }

            public int Left
            {
                get { return _Left; }
            }

            public string LeftStr
            {
                get { return _LeftStr; }
            }

            public int Right
            {
                get { return _Right; }
            }

            public string RightStr
            {
                get { return _RightStr; }
            }

            public string DisplayStr
            {
                get
                {
                    return _LeftStr + " <-> " + _RightStr;
                }
            }

            /// <summary>
            /// The tuple returned to the caller, with the left index first.
            /// </summary>
            public Tuple<int, int> Result
            {
                get
                {
                    return new Tuple<int, int>(_Left, _Right);
                }
            }
            public override string ToString()
            {
                return DisplayStr;
            }
        }

        /// <summary>
        /// An item not yet paired, used for both sides. Index is its position in the caller's
        /// original list.
        /// </summary>
        public class UnmappedClass
        {
            private readonly int _Index;
            private readonly string _DisplayStr;

            public UnmappedClass(int left, string leftStr)
            {
                _Index = left;
                _DisplayStr = leftStr;
            }

            public int Index => _Index;
            public string DisplayStr => _DisplayStr;

            public override string ToString()
            {
                return _DisplayStr;
            }
        }
    }
}
