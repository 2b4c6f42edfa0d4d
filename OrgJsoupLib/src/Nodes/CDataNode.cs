/*
 * Managed wrapper for the Java class org.jsoup.nodes.CDataNode, derived from the TextNode wrapper.
 * Like its siblings, it keeps one static JNI binding that backs the class handle and type
 * properties. It offers a protected constructor for wrapping an existing Java object and a public
 * text constructor that makes a new one.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Nodes
{
	[global::Android.Runtime.Register ("org/jsoup/nodes/CDataNode", DoNotGenerateAcw=true)]
	public class CDataNode : global::Org.JsoupLib.Nodes.TextNode {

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

		protected CDataNode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/nodes/CDataNode", typeof (CDataNode));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='CDataNode']/constructor[@name='CDataNode' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe CDataNode (string text) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java peer is already attached, construction stops here so the object is not
			// built twice.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_text  = JNIEnv.NewString (text);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_text);
				// SetHandle must take the new reference before FinishCreateInstance runs the Java
				// constructor with the text argument.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				// The text's local reference is released whether or not construction succeeds.
				JNIEnv.DeleteLocalRef (native_text);
			}
		}

	}
}
