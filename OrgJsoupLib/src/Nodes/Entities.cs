/*
 * Exposes jsoup's Java entity helpers and its two nested enums to .NET by forwarding every call
 * through JNI. Each static method converts its .NET string arguments to Java local references. It
 * then invokes the Java static method, looked up in the shared _members cache by its
 * "name.signature" key, and converts the Java result back to a .NET value. The argument references
 * are freed in a finally block, so they are released even when the Java call throws. CoreCharset
 * and EscapeMode each keep their own member cache and read their constants from Java static fields
 * on every property access instead of storing them.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Nodes
{
	/// <summary>
	/// Binds this managed class to the Java class org/jsoup/nodes/Entities; DoNotGenerateAcw means
	/// no Android callable wrapper is made for it, so the Java class must already exist at run
	/// time.
	/// </summary>
	[global::Android.Runtime.Register("org/jsoup/nodes/Entities", DoNotGenerateAcw=true)]
	public class Entities : global::Java.Lang.Object
	{
		/// <summary>
		/// Resolves and caches JNI method and field IDs for the Java class; every call below passes
		/// a "name.signature" string that must match the Java declaration exactly, or the lookup
		/// fails when the call is made.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers("org/jsoup/nodes/Entities", typeof(Entities));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the base Java.Lang.Object peer code which Java
		/// class and managed type this wrapper stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether this wrapper takes over and
		/// later releases that reference or leaves it with the caller.
		/// </summary>
		protected Entities(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		[Register("codepointsForName", "(Ljava/lang/String;[I)I", "")]
		public static unsafe int CodepointsForName(string name, int[] codepoints)
		{
			IntPtr native_name = JNIEnv.NewString(name);
			// The managed array is copied into a new Java int array, so the Java method writes
			// into that copy and not into codepoints itself.
			IntPtr native_codepoints = JNIEnv.NewArray(codepoints);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue[2];
				__args[0] = new JniArgumentValue(native_name);
				__args[1] = new JniArgumentValue(native_codepoints);
				return _members.StaticMethods.InvokeInt32Method("codepointsForName.(Ljava/lang/String;[I)I", __args);
			} finally {
				JNIEnv.DeleteLocalRef(native_name);
				if (codepoints != null) {
					// Copies the Java array back so any values the Java method stored become
					// visible in the caller's array; the int result itself comes straight from the
					// Java return value.
					JNIEnv.CopyArray(native_codepoints, codepoints);
					JNIEnv.DeleteLocalRef(native_codepoints);
				}
				// Keeps the managed array reachable until the copy-back has finished.
				GC.KeepAlive(codepoints);
			}
		}

		[Register("escape", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string Escape(string @string)
		{
			IntPtr native_string = JNIEnv.NewString(@string);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue[1];
				__args[0] = new JniArgumentValue(native_string);
				JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod("escape.(Ljava/lang/String;)Ljava/lang/String;", __args);
				// TransferLocalRef hands the returned local reference to the conversion, which
				// releases it once the .NET string is built.
				return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef(native_string);
			}
		}

		[Register("escape", "(Ljava/lang/String;Lorg/jsoup/nodes/Document$OutputSettings;)Ljava/lang/String;", "")]
		public static unsafe string Escape(string @string, Document.OutputSettings @out)
		{
			IntPtr native_string = JNIEnv.NewString(@string);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue[2];
				__args[0] = new JniArgumentValue(native_string);
				// A null settings object reaches Java as a null reference; otherwise the wrapper's
				// existing handle is passed as is.
				__args[1] = new JniArgumentValue(@out == null ? IntPtr.Zero : @out.Handle);
				JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod("escape.(Ljava/lang/String;Lorg/jsoup/nodes/Document$OutputSettings;)Ljava/lang/String;", __args);
				return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef(native_string);
				// Keeps the settings wrapper, and so its Java handle, alive until the Java call
				// has returned.
				GC.KeepAlive(@out);
			}
		}

		[Register("getByName", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string GetByName(string name)
		{
			IntPtr native_name = JNIEnv.NewString(name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue[1];
				__args[0] = new JniArgumentValue(native_name);
				JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod("getByName.(Ljava/lang/String;)Ljava/lang/String;", __args);
				return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef(native_name);
			}
		}

		[Obsolete("deprecated")]
		[Register("getCharacterByName", "(Ljava/lang/String;)Ljava/lang/Character;", "")]
		public static unsafe global::Java.Lang.Character GetCharacterByName(string name)
		{
			IntPtr native_name = JNIEnv.NewString(name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue[1];
				__args[0] = new JniArgumentValue(native_name);
				JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod("getCharacterByName.(Ljava/lang/String;)Ljava/lang/Character;", __args);
				// GetObject wraps the returned reference as a Java.Lang.Character peer and takes
				// over the local reference.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Character>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef(native_name);
			}
		}

		[Register("isBaseNamedEntity", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsBaseNamedEntity(string name)
		{
			IntPtr native_name = JNIEnv.NewString(name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue[1];
				__args[0] = new JniArgumentValue(native_name);
				// The boolean comes back directly as a JNI value, so there is no result reference
				// to release.
				return _members.StaticMethods.InvokeBooleanMethod("isBaseNamedEntity.(Ljava/lang/String;)Z", __args);
			} finally {
				JNIEnv.DeleteLocalRef(native_name);
			}
		}

		[Register("isNamedEntity", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsNamedEntity(string name)
		{
			IntPtr native_name = JNIEnv.NewString(name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue[1];
				__args[0] = new JniArgumentValue(native_name);
				return _members.StaticMethods.InvokeBooleanMethod("isNamedEntity.(Ljava/lang/String;)Z", __args);
			} finally {
				JNIEnv.DeleteLocalRef(native_name);
			}
		}

		[Register("unescape", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string Unescape(string @string)
		{
			IntPtr native_string = JNIEnv.NewString(@string);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue[1];
				__args[0] = new JniArgumentValue(native_string);
				// Same conversion pattern as Escape(string), calling the Java unescape method
				// instead.
				JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod("unescape.(Ljava/lang/String;)Ljava/lang/String;", __args);
				return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef(native_string);
			}
		}

		/// <summary>
		/// Managed view of the Java enum Entities$CoreCharset; because it derives from
		/// Java.Lang.Enum, its values are Java objects reached through wrappers, not .NET enum
		/// constants.
		/// </summary>
		[global::Android.Runtime.Register("org/jsoup/nodes/Entities$CoreCharset", DoNotGenerateAcw=true)]
		public sealed class CoreCharset : global::Java.Lang.Enum
		{
			/// <summary>
			/// Separate member cache keyed to the nested Java class name, which uses '$' as JNI
			/// requires for inner classes.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers("org/jsoup/nodes/Entities$CoreCharset", typeof(CoreCharset));

			[Register("ascii")]
			public static CoreCharset Ascii {
				// Each get reads the Java static field again and wraps the returned reference,
				// taking over its local reference.
				get { return global::Java.Lang.Object.GetObject<CoreCharset>(_members.StaticFields.GetObjectValue("ascii.Lorg/jsoup/nodes/Entities$CoreCharset;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			[Register("fallback")]
			public static CoreCharset Fallback {
				get { return global::Java.Lang.Object.GetObject<CoreCharset>(_members.StaticFields.GetObjectValue("fallback.Lorg/jsoup/nodes/Entities$CoreCharset;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			[Register("utf")]
			public static CoreCharset Utf {
				get { return global::Java.Lang.Object.GetObject<CoreCharset>(_members.StaticFields.GetObjectValue("utf.Lorg/jsoup/nodes/Entities$CoreCharset;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so only this assembly can wrap a reference directly; other callers get
			/// instances through the static properties, ValueOf or Values.
			/// </summary>
			internal CoreCharset(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}

			/// <summary>
			/// The result is typed as Java.Lang.Enum, so callers must cast it to CoreCharset.
			/// </summary>
			[Register("valueOf", "(Ljava/lang/String;)Lorg/jsoup/nodes/Entities$CoreCharset;", "")]
			public static unsafe global::Java.Lang.Enum ValueOf(string name)
			{
				IntPtr native_name = JNIEnv.NewString(name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue[1];
					__args[0] = new JniArgumentValue(native_name);
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lorg/jsoup/nodes/Entities$CoreCharset;", __args);
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Enum>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef(native_name);
				}
			}

			[Register("values", "()[Lorg/jsoup/nodes/Entities$CoreCharset;", "")]
			public static unsafe CoreCharset[] Values()
			{
				// Passes null arguments because the Java method takes none; GetArray turns the
				// returned Java array into managed CoreCharset wrappers, and the cast is needed
				// because GetArray returns a plain Array.
				return (CoreCharset[])JNIEnv.GetArray(_members.StaticMethods.InvokeObjectMethod("values.()[Lorg/jsoup/nodes/Entities$CoreCharset;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof(CoreCharset));
			}
		}

		/// <summary>
		/// Wraps Entities$EscapeMode the same way as CoreCharset, but its ValueOf returns the
		/// concrete EscapeMode type, so callers need no cast.
		/// </summary>
		[global::Android.Runtime.Register("org/jsoup/nodes/Entities$EscapeMode", DoNotGenerateAcw=true)]
		public sealed class EscapeMode : global::Java.Lang.Enum
		{
			internal static readonly JniPeerMembers _members = new XAPeerMembers("org/jsoup/nodes/Entities$EscapeMode", typeof(EscapeMode));

			[Register("base")]
			public static EscapeMode Base {
				// Like the CoreCharset properties, each access reads the Java static field anew.
				get { return global::Java.Lang.Object.GetObject<EscapeMode>(_members.StaticFields.GetObjectValue("base.Lorg/jsoup/nodes/Entities$EscapeMode;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			[Register("extended")]
			public static EscapeMode Extended {
				get { return global::Java.Lang.Object.GetObject<EscapeMode>(_members.StaticFields.GetObjectValue("extended.Lorg/jsoup/nodes/Entities$EscapeMode;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			[Register("xhtml")]
			public static EscapeMode Xhtml {
				get { return global::Java.Lang.Object.GetObject<EscapeMode>(_members.StaticFields.GetObjectValue("xhtml.Lorg/jsoup/nodes/Entities$EscapeMode;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			internal EscapeMode(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}

			[Register("valueOf", "(Ljava/lang/String;)Lorg/jsoup/nodes/Entities$EscapeMode;", "")]
			public static unsafe EscapeMode ValueOf(string name)
			{
				IntPtr native_name = JNIEnv.NewString(name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue[1];
					__args[0] = new JniArgumentValue(native_name);
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lorg/jsoup/nodes/Entities$EscapeMode;", __args);
					return global::Java.Lang.Object.GetObject<EscapeMode>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef(native_name);
				}
			}

			[Register("values", "()[Lorg/jsoup/nodes/Entities$EscapeMode;", "")]
			public static unsafe EscapeMode[] Values()
			{
				// Same conversion as CoreCharset.Values, producing an EscapeMode array.
				return (EscapeMode[])JNIEnv.GetArray(_members.StaticMethods.InvokeObjectMethod("values.()[Lorg/jsoup/nodes/Entities$EscapeMode;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof(EscapeMode));
			}
		}
	}
}
