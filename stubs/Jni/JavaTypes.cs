// Stands in for the Mono.Android Java.* types the binding names (java.lang Enum, Character, Cloneable,
// Appendable, Iterable; java.io File, Reader, BufferedInputStream; java.util ArrayList, Map.Entry;
// java.nio ByteBuffer; java.net URL): peers of their Java classes, with no members of their own.
using System;
using Android.Runtime;

namespace Java.Lang {
	/// <summary>
	/// These types only carry a handle; none declares the Java methods that Mono.Android's types of
	/// the same names expose.
	/// </summary>
	[Register ("java/lang/Cloneable", "", "")] public interface ICloneable : IJavaObject { }
	[Register ("java/lang/Appendable", "", "")] public interface IAppendable : IJavaObject { }
	[Register ("java/lang/Iterable", "", "")] public interface IIterable : IJavaObject { }

	[Register ("java/lang/Enum", DoNotGenerateAcw = true)]
	public abstract class Enum : Object {
		protected Enum (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	[Register ("java/lang/Character", DoNotGenerateAcw = true)]
	public sealed class Character : Object {
		public Character (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}
}

namespace Java.IO {
	[Register ("java/io/File", DoNotGenerateAcw = true)]
	public class File : Java.Lang.Object {
		public File (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	[Register ("java/io/Reader", DoNotGenerateAcw = true)]
	public abstract class Reader : Java.Lang.Object {
		protected Reader (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	/// <summary>
	/// Derives straight from Java.Lang.Object, whereas Mono.Android's BufferedInputStream derives
	/// from FilterInputStream.
	/// </summary>
	[Register ("java/io/BufferedInputStream", DoNotGenerateAcw = true)]
	public class BufferedInputStream : Java.Lang.Object {
		public BufferedInputStream (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}
}

namespace Java.Util {
	[Register ("java/util/Map$Entry", "", "")] public interface IMapEntry : IJavaObject { }

	[Register ("java/util/ArrayList", DoNotGenerateAcw = true)]
	public class ArrayList : Java.Lang.Object, Java.Lang.IIterable {
		public ArrayList (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}
}

namespace Java.Nio {
	[Register ("java/nio/ByteBuffer", DoNotGenerateAcw = true)]
	public abstract class ByteBuffer : Java.Lang.Object {
		protected ByteBuffer (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}
}

namespace Java.Net {
	[Register ("java/net/URL", DoNotGenerateAcw = true)]
	public sealed class URL : Java.Lang.Object {
		public URL (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}
}
