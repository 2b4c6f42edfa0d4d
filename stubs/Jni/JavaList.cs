// Stands in for Mono.Android's JavaList<T>, JavaCollection<T>, InputStreamAdapter and InputStreamInvoker: Java
// lists come over as managed lists (copied through toArray) and Java streams as MemoryStreams (readAllBytes);
// managed collections and streams go over as java.util.ArrayList and java.io.ByteArrayInputStream.
using System;
using System.Collections.Generic;
using System.IO;
using Java.Interop;

namespace Android.Runtime {
	public static class JavaList<T> {
		public static IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			// Copies the Java list into a new List<T>, so later changes on either side go unseen,
			// unlike Mono.Android, whose JavaList<T> wraps the list.
			var array = Jni.CallObject (handle, "toArray", "()[Ljava/lang/Object;");
			JNIEnv.Dispose (handle, transfer);
			return new List<T> ((T[]) JNIEnv.GetArray (array, JniHandleOwnership.TransferLocalRef, typeof (T)));
		}

		public static IntPtr ToLocalJniHandle (IList<T> items) => JavaCollection<T>.ToLocalJniHandle (items);
	}

	public static class JavaCollection<T> {
		static readonly JniPeerMembers arrayList = new JniPeerMembers ("java/util/ArrayList", typeof (object));

		public static unsafe IntPtr ToLocalJniHandle (ICollection<T> items)
		{
			if (items == null)
				return IntPtr.Zero;
			if (items is IJavaObject o)
				return Jni.NewLocalRef (o.Handle);
			var array = JNIEnv.NewArray (new List<T> (items).ToArray ());
			var list = Jni.CallStatic ("java/util/Arrays", "asList", "([Ljava/lang/Object;)Ljava/util/List;", new JniArgumentValue (array));
			var args = stackalloc JniArgumentValue [1];
			args [0] = new JniArgumentValue (list);
			var r = arrayList.InstanceMethods.StartCreateInstance ("(Ljava/util/Collection;)V", null, args).Handle;
			Jni.DeleteLocalRef (list);
			Jni.DeleteLocalRef (array);
			return r;
		}
	}

	public static class InputStreamAdapter {
		public static unsafe IntPtr ToLocalJniHandle (Stream stream)
		{
			if (stream == null)
				return IntPtr.Zero;
			var bytes = new MemoryStream ();
			// Reads the whole stream at once; Mono.Android's adapter reads it as Java asks.
			stream.CopyTo (bytes);
			var array = JNIEnv.NewArray (bytes.ToArray ());
			var args = stackalloc JniArgumentValue [1];
			args [0] = new JniArgumentValue (array);
			var r = new JniPeerMembers ("java/io/ByteArrayInputStream", typeof (object)).InstanceMethods.StartCreateInstance ("([B)V", null, args).Handle;
			Jni.DeleteLocalRef (array);
			return r;
		}
	}

	public static class InputStreamInvoker {
		public static Stream FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			var bytes = Jni.CallObject (handle, "readAllBytes", "()[B");
			JNIEnv.Dispose (handle, transfer);
			return new MemoryStream ((byte[]) JNIEnv.GetArray (bytes, JniHandleOwnership.TransferLocalRef, typeof (byte)));
		}
	}
}
