/*
 * Exposes the Java class org/jsoup/nodes/Node to C# as an abstract managed peer, with calls
 * running both ways across JNI. For C#-to-Java calls, each wrapper converts its arguments to JNI
 * values and looks up the Java method through the shared _members table, keyed by the
 * name-and-signature string in __id. It then invokes that method, converts the result into a
 * managed peer or string, and frees any temporary local references. For Java-to-C# calls, each
 * Register attribute names a Get...Handler that builds a delegate to an n_ method once and caches
 * it in a static cb_ field. The n_ method finds the managed peer for the Java this, converts the
 * arguments, calls the C# member (possibly a subclass override) and turns the result back into a
 * JNI handle. Abstract members have only the Java-to-C# path here, so a subclass must supply their
 * bodies.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
namespace Org.JsoupLib.Nodes
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Node']"
	[global::Android.Runtime.Register("org/jsoup/nodes/Node", DoNotGenerateAcw=true)]
	public abstract class Node : global::Java.Lang.Object, global::Java.Lang.ICloneable
	{
		/// <summary>
		/// Shared JNI lookup table for this class. It resolves org/jsoup/nodes/Node once and caches
		/// method IDs under the __id strings used below. Every wrapper, the constructor and the
		/// four property overrides that follow read from this single static instance.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/nodes/Node", typeof (Node));

		/// <summary>
		/// Each cb_ field holds the delegate that its matching Get...Handler builds on first use,
		/// so later requests return the same delegate object. The fields start null and are only
		/// ever assigned, never reset.
		/// </summary>
		static  Delegate cb_hasAttributes;

		static  Delegate cb_hasParent;

		static  Delegate cb_absUrl_Ljava_lang_String_;

		static  Delegate cb_addChildren_IarrayLorg_jsoup_nodes_Node_;

		static  Delegate cb_addChildren_arrayLorg_jsoup_nodes_Node_;

		static  Delegate cb_after_Ljava_lang_String_;

		static  Delegate cb_after_Lorg_jsoup_nodes_Node_;

		static  Delegate cb_attr_Ljava_lang_String_;

		static  Delegate cb_attr_Ljava_lang_String_Ljava_lang_String_;

		static  Delegate cb_attributes;

		static  Delegate cb_baseUri;

		static  Delegate cb_before_Ljava_lang_String_;

		static  Delegate cb_before_Lorg_jsoup_nodes_Node_;

		static  Delegate cb_childNode_I;

		static  Delegate cb_childNodeSize;

		static  Delegate cb_childNodes;

		static  Delegate cb_childNodesAsArray;

		static  Delegate cb_childNodesCopy;

		static  Delegate cb_clearAttributes;

		static  Delegate cb_clone;

		static  Delegate cb_doClone_Lorg_jsoup_nodes_Node_;

		static  Delegate cb_doSetBaseUri_Ljava_lang_String_;

		static  Delegate cb_empty;

		static  Delegate cb_ensureChildNodes;

		static  Delegate cb_filter_Lorg_jsoup_select_NodeFilter_;

		static  Delegate cb_hasAttr_Ljava_lang_String_;

		static  Delegate cb_hasSameValue_Ljava_lang_Object_;

		static  Delegate cb_html_Ljava_lang_Appendable_;

		static  Delegate cb_indent_Ljava_lang_Appendable_ILorg_jsoup_nodes_Document_OutputSettings_;

		static  Delegate cb_nextSibling;

		static  Delegate cb_nodeName;

		static  Delegate cb_outerHtml;

		static  Delegate cb_outerHtml_Ljava_lang_Appendable_;

		static  Delegate cb_ownerDocument;

		static  Delegate cb_parent;

		static  Delegate cb_previousSibling;

		static  Delegate cb_remove;

		static  Delegate cb_removeAttr_Ljava_lang_String_;

		static  Delegate cb_removeChild_Lorg_jsoup_nodes_Node_;

		static  Delegate cb_reparentChild_Lorg_jsoup_nodes_Node_;

		static  Delegate cb_replaceChild_Lorg_jsoup_nodes_Node_Lorg_jsoup_nodes_Node_;

		static  Delegate cb_replaceWith_Lorg_jsoup_nodes_Node_;

		static  Delegate cb_root;

		static  Delegate cb_setBaseUri_Ljava_lang_String_;

		static  Delegate cb_setParentNode_Lorg_jsoup_nodes_Node_;

		static  Delegate cb_setSiblingIndex_I;

		static  Delegate cb_shallowClone;

		static  Delegate cb_siblingIndex;

		static  Delegate cb_siblingNodes;

		static  Delegate cb_traverse_Lorg_jsoup_select_NodeVisitor_;

		static  Delegate cb_unwrap;

		static  Delegate cb_wrap_Ljava_lang_String_;

		/// <summary>
		/// Raw JNI handle of the Java class resolved by _members, for code that needs the jclass
		/// value itself rather than the peer table.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Hands the shared table to the Java.Interop runtime, so instance calls on this object
		/// resolve their method IDs against org/jsoup/nodes/Node.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the runtime which Java class and managed type this
		/// binding stands for. When the object's runtime type differs from ThresholdType, as with a
		/// C# subclass, the InvokeVirtual* helpers call the Java method non-virtually on this
		/// class. That way a C# override that calls base does not loop back through Java into
		/// itself.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with ThresholdClass in that dispatch choice; it is the type that
		/// _members was registered with.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists instead of creating one. transfer says whether
		/// this peer takes over the incoming JNI reference or leaves it with the caller.
		/// </summary>
		protected Node (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Builds a new Java object when C# code constructs a subclass. The base call starts with a
		/// zero handle. If the runtime has already attached a handle, because Java created the
		/// object and is now building its managed peer, the early return avoids making a second
		/// Java object.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		protected unsafe Node () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI signature of the Java no-argument constructor that FinishCreateInstance runs.
			const string __id = "()V";

			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// StartCreateInstance allocates a Java object of the class that matches this object's
			// runtime type, which for a C# subclass is that subclass's own Java class rather than
			// Node. SetHandle then binds the reference to this peer and takes over the local ref.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor on the allocated object. It comes after SetHandle, so the
			// handle is already bound to this peer when the constructor runs.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Abstract: Java calls to hasAttributes reach the subclass getter through n_HasAttributes.
		/// This class makes no C#-to-Java call for it.
		/// </summary>
		protected abstract bool HasAttributes {
			[global::Android.Runtime.Register ("hasAttributes", "()Z", "GetHasAttributesHandler")]
			get;
		}

		/// <summary>
		/// Connector named in the Register attribute above. JNINativeWrapper.CreateDelegate wraps
		/// n_HasAttributes in the runtime's exception-handling shim, so a managed exception does
		/// not unwind straight through the JNI frame.
		/// </summary>
		static Delegate GetHasAttributesHandler ()
		{
			if (cb_hasAttributes == null)
				cb_hasAttributes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HasAttributes);
			return cb_hasAttributes;
		}

		/// <summary>
		/// Java-side entry point: jnienv is the JNI environment and native__this the Java object.
		/// GetObject with DoNotTransfer finds or creates the managed peer without taking Java's
		/// reference, and the bool goes straight back as a JNI boolean.
		/// </summary>
		static bool n_HasAttributes (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HasAttributes;
		}

		/// <summary>
		/// Caches the delegate used when Java calls hasParent on an object whose C# class overrides
		/// HasParent.
		/// </summary>
		static Delegate GetHasParentHandler ()
		{
			if (cb_hasParent == null)
				cb_hasParent = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HasParent);
			return cb_hasParent;
		}

		/// <summary>
		/// Forwards a Java hasParent call to the managed getter, which may be a subclass override.
		/// </summary>
		static bool n_HasParent (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HasParent;
		}

		/// <summary>
		/// Virtual getter that calls Java hasParent. There are no arguments, so null is passed as
		/// the argument buffer.
		/// </summary>
		public virtual unsafe bool HasParent {
			[global::Android.Runtime.Register ("hasParent", "()Z", "GetHasParentHandler")]
			get {
				const string __id = "hasParent.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		/// <summary>
		/// The delegate shape (env, this, key) returning a handle mirrors a Java method that takes
		/// one String and returns an object.
		/// </summary>
		static Delegate GetAbsUrl_Ljava_lang_String_Handler ()
		{
			if (cb_absUrl_Ljava_lang_String_ == null)
				cb_absUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_AbsUrl_Ljava_lang_String_);
			return cb_absUrl_Ljava_lang_String_;
		}

		/// <summary>
		/// The key is copied out of its jstring without taking ownership. The C# result becomes a
		/// new Java string local reference that the Java caller receives, and a null C# string goes
		/// back as a null jstring.
		/// </summary>
		static IntPtr n_AbsUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_attributeKey)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string attributeKey = JNIEnv.GetString (native_attributeKey, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.AbsUrl (attributeKey));
		}

		/// <summary>
		/// Pattern for a call that takes a string and returns one. The key is copied into a new
		/// Java string and passed as the single JNI argument. The returned jstring is read with
		/// TransferLocalRef, which copies its text and then deletes that local reference; a null
		/// Java result gives a null C# string.
		/// </summary>
		[global::Android.Runtime.Register ("absUrl", "(Ljava/lang/String;)Ljava/lang/String;", "GetAbsUrl_Ljava_lang_String_Handler")]
		public virtual unsafe string AbsUrl (string attributeKey)
		{
			const string __id = "absUrl.(Ljava/lang/String;)Ljava/lang/String;";

			// From here a local reference exists. The try/finally makes DeleteLocalRef run even
			// when the Java call throws, so repeated calls do not keep piling local references
			// into the JNI table.
			IntPtr native_attributeKey = JNIEnv.NewString (attributeKey);
			try {
				// The one-element argument buffer lives on the stack for this call only, which is
				// as long as JNI reads it.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_attributeKey);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_attributeKey);
			}
		}

		/// <summary>
		/// Caches the delegate for the Java addChildren(int, Node[]) callback; the Action shape
		/// reflects its void return.
		/// </summary>
		static Delegate GetAddChildren_IarrayLorg_jsoup_nodes_Node_Handler ()
		{
			if (cb_addChildren_IarrayLorg_jsoup_nodes_Node_ == null)
				cb_addChildren_IarrayLorg_jsoup_nodes_Node_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr>) n_AddChildren_IarrayLorg_jsoup_nodes_Node_);
			return cb_addChildren_IarrayLorg_jsoup_nodes_Node_;
		}

		/// <summary>
		/// The Java array is copied into a new managed Node[] before the C# override runs.
		/// Afterwards the managed elements are copied back into the same Java array, so slots the
		/// override replaced are visible to the Java caller. A null Java array stays null and skips
		/// the copy-back.
		/// </summary>
		static void n_AddChildren_IarrayLorg_jsoup_nodes_Node_ (IntPtr jnienv, IntPtr native__this, int index, IntPtr native_children)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var children = (global::Org.JsoupLib.Nodes.Node[]) JNIEnv.GetArray (native_children, JniHandleOwnership.DoNotTransfer, typeof (global::Org.JsoupLib.Nodes.Node));
			__this.AddChildren (index, children);
			if (children != null)
				JNIEnv.CopyArray (children, native_children);
		}

		/// <summary>
		/// Passes index and a Java array built from children to Java addChildren(int, Node[]).
		/// Because params is used, callers can write AddChildren(0, a, b) instead of building an
		/// array themselves.
		/// </summary>
		[global::Android.Runtime.Register ("addChildren", "(I[Lorg/jsoup/nodes/Node;)V", "GetAddChildren_IarrayLorg_jsoup_nodes_Node_Handler")]
		protected virtual unsafe void AddChildren (int index, params global::Org.JsoupLib.Nodes.Node[] children)
		{
			const string __id = "addChildren.(I[Lorg/jsoup/nodes/Node;)V";

			// Makes a Java array holding the peers' handles. For a null children array it creates
			// nothing, so the finally has nothing to copy or free.
			IntPtr native_children = JNIEnv.NewArray (children);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (index);
				__args [1] = new JniArgumentValue (native_children);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copy-back runs before the delete, while the Java array is still reachable. This
				// lets any element the Java method wrote into the array show up in the caller's
				// managed array.
				if (children != null) {
					JNIEnv.CopyArray (native_children, children);
					JNIEnv.DeleteLocalRef (native_children);
				}
			}
		}

		/// <summary>
		/// Handler for the overload without a position argument; it is otherwise the same as the
		/// indexed one.
		/// </summary>
		static Delegate GetAddChildren_arrayLorg_jsoup_nodes_Node_Handler ()
		{
			if (cb_addChildren_arrayLorg_jsoup_nodes_Node_ == null)
				cb_addChildren_arrayLorg_jsoup_nodes_Node_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddChildren_arrayLorg_jsoup_nodes_Node_);
			return cb_addChildren_arrayLorg_jsoup_nodes_Node_;
		}

		/// <summary>
		/// Same array round trip as n_AddChildren_IarrayLorg_jsoup_nodes_Node_, minus the index.
		/// </summary>
		static void n_AddChildren_arrayLorg_jsoup_nodes_Node_ (IntPtr jnienv, IntPtr native__this, IntPtr native_children)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var children = (global::Org.JsoupLib.Nodes.Node[]) JNIEnv.GetArray (native_children, JniHandleOwnership.DoNotTransfer, typeof (global::Org.JsoupLib.Nodes.Node));
			__this.AddChildren (children);
			if (children != null)
				JNIEnv.CopyArray (children, native_children);
		}

		/// <summary>
		/// Sends a Java copy of children to Java addChildren(Node[]) and mirrors any element
		/// changes back into the managed array afterwards.
		/// </summary>
		[global::Android.Runtime.Register ("addChildren", "([Lorg/jsoup/nodes/Node;)V", "GetAddChildren_arrayLorg_jsoup_nodes_Node_Handler")]
		protected virtual unsafe void AddChildren (params global::Org.JsoupLib.Nodes.Node[] children)
		{
			const string __id = "addChildren.([Lorg/jsoup/nodes/Node;)V";

			IntPtr native_children = JNIEnv.NewArray (children);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_children);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (children != null) {
					JNIEnv.CopyArray (native_children, children);
					JNIEnv.DeleteLocalRef (native_children);
				}
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java after(String).
		/// </summary>
		static Delegate GetAfter_Ljava_lang_String_Handler ()
		{
			if (cb_after_Ljava_lang_String_ == null)
				cb_after_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_After_Ljava_lang_String_);
			return cb_after_Ljava_lang_String_;
		}

		/// <summary>
		/// html arrives as a jstring. The returned Node goes back to Java as a new local reference
		/// via ToLocalJniHandle, or as a null handle if the override returns null.
		/// </summary>
		static IntPtr n_After_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_html)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string html = JNIEnv.GetString (native_html, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.After (html));
		}

		/// <summary>
		/// Sends html as a Java string and wraps the Node that Java returns. With TransferLocalRef,
		/// GetObject reuses an existing peer for that Java object or creates one, then releases the
		/// local reference Java handed back.
		/// </summary>
		[global::Android.Runtime.Register ("after", "(Ljava/lang/String;)Lorg/jsoup/nodes/Node;", "GetAfter_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Node After (string html)
		{
			const string __id = "after.(Ljava/lang/String;)Lorg/jsoup/nodes/Node;";

			IntPtr native_html = JNIEnv.NewString (html);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_html);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_html);
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java after(Node), the overload that takes a node
		/// instead of markup.
		/// </summary>
		static Delegate GetAfter_Lorg_jsoup_nodes_Node_Handler ()
		{
			if (cb_after_Lorg_jsoup_nodes_Node_ == null)
				cb_after_Lorg_jsoup_nodes_Node_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_After_Lorg_jsoup_nodes_Node_);
			return cb_after_Lorg_jsoup_nodes_Node_;
		}

		/// <summary>
		/// Resolves both the Java this and the argument to managed peers; a null argument handle
		/// gives a null node.
		/// </summary>
		static IntPtr n_After_Lorg_jsoup_nodes_Node_ (IntPtr jnienv, IntPtr native__this, IntPtr native_node)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Nodes.Node node = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (native_node, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.After (node));
		}

		/// <summary>
		/// Passes a node and wraps the Node that Java returns.
		/// </summary>
		[global::Android.Runtime.Register ("after", "(Lorg/jsoup/nodes/Node;)Lorg/jsoup/nodes/Node;", "GetAfter_Lorg_jsoup_nodes_Node_Handler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Node After (global::Org.JsoupLib.Nodes.Node node)
		{
			const string __id = "after.(Lorg/jsoup/nodes/Node;)Lorg/jsoup/nodes/Node;";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null node goes across as a null reference; otherwise the peer's own handle is
			// passed. No temporary reference is created, which is why this overload needs no
			// try/finally.
			__args [0] = new JniArgumentValue ((node == null) ? IntPtr.Zero : ((global::Java.Lang.Object) node).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for Java attr(String), the one-argument read form.
		/// </summary>
		static Delegate GetAttr_Ljava_lang_String_Handler ()
		{
			if (cb_attr_Ljava_lang_String_ == null)
				cb_attr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Attr_Ljava_lang_String_);
			return cb_attr_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the key from Java, calls the managed Attr, and returns the result as a new
		/// jstring.
		/// </summary>
		static IntPtr n_Attr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_attributeKey)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string attributeKey = JNIEnv.GetString (native_attributeKey, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Attr (attributeKey));
		}

		/// <summary>
		/// Same string-in, string-out marshaling as AbsUrl, calling Java attr(String).
		/// </summary>
		[global::Android.Runtime.Register ("attr", "(Ljava/lang/String;)Ljava/lang/String;", "GetAttr_Ljava_lang_String_Handler")]
		public virtual unsafe string Attr (string attributeKey)
		{
			const string __id = "attr.(Ljava/lang/String;)Ljava/lang/String;";

			IntPtr native_attributeKey = JNIEnv.NewString (attributeKey);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_attributeKey);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_attributeKey);
			}
		}

		/// <summary>
		/// The two-argument overload has its own delegate and cache field, because Java tells the
		/// overloads apart by signature.
		/// </summary>
		static Delegate GetAttr_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_attr_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_attr_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Attr_Ljava_lang_String_Ljava_lang_String_);
			return cb_attr_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Both strings are copied out without taking ownership; the Node result goes back to Java
		/// as a new local reference.
		/// </summary>
		static IntPtr n_Attr_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_attributeKey, IntPtr native_attributeValue)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string attributeKey = JNIEnv.GetString (native_attributeKey, JniHandleOwnership.DoNotTransfer);
			string attributeValue = JNIEnv.GetString (native_attributeValue, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Attr (attributeKey, attributeValue));
		}

		/// <summary>
		/// Two-string overload whose Java signature in __id returns a Node rather than a string.
		/// That result is wrapped the same way as After's.
		/// </summary>
		[global::Android.Runtime.Register ("attr", "(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Node;", "GetAttr_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Node Attr (string attributeKey, string attributeValue)
		{
			const string __id = "attr.(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Node;";

			// Both Java strings are created before the try, and the finally frees both whatever
			// the Java call does.
			IntPtr native_attributeKey = JNIEnv.NewString (attributeKey);
			IntPtr native_attributeValue = JNIEnv.NewString (attributeValue);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_attributeKey);
				__args [1] = new JniArgumentValue (native_attributeValue);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_attributeKey);
				JNIEnv.DeleteLocalRef (native_attributeValue);
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java attributes().
		/// </summary>
		static Delegate GetAttributesHandler ()
		{
			if (cb_attributes == null)
				cb_attributes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Attributes);
			return cb_attributes;
		}

		/// <summary>
		/// Hands the subclass's Attributes object to Java as a new local reference.
		/// </summary>
		static IntPtr n_Attributes (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Attributes ());
		}

		/// <summary>
		/// Abstract: a subclass supplies the Attributes object, and Java reaches it only through
		/// n_Attributes.
		/// </summary>
		[global::Android.Runtime.Register ("attributes", "()Lorg/jsoup/nodes/Attributes;", "GetAttributesHandler")]
		public abstract global::Org.JsoupLib.Nodes.Attributes Attributes ();

		/// <summary>
		/// Caches the callback delegate for Java baseUri().
		/// </summary>
		static Delegate GetBaseUriHandler ()
		{
			if (cb_baseUri == null)
				cb_baseUri = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_BaseUri);
			return cb_baseUri;
		}

		/// <summary>
		/// Converts the subclass's base URI string into a new jstring for the Java caller.
		/// </summary>
		static IntPtr n_BaseUri (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.BaseUri ());
		}

		/// <summary>
		/// Abstract; no C#-to-Java call exists for it in this class.
		/// </summary>
		[global::Android.Runtime.Register ("baseUri", "()Ljava/lang/String;", "GetBaseUriHandler")]
		public abstract string BaseUri ();

		/// <summary>
		/// Caches the callback delegate for Java before(String).
		/// </summary>
		static Delegate GetBefore_Ljava_lang_String_Handler ()
		{
			if (cb_before_Ljava_lang_String_ == null)
				cb_before_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Before_Ljava_lang_String_);
			return cb_before_Ljava_lang_String_;
		}

		/// <summary>
		/// Mirrors n_After_Ljava_lang_String_ for the before(String) callback.
		/// </summary>
		static IntPtr n_Before_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_html)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string html = JNIEnv.GetString (native_html, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Before (html));
		}

		/// <summary>
		/// Same marshaling as After(string), but for Java before(String).
		/// </summary>
		[global::Android.Runtime.Register ("before", "(Ljava/lang/String;)Lorg/jsoup/nodes/Node;", "GetBefore_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Node Before (string html)
		{
			const string __id = "before.(Ljava/lang/String;)Lorg/jsoup/nodes/Node;";

			IntPtr native_html = JNIEnv.NewString (html);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_html);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_html);
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java before(Node).
		/// </summary>
		static Delegate GetBefore_Lorg_jsoup_nodes_Node_Handler ()
		{
			if (cb_before_Lorg_jsoup_nodes_Node_ == null)
				cb_before_Lorg_jsoup_nodes_Node_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Before_Lorg_jsoup_nodes_Node_);
			return cb_before_Lorg_jsoup_nodes_Node_;
		}

		/// <summary>
		/// Resolves the argument node's peer and returns the override's result as a new local
		/// reference.
		/// </summary>
		static IntPtr n_Before_Lorg_jsoup_nodes_Node_ (IntPtr jnienv, IntPtr native__this, IntPtr native_node)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Nodes.Node node = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (native_node, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Before (node));
		}

		/// <summary>
		/// Same as After(Node): the existing handle is passed, or a null reference for null.
		/// </summary>
		[global::Android.Runtime.Register ("before", "(Lorg/jsoup/nodes/Node;)Lorg/jsoup/nodes/Node;", "GetBefore_Lorg_jsoup_nodes_Node_Handler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Node Before (global::Org.JsoupLib.Nodes.Node node)
		{
			const string __id = "before.(Lorg/jsoup/nodes/Node;)Lorg/jsoup/nodes/Node;";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((node == null) ? IntPtr.Zero : ((global::Java.Lang.Object) node).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for Java childNode(int).
		/// </summary>
		static Delegate GetChildNode_IHandler ()
		{
			if (cb_childNode_I == null)
				cb_childNode_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_ChildNode_I);
			return cb_childNode_I;
		}

		/// <summary>
		/// The index arrives as a plain JNI int and needs no conversion.
		/// </summary>
		static IntPtr n_ChildNode_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ChildNode (index));
		}

		/// <summary>
		/// The index is passed unchecked as a JNI int, so bounds are enforced only by the Java
		/// side. An exception raised there surfaces in C# as a managed Java exception.
		/// </summary>
		[global::Android.Runtime.Register ("childNode", "(I)Lorg/jsoup/nodes/Node;", "GetChildNode_IHandler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Node ChildNode (int index)
		{
			const string __id = "childNode.(I)Lorg/jsoup/nodes/Node;";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for Java childNodeSize().
		/// </summary>
		static Delegate GetChildNodeSizeHandler ()
		{
			if (cb_childNodeSize == null)
				cb_childNodeSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ChildNodeSize);
			return cb_childNodeSize;
		}

		/// <summary>
		/// Returns the subclass's count straight to Java as an int.
		/// </summary>
		static int n_ChildNodeSize (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ChildNodeSize ();
		}

		/// <summary>
		/// Abstract: subclasses report how many children they hold.
		/// </summary>
		[global::Android.Runtime.Register ("childNodeSize", "()I", "GetChildNodeSizeHandler")]
		public abstract int ChildNodeSize ();

		/// <summary>
		/// Caches the callback delegate for Java childNodes().
		/// </summary>
		static Delegate GetChildNodesHandler ()
		{
			if (cb_childNodes == null)
				cb_childNodes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ChildNodes);
			return cb_childNodes;
		}

		/// <summary>
		/// JavaList.ToLocalJniHandle turns the returned C# IList into a Java List handle for the
		/// caller.
		/// </summary>
		static IntPtr n_ChildNodes (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaList<global::Org.JsoupLib.Nodes.Node>.ToLocalJniHandle (__this.ChildNodes ());
		}

		/// <summary>
		/// Returns Java's List wrapped as a JavaList. Reads and writes on it go through JNI to that
		/// Java list rather than to a managed snapshot.
		/// </summary>
		[global::Android.Runtime.Register ("childNodes", "()Ljava/util/List;", "GetChildNodesHandler")]
		public virtual unsafe System.Collections.Generic.IList<Org.JsoupLib.Nodes.Node> ChildNodes ()
		{
			const string __id = "childNodes.()Ljava/util/List;";

			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Android.Runtime.JavaList<Org.JsoupLib.Nodes.Node>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for Java childNodesAsArray().
		/// </summary>
		static Delegate GetChildNodesAsArrayHandler ()
		{
			if (cb_childNodesAsArray == null)
				cb_childNodesAsArray = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ChildNodesAsArray);
			return cb_childNodesAsArray;
		}

		/// <summary>
		/// NewArray builds a new Java array from the managed result and returns it to Java.
		/// </summary>
		static IntPtr n_ChildNodesAsArray (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.ChildNodesAsArray ());
		}

		/// <summary>
		/// Unlike ChildNodes, this returns a managed array copied element by element from the Java
		/// array. Changes made later to either array are not seen by the other.
		/// </summary>
		[global::Android.Runtime.Register ("childNodesAsArray", "()[Lorg/jsoup/nodes/Node;", "GetChildNodesAsArrayHandler")]
		protected virtual unsafe global::Org.JsoupLib.Nodes.Node[] ChildNodesAsArray ()
		{
			const string __id = "childNodesAsArray.()[Lorg/jsoup/nodes/Node;";

			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return (global::Org.JsoupLib.Nodes.Node[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Org.JsoupLib.Nodes.Node));
		}

		/// <summary>
		/// Caches the callback delegate for Java childNodesCopy().
		/// </summary>
		static Delegate GetChildNodesCopyHandler ()
		{
			if (cb_childNodesCopy == null)
				cb_childNodesCopy = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ChildNodesCopy);
			return cb_childNodesCopy;
		}

		/// <summary>
		/// Converts the override's list into a Java List handle, as n_ChildNodes does.
		/// </summary>
		static IntPtr n_ChildNodesCopy (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaList<global::Org.JsoupLib.Nodes.Node>.ToLocalJniHandle (__this.ChildNodesCopy ());
		}

		/// <summary>
		/// Wrapped with JavaList exactly as in ChildNodes; any difference between the two lists
		/// comes from the Java side.
		/// </summary>
		[global::Android.Runtime.Register ("childNodesCopy", "()Ljava/util/List;", "GetChildNodesCopyHandler")]
		public virtual unsafe System.Collections.Generic.IList<Org.JsoupLib.Nodes.Node> ChildNodesCopy ()
		{
			const string __id = "childNodesCopy.()Ljava/util/List;";

			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Android.Runtime.JavaList<Org.JsoupLib.Nodes.Node>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for Java clearAttributes().
		/// </summary>
		static Delegate GetClearAttributesHandler ()
		{
			if (cb_clearAttributes == null)
				cb_clearAttributes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ClearAttributes);
			return cb_clearAttributes;
		}

		/// <summary>
		/// Returns the override's Node result to Java as a new local reference.
		/// </summary>
		static IntPtr n_ClearAttributes (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ClearAttributes ());
		}

		/// <summary>
		/// No arguments; Java's returned Node is wrapped, or null if Java returns null.
		/// </summary>
		[global::Android.Runtime.Register ("clearAttributes", "()Lorg/jsoup/nodes/Node;", "GetClearAttributesHandler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Node ClearAttributes ()
		{
			const string __id = "clearAttributes.()Lorg/jsoup/nodes/Node;";

			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Clone calls Java clone() with the covariant Node return type declared in __id. This
		/// satisfies ICloneable, and the result is wrapped like any other Node return.
		/// </summary>
		[global::Android.Runtime.Register ("clone", "()Lorg/jsoup/nodes/Node;", "GetCloneHandler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Node Clone ()
		{
			const string __id = "clone.()Lorg/jsoup/nodes/Node;";

			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			var __r = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			return __r;
		}
		/// <summary>
		/// Connector for Java clone(). It is declared after Clone, which does not matter, because
		/// the runtime looks it up by the name in the Register attribute.
		/// </summary>
		static Delegate GetCloneHandler ()
		{
			if (cb_clone == null)
				cb_clone = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Clone);
			return cb_clone;
		}

		/// <summary>
		/// Calls the managed Clone, which may be a subclass override, and returns its result to
		/// Java.
		/// </summary>
		static IntPtr n_Clone (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Clone ());
		}

		/// <summary>
		/// Caches the callback delegate for Java doClone(Node).
		/// </summary>
		static Delegate GetDoClone_Lorg_jsoup_nodes_Node_Handler ()
		{
			if (cb_doClone_Lorg_jsoup_nodes_Node_ == null)
				cb_doClone_Lorg_jsoup_nodes_Node_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_DoClone_Lorg_jsoup_nodes_Node_);
			return cb_doClone_Lorg_jsoup_nodes_Node_;
		}

		/// <summary>
		/// The parent handle may be null, which becomes a null managed argument.
		/// </summary>
		static IntPtr n_DoClone_Lorg_jsoup_nodes_Node_ (IntPtr jnienv, IntPtr native__this, IntPtr native_parent)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Nodes.Node parent = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (native_parent, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.DoClone (parent));
		}

		/// <summary>
		/// Sends parent, or a null reference when it is null, and wraps the clone that Java
		/// returns.
		/// </summary>
		[global::Android.Runtime.Register ("doClone", "(Lorg/jsoup/nodes/Node;)Lorg/jsoup/nodes/Node;", "GetDoClone_Lorg_jsoup_nodes_Node_Handler")]
		protected virtual unsafe global::Org.JsoupLib.Nodes.Node DoClone (global::Org.JsoupLib.Nodes.Node parent)
		{
			const string __id = "doClone.(Lorg/jsoup/nodes/Node;)Lorg/jsoup/nodes/Node;";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((parent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) parent).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for Java doSetBaseUri(String).
		/// </summary>
		static Delegate GetDoSetBaseUri_Ljava_lang_String_Handler ()
		{
			if (cb_doSetBaseUri_Ljava_lang_String_ == null)
				cb_doSetBaseUri_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DoSetBaseUri_Ljava_lang_String_);
			return cb_doSetBaseUri_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the jstring argument and passes it to the subclass implementation; nothing is
		/// returned.
		/// </summary>
		static void n_DoSetBaseUri_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DoSetBaseUri (p0);
		}

		/// <summary>
		/// Abstract: only reached from Java, through n_DoSetBaseUri_Ljava_lang_String_.
		/// </summary>
		[global::Android.Runtime.Register ("doSetBaseUri", "(Ljava/lang/String;)V", "GetDoSetBaseUri_Ljava_lang_String_Handler")]
		protected abstract void DoSetBaseUri (string p0);

		/// <summary>
		/// Caches the callback delegate for Java empty().
		/// </summary>
		static Delegate GetEmptyHandler ()
		{
			if (cb_empty == null)
				cb_empty = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Empty);
			return cb_empty;
		}

		/// <summary>
		/// Returns the override's Node to Java as a new local reference.
		/// </summary>
		static IntPtr n_Empty (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Empty ());
		}

		/// <summary>
		/// Abstract: the subclass returns the node to hand back to Java.
		/// </summary>
		[global::Android.Runtime.Register ("empty", "()Lorg/jsoup/nodes/Node;", "GetEmptyHandler")]
		public abstract global::Org.JsoupLib.Nodes.Node Empty ();

		/// <summary>
		/// Caches the callback delegate for Java ensureChildNodes().
		/// </summary>
		static Delegate GetEnsureChildNodesHandler ()
		{
			if (cb_ensureChildNodes == null)
				cb_ensureChildNodes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_EnsureChildNodes);
			return cb_ensureChildNodes;
		}

		/// <summary>
		/// Wraps the subclass's IList as a Java List handle for the caller.
		/// </summary>
		static IntPtr n_EnsureChildNodes (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaList<global::Org.JsoupLib.Nodes.Node>.ToLocalJniHandle (__this.EnsureChildNodes ());
		}

		/// <summary>
		/// Abstract: the subclass provides the backing child list; Java reaches it through
		/// n_EnsureChildNodes.
		/// </summary>
		[global::Android.Runtime.Register ("ensureChildNodes", "()Ljava/util/List;", "GetEnsureChildNodesHandler")]
		protected abstract System.Collections.Generic.IList<Org.JsoupLib.Nodes.Node> EnsureChildNodes ();

		/// <summary>
		/// The filter interface is cast to Java.Lang.Object to read its handle, so an INodeFilter
		/// implementation that is not a Java.Lang.Object fails that cast with InvalidCastException.
		/// </summary>
		[global::Android.Runtime.Register ("filter", "(Lorg/jsoup/select/NodeFilter;)Lorg/jsoup/nodes/Node;", "GetFilter_Lorg_jsoup_select_NodeFilter_Handler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Node Filter (global::Org.JsoupLib.Select.INodeFilter nodeFilter)
		{
			const string __id = "filter.(Lorg/jsoup/select/NodeFilter;)Lorg/jsoup/nodes/Node;";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((nodeFilter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) nodeFilter).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			var __r = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			return __r;
		}
		/// <summary>
		/// Connector for Java filter(NodeFilter), declared after the wrapper it serves.
		/// </summary>
		static Delegate GetFilter_Lorg_jsoup_select_NodeFilter_Handler ()
		{
			if (cb_filter_Lorg_jsoup_select_NodeFilter_ == null)
				cb_filter_Lorg_jsoup_select_NodeFilter_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Filter_Lorg_jsoup_select_NodeFilter_);
			return cb_filter_Lorg_jsoup_select_NodeFilter_;
		}

		/// <summary>
		/// The ! only silences the nullable warning. A null Java filter still arrives here as null
		/// and is passed on to the override unchanged.
		/// </summary>
		static IntPtr n_Filter_Lorg_jsoup_select_NodeFilter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_nodeFilter)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.INodeFilter nodeFilter = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.INodeFilter> (native_nodeFilter, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Filter (nodeFilter));
		}

		/// <summary>
		/// Caches the callback delegate for Java hasAttr(String).
		/// </summary>
		static Delegate GetHasAttr_Ljava_lang_String_Handler ()
		{
			if (cb_hasAttr_Ljava_lang_String_ == null)
				cb_hasAttr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_HasAttr_Ljava_lang_String_);
			return cb_hasAttr_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the key and returns the managed answer directly as a JNI boolean.
		/// </summary>
		static bool n_HasAttr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_attributeKey)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string attributeKey = JNIEnv.GetString (native_attributeKey, JniHandleOwnership.DoNotTransfer);
			return __this.HasAttr (attributeKey);
		}

		/// <summary>
		/// Boolean result comes straight from InvokeVirtualBooleanMethod; only the key's temporary
		/// jstring needs freeing.
		/// </summary>
		[global::Android.Runtime.Register ("hasAttr", "(Ljava/lang/String;)Z", "GetHasAttr_Ljava_lang_String_Handler")]
		public virtual unsafe bool HasAttr (string attributeKey)
		{
			const string __id = "hasAttr.(Ljava/lang/String;)Z";

			IntPtr native_attributeKey = JNIEnv.NewString (attributeKey);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_attributeKey);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_attributeKey);
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java hasSameValue(Object).
		/// </summary>
		static Delegate GetHasSameValue_Ljava_lang_Object_Handler ()
		{
			if (cb_hasSameValue_Ljava_lang_Object_ == null)
				cb_hasSameValue_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_HasSameValue_Ljava_lang_Object_);
			return cb_hasSameValue_Ljava_lang_Object_;
		}

		/// <summary>
		/// The argument is resolved as a plain Java.Lang.Object, since Java may pass any object
		/// type.
		/// </summary>
		static bool n_HasSameValue_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_o)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object o = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_o, JniHandleOwnership.DoNotTransfer);
			return __this.HasSameValue (o);
		}

		/// <summary>
		/// Accepts any Java object, not only a Node; a null o is sent as a null reference.
		/// </summary>
		[global::Android.Runtime.Register ("hasSameValue", "(Ljava/lang/Object;)Z", "GetHasSameValue_Ljava_lang_Object_Handler")]
		public virtual unsafe bool HasSameValue (global::Java.Lang.Object o)
		{
			const string __id = "hasSameValue.(Ljava/lang/Object;)Z";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((o == null) ? IntPtr.Zero : o.Handle);
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
		}

		/// <summary>
		/// Caches the callback delegate for Java html(Appendable).
		/// </summary>
		static Delegate GetHtml_Ljava_lang_Appendable_Handler ()
		{
			if (cb_html_Ljava_lang_Appendable_ == null)
				cb_html_Ljava_lang_Appendable_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Html_Ljava_lang_Appendable_);
			return cb_html_Ljava_lang_Appendable_;
		}

		/// <summary>
		/// The appendable is resolved as a general Java.Lang.Object peer, because the Java
		/// parameter is a type variable.
		/// </summary>
		static IntPtr n_Html_Ljava_lang_Appendable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_appendable)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object appendable = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_appendable, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Html (appendable));
		}

		/// <summary>
		/// Java declares html with a type parameter T extends Appendable. After erasure the wrapper
		/// takes and returns Java.Lang.Object, so callers cast the result back to their appendable
		/// type.
		/// </summary>
		[global::Android.Runtime.Register ("html", "(Ljava/lang/Appendable;)Ljava/lang/Appendable;", "GetHtml_Ljava_lang_Appendable_Handler")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T extends java.lang.Appendable"})]
		public virtual unsafe global::Java.Lang.Object Html (global::Java.Lang.Object appendable)
		{
			const string __id = "html.(Ljava/lang/Appendable;)Ljava/lang/Appendable;";

			// Unlike the other object arguments, this makes a new local reference for appendable
			// and deletes it in the finally. A null appendable gives a null handle.
			IntPtr native_appendable = JNIEnv.ToLocalJniHandle (appendable);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_appendable);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_appendable);
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java indent(Appendable, int, OutputSettings).
		/// </summary>
		static Delegate GetIndent_Ljava_lang_Appendable_ILorg_jsoup_nodes_Document_OutputSettings_Handler ()
		{
			if (cb_indent_Ljava_lang_Appendable_ILorg_jsoup_nodes_Document_OutputSettings_ == null)
				cb_indent_Ljava_lang_Appendable_ILorg_jsoup_nodes_Document_OutputSettings_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, IntPtr>) n_Indent_Ljava_lang_Appendable_ILorg_jsoup_nodes_Document_OutputSettings_);
			return cb_indent_Ljava_lang_Appendable_ILorg_jsoup_nodes_Document_OutputSettings_;
		}

		/// <summary>
		/// Resolves the accumulator as IAppendable and the settings as Document.OutputSettings
		/// peers before calling the override.
		/// </summary>
		static void n_Indent_Ljava_lang_Appendable_ILorg_jsoup_nodes_Document_OutputSettings_ (IntPtr jnienv, IntPtr native__this, IntPtr native_accum, int depth, IntPtr native__out)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IAppendable accum = global::Java.Lang.Object.GetObject<global::Java.Lang.IAppendable> (native_accum, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Nodes.Document.OutputSettings @out = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Document.OutputSettings> (native__out, JniHandleOwnership.DoNotTransfer);
			__this.Indent (accum, depth, @out);
		}

		[global::Android.Runtime.Register ("indent", "(Ljava/lang/Appendable;ILorg/jsoup/nodes/Document$OutputSettings;)V", "GetIndent_Ljava_lang_Appendable_ILorg_jsoup_nodes_Document_OutputSettings_Handler")]
		protected virtual unsafe void Indent (global::Java.Lang.IAppendable accum, int depth, global::Org.JsoupLib.Nodes.Document.OutputSettings @out)
		{
			const string __id = "indent.(Ljava/lang/Appendable;ILorg/jsoup/nodes/Document$OutputSettings;)V";

			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue ((accum == null) ? IntPtr.Zero : ((global::Java.Lang.Object) accum).Handle);
			__args [1] = new JniArgumentValue (depth);
			__args [2] = new JniArgumentValue ((@out == null) ? IntPtr.Zero : ((global::Java.Lang.Object) @out).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Caches the callback delegate for Java nextSibling().
		/// </summary>
		static Delegate GetNextSiblingHandler ()
		{
			if (cb_nextSibling == null)
				cb_nextSibling = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_NextSibling);
			return cb_nextSibling;
		}

		/// <summary>
		/// Returns the override's sibling, or null, as a new local reference.
		/// </summary>
		static IntPtr n_NextSibling (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.NextSibling ());
		}

		/// <summary>
		/// No arguments; the returned sibling is wrapped, and a null Java result gives null.
		/// </summary>
		[global::Android.Runtime.Register ("nextSibling", "()Lorg/jsoup/nodes/Node;", "GetNextSiblingHandler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Node NextSibling ()
		{
			const string __id = "nextSibling.()Lorg/jsoup/nodes/Node;";

			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for Java nodeName().
		/// </summary>
		static Delegate GetNodeNameHandler ()
		{
			if (cb_nodeName == null)
				cb_nodeName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_NodeName);
			return cb_nodeName;
		}

		/// <summary>
		/// Converts the subclass's name into a new jstring for Java.
		/// </summary>
		static IntPtr n_NodeName (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.NodeName ());
		}

		/// <summary>
		/// Abstract: each concrete node type supplies its own name.
		/// </summary>
		[global::Android.Runtime.Register ("nodeName", "()Ljava/lang/String;", "GetNodeNameHandler")]
		public abstract string NodeName ();

		/// <summary>
		/// Caches the callback delegate for Java outerHtml() with no arguments.
		/// </summary>
		static Delegate GetOuterHtmlHandler ()
		{
			if (cb_outerHtml == null)
				cb_outerHtml = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_OuterHtml);
			return cb_outerHtml;
		}

		/// <summary>
		/// Returns the managed markup string to Java as a new jstring.
		/// </summary>
		static IntPtr n_OuterHtml (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.OuterHtml ());
		}

		/// <summary>
		/// Reads Java's string result and frees its local reference through TransferLocalRef.
		/// </summary>
		[global::Android.Runtime.Register ("outerHtml", "()Ljava/lang/String;", "GetOuterHtmlHandler")]
		public virtual unsafe string OuterHtml ()
		{
			const string __id = "outerHtml.()Ljava/lang/String;";

			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for the void outerHtml(Appendable) overload.
		/// </summary>
		static Delegate GetOuterHtml_Ljava_lang_Appendable_Handler ()
		{
			if (cb_outerHtml_Ljava_lang_Appendable_ == null)
				cb_outerHtml_Ljava_lang_Appendable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OuterHtml_Ljava_lang_Appendable_);
			return cb_outerHtml_Ljava_lang_Appendable_;
		}

		/// <summary>
		/// Resolves the accumulator peer and calls the void override; nothing goes back to Java.
		/// </summary>
		static void n_OuterHtml_Ljava_lang_Appendable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_accum)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IAppendable accum = global::Java.Lang.Object.GetObject<global::Java.Lang.IAppendable> (native_accum, JniHandleOwnership.DoNotTransfer);
			__this.OuterHtml (accum);
		}

		/// <summary>
		/// Protected overload that writes into accum rather than returning a string; a null accum
		/// is sent as a null reference.
		/// </summary>
		[global::Android.Runtime.Register ("outerHtml", "(Ljava/lang/Appendable;)V", "GetOuterHtml_Ljava_lang_Appendable_Handler")]
		protected virtual unsafe void OuterHtml (global::Java.Lang.IAppendable accum)
		{
			const string __id = "outerHtml.(Ljava/lang/Appendable;)V";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((accum == null) ? IntPtr.Zero : ((global::Java.Lang.Object) accum).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Caches the callback delegate for Java ownerDocument().
		/// </summary>
		static Delegate GetOwnerDocumentHandler ()
		{
			if (cb_ownerDocument == null)
				cb_ownerDocument = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_OwnerDocument);
			return cb_ownerDocument;
		}

		/// <summary>
		/// Returns the override's Document to Java, or a null handle.
		/// </summary>
		static IntPtr n_OwnerDocument (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.OwnerDocument ());
		}

		/// <summary>
		/// The result is typed as Document, so GetObject wraps the Java object as a Document peer;
		/// a null Java result gives null.
		/// </summary>
		[global::Android.Runtime.Register ("ownerDocument", "()Lorg/jsoup/nodes/Document;", "GetOwnerDocumentHandler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Document OwnerDocument ()
		{
			const string __id = "ownerDocument.()Lorg/jsoup/nodes/Document;";

			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Document> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for Java parent().
		/// </summary>
		static Delegate GetParentHandler ()
		{
			if (cb_parent == null)
				cb_parent = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Parent);
			return cb_parent;
		}

		/// <summary>
		/// Returns the override's parent node to Java as a new local reference.
		/// </summary>
		static IntPtr n_Parent (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Parent ());
		}

		/// <summary>
		/// Virtual counterpart of ParentNode; a C# override here is reachable from Java through
		/// n_Parent.
		/// </summary>
		[global::Android.Runtime.Register ("parent", "()Lorg/jsoup/nodes/Node;", "GetParentHandler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Node Parent ()
		{
			const string __id = "parent.()Lorg/jsoup/nodes/Node;";

			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// No connector is registered, because the third Register argument is empty, so Java never
		/// calls into C# for parentNode. InvokeNonvirtualObjectMethod always runs the
		/// implementation declared on org/jsoup/nodes/Node, whatever class the Java object really
		/// is.
		/// </summary>
		[global::Android.Runtime.Register ("parentNode", "()Lorg/jsoup/nodes/Node;", "")]
		public unsafe global::Org.JsoupLib.Nodes.Node ParentNode ()
		{
			const string __id = "parentNode.()Lorg/jsoup/nodes/Node;";

			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			var __r = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			return __r;
		}

		/// <summary>
		/// Caches the callback delegate for Java previousSibling().
		/// </summary>
		static Delegate GetPreviousSiblingHandler ()
		{
			if (cb_previousSibling == null)
				cb_previousSibling = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_PreviousSibling);
			return cb_previousSibling;
		}

		/// <summary>
		/// Returns the override's sibling to Java, or a null handle.
		/// </summary>
		static IntPtr n_PreviousSibling (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.PreviousSibling ());
		}

		/// <summary>
		/// Wraps the sibling that Java returns, or gives null.
		/// </summary>
		[global::Android.Runtime.Register ("previousSibling", "()Lorg/jsoup/nodes/Node;", "GetPreviousSiblingHandler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Node PreviousSibling ()
		{
			const string __id = "previousSibling.()Lorg/jsoup/nodes/Node;";

			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for Java remove(); the Action shape reflects its void,
		/// no-argument form.
		/// </summary>
		static Delegate GetRemoveHandler ()
		{
			if (cb_remove == null)
				cb_remove = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Remove);
			return cb_remove;
		}

		/// <summary>
		/// Calls the managed Remove; there is no result to convert.
		/// </summary>
		static void n_Remove (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Remove ();
		}

		/// <summary>
		/// Void, argument-free call, so there is nothing to marshal or free.
		/// </summary>
		[global::Android.Runtime.Register ("remove", "()V", "GetRemoveHandler")]
		public virtual unsafe void Remove ()
		{
			const string __id = "remove.()V";

			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Caches the callback delegate for Java removeAttr(String).
		/// </summary>
		static Delegate GetRemoveAttr_Ljava_lang_String_Handler ()
		{
			if (cb_removeAttr_Ljava_lang_String_ == null)
				cb_removeAttr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_RemoveAttr_Ljava_lang_String_);
			return cb_removeAttr_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the key and returns the override's Node as a new local reference.
		/// </summary>
		static IntPtr n_RemoveAttr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_attributeKey)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string attributeKey = JNIEnv.GetString (native_attributeKey, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.RemoveAttr (attributeKey));
		}

		/// <summary>
		/// Same string-argument pattern as Attr, with the Node that Java returns wrapped.
		/// </summary>
		[global::Android.Runtime.Register ("removeAttr", "(Ljava/lang/String;)Lorg/jsoup/nodes/Node;", "GetRemoveAttr_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Node RemoveAttr (string attributeKey)
		{
			const string __id = "removeAttr.(Ljava/lang/String;)Lorg/jsoup/nodes/Node;";

			IntPtr native_attributeKey = JNIEnv.NewString (attributeKey);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_attributeKey);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_attributeKey);
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java removeChild(Node).
		/// </summary>
		static Delegate GetRemoveChild_Lorg_jsoup_nodes_Node_Handler ()
		{
			if (cb_removeChild_Lorg_jsoup_nodes_Node_ == null)
				cb_removeChild_Lorg_jsoup_nodes_Node_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveChild_Lorg_jsoup_nodes_Node_);
			return cb_removeChild_Lorg_jsoup_nodes_Node_;
		}

		/// <summary>
		/// Resolves the child peer, which may be null, before calling the override.
		/// </summary>
		static void n_RemoveChild_Lorg_jsoup_nodes_Node_ (IntPtr jnienv, IntPtr native__this, IntPtr native__out)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Nodes.Node @out = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (native__out, JniHandleOwnership.DoNotTransfer);
			__this.RemoveChild (@out);
		}

		/// <summary>
		/// Protected, so it is reachable only from subclasses; a null child is sent as a null
		/// reference.
		/// </summary>
		[global::Android.Runtime.Register ("removeChild", "(Lorg/jsoup/nodes/Node;)V", "GetRemoveChild_Lorg_jsoup_nodes_Node_Handler")]
		protected virtual unsafe void RemoveChild (global::Org.JsoupLib.Nodes.Node @out)
		{
			const string __id = "removeChild.(Lorg/jsoup/nodes/Node;)V";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((@out == null) ? IntPtr.Zero : ((global::Java.Lang.Object) @out).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Caches the callback delegate for Java reparentChild(Node).
		/// </summary>
		static Delegate GetReparentChild_Lorg_jsoup_nodes_Node_Handler ()
		{
			if (cb_reparentChild_Lorg_jsoup_nodes_Node_ == null)
				cb_reparentChild_Lorg_jsoup_nodes_Node_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ReparentChild_Lorg_jsoup_nodes_Node_);
			return cb_reparentChild_Lorg_jsoup_nodes_Node_;
		}

		/// <summary>
		/// Resolves the child argument and forwards it to the managed ReparentChild.
		/// </summary>
		static void n_ReparentChild_Lorg_jsoup_nodes_Node_ (IntPtr jnienv, IntPtr native__this, IntPtr native_child)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Nodes.Node child = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (native_child, JniHandleOwnership.DoNotTransfer);
			__this.ReparentChild (child);
		}

		/// <summary>
		/// Passes the child's existing handle, so no temporary reference needs freeing.
		/// </summary>
		[global::Android.Runtime.Register ("reparentChild", "(Lorg/jsoup/nodes/Node;)V", "GetReparentChild_Lorg_jsoup_nodes_Node_Handler")]
		protected virtual unsafe void ReparentChild (global::Org.JsoupLib.Nodes.Node child)
		{
			const string __id = "reparentChild.(Lorg/jsoup/nodes/Node;)V";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((child == null) ? IntPtr.Zero : ((global::Java.Lang.Object) child).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Caches the callback delegate for Java replaceChild(Node, Node).
		/// </summary>
		static Delegate GetReplaceChild_Lorg_jsoup_nodes_Node_Lorg_jsoup_nodes_Node_Handler ()
		{
			if (cb_replaceChild_Lorg_jsoup_nodes_Node_Lorg_jsoup_nodes_Node_ == null)
				cb_replaceChild_Lorg_jsoup_nodes_Node_Lorg_jsoup_nodes_Node_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ReplaceChild_Lorg_jsoup_nodes_Node_Lorg_jsoup_nodes_Node_);
			return cb_replaceChild_Lorg_jsoup_nodes_Node_Lorg_jsoup_nodes_Node_;
		}

		static void n_ReplaceChild_Lorg_jsoup_nodes_Node_Lorg_jsoup_nodes_Node_ (IntPtr jnienv, IntPtr native__this, IntPtr native__out, IntPtr native__in)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Nodes.Node @out = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (native__out, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Nodes.Node @in = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (native__in, JniHandleOwnership.DoNotTransfer);
			__this.ReplaceChild (@out, @in);
		}

		[global::Android.Runtime.Register ("replaceChild", "(Lorg/jsoup/nodes/Node;Lorg/jsoup/nodes/Node;)V", "GetReplaceChild_Lorg_jsoup_nodes_Node_Lorg_jsoup_nodes_Node_Handler")]
		protected virtual unsafe void ReplaceChild (global::Org.JsoupLib.Nodes.Node @out, global::Org.JsoupLib.Nodes.Node @in)
		{
			const string __id = "replaceChild.(Lorg/jsoup/nodes/Node;Lorg/jsoup/nodes/Node;)V";

			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((@out == null) ? IntPtr.Zero : ((global::Java.Lang.Object) @out).Handle);
			__args [1] = new JniArgumentValue ((@in == null) ? IntPtr.Zero : ((global::Java.Lang.Object) @in).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Caches the callback delegate for Java replaceWith(Node).
		/// </summary>
		static Delegate GetReplaceWith_Lorg_jsoup_nodes_Node_Handler ()
		{
			if (cb_replaceWith_Lorg_jsoup_nodes_Node_ == null)
				cb_replaceWith_Lorg_jsoup_nodes_Node_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ReplaceWith_Lorg_jsoup_nodes_Node_);
			return cb_replaceWith_Lorg_jsoup_nodes_Node_;
		}

		/// <summary>
		/// Resolves the replacement node and calls the managed ReplaceWith.
		/// </summary>
		static void n_ReplaceWith_Lorg_jsoup_nodes_Node_ (IntPtr jnienv, IntPtr native__this, IntPtr native__in)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Nodes.Node @in = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (native__in, JniHandleOwnership.DoNotTransfer);
			__this.ReplaceWith (@in);
		}

		/// <summary>
		/// Sends the replacement node's handle, or a null reference for null.
		/// </summary>
		[global::Android.Runtime.Register ("replaceWith", "(Lorg/jsoup/nodes/Node;)V", "GetReplaceWith_Lorg_jsoup_nodes_Node_Handler")]
		public virtual unsafe void ReplaceWith (global::Org.JsoupLib.Nodes.Node @in)
		{
			const string __id = "replaceWith.(Lorg/jsoup/nodes/Node;)V";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((@in == null) ? IntPtr.Zero : ((global::Java.Lang.Object) @in).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Caches the callback delegate for Java root().
		/// </summary>
		static Delegate GetRootHandler ()
		{
			if (cb_root == null)
				cb_root = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Root);
			return cb_root;
		}

		/// <summary>
		/// Returns the override's root node to Java as a new local reference.
		/// </summary>
		static IntPtr n_Root (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Root ());
		}

		/// <summary>
		/// Wraps the Node that Java returns, or gives null.
		/// </summary>
		[global::Android.Runtime.Register ("root", "()Lorg/jsoup/nodes/Node;", "GetRootHandler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Node Root ()
		{
			const string __id = "root.()Lorg/jsoup/nodes/Node;";

			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for Java setBaseUri(String).
		/// </summary>
		static Delegate GetSetBaseUri_Ljava_lang_String_Handler ()
		{
			if (cb_setBaseUri_Ljava_lang_String_ == null)
				cb_setBaseUri_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetBaseUri_Ljava_lang_String_);
			return cb_setBaseUri_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the URI out of its jstring and calls the managed SetBaseUri.
		/// </summary>
		static void n_SetBaseUri_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_baseUri)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string baseUri = JNIEnv.GetString (native_baseUri, JniHandleOwnership.DoNotTransfer);
			__this.SetBaseUri (baseUri);
		}

		/// <summary>
		/// Public setter; unlike the abstract DoSetBaseUri, it has a C#-to-Java path. The temporary
		/// Java string is freed in the finally.
		/// </summary>
		[global::Android.Runtime.Register ("setBaseUri", "(Ljava/lang/String;)V", "GetSetBaseUri_Ljava_lang_String_Handler")]
		public virtual unsafe void SetBaseUri (string baseUri)
		{
			const string __id = "setBaseUri.(Ljava/lang/String;)V";

			IntPtr native_baseUri = JNIEnv.NewString (baseUri);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_baseUri);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_baseUri);
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java setParentNode(Node).
		/// </summary>
		static Delegate GetSetParentNode_Lorg_jsoup_nodes_Node_Handler ()
		{
			if (cb_setParentNode_Lorg_jsoup_nodes_Node_ == null)
				cb_setParentNode_Lorg_jsoup_nodes_Node_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetParentNode_Lorg_jsoup_nodes_Node_);
			return cb_setParentNode_Lorg_jsoup_nodes_Node_;
		}

		/// <summary>
		/// Resolves the parent argument, which may be null, and forwards it.
		/// </summary>
		static void n_SetParentNode_Lorg_jsoup_nodes_Node_ (IntPtr jnienv, IntPtr native__this, IntPtr native_parentNode)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Nodes.Node parentNode = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (native_parentNode, JniHandleOwnership.DoNotTransfer);
			__this.SetParentNode (parentNode);
		}

		/// <summary>
		/// Passes the parent's handle, or a null reference, to the protected Java setter.
		/// </summary>
		[global::Android.Runtime.Register ("setParentNode", "(Lorg/jsoup/nodes/Node;)V", "GetSetParentNode_Lorg_jsoup_nodes_Node_Handler")]
		protected virtual unsafe void SetParentNode (global::Org.JsoupLib.Nodes.Node parentNode)
		{
			const string __id = "setParentNode.(Lorg/jsoup/nodes/Node;)V";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((parentNode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) parentNode).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Caches the callback delegate for Java setSiblingIndex(int).
		/// </summary>
		static Delegate GetSetSiblingIndex_IHandler ()
		{
			if (cb_setSiblingIndex_I == null)
				cb_setSiblingIndex_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetSiblingIndex_I);
			return cb_setSiblingIndex_I;
		}

		/// <summary>
		/// The index arrives as a plain int and is passed through unchanged.
		/// </summary>
		static void n_SetSiblingIndex_I (IntPtr jnienv, IntPtr native__this, int siblingIndex)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetSiblingIndex (siblingIndex);
		}

		/// <summary>
		/// Sends the index as a JNI int with no range check here.
		/// </summary>
		[global::Android.Runtime.Register ("setSiblingIndex", "(I)V", "GetSetSiblingIndex_IHandler")]
		protected virtual unsafe void SetSiblingIndex (int siblingIndex)
		{
			const string __id = "setSiblingIndex.(I)V";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (siblingIndex);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Caches the callback delegate for Java shallowClone().
		/// </summary>
		static Delegate GetShallowCloneHandler ()
		{
			if (cb_shallowClone == null)
				cb_shallowClone = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ShallowClone);
			return cb_shallowClone;
		}

		/// <summary>
		/// Returns the override's copy to Java as a new local reference.
		/// </summary>
		static IntPtr n_ShallowClone (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ShallowClone ());
		}

		/// <summary>
		/// Wraps the copy that Java returns, in the same way as Clone.
		/// </summary>
		[global::Android.Runtime.Register ("shallowClone", "()Lorg/jsoup/nodes/Node;", "GetShallowCloneHandler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Node ShallowClone ()
		{
			const string __id = "shallowClone.()Lorg/jsoup/nodes/Node;";

			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for Java siblingIndex().
		/// </summary>
		static Delegate GetSiblingIndexHandler ()
		{
			if (cb_siblingIndex == null)
				cb_siblingIndex = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SiblingIndex);
			return cb_siblingIndex;
		}

		/// <summary>
		/// Returns the managed index straight to Java as an int.
		/// </summary>
		static int n_SiblingIndex (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SiblingIndex ();
		}

		/// <summary>
		/// InvokeVirtualInt32Method returns the Java int directly, so nothing needs converting or
		/// freeing.
		/// </summary>
		[global::Android.Runtime.Register ("siblingIndex", "()I", "GetSiblingIndexHandler")]
		public virtual unsafe int SiblingIndex ()
		{
			const string __id = "siblingIndex.()I";

			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}

		/// <summary>
		/// Caches the callback delegate for Java siblingNodes().
		/// </summary>
		static Delegate GetSiblingNodesHandler ()
		{
			if (cb_siblingNodes == null)
				cb_siblingNodes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_SiblingNodes);
			return cb_siblingNodes;
		}

		/// <summary>
		/// Converts the override's IList into a Java List handle.
		/// </summary>
		static IntPtr n_SiblingNodes (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaList<global::Org.JsoupLib.Nodes.Node>.ToLocalJniHandle (__this.SiblingNodes ());
		}

		/// <summary>
		/// Returns the Java List wrapped as a JavaList, as in ChildNodes.
		/// </summary>
		[global::Android.Runtime.Register ("siblingNodes", "()Ljava/util/List;", "GetSiblingNodesHandler")]
		public virtual unsafe System.Collections.Generic.IList<Org.JsoupLib.Nodes.Node> SiblingNodes ()
		{
			const string __id = "siblingNodes.()Ljava/util/List;";

			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Android.Runtime.JavaList<Org.JsoupLib.Nodes.Node>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// The visitor interface is cast to Java.Lang.Object for its handle, so the same cast rule
		/// as Filter applies; a null visitor is sent as a null reference.
		/// </summary>
		[global::Android.Runtime.Register ("traverse", "(Lorg/jsoup/select/NodeVisitor;)Lorg/jsoup/nodes/Node;", "GetTraverse_Lorg_jsoup_select_NodeVisitor_Handler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Node Traverse (global::Org.JsoupLib.Select.INodeVisitor nodeVisitor)
		{
			const string __id = "traverse.(Lorg/jsoup/select/NodeVisitor;)Lorg/jsoup/nodes/Node;";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((nodeVisitor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) nodeVisitor).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			var __r = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			return __r;
		}
		/// <summary>
		/// Connector for Java traverse(NodeVisitor), declared after the wrapper.
		/// </summary>
		static Delegate GetTraverse_Lorg_jsoup_select_NodeVisitor_Handler ()
		{
			if (cb_traverse_Lorg_jsoup_select_NodeVisitor_ == null)
				cb_traverse_Lorg_jsoup_select_NodeVisitor_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Traverse_Lorg_jsoup_select_NodeVisitor_);
			return cb_traverse_Lorg_jsoup_select_NodeVisitor_;
		}

		/// <summary>
		/// As in the Filter callback, the ! does not check for null; a null visitor reaches the
		/// override as null.
		/// </summary>
		static IntPtr n_Traverse_Lorg_jsoup_select_NodeVisitor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_nodeVisitor)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.INodeVisitor nodeVisitor = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.INodeVisitor> (native_nodeVisitor, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Traverse (nodeVisitor));
		}

		/// <summary>
		/// Caches the callback delegate for Java unwrap().
		/// </summary>
		static Delegate GetUnwrapHandler ()
		{
			if (cb_unwrap == null)
				cb_unwrap = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Unwrap);
			return cb_unwrap;
		}

		/// <summary>
		/// Returns the override's result to Java, or a null handle.
		/// </summary>
		static IntPtr n_Unwrap (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Unwrap ());
		}

		/// <summary>
		/// No arguments; the Node that Java returns is wrapped, and a null Java result gives null.
		/// </summary>
		[global::Android.Runtime.Register ("unwrap", "()Lorg/jsoup/nodes/Node;", "GetUnwrapHandler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Node Unwrap ()
		{
			const string __id = "unwrap.()Lorg/jsoup/nodes/Node;";

			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Sends html as a temporary Java string and wraps the Node that Java returns. The finally
		/// frees the string even when the call throws.
		/// </summary>
		[global::Android.Runtime.Register ("wrap", "(Ljava/lang/String;)Lorg/jsoup/nodes/Node;", "GetWrap_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Node Wrap (string html)
		{
			const string __id = "wrap.(Ljava/lang/String;)Lorg/jsoup/nodes/Node;";

			IntPtr native_html = JNIEnv.NewString (html);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_html);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				var __r = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				return __r;
			} finally {
				JNIEnv.DeleteLocalRef (native_html);
			}
		}
		/// <summary>
		/// Connector for Java wrap(String), declared after the wrapper it serves.
		/// </summary>
		static Delegate GetWrap_Ljava_lang_String_Handler ()
		{
			if (cb_wrap_Ljava_lang_String_ == null)
				cb_wrap_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Wrap_Ljava_lang_String_);
			return cb_wrap_Ljava_lang_String_;
		}

		/// <summary>
		/// GetString gives null for a null jstring. The ! only silences the compiler, so the
		/// override can still receive null html.
		/// </summary>
		static IntPtr n_Wrap_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_html)
		{
			global::Org.JsoupLib.Nodes.Node __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? html = JNIEnv.GetString (native_html, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Wrap (html));
		}
	}
}
