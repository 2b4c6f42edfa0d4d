/*
 * Binds the Java Element class, a Node subclass, and carries out Node's members by calling
 * Element's Java methods. Object results are wrapped with GetObject or JavaList, and string
 * results are converted with JNIEnv.GetString, each taking over the returned local reference.
 * Every call except HasAttributes uses virtual dispatch, so for a Java Document or another
 * subclass, that subclass's Java override runs. Document reuses all of these members without
 * overriding them.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Nodes {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Element']"
	[global::Android.Runtime.Register ("org/jsoup/nodes/Element", DoNotGenerateAcw=true)]
	public class Element : global::Org.JsoupLib.Nodes.Node {
		/// <summary>
		/// Hides Node's _members so that lookups resolve on org/jsoup/nodes/Element; Document hides
		/// this one in turn.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/nodes/Element", typeof (Element));

		/// <summary>
		/// Handle of the Java Element class, read from the same peer members; new hides the
		/// inherited class_ref.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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

		protected Element (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// InvokeNonvirtualBooleanMethod runs Element's own hasAttributes ("()Z": no arguments,
		/// boolean result) even when the Java object belongs to a subclass that overrides it,
		/// unlike the virtual calls below.
		/// </summary>
		protected override unsafe bool HasAttributes {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Element']/method[@name='hasAttributes' and count(parameter)=0]"
			[Register ("hasAttributes", "()Z", "")]
			get { return _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("hasAttributes.()Z", this, null); }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Element']/method[@name='attributes' and count(parameter)=0]"
		[Register ("attributes", "()Lorg/jsoup/nodes/Attributes;", "GetAttributesHandler")]
		public override unsafe global::Org.JsoupLib.Nodes.Attributes Attributes ()
		{
			// Virtual dispatch lets the Java class of the object choose its attributes
			// implementation; GetObject wraps the returned local reference as Attributes.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("attributes.()Lorg/jsoup/nodes/Attributes;", this, null);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Attributes> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Element']/method[@name='baseUri' and count(parameter)=0]"
		[Register ("baseUri", "()Ljava/lang/String;", "GetBaseUriHandler")]
		public override unsafe string BaseUri ()
		{
			return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("baseUri.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Element']/method[@name='childNodeSize' and count(parameter)=0]"
		[Register ("childNodeSize", "()I", "GetChildNodeSizeHandler")]
		public override unsafe int ChildNodeSize ()
		{
			// The int comes back directly, with no reference to release.
			return _members.InstanceMethods.InvokeVirtualInt32Method ("childNodeSize.()I", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Element']/method[@name='doSetBaseUri' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("doSetBaseUri", "(Ljava/lang/String;)V", "GetDoSetBaseUri_Ljava_lang_String_Handler")]
		protected override unsafe void DoSetBaseUri (string baseUri)
		{
			// The Java copy of baseUri is a local reference; finally deletes it after doSetBaseUri
			// returns or throws, so repeated calls do not pile up local references.
			IntPtr native_baseUri = JNIEnv.NewString (baseUri);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_baseUri);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("doSetBaseUri.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_baseUri);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Element']/method[@name='empty' and count(parameter)=0]"
		[Register ("empty", "()Lorg/jsoup/nodes/Element;", "GetEmptyHandler")]
		public override unsafe global::Org.JsoupLib.Nodes.Node Empty ()
		{
			// The Java signature returns Element, so the result is wrapped as Element even though
			// the override is declared to return Node.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("empty.()Lorg/jsoup/nodes/Element;", this, null);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Element> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Element']/method[@name='ensureChildNodes' and count(parameter)=0]"
		[Register ("ensureChildNodes", "()Ljava/util/List;", "GetEnsureChildNodesHandler")]
		protected override unsafe global::System.Collections.Generic.IList<global::Org.JsoupLib.Nodes.Node> EnsureChildNodes ()
		{
			// JavaList wraps the returned java.util.List as IList<Node>, and each item comes out
			// as a Node wrapper.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("ensureChildNodes.()Ljava/util/List;", this, null);
			return global::Android.Runtime.JavaList<global::Org.JsoupLib.Nodes.Node>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Element']/method[@name='nodeName' and count(parameter)=0]"
		[Register ("nodeName", "()Ljava/lang/String;", "GetNodeNameHandler")]
		public override unsafe string NodeName ()
		{
			return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("nodeName.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
	}
}
