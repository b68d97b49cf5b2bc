// Stands in for Mono.Android's Android.Provider.MediaStore, Android.OS.Environment and Android.Media.MediaRecorder, and
// for the phone's camera app, gallery and microphone; there is no Android here. The camera and the microphone hand back
// the files the device shell gives (AndroidHost.SetCameraPicture, SetMicrophoneSound); the gallery is a folder of the
// device's data folder. The camera as a code scanner sees it hands back the text of the code put before it
// (AndroidHost.Scan).
using System;
using System.IO;
using Android.App;
using Android.Content;

namespace Android.Provider
{
    /// <summary>The media store's camera intent: the host hands an image-capture intent to Capture, which plays the camera app.</summary>
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";
        internal static string picture;

        /// <summary>The camera app: writes the picture it was given into the intent's output file and answers Ok, or is cancelled without one.</summary>
        internal static bool Capture(Intent _intent, Activity _caller, int _requestCode)
        {
            if (_intent.Action != ActionImageCapture)
                return false;
            string output = (_intent.GetParcelableExtra(ExtraOutput) as Android.Net.Uri)?.Path;
            bool taken = picture != null && output != null;
            if (taken)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(output));
                File.Copy(picture, output, true);
                File.SetLastWriteTimeUtc(output, DateTime.UtcNow);
            }
            if (_caller != null && _requestCode >= 0)
                AndroidHost.Post(() => _caller.OnActivityResult(_requestCode, taken ? Result.Ok : Result.Canceled, null), 0);
            return true;
        }
    }
}

namespace Android.OS
{
    /// <summary>The phone's shared storage: its public folders lie in the device's data folder.</summary>
    public static class Environment
    {
        public const string DirectoryPictures = "Pictures";

        /// <summary>The shared folder of that type: a folder of the device's data folder.</summary>
        public static Java.IO.File GetExternalStoragePublicDirectory(string _type)
        {
            return new Java.IO.File(Path.Combine(AndroidHost.DataDir, _type));
        }
    }
}

namespace Android.Media
{
    /// <summary>Where a recording's sound comes from; set by the app, not acted on.</summary>
    public enum AudioSource
    {
        Mic = 1
    }

    /// <summary>The file format a recording is written in; set by the app, not acted on.</summary>
    public enum OutputFormat
    {
        Mpeg4 = 2
    }

    /// <summary>The codec a recording is encoded with; set by the app, not acted on.</summary>
    public enum AudioEncoder
    {
        Aac = 3
    }

    /// <summary>Records what the microphone hears (the sound file the device was given) into the output file.</summary>
    public class MediaRecorder : Java.Lang.Object
    {
        internal static string sound;
        private string output, heard;

        public void SetAudioSource(AudioSource _source) { }
        public void SetOutputFormat(OutputFormat _format) { }
        public void SetAudioEncoder(AudioEncoder _encoder) { }
        public void SetOutputFile(string _path)
        {
            output = _path;
        }
        public void Prepare() { }

        /// <summary>Fails without a microphone, as Android's start does.</summary>
        public void Start()
        {
            heard = sound ?? throw new InvalidOperationException("start failed: no microphone");
        }

        public void Stop()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(output));
            File.Copy(heard, output, true);
        }

        public void Release() { }
    }
}

namespace Android.Hardware
{
    /// <summary>The camera opened to read codes: gives the listener the text of each code held before it; the torch is a state.</summary>
    public sealed class CodeScanner : Java.Lang.Object
    {
        private static CodeScanner open;
        private readonly Action<string> onCode;

        private CodeScanner(Action<string> _onCode)
        {
            onCode = _onCode;
        }

        public bool Torch { get; set; }

        public static CodeScanner Open(Action<string> _onCode)
        {
            return open = new CodeScanner(_onCode);
        }

        public void Release()
        {
            if (open == this)
                open = null;
        }

        internal static void Scan(string _text)
        {
            (open ?? throw new InvalidOperationException("no scanner is open")).onCode(_text);
        }
    }
}
