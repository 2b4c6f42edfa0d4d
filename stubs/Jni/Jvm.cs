// Stands in for the native part of Xamarin's runtime (libmonodroid / Java.Interop's JniEnvironment): starts
// the machine's JVM in this process through the JNI invocation API, with jsoup on the class path, and
// calls the JNI function table for the managed stand-ins.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Java.Interop;

namespace Android.Runtime {
	internal static unsafe class Jni {
		const int Version = 0x00010008;
		public const string JsoupJar = "/usr/share/java/jsoup.jar";
		/// <summary>
		/// Starts a JVM in this process the first time Jni is used, with jsoup's jar as the whole
		/// class path; an Android app instead runs inside a VM the system has already started.
		/// </summary>
		static readonly IntPtr vm = CreateVM ();
		[ThreadStatic] static IntPtr env;

		[StructLayout (LayoutKind.Sequential)] struct Option { public IntPtr OptionString, ExtraInfo; }
		[StructLayout (LayoutKind.Sequential)] struct InitArgs { public int Version, NOptions; public Option* Options; public byte IgnoreUnrecognized; }
		[StructLayout (LayoutKind.Sequential)] struct NativeMethod { public IntPtr Name, Signature, Fn; }

		static string LibJvm ()
		{
			var home = Environment.GetEnvironmentVariable ("JAVA_HOME");
			if (string.IsNullOrEmpty (home)) {
				foreach (var dir in (Environment.GetEnvironmentVariable ("PATH") ?? "").Split (':')) {
					var java = Path.Combine (dir, "java");
					if (!File.Exists (java))
						continue;
					java = File.ResolveLinkTarget (java, true)?.FullName ?? java;
					home = Path.GetDirectoryName (Path.GetDirectoryName (java));
					break;
				}
			}
			var lib = Path.Combine (home ?? "", "lib", "server", "libjvm.so");
			if (!File.Exists (lib))
				throw new DllNotFoundException ("libjvm.so not found: set JAVA_HOME or put a JDK's java on PATH");
			return lib;
		}

		static IntPtr CreateVM ()
		{
			var create = (delegate* unmanaged<IntPtr*, IntPtr*, InitArgs*, int>) NativeLibrary.GetExport (NativeLibrary.Load (LibJvm ()), "JNI_CreateJavaVM");
			var options = stackalloc Option [2];
			options [0].OptionString = Marshal.StringToCoTaskMemUTF8 ("-Djava.class.path=" + JsoupJar);
			options [1].OptionString = Marshal.StringToCoTaskMemUTF8 ("-Xrs");
			var args = new InitArgs { Version = Version, NOptions = 2, Options = options };
			IntPtr jvm, e;
			int rc = create (&jvm, &e, &args);
			if (rc != 0)
				throw new InvalidOperationException ("JNI_CreateJavaVM failed: " + rc);
			env = e;
			DefineHandler ();
			return jvm;
		}

		public static IntPtr Env {
			get {
				if (env != IntPtr.Zero)
					return env;
				IntPtr e, v = vm;
				var fns = *(IntPtr**) v;
				if (((delegate* unmanaged<IntPtr, IntPtr*, int, int>) fns [6]) (v, &e, Version) != 0)
					((delegate* unmanaged<IntPtr, IntPtr*, IntPtr, int>) fns [7]) (v, &e, IntPtr.Zero);
				return env = e;
			}
		}

		public static IntPtr Fn (int index) => (*(IntPtr**) Env) [index];

		// Raises a pending Java exception as its managed wrapper (Java.Lang.Throwable or the binding's subclass).
		public static void Check ()
		{
			var e = Env;
			var ex = ((delegate* unmanaged<IntPtr, IntPtr>) Fn (15)) (e);
			if (ex == IntPtr.Zero)
				return;
			((delegate* unmanaged<IntPtr, void>) Fn (17)) (e);
			throw (Exception) Java.Lang.Object.GetObject (ex, JniHandleOwnership.TransferLocalRef, typeof (Java.Lang.Throwable));
		}

		public static IntPtr FindClass (string name)
		{
			IntPtr r;
			fixed (byte* n = Utf8 (name))
				r = ((delegate* unmanaged<IntPtr, byte*, IntPtr>) Fn (6)) (Env, n);
			Check ();
			return r;
		}

		static byte[] Utf8 (string s) => System.Text.Encoding.UTF8.GetBytes (s + "\0");

		public static IntPtr MethodID (IntPtr cls, string name, string sig, bool isStatic)
		{
			IntPtr r;
			fixed (byte* n = Utf8 (name), s = Utf8 (sig))
				r = ((delegate* unmanaged<IntPtr, IntPtr, byte*, byte*, IntPtr>) Fn (isStatic ? 113 : 33)) (Env, cls, n, s);
			Check ();
			return r;
		}

