/*
 * Event data carrying a hole number for hole-selection events; the parameterless constructor sets
 * it to 0.
 */
using System;

using System.Windows.Forms;

namespace Galmevo.CommonDesign.Controls
{
    public class HoleSelectedArgs : EventArgs
    {
        public int Hole { get; set; }

        public HoleSelectedArgs()
        {
            Hole = 0;
        }

        public HoleSelectedArgs( int ihole)
        {
            Hole = ihole;
        }
    }
}
