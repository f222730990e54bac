// Stand-in for the Kitae engine: it draws nothing and plays no sound.
using System;
using System.Collections.ObjectModel;

namespace Kitae
{
    /// <summary>
    /// A sound effect that is never heard; it counts its plays.
    /// </summary>
    public class Sound
    {
        public Sound(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        /// <summary>
        /// How many times Play was called.
        /// </summary>
        public int PlayCount { get; private set; }

        public void Play()
        {
            PlayCount++;
        }

        public SoundInstance CreateInstance()
        {
            return new SoundInstance(this);
        }
    }

    /// <summary>
    /// A silent playing instance that keeps its state; fades end at once.
    /// </summary>
    public class SoundInstance
    {
        internal SoundInstance(Sound sound)
        {
            Sound = sound;
            Volume = 1;
        }

        public Sound Sound { get; private set; }

        public bool IsPlaying { get; private set; }

        public bool IsLooped { get; set; }

        public float Volume { get; set; }

        public float Pitch { get; set; }

        public void Play()
        {
            IsPlaying = true;
        }

        public void Stop()
        {
            IsPlaying = false;
        }

        public void FadeInPlay(InterpolationMethod method, TimeSpan duration)
        {
            IsPlaying = true;
        }

        public void FadeOutStop(InterpolationMethod method, TimeSpan duration)
        {
            IsPlaying = false;
        }

        public void FadeOutDispose(InterpolationMethod method, TimeSpan duration)
        {
            IsPlaying = false;
        }
    }

    public class SoundCollection : Collection<Sound>
    {
        /// <summary>
        /// The sound of that name, or null.
        /// </summary>
        public Sound this[string name]
        {
            get
            {
                foreach (Sound sound in this)
                {
                    if (sound.Name == name)
                    {
                        return sound;
                    }
                }
                return null;
            }
        }
    }

    /// <summary>
    /// Music that is never heard; it keeps the name of the piece playing.
    /// </summary>
    public class SoundManager
    {
        /// <summary>
        /// The music playing, or null.
        /// </summary>
        public string Music { get; private set; }

        public void PlayMusic(string name, bool loop)
        {
            Music = name;
        }

        public void StopMusic()
        {
            Music = null;
        }
    }
}
