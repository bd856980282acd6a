/*
 * Abstracts sound output: sounds are registered under unique names from files, then played by
 * name, optionally at a position set relative to a listener.
 */
namespace QuateLio
{
	internal interface ISoundHardwareInterface
	{
		void Initialise();
		void Dispose();
		bool HasValidContext();
		bool HasSound(string uniqueName);
		void RegisterSound(string uniqueName, string filename);
		void RegisterSoundMultiple(string uniqueName, string filename);
		/// <summary>
		/// The value comes with its own bottom and top bounds rather than a sound name.
		/// </summary>
		void PlayBeep(double val, double bottomVal, double topVal);
		void PlaySound(string uniqueName);
		void PlaySound(string uniqueName, SoundLocation position);
		void StopSound();
		void SetListener(SoundLocation listener, SoundLocation lookAt, SoundLocation upVector);
		SoundLocation GetPosition();
		/// <summary>
		/// Returns the raw sound bytes, with their format reported through the three out
		/// parameters.
		/// </summary>
		byte[] GetSound(string uniqueName, out int channels, out int bits_per_sample, out int sample_rate);
	}
}
