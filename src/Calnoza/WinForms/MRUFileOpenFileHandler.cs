/*
 * Signature for handlers that receive a sender and MRUFileOpenArgs for a file open.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace Calnoza.WinForms
{
	public delegate void MRUFileOpenFileHandler(object source, MRUFileOpenArgs e);
}
