/*
 * Gives .NET code access to static string helpers on a Java class. Each helper copies its input
 * into a Java string, calls the Java method, and copies the result back into a .NET string. The
 * local Java string made for the argument is deleted in a finally block, and the returned
 * reference is released by the conversion that reads it. The parameterless constructor only
 * creates a Java instance; the helpers are static and need none.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.internal']/class[@name='Normalizer']"
	[Register ("org/jsoup/internal/Normalizer", DoNotGenerateAcw=true)]
	public sealed class Normalizer : global::Java.Lang.Object {
		/// <summary>
		/// JNI lookup table for this Java class, shared by the constructor and the static helpers.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/internal/Normalizer", typeof (Normalizer));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object of this class without running a Java
		/// constructor.
		/// </summary>
		internal Normalizer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup.internal']/class[@name='Normalizer']/constructor[@name='Normalizer' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe Normalizer () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java object is already bound to this wrapper, so creating
			// a second one would replace it; the constructor stops here instead.
			if (Handle != IntPtr.Zero)
				return;


			const string __id = "()V";
			try {
				// Creation takes two steps: StartCreateInstance allocates the Java object for
				// GetType(), SetHandle binds it and takes over the local reference, and
				// FinishCreateInstance runs the ()V constructor. The arguments are null because
				// the signature has no parameters, which also leaves nothing for the finally block
				// to free.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.internal']/class[@name='Normalizer']/method[@name='lowerCase' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("lowerCase", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string? LowerCase (string? input)
		{
			const string __id = "lowerCase.(Ljava/lang/String;)Ljava/lang/String;";
			// The Java copy of input exists only for this call and is deleted in finally, even if
			// the Java method throws.
			var native_input = JNIEnv.NewString (input);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef makes GetString release the returned Java string after reading
				// it, so the .NET result holds no JNI reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_input);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.internal']/class[@name='Normalizer']/method[@name='normalize' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("normalize", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string? Normalize (string? input)
		{
			const string __id = "normalize.(Ljava/lang/String;)Ljava/lang/String;";
			// Same pattern as LowerCase; only the __id differs, so the name and signature alone
			// choose which Java method runs.
			var native_input = JNIEnv.NewString (input);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_input);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.internal']/class[@name='Normalizer']/method[@name='normalize' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[Register ("normalize", "(Ljava/lang/String;Z)Ljava/lang/String;", "")]
		public static unsafe string? Normalize (string? input, bool isStringLiteral)
		{
			const string __id = "normalize.(Ljava/lang/String;Z)Ljava/lang/String;";
			var native_input = JNIEnv.NewString (input);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_input);
				// The boolean goes in the second slot, matching the Z in the signature; the
				// two-argument __id selects this overload rather than the one-argument Normalize.
				__args [1] = new JniArgumentValue (isStringLiteral);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_input);
			}
		}

	}
}
