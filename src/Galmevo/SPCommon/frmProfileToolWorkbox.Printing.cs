using System;
using System.Drawing;

using Calnoza.Utils;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Printing;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// The workbox views as the profile print managers print them: an entity owner holding the
    /// hole's profile objects for the given options, a viewport turned to the profile, face or plan
    /// orientation, and the whole drawn into an image.
    /// </summary>
    public partial class frmProfileToolWorkbox
    {
        /// <summary>
        /// Builds a stand-alone entity owner with the hole's profile objects as the workbox shows
        /// them for the options, the burden drawn as the given type. The horizontal slice is cut at
        /// the stemming depth.
        /// </summary>
        public static ProfileWorkboxEntityOwner ProfileImageOwner(SPHole hole, Set<ProfilePrintOptions> options, BurdenValRec.BurdenType burdenType,
            string title, bool showGrid, bool trueElevation)
        {
            var owner = new ProfileWorkboxEntityOwner();
            owner._BurdenDisplayMode = burdenType;
            InternalPrepareScreenObjects(owner, hole, options, hole.StemmingDepth());
            return owner;
        }

        /// <summary>
        /// A viewport centred on the hole's mid point: the profile view looks across the slice
        /// direction, the face view along it, and the horizontal view down on the plan.
        /// </summary>
        public static ProfilePrintScaleViewport ProfileImageViewport(SPHole hole, double width, double height, double printScale, double textSize,
            bool blackAndWhite, ProfileViewOrientation orientation)
        {
            var transform = new T3DTransform();
            T3DVector mid = T3DVector.FindIntermediate(hole.Coords, hole.ToePt, 0.5);
            transform.Translate(-mid.X, -mid.Y, -mid.Z);
            switch (orientation)
            {
                case ProfileViewOrientation.Profile:
                    transform.RotateAboutZ(hole.SliceDir);
                    break;
                case ProfileViewOrientation.Face:
                    transform.RotateAboutZ(hole.SliceDir + Math.PI / 2);
                    break;
                default:
                    transform.RotateAboutZ(hole.SliceDir);
                    transform.RotateAboutY(Math.PI / 2);
                    break;
            }
            transform.ReadyToUse();
            return new ProfilePrintScaleViewport(Convert.ToInt32(width), Convert.ToInt32(height), transform, printScale, textSize, blackAndWhite);
        }

        /// <summary>Draws the hole's profile view with the given options into the graphics, on white.</summary>
        public static void ProfileImage(Graphics gr, SPHole hole, int width, int height, Set<ProfilePrintOptions> options, double printScale,
            double textSize, bool blackAndWhite, bool showGrid, bool trueElevation)
        {
            ProfileWorkboxEntityOwner owner = ProfileImageOwner(hole, options, BurdenValRec.BurdenType.Perpendicular, "", showGrid, trueElevation);
            ProfilePrintScaleViewport viewport = ProfileImageViewport(hole, width, height, printScale, textSize, blackAndWhite, ProfileViewOrientation.Profile);
            gr.Clear(Color.White);
            owner.PrintRender(gr, new Rectangle(0, 0, width, height), viewport, 0);
        }
    }
}
