/*
 * Makes a DevExpress track bar change its value when the user clicks beside the track line, not
 * only on it. Both value-from-point overrides pass the mouse point through UpdatePoint first, and
 * the paired repository item registers the editor name so the editor system maps it to this
 * control class.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

namespace Calnoza.WinForms.WinControls {
    [DesignerCategory("")]
    public class ClickableTrackBarControl : TrackBarControl {
        static ClickableTrackBarControl() {
            RepositoryItemClickableTrackBarControl.Register();
        }
        public override string EditorTypeName { get { return RepositoryItemClickableTrackBarControl.EditorName; } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new RepositoryItemClickableTrackBarControl Properties {
			get { return base.Properties as RepositoryItemClickableTrackBarControl; }
		}

        /// <summary>
        /// Keeps X and leaves a point inside the track line rectangle untouched; otherwise it snaps
        /// Y to the rectangle's middle with integer division, so a line at Y=10 with Height=5 gives
        /// Y=12.
        /// </summary>
        public Point UpdatePoint(Point pt) {
            var viR = base.ViewInfo.TrackLineRect;

            if (viR.Contains(pt)) {
                // Click on the track line, use the mouse position as it is
                return pt;
            }
            else {
                //  Deal with mouse position outside the track line
                pt.Y = viR.Y + (viR.Height / 2);
                return pt;
            }
        }
        protected override bool ShouldUpdateValueFromPoint(Point pt) {
            return base.ShouldUpdateValueFromPoint(UpdatePoint(pt));
        }
        protected override void UpdateValueFromPoint(Point pt) {
            base.UpdateValueFromPoint(UpdatePoint(pt));
        }
    }

    [DesignerCategory("")]
    [UserRepositoryItem("Register")]
    public class RepositoryItemClickableTrackBarControl : RepositoryItemTrackBar {
        internal const string EditorName = "ClickableTrackBarControl";
        static RepositoryItemClickableTrackBarControl() {
            Register();
        }
        /// <summary>
        /// Adds the editor under EditorName with the stock track bar view info and painter;
        /// EditorTypeName on both classes must return this same name.
        /// </summary>
        public static void Register() {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(EditorName, typeof(ClickableTrackBarControl), typeof(RepositoryItemClickableTrackBarControl), typeof(DevExpress.XtraEditors.ViewInfo.TrackBarViewInfo), new DevExpress.XtraEditors.Drawing.TrackBarPainter(), true, null));
        }

        public override string EditorTypeName { get { return EditorName; } }
    }

}
