// Stands in for Mono.Android's Android.Runtime.JNIEnv: strings, references and arrays through the JNI of
// the JVM the bridge started (see Jvm.cs).
using System;
using System.Runtime.InteropServices;

namespace Android.Runtime {
	public static unsafe class JNIEnv {
		public static IntPtr NewString (string text)
		{
			if (text == null)
				return IntPtr.Zero;
			fixed (char* c = text)
				return ((delegate* unmanaged<IntPtr, char*, int, IntPtr>) Jni.Fn (163)) (Jni.Env, c, text.Length);
		}

		public static string GetString (IntPtr value, JniHandleOwnership transfer)
		{
			if (value == IntPtr.Zero)
				return null;
			var e = Jni.Env;
			int len = ((delegate* unmanaged<IntPtr, IntPtr, int>) Jni.Fn (164)) (e, value);
			var chars = ((delegate* unmanaged<IntPtr, IntPtr, byte*, char*>) Jni.Fn (165)) (e, value, null);
			var s = new string (chars, 0, len);
			((delegate* unmanaged<IntPtr, IntPtr, char*, void>) Jni.Fn (166)) (e, value, chars);
			Dispose (value, transfer);
			return s;
		}

		internal static void Dispose (IntPtr handle, JniHandleOwnership transfer)
		{
			if (transfer == JniHandleOwnership.TransferLocalRef)
				Jni.DeleteLocalRef (handle);
			else if (transfer == JniHandleOwnership.TransferGlobalRef)
				Jni.DeleteGlobalRef (handle);
		}

		public static void DeleteLocalRef (IntPtr handle) => Jni.DeleteLocalRef (handle);

		public static IntPtr ToLocalJniHandle (IJavaObject value) => value == null ? IntPtr.Zero : Jni.NewLocalRef (value.Handle);

		// Index of the element type in JNI's primitive array functions (boolean, byte, char, short, int, long,
		// float, double), or -1 for an object array.
		static int Kind (Type t) => Array.IndexOf (new [] { typeof (bool), typeof (sbyte), typeof (char), typeof (short), typeof (int), typeof (long), typeof (float), typeof (double) }, t == typeof (byte) ? typeof (sbyte) : t);

		static void Region (int function, IntPtr array, Array values)
		{
			var h = GCHandle.Alloc (values, GCHandleType.Pinned);
			try {
				((delegate* unmanaged<IntPtr, IntPtr, int, int, void*, void>) Jni.Fn (function)) (Jni.Env, array, 0, values.Length, (void*) h.AddrOfPinnedObject ());
			} finally { h.Free (); }
			Jni.Check ();
		}

		public static IntPtr NewArray<T> (T[] array)
		{
			if (array == null)
				return IntPtr.Zero;
			int k = Kind (typeof (T));
			IntPtr r;
			if (k >= 0) {
				r = ((delegate* unmanaged<IntPtr, int, IntPtr>) Jni.Fn (175 + k)) (Jni.Env, array.Length);
				Region (207 + k, r, array);
				return r;
			}
			var cls = Jni.FindClass (typeof (T) == typeof (string) ? "java/lang/String" : Java.Lang.Object.JniName (typeof (T)) ?? "java/lang/Object");
			r = ((delegate* unmanaged<IntPtr, int, IntPtr, IntPtr, IntPtr>) Jni.Fn (172)) (Jni.Env, array.Length, cls, IntPtr.Zero);
			Jni.DeleteLocalRef (cls);
			CopyArray (array, r);
			return r;
		}

		public static void CopyArray<T> (T[] src, IntPtr dest)
		{
			int k = Kind (typeof (T));
			if (k >= 0) {
				Region (207 + k, dest, src);
				return;
			}
			for (int i = 0; i < src.Length; i++) {
				object v = src [i];
				var h = v is string s ? NewString (s) : ToLocalJniHandle ((IJavaObject) v);
				((delegate* unmanaged<IntPtr, IntPtr, int, IntPtr, void>) Jni.Fn (174)) (Jni.Env, dest, i, h);
				Jni.DeleteLocalRef (h);
			}
		}

		public static void CopyArray<T> (IntPtr src, T[] dest)
		{
			var a = GetArray (src, JniHandleOwnership.DoNotTransfer, typeof (T));
			Array.Copy (a, dest, Math.Min (a.Length, dest.Length));
		}

		public static Array GetArray (IntPtr array, JniHandleOwnership transfer, Type elementType)
		{
			if (array == IntPtr.Zero)
				return null;
			int len = ((delegate* unmanaged<IntPtr, IntPtr, int>) Jni.Fn (171)) (Jni.Env, array);
			var r = Array.CreateInstance (elementType, len);
			int k = Kind (elementType);
			if (k >= 0)
				Region (199 + k, array, r);
			else
				for (int i = 0; i < len; i++) {
					var e = ((delegate* unmanaged<IntPtr, IntPtr, int, IntPtr>) Jni.Fn (173)) (Jni.Env, array, i);
					r.SetValue (elementType == typeof (string) ? GetString (e, JniHandleOwnership.TransferLocalRef) : Java.Lang.Object.GetObject (e, JniHandleOwnership.TransferLocalRef, elementType), i);
				}
			Dispose (array, transfer);
			return r;
		}
	}
}
