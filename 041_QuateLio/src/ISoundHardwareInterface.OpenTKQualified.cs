/*
 * Abstracts sound output: sounds are registered from files under unique names and then played by
 * name, optionally at a 3D position heard relative to the listener placed by SetListener.
 */
using System;

namespace QuateLio
{
    interface ISoundHardwareInterface
    {
        void Initialise();

        void Dispose();

        bool HasValidContext();

        bool HasSound(string uniqueName);

        void RegisterSound(string uniqueName, string filename);

        void RegisterSoundMultiple(string uniqueName, string filename);

        void PlayBeep(double val, double bottomVal, double topVal);

        void PlaySound(string uniqueName);

        void PlaySound(string uniqueName, OpenTK.Vector3 position);

        void StopSound();

        void SetListener(OpenTK.Vector3 listener, OpenTK.Vector3 lookAt, OpenTK.Vector3 upVector);

        OpenTK.Vector3 GetPosition();

        /// <summary>
        /// The sample format comes back through the out parameters alongside the raw bytes.
        /// </summary>
        Byte[] GetSound(string uniqueName, out int channels, out int bits_per_sample, out int sample_rate);
    }
}
