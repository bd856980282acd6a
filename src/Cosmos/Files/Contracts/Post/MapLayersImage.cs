/*
 * One map image to post, with an id, names and its original file name. It holds a CoordinateType
 * alongside both a global and a local coordinate array, each an array of decimal arrays.
 */
using System;

namespace Cosmos.Files.Contracts.Post
{
    public class MapLayersImage
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public CoordinateType CoordinateType { get; set; }
        public decimal[][] GlobalCoordinates { get; set; }
        public decimal[][] LocalCoordinates { get; set; }
        public string OriginalFileName { get; set; }
    }
}
