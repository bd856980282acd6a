/*
 * Turns file-access exceptions into error message boxes for the user, with reading and writing
 * variants, each with and without a file name to show. Each method tests the exception type in
 * turn, shows a localized resource string through MessageBoxEnh and returns, so the caller can
 * carry on after its catch block. Any type not recognised is thrown again. For a general
 * IOException the low part of the HRESULT selects one of four specific messages before a fallback.
 * The reading variants also cover XmlException and DocRootNotFoundException, which the writing
 * variants rethrow.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using Calnoza.Utils.IO;

namespace Calnoza.WinForms
{
  /// <summary>
  /// Stateless; all members are static, so there is nothing to construct or dispose.
  /// </summary>
  public class IOExceptionCheck
  {
    // Displays messages to the user and re-throws exceptions to main bug reporting routines for
    // unrecognized errors
    public static void CheckReadingException(Exception ex, string fileName)
    {
      // PathTooLongException and DirectoryNotFoundException derive from IOException, so they must
      // be tested before the IOException branch or they would get its code-based messages instead.
      if (ex is PathTooLongException)
      {
        // Every box uses only the OK button and the error icon, and the method returns as soon as
        // one is shown, so at most one box appears per call.
        MessageBoxEnh.Show(Properties.StrResources.stFilenameTooLong + Environment.NewLine + fileName, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      if (ex is UnauthorizedAccessException)
      {
        MessageBoxEnh.Show(Properties.StrResources.stFileUnauthorizedAccess + Environment.NewLine + fileName, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      if (ex is DirectoryNotFoundException)
      {
        MessageBoxEnh.Show(Properties.StrResources.stFileDirNotFound + Environment.NewLine + fileName, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      if (ex is SecurityException)
      {
        MessageBoxEnh.Show(Properties.StrResources.stFileSecException + Environment.NewLine + fileName, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      if (ex is IOException)
      {
        // Masking with 65535 keeps the low 16 bits of the HRESULT; for example 0x80070020 masks to
        // 0x20, which is 32 and selects stIOError32. Exceptions such as FileNotFoundException that
        // were not matched above also land here and are sorted by this code.
        int hResult = Marshal.GetHRForException(ex) & 65535;
        if (hResult == 2)
        {
          // In these code-based branches the file name is appended to the caption, not to the
          // message text as in the type-based branches above.
          MessageBoxEnh.Show(Properties.StrResources.stIOError2, Properties.StrResources.stFileIOError + Environment.NewLine + fileName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        if (hResult == 3)
        {
          MessageBoxEnh.Show(Properties.StrResources.stIOError3, Properties.StrResources.stFileIOError + Environment.NewLine + fileName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        if (hResult == 32)
        {
          MessageBoxEnh.Show(Properties.StrResources.stIOError32, Properties.StrResources.stFileIOError + Environment.NewLine + fileName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        if (hResult == 39)
        {
          MessageBoxEnh.Show(Properties.StrResources.stIOError39, Properties.StrResources.stFileIOError + Environment.NewLine + fileName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        else
        {
          // Any other code falls back to the generic I/O error text, with the file name in the
          // message.
          MessageBoxEnh.Show(Properties.StrResources.stFileIOError + Environment.NewLine + fileName, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
      }
      else if (ex is XmlException)
      {
        // Only the XML branches append ex.Message, so the parser's own error text reaches the
        // user.
        MessageBoxEnh.Show(Properties.StrResources.stXmlException + Environment.NewLine + fileName + Environment.NewLine + ex.Message, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      else if (ex is DocRootNotFoundException)
      {
        MessageBoxEnh.Show(Properties.StrResources.stXmlDocRootNotFound + Environment.NewLine + fileName, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      else
      {
        // Anything not matched, including exceptions unrelated to file access, leaves this method,
        // so a call made inside a catch block can still throw.
        throw ex;
      }
    }

    /// <summary>
    /// Same checks in the same order as the overload above, but the messages carry no file name;
    /// here the DocRootNotFoundException text is followed by ex.Message instead.
    /// </summary>
    public static void CheckReadingException(Exception ex)
    {
      if (ex is PathTooLongException)
      {
        MessageBoxEnh.Show(Properties.StrResources.stFilenameTooLong, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      if (ex is UnauthorizedAccessException)
      {
        MessageBoxEnh.Show(Properties.StrResources.stFileUnauthorizedAccess, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      if (ex is DirectoryNotFoundException)
      {
        MessageBoxEnh.Show(Properties.StrResources.stFileDirNotFound, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      if (ex is SecurityException)
      {
        MessageBoxEnh.Show(Properties.StrResources.stFileSecException, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      if (ex is IOException)
      {
        int hResult = Marshal.GetHRForException(ex) & 65535;
        if (hResult == 2)
        {
          MessageBoxEnh.Show(Properties.StrResources.stIOError2, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        if (hResult == 3)
        {
          MessageBoxEnh.Show(Properties.StrResources.stIOError3, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        if (hResult == 32)
        {
          MessageBoxEnh.Show(Properties.StrResources.stIOError32, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        if (hResult == 39)
        {
          MessageBoxEnh.Show(Properties.StrResources.stIOError39, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        else
        {
          MessageBoxEnh.Show(Properties.StrResources.stFileIOError, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
      }
      else if (ex is XmlException)
      {
        MessageBoxEnh.Show(Properties.StrResources.stXmlException + Environment.NewLine + ex.Message, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      else if (ex is DocRootNotFoundException)
      {
        MessageBoxEnh.Show(Properties.StrResources.stXmlDocRootNotFound + Environment.NewLine + ex.Message, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      else
      {
        throw ex;
      }
    }

    /// <summary>
    /// Writing variant with no XML cases, so XmlException and DocRootNotFoundException are
    /// rethrown. UnauthorizedAccessException is not an IOException, so its position after
    /// DirectoryNotFoundException does not change which branch runs.
    /// </summary>
    public static void CheckWritingException(Exception ex, string fileName)
    {
      if (ex is PathTooLongException)
      {
        MessageBoxEnh.Show(Properties.StrResources.stFilenameTooLong + Environment.NewLine + fileName, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      if (ex is DirectoryNotFoundException)
      {
        MessageBoxEnh.Show(Properties.StrResources.stFileDirNotFound + Environment.NewLine + fileName, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      if (ex is UnauthorizedAccessException)
      {
        MessageBoxEnh.Show(Properties.StrResources.stFileUnauthorizedAccess + Environment.NewLine + fileName, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      // SecurityException is tested after this branch, which does not change the outcome because
      // it does not derive from IOException.
      if (ex is IOException)
      {
        int hResult = Marshal.GetHRForException(ex) & 65535;
        if (hResult == 2)
        {
          MessageBoxEnh.Show(Properties.StrResources.stIOError2, Properties.StrResources.stFileIOError + Environment.NewLine + fileName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        if (hResult == 3)
        {
          MessageBoxEnh.Show(Properties.StrResources.stIOError3, Properties.StrResources.stFileIOError + Environment.NewLine + fileName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        if (hResult == 32)
        {
          MessageBoxEnh.Show(Properties.StrResources.stIOError32, Properties.StrResources.stFileIOError + Environment.NewLine + fileName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        if (hResult == 39)
        {
          MessageBoxEnh.Show(Properties.StrResources.stIOError39, Properties.StrResources.stFileIOError + Environment.NewLine + fileName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        else
        {
          // For writes, any IOException code other than the four listed shows the stFileExists
          // text rather than the generic I/O error used when reading.
          MessageBoxEnh.Show(Properties.StrResources.stFileExists, Properties.StrResources.stFileIOError + Environment.NewLine + fileName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
      }
      else if (ex is SecurityException)
      {
        MessageBoxEnh.Show(Properties.StrResources.stFileSecException + Environment.NewLine + fileName, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      else
      {
        throw ex;
      }
    }

    /// <summary>
    /// Same mapping as the writing overload above, without the file name. The
    /// UnauthorizedAccessException and SecurityException tests come after IOException here, which
    /// does not change the outcome since neither is an IOException.
    /// </summary>
    public static void CheckWritingException(Exception ex)
    {
      if (ex is PathTooLongException)
      {
        MessageBoxEnh.Show(Properties.StrResources.stFilenameTooLong, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      if (ex is DirectoryNotFoundException)
      {
        MessageBoxEnh.Show(Properties.StrResources.stFileDirNotFound, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      if (ex is IOException)
      {
        int hResult = Marshal.GetHRForException(ex) & 65535;
        if (hResult == 2)
        {
          MessageBoxEnh.Show(Properties.StrResources.stIOError2, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        if (hResult == 3)
        {
          MessageBoxEnh.Show(Properties.StrResources.stIOError3, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        if (hResult == 32)
        {
          MessageBoxEnh.Show(Properties.StrResources.stIOError32, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        if (hResult == 39)
        {
          MessageBoxEnh.Show(Properties.StrResources.stIOError39, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        else
        {
          // Unlisted codes again fall back to stFileExists in the writing overloads.
          MessageBoxEnh.Show(Properties.StrResources.stFileExists, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
      }
      else if (ex is UnauthorizedAccessException)
      {
        MessageBoxEnh.Show(Properties.StrResources.stFileUnauthorizedAccess, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      else if (ex is SecurityException)
      {
        MessageBoxEnh.Show(Properties.StrResources.stFileSecException, Properties.StrResources.stFileIOError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      else
      {
        // Exceptions not matched above, including XML errors, are thrown back to the caller.
        throw ex;
      }
    }
  }
}
