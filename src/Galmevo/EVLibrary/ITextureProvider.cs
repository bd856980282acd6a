namespace Galmevo.EVLibrary
{
    public interface ITextureProvider
    {
        /// <summary>
        /// Returns an int for index i; FreeGlResources releases the OpenGL side of the provider.
        /// </summary>
        int GetTexture(int i);

        /// <summary>The texture of hole state image i (-1: the wet-state image).</summary>
        int GetStateTexture(int i);

        /// <summary>
        /// Releases OpenGL resources associated with the <see cref="ITextureProvider"/>.
        /// </summary>
        void FreeGlResources();
    }
}
