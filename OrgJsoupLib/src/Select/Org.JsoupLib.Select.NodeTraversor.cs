/*
 * Wraps the Java class org/jsoup/select/NodeTraversor, which hands nodes to an INodeVisitor or an
 * INodeFilter. The static Traverse and Filter overloads pass a visitor or filter, together with
 * either a root Node or an Elements collection, straight to the matching Java static methods. Only
 * the Node overload of Filter returns a FilterResult. The obsolete instance form binds a visitor
 * in the constructor and then takes a root through the virtual Traverse. Java can call back into
 * that method through n_Traverse.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Select {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.select']/class[@name='NodeTraversor']"
	[global::Android.Runtime.Register ("org/jsoup/select/NodeTraversor", DoNotGenerateAcw=true)]
	public class NodeTraversor : global::Java.Lang.Object {
		/// <summary>
		/// Delegate for Java calls into Traverse. GetTraverse_Lorg_jsoup_nodes_Node_Handler creates
		/// it on first use.
		/// </summary>
		static Delegate cb_traverse_Lorg_jsoup_nodes_Node_;
		/// <summary>
		/// Java class handle, read from _members on each access rather than stored. It hides the
		/// inherited class_ref.
		/// </summary>
		internal static new IntPtr class_ref {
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


		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/select/NodeTraversor", typeof (NodeTraversor));

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists. This constructor never
		/// creates a new one.
		/// </summary>
		protected NodeTraversor (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "(Lorg/jsoup/select/NodeVisitor;)V", "")]
		[global::System.Obsolete ("deprecated")]
		public unsafe NodeTraversor (global::Org.JsoupLib.Select.INodeVisitor visitor) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle here means a Java peer already exists for this object, so no second
			// Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (visitor == null ? IntPtr.Zero : ((global::Java.Lang.Object) visitor).Handle);
			// Creation is split in two: StartCreateInstance produces the Java object for this
			// object's runtime type, and SetHandle adopts that local reference.
			// FinishCreateInstance then completes construction with the visitor argument.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lorg/jsoup/select/NodeVisitor;)V", ((object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Lorg/jsoup/select/NodeVisitor;)V", this, __args);
			// Keeps visitor reachable until Java has finished using the handle copied into __args.
			GC.KeepAlive (visitor);
		}


		[Register ("filter", "(Lorg/jsoup/select/NodeFilter;Lorg/jsoup/nodes/Node;)Lorg/jsoup/select/NodeFilter$FilterResult;", "")]
		public static unsafe global::Org.JsoupLib.Select.NodeFilterFilterResult Filter (global::Org.JsoupLib.Select.INodeFilter filter, global::Org.JsoupLib.Nodes.Node? root)
		{
			const string __id = "filter.(Lorg/jsoup/select/NodeFilter;Lorg/jsoup/nodes/Node;)Lorg/jsoup/select/NodeFilter$FilterResult;";
			// The finally block keeps filter and root reachable even if the Java call throws,
			// because their handles were already copied into __args.
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (filter == null ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
				__args [1] = new JniArgumentValue (root == null ? IntPtr.Zero : ((global::Java.Lang.Object) root).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The Java call's FilterResult comes back as a local reference, and
				// TransferLocalRef gives it to the returned wrapper.
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.NodeFilterFilterResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				GC.KeepAlive (filter);
				GC.KeepAlive (root);
			}
		}

		[Register ("filter", "(Lorg/jsoup/select/NodeFilter;Lorg/jsoup/select/Elements;)V", "")]
		public static unsafe void Filter (global::Org.JsoupLib.Select.INodeFilter filter, global::Org.JsoupLib.Select.Elements? elements)
		{
			const string __id = "filter.(Lorg/jsoup/select/NodeFilter;Lorg/jsoup/select/Elements;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (filter == null ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
				__args [1] = new JniArgumentValue (elements == null ? IntPtr.Zero : ((global::Java.Lang.Object) elements).Handle);
				// Takes an Elements collection as the starting point instead of a single root. The
				// Java method returns nothing, so no result is wrapped.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (filter);
				GC.KeepAlive (elements);
			}
		}

		[global::System.Obsolete]
		static Delegate GetTraverse_Lorg_jsoup_nodes_Node_Handler ()
		{
			// Built on the first request and reused for later Java calls into Traverse.
			if (cb_traverse_Lorg_jsoup_nodes_Node_ == null)
				cb_traverse_Lorg_jsoup_nodes_Node_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Traverse_Lorg_jsoup_nodes_Node_);
			return cb_traverse_Lorg_jsoup_nodes_Node_;
		}

		[global::System.Obsolete]
		static void n_Traverse_Lorg_jsoup_nodes_Node_ (IntPtr jnienv, IntPtr native__this, IntPtr native_root)
		{
			// Receives Java's call to traverse. The receiver and root are looked up without taking
			// over their references, and the virtual Traverse then runs any managed override.
			global::Org.JsoupLib.Select.NodeTraversor __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.NodeTraversor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Org.JsoupLib.Nodes.Node? root = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (native_root, JniHandleOwnership.DoNotTransfer);
			__this.Traverse (root!);
		}

		[global::System.Obsolete ("deprecated")]
		[Register ("traverse", "(Lorg/jsoup/nodes/Node;)V", "GetTraverse_Lorg_jsoup_nodes_Node_Handler")]
		public virtual unsafe void Traverse (global::Org.JsoupLib.Nodes.Node? root)
		{
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (root == null ? IntPtr.Zero : ((global::Java.Lang.Object) root).Handle);
			// Uses virtual dispatch on the Java side, so the traverse method of the object's
			// actual Java class runs for the root.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("traverse.(Lorg/jsoup/nodes/Node;)V", this, __args);
			GC.KeepAlive (root);
		}

		[Register ("traverse", "(Lorg/jsoup/select/NodeVisitor;Lorg/jsoup/nodes/Node;)V", "")]
		public static unsafe void Traverse (global::Org.JsoupLib.Select.INodeVisitor visitor, global::Org.JsoupLib.Nodes.Node? root)
		{
			const string __id = "traverse.(Lorg/jsoup/select/NodeVisitor;Lorg/jsoup/nodes/Node;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (visitor == null ? IntPtr.Zero : ((global::Java.Lang.Object) visitor).Handle);
				__args [1] = new JniArgumentValue (root == null ? IntPtr.Zero : ((global::Java.Lang.Object) root).Handle);
				// Static form that needs no NodeTraversor instance. visitor and root stay alive
				// until the call returns or throws.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (visitor);
				GC.KeepAlive (root);
			}
		}

		[Register ("traverse", "(Lorg/jsoup/select/NodeVisitor;Lorg/jsoup/select/Elements;)V", "")]
		public static unsafe void Traverse (global::Org.JsoupLib.Select.INodeVisitor visitor, global::Org.JsoupLib.Select.Elements? elements)
		{
			const string __id = "traverse.(Lorg/jsoup/select/NodeVisitor;Lorg/jsoup/select/Elements;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (visitor == null ? IntPtr.Zero : ((global::Java.Lang.Object) visitor).Handle);
				__args [1] = new JniArgumentValue (elements == null ? IntPtr.Zero : ((global::Java.Lang.Object) elements).Handle);
				// Same as the Node overload, but with an Elements collection as the starting
				// point.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (visitor);
				GC.KeepAlive (elements);
			}
		}

	}
}
