using System.Collections.Generic;

namespace Galmevo.CommonDesign
{
    /// <summary>
    /// Some containers may need to include file attachments.
    /// This provides a generic interface that allows the container
    /// to know about the files at save time.
    /// </summary>
    public interface IAttachmentsContext
    {


        /// <summary>
        /// Obtain a list of the stream all the files to save
        /// </summary>
        IEnumerable<FileAttachmentStream> GetFileStreams();
    }
}
