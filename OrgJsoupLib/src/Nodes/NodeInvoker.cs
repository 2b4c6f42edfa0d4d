/*
 * Lets managed code hold Java nodes whose classes have no binding of their own: each abstract Node
 * member is met by an InvokeAbstract* call, which asks the Java object's own class for the method.
 * Lookups go to org/jsoup/nodes/Node, and results are converted and their local references
 * released as in Element.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Nodes {

	/// <summary>
	/// Wraps Java Node instances whose concrete class has no managed binding. The abstract members
	/// run the Java implementation through JNI.
	/// </summary>
	[global::Android.Runtime.Register ("org/jsoup/nodes/Node", DoNotGenerateAcw=true)]
	internal class NodeInvoker : Node {

		/// <summary>
		/// Hides Node's _members with one keyed to NodeInvoker, so ThresholdType reports the
		/// invoker while method IDs still come from the Java Node class.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/nodes/Node", typeof (NodeInvoker));

		/// <summary>
		/// The runtime uses this to wrap an existing reference; transfer tells whether the wrapper
		/// takes over the caller's local reference.
		/// </summary>
		public NodeInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		protected override global::System.Type ThresholdType { get { return _members.ManagedPeerType; } }

		/// <summary>
		/// Unlike Element, which calls hasAttributes nonvirtually, here the Java class of the
		/// object chooses the implementation.
		/// </summary>
		protected override unsafe bool HasAttributes {
			[global::Android.Runtime.Register ("hasAttributes", "()Z", "GetHasAttributesHandler")]
			get { return _members.InstanceMethods.InvokeAbstractBooleanMethod ("hasAttributes.()Z", this, null); }
		}

		[global::Android.Runtime.Register ("attributes", "()Lorg/jsoup/nodes/Attributes;", "GetAttributesHandler")]
		public override unsafe global::Org.JsoupLib.Nodes.Attributes Attributes ()
		{
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("attributes.()Lorg/jsoup/nodes/Attributes;", this, null);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Attributes> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[global::Android.Runtime.Register ("baseUri", "()Ljava/lang/String;", "GetBaseUriHandler")]
		public override unsafe string BaseUri ()
		{
			return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("baseUri.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		[global::Android.Runtime.Register ("childNodeSize", "()I", "GetChildNodeSizeHandler")]
		public override unsafe int ChildNodeSize ()
		{
			return _members.InstanceMethods.InvokeAbstractInt32Method ("childNodeSize.()I", this, null);
		}

		[global::Android.Runtime.Register ("doSetBaseUri", "(Ljava/lang/String;)V", "GetDoSetBaseUri_Ljava_lang_String_Handler")]
		protected override unsafe void DoSetBaseUri (string p0)
		{
			// p0 becomes a Java string local reference, which finally deletes, also when
			// doSetBaseUri throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("doSetBaseUri.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		[global::Android.Runtime.Register ("empty", "()Lorg/jsoup/nodes/Node;", "GetEmptyHandler")]
		public override unsafe global::Org.JsoupLib.Nodes.Node Empty ()
		{
			// Unlike Element.Empty, the Java signature here returns Node, so the result is wrapped
			// as Node and may be any Node subclass.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("empty.()Lorg/jsoup/nodes/Node;", this, null);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[global::Android.Runtime.Register ("ensureChildNodes", "()Ljava/util/List;", "GetEnsureChildNodesHandler")]
		protected override unsafe global::System.Collections.Generic.IList<global::Org.JsoupLib.Nodes.Node> EnsureChildNodes ()
		{
			// JavaList wraps the returned java.util.List so that callers see it as IList<Node>.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("ensureChildNodes.()Ljava/util/List;", this, null);
			return global::Android.Runtime.JavaList<global::Org.JsoupLib.Nodes.Node>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[global::Android.Runtime.Register ("nodeName", "()Ljava/lang/String;", "GetNodeNameHandler")]
		public override unsafe string NodeName ()
		{
			return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("nodeName.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

	}
}
