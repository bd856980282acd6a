using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System;

namespace QuateLio
{
    class SoundLegacy : ISoundHardwareInterface
    {
        [DllImport("winmm.dll")]
        protected static extern bool PlaySound(string szSound, IntPtr hMod, PlaySoundFlags flags);

        [Flags]
        protected enum PlaySoundFlags : int
        {
            SND_SYNC = 0x0000,  /* play synchronously (default) */
            SND_ASYNC = 0x0001,  /* play asynchronously */
            SND_NODEFAULT = 0x0002,  /* silence (!default) if sound not found */
            SND_MEMORY = 0x0004,  /* pszSound points to a memory file */
            SND_LOOP = 0x0008,  /* loop the sound until next sndPlaySound */
            SND_NOSTOP = 0x0010,  /* don't stop any currently playing sound */
            SND_PURGE = 0x0040,  /* purge non-static events for task */
            SND_NOWAIT = 0x00002000, /* don't wait if the driver is busy */
            SND_FILENAME = 0x00020000, /* name is file name */
            SND_RESOURCE = 0x00040004  /* name is resource name or atom */
        }

        Dictionary<String, String> _Sounds = new Dictionary<String, String>();

        public void Initialise()
        {
        }

        public void Dispose()
        {
        }

        public void RegisterSound(String uniqueName, String filename)
        {
            // Keys are upper-cased so lookups ignore case; registering a name twice throws from
            // Dictionary.Add.
            _Sounds.Add(uniqueName.ToUpper(), filename);
        }

        public void RegisterSoundMultiple(String uniqueName, String filename)
        {
            // Same as RegisterSound: one file per name, and a duplicate name throws.
            _Sounds.Add(uniqueName.ToUpper(), filename);
        }

        public void RegisterBeeps()
        {
        }

        /// <summary>
        /// Maps val linearly from bottomVal..topVal onto BOTTOM_FREQ..TOP_FREQ. If val is 7 in the
        /// range 0–10, the tone is 70% of the way between the two frequencies.
        /// </summary>
        public void PlayBeep(double val, double bottomVal, double topVal)
        {
            double freq;

            // When the range is nearly zero the division is skipped to avoid dividing by zero, and
            // the lowest tone is played.
            if (Math.Abs(topVal - bottomVal) < 0.001)
            {
                freq = SoundManager.BOTTOM_FREQ;
            }
            else
            {
                freq = (SoundManager.TOP_FREQ - SoundManager.BOTTOM_FREQ) * (val - bottomVal) / (topVal - bottomVal)
                + SoundManager.BOTTOM_FREQ;
            }
            // Clamp freq to top/bottom - it should never go outside, but rounding errors can sometimes do it.
            freq = Math.Max(SoundManager.BOTTOM_FREQ, Math.Min(SoundManager.TOP_FREQ, freq));
            // The clamp also holds values outside bottomVal..topVal to the frequency limits, not
            // only rounding errors.
            Calnoza.Utils.CalnozaUtils.Beep(Convert.ToInt32(freq), SoundManager.BEEP_DURATION);
        }

        public void PlaySound(String uniqueName)
        {
            if (_Sounds.ContainsKey(uniqueName.ToUpper()))
            {
                // Asynchronous, so the call returns at once; SND_NODEFAULT plays nothing if the
                // file is missing.
                PlaySound(_Sounds[uniqueName.ToUpper()], IntPtr.Zero, PlaySoundFlags.SND_ASYNC | PlaySoundFlags.SND_NODEFAULT);
            }
        }

        /// <summary>
        /// The position is ignored; the sound plays in the same way as the overload without it.
        /// </summary>
        public void PlaySound(String uniqueName, SoundLocation position)
        {
            if (_Sounds.ContainsKey(uniqueName.ToUpper()))
            {
                PlaySound(_Sounds[uniqueName.ToUpper()], IntPtr.Zero, PlaySoundFlags.SND_ASYNC | PlaySoundFlags.SND_NODEFAULT);
            }
        }

        public void StopSound()
        {
        }

        public Boolean HasValidContext()
        {
            return true;
        }

        public Boolean HasSound(String uniqueName)
        {
            return _Sounds.ContainsKey(uniqueName.ToUpper());
        }

        public void SetListener(SoundLocation listener, SoundLocation lookAt, SoundLocation upVector)
        {
        }

        public SoundLocation GetPosition()
        {
            return new SoundLocation(0.0, 0.0, 0.0);
        }

        public byte[] GetSound(String uniqueName, out int channels, out int bits_per_sample, out int sample_rate)
        {
            if (_Sounds.ContainsKey(uniqueName.ToUpper()))
            {
                // The stream is passed to LoadWave; closing it is left to that method.
                byte[] data = SoundManager.LoadWave(File.Open(_Sounds[uniqueName.ToUpper()], FileMode.Open, FileAccess.Read, FileShare.Read), out channels, out bits_per_sample, out sample_rate);
                return data;
            }
            else
            {
                channels = 0;
                bits_per_sample = 0;
                sample_rate = 0;
                // An unknown name returns an empty array with every format value set to zero
                // instead of throwing.
                return new Byte[0];
            }
        }

    }

    /// <summary>
    /// A simple class representing a 3d position in a sound engine's 'world space'. Usually scalling from -1 to 1.
    /// </summary>
    public class SoundLocation
    {
        private readonly double _X;
        private readonly double _Y;
        private readonly double _Z;

        /// <summary>
        /// Initializes a new instance of the <see cref="SoundLocation"/> class.
        /// </summary>
        /// <param name="x">The x position.</param>
        /// <param name="y">The y position.</param>
        /// <param name="z">The z position.</param>
        public SoundLocation(double x, double y, double z)
        {
            _X = x;
            _Y = y;
            _Z = z;
        }

        /// <summary>
        /// Gets the x position.
        /// </summary>
        public double X
        {
            get { return _X; }
        }
        /// <summary>
        /// Gets the y position.
        /// </summary>
        public double Y
        {
            get { return _Y; }
        }
        /// <summary>
        /// Gets the z position.
        /// </summary>
        public double Z
        {
            get { return _Z; }
        }
    }
}
