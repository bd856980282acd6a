/*
 * One tile layer's name, tile size, scaling, reference point and bearing, with its image and
 * legend kept as in-memory streams.
 */
using System.IO;

namespace Galmevo.SPCommon.Classes
{
    public class TileSet
    {
        public string Layer { get; set; }

        public int TileSizeX { get; set; }

        public int TileSizeY { get; set; }

        public double Scaling { get; set; }

        public double ReferenceX { get; set; }

        public double ReferenceY { get; set; }

        public double Bearing { get; set; }

        public MemoryStream Image { get; set; }

        public MemoryStream Legend { get; set; }
    }
}
