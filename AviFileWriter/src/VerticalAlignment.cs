namespace AviFileWriter
{
    /// <summary>
    /// Where the caption stands down a frame (the /v: switch).
    /// </summary>
    public enum VerticalAlignment
    {
        Top,
        Centre,
        Bottom
    }
}
