/*
 * Declares the sound back-end contract. It covers setup and teardown, named sounds registered from
 * files, playback at an optional 3D position, beeps whose pitch scales with a value, listener
 * placement, and reading a sound's raw samples.
 */
using OpenTK;

namespace QuateLio
{
	interface ISoundHardwareInterface
	{
		void Initialise();
		void Dispose();

		void RegisterSound(string uniqueName, string filename);
		void RegisterSoundMultiple(string uniqueName, string filename);
		void PlayBeep(double val, double bottomVal, double topVal);
		void PlaySound(string uniqueName);
		void PlaySound(string uniqueName, Vector3 position);
		void StopSound();

		bool HasValidContext();
		bool HasSound(string uniqueName);
		void SetListener(Vector3 listener, Vector3 lookAt, Vector3 upVector);
		Vector3 GetPosition();

		byte[] GetSound(string uniqueName, out int channels, out int bits_per_sample, out int sample_rate);
	}
}
