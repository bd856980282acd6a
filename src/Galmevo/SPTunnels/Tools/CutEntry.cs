/*
 * Holds the descriptive data for one entry: identifier, title, author, description, file name,
 * thumbnail and a flag. Identity and source stay fixed after construction, while the descriptive
 * text and thumbnail can be edited.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Galmevo.SPTunnels.Tools
{
    internal class CutEntry
    {
        #region Members

        private bool _FromProject;
        private Guid _Guid;
        private string _Title;
        private string _Author;
        private string _Description;
        private string _Filename;
        private Bitmap _Thumbnail;

        #endregion

        #region Properties

        /// <summary>
        /// FromProject, Guid and Filename have no setters, so only the full constructor can give
        /// them values.
        /// </summary>
        public bool FromProject { get { return _FromProject; } }
        public Guid Guid { get { return _Guid; } }
        public string Title { get { return _Title; } set { _Title = value; } }
        public string Author { get { return _Author; } set { _Author = value; } }
        public string Description { get { return _Description; } set { _Description = value; } }
        public string Filename { get { return _Filename; } }
        /// <summary>
        /// The setter stores the caller's Bitmap reference as is; this class never copies or
        /// disposes it.
        /// </summary>
        public Bitmap Thumbnail { get { return _Thumbnail; } set { _Thumbnail = value; } }

        #endregion

        #region Methods

        /// <summary>
        /// Leaves every field at its default (null strings and thumbnail, false flag), and the
        /// read-only properties keep those defaults for good.
        /// </summary>
        public CutEntry()
        {
        }

        /// <summary>
        /// Arguments are stored without checks, so null values pass straight through to the
        /// properties.
        /// </summary>
        public CutEntry(string filename, Guid guid, string title, string author, string description, Bitmap thumbnail, bool fromProject)
        {
            this._Guid = guid;
            this._Title = title;
            this._Author = author;
            this._Description = description;
            this._Filename = filename;
            this._Thumbnail = thumbnail;
            this._FromProject = fromProject;
        }


        #endregion
    }
}
