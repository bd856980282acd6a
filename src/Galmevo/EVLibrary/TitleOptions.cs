namespace Galmevo.EVLibrary
{
    /// <summary>
    /// What a scaled print shows besides the drawing: nothing, a simple title, the full title
    /// block, everything on one complete page, or a footer on each page.
    /// </summary>
    public enum TitleOptions
    {
        None,
        Simple,
        FullTitleBlock,
        OnePageComplete,
        FooterOnEachPage
    }
}
