/*
 * Provides two interchangeable sound back-ends. SoundOpenAL creates an OpenAL context, keeps
 * loaded sounds in a dictionary keyed by upper-cased name, and builds a bank of sine-wave beeps
 * spaced evenly from the SoundManager bottom frequency upward. SoundBuffer plays a sound on one
 * source, SoundBufferMultiple rotates over ten sources so repeats can overlap, and SineWave
 * renders a tone into 16-bit samples. SoundLegacy instead calls the Windows PlaySound function and
 * a beep helper, ignoring positions. Initialise runs before any OpenAL buffer or source is made,
 * since OpenAL needs a current context.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Linq;
using OpenTK;
using OpenTK.Audio;
using OpenTK.Audio.OpenAL;

namespace QuateLio
{
	class SoundOpenAL : ISoundHardwareInterface, IDisposable
	{
		/// <summary>
		/// Null when no context could be created or under a terminal-server session, and
		/// HasValidContext reports exactly this.
		/// </summary>
		AudioContext _Context;
		/// <summary>
		/// Every lookup upper-cases the name, so "Click" and "CLICK" share one entry.
		/// </summary>
		Dictionary<string, SoundBufferBase> _Sounds = new Dictionary<string, SoundBufferBase>();
		/// <summary>
		/// Filled by RegisterBeeps during Initialise. It stays null if Initialise returns early or
		/// throws before that step.
		/// </summary>
		SineWave[] _Beeps;

		public void Initialise()
		{
			try
			{
				_Context = null;

				// disable under terminal server (as it crashes)
				if (SystemInformation.TerminalServerSession && !Debugger.IsAttached)
				{
					return;
				}

				// create the audio context
				_Context = new AudioContext();

				// no distance model (can simulate with code if desired)
				AL.DistanceModel(ALDistanceModel.None);

				// initialise the beeps
				RegisterBeeps();
			}
			catch
			{
				_Context = null;
			}
		}

		public bool HasValidContext()
		{
			return (_Context != null);
		}

		public bool HasSound(string uniqueName)
		{
			return _Sounds.ContainsKey(uniqueName.ToUpper());
		}

		public void RegisterSound(string uniqueName, string filename)
		{
			// A missing file is ignored, and registering a name that already exists keeps the
			// first sound.
			if (File.Exists(filename))
			{
				if (!_Sounds.ContainsKey(uniqueName.ToUpper()))
				{
					_Sounds.Add(uniqueName.ToUpper(), new SoundBuffer(filename));
				}
			}
		}

		public void RegisterSoundMultiple(string uniqueName, string filename)
		{
			if (File.Exists(filename))
			{
				if (!_Sounds.ContainsKey(uniqueName.ToUpper()))
				{
					// The multiple-source buffer lets this name play up to ten overlapping copies.
					_Sounds.Add(uniqueName.ToUpper(), new SoundBufferMultiple(filename));
				}
			}
		}

		private void RegisterBeeps()
		{
			_Beeps = new SineWave[SoundManager.NUM_BEEPS];
			for (int i = 0; i < SoundManager.NUM_BEEPS; i++)
			{
				// Index i gets BOTTOM_FREQ + i * (TOP_FREQ - BOTTOM_FREQ) / NUM_BEEPS, so the last
				// beep stops one step short of TOP_FREQ. For example, a 400 to 1200 range with 8
				// beeps gives 700 for index 3.
				_Beeps[i] = new SineWave(SoundManager.BOTTOM_FREQ + ((i * (SoundManager.TOP_FREQ - SoundManager.BOTTOM_FREQ)) / SoundManager.NUM_BEEPS), SoundManager.BEEP_DURATION);
			}
		}

		public void PlayBeep(double val, double bottomVal, double topVal)
		{
			// wait for all beeps to be free
			foreach (SineWave beep in _Beeps)
			{
				// Blocks the calling thread, polling every 50 ms, until no beep in the bank is
				// still playing, so two beeps never sound together.
				while (beep.State == ALSourceState.Playing)
				{
					Thread.Sleep(50);
				}
			}

			// A range this small would divide by almost zero below, so the lowest beep plays
			// instead.
			if (Math.Abs(topVal - bottomVal) < 0.001)
			{
				_Beeps[0].Play();
				return;
			}

			// Maps val linearly onto 0..NUM_BEEPS. Convert.ToInt32 rounds to the nearest integer,
			// with halves going to the even neighbour, and the clamp pins out-of-range values to
			// the first or last beep. For example, with 10 beeps and a range of 0..10, val 7.5
			// rounds to 8.
			double freq = ((val - bottomVal) * SoundManager.NUM_BEEPS) / (topVal - bottomVal);

			int beepIndex = Convert.ToInt32(freq);
			beepIndex = Math.Max(0, Math.Min(SoundManager.NUM_BEEPS - 1, beepIndex));

			_Beeps[beepIndex].Play();
		}

		public void PlaySound(string uniqueName)
		{
			if (_Sounds.ContainsKey(uniqueName.ToUpper()))
			{
				SoundBufferBase buffer = _Sounds[uniqueName.ToUpper()];
				// Without a position, the sound plays at GetPosition, ten units ahead of the
				// listener.
				buffer.PlaySound(GetPosition());
			}
		}

		public void PlaySound(string uniqueName, Vector3 position)
		{
			if (_Sounds.ContainsKey(uniqueName.ToUpper()))
			{
				SoundBufferBase buffer = _Sounds[uniqueName.ToUpper()];
				buffer.PlaySound(position);
			}
		}

		public void SetListener(Vector3 listener, Vector3 lookAt, Vector3 upVector)
		{
			// move the `look at' point away from the user since they don't like filtered sounds
			Vector3 lookDirection = Vector3.Subtract(listener, lookAt);
			lookDirection.Normalize();
			lookDirection = Vector3.Multiply(lookDirection, 30.0f);
			Vector3 lookPoint = Vector3.Add(lookAt, lookDirection);

			AL.Listener(ALListener3f.Position, ref lookPoint);
			AL.Listener(ALListenerfv.Orientation, ref lookAt, ref upVector);
		}

		public void StopSound()
		{
			foreach (SoundBufferBase buffer in _Sounds.Values)
			{
				buffer.Stop();
			}
		}

		public Vector3 GetPosition()
		{
			// Reads back the listener position and orientation. It returns the point ten units
			// from the position along the direction from the position to the orientation's 'at'
			// value.
			Vector3 position;
			AL.GetListener(ALListener3f.Position, out position);

			Vector3 vlookAt;
			Vector3 vup;
			AL.GetListener(ALListenerfv.Orientation, out vlookAt, out vup);

			Vector3 lookDirection = Vector3.Subtract(vlookAt, position);
			lookDirection.Normalize();
			lookDirection = Vector3.Multiply(lookDirection, 10.0f);
			return Vector3.Add(position, lookDirection);
		}

		public byte[] GetSound(string uniqueName, out int channels, out int bits_per_sample, out int sample_rate)
		{
			if (_Sounds.ContainsKey(uniqueName.ToUpper()))
			{
				// Reopens and decodes the registered file path from disk. An unknown name instead
				// yields an empty array with all three format values set to zero.
				return SoundManager.LoadWave(File.Open(_Sounds[uniqueName.ToUpper()]._Filename, FileMode.Open, FileAccess.Read, FileShare.Read), out channels, out bits_per_sample, out sample_rate);
			}

			channels = 0;
			bits_per_sample = 0;
			sample_rate = 0;
			return new byte[0];
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			_Sounds.Clear();

			if (_Context != null)
			{
				// Errors while releasing the context are swallowed so that the beeps below are
				// still disposed.
				try
				{
					_Context.Dispose();
				}
				catch
				{
				}
			}

			if (_Beeps != null)
			{
				foreach (SineWave beep in _Beeps)
				{
					beep.Dispose();
				}
			}
		}
	}

	/// <summary>
	/// Owns one OpenAL buffer filled with PCM data from a WAV file or a caller-supplied array. Its
	/// PlaySound and Stop do nothing; subclasses attach sources and override them.
	/// </summary>
	public class SoundBufferBase : IDisposable
	{
		/// <summary>
		/// Set only by the file constructor, and GetSound reopens this path. The array constructor
		/// leaves it null.
		/// </summary>
		public string _Filename;
		protected int _Buffer;
		protected byte[] _SoundData;

		public SoundBufferBase(string filename)
		{
			_Filename = filename;
			_Buffer = AL.GenBuffer();

			int channels;
			int bits_per_sample;
			int sample_rate;
			_SoundData = SoundManager.LoadWave(File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.Read), out channels, out bits_per_sample, out sample_rate);

			// The format is chosen from the channel count and bit depth. A channel count other
			// than 1 or 2 makes GetSoundFormat throw NotSupportedException, so construction fails.
			AL.BufferData(_Buffer, GetSoundFormat(channels, bits_per_sample), _SoundData, _SoundData.Length, sample_rate);
		}

		public SoundBufferBase(byte[] sound, int channels, int bits_per_sample, int sample_rate)
		{
			_Buffer = AL.GenBuffer();

			_SoundData = sound;
			AL.BufferData(_Buffer, GetSoundFormat(channels, bits_per_sample), _SoundData, _SoundData.Length, sample_rate);
		}

		public virtual void PlaySound(Vector3 location)
		{
		}

		public virtual void Stop()
		{
		}

		public static ALFormat GetSoundFormat(int channels, int bits)
		{
			switch (channels)
			{
				// Any bit depth other than 8 maps to a 16-bit format.
				case 1: return bits == 8 ? ALFormat.Mono8 : ALFormat.Mono16;
				case 2: return bits == 8 ? ALFormat.Stereo8 : ALFormat.Stereo16;
				default: throw new NotSupportedException("The specified sound format is not supported.");
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			AL.DeleteBuffer(_Buffer);
		}
	}

	public class SoundBuffer : SoundBufferBase
	{
		int _Source;

		public SoundBuffer(string filename)
			: base(filename)
		{
			// A single source means that playing again restarts this one voice rather than
			// overlapping it.
			_Source = AL.GenSource();
			AL.Source(_Source, ALSourcei.Buffer, _Buffer);
			AL.Source(_Source, ALSourcef.Gain, 1.0f);
		}

		public SoundBuffer(byte[] sound, int channels, int bits_per_sample, int sample_rate)
			: base(sound, channels, bits_per_sample, sample_rate)
		{
			_Source = AL.GenSource();
			AL.Source(_Source, ALSourcei.Buffer, _Buffer);
			AL.Source(_Source, ALSourcef.Gain, 1.0f);
		}

		public override void PlaySound(Vector3 location)
		{
			AL.Source(_Source, ALSource3f.Position, ref location);
			AL.SourcePlay(_Source);
		}

		public override void Stop()
		{
			int state;
			AL.GetSource(_Source, ALGetSourcei.SourceState, out state);

			if ((ALSourceState)state == ALSourceState.Playing)
			{
				AL.SourceStop(_Source);
			}
		}

		protected override void Dispose(bool disposing)
		{
			AL.DeleteSource(_Source);
		}

		public ALSourceState State
		{
			get
			{
				int state;
				AL.GetSource(_Source, ALGetSourcei.SourceState, out state);

				// Queried from OpenAL on every read; nothing is cached.
				return (ALSourceState)state;
			}
		}
	}

	class SoundBufferMultiple : SoundBufferBase
	{
		/// <summary>
		/// Ten sources allow ten overlapping copies; an eleventh play reuses the oldest source.
		/// </summary>
		const int NUM_SOURCES = 10;
		int[] _Sources = null;
		int _Index;

		public SoundBufferMultiple(string filename)
			: base(filename)
		{
			_Sources = AL.GenSources(NUM_SOURCES);
			foreach (int source in _Sources)
			{
				AL.Source(source, ALSourcei.Buffer, _Buffer);
				AL.Source(source, ALSourcef.Gain, 1.0f);
			}
		}

		public override void PlaySound(Vector3 location)
		{
			// stop the sound so it can play again
			int state;
			// If the next source in the rotation is still playing, it is stopped first, so the
			// oldest copy is cut off when all ten are busy.
			AL.GetSource(_Sources[_Index], ALGetSourcei.SourceState, out state);
			if ((ALSourceState)state == ALSourceState.Playing)
			{
				AL.SourceStop(_Sources[_Index]);
			}

			// play the sound
			AL.Source(_Sources[_Index], ALSource3f.Position, ref location);
			AL.SourcePlay(_Sources[_Index]);

			// For example, after index 9 plays, _Index wraps back to 0.
			_Index++;
			if (_Index == NUM_SOURCES)
			{
				_Index = 0;
			}
		}

		public override void Stop()
		{
			if (_Sources == null)
			{
				return;
			}

			foreach (int source in _Sources)
			{
				int state;
				AL.GetSource(source, ALGetSourcei.SourceState, out state);

				if ((ALSourceState)state == ALSourceState.Playing)
				{
					AL.SourceStop(source);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			AL.DeleteSources(_Sources);
		}
	}

	public sealed class SineWave : IDisposable
	{
		const int sampleRate = 44100;
		readonly short[] audioData;
		readonly int buffer;
		readonly int source;

		public SineWave(double frequency, int milliseconds)
		{
			buffer = AL.GenBuffer();
			source = AL.GenSource();

			// For example, 100 ms at 44100 Hz gives 4410 samples. The samples are kept and
			// uploaded again on every Play.
			int sampleCount = milliseconds * sampleRate / 1000;
			audioData = new short[sampleCount];

			for (int i = 0; i < sampleCount; i++)
			{
				// The amplitude is half of Int16.MaxValue, about 16383. The phase is driven by the
				// sample index, so the tone starts at zero.
				audioData[i] = (short)(Math.Sin(2 * Math.PI * frequency / sampleRate * i) * (Int16.MaxValue / 2.0));
			}
		}

		public void Dispose()
		{
			AL.DeleteBuffer(buffer);
			AL.DeleteSource(source);
		}

		public void Play()
		{
			// Each call sets the gain to 0.3, then uploads the samples and attaches the buffer
			// again before playing.
			AL.Source(source, ALSourcef.Gain, 0.3f);
			AL.BufferData(buffer, ALFormat.Mono16, audioData, audioData.Length * sizeof(short), sampleRate);
			AL.Source(source, ALSourcei.Buffer, buffer);

			AL.SourcePlay(source);
		}

		public ALSourceState State
		{
			get
			{
				int state;
				AL.GetSource(source, ALGetSourcei.SourceState, out state);

				return (ALSourceState)state;
			}
		}
	}

	/// <summary>
	/// A fallback back-end that stores only file paths and plays them through the Windows
	/// multimedia PlaySound call. Positions are ignored, and the lifecycle, listener and stop
	/// methods do nothing.
	/// </summary>
	class SoundLegacy : ISoundHardwareInterface
	{
		Dictionary<string, string> _Sounds = new Dictionary<string, string>();

		[Flags]
		protected enum PlaySoundFlags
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

		[System.Runtime.InteropServices.DllImport("winmm.dll")]
		protected static extern bool PlaySound(string szSound, IntPtr hMod, PlaySoundFlags flags);

		public void Initialise()
		{
		}

		public void Dispose()
		{
		}

		public void RegisterSound(string uniqueName, string filename)
		{
			// Unlike the OpenAL back-end, the file is not checked, and a duplicate name makes
			// Dictionary.Add throw ArgumentException.
			_Sounds.Add(uniqueName.ToUpper(), filename);
		}

		public void RegisterSoundMultiple(string uniqueName, string filename)
		{
			_Sounds.Add(uniqueName.ToUpper(), filename);
		}

		public void RegisterBeeps()
		{
		}

		public void PlayBeep(double val, double bottomVal, double topVal)
		{
			double freq;
			if (Math.Abs(topVal - bottomVal) < 0.001)
			{
				freq = SoundManager.BOTTOM_FREQ;
			}
			else
			{
				// Maps val linearly onto the frequency range itself rather than onto a beep index,
				// then clamps it. For example, a val at the middle of its range gives the middle
				// frequency.
				freq = ((SoundManager.TOP_FREQ - SoundManager.BOTTOM_FREQ) * (val - bottomVal) / (topVal - bottomVal)) + SoundManager.BOTTOM_FREQ;
			}
			freq = Math.Max(SoundManager.BOTTOM_FREQ, Math.Min(SoundManager.TOP_FREQ, freq));

			Calnoza.Utils.CalnozaUtils.Beep(Convert.ToInt32(freq), SoundManager.BEEP_DURATION);
		}

		public void PlaySound(string uniqueName)
		{
			if (_Sounds.ContainsKey(uniqueName.ToUpper()))
			{
				// SND_ASYNC returns at once. SND_NODEFAULT keeps silence, rather than the system
				// default sound, when the file cannot be played.
				PlaySound(_Sounds[uniqueName.ToUpper()], IntPtr.Zero, PlaySoundFlags.SND_ASYNC | PlaySoundFlags.SND_NODEFAULT);
			}
		}

		public void PlaySound(string uniqueName, Vector3 position)
		{
			if (_Sounds.ContainsKey(uniqueName.ToUpper()))
			{
				PlaySound(_Sounds[uniqueName.ToUpper()], IntPtr.Zero, PlaySoundFlags.SND_ASYNC | PlaySoundFlags.SND_NODEFAULT);
			}
		}

		public void StopSound()
		{
		}

		public bool HasValidContext()
		{
			// Always true, since this back-end needs no context.
			return true;
		}

		public bool HasSound(string uniqueName)
		{
			return _Sounds.ContainsKey(uniqueName.ToUpper());
		}

		public void SetListener(Vector3 listener, Vector3 lookAt, Vector3 upVector)
		{
		}

		public Vector3 GetPosition()
		{
			// Returns the zero vector, as this back-end has no listener.
			return new Vector3();
		}

		public byte[] GetSound(string uniqueName, out int channels, out int bits_per_sample, out int sample_rate)
		{
			if (_Sounds.ContainsKey(uniqueName.ToUpper()))
			{
				return SoundManager.LoadWave(File.Open(_Sounds[uniqueName.ToUpper()], FileMode.Open, FileAccess.Read, FileShare.Read), out channels, out bits_per_sample, out sample_rate);
			}

			channels = 0;
			bits_per_sample = 0;
			sample_rate = 0;
			return new byte[0];
		}
	}
}
