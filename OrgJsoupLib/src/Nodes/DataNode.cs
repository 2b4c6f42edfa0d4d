/*
 * Exposes the Java class org/jsoup/nodes/DataNode to managed code and routes calls both ways over
 * JNI. Managed-to-Java calls go through the shared _members table. It looks up each Java method by
 * a "name.signature" key and invokes it on this object's Java handle. String arguments become JNI
 * local references that a finally block releases. For Java-to-managed calls, each Register
 * attribute names a static Get...Handler method. That method lazily builds a delegate around an n_
 * method, which finds the managed peer, converts the arguments, calls the virtual managed member
 * and converts the result back into a JNI handle.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Nodes {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DataNode']"
	[global::Android.Runtime.Register ("org/jsoup/nodes/DataNode", DoNotGenerateAcw=true)]
	public class DataNode : global::Org.JsoupLib.Nodes.Node {
		/// <summary>
		/// Cached callback delegate for getWholeData; it stays null until the handler is first
		/// requested and is reused afterwards, and each cb_ field below follows the same pattern.
		/// </summary>
		static Delegate cb_getWholeData;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on WholeData; the Func shape (env, this) -&gt; IntPtr
		/// must match both n_GetWholeData and the Java signature "()Ljava/lang/String;", or the
		/// callback cannot be bound.
		/// </summary>
		static Delegate GetGetWholeDataHandler ()
		{
			if (cb_getWholeData == null)
				cb_getWholeData = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetWholeData);
			return cb_getWholeData;
		}

		/// <summary>
		/// Resolves the managed peer with DoNotTransfer because the incoming reference belongs to
		/// the JNI caller. It reads the virtual WholeData property, so a managed override is what
		/// Java sees, and returns the text as a new Java string.
		/// </summary>
		static IntPtr n_GetWholeData (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.DataNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).WholeData);
		}
#pragma warning restore 0169

		static Delegate cb_absUrl_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the callback for absUrl; the three IntPtr parameters are env, this and the single
		/// string argument, and the fourth is the returned string handle.
		/// </summary>
		static Delegate GetAbsUrl_Ljava_lang_String_Handler ()
		{
			if (cb_absUrl_Ljava_lang_String_ == null)
				cb_absUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_AbsUrl_Ljava_lang_String_);
			return cb_absUrl_Ljava_lang_String_;
		}

		/// <summary>
		/// Reads the argument without taking ownership, so its reference is not deleted here; the
		/// managed result is turned back into a Java string with NewString.
		/// </summary>
		static IntPtr n_AbsUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Org.JsoupLib.Nodes.DataNode __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.DataNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.AbsUrl (p0));
		}
#pragma warning restore 0169

		static Delegate cb_attr_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetAttr_Ljava_lang_String_Handler ()
		{
			// Shares the Java name attr with the two-argument overload below, so each gets its own
			// cached field keyed by its full signature.
			if (cb_attr_Ljava_lang_String_ == null)
				cb_attr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Attr_Ljava_lang_String_);
			return cb_attr_Ljava_lang_String_;
		}

		static IntPtr n_Attr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Org.JsoupLib.Nodes.DataNode __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.DataNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The one-argument attr returns a string, so its result is converted with NewString.
			return JNIEnv.NewString (__this.Attr (p0));
		}
#pragma warning restore 0169

		static Delegate cb_attr_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetAttr_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_attr_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_attr_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Attr_Ljava_lang_String_Ljava_lang_String_);
			return cb_attr_Ljava_lang_String_Ljava_lang_String_;
		}

		static IntPtr n_Attr_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			Org.JsoupLib.Nodes.DataNode __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.DataNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// The two-argument attr returns a Node rather than a string, so the Java handle of
			// that returned object is passed back through ToLocalJniHandle.
			return JNIEnv.ToLocalJniHandle (__this.Attr (p0, p1));
		}
#pragma warning restore 0169

		static Delegate cb_baseUri;
#pragma warning disable 0169
		static Delegate GetBaseUriHandler ()
		{
			if (cb_baseUri == null)
				cb_baseUri = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_BaseUri);
			return cb_baseUri;
		}

		static IntPtr n_BaseUri (IntPtr jnienv, IntPtr native__this)
		{
			// Calls the managed BaseUri override and returns its value to Java as a new string.
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.DataNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).BaseUri ());
		}
#pragma warning restore 0169

		static Delegate cb_childNodeSize;
#pragma warning disable 0169
		static Delegate GetChildNodeSizeHandler ()
		{
			if (cb_childNodeSize == null)
				cb_childNodeSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ChildNodeSize);
			return cb_childNodeSize;
		}

		static int n_ChildNodeSize (IntPtr jnienv, IntPtr native__this)
		{
			// An int crosses JNI unchanged, so the count is returned with no conversion step.
			return global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.DataNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ChildNodeSize ();
		}
#pragma warning restore 0169

		static Delegate cb_empty;
#pragma warning disable 0169
		static Delegate GetEmptyHandler ()
		{
			if (cb_empty == null)
				cb_empty = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Empty);
			return cb_empty;
		}

		static IntPtr n_Empty (IntPtr jnienv, IntPtr native__this)
		{
			// The returned Node is handed back to Java as a local reference to its Java peer.
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.DataNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Empty ());
		}
#pragma warning restore 0169

		static Delegate cb_hasAttr_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetHasAttr_Ljava_lang_String_Handler ()
		{
			if (cb_hasAttr_Ljava_lang_String_ == null)
				cb_hasAttr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_HasAttr_Ljava_lang_String_);
			return cb_hasAttr_Ljava_lang_String_;
		}

		static bool n_HasAttr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Org.JsoupLib.Nodes.DataNode __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.DataNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// A bool maps straight to the JNI boolean result, so only the argument needs
			// converting.
			return __this.HasAttr (p0);
		}
#pragma warning restore 0169

		static Delegate cb_nodeName;
#pragma warning disable 0169
		static Delegate GetNodeNameHandler ()
		{
			if (cb_nodeName == null)
				cb_nodeName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_NodeName);
			return cb_nodeName;
		}

		static IntPtr n_NodeName (IntPtr jnienv, IntPtr native__this)
		{
			// Returns the managed NodeName result to Java as a new string.
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.DataNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NodeName ());
		}
#pragma warning restore 0169

		static Delegate cb_removeAttr_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetRemoveAttr_Ljava_lang_String_Handler ()
		{
			if (cb_removeAttr_Ljava_lang_String_ == null)
				cb_removeAttr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_RemoveAttr_Ljava_lang_String_);
			return cb_removeAttr_Ljava_lang_String_;
		}

		static IntPtr n_RemoveAttr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Org.JsoupLib.Nodes.DataNode __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.DataNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Returns the Node that RemoveAttr produces as a local handle for the Java caller.
			return JNIEnv.ToLocalJniHandle (__this.RemoveAttr (p0));
		}
#pragma warning restore 0169

		static Delegate cb_setWholeData_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetWholeData_Ljava_lang_String_Handler ()
		{
			if (cb_setWholeData_Ljava_lang_String_ == null)
				cb_setWholeData_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetWholeData_Ljava_lang_String_);
			return cb_setWholeData_Ljava_lang_String_;
		}

		static IntPtr n_SetWholeData_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_data)
		{
			Org.JsoupLib.Nodes.DataNode __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.DataNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string data = JNIEnv.GetString (native_data, JniHandleOwnership.DoNotTransfer);
			// The parameter keeps the Java name data instead of p0, but the marshalling is the
			// same as in the other one-string callbacks.
			return JNIEnv.ToLocalJniHandle (__this.SetWholeData (data));
		}
#pragma warning restore 0169

		static Delegate cb_doSetBaseUri_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetDoSetBaseUri_Ljava_lang_String_Handler ()
		{
			if (cb_doSetBaseUri_Ljava_lang_String_ == null)
				cb_doSetBaseUri_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DoSetBaseUri_Ljava_lang_String_);
			return cb_doSetBaseUri_Ljava_lang_String_;
		}

		static void n_DoSetBaseUri_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_baseUri)
		{
			Org.JsoupLib.Nodes.DataNode __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.DataNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string baseUri = JNIEnv.GetString (native_baseUri, JniHandleOwnership.DoNotTransfer);
			// Nothing is returned, so after the call no JNI handle has to be made.
			__this.DoSetBaseUri (baseUri);
		}
#pragma warning restore 0169

		static Delegate cb_ensureChildNodes;
#pragma warning disable 0169
		static Delegate GetEnsureChildNodesHandler ()
		{
			if (cb_ensureChildNodes == null)
				cb_ensureChildNodes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_EnsureChildNodes);
			return cb_ensureChildNodes;
		}

		static IntPtr n_EnsureChildNodes (IntPtr jnienv, IntPtr native__this)
		{
			// Turns the managed list into a java.util.List handle, since the Java caller expects
			// that interface type.
			return global::Android.Runtime.JavaList<global::Org.JsoupLib.Nodes.Node>.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.DataNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).EnsureChildNodes ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Hides the base class's class_ref so callers get the JNI class handle of DataNode itself,
		/// taken from _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning this class's member table makes calls made by the base class resolve against
		/// DataNode's Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class handle of DataNode, taken from the same _members table as class_ref.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type that _members was built for, which is DataNode.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer states whether this wrapper takes over the given
		/// reference or leaves it with the caller.
		/// </summary>
		protected DataNode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DataNode']/constructor[@name='DataNode' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe DataNode (string data)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI constructor signature used both to find the Java constructor and to key the two
			// creation steps below.
			const string __id = "(Ljava/lang/String;)V";

			// A nonzero handle means a Java object is already bound to this instance, so the
			// constructor returns without creating a second one.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Creates a local reference for the argument; the finally block deletes it whether or
			// not construction throws.
			IntPtr native_data = JNIEnv.NewString (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				// Passing the runtime type instead of typeof(DataNode) lets a managed subclass be
				// created as its own registered Java type.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// TransferLocalRef hands the returned local reference to this wrapper, which then
				// holds its own reference to the new Java object.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs after SetHandle with the same signature and arguments, to complete
				// construction on the object now bound to this wrapper.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_data);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DataNode']/constructor[@name='DataNode' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		[global::System.Obsolete ("deprecated")]
		public unsafe DataNode (string data, string baseUri)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Two-string constructor signature; the arguments are passed to Java in the order
			// data, baseUri.
			const string __id = "(Ljava/lang/String;Ljava/lang/String;)V";

			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			IntPtr native_data = JNIEnv.NewString (data);
			IntPtr native_baseUri = JNIEnv.NewString (baseUri);
			try {
				// One stack slot per Java argument; the slot order must match the signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_baseUri);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Both argument references are released here, after construction has finished or
				// failed.
				JNIEnv.DeleteLocalRef (native_data);
				JNIEnv.DeleteLocalRef (native_baseUri);
			}
		}

		/// <summary>
		/// Static table that ties the Java class name to this type; every instance and static call
		/// in the class looks up its Java method through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/nodes/DataNode", typeof (DataNode));

		protected override unsafe bool HasAttributes {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DataNode']/method[@name='hasAttributes' and count(parameter)=0]"
			[Register ("hasAttributes", "()Z", "")]
			get {
				// Invoked nonvirtually, so DataNode's own Java implementation always runs even on
				// subclass instances. The empty handler name in Register means Java has no
				// callback route to a managed override.
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("hasAttributes.()Z", this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DataNode']/method[@name='getWholeData' and count(parameter)=0]"
		[Register ("getWholeData", "()Ljava/lang/String;", "GetGetWholeDataHandler")]
		public virtual unsafe string WholeData {
			get {
				// The method returns a local reference that GetString takes over with
				// TransferLocalRef and converts to a managed string.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getWholeData.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DataNode']/method[@name='absUrl' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("absUrl", "(Ljava/lang/String;)Ljava/lang/String;", "GetAbsUrl_Ljava_lang_String_Handler")]
		public override unsafe string AbsUrl (string p0)
		{
			// Java string for the argument; released in finally after the call returns or throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// The key "absUrl.(Ljava/lang/String;)Ljava/lang/String;" selects the exact Java
				// overload, and virtual invocation lets a Java subclass override take effect.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("absUrl.(Ljava/lang/String;)Ljava/lang/String;", this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DataNode']/method[@name='attr' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("attr", "(Ljava/lang/String;)Ljava/lang/String;", "GetAttr_Ljava_lang_String_Handler")]
		public override unsafe string Attr (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Same name as the two-argument attr, but this key's signature selects the
				// overload that takes one string and returns a string.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("attr.(Ljava/lang/String;)Ljava/lang/String;", this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DataNode']/method[@name='attr' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("attr", "(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Node;", "GetAttr_Ljava_lang_String_Ljava_lang_String_Handler")]
		public override unsafe global::Org.JsoupLib.Nodes.Node Attr (string p0, string p1)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("attr.(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Node;", this, __args);
				// The returned Java Node is wrapped as a managed Node, taking over the local
				// reference.
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DataNode']/method[@name='baseUri' and count(parameter)=0]"
		[Register ("baseUri", "()Ljava/lang/String;", "GetBaseUriHandler")]
		public override unsafe string BaseUri ()
		{
			// No arguments are passed, so null is given for the argument pointer and nothing has
			// to be released.
			return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("baseUri.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DataNode']/method[@name='childNodeSize' and count(parameter)=0]"
		[Register ("childNodeSize", "()I", "GetChildNodeSizeHandler")]
		public override unsafe int ChildNodeSize ()
		{
			// The Int32 variant returns the Java int directly.
			return _members.InstanceMethods.InvokeVirtualInt32Method ("childNodeSize.()I", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DataNode']/method[@name='createFromEncoded' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("createFromEncoded", "(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/DataNode;", "")]
		public static unsafe global::Org.JsoupLib.Nodes.DataNode CreateFromEncoded (string encodedData, string baseUri)
		{
			// Static Java method, so it goes through StaticMethods and needs no instance handle.
			// Its Register entry names no handler, so Java never calls back into managed code for
			// it.
			IntPtr native_encodedData = JNIEnv.NewString (encodedData);
			IntPtr native_baseUri = JNIEnv.NewString (baseUri);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_encodedData);
				__args [1] = new JniArgumentValue (native_baseUri);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("createFromEncoded.(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/DataNode;", __args);
				// Wraps the Java result as a DataNode, taking ownership of its local reference.
				return global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.DataNode> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_encodedData);
				JNIEnv.DeleteLocalRef (native_baseUri);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DataNode']/method[@name='empty' and count(parameter)=0]"
		[Register ("empty", "()Lorg/jsoup/nodes/Node;", "GetEmptyHandler")]
		public override unsafe global::Org.JsoupLib.Nodes.Node Empty ()
		{
			// Calls Java's empty() on this node and wraps the Node it returns.
			return global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Node> (_members.InstanceMethods.InvokeVirtualObjectMethod ("empty.()Lorg/jsoup/nodes/Node;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DataNode']/method[@name='hasAttr' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("hasAttr", "(Ljava/lang/String;)Z", "GetHasAttr_Ljava_lang_String_Handler")]
		public override unsafe bool HasAttr (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// The boolean result is returned straight from the call; the finally block still
				// releases the argument string.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("hasAttr.(Ljava/lang/String;)Z", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DataNode']/method[@name='nodeName' and count(parameter)=0]"
		[Register ("nodeName", "()Ljava/lang/String;", "GetNodeNameHandler")]
		public override unsafe string NodeName ()
		{
			// Returns the Java node name as a managed string.
			return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("nodeName.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DataNode']/method[@name='removeAttr' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("removeAttr", "(Ljava/lang/String;)Lorg/jsoup/nodes/Node;", "GetRemoveAttr_Ljava_lang_String_Handler")]
		public override unsafe global::Org.JsoupLib.Nodes.Node RemoveAttr (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("removeAttr.(Ljava/lang/String;)Lorg/jsoup/nodes/Node;", this, __args);
				// Wraps whatever Node the Java removeAttr returns.
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DataNode']/method[@name='setWholeData' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setWholeData", "(Ljava/lang/String;)Lorg/jsoup/nodes/DataNode;", "GetSetWholeData_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.DataNode SetWholeData (string data)
		{
			IntPtr native_data = JNIEnv.NewString (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				// The Java signature returns DataNode rather than Node, so the result is wrapped
				// as DataNode.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setWholeData.(Ljava/lang/String;)Lorg/jsoup/nodes/DataNode;", this, __args);
				return global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.DataNode> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DataNode']/method[@name='attributes' and count(parameter)=0]"
		[Register ("attributes", "()Lorg/jsoup/nodes/Attributes;", "")]
		public sealed override unsafe global::Org.JsoupLib.Nodes.Attributes Attributes ()
		{
			// Sealed and called nonvirtually, so the Java DataNode implementation always answers,
			// and the Register entry declares no callback handler.
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Attributes> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("attributes.()Lorg/jsoup/nodes/Attributes;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DataNode']/method[@name='doSetBaseUri' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("doSetBaseUri", "(Ljava/lang/String;)V", "GetDoSetBaseUri_Ljava_lang_String_Handler")]
		protected override unsafe void DoSetBaseUri (string baseUri)
		{
			IntPtr native_baseUri = JNIEnv.NewString (baseUri);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_baseUri);
				// Void call; only the argument reference needs cleaning up afterwards.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("doSetBaseUri.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_baseUri);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DataNode']/method[@name='ensureChildNodes' and count(parameter)=0]"
		[Register ("ensureChildNodes", "()Ljava/util/List;", "GetEnsureChildNodesHandler")]
		protected override unsafe global::System.Collections.Generic.IList<global::Org.JsoupLib.Nodes.Node> EnsureChildNodes ()
		{
			// Wraps the returned java.util.List handle as an IList<Node>, taking over its local
			// reference.
			return global::Android.Runtime.JavaList<global::Org.JsoupLib.Nodes.Node>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("ensureChildNodes.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
	}
}
