using System;

namespace Galmevo.BML
{
    /// <summary>
    /// This exception class should be used when an action cannot be completed because
    /// a document marked with a newer schema version was found.
    /// </summary>
    public class NewerSchemaFoundException : ApplicationException
    {
        /// <summary>
        /// The newer schema version.
        /// </summary>
        public int DocumentSchemaVersion { get; private set; }
        /// <summary>
        /// Constructs a new instance of this class with the specified schema
        /// version.
        /// </summary>
        public NewerSchemaFoundException(int docVersion)
        {
            DocumentSchemaVersion = docVersion;
        }
    }
}
