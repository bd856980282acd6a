using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using QuateLio;
using QuateLio.Forms;

namespace QuateLio
{
	/// <summary>
	/// Manages sounds in Blastmaster
	/// </summary>
	public class SoundManager : IModuleAppSettings
	{
		private SoundManager()
		{
		}

        public static SoundManager Instance
        {
            get { return Nested.SoundManager; }
        }


        public static string PREF_NODENAME = "General";
		public static string PREF_USESOUND = "UseSound";
        public static string PREF_ADV_SOUND = "AdvancedSound";
        public static string OPTION_PAGE_SOUNDS = "Sounds";

		public static int NUM_BEEPS = 10;

		public static double TOP_FREQ = 1000;

		public static double BOTTOM_FREQ = 500;

		public static int BEEP_DURATION = 200;

        public static bool UseSound
        {
            set
            {
                Instance._UseSound = value;
                PreferenceMgr.UserData.SetValue(PREF_NODENAME + "/" + PREF_USESOUND, value);
                CreateContext(Instance._AdvancedSound);
            }
            get
            {
                return Instance._UseSound;
            }
        }

        public static bool AdvancedSound
        {
            set
            {
                Instance._AdvancedSound = value;
                PreferenceMgr.UserData.SetValue(PREF_NODENAME + "/" + PREF_ADV_SOUND, value);
                // Changing the mode rebuilds the hardware interface at once.
                CreateContext(value);
            }
            get
            {
                return Instance._AdvancedSound;
            }
        }

        private bool _UseSound = true;
        private bool _AdvancedSound = true;
        private List<RecordedItem> _Records = new List<RecordedItem>();
        private SoundLegacy _SoundLegacy = new SoundLegacy();
        private Dictionary<string, RegisteredSound> _RegisteredSounds = new Dictionary<string, RegisteredSound>();
        private ISoundHardwareInterface _HardwareInterface;
        private bool _Recording;
        private DateTime _RecordStart;
		private TimeSpan _RecordDuration;

		/// <summary>
		/// Initializes the current instance
		/// </summary>
		public static void Initialize()
		{
            Instance._UseSound = (bool)PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_USESOUND, false);
            Instance._AdvancedSound = (bool)PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_ADV_SOUND, false);

            string[] clArgs = Environment.GetCommandLineArgs();
            foreach (string arg in clArgs) 
            {
                // The /NOSOUND switch overrides the saved preference for this run only; nothing is
                // written back.
                if (arg.ToUpper().Equals("/NOSOUND"))
                {
                    Instance._UseSound = false;
                    break;
                }
            }

