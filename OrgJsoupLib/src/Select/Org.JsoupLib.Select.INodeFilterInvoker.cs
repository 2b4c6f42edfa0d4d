/*
 * Bridges the Java interface org/jsoup/select/NodeFilter in both directions. INodeFilter is the
 * managed contract: Head and Tail take a node and its depth, and each returns a
 * NodeFilterFilterResult. INodeFilterInvoker wraps a Java object that implements the interface.
 * Its constructor checks the object's type and keeps a global reference to the object's class, and
 * Head and Tail look up the Java method IDs on that class once, cache them, then call them. In the
 * other direction, the n_ methods receive calls from Java and pass them on to a managed
 * INodeFilter, reached through delegates that the Get…Handler methods build and cache.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Select {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.select']/class[@name='NodeFilter']"
	[global::Android.Runtime.Register ("org/jsoup/select/NodeFilter", DoNotGenerateAcw=true)]
	public interface INodeFilter : global::Java.Interop.IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.select']/class[@name='NodeFilter']/method[@name='head' and count(parameter)=2 and parameter[1][@type='org.jsoup.nodes.Node'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("head", "(Lorg/jsoup/nodes/Node;I)Lorg/jsoup/select/NodeFilter$FilterResult;", "GetHead_Lorg_jsoup_nodes_Node_IHandler:Org.JsoupLib.Select.INodeFilterInvoker, EldeLix.Jsoup")]
		global::Org.JsoupLib.Select.NodeFilterFilterResult Head (global::Org.JsoupLib.Nodes.Node node, int depth);
		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.select']/class[@name='NodeFilter']/method[@name='tail' and count(parameter)=2 and parameter[1][@type='org.jsoup.nodes.Node'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("tail", "(Lorg/jsoup/nodes/Node;I)Lorg/jsoup/select/NodeFilter$FilterResult;", "GetTail_Lorg_jsoup_nodes_Node_IHandler:Org.JsoupLib.Select.INodeFilterInvoker, EldeLix.Jsoup")]
		global::Org.JsoupLib.Select.NodeFilterFilterResult Tail (global::Org.JsoupLib.Nodes.Node node, int depth);
	}

	[global::Android.Runtime.Register ("org/jsoup/select/NodeFilter", DoNotGenerateAcw=true)]
	internal class INodeFilterInvoker : global::Java.Lang.Object, INodeFilter {

		/// <summary>
		/// Describes the Java interface for JNI lookups. java_class_ref reads the interface class
		/// from it, and Validate checks handles against that class.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/select/NodeFilter", typeof (INodeFilterInvoker));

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

		/// <summary>
		/// Returns the managed peer for a Java handle. transfer states whether this call takes over
		/// the handle's reference.
		/// </summary>
		public static INodeFilter GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<INodeFilter> (handle, transfer);
		}

		/// <summary>
		/// Runs as the argument to the base constructor, so the check happens before the wrapper
		/// holds the handle. An object that does not implement NodeFilter is rejected with an
		/// InvalidCastException naming its real class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "org.jsoup.select.NodeFilter"));
			return handle;
		}

		/// <summary>
		/// Releases the global class reference taken in the constructor. Zeroing the field
		/// afterwards makes a second Dispose skip the delete.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Global reference to the wrapped object's concrete class, used for method ID lookups.
		/// This instance owns it until Dispose.
		/// </summary>
		IntPtr class_ref;

		public INodeFilterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which stays valid only during the current
			// native call. It is therefore copied to a global reference and the local one is
			// deleted at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Delegate used by the runtime for head calls coming from Java. It is created on the first
		/// request and reused after that.
		/// </summary>
		static Delegate cb_head_Lorg_jsoup_nodes_Node_I;

		static Delegate GetHead_Lorg_jsoup_nodes_Node_IHandler ()
		{
			if (cb_head_Lorg_jsoup_nodes_Node_I == null)
				cb_head_Lorg_jsoup_nodes_Node_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, IntPtr>) n_Head_Lorg_jsoup_nodes_Node_I);
			return cb_head_Lorg_jsoup_nodes_Node_I;
		}

		static IntPtr n_Head_Lorg_jsoup_nodes_Node_I (IntPtr jnienv, IntPtr native__this, IntPtr native_node, int depth)
		{
			// Finds the managed object behind the Java receiver without taking over its reference,
			// because Java still owns both handles. A null node is passed on as it is.
			global::Org.JsoupLib.Select.INodeFilter __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.INodeFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Org.JsoupLib.Nodes.Node? node = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (native_node, JniHandleOwnership.DoNotTransfer);
			// The managed FilterResult goes back to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.Head (node!, depth));
		}

		/// <summary>
		/// ID of the head method on class_ref, looked up on the first Head call. It is stored per
		/// instance because wrapped objects can have different classes.
		/// </summary>
		IntPtr id_head_Lorg_jsoup_nodes_Node_I;
		public unsafe global::Org.JsoupLib.Select.NodeFilterFilterResult Head (global::Org.JsoupLib.Nodes.Node? node, int depth)
		{
			if (id_head_Lorg_jsoup_nodes_Node_I == IntPtr.Zero)
				id_head_Lorg_jsoup_nodes_Node_I = JNIEnv.GetMethodID (class_ref, "head", "(Lorg/jsoup/nodes/Node;I)Lorg/jsoup/select/NodeFilter$FilterResult;");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (node);
			__args [1] = new JValue (depth);
			// CallObjectMethod returns a local reference. TransferLocalRef hands it to the
			// wrapper, so it needs no separate delete.
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.NodeFilterFilterResult> (JNIEnv.CallObjectMethod (Handle, id_head_Lorg_jsoup_nodes_Node_I, __args), JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate cb_tail_Lorg_jsoup_nodes_Node_I;

		static Delegate GetTail_Lorg_jsoup_nodes_Node_IHandler ()
		{
			if (cb_tail_Lorg_jsoup_nodes_Node_I == null)
				cb_tail_Lorg_jsoup_nodes_Node_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, IntPtr>) n_Tail_Lorg_jsoup_nodes_Node_I);
			return cb_tail_Lorg_jsoup_nodes_Node_I;
		}

		/// <summary>
		/// Mirrors n_Head for tail: Java's call reaches the managed filter's Tail, and that result
		/// is returned to Java the same way.
		/// </summary>
		static IntPtr n_Tail_Lorg_jsoup_nodes_Node_I (IntPtr jnienv, IntPtr native__this, IntPtr native_node, int depth)
		{
			global::Org.JsoupLib.Select.INodeFilter __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.INodeFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Org.JsoupLib.Nodes.Node? node = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (native_node, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Tail (node!, depth));
		}

		/// <summary>
		/// Cached on the first Tail call, the same way as the head ID.
		/// </summary>
		IntPtr id_tail_Lorg_jsoup_nodes_Node_I;
		public unsafe global::Org.JsoupLib.Select.NodeFilterFilterResult Tail (global::Org.JsoupLib.Nodes.Node? node, int depth)
		{
			if (id_tail_Lorg_jsoup_nodes_Node_I == IntPtr.Zero)
				id_tail_Lorg_jsoup_nodes_Node_I = JNIEnv.GetMethodID (class_ref, "tail", "(Lorg/jsoup/nodes/Node;I)Lorg/jsoup/select/NodeFilter$FilterResult;");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (node);
			__args [1] = new JValue (depth);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.NodeFilterFilterResult> (JNIEnv.CallObjectMethod (Handle, id_tail_Lorg_jsoup_nodes_Node_I, __args), JniHandleOwnership.TransferLocalRef)!;
		}

	}

}
