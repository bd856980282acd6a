using System.Collections.Generic;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Imports
{
    public partial class SPTextImporter
    {
        /// <summary>
        /// Adds the points read so far as one line on the layer (a single point as a points entity)
        /// with the text tag, marked for undo; counts the line and its points and starts an empty list.
        /// </summary>
        private void OutputPolyLine(ILayer layer, SPBaseBlast project, string displayText, ref int pointsAdded, ref int linesAdded, ref List<T3DVector> coordsList)
        {
            if (coordsList.Count == 0)
                return;
            var line = new PolylineClass(coordsList.Count == 1 ? PolylineClassType.Points : PolylineClassType.Polyline) { DisplayText = displayText, Layer = layer };
            line.CoordsList.AddRange(coordsList);
            project.AddEntity(line, false);
            project.UndoManager.MarkForAddUndo(line);
            linesAdded++;
            pointsAdded += coordsList.Count;
            coordsList = new List<T3DVector>();
        }
    }
}
