/*
 * Keeps a most-recently-used list of file paths, loaded from a user preference key at construction
 * and written back only by SaveRegistry. Add moves a path to the front and trims the list to
 * MaxEntries. PopulateMenu appends a separator and one item per path to a menu, tagging them so a
 * later call can remove them again and a click can be mapped back to its path, which is passed to
 * OnFileSelected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Calnoza.Utils.IO;

namespace Calnoza.WinForms
{
    public class MRUFileOpenArgs : EventArgs
    {
        private string _FileName;

        public MRUFileOpenArgs( string fileName )
        {
            _FileName = fileName;
        }

        public string FileName
        {
            get
            {
                return _FileName;
            }
        }
    }

    public class MRUFileOpen
    {
        /// <summary>
        /// Enforced only by Add; the list loaded from preferences is not trimmed to this size.
        /// </summary>
        private int _MaxEntries;
        private string _UserRegistryKey;
        private List<string> _MRUData;

        /// <summary>
        /// Called with this object and the chosen path when one of the menu items is clicked; if it
        /// is null, the click is ignored.
        /// </summary>
        public MRUFileOpenFileHandler OnFileSelected;

        public MRUFileOpen( int MaxEntries, string RegRoot )
        {
            _MaxEntries = MaxEntries;
            _UserRegistryKey = RegRoot;

            _MRUData = new List<string>();
            ReadRegistry();
        }

        public List<string> MRUData
        {
            get
            {
                return _MRUData;
            }
            set
            {
                _MRUData = value;
            }
        }

        public int MaxEntries
        {
            get
            {
                return _MaxEntries;
            }
        }

        /// <summary>
        /// The getter returns a copy, while the setter empties the list and refills it from the
        /// array, so a null array throws before anything is added.
        /// </summary>
        public string[] StringArray
        {
            get
            {
                string[] rv = new string[_MRUData.Count];

                for ( int i = 0; i < _MRUData.Count; i++ )
                {
                    rv[i] = _MRUData[i];
                }
                return rv;
            }
            set
            {
                _MRUData.Clear();

                foreach ( string s in value )
                {
                    _MRUData.Add( s );
                }
            }
        }

        public IEnumerator GetEnumerator()
        {
            foreach ( string f in _MRUData )
            {
                yield return f;
            }
        }

        private void ReadRegistry()
        {
            // Entries whose file no longer exists are dropped after loading; the loop walks
            // backward so that RemoveAt does not skip any entries.
            StringArray = PreferenceMgr.UserData.asStringArray( _UserRegistryKey );

            for ( int i = _MRUData.Count - 1; i >= 0; i-- )
            {
                if ( ! File.Exists( _MRUData[i] ) )
                {
                    _MRUData.RemoveAt( i );
                }
            }
        }

        public void SaveRegistry()
        {
            // Paths are stored most recent first, in current list order.
            PreferenceMgr.UserData.SetValue( _UserRegistryKey, StringArray );
        }

        private int Count
        {
            get
            {
                return _MRUData.Count;
            }
        }

        private string this[int index]
        {
            get
            {
                return _MRUData[index];
            }
        }

        public void PopulateMenu( ToolStripMenuItem menu )
        {
            // Trailing items whose Tag is 9999 or more were added by a previous call and are
            // removed. The loop stops at the first item without such a Tag, so the menu needs at
            // least one such item ahead of them, and any non-null Tag it reaches must be an int.
            while ( menu.DropDownItems[menu.DropDownItems.Count - 1].Tag != null &&
                    (int)menu.DropDownItems[menu.DropDownItems.Count - 1].Tag >= 9999 )
            {
                menu.DropDownItems.RemoveAt( menu.DropDownItems.Count - 1 );
            }

            if ( _MRUData.Count > 0 )
            {
                // The separator is added only when there are entries to list.
                ToolStripItem sep = menu.DropDownItems.Add( "-" );
                sep.Tag = 9999;
            }

            int i = 0;

            foreach ( string MRUFile in _MRUData )
            {
                ToolStripMenuItem item = new ToolStripMenuItem( Path.GetFileName( MRUFile ), null, MRUMenuItem_Click );
                // The Tag 10000 + index lets the click handler find the path; for example, the
                // third entry gets 10002.
                item.Tag = 10000 + i;
                i++;

                // Files deleted since the list was loaded stay listed but are disabled.
                item.Enabled = File.Exists( MRUFile );
                menu.DropDownItems.Add( item );
            }
        }

        private void MRUMenuItem_Click( object sender, EventArgs e )
        {
            // Tag 10002 maps to index 2 of the current list. If Add has changed the list since the
            // menu was built, that index can name a different path, so the menu must be rebuilt
            // after each Add.
            string file = _MRUData[Convert.ToInt32( ( (ToolStripMenuItem)sender ).Tag ) - 10000];

            if ( OnFileSelected != null )
            {
                OnFileSelected( this, new MRUFileOpenArgs( file ) );
            }
        }

        public void Add( string FileName )
        {
            // Paths are matched by ordinal string equality. Example with MaxEntries 3: from [a, b,
            // c], Add(b) gives [b, a, c]; then Add(d) gives [d, b, a, c], which is trimmed to [d,
            // b, a].
            if ( _MRUData.IndexOf( FileName ) != -1 )
            {
                _MRUData.Remove( FileName );
            }

            _MRUData.Insert( 0, FileName );

            if ( _MRUData.Count > _MaxEntries )
            {
                _MRUData.RemoveAt( _MRUData.Count - 1 );
            }
        }
    }
}
