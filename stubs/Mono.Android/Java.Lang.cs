// Stands in for Xamarin.Android's Mono.Android (Java.Lang, Java.IO); there is no Android here.
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>Base of every Java-side object; carries the string conversions used for View.Tag.</summary>
    public class Object
    {
        public Object()
        {
        }

        public static implicit operator Object(string _value)
        {
            return _value == null ? null : new String(_value);
        }

        public static explicit operator string(Object _value)
        {
            return _value?.ToString();
        }
    }

    public interface ICharSequence
    {
    }

    public sealed class String : Object, ICharSequence
    {
        private readonly string value;

        public String(string _value)
        {
            value = _value ?? "";
        }

        public override string ToString()
        {
            return value;
        }

        public override bool Equals(object _other)
        {
            return _other is String s && s.value == value;
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }
    }

    public interface IRunnable
    {
        void Run();
    }

    public class Runnable : Object, IRunnable
    {
        private readonly Action action;

        public Runnable(Action _action)
        {
            action = _action;
        }

        public virtual void Run()
        {
            action?.Invoke();
        }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string _path)
        {
            Path = _path;
        }

        public string Path { get; }

        public string AbsolutePath
        {
            get
            {
                return System.IO.Path.GetFullPath(Path);
            }
        }

        public override string ToString()
        {
            return Path;
        }
    }
}