		public static IntPtr StaticFieldID (IntPtr cls, string name, string sig)
		{
			IntPtr r;
			fixed (byte* n = Utf8 (name), s = Utf8 (sig))
				r = ((delegate* unmanaged<IntPtr, IntPtr, byte*, byte*, IntPtr>) Fn (144)) (Env, cls, n, s);
			Check ();
			return r;
		}

		public static IntPtr Ref (int index, IntPtr obj) => obj == IntPtr.Zero ? IntPtr.Zero : ((delegate* unmanaged<IntPtr, IntPtr, IntPtr>) Fn (index)) (Env, obj);
		public static IntPtr NewGlobalRef (IntPtr obj) => Ref (21, obj);
		public static IntPtr NewLocalRef (IntPtr obj) => Ref (25, obj);
		public static IntPtr GetObjectClass (IntPtr obj) => Ref (31, obj);
		public static IntPtr GetSuperclass (IntPtr cls) => Ref (10, cls);
		public static void DeleteGlobalRef (IntPtr obj) { if (obj != IntPtr.Zero) ((delegate* unmanaged<IntPtr, IntPtr, void>) Fn (22)) (Env, obj); }
		public static bool IsSameObject (IntPtr a, IntPtr b) => ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, byte>) Fn (24)) (Env, a, b) != 0;
		public static void DeleteLocalRef (IntPtr obj) { if (obj != IntPtr.Zero) ((delegate* unmanaged<IntPtr, IntPtr, void>) Fn (23)) (Env, obj); }
		public static bool IsInstanceOf (IntPtr obj, IntPtr cls) => ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, byte>) Fn (32)) (Env, obj, cls) != 0;

		// Calls a Java method: kind 0 object, 1 boolean, 3 char, 5 int, 9 void (JNI's Call<Type>MethodA order);
		// clazz set for a nonvirtual call; obj zero for a static call on clazz.
		public static long Call (int kind, IntPtr obj, IntPtr clazz, IntPtr mid, JniArgumentValue* args)
		{
			var e = Env;
			long r = 0;
			if (obj == IntPtr.Zero) {
				var f = Fn (116 + 3 * kind);
				switch (kind) {
				case 0: r = (long) ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, JniArgumentValue*, IntPtr>) f) (e, clazz, mid, args); break;
				case 1: r = ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, JniArgumentValue*, byte>) f) (e, clazz, mid, args); break;
				case 3: r = ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, JniArgumentValue*, ushort>) f) (e, clazz, mid, args); break;
				case 5: r = ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, JniArgumentValue*, int>) f) (e, clazz, mid, args); break;
				default: ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, JniArgumentValue*, void>) f) (e, clazz, mid, args); break;
				}
			} else if (clazz == IntPtr.Zero) {
				var f = Fn (36 + 3 * kind);
				switch (kind) {
				case 0: r = (long) ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, JniArgumentValue*, IntPtr>) f) (e, obj, mid, args); break;
				case 1: r = ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, JniArgumentValue*, byte>) f) (e, obj, mid, args); break;
				case 3: r = ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, JniArgumentValue*, ushort>) f) (e, obj, mid, args); break;
				case 5: r = ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, JniArgumentValue*, int>) f) (e, obj, mid, args); break;
				default: ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, JniArgumentValue*, void>) f) (e, obj, mid, args); break;
				}
			} else {
				var f = Fn (66 + 3 * kind);
				switch (kind) {
				case 0: r = (long) ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, IntPtr, JniArgumentValue*, IntPtr>) f) (e, obj, clazz, mid, args); break;
				case 1: r = ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, IntPtr, JniArgumentValue*, byte>) f) (e, obj, clazz, mid, args); break;
				default: ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, IntPtr, JniArgumentValue*, void>) f) (e, obj, clazz, mid, args); break;
				}
			}
			Check ();
			return r;
		}

		// Calls a method by name on an object (or a static one on a class), for the stand-ins' own needs; kind as in Call.
		public static IntPtr CallObject (IntPtr obj, string name, string sig, params JniArgumentValue[] args) => (IntPtr) CallMethod (0, obj, name, sig, args);

		public static long CallMethod (int kind, IntPtr obj, string name, string sig, params JniArgumentValue[] args)
		{
			var cls = GetObjectClass (obj);
			try {
				fixed (JniArgumentValue* a = args)
					return Call (kind, obj, IntPtr.Zero, MethodID (cls, name, sig, false), a);
			} finally { DeleteLocalRef (cls); }
		}

		public static IntPtr CallStatic (string cls, string name, string sig, params JniArgumentValue[] args)
		{
			var c = FindClass (cls);
			try {
				fixed (JniArgumentValue* a = args)
					return (IntPtr) Call (0, IntPtr.Zero, c, MethodID (c, name, sig, true), a);
			} finally { DeleteLocalRef (c); }
		}

		public static string ClassName (IntPtr cls) => JNIEnv.GetString (CallObject (cls, "getName", "()Ljava/lang/String;"), JniHandleOwnership.TransferLocalRef).Replace ('.', '/');

		static IntPtr handlerClass;

		// Defines NativeInvocationHandler (compiled by javac at build time) in the system class loader, so
		// that FindClass inside its native method still sees jsoup, and registers that native method.
		static void DefineHandler ()
		{
			using var s = typeof (Jni).Assembly.GetManifestResourceStream ("NativeInvocationHandler.class");
			var bytes = new byte [s.Length];
			s.ReadExactly (bytes);
			var loader = CallStatic ("java/lang/ClassLoader", "getSystemClassLoader", "()Ljava/lang/ClassLoader;");
			IntPtr cls;
			fixed (byte* n = Utf8 ("NativeInvocationHandler"), b = bytes)
				cls = ((delegate* unmanaged<IntPtr, byte*, IntPtr, byte*, int, IntPtr>) Fn (5)) (Env, n, loader, b, bytes.Length);
			Check ();
			handlerClass = NewGlobalRef (cls);
			fixed (byte* n = Utf8 ("invoke"), sig = Utf8 ("(Ljava/lang/Object;Ljava/lang/reflect/Method;[Ljava/lang/Object;)Ljava/lang/Object;")) {
				var m = new NativeMethod { Name = (IntPtr) n, Signature = (IntPtr) sig, Fn = (IntPtr) (delegate* unmanaged<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) &Java.Lang.Object.Invoke };
				((delegate* unmanaged<IntPtr, IntPtr, NativeMethod*, int, int>) Fn (215)) (Env, cls, &m, 1);
			}
			Check ();
		}

		// A java.lang.reflect.Proxy implementing the given interfaces, whose calls reach the C# object `id`.
		public static IntPtr NewProxy (string[] interfaces, long id)
		{
			var e = Env;
			var classCls = FindClass ("java/lang/Class");
			var array = ((delegate* unmanaged<IntPtr, int, IntPtr, IntPtr, IntPtr>) Fn (172)) (e, interfaces.Length, classCls, IntPtr.Zero);
			for (int i = 0; i < interfaces.Length; i++) {
				var c = FindClass (interfaces [i]);
				((delegate* unmanaged<IntPtr, IntPtr, int, IntPtr, void>) Fn (174)) (e, array, i, c);
				DeleteLocalRef (c);
			}
			var args = stackalloc JniArgumentValue [1];
			args [0] = new JniArgumentValue (id);
			var handler = ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, JniArgumentValue*, IntPtr>) Fn (30)) (e, handlerClass, MethodID (handlerClass, "<init>", "(J)V", false), args);
			Check ();
			var loader = CallStatic ("java/lang/ClassLoader", "getSystemClassLoader", "()Ljava/lang/ClassLoader;");
			var proxy = CallStatic ("java/lang/reflect/Proxy", "newProxyInstance", "(Ljava/lang/ClassLoader;[Ljava/lang/Class;Ljava/lang/reflect/InvocationHandler;)Ljava/lang/Object;",
				new JniArgumentValue (loader), new JniArgumentValue (array), new JniArgumentValue (handler));
			DeleteLocalRef (loader); DeleteLocalRef (handler); DeleteLocalRef (array); DeleteLocalRef (classCls);
			return proxy;
		}

		public static long HandlerId (IntPtr handler)
		{
			IntPtr fid;
			fixed (byte* n = Utf8 ("id"), s = Utf8 ("J"))
				fid = ((delegate* unmanaged<IntPtr, IntPtr, byte*, byte*, IntPtr>) Fn (94)) (Env, handlerClass, n, s);
			return ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, long>) Fn (101)) (Env, handler, fid);
		}

		public static void ThrowNew (string cls, string message)
		{
			var c = FindClass (cls);
			fixed (byte* m = Utf8 (message))
				((delegate* unmanaged<IntPtr, IntPtr, byte*, int>) Fn (14)) (Env, c, m);
			DeleteLocalRef (c);
		}

		public static void Throw (IntPtr throwable) => ((delegate* unmanaged<IntPtr, IntPtr, int>) Fn (13)) (Env, throwable);
	}
}
