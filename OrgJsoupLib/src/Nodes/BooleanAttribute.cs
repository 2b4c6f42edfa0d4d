/*
 * Managed wrapper for the Java class org.jsoup.nodes.BooleanAttribute, layered on the Attribute
 * wrapper. The static _members binding supplies the JNI class handle and managed type that the
 * Java.Lang.Object base asks for. The public string constructor creates a new Java instance
 * through that binding, while the protected constructor wraps a Java object that already exists.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Nodes
{
	[global::Android.Runtime.Register ("org/jsoup/nodes/BooleanAttribute", DoNotGenerateAcw=true)]
	[Obsolete ("This class is obsoleted in this android platform")]
	public class BooleanAttribute : global::Org.JsoupLib.Nodes.Attribute {

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected BooleanAttribute (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/nodes/BooleanAttribute", typeof (BooleanAttribute));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='BooleanAttribute']/constructor[@name='BooleanAttribute' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe BooleanAttribute (string key) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A Java object may already be attached to this wrapper by the time this body runs, so
			// no second instance is created.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_key  = JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				// Order matters here: the Java object is started for the runtime type, bound to
				// this wrapper, then finished with the same string argument.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				// The temporary Java string is a local reference; it is freed even if creation
				// throws.
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

	}
}
