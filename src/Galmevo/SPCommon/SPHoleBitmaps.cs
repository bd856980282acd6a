/*
 * Builds the hole-state images and uploads them, along with collar fire-state and deck images, as
 * OpenGL textures on the given control's context. Wet variants are made by compositing each base
 * state image over the wet image, so a state's wet texture sits WetStateOffset entries after the
 * dry one. Textures are created in the constructor and released only by FreeGlResources. Callers
 * reach them through GetTexture and GetStateTexture, with -1 selecting the deck or wet texture.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Properties;
using OpenTK.Graphics.OpenGL;

namespace Galmevo.SPCommon
{
    public class SPHoleBitmaps : ITextureProvider
    {
        // These are the bitmaps of the different hole states
        public static Image[] _StateBitmaps;

        public static Size CollarBitmapSize = new Size(32, 32);
        public static Size StateBitmapSize = new Size(32, 32);
        /// <summary>
        /// Fourteen dry states come first (indices 0–13), then their wet composites (14–27), so dry
        /// index 5 becomes wet index 19.
        /// </summary>
        public static int WetStateOffset = 14;

        public SPHoleBitmaps(EVOpenGLControl glControl)
        {
            // The control's context must be current before any GL call below, or the texture names
            // would belong to another context.
            glControl.MakeCurrent();
            // Static, so each new instance replaces the images seen by every other. The 31 entries
            // must stay in step with _StateTextures.
            _StateBitmaps = new Image[]
            {     Resources.HoleStateDesigned
                , Resources.HoleStateDrilled
                , Resources.HoleStateNotDrilled
                , Resources.HoleStateDipped
                , Resources.HoleStateRedrillRequired
                , Resources.HoleStateRedrilled
                , Resources.HoleStateBackfillRequired
                , Resources.HoleStateBackfilled
                , Resources.HoleStatePartiallyLoaded
                , Resources.HoleStateFullyLoaded
                , Resources.HoleStateStemmed
                , Resources.HoleStateEmpty
                , Resources.HoleStateDesignLoaded
                , Resources.HoleStateManuallyLoaded
                , AddImages(Resources.HoleStateWet, Resources.HoleStateDesigned )
                , AddImages(Resources.HoleStateWet, Resources.HoleStateDrilled )
                , AddImages(Resources.HoleStateWet, Resources.HoleStateNotDrilled )
                , AddImages(Resources.HoleStateWet, Resources.HoleStateDipped )
                , AddImages(Resources.HoleStateWet, Resources.HoleStateRedrillRequired )
                , AddImages(Resources.HoleStateWet, Resources.HoleStateRedrilled )
                , AddImages(Resources.HoleStateWet, Resources.HoleStateBackfillRequired )
                , AddImages(Resources.HoleStateWet, Resources.HoleStateBackfilled )
                , AddImages(Resources.HoleStateWet, Resources.HoleStatePartiallyLoaded )
                , AddImages(Resources.HoleStateWet, Resources.HoleStateFullyLoaded )
                , AddImages(Resources.HoleStateWet, Resources.HoleStateStemmed )
                , AddImages(Resources.HoleStateWet, Resources.HoleStateEmpty )
                , AddImages(Resources.HoleStateWet, Resources.HoleStateDesignLoaded)
                , AddImages(Resources.HoleStateWet, Resources.HoleStateManuallyLoaded)
                , Resources.Abandoned_32x32             //abandoned
                , Resources.Not_Drilled_32x32           //short hole
                , Resources.Not_Drilled_32x32           //float
            };
            // Runs after _StateBitmaps is filled because the state-texture loop reads it.
            InitialiseTextures();
        }

        int[] _CollarTextures = new int[10];
        /// <summary>
        /// Sized 31 to match _StateBitmaps; a longer image array would overrun this array in the
        /// upload loop.
        /// </summary>
        int[] _StateTextures = new int[31];
        int _DeckTexture;
        int _WetStateTexture;

        public int DeckTexture { get { return _DeckTexture; } }
        public static Image WetStateImage { get { return Resources.HoleStateWet; } }
        /// <summary>
        /// Valid for i from 0 to 9; anything else throws IndexOutOfRangeException.
        /// </summary>
        public int CollarTextures(int i) { return _CollarTextures[i]; }

        void InitialiseTextures()
        {
            // Names are generated in one batch, then each is bound and filled in turn.
            GL.GenTextures(_CollarTextures.Length, _CollarTextures);

            InitialiseTexture(Resources.HoleFireState01, _CollarTextures[0]);
            InitialiseTexture(Resources.HoleFireState11, _CollarTextures[1]);
            InitialiseTexture(Resources.HoleFireState21, _CollarTextures[2]);
            InitialiseTexture(Resources.HoleFireState31, _CollarTextures[3]);
            InitialiseTexture(Resources.HoleFireState41, _CollarTextures[4]);

            InitialiseTexture(Resources.HoleFireState51, _CollarTextures[5]);
            InitialiseTexture(Resources.HoleFireState61, _CollarTextures[6]);
            InitialiseTexture(Resources.HoleFireState71, _CollarTextures[7]);
            InitialiseTexture(Resources.HoleFireState81, _CollarTextures[8]);
            InitialiseTexture(Resources.HoleFireState91, _CollarTextures[9]);


            GL.GenTextures(_StateTextures.Length, _StateTextures);

            // Entries 28–30 (abandoned, short hole, float) get textures like the rest; 29 and 30
            // share the same source image.
            for (int i = 0; i < _StateBitmaps.Length; i++)
            {
                // The cast holds because the resources and AddImages results are all bitmaps.
                InitialiseTexture((Bitmap)_StateBitmaps[i], _StateTextures[i]);
            }

            _DeckTexture = GL.GenTexture();
            InitialiseTexture(Resources.ChargeExplosion1, _DeckTexture);

            _WetStateTexture = GL.GenTexture();
            InitialiseTexture(Resources.HoleStateWet, _WetStateTexture);
        }

        void InitialiseTexture(Bitmap bitmap, int texture)
        {
            GL.BindTexture(TextureTarget.Texture2D, texture);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)All.Linear);
            // A non-mipmap min filter makes the single level-0 image complete; the default mipmap
            // filter would leave the texture unusable.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)All.Linear);

            // Forcing Format32bppArgb gives rows of width*4 bytes that match OpenGL's default
            // unpack alignment of 4.
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                    ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            // Format32bppArgb stores each pixel's bytes as B,G,R,A in memory, which is why the
            // source format is Bgra.
            GL.TexImage2D(TextureTarget.Texture2D, 0, OpenTK.Graphics.OpenGL.PixelInternalFormat.Rgba,
                    bitmap.Width, bitmap.Height, 0, 
                    OpenTK.Graphics.OpenGL.PixelFormat.Bgra,
                    PixelType.UnsignedByte, data.Scan0);

            // TexImage2D has copied the pixels by this point, so the bits can be released.
            bitmap.UnlockBits(data);
        }

        private Image AddImages(Image back, Image front)
        {
            // The result takes the back image's size; the front is drawn at its own size from the
            // origin, so any part beyond that is clipped.
            Bitmap newImage = new Bitmap(back.Width, back.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            using (Graphics gr = Graphics.FromImage(newImage))
            {
                // SourceOver lets the front's transparent pixels show the wet image beneath.
                gr.CompositingMode = CompositingMode.SourceOver;

                gr.DrawImage(back, new Rectangle(0, 0, back.Width, back.Height));
                gr.DrawImage(front, new Rectangle(0, 0, front.Width, front.Height));
            }
            return newImage;
        }

        public void FreeGlResources()
        {
            // Deletes all 43 names made in InitialiseTextures: 10 collar, 31 state, deck and wet.
            GL.DeleteTextures(_CollarTextures.Length, _CollarTextures);
            GL.DeleteTextures(_StateTextures.Length, _StateTextures);
            GL.DeleteTexture(_DeckTexture);
            GL.DeleteTexture(_WetStateTexture);
        }

        #region ITextureProvider Members

        public int GetTexture(int i)
        {
            // -1 selects the deck texture; 0–9 select collar fire states.
            if (i == -1) return _DeckTexture;
            return _CollarTextures[i];
        }

        public int GetStateTexture(int i)
        {
            // -1 gives the plain wet texture on its own; 0–30 index _StateTextures, and any other
            // value throws IndexOutOfRangeException.
            if (i == -1) return _WetStateTexture;
            return _StateTextures[i];
        }

        #endregion
    }
}
