using System;
using System.Windows.Forms;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
    /// <summary>
    ///   This class is the exception that is thrown when an attempt is made to open a bps file and
    ///   the <see cref="Blast.ProductVersion">file version</see> is later than the <see cref="FileVersion">current version</see> 
    /// </summary>
    public class FileSavedByAMoreRecentVersionException : NotSupportedException
    {
        #region Constructors

        /// <summary>
        ///   This is the constructor to create an exception indicating that the version that
        ///   saved the file is later than the current version.
        /// </summary>
        /// <param name="versionThatSavedFile"> This argument is the version that saved the bps file </param>
        public FileSavedByAMoreRecentVersionException(Version versionThatSavedFile)
            : base(StrResources.stFileSavedByLaterVersionCannotBeOpened)
        {
            // Taken from the running application when the exception is built, not from the file.
            CurrentVersion = new Version(Application.ProductVersion);

            // A null version is rejected so both properties are always set.
            VersionThatSavedFile = versionThatSavedFile ?? throw new ArgumentNullException("versionThatSavedFile");
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        ///   This is the <see cref="Version">version</see> of the currently loaded,
        ///   <seealso cref="Application.ProductVersion">application</seealso>,
        /// </summary>
        public Version CurrentVersion { get; }

        /// <summary>
        ///   This is the <see cref="Version">version</see> of the file that is 
        ///   <see cref="Blast.ProductVersion">saved</see> as a bps file.
        /// </summary>
        public Version VersionThatSavedFile { get; }
        #endregion Properties
    }
}
