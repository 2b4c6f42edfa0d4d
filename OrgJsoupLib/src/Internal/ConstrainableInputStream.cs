/*
 * Lets .NET code use a Java input stream class by forwarding each call across JNI to the Java
 * object behind this wrapper. The static Wrap turns a .NET Stream into a Java stream handle and
 * returns a new wrapper around it, on which ReadToByteBuffer and Timeout can then be called. Each
 * call finds its Java method through the shared _members table by name and signature, passes
 * arguments in a stack-allocated slot array, and hands any returned local reference to a wrapper
 * or converter that takes ownership of it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.internal']/class[@name='ConstrainableInputStream']"
	[Register ("org/jsoup/internal/ConstrainableInputStream", DoNotGenerateAcw=true)]
	public sealed class ConstrainableInputStream : global::Java.IO.BufferedInputStream {
		/// <summary>
		/// Caches the JNI class and method lookups for the Java class named here; every member
		/// below resolves its method through this table by the name-plus-signature key in its __id.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/internal/ConstrainableInputStream", typeof (ConstrainableInputStream));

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
		/// Used when the runtime wraps a Java object that already exists; transfer says whether
		/// this wrapper takes over the given reference.
		/// </summary>
		internal ConstrainableInputStream (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.internal']/class[@name='ConstrainableInputStream']/method[@name='readToByteBuffer' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("readToByteBuffer", "(I)Ljava/nio/ByteBuffer;", "")]
		public unsafe global::Java.Nio.ByteBuffer ReadToByteBuffer (int max)
		{
			const string __id = "readToByteBuffer.(I)Ljava/nio/ByteBuffer;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (max);
			// The null-forgiving operator on the next line assumes the Java method never returns
			// null, unlike Timeout and Wrap, whose results may be null.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.internal']/class[@name='ConstrainableInputStream']/method[@name='timeout' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='long']]"
		[Register ("timeout", "(JJ)Lorg/jsoup/internal/ConstrainableInputStream;", "")]
		public unsafe global::Org.JsoupLib.Internal.ConstrainableInputStream? Timeout (long startTimeNanos, long timeoutMillis)
		{
			const string __id = "timeout.(JJ)Lorg/jsoup/internal/ConstrainableInputStream;";
			// The slots follow the (JJ) signature order: the nanosecond start time first, then the
			// millisecond timeout. Both are long, so swapping them would still compile.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (startTimeNanos);
			__args [1] = new JniArgumentValue (timeoutMillis);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Internal.ConstrainableInputStream> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.internal']/class[@name='ConstrainableInputStream']/method[@name='wrap' and count(parameter)=3 and parameter[1][@type='java.io.InputStream'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("wrap", "(Ljava/io/InputStream;II)Lorg/jsoup/internal/ConstrainableInputStream;", "")]
		public static unsafe global::Org.JsoupLib.Internal.ConstrainableInputStream? Wrap (global::System.IO.Stream? @in, int bufferSize, int maxSize)
		{
			const string __id = "wrap.(Ljava/io/InputStream;II)Lorg/jsoup/internal/ConstrainableInputStream;";
			// The .NET Stream has to become a Java InputStream local handle before it can go into
			// a JNI argument slot; the finally block releases that handle.
			IntPtr native_in = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (@in);
			try {
				// Slot 0 holds the stream handle, slot 1 bufferSize and slot 2 maxSize, matching
				// the (Ljava/io/InputStream;II) order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_in);
				__args [1] = new JniArgumentValue (bufferSize);
				__args [2] = new JniArgumentValue (maxSize);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Internal.ConstrainableInputStream> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deleting the local reference in finally frees it whether the call returns or
				// throws, so repeated calls do not fill the JNI local reference table.
				JNIEnv.DeleteLocalRef (native_in);
				// Keeps the managed stream reachable until the Java call has finished with the
				// handle made from it.
				global::System.GC.KeepAlive (@in);
			}
		}

	}
}
