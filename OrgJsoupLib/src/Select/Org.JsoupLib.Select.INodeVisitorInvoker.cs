/*
 * Bridges the Java interface org/jsoup/select/NodeVisitor, whose head and tail methods take a node
 * and its depth and return nothing. INodeVisitorInvoker wraps a Java implementation. Its
 * constructor validates the handle's type and keeps a global reference to the object's class, and
 * Head and Tail resolve their method IDs on that class once, then make void calls. In the other
 * direction, the n_ callbacks let Java call into a managed INodeVisitor, through delegates that
 * the Get…Handler methods build once and keep.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Select {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.select']/class[@name='NodeVisitor']"
	[global::Android.Runtime.Register ("org/jsoup/select/NodeVisitor", DoNotGenerateAcw=true)]
	public interface INodeVisitor : global::Java.Interop.IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.select']/class[@name='NodeVisitor']/method[@name='head' and count(parameter)=2 and parameter[1][@type='org.jsoup.nodes.Node'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("head", "(Lorg/jsoup/nodes/Node;I)V", "GetHead_Lorg_jsoup_nodes_Node_IHandler:Org.JsoupLib.Select.INodeVisitorInvoker, EldeLix.Jsoup")]
		void Head (global::Org.JsoupLib.Nodes.Node node, int depth);
		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.select']/class[@name='NodeVisitor']/method[@name='tail' and count(parameter)=2 and parameter[1][@type='org.jsoup.nodes.Node'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("tail", "(Lorg/jsoup/nodes/Node;I)V", "GetTail_Lorg_jsoup_nodes_Node_IHandler:Org.JsoupLib.Select.INodeVisitorInvoker, EldeLix.Jsoup")]
		void Tail (global::Org.JsoupLib.Nodes.Node node, int depth);
	}

	[global::Android.Runtime.Register ("org/jsoup/select/NodeVisitor", DoNotGenerateAcw=true)]
	internal class INodeVisitorInvoker : global::Java.Lang.Object, INodeVisitor {

		/// <summary>
		/// Peer metadata for NodeVisitor. java_class_ref reads the interface class from it, and
		/// Validate checks handles against that class.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/select/NodeVisitor", typeof (INodeVisitorInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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

		public static INodeVisitor GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<INodeVisitor> (handle, transfer);
		}

		/// <summary>
		/// Called inside the base constructor's argument, so the type check runs before any wrapper
		/// state exists. A mismatch throws InvalidCastException with the object's actual class
		/// name.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "org.jsoup.select.NodeVisitor"));
			return handle;
		}

		/// <summary>
		/// Frees the class reference from the constructor and zeroes the field, so repeated
		/// disposal does not delete the reference twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		IntPtr class_ref;

		public INodeVisitorInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference from GetObjectClass would not outlive this call, so a
			// global copy is kept and the local one is deleted.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_head_Lorg_jsoup_nodes_Node_I;

		static Delegate GetHead_Lorg_jsoup_nodes_Node_IHandler ()
		{
			// The cast fixes the delegate's signature to the JNI environment, the receiver, the
			// node handle and the depth. The delegate is built once and cached.
			if (cb_head_Lorg_jsoup_nodes_Node_I == null)
				cb_head_Lorg_jsoup_nodes_Node_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_Head_Lorg_jsoup_nodes_Node_I);
			return cb_head_Lorg_jsoup_nodes_Node_I;
		}

		static void n_Head_Lorg_jsoup_nodes_Node_I (IntPtr jnienv, IntPtr native__this, IntPtr native_node, int depth)
		{
			// Looks up the managed visitor for the Java receiver without taking over its
			// reference. Java keeps ownership of both handles.
			global::Org.JsoupLib.Select.INodeVisitor __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.INodeVisitor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Org.JsoupLib.Nodes.Node? node = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (native_node, JniHandleOwnership.DoNotTransfer);
			__this.Head (node!, depth);
		}

		IntPtr id_head_Lorg_jsoup_nodes_Node_I;
		public unsafe void Head (global::Org.JsoupLib.Nodes.Node? node, int depth)
		{
			// The first call looks up head on the wrapped object's own class, and later calls
			// reuse the stored ID.
			if (id_head_Lorg_jsoup_nodes_Node_I == IntPtr.Zero)
				id_head_Lorg_jsoup_nodes_Node_I = JNIEnv.GetMethodID (class_ref, "head", "(Lorg/jsoup/nodes/Node;I)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (node);
			__args [1] = new JValue (depth);
			// Unlike the filter invoker, no result is converted, so no local reference needs to be
			// handed off.
			JNIEnv.CallVoidMethod (Handle, id_head_Lorg_jsoup_nodes_Node_I, __args);
		}

		static Delegate cb_tail_Lorg_jsoup_nodes_Node_I;

		static Delegate GetTail_Lorg_jsoup_nodes_Node_IHandler ()
		{
			if (cb_tail_Lorg_jsoup_nodes_Node_I == null)
				cb_tail_Lorg_jsoup_nodes_Node_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_Tail_Lorg_jsoup_nodes_Node_I);
			return cb_tail_Lorg_jsoup_nodes_Node_I;
		}

		/// <summary>
		/// Mirrors n_Head for tail, forwarding the node and depth to the managed visitor's Tail.
		/// </summary>
		static void n_Tail_Lorg_jsoup_nodes_Node_I (IntPtr jnienv, IntPtr native__this, IntPtr native_node, int depth)
		{
			global::Org.JsoupLib.Select.INodeVisitor __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.INodeVisitor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Org.JsoupLib.Nodes.Node? node = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (native_node, JniHandleOwnership.DoNotTransfer);
			__this.Tail (node!, depth);
		}

		IntPtr id_tail_Lorg_jsoup_nodes_Node_I;
		public unsafe void Tail (global::Org.JsoupLib.Nodes.Node? node, int depth)
		{
			// Cached lazily like the head ID, so each of Head and Tail does the lookup once per
			// instance.
			if (id_tail_Lorg_jsoup_nodes_Node_I == IntPtr.Zero)
				id_tail_Lorg_jsoup_nodes_Node_I = JNIEnv.GetMethodID (class_ref, "tail", "(Lorg/jsoup/nodes/Node;I)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (node);
			__args [1] = new JValue (depth);
			JNIEnv.CallVoidMethod (Handle, id_tail_Lorg_jsoup_nodes_Node_I, __args);
		}

	}

}
