namespace AviFileWriter
{
    /// <summary>
    /// Where the caption stands across a frame (the /h: switch).
    /// </summary>
    public enum HorizontalAlignment
    {
        Left,
        Centre,
        Right
    }
}
