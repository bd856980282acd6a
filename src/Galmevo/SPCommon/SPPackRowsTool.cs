/*
 * A design-mode tool with a plain arrow cursor and no mouse handling of its own; activating it
 * opens the pack-rows workbox, owned by the application's main form, and passes this tool to it.
 */
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
	public class SPPackRowsTool : BaseTool
	{
		public SPPackRowsTool()
		{
			_ToolType = ToolMode.Design;
			_ToolName = StrResources.stPackRowsTool;
			_ToolHint = StrResources.stPackRowsToolHint;
		}

		public SPPackRowsTool(DevExpress.XtraBars.BarButtonItem button)
			: base(button)
		{
			_ToolType = ToolMode.Design;
			_ToolName = StrResources.stPackRowsTool;
			_ToolHint = StrResources.stPackRowsToolHint;
		}

		public override System.Windows.Forms.Cursor Cursor
		{
			get { return System.Windows.Forms.Cursors.Arrow; }
		}

		public override void OnClick()
		{
			frmPackRowsToolWorkbox.Execute(Calnoza.WinForms.AppUtils.MainForm, this);
		}
	}
}
