/*
 * Managed wrapper for the Java class org.jsoup.nodes.Comment, a subclass of the Node wrapper.
 * Managed calls go out to Java through the static _members binding, and each call is keyed by a
 * method name plus its JNI signature. Strings and objects are converted at that boundary, and any
 * temporary local references are released afterwards. Most members also have a cached delegate and
 * a static n_ callback, named in their Register attribute, that route calls coming from Java back
 * into the managed virtual member, so overrides in managed subclasses are reached from both sides.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Nodes
{
	[global::Android.Runtime.Register ("org/jsoup/nodes/Comment", DoNotGenerateAcw=true)]
	public class Comment : global::Org.JsoupLib.Nodes.Node {

		/// <summary>
		/// JNI class handle of org/jsoup/nodes/Comment, read from the shared binding; "new" hides
		/// the base class's own class_ref.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// These two report this level's Java class and managed type to the Java.Lang.Object base,
		/// rather than those of Node.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when a Java Comment already exists and only a managed wrapper is needed; transfer
		/// says who owns the incoming reference.
		/// </summary>
		protected Comment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Single binding for the Java class, shared by every instance; all the invoke calls below
		/// resolve their methods through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/nodes/Comment", typeof (Comment));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Comment']/constructor[@name='Comment' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe Comment (string data) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A peer that is already attached means the Java side is driving construction, so
			// nothing more is done.
			if (Handle != IntPtr.Zero)
				return;

			// Converts the managed string to a Java local reference, which stays alive until the
			// finally block frees it.
			IntPtr native_data = JNIEnv.NewString (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				// StartCreateInstance gets the Java object for the runtime type, so a managed
				// subclass gets its own Java class. SetHandle then takes ownership of that local
				// reference before FinishCreateInstance runs the constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				// Frees the argument string; the created object is unaffected because SetHandle
				// already holds its own reference.
				JNIEnv.DeleteLocalRef (native_data);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Comment']/constructor[@name='Comment' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		[Obsolete ("deprecated")]
		public unsafe Comment (string data, string baseUri) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Both strings become local references before the try, and the finally block frees
			// each of them.
			IntPtr native_data = JNIEnv.NewString (data);
			IntPtr native_baseUri = JNIEnv.NewString (baseUri);
			try {
				// The argument order must match the signature: data first, then baseUri.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_baseUri);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_data);
				JNIEnv.DeleteLocalRef (native_baseUri);
			}
		}

		/// <summary>
		/// Holds the delegate for Java-to-managed getData calls once it has been built.
		/// </summary>
		static Delegate cb_getData;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute of Data; it builds the native-callable delegate on first
		/// request and returns the same one after that.
		/// </summary>
		static Delegate GetGetDataHandler ()
		{
			if (cb_getData == null)
				cb_getData = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetData);
			return cb_getData;
		}

		/// <summary>
		/// Java calls this for getData on a managed subclass. It finds the managed object without
		/// taking ownership of the caller's reference, reads the virtual Data property, and returns
		/// the result as a new Java string.
		/// </summary>
		static IntPtr n_GetData (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Comment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Data);
		}
#pragma warning restore 0169

		public virtual unsafe global::System.String Data {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Comment']/method[@name='getData' and count(parameter)=0]"
			[Register ("getData", "()Ljava/lang/String;", "GetGetDataHandler")]
			get {
				// The "name.signature" key must match the Java method exactly, or the lookup fails
				// when the call is made.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getData.()Ljava/lang/String;", this, null);
				// The result is read into a managed string and its local reference is released in
				// the same call.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Calls Comment's own Java hasAttributes and skips any Java override. Its Register entry
		/// names no handler, so Java has no callback into managed code for it.
		/// </summary>
		protected override unsafe bool HasAttributes {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Comment']/method[@name='hasAttributes' and count(parameter)=0]"
			[Register ("hasAttributes", "()Z", "")]
			get {
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("hasAttributes.()Z", this, null);
			}
		}

		static Delegate cb_isXmlDeclaration;
#pragma warning disable 0169
		static Delegate GetIsXmlDeclarationHandler ()
		{
			if (cb_isXmlDeclaration == null)
				cb_isXmlDeclaration = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsXmlDeclaration);
			return cb_isXmlDeclaration;
		}

		/// <summary>
		/// Java booleans map directly to bool, so the value needs no conversion on return.
		/// </summary>
		static bool n_IsXmlDeclaration (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Comment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsXmlDeclaration;
		}
#pragma warning restore 0169

		public virtual unsafe bool IsXmlDeclaration {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Comment']/method[@name='isXmlDeclaration' and count(parameter)=0]"
			[Register ("isXmlDeclaration", "()Z", "GetIsXmlDeclarationHandler")]
			get {
				// This is virtual dispatch, unlike HasAttributes, so an overriding Java
				// implementation is the one that answers.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isXmlDeclaration.()Z", this, null);
			}
		}

		static Delegate cb_absUrl_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetAbsUrl_Ljava_lang_String_Handler ()
		{
			if (cb_absUrl_Ljava_lang_String_ == null)
				cb_absUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_AbsUrl_Ljava_lang_String_);
			return cb_absUrl_Ljava_lang_String_;
		}

		/// <summary>
		/// The argument string is read without taking ownership, because it belongs to the Java
		/// caller. The managed AbsUrl result becomes a fresh Java string for the return.
		/// </summary>
		static IntPtr n_AbsUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.JsoupLib.Nodes.Comment __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Comment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.AbsUrl (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Comment']/method[@name='absUrl' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("absUrl", "(Ljava/lang/String;)Ljava/lang/String;", "GetAbsUrl_Ljava_lang_String_Handler")]
		public override unsafe global::System.String AbsUrl (string p0)
		{
			// The argument must stay valid for the whole call, so it is freed only in finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("absUrl.(Ljava/lang/String;)Ljava/lang/String;", this, __args);
				// The return statement inside try still runs the finally block, after the result
				// string has been read.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_asXmlDeclaration;
#pragma warning disable 0169
		static Delegate GetAsXmlDeclarationHandler ()
		{
			if (cb_asXmlDeclaration == null)
				cb_asXmlDeclaration = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_AsXmlDeclaration);
			return cb_asXmlDeclaration;
		}

		static IntPtr n_AsXmlDeclaration (IntPtr jnienv, IntPtr native__this)
		{
			// Object results go back to Java as a local handle taken from the wrapper, not as a
			// new string.
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Comment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AsXmlDeclaration ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Comment']/method[@name='asXmlDeclaration' and count(parameter)=0]"
		[Register ("asXmlDeclaration", "()Lorg/jsoup/nodes/XmlDeclaration;", "GetAsXmlDeclarationHandler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.XmlDeclaration AsXmlDeclaration ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("asXmlDeclaration.()Lorg/jsoup/nodes/XmlDeclaration;", this, null);
			// Wraps the returned Java XmlDeclaration, or reuses a wrapper if one already exists,
			// and takes over the local reference.
			return global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.XmlDeclaration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_attr_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetAttr_Ljava_lang_String_Handler ()
		{
			if (cb_attr_Ljava_lang_String_ == null)
				cb_attr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Attr_Ljava_lang_String_);
			return cb_attr_Ljava_lang_String_;
		}

		/// <summary>
		/// This one-argument attr callback returns a string, so it is handled apart from the
		/// two-argument form below.
		/// </summary>
		static IntPtr n_Attr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Org.JsoupLib.Nodes.Comment __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Comment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Attr (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Comment']/method[@name='attr' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("attr", "(Ljava/lang/String;)Ljava/lang/String;", "GetAttr_Ljava_lang_String_Handler")]
		public override unsafe global::System.String Attr (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("attr.(Ljava/lang/String;)Ljava/lang/String;", this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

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
			global::Org.JsoupLib.Nodes.Comment __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Comment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// The two-argument form returns a Node, so it gets a JNI handle instead of a string.
			return JNIEnv.ToLocalJniHandle (__this.Attr (p0, p1));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Comment']/method[@name='attr' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("attr", "(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Node;", "GetAttr_Ljava_lang_String_Ljava_lang_String_Handler")]
		public override unsafe global::Org.JsoupLib.Nodes.Node Attr (string p0, string p1)
		{
			// Both strings are allocated before the try and both are freed in finally, whatever
			// the outcome of the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("attr.(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Node;", this, __args);
				// The returned Node is wrapped as the Node base type. Its Java object may be this
				// same comment or another node.
				return global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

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
			// The managed BaseUri result is handed back to Java as a new string reference.
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Comment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).BaseUri ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Comment']/method[@name='baseUri' and count(parameter)=0]"
		[Register ("baseUri", "()Ljava/lang/String;", "GetBaseUriHandler")]
		public override unsafe global::System.String BaseUri ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("baseUri.()Ljava/lang/String;", this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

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
			// An int return needs no handle work in either direction.
			return global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Comment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ChildNodeSize ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Comment']/method[@name='childNodeSize' and count(parameter)=0]"
		[Register ("childNodeSize", "()I", "GetChildNodeSizeHandler")]
		public override unsafe int ChildNodeSize ()
		{
			// A JNI int maps straight to int, so there is no local reference to release.
			return _members.InstanceMethods.InvokeVirtualInt32Method ("childNodeSize.()I", this, null);
		}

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
			// The managed Empty result is returned to the Java caller as a local handle.
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Comment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Empty ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Comment']/method[@name='empty' and count(parameter)=0]"
		[Register ("empty", "()Lorg/jsoup/nodes/Node;", "GetEmptyHandler")]
		public override unsafe global::Org.JsoupLib.Nodes.Node Empty ()
		{
			// Wraps the Node that Java returns, taking over its local reference.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("empty.()Lorg/jsoup/nodes/Node;", this, null);
			return global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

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
			global::Org.JsoupLib.Nodes.Comment __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Comment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The result passes straight through as a JNI boolean.
			return __this.HasAttr (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Comment']/method[@name='hasAttr' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("hasAttr", "(Ljava/lang/String;)Z", "GetHasAttr_Ljava_lang_String_Handler")]
		public override unsafe bool HasAttr (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Returning from inside try still releases the argument string in finally.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("hasAttr.(Ljava/lang/String;)Z", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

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
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Comment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NodeName ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Comment']/method[@name='nodeName' and count(parameter)=0]"
		[Register ("nodeName", "()Ljava/lang/String;", "GetNodeNameHandler")]
		public override unsafe global::System.String NodeName ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("nodeName.()Ljava/lang/String;", this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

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
			global::Org.JsoupLib.Nodes.Comment __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Comment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The Node from the managed RemoveAttr is passed back to Java as a local handle.
			return JNIEnv.ToLocalJniHandle (__this.RemoveAttr (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Comment']/method[@name='removeAttr' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("removeAttr", "(Ljava/lang/String;)Lorg/jsoup/nodes/Node;", "GetRemoveAttr_Ljava_lang_String_Handler")]
		public override unsafe global::Org.JsoupLib.Nodes.Node RemoveAttr (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("removeAttr.(Ljava/lang/String;)Lorg/jsoup/nodes/Node;", this, __args);
				// The returned Java object is exposed as a Node wrapper.
				return global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// This method overrides Org.JsoupLib.Nodes.Node.attributes()
		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Comment']/method[@name='attributes' and count(parameter)=0]"
		[Register ("attributes", "()Lorg/jsoup/nodes/Attributes;", "")]
		public sealed override unsafe global::Org.JsoupLib.Nodes.Attributes Attributes ()
		{
			// A nonvirtual call into Comment's Java attributes. Because the member is sealed,
			// managed subclasses cannot replace it, and with no handler named, Java does not call
			// back into managed code for it.
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("attributes.()Lorg/jsoup/nodes/Attributes;", this, null);
			return global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Attributes> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_doSetBaseUri_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetDoSetBaseUri_Ljava_lang_String_Handler ()
		{
			if (cb_doSetBaseUri_Ljava_lang_String_ == null)
				cb_doSetBaseUri_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DoSetBaseUri_Ljava_lang_String_);
			return cb_doSetBaseUri_Ljava_lang_String_;
		}

		/// <summary>
		/// A void callback: Java passes baseUri, the virtual DoSetBaseUri runs, and nothing is
		/// returned.
		/// </summary>
		static void n_DoSetBaseUri_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_baseUri)
		{
			global::Org.JsoupLib.Nodes.Comment __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Comment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string baseUri = JNIEnv.GetString (native_baseUri, JniHandleOwnership.DoNotTransfer);
			__this.DoSetBaseUri (baseUri);
		}
#pragma warning restore 0169

		// This method overrides Org.JsoupLib.Nodes.Node.doSetBaseUri(String)
		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Comment']/method[@name='doSetBaseUri' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("doSetBaseUri", "(Ljava/lang/String;)V", "GetDoSetBaseUri_Ljava_lang_String_Handler")]
		protected override unsafe void DoSetBaseUri (string baseUri)
		{
			// This is protected, so only subclasses and the Node machinery can call it; the string
			// is released in finally.
			IntPtr native_baseUri = JNIEnv.NewString (baseUri);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_baseUri);
				// There is no return value to convert; only the argument reference needs cleaning
				// up.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("doSetBaseUri.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_baseUri);
			}
		}

		static Delegate cb_ensureChildNodes;
#pragma warning disable 0169
		static Delegate GetEnsureChildNodesHandler ()
		{
			if (cb_ensureChildNodes == null)
				cb_ensureChildNodes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_EnsureChildNodes);
			return cb_ensureChildNodes;
		}

		/// <summary>
		/// The managed list is turned into a Java java.util.List local handle for the Java caller.
		/// </summary>
		static IntPtr n_EnsureChildNodes (IntPtr jnienv, IntPtr native__this)
		{
			return JavaList<Org.JsoupLib.Nodes.Node>.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Comment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).EnsureChildNodes ());
		}
#pragma warning restore 0169

		// This method overrides Org.JsoupLib.Nodes.Node.ensureChildNodes()
		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Comment']/method[@name='ensureChildNodes' and count(parameter)=0]"
		[Register ("ensureChildNodes", "()Ljava/util/List;", "GetEnsureChildNodesHandler")]
		protected override unsafe global::System.Collections.Generic.IList<global::Org.JsoupLib.Nodes.Node> EnsureChildNodes ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("ensureChildNodes.()Ljava/util/List;", this, null);
			// Wraps the returned java.util.List as an IList of Node and takes ownership of its
			// local reference.
			return JavaList<Org.JsoupLib.Nodes.Node>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

	}
}
