/*
 * DevExpress form base whose SetStatus is an overridable no-op hook.
 */
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace Calnoza.WinForms {
	public class SplashForm : XtraForm
	{
		public SplashForm() {
		}

		public virtual void SetStatus(string message) {

		}
	}
}
