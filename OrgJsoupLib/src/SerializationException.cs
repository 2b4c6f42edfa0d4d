/*
 * Managed peer for the Java exception class org/jsoup/SerializationException, a RuntimeException
 * subclass, so managed code can create one or receive one thrown from Java. Each public
 * constructor passes a zero handle to the base class and returns at once if a Java object is
 * already attached. Otherwise it creates the Java object through the constructor signature that
 * matches its arguments, binds the new reference with SetHandle and then completes creation. The
 * internal constructor instead wraps a Java reference that already exists.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Org.JsoupLib {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup']/class[@name='SerializationException']"
	[global::Android.Runtime.Register ("org/jsoup/SerializationException", DoNotGenerateAcw=true)]
	public sealed class SerializationException : global::Java.Lang.RuntimeException {
		/// <summary>
		/// new hides the base exception's class_ref, so this type reports its own Java class
		/// handle.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Points the interop runtime at this class's own member table instead of the base
		/// RuntimeException's.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Used when a Java object of this class already exists, for example when an exception
		/// arrives from Java and needs a managed peer.
		/// </summary>
		internal SerializationException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Member table for org/jsoup/SerializationException, through which every constructor below
		/// is resolved by its signature string.
		/// </summary>
		internal new static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/SerializationException", typeof (SerializationException));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup']/class[@name='SerializationException']/constructor[@name='SerializationException' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe SerializationException () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already attached to this peer, so a second
			// one must not be created.
			if (Handle != IntPtr.Zero)
				return;

			{
				// Creation takes three ordered steps: StartCreateInstance yields the Java
				// reference, SetHandle binds it to this peer and takes over the local reference,
				// and FinishCreateInstance completes construction with the same signature and
				// arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);

				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup']/class[@name='SerializationException']/constructor[@name='SerializationException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe SerializationException (string message) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// The message becomes a local reference owned by this constructor and is released in
			// the finally block even if creation throws.
			IntPtr native_message = global::Android.Runtime.JNIEnv.NewString (message);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_message);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup']/class[@name='SerializationException']/constructor[@name='SerializationException' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Throwable']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
		public unsafe SerializationException (string message, global::Java.Lang.Throwable cause) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_message = global::Android.Runtime.JNIEnv.NewString (message);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_message);
				// A null cause is passed to Java as null. A non-null cause is passed by its
				// existing handle, so nothing is freed for it.
				__args [1] = new JniArgumentValue ((cause == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cause).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/Throwable;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/Throwable;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup']/class[@name='SerializationException']/constructor[@name='SerializationException' and count(parameter)=1 and parameter[1][@type='java.lang.Throwable']]"
		[Register (".ctor", "(Ljava/lang/Throwable;)V", "")]
		public unsafe SerializationException (global::Java.Lang.Throwable cause) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// No string argument is involved, so there is no local reference to free and no
			// try/finally.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((cause == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cause).Handle);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/Throwable;)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/Throwable;)V", this, __args);
		}

	}
}
#pragma warning restore 1591
