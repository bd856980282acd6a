namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The handler for the item selected by the palette.
    /// </summary>
	public delegate void ucISPaletteItemSelectedDelegate();
}
