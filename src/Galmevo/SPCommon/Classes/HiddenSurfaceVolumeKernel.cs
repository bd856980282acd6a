/*
 * Builds the drawable lines, visible faces and volume hulls for a blast's print view, then hands
 * them to a hidden-surface calculator that filters the lines against the faces and hulls.
 * GeneratePrintRenderElements calls the three builders, each reading the same entity owner and
 * display options. Faces and hulls both come from each selected hole's volume triangles, lowered
 * by the same small offset. Faces keep only triangles turned toward the viewer, while each hull
 * keeps every triangle of its hole.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using static Galmevo.SPCommon.SPVolumeViewObj;

namespace Galmevo.SPCommon.Classes
{
    public static class HiddenSurfaceVolumeKernel
    {

        /// <summary>
        /// Fills all three outputs from independent builders, so their order does not change the
        /// results; all three need to exist before RemoveHiddenLines is called.
        /// </summary>
        public static void GeneratePrintRenderElements(
                IEntityOwner entityOwner,
                T3DVector worldViewer,
                VolumeViewDisplayOptions options,
                SPVolumeInstance.VolumeCalculationDepthType volumeCalculationDepthType,
                out List<HiddenDrawableLine> lineElements,
                out List<HiddenDrawableFace> faceElements,
                out List<HiddenDrawableHull> hullElements)
        {
            lineElements = GetHiddenPrintLineElements(entityOwner, options);
            faceElements = GetHiddenPrintFaceElements(entityOwner, options, worldViewer, volumeCalculationDepthType);
            hullElements = GetHiddenPrintHullElements(entityOwner, options, volumeCalculationDepthType);
        }

        /// <summary>
        /// Builds a calculator for this viewpoint (viewer position, look-at centre and up
        /// direction) and returns the lines that remain once the faces and hulls are taken into
        /// account.
        /// </summary>
        public static List<HiddenDrawableLine> RemoveHiddenLines(
            List<HiddenDrawableLine> lineElements,
            List<HiddenDrawableFace> faceElements,
            List<HiddenDrawableHull> hullElements,
            T3DVector worldViewer,
            T3DVector worldCentre,
            T3DVector upVector)
        {
            HiddenSurfaceCalculator hiddenSurfaceCalculator = new HiddenSurfaceCalculator(worldViewer, worldCentre, upVector);
            return hiddenSurfaceCalculator.RemoveHiddenLines(lineElements, faceElements, hullElements);
        }

        public static List<HiddenDrawableLine> GetHiddenPrintLineElements(
            IEntityOwner entityOwner,
            VolumeViewDisplayOptions options)
        {
            // A non-blast owner gives null here; the boundary checks below then add nothing.
            var blast = entityOwner as SPBlast;

            List<HiddenDrawableLine> lines = new List<HiddenDrawableLine>();

            if (options.HasFlag(VolumeViewDisplayOptions.Collar))
            {
                if (blast?.VolumeCalc?.CollarBoundary != null)
                {
                    foreach (var collarBoundory in blast.VolumeCalc.CollarBoundary)
                    {
                        // Each boundary polyline is broken into consecutive segment pairs and
                        // drawn green at width 2.
                        lines.AddRange(collarBoundory.LineSegments().Select(x => new HiddenDrawableLine(Color.Green, "Collar boundary", 2, x.Item1, x.Item2)));
                    }
                }
            }

            if (options.HasFlag(VolumeViewDisplayOptions.Collar))
            {
                if (blast?.VolumeCalc?.ToeBoundary != null)
                {
                    foreach (var toeBoundory in blast.VolumeCalc.ToeBoundary)
                    {
                        // Toe boundary segments are drawn red at width 2 and are added under the
                        // same Collar option test as the collar lines.
                        lines.AddRange(toeBoundory.LineSegments().Select(x => new HiddenDrawableLine(Color.Red, "Toe boundary", 2, x.Item1, x.Item2)));
                    }
                }
            }

            foreach (var spHole in blast.Holes().OfType<SPHole>())
            {
                // Each hole supplies its own lines for the chosen options, appended after the
                // boundaries.
                lines.AddRange(spHole.PrintRenderVolumeHidden(options));
            }

            return lines;
        }

        public static List<HiddenDrawableFace> GetHiddenPrintFaceElements(
            IEntityOwner entityOwner,
            VolumeViewDisplayOptions options,
            T3DVector observer,
            SPVolumeInstance.VolumeCalculationDepthType volumeCalculationDepth)
        {
            var blast = entityOwner as SPBlast;

            List<HiddenDrawableFace> faces = new List<HiddenDrawableFace>();

            if (options.HasFlag(VolumeViewDisplayOptions.Selected))
            {
                // Apply a small displacement to help with visualizing the faces
                T3DVector offset = new T3DVector(0, 0, -0.1);

                foreach (var spHole in blast.Selected<SPHole>()) {
                    // Triangles come back already shifted by the offset; a null result means the
                    // hole has no volume faces and is skipped.
                    var triangles = blast.VolumeCalc.GetVolumeFaces2Offset(spHole, volumeCalculationDepth, offset);

                    if (triangles != null)
                    {
                        Color crossSectionColor = Color.FromArgb(255, 128, 128);

                        foreach (var simpleTriangle in triangles)
                        {
                            // Back-face test: a triangle is kept only when its normal points
                            // toward the observer. For example, a normal of (0,0,1) with the
                            // observer above the midpoint gives a positive dot product and the
                            // face is kept; an observer below gives a negative one and it is
                            // dropped.
                            if (T3DVector.DotProduct(simpleTriangle.Normal, observer - simpleTriangle.MidPoint) > 0)
                            {
                                faces.Add(new HiddenDrawableFace(crossSectionColor, spHole.HoleID, simpleTriangle));
                            }
                        }
                    }
                }
            }

            return faces;
        }

        public static List<HiddenDrawableHull> GetHiddenPrintHullElements(
            IEntityOwner entityOwner,
            VolumeViewDisplayOptions options,
            SPVolumeInstance.VolumeCalculationDepthType volumeCalculationDepth)
        {
            var blast = entityOwner as SPBlast;

            List<HiddenDrawableHull> hulls = new List <HiddenDrawableHull>();

            if (options.HasFlag(VolumeViewDisplayOptions.Selected))
            {
                // Apply a small displacement to help with visualizing the faces
                T3DVector offset = new T3DVector(0, 0, -0.1);

                foreach (var spHole in blast.Selected<SPHole>())
                {
                    var triangles = blast.VolumeCalc.GetVolumeFaces2Offset(spHole, volumeCalculationDepth, offset);

                    if (triangles != null)
                    {
                        Color crossSectionColor = Color.FromArgb(255, 128, 128);

                        // Unlike the face list, every triangle of the hole goes into one hull with
                        // no facing test, labelled with the hole ID plus " volume hull".
                        hulls.Add(new HiddenDrawableHull(crossSectionColor, spHole.HoleID + " volume hull", triangles.ToList()));
                    }
                }
            }

            return hulls;
        }

    }
}
