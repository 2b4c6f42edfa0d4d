/*
 * Managed peer for the Java class org/jsoup/UncheckedIOException, a RuntimeException that carries
 * an IOException. Managed code builds one from an IOException or from a message, using the same
 * sequence of starting creation, binding the handle and finishing creation. It reads the carried
 * exception back through IoException. Because IoException is virtual and registered with a handler
 * name, a Java call to ioException on a managed subclass is routed through GetIoExceptionHandler
 * and n_IoException to the managed override.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Org.JsoupLib {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup']/class[@name='UncheckedIOException']"
	[Register ("org/jsoup/UncheckedIOException", DoNotGenerateAcw=true)]
	public class UncheckedIOException : global::Java.Lang.RuntimeException {
		/// <summary>
		/// Handle of the Java class org/jsoup/UncheckedIOException, taken from the peer type in
		/// _members.
		/// </summary>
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
		/// Wraps an existing Java reference, with transfer deciding whether this peer takes over
		/// that reference.
		/// </summary>
		protected UncheckedIOException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Member table used by both constructors and by IoException to resolve their Java members
		/// by signature.
		/// </summary>
		internal new static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/UncheckedIOException", typeof (UncheckedIOException));


		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup']/class[@name='UncheckedIOException']/constructor[@name='UncheckedIOException' and count(parameter)=1 and parameter[1][@type='java.io.IOException']]"
		[Register (".ctor", "(Ljava/io/IOException;)V", "")]
		public unsafe UncheckedIOException (global::Java.IO.IOException cause) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java object is already attached, this peer is only wrapping it, so construction
			// stops here.
			if (Handle != IntPtr.Zero)
				return;

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null cause becomes a Java null in the single argument slot.
			__args [0] = new JniArgumentValue ((cause == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cause).Handle);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/io/IOException;)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Ljava/io/IOException;)V", this, __args);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup']/class[@name='UncheckedIOException']/constructor[@name='UncheckedIOException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe UncheckedIOException (string message) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same early return, for the constructor that takes a message.
			if (Handle != IntPtr.Zero)
				return;

			// The message's local reference is owned here and released in the finally block.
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

		/// <summary>
		/// Cached delegate for the Java-to-managed callback, created on first request and reused
		/// afterwards.
		/// </summary>
		static Delegate cb_ioException;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on IoException names this method as its handler, so the runtime
		/// can fetch the callback delegate when it binds ioException for a managed subclass.
		/// </summary>
		static Delegate GetIoExceptionHandler ()
		{
			if (cb_ioException == null)
				cb_ioException = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_IoException);
			return cb_ioException;
		}

		/// <summary>
		/// Java-side entry point. It finds the managed peer without taking ownership of
		/// native__this, calls IoException, which may be an override, and returns the result to
		/// Java as a new local reference.
		/// </summary>
		static IntPtr n_IoException (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.UncheckedIOException __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.UncheckedIOException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.IoException ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/class[@name='UncheckedIOException']/method[@name='ioException' and count(parameter)=0]"
		[Register ("ioException", "()Ljava/io/IOException;", "GetIoExceptionHandler")]
		public virtual unsafe global::Java.IO.IOException IoException ()
		{
			const string __id = "ioException.()Ljava/io/IOException;";
			// Virtual dispatch through JNI, so a Java override of ioException is used. The
			// returned local reference is then owned by the managed IOException wrapper.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Java.IO.IOException> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

	}
}
#pragma warning restore 1591
