using System.Collections.Generic;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// A survey entity that times a part of an electronic blast (a timing line, an opening point):
    /// the timing calculation finds the mass-blast polygon around it, enables one object per
    /// horizon of each polygon and then lets each enabled object program its holes.
    /// </summary>
    public interface IEBSTimingObject
    {
        /// <summary>Whether this object programs the blast.</summary>
        bool Enabled { get; set; }

        /// <summary>The mass-blast polygon that holds the object, or null.</summary>
        PolylineClass Polygon { get; set; }

        /// <summary>How many mass-blast polygons hold the object (nesting depth).</summary>
        int PolyOrder { get; set; }

        /// <summary>The points tested for lying inside a polygon.</summary>
        List<T3DVector> TestCoords { get; }

        /// <summary>Set when the blast changed so the object's timing must be calculated again.</summary>
        bool RequiresReCalc { get; set; }

        /// <summary>The horizon the object belongs to; zero for none.</summary>
        int Horizon { get; set; }

        /// <summary>Redraws the object.</summary>
        void InvalidateDisplay();

        /// <summary>Sets the delays of the holes the object times, adding any problem met.</summary>
        void ProgramBlast(List<string> problems);
    }
}