            // This must come after the command line check so that no interface is created when
            // sound is off.
            CreateContext(Instance._AdvancedSound);
		}

        private static void CreateContext(bool advanced)
        {
            // The old interface is disposed before any new one is made, so turning sound off also
            // releases it.
            if (Instance._HardwareInterface != null)
            {
                Instance._HardwareInterface.Dispose();
                Instance._HardwareInterface = null;
            }
            if (!Instance._UseSound)
            {
                return;
            }

            // Only the legacy driver is created here, so with advanced true no interface exists
            // and playback does nothing.
            if (!advanced)
            {
                Instance._HardwareInterface = new SoundLegacy();
                Instance._HardwareInterface.Initialise();
                AppUtils.LogDebug("Using legacy sound driver");
                // Replays every remembered registration into the new interface.
                RegisterSounds();
            }
        }

        private static void RegisterSounds()
        {
            if (Instance._HardwareInterface == null)
                return;

            foreach (KeyValuePair<string, RegisteredSound>pair in Instance._RegisteredSounds)
            {
                if (pair.Value._IsMultiple)
                {
                    Instance._HardwareInterface.RegisterSoundMultiple(pair.Key, pair.Value._FileName);
                }
                else
                {
                    Instance._HardwareInterface.RegisterSound(pair.Key, pair.Value._FileName);
                }
            }
        }
        /// <summary>
		/// Gets the sound type used
		/// </summary>
		/// <returns></returns>
		public static SoundType GetSoundType()
		{
            object obj = Instance._HardwareInterface as SoundLegacy;

			return SoundType.Legacy;
		}

		/// <summary>
		/// Registers a sound, loading from disk if the full path is
		/// specified or from a resource if just a name is given
		/// </summary>
		/// <param name="uniqueName">Unique name to allocate</param>
		/// <param name="filename">Name of file to load</param>
		/// <param name="isMultiple">True if multiple copies may be played simultaneously</param>
		public static void RegisterSound(string uniqueName, string filename, bool isMultiple)
		{
			// Names are stored upper-cased, so registering is case-insensitive.
			string name = uniqueName.ToUpper();
			// Always remember this regardless of whether sound is active in case user turns it on subsequently
			if (!Instance._RegisteredSounds.ContainsKey(name))
			{
				Instance._RegisteredSounds.Add(name, new RegisteredSound { _UniqueName = name, _FileName = filename, _IsMultiple = isMultiple });
			}
            // Sounds registered before a hardware interface exists are pushed to it later by
            // RegisterSounds.
            if (Instance._HardwareInterface != null && !Instance._HardwareInterface.HasSound(name))
            {
                if (isMultiple)
                {
                    Instance._HardwareInterface.RegisterSoundMultiple(name, filename);
                }
                else
                {
                    Instance._HardwareInterface.RegisterSound(name, filename);
                }
            }
        }

		/// <summary>
		/// Plays a graduated beep depending on the value
		/// </summary>
		/// <param name="val">value at which beeps should stop</param>
		/// <param name="bottomVal">value at minimum beep rate</param>
		/// <param name="topVal">value at top beep rate</param>
		public static void PlayBeep(double val, double bottomVal, double topVal)
		{
			if (Instance._HardwareInterface != null)
				Instance._HardwareInterface.PlayBeep(val, bottomVal, topVal);
		}

		/// <summary>
		/// Plays a sound that has been previously registered
		/// </summary>
		/// <param name="uniqueName">THe name of the sound to play</param>
		public static void PlaySound(string uniqueName)
		{
            if (!Instance._UseSound)
            {
                return;
            }
			if (Instance._HardwareInterface != null)
            {
				Instance._HardwareInterface.PlaySound(uniqueName);
                if (Instance._Recording)
                {
                    // The time stored is the offset from StartRecording, which is what the mixer
                    // compares against.
                    Instance._Records.Add(new RecordedItem(uniqueName, DateTime.Now.Subtract(Instance._RecordStart), 
                        Instance._HardwareInterface.GetPosition()));
                }
            }
        }
		/// <summary>
		/// Plays a sound that has been previously registered
		/// </summary>
		/// <param name="uniqueName">THe name of the sound to play</param>
		public static void PlaySound(string uniqueName, SoundLocation position)
		{
            if (!Instance._UseSound)
            {
                return;
            }
			if (Instance._HardwareInterface != null)
            {
				Instance._HardwareInterface.PlaySound(uniqueName, position);
                if (Instance._Recording)
                {
                    Instance._Records.Add(new RecordedItem(uniqueName, DateTime.Now.Subtract(Instance._RecordStart),
                        position));
                }
            }
        }

		/// <summary>
		/// Stop playing any currently playing sounds
		/// </summary>
		public static void StopSound()
		{
            if (!Instance._UseSound)
            {
                return;
            }
			if (Instance._HardwareInterface != null)
            {
                Instance._HardwareInterface.StopSound();
            }
        }

        /// <summary>
        /// Tells the sound system the position of the listener
        /// </summary>
        /// <param name="listener">Listener</param>
        /// <param name="lookAt">The point the listener is facing</param>
        /// <param name="upVector">Values that describe the angle of the listener’s head</param>
        public static void SetListener(SoundLocation listener, SoundLocation lookAt, SoundLocation upVector)
        {
            if (!Instance._UseSound)
            {
                return;
            }
            if (Instance._HardwareInterface != null)
            {
                Instance._HardwareInterface.SetListener(listener, lookAt, upVector);
            }
        }

        #region Create Option Pages 

        public IModuleAppSettingsPage CreateSettingsPage(string name)
        {
            if (name == OPTION_PAGE_SOUNDS)
            {
                return new ucSoundsOptions();
            }
            return null;
        }

        public ModuleAppSettingsItem[] GetSettingPageNames()
        {
            var item = new ModuleAppSettingsItem
            {
                PageName = OPTION_PAGE_SOUNDS,
                DataContainer = null
            };

            return new[] { item };
        }
        #endregion

		/// <summary>
		/// Loads a WAVE file
		/// </summary>
		/// <param name="stream">Stream to read</param>
		/// <param name="channels">Number of audio channels (1 = mono, 2 = stereo)</param>
		/// <param name="bits">Number of bits per sample (16-bit is CD quality)</param>
		/// <param name="rate">Sampling rate (samples per second)</param>
		/// <returns>buffer containing the WAV file contents</returns>
		public static byte[] LoadWave(Stream stream, out int channels, out int bits, out int rate)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			// Create a new WAV file class
			using (var reader = new BinaryReader(stream))
			{
				// RIFF Chunk Descriptor
				string signature = new string(reader.ReadChars(4));
				if (signature != "RIFF")
					throw new NotSupportedException("Specified stream is not a wave file.");

				int riff_chunck_size = reader.ReadInt32();

				string format = new string(reader.ReadChars(4));
				if (format != "WAVE")
					throw new NotSupportedException("Specified stream is not a wave file.");

				// WAVE Chunk
				string format_signature = new string(reader.ReadChars(4));
				if (format_signature != "fmt ")
					throw new NotSupportedException("Specified wave file is not supported.");

				int format_chunk_size = reader.ReadInt32();
				int audio_format = reader.ReadInt16();
				int num_channels = reader.ReadInt16();
				int sample_rate = reader.ReadInt32();
				int byte_rate = reader.ReadInt32();
				int block_align = reader.ReadInt16();
				int bits_per_sample = reader.ReadInt16();

				// Extra format bytes beyond the 16 of plain PCM are read and discarded so the
				// reader stays aligned.
				if (format_chunk_size > 16)
				{
					byte[] extra_bytes = reader.ReadBytes(format_chunk_size - 16);
				}

				// data Chunk
				string data_signature = new string(reader.ReadChars(4));
				// An optional fact chunk between fmt and data is skipped; any other chunk there is
				// rejected.
				if (data_signature == "fact")
				{
					int fact_chunk_size = reader.ReadInt32();
					byte[] fact_data = reader.ReadBytes(fact_chunk_size);
					data_signature = new string(reader.ReadChars(4));
				}
				if (data_signature != "data")
					throw new NotSupportedException("Specified wave file is not supported.");

				int data_chunk_size = reader.ReadInt32();

				// Copy Properties
				channels = num_channels;
				bits = bits_per_sample;
				rate = sample_rate;

				// Read data
				byte[] data = reader.ReadBytes((int)reader.BaseStream.Length);
				return data;
			}
		}

		/// <summary>
		/// Writes a Wave-file (.wav) containing the specified buffer
		/// to a Memory Stream
		/// </summary>
		/// <param name="buffer">buffer to write</param>
		/// <param name="samplesPerSecond">samples per second in the file</param>
		/// <param name="bitsPerSample">Bits per sample</param>
		/// <param name="tracks">Number of tracks</param>
		public static MemoryStream MakeWave(byte[] buffer, int samplesPerSecond, short bitsPerSample, short tracks)
		{
			const int BITS_IN_BYTE = 8;
			const int CHUNK_HEADER_SIZE = 8;

			MemoryStream fileStream = new MemoryStream();

			// The writer is not closed, as that would close the returned stream
			BinaryWriter writer = new BinaryWriter(fileStream);

			// Bits are rounded up to whole bytes, for example 12 bits give 2 bytes.
			int bytesPerSample = (bitsPerSample + 7) / BITS_IN_BYTE;

			#region Header
			// 'RIFF'
			int RIFF_ID = 1179011410;
			writer.Write(RIFF_ID);

			// RIFF size counts everything after the size field: 4 + 24 + 8 + data, so 1000 data
			// bytes give 1036.
			int totalBytesInFile= // From format ID to the end of the data
				(4 +							// Format ID type (4 chars)
				(CHUNK_HEADER_SIZE + 16) +		// fmt Chunk
				CHUNK_HEADER_SIZE) +		// data Chunk Header
				buffer.Length;	// data chunk

			writer.Write(totalBytesInFile);
			
			// 'WAVE'
			int WAV_ID = 1163280727;
			writer.Write(WAV_ID);

			// 'fmt '
			int FMT_ID = 544501094;
			writer.Write(FMT_ID);

			int fmtLengthMinus8 = 16;
			writer.Write(fmtLengthMinus8);

			// PCM format
			short wavID = 1;
			writer.Write(wavID);

			writer.Write(tracks);

			int samplesPerSec = samplesPerSecond;
			writer.Write(samplesPerSec);

			int avgBytesPerSec = samplesPerSec * tracks * bytesPerSample;
			writer.Write(avgBytesPerSec);

			short blockAlign = (short)(tracks * bytesPerSample);
			writer.Write(blockAlign);

			writer.Write(bitsPerSample);

			writer.Write(new char[4]{'d', 'a', 't', 'a'});

			int dataChunkSize = buffer.Length;
			writer.Write(dataChunkSize);
			#endregion

            // The bytes are written as given, matching the declared sizes.
            for (int i = 0; i < buffer.Length; i++)
            {
                writer.Write(buffer[i]);
            }

			// The stream is rewound so callers read from the header.
			fileStream.Position = 0L;
			return fileStream;
		}

		/// <summary>
		/// Writes a mono Wave-file (.wav) containing the specified buffer
		/// to a Memory Stream
		/// </summary>
		/// <param name="buffer">buffer to write</param>
		/// <param name="samplesPerSecond">samples per second in the file</param>
		/// <param name="bitsPerSample">Bits per sample</param>
		public static MemoryStream MakeWave(short[] buffer, int samplesPerSecond, short bitsPerSample)
		{
			const int BITS_IN_BYTE = 8;
			const int CHUNK_HEADER_SIZE = 8;

			MemoryStream fileStream = new MemoryStream();

			// The writer is not closed, as that would close the returned stream
			BinaryWriter writer = new BinaryWriter(fileStream);

			int bytesPerSample = (bitsPerSample + 7) / BITS_IN_BYTE;

            #region Header
            // 'RIFF'
            int RIFF_ID = 1179011410;
			writer.Write(RIFF_ID);

			int totalBytesInFile= // From format ID to the end of the data
				(4 +							// Format ID type (4 chars)
				(CHUNK_HEADER_SIZE + 16) +		// fmt Chunk
				CHUNK_HEADER_SIZE) +		// data Chunk Header
				(buffer.Length * bytesPerSample);	// data chunk

			writer.Write(totalBytesInFile);
			
			// 'WAVE'
			int WAV_ID = 1163280727;
			writer.Write(WAV_ID);

			// 'fmt '
			int FMT_ID = 544501094;
			writer.Write(FMT_ID);

			int fmtLengthMinus8 = 16;
			writer.Write(fmtLengthMinus8);

			// PCM format
			short wavID = 1;
			writer.Write(wavID);

			short tracks = 1;
			writer.Write(tracks);

			int samplesPerSec = samplesPerSecond;
			writer.Write(samplesPerSec);

			int avgBytesPerSec = samplesPerSec * tracks * bytesPerSample;
			writer.Write(avgBytesPerSec);

			short blockAlign = (short)(tracks * bytesPerSample);
			writer.Write(blockAlign);

			writer.Write(bitsPerSample);

			writer.Write(new char[4]{'d', 'a', 't', 'a'});

			int dataChunkSize = (buffer.Length * bytesPerSample);
			writer.Write(dataChunkSize);
            #endregion

            for (int i = 0; i < buffer.Length; i++)
            {
                writer.Write(buffer[i]);
            }

			fileStream.Seek(0, SeekOrigin.Begin);
			return fileStream;
		}

		/// <summary>
		/// Tells the controller to start recording sound events
		/// </summary>
		public static void StartRecording()
		{
			// Old records are cleared even when sound is off, so a later mix finds none and
			// returns null.
			Instance._Records.Clear();

            if (!Instance._UseSound)
            {
                return;
            }

			Instance._Recording = true;
            Instance._RecordStart = DateTime.Now;
		}

		/// <summary>
		/// Tells the controller to stop recording sound events
		/// </summary>
		public static void StopRecording()
		{
			Instance._Recording = false;
			// The duration bounds the mix loop, so StopRecording must be called before a WAV is
			// made.
			Instance._RecordDuration = DateTime.Now.Subtract(Instance._RecordStart);
		}

		/// <summary>
		/// Make and save a WAV file for all the sounds played between
		/// StartRecording() and StopRecording()
		/// </summary>
		/// <returns>Name of the file, null if file could not be created</returns>
		public static string MakeRecordedWAVFile()
		{
            int channels;
            int bits_per_sample;
            int sample_rate;
            string temp_file = MakeRecordedStream(out channels, out bits_per_sample, out sample_rate);
            if (temp_file == null)
                return null;

            // CreateNew throws if a file with the WAV extension already exists beside the temp
            // file.
            string wave_file = Path.ChangeExtension(temp_file, "WAV");
            using (FileStream fse = new FileStream(wave_file, FileMode.CreateNew, FileAccess.Write))
            {
                // The mixed raw data gets a RIFF header using the format settled while mixing.
                MemoryStream output = MakeWave(File.ReadAllBytes(temp_file), sample_rate, (short)bits_per_sample, (short)channels);
                output.WriteTo(fse);
            }
            // The raw temp file is removed only after the WAV has been written.
            Utilities.SafeDeleteFile(temp_file); // Remove file when we finish

			return wave_file;
        }

        public static string MakeRecordedStream(out int channels0, out int bits_per_sample0, out int sample_rate0)
        {
            channels0 = 0;
            bits_per_sample0 = 0;
            sample_rate0 = 0;

            // With nothing recorded no file is made and the out values stay 0.
            if (Instance._Records.Count == 0)
            {
                return null;
            }

            Dictionary<string, byte[]> stored_sounds = new Dictionary<string,byte[]>();
            bool re_play = false;

            byte[] recovered_buffer;

			using (new Hourglass())
			{
				try
				{
					// Read all the sound files in
					foreach (RecordedItem ri in Instance._Records)
					{
						if (stored_sounds.ContainsKey(ri._SoundName))
							continue;

						// The first sound read sets the channel count, bit depth and sample rate
						// that every later sound must match.
						if (stored_sounds.Count == 0)
						{
							recovered_buffer = Instance._HardwareInterface.GetSound(ri._SoundName, out channels0, out bits_per_sample0, out sample_rate0);
						}
						else
						{
							int channels;
							int bits_per_sample;
							int sample_rate;
							recovered_buffer = Instance._HardwareInterface.GetSound(ri._SoundName, out channels, out bits_per_sample, out sample_rate);
							// Channel count and bit depth cannot be converted, so any mismatch
							// makes the whole recording fail and null is returned.
							if (channels != channels0 || bits_per_sample != bits_per_sample0)
								throw new InvalidDataException("Inconsistent sound files to add");
							if (sample_rate != sample_rate0)
							{
								// Mixing uses the lowest sample rate seen; re_play marks that
								// faster sounds must be reread and downsampled below.
								sample_rate0 = Math.Min(sample_rate, sample_rate0);
								re_play = true;
							}
						}
						stored_sounds.Add(ri._SoundName, recovered_buffer);
					}

				}
				catch (Exception)
				{
					return null;
				}
			}

            if (re_play)
            {
                // The dictionary is modified inside the loop, so its keys are copied first to keep
                // enumeration valid.
                List<string> all_sounds = new List<string>(stored_sounds.Keys); // Copy it to avoid mucking up enumeration
                foreach(string name in all_sounds)
                {
				    int channels;
				    int bits_per_sample;
				    int sample_rate;
                    recovered_buffer = Instance._HardwareInterface.GetSound(name, out channels, out bits_per_sample, out sample_rate);
                    if (sample_rate != sample_rate0)
                    {
                        int mult = sample_rate / sample_rate0;
                        int block = channels * ((bits_per_sample + 7) / 8);
                        byte[] new_buffer = new byte[recovered_buffer.Length / (mult * block) * block];
                        for (int i = 0; i < new_buffer.Length; i++)
                        {
                            new_buffer[i] = recovered_buffer[(i / block) * block * mult + i % block];
                        }
                        stored_sounds[name] = new_buffer;
                    }
                }
            }

            // GetTempFileName creates an empty file, which is why it is opened with FileMode.Open.
            string PATH = Path.GetTempFileName();
            using (FileStream fs = new FileStream(PATH, FileMode.Open, FileAccess.Write, FileShare.None))
            {
                using (BinaryWriter writer = new BinaryWriter(fs))
                {
                    using (frmProgressBar fpb = new frmProgressBar())
                    {
                        fpb.IsProgress = true;
                        fpb.Show();

                        List<RecordedItem> items_to_play = new List<RecordedItem>(Instance._Records);
                        List<PlayBuffer> active_buffers = new List<PlayBuffer>();
                        // t counts output samples; ts = t / sample_rate0 turns it into seconds, so
                        // at 22050 Hz, t = 44100 gives ts = 2.0.
                        int t = 0; // Same in seconds regardless of sample rate
                        double ts = (double)t / sample_rate0; // Current time stamp
                        while (ts < Instance._RecordDuration.TotalSeconds)
                        {
                            // At most one recorded item starts per output sample, and items are
                            // taken in the order they were played, which is also time order
                            // because times come from DateTime.Now as they are added.
                            if (items_to_play.Count > 0 && items_to_play[0]._Time.TotalSeconds < ts)
                            {
							    // Sounds that start while the cap of active buffers is reached are
							    // dropped from the mix, not queued.
							    if (active_buffers.Count < MAX_ACTIVE_AVI_AUDIO_BUFFERS)
                                {
                                    active_buffers.Add(new PlayBuffer(stored_sounds[items_to_play[0]._SoundName]));
                                }
                                System.Console.WriteLine(items_to_play[0]._SoundName);
                                items_to_play.RemoveAt(0);
                            }

                            int datum_sum = 0;

                            if (active_buffers.Count > 0)
                            {
                                int i = 0;
                                while (i < active_buffers.Count)
                                {
                                    short datum = bits_per_sample0 == 8 ? 
                                        active_buffers[i].GetByte() : active_buffers[i].GetWord();
                                    // short.MinValue is the end-of-buffer marker from PlayBuffer,
                                    // so a buffer is dropped here; i is not advanced because
                                    // RemoveAt shifts the next buffer into slot i.
                                    if (datum == short.MinValue)
                                    {
                                        active_buffers.RemoveAt(i);
                                    }
                                    else
                                    {
                                        datum_sum += datum;
                                        i++;
                                    }
                                }
                            }

                            // The sum is always divided by the buffer cap, not by the count of
                            // active buffers, so with 5 as the cap the output can never overflow
                            // 16 bits, but a single sound plays at one fifth volume.
                            datum_sum /= MAX_ACTIVE_AVI_AUDIO_BUFFERS;

                            if (bits_per_sample0 == 8)
                            {
                                // 8-bit WAV data is unsigned, so the signed sum is shifted back up
                                // by 128.
                                writer.Write((byte)(datum_sum + 128));
                            }
                            else if (bits_per_sample0  == 16)
                            {
                                writer.Write((short)(datum_sum));
                            }
                            else
                            {
                                throw new InvalidDataException("Only 8- and 16-bit samples supported");
                            }

                            t++;
                            ts = (double)t / sample_rate0;
                            // Progress is a percentage of the recorded duration, for example 1.5 s
                            // of 3 s gives 50.
                            fpb.Progress = Convert.ToInt32((ts * 100.0) / Instance._RecordDuration.TotalSeconds);
                            // Pumps the message loop so the progress form repaints during a long
                            // mix on the UI thread.
                            Application.DoEvents();
                        }
                        writer.Close();
                    }
                }
            }

            return PATH;
        }

        /// <summary>
        /// Loads a registered sound through the hardware interface
        /// </summary>
        /// <param name="soundName">Name of the sound to load</param>
        public void OpenFile(string soundName)
        {
            int channels;
            int bits_per_sample;
            int sample_rate;
            Instance._HardwareInterface.GetSound(soundName, out channels, out bits_per_sample, out sample_rate);
        }

        #region Helper functions

        private class RecordedItem
        {
            public string _SoundName;
            public TimeSpan _Time;
            public SoundLocation _Position;
            public RecordedItem(string soundName, TimeSpan time, SoundLocation position)
            {
                _SoundName = soundName;
                _Time = time;
                _Position = position;
            }
        }

        private class PlayBuffer
        {
            private byte[] _Buffer;
            private int _Index;

            public PlayBuffer(byte[] buffer)
            {
                _Buffer = buffer;
            }

            public short GetWord()
            {
                // A word needs two bytes, so an odd trailing byte ends the buffer.
                if (_Index >= _Buffer.Length-1)
                    return short.MinValue;
                short val = BitConverter.ToInt16(_Buffer, _Index);
                if (val == short.MinValue)
                    val++;
                _Index+= 2;
                return val;
            }

            public short GetByte()
            {
                if (_Index >= _Buffer.Length)
                    return short.MinValue;
                // Unsigned 8-bit samples are centred on zero, so 0 to 255 becomes -128 to 127.
                short val = _Buffer[_Index];
                val -= 128;
                _Index++;
                return val;
            }
        }

        #endregion
        private class RegisteredSound
        {
            public string _UniqueName = "";
            public string _FileName = "";
            public bool _IsMultiple;
        }

        /// <summary>
        /// Caps how many sounds are mixed at once and is also the divisor that keeps the mix in
        /// range.
        /// </summary>
        private static int MAX_ACTIVE_AVI_AUDIO_BUFFERS = 5;

        public enum SoundType
        {
            Legacy,
            OpenAL,
            DirectX,
        };

        /// <summary>
        /// The static constructor makes the singleton built lazily, on first use of Instance.
        /// </summary>
        private class Nested
        {
            // Explicit static constructor to tell C# compiler
            // not to mark type as beforefieldinit
            static Nested()
            {
            }

            internal static readonly SoundManager SoundManager = new SoundManager();
        }
    }
}
