/*
 * Handler signature for events carrying MRUFileOpenArgs, with the sender passed as source.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Security.Permissions;
using Microsoft.Win32;
namespace Calnoza.WinForms {
	public delegate void MRUFileOpenFileHandler(object source, MRUFileOpenArgs e);
}
