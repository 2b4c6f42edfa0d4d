// Stands in for Mono.Android's Java.Lang.Throwable (a managed exception that is also the peer of a Java
// throwable; its Message is the Java toString, class name and message) and the subclasses the binding
// derives from: Java.Lang.RuntimeException, Java.Lang.IllegalStateException, Java.IO.IOException.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang {
	[Register ("java/lang/Throwable", DoNotGenerateAcw = true)]
	public class Throwable : Exception, IJavaObject, IJavaPeerable {
		static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Throwable", typeof (Throwable));
		string message;

		public Throwable (IntPtr handle, JniHandleOwnership transfer) => SetHandle (handle, transfer);

		public IntPtr Handle { get; private set; }
		public JniObjectReference PeerReference => new JniObjectReference (Handle);
		public virtual JniPeerMembers JniPeerMembers => _members;
		protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;
		protected virtual Type ThresholdType => _members.ManagedPeerType;
		public override string Message => message ?? base.Message;

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			Handle = Object.Own (value, transfer);
			if (Handle != IntPtr.Zero)
				message = JNIEnv.GetString (Jni.CallObject (Handle, "toString", "()Ljava/lang/String;"), JniHandleOwnership.TransferLocalRef);
		}

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
			Jni.DeleteGlobalRef (Handle);
			Handle = IntPtr.Zero;
		}

		~Throwable () => Dispose (false);

		// The binding passes a throwable to Java as ((Java.Lang.Object) cause).Handle.
		public static explicit operator Object (Throwable value) => value == null ? null : new Object (value.Handle, JniHandleOwnership.DoNotTransfer);
	}

	[Register ("java/lang/RuntimeException", DoNotGenerateAcw = true)]
	public class RuntimeException : Throwable {
		public RuntimeException (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	[Register ("java/lang/IllegalStateException", DoNotGenerateAcw = true)]
	public class IllegalStateException : RuntimeException {
		public IllegalStateException (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}
}

namespace Java.IO {
	[Register ("java/io/IOException", DoNotGenerateAcw = true)]
	public class IOException : Java.Lang.Throwable {
		public IOException (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}
}
