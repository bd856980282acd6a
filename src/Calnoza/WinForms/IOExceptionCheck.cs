/*
 * Turns exceptions from reading and writing files into error message boxes built from StrResources
 * strings, and rethrows any exception it does not recognise. Each of the four static methods tests
 * the exception type in a fixed order and stops at the first match. For IOException, a method
 * further splits on the Win32 code held in the low word of the HRESULT. The overloads that take a
 * file name add it on a new line, while the others show only the resource text. The writing
 * methods use a different fallback text and have no XmlException case.
 */
using System;
using System.Xml;
using System.Security;
using System.IO;
using System.Runtime.InteropServices;
using Calnoza.Utils.IO;
using Calnoza.WinForms.Properties;

namespace Calnoza.WinForms
	{
	public class IOExceptionCheck
		{
		/// <summary>
		/// Reading variant with a file name. Each recognised case shows a Hand-icon OK box whose
		/// text is the case's resource string, a newline and fileName, with stFileIOError as the
		/// caption. The method returns normally once a box is shown, so the caller carries on after
		/// its catch.
		/// </summary>
		public static void CheckReadingException(Exception ex, string fileName)
			{
			// PathTooLongException and DirectoryNotFoundException derive from IOException, so they
			// must be tested before the IOException branch, or they would get the code-based
			// message instead.
			if (ex is PathTooLongException)
				{
				MessageBoxEnh.Show(StrResources.stFilenameTooLong + Environment.NewLine + fileName, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
				}
			if (ex is UnauthorizedAccessException)
				{
				MessageBoxEnh.Show(StrResources.stFileUnauthorizedAccess + Environment.NewLine + fileName, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
				}
			if (ex is DirectoryNotFoundException)
				{
				MessageBoxEnh.Show(StrResources.stFileDirNotFound + Environment.NewLine + fileName, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
				}
			if (ex is SecurityException)
				{
				MessageBoxEnh.Show(StrResources.stFileSecException + Environment.NewLine + fileName, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
				}
			if (ex is IOException)
				{
				int i = Marshal.GetHRForException(ex) & '\uffff';
				// Codes 2, 3, 32 and 39 each get their own resource text; any other code falls
				// through to the generic stFileIOError text.
				if (i != 2)
					{
					if (i != 3)
						{
						if (i != 32)
							{
							if (i != 39)
								{
								MessageBoxEnh.Show(StrResources.stFileIOError + Environment.NewLine + fileName, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
								return;
								}
							// In the code-specific branches the resource text is the message body
							// and stFileIOError plus the file name becomes the caption, the
							// reverse of the other cases.
							MessageBoxEnh.Show(StrResources.stIOError39, StrResources.stFileIOError + Environment.NewLine + fileName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
							return;
							}
						else
							{
							MessageBoxEnh.Show(StrResources.stIOError32, StrResources.stFileIOError + Environment.NewLine + fileName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
							return;
							}
						}
					else
						{
						MessageBoxEnh.Show(StrResources.stIOError3, StrResources.stFileIOError + Environment.NewLine + fileName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
						return;
						}
					}
				else
					{
					MessageBoxEnh.Show(StrResources.stIOError2, StrResources.stFileIOError + Environment.NewLine + fileName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					return;
					}
				}
			// XmlException is not an IOException, so it gets here and is shown with its own
			// Message appended below the file name.
			if (ex is XmlException)
				{
				MessageBoxEnh.Show(StrResources.stXmlException + Environment.NewLine + fileName + Environment.NewLine + ex.Message, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
				}
			// DocRootNotFoundException comes from Calnoza.Utils.IO and is shown with a fixed text
			// plus the file name.
			if (ex is DocRootNotFoundException)
				{
				MessageBoxEnh.Show(StrResources.stXmlDocRootNotFound + Environment.NewLine + fileName, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
				}
			// Any exception type not matched above is thrown again, so the caller still sees
			// errors this method cannot describe.
			throw ex;
			}

		/// <summary>
		/// Same checks in the same order as the overload above, but no file name is added, and the
		/// code-specific texts keep plain stFileIOError as the caption.
		/// </summary>
		public static void CheckReadingException(Exception ex)
			{
			if (ex is PathTooLongException)
				{
				MessageBoxEnh.Show(StrResources.stFilenameTooLong, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
				}
			if (ex is UnauthorizedAccessException)
				{
				MessageBoxEnh.Show(StrResources.stFileUnauthorizedAccess, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
				}
			if (ex is DirectoryNotFoundException)
				{
				MessageBoxEnh.Show(StrResources.stFileDirNotFound, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
				}
			if (ex is SecurityException)
				{
				MessageBoxEnh.Show(StrResources.stFileSecException, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
				}
			if (ex is IOException)
				{
				int i = Marshal.GetHRForException(ex) & '\uffff';
				if (i != 2)
					{
					if (i != 3)
						{
						if (i != 32)
							{
							if (i != 39)
								{
								MessageBoxEnh.Show(StrResources.stFileIOError, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
								return;
								}
							MessageBoxEnh.Show(StrResources.stIOError39, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
							return;
							}
						else
							{
							MessageBoxEnh.Show(StrResources.stIOError32, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
							return;
							}
						}
					else
						{
						MessageBoxEnh.Show(StrResources.stIOError3, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
						return;
						}
					}
				else
					{
					MessageBoxEnh.Show(StrResources.stIOError2, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					return;
					}
				}
			if (ex is XmlException)
				{
				MessageBoxEnh.Show(StrResources.stXmlException + Environment.NewLine + ex.Message, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
				}
			if (ex is DocRootNotFoundException)
				{
				// Here ex.Message takes the place that the file name has in the other overload.
				MessageBoxEnh.Show(StrResources.stXmlDocRootNotFound + Environment.NewLine + ex.Message, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
				}
			throw ex;
			}

		/// <summary>
		/// Writing variant with a file name. DirectoryNotFoundException is tested before
		/// UnauthorizedAccessException, and SecurityException comes last, after IOException. There
		/// is no XmlException case, so such errors are rethrown.
		/// </summary>
		public static void CheckWritingException(Exception ex, string fileName)
			{
			if (ex is PathTooLongException)
				{
				MessageBoxEnh.Show(StrResources.stFilenameTooLong + Environment.NewLine + fileName, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
				}
			if (ex is DirectoryNotFoundException)
				{
				MessageBoxEnh.Show(StrResources.stFileDirNotFound + Environment.NewLine + fileName, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
				}
			if (ex is UnauthorizedAccessException)
				{
				MessageBoxEnh.Show(StrResources.stFileUnauthorizedAccess + Environment.NewLine + fileName, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
				}
			if (ex is IOException)
				{
				int i = Marshal.GetHRForException(ex) & '\uffff';
				if (i != 2)
					{
					if (i != 3)
						{
						if (i != 32)
							{
							if (i != 39)
								{
								// Any IOException code other than 2, 3, 32 and 39 shows
								// stFileExists as the body here, unlike the generic text used by
								// the reading methods.
								MessageBoxEnh.Show(StrResources.stFileExists, StrResources.stFileIOError + Environment.NewLine + fileName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
								return;
								}
							MessageBoxEnh.Show(StrResources.stIOError39, StrResources.stFileIOError + Environment.NewLine + fileName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
							return;
							}
						else
							{
							MessageBoxEnh.Show(StrResources.stIOError32, StrResources.stFileIOError + Environment.NewLine + fileName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
							return;
							}
						}
					else
						{
						MessageBoxEnh.Show(StrResources.stIOError3, StrResources.stFileIOError + Environment.NewLine + fileName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
						return;
						}
					}
				else
					{
					MessageBoxEnh.Show(StrResources.stIOError2, StrResources.stFileIOError + Environment.NewLine + fileName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					return;
					}
				}
			// SecurityException does not derive from IOException, so testing it after the
			// IOException branch still reaches it.
			if (ex is SecurityException)
				{
				MessageBoxEnh.Show(StrResources.stFileSecException + Environment.NewLine + fileName, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
				}
			throw ex;
			}

		/// <summary>
		/// Writing variant without a file name. The IOException branch comes before
		/// UnauthorizedAccessException and SecurityException, which does not change the outcome
		/// because neither of them derives from IOException.
		/// </summary>
		public static void CheckWritingException(Exception ex)
			{
			if (ex is PathTooLongException)
				{
				MessageBoxEnh.Show(StrResources.stFilenameTooLong, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
				}
			if (ex is DirectoryNotFoundException)
				{
				MessageBoxEnh.Show(StrResources.stFileDirNotFound, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
				}
			if (ex is IOException)
				{
				int i = Marshal.GetHRForException(ex) & '\uffff';
				if (i != 2)
					{
					if (i != 3)
						{
						if (i != 32)
							{
							if (i != 39)
								{
								// Unlisted codes again show stFileExists, here with the plain
								// stFileIOError caption.
								MessageBoxEnh.Show(StrResources.stFileExists, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
								return;
								}
							MessageBoxEnh.Show(StrResources.stIOError39, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
							return;
							}
						else
							{
							MessageBoxEnh.Show(StrResources.stIOError32, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
							return;
							}
						}
					else
						{
						MessageBoxEnh.Show(StrResources.stIOError3, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
						return;
						}
					}
				else
					{
					MessageBoxEnh.Show(StrResources.stIOError2, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					return;
					}
				}
			else if (ex is UnauthorizedAccessException)
				{
				MessageBoxEnh.Show(StrResources.stFileUnauthorizedAccess, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
				}
			else if (ex is SecurityException)
				{
				MessageBoxEnh.Show(StrResources.stFileSecException, StrResources.stFileIOError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
				}

			// Reached only for exception types that none of the branches above match.
			throw ex;
			}
		}
	}
