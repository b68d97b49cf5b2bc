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

    /// <summary>Java's character sequence: a text a view shows, a Java string or a formatted text.</summary>
    public interface ICharSequence
    {
    }

    /// <summary>A Java string holding a .NET one; a view's Tag set from a string holds one.</summary>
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

    /// <summary>Work to run, as Java's Runnable.</summary>
    public interface IRunnable
    {
        void Run();
    }

    /// <summary>Runs the action it was given, e.g. at the end of a view animation.</summary>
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
    /// <summary>A file path, as Java's File; its absolute path is the full one.</summary>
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
