// Stand-in for the Java.* types the app calls (Java.Lang.Object conversions, String/ICharSequence,
// Class, the exceptions, Java.IO.File, Java.Util.Jar.Attributes) and Android.Net.Uri.
using System;

namespace Java.Lang
{
    public partial class Object
    {
        /// <summary>A boxed value (Xamarin's conversions between .NET values and Java.Lang.Object).</summary>
        internal object Value;

        public static implicit operator Object(int value) => new Object { Value = value };
        public static implicit operator Object(long value) => new Object { Value = value };
        public static implicit operator Object(bool value) => new Object { Value = value };
        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static explicit operator int(Object value) => Convert.ToInt32(value.Value);
        public static explicit operator long(Object value) => Convert.ToInt64(value.Value);
        public static explicit operator bool(Object value) => (bool)value.Value;
        public static explicit operator string(Object value) => value?.ToString();

        public override string ToString() => Value?.ToString() ?? base.ToString();

        public T JavaCast<T>() where T : class => this as T;
    }

    public interface ICharSequence { }

    public sealed class String : Object, ICharSequence
    {
        public String(string value) { Value = value; }
    }

    public sealed class Class : Object
    {
        private Class(Type type) { Value = type; }
        public static Class FromType(Type type) => new Class(type);
    }

    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception inner) : base(message, inner) { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message) { }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message) { }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { Path = path; }
        public File(File dir, string name) { Path = System.IO.Path.Combine(dir.Path, name); }
        public string Path { get; }
        /// <summary>
        /// GetFullPath also folds "." and ".." segments, where java.io.File.getAbsolutePath keeps
        /// them and only getCanonicalPath resolves them.
        /// </summary>
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public string Name => System.IO.Path.GetFileName(Path);
        public bool Exists() => System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);
        /// <summary>
        /// An empty directory is not deleted and gives false here, unlike java.io.File.delete,
        /// which removes it.
        /// </summary>
        public bool Delete() { if (!System.IO.File.Exists(Path)) return false; System.IO.File.Delete(Path); return true; }
        public long Length() => System.IO.File.Exists(Path) ? new System.IO.FileInfo(Path).Length : 0;
        public override string ToString() => Path;
    }
}

namespace Java.Util.Jar
{
    public class Attributes : Java.Lang.Object { }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        private readonly string text;
        private Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        /// <summary>
        /// The path goes into the text as it is, so a space stays a space, where Android's
        /// Uri.fromFile percent-encodes it (%20).
        /// </summary>
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);
        public string Scheme => text.Contains(':') ? text.Substring(0, text.IndexOf(':')) : null;
        public override string ToString() => text;
    }
}
