/*
 * Track bar editor that still sets its value on clicks beside the track. Points outside the track
 * line are moved vertically onto its centre before the base class turns them into a value. A
 * repository item, registered under the same editor name, pairs with the control so DevExpress can
 * create it in-place, and static constructors on both types run that registration.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace Calnoza.WinForms.WinControls
{
	[System.ComponentModel.DesignerCategory("")]
	public class ClickableTrackBarControl : DevExpress.XtraEditors.TrackBarControl
	{
		static ClickableTrackBarControl() {
			RepositoryItemClickableTrackBarControl.Register();
		}
		
		public override string EditorTypeName { get { return "ClickableTrackBarControl"; } }
		
		///<summary>
		///Represents the settings of an in-place ClickableTrackBarControl.
		///</summary>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
		public new RepositoryItemClickableTrackBarControl Properties {
			get { return base.Properties as RepositoryItemClickableTrackBarControl; }
		}

		/// <summary>
		/// Points inside the track line come back unchanged; otherwise X is kept and Y moves to the
		/// line's middle (Y=10, Height=6 gives Y=13), so only the horizontal position decides the
		/// value.
		/// </summary>
		public Point UpdatePoint(Point pt)
		{
			Rectangle trackLine = ViewInfo.TrackLineRect;
			if (trackLine.Contains(pt))
				return pt;
			pt.Y = trackLine.Y + trackLine.Height / 2;
			return pt;
		}

		/// <summary>
		/// Both value hooks adjust the point first, so the hit test and the value update see the
		/// same point.
		/// </summary>
		protected override bool ShouldUpdateValueFromPoint(Point pt)
		{
			return base.ShouldUpdateValueFromPoint(UpdatePoint(pt));
		}


		protected override void UpdateValueFromPoint(Point pt)
		{
			base.UpdateValueFromPoint(UpdatePoint(pt));
		}
	}

	[System.ComponentModel.DesignerCategory("")]
	[DevExpress.XtraEditors.Registrator.UserRepositoryItem("Register")]
	public class RepositoryItemClickableTrackBarControl : DevExpress.XtraEditors.Repository.RepositoryItemTrackBar
	{
		static RepositoryItemClickableTrackBarControl() { Register(); }
		public RepositoryItemClickableTrackBarControl() : base(){ }

		internal const string EditorName = "ClickableTrackBarControl";

		/// <summary>
		/// Links the editor name to the control, repository item, view info and painter in
		/// DevExpress's default editor registry.
		/// </summary>
		public static void Register() {
			DevExpress.XtraEditors.Registrator.EditorRegistrationInfo.Default.Editors.Add(new DevExpress.XtraEditors.Registrator.EditorClassInfo(
									EditorName, typeof(ClickableTrackBarControl),
									typeof(RepositoryItemClickableTrackBarControl), typeof(DevExpress.XtraEditors.ViewInfo.TrackBarViewInfo),
									new DevExpress.XtraEditors.Drawing.TrackBarPainter(), true, null));
		}
		public override string EditorTypeName {
			get { return EditorName; }
		}
	}
}
