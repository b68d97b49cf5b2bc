// Stands in for Mono.Android's Android.Media; there is no Android here. A sound started plays until it is stopped; the
// device shell shows what the speaker plays.
using System;
using System.Collections.Generic;

namespace Android.Media
{
    /// <summary>Plays a sound file: from Start until Stop it is among the sounds the host reports as playing.</summary>
    public class MediaPlayer : Java.Lang.Object
    {
        public string DataSource { get; private set; }
        public bool IsPlaying { get; private set; }

        /// <summary>Raised when the sound has played to its end.</summary>
        public event EventHandler Completion;

        public void SetDataSource(string _path)
        {
            DataSource = _path;
        }
        public void Prepare() { }
        /// <summary>What the speaker plays now (AndroidHost.Sounds).</summary>
        internal static readonly List<MediaPlayer> playing = new List<MediaPlayer>();

        public void Start()
        {
            IsPlaying = true;
            playing.Add(this);
        }

        public void Stop()
        {
            IsPlaying = false;
            playing.Remove(this);
        }

        public void Release()
        {
            Stop();
        }
    }
}
