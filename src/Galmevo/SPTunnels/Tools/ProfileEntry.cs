/*
 * Holds the descriptive data of one profile, which comes either from the project or from a file,
 * and produces the text shown for it in lists. GUID, file name and origin are fixed by the full
 * constructor. Title, author, description and thumbnail can be changed afterwards. The constructor
 * stores its strings exactly as given, while the three text setters trim surrounding whitespace.
 */
using System;
using System.Drawing;
using System.IO;
using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels.Tools
{
    class ProfileEntry
    {
        private bool _FromProject;
        private Guid _Guid;
        private string _Title;
        private string _Author;
        private string _Description;
        private string _Filename;
        private Bitmap _Thumbnail;

        public bool FromProject
        {
            get { return _FromProject; }
        }
        public Guid Guid
        {
            get { return _Guid; }
        }

        public string Title
        {
            get { return _Title; }
            // Trimming happens on assignment, so the value must not be null.
            set { _Title = value.Trim(); }
        }
        public string Author
        {
            get { return _Author; }
            set { _Author = value.Trim(); }
        }
        public string Description
        {
            get { return _Description; }
            set { _Description = value.Trim(); }
        }
        public string Filename
        {
            get { return _Filename; }
        }
        public Bitmap Thumbnail
        {
            get { return _Thumbnail; }
            set { _Thumbnail = value; }
        }

        /// <summary>
        /// Leaves every field at its default: empty GUID, FromProject false, and null strings and
        /// thumbnail.
        /// </summary>
        public ProfileEntry()
        {
        }

        public ProfileEntry(string filename, Guid guid, string title, string author, string description, 
            Bitmap thumbnail, bool fromProject)
        {
            _Guid = guid;
            _Title = title;
            _Author = author;
            _Description = description;
            _Filename = filename;
            _Thumbnail = thumbnail;
            _FromProject = fromProject;
        }

        /// <summary>
        /// Builds the display text from the project prefix, used only for project entries, followed
        /// by the title. When the title is null or empty, the bare file name taken from Filename is
        /// used instead. Example: a non-project entry with an empty title and Filename
        /// "profiles\arch.prf" gives "arch.prf".
        /// </summary>
        public override string ToString()
        {
            string
                stResult = _FromProject ? strResources.stProjectPrefix : "";
            stResult += !string.IsNullOrEmpty(_Title) ? _Title : Path.GetFileName(_Filename);
            return stResult;
        }
    }
}
