/*
 * A single-selection tool that opens a profile workbox and forwards each selected hole to it.
 * OnClick creates the workbox, owned by the main form, links it to this tool, initialises it,
 * shows it and then loads its data, in that order. CanClose returns false, Closing only hides the
 * workbox, and ClearProject drops the reference so the next activation builds a new one.
 */
using DevExpress.XtraBars;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using System.Windows.Forms;

namespace Galmevo.SPCommon
{
	public class SPProfileTool : EVBaseSelectTool
	{
		private Form _Workbox = null;

		public SPProfileTool()
		{
			_ToolType = ToolMode.Design;
			_ToolName = StrResources.stProfileTool;
			_ToolHint = StrResources.stProfileToolHint;

			_AllowMultipleSelect = false;
		}

		public SPProfileTool(BarButtonItem button) : base(button)
		{
			_ToolType = ToolMode.Design;
			_ToolName = StrResources.stProfileTool;
			_ToolHint = StrResources.stProfileToolHint;

			_AllowMultipleSelect = false;
		}

		public override Cursor Cursor
		{
			get { return Cursors.Arrow; }
		}

		public override void OnClick()
		{
			_Workbox = new frmProfileToolWorkbox();
			_Workbox.Owner = Calnoza.WinForms.AppUtils.MainForm;
			(_Workbox as frmProfileToolWorkbox).ProfileTool = this;
			(_Workbox as frmProfileToolWorkbox).Initialise();
			_Workbox.Show();
			(_Workbox as frmProfileToolWorkbox).InitialiseData();
		}

		public override bool CanClose()
		{
			return false;
		}

		public override void Closing()
		{
			if (_Workbox != null)
				_Workbox.Hide();
		}

		public override void ClearProject()
		{
			_Workbox = null;
		}

		public override void OnSingleObjectSelect(BaseEntity entity)
		{
			base.OnSingleObjectSelect(entity);
			var hole = entity as SPHole;
			// Non-hole selections leave the workbox's current hole unchanged; this needs OnClick
			// to have created the workbox.
			if (hole != null)
				(_Workbox as frmProfileToolWorkbox).SelectedHole = hole;
		}
	}
}
