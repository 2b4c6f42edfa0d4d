/*
 * Lets .NET code use a Java document node class through a wrapper that managed code may subclass,
 * with each member forwarding across JNI to the Java object. Calls from .NET go through _members:
 * constructors create and bind a Java instance, and each member invokes the Java method by name
 * and signature. When Java calls an overridable method on a managed subclass, control comes back
 * through a paired static n_ method, which the runtime reaches through the handler named in that
 * member's Register attribute. Each Get...Handler builds its callback delegate once and caches it
 * in a static cb_ field. Members registered with an empty handler name, HasAttributes and
 * Attributes, are called non-virtually and have no callback.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Nodes {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='XmlDeclaration']"
	[Register ("org/jsoup/nodes/XmlDeclaration", DoNotGenerateAcw=true)]
	public class XmlDeclaration : global::Org.JsoupLib.Nodes.Node {
		/// <summary>
		/// JNI lookup table for this Java class, shared by the constructors, the forwarding members
		/// and, through the wrappers they resolve, the callbacks.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/nodes/XmlDeclaration", typeof (XmlDeclaration));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the table of this exact class, so lookups made through an instance resolve
		/// against it and not against the base node type's table.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Protected so that the runtime and derived managed types can wrap an existing Java
		/// object; transfer decides whether this wrapper takes over the reference.
		/// </summary>
		protected XmlDeclaration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='XmlDeclaration']/constructor[@name='XmlDeclaration' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[Register (".ctor", "(Ljava/lang/String;Z)V", "")]
		public unsafe XmlDeclaration (string? name, bool isProcessingInstruction) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java object is already bound before this body runs, constructing another one
			// would replace it, so the constructor returns early.
			if (Handle != IntPtr.Zero)
				return;

			// The Java copy of name is made before the try so that the finally block can always
			// delete it once the constructor call ends.
			var native_name = JNIEnv.NewString (name);
			const string __id = "(Ljava/lang/String;Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (isProcessingInstruction);
				// GetType() is passed rather than this class, so a derived managed type gets a
				// Java instance of its own matching type. SetHandle then takes over the local
				// reference, and FinishCreateInstance runs the (String, boolean) constructor with
				// the same two slots: name in slot 0, the flag in slot 1.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='XmlDeclaration']/constructor[@name='XmlDeclaration' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean']]"
		[Obsolete ("deprecated")]
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Z)V", "")]
		public unsafe XmlDeclaration (string? name, string? baseUri, bool isProcessingInstruction) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Both strings are converted before the try, and both local references are deleted in
			// finally, whichever way the three-argument constructor call ends.
			var native_name = JNIEnv.NewString (name);
			var native_baseUri = JNIEnv.NewString (baseUri);
			const string __id = "(Ljava/lang/String;Ljava/lang/String;Z)V";
			try {
				// Three slots in signature order: name, baseUri, then the boolean.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (native_baseUri);
				__args [2] = new JniArgumentValue (isProcessingInstruction);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
				JNIEnv.DeleteLocalRef (native_baseUri);
			}
		}

		protected override unsafe bool HasAttributes {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='XmlDeclaration']/method[@name='hasAttributes' and count(parameter)=0]"
			[Register ("hasAttributes", "()Z", "")]
			get {
				const string __id = "hasAttributes.()Z";
				
					// The call is non-virtual and the Register entry names no handler, so it
					// always runs this Java class's own hasAttributes, and Java never calls back
					// into a managed override of this property.
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
					return __rm;
			}
		}

		/// <summary>
		/// Caches the callback delegate for WholeDeclaration; it stays null until the runtime first
		/// asks for the handler, and is then reused.
		/// </summary>
		static Delegate? cb_getWholeDeclaration;
#pragma warning disable 0169
		/// <summary>
		/// This is the handler named in the Register attribute of WholeDeclaration. The null check
		/// means the delegate wrapping n_GetWholeDeclaration is built only on the first call.
		/// </summary>
		static Delegate GetGetWholeDeclarationHandler ()
		{
			if (cb_getWholeDeclaration == null)
				cb_getWholeDeclaration = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetWholeDeclaration);
			return cb_getWholeDeclaration;
		}

		/// <summary>
		/// Entry point when Java calls getWholeDeclaration on a managed subclass. DoNotTransfer is
		/// used because the receiver reference still belongs to the Java caller, and the property
		/// value goes back as a new Java string that the caller takes over.
		/// </summary>
		static IntPtr n_GetWholeDeclaration (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.XmlDeclaration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.WholeDeclaration);
		}
#pragma warning restore 0169

		public virtual unsafe string? WholeDeclaration {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='XmlDeclaration']/method[@name='getWholeDeclaration' and count(parameter)=0]"
			[Register ("getWholeDeclaration", "()Ljava/lang/String;", "GetGetWholeDeclarationHandler")]
			get {
				const string __id = "getWholeDeclaration.()Ljava/lang/String;";
				
					// The virtual invoke runs the Java object's method. For a derived managed
					// type, the runtime calls the declared Java method directly instead of
					// dispatching back into the managed override, so a base call from that
					// override does not loop.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Callback cache for the one-string AbsUrl; like the others, it is filled lazily by its
		/// handler.
		/// </summary>
		static Delegate? cb_absUrl_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetAbsUrl_Ljava_lang_String_Handler ()
		{
			if (cb_absUrl_Ljava_lang_String_ == null)
				cb_absUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_AbsUrl_Ljava_lang_String_);
			return cb_absUrl_Ljava_lang_String_;
		}

		/// <summary>
		/// Java passes its environment, the receiver and one string; all three stay owned by the
		/// Java caller, hence DoNotTransfer on each conversion.
		/// </summary>
		static IntPtr n_AbsUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.XmlDeclaration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// The managed result is turned into a fresh Java string, which becomes the return
			// value Java receives.
			return JNIEnv.NewString (__this.AbsUrl (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='XmlDeclaration']/method[@name='absUrl' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("absUrl", "(Ljava/lang/String;)Ljava/lang/String;", "GetAbsUrl_Ljava_lang_String_Handler")]
		public override unsafe string? AbsUrl (string? p0)
		{
			const string __id = "absUrl.(Ljava/lang/String;)Ljava/lang/String;";
			// The argument string is freed in finally and the returned reference is released by
			// GetString, so neither outlives the call.
			var native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate? cb_attr_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetAttr_Ljava_lang_String_Handler ()
		{
			if (cb_attr_Ljava_lang_String_ == null)
				cb_attr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Attr_Ljava_lang_String_);
			return cb_attr_Ljava_lang_String_;
		}

		/// <summary>
		/// Same shape as n_AbsUrl, but it dispatches to the one-argument Attr, so the result is
		/// still a string.
		/// </summary>
		static IntPtr n_Attr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.XmlDeclaration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.Attr (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='XmlDeclaration']/method[@name='attr' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("attr", "(Ljava/lang/String;)Ljava/lang/String;", "GetAttr_Ljava_lang_String_Handler")]
		public override unsafe string? Attr (string? p0)
		{
			const string __id = "attr.(Ljava/lang/String;)Ljava/lang/String;";
			var native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate? cb_attr_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetAttr_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_attr_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_attr_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Attr_Ljava_lang_String_Ljava_lang_String_);
			return cb_attr_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Four pointers: environment, receiver and the two strings, matching the Func&lt;IntPtr,
		/// IntPtr, IntPtr, IntPtr, IntPtr&gt; built in the handler above.
		/// </summary>
		static IntPtr n_Attr_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.XmlDeclaration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// Unlike p0, p1 carries no null-forgiving operator, so a null second string reaches
			// Attr as null.
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// The result is a Node rather than a string, so it goes back through ToLocalJniHandle,
			// which gives Java a local reference to the object behind the wrapper.
			return JNIEnv.ToLocalJniHandle (__this.Attr (p0, p1));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='XmlDeclaration']/method[@name='attr' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("attr", "(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Node;", "GetAttr_Ljava_lang_String_Ljava_lang_String_Handler")]
		public override unsafe global::Org.JsoupLib.Nodes.Node? Attr (string? p0, string? p1)
		{
			const string __id = "attr.(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Node;";
			var native_p0 = JNIEnv.NewString (p0);
			var native_p1 = JNIEnv.NewString (p1);
			try {
				// Two slots: the attribute key in slot 0 and the value in slot 1, as in the
				// (String, String) signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef gives the returned Node wrapper ownership of the local
				// reference; the result is nullable, so callers must allow for null.
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate? cb_baseUri;
#pragma warning disable 0169
		/// <summary>
		/// For example, the Register attribute on BaseUri names GetBaseUriHandler, which is how the
		/// runtime finds this method and, through it, n_BaseUri.
		/// </summary>
		static Delegate GetBaseUriHandler ()
		{
			if (cb_baseUri == null)
				cb_baseUri = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_BaseUri);
			return cb_baseUri;
		}

		static IntPtr n_BaseUri (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.XmlDeclaration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.BaseUri ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='XmlDeclaration']/method[@name='baseUri' and count(parameter)=0]"
		[Register ("baseUri", "()Ljava/lang/String;", "GetBaseUriHandler")]
		public override unsafe string? BaseUri ()
		{
			// With no arguments there is no slot array and no local string to free, so no try
			// block is needed; null is passed in place of the arguments.
			const string __id = "baseUri.()Ljava/lang/String;";
			
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate? cb_childNodeSize;
#pragma warning disable 0169
		static Delegate GetChildNodeSizeHandler ()
		{
			if (cb_childNodeSize == null)
				cb_childNodeSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ChildNodeSize);
			return cb_childNodeSize;
		}

		/// <summary>
		/// A Java int maps straight to a .NET int, so the count returns to Java without any
		/// conversion.
		/// </summary>
		static int n_ChildNodeSize (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.XmlDeclaration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ChildNodeSize ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='XmlDeclaration']/method[@name='childNodeSize' and count(parameter)=0]"
		[Register ("childNodeSize", "()I", "GetChildNodeSizeHandler")]
		public override unsafe int ChildNodeSize ()
		{
			const string __id = "childNodeSize.()I";
			
				// InvokeVirtualInt32Method yields the Java int directly, with no reference to
				// release.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
		}

		static Delegate? cb_empty;
#pragma warning disable 0169
		static Delegate GetEmptyHandler ()
		{
			if (cb_empty == null)
				cb_empty = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Empty);
			return cb_empty;
		}

		static IntPtr n_Empty (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.XmlDeclaration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Empty returns a Node, so the result is converted with ToLocalJniHandle rather than
			// NewString.
			return JNIEnv.ToLocalJniHandle (__this.Empty ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='XmlDeclaration']/method[@name='empty' and count(parameter)=0]"
		[Register ("empty", "()Lorg/jsoup/nodes/Node;", "GetEmptyHandler")]
		public override unsafe global::Org.JsoupLib.Nodes.Node? Empty ()
		{
			const string __id = "empty.()Lorg/jsoup/nodes/Node;";
			
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The returned node is wrapped with TransferLocalRef; it may be this object or
				// another node, whichever the Java side returns.
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate? cb_hasAttr_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetHasAttr_Ljava_lang_String_Handler ()
		{
			if (cb_hasAttr_Ljava_lang_String_ == null)
				cb_hasAttr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_HasAttr_Ljava_lang_String_);
			return cb_hasAttr_Ljava_lang_String_;
		}

		/// <summary>
		/// A Java boolean maps straight to a .NET bool, so HasAttr's answer returns to Java
		/// unconverted.
		/// </summary>
		static bool n_HasAttr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.XmlDeclaration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			return __this.HasAttr (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='XmlDeclaration']/method[@name='hasAttr' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("hasAttr", "(Ljava/lang/String;)Z", "GetHasAttr_Ljava_lang_String_Handler")]
		public override unsafe bool HasAttr (string? p0)
		{
			const string __id = "hasAttr.(Ljava/lang/String;)Z";
			var native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// The Java boolean result comes back as a .NET bool, so only the argument string
				// needs freeing.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate? cb_name;
#pragma warning disable 0169
		static Delegate GetNameHandler ()
		{
			if (cb_name == null)
				cb_name = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Name);
			return cb_name;
		}

		/// <summary>
		/// Name is declared virtual rather than override, so a derived managed type can override it
		/// and Java reaches that override through this callback.
		/// </summary>
		static IntPtr n_Name (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.XmlDeclaration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.Name ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='XmlDeclaration']/method[@name='name' and count(parameter)=0]"
		[Register ("name", "()Ljava/lang/String;", "GetNameHandler")]
		public virtual unsafe string? Name ()
		{
			// Unlike NodeName, which overrides a base member, Name is introduced by this class.
			const string __id = "name.()Ljava/lang/String;";
			
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate? cb_nodeName;
#pragma warning disable 0169
		static Delegate GetNodeNameHandler ()
		{
			if (cb_nodeName == null)
				cb_nodeName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_NodeName);
			return cb_nodeName;
		}

		static IntPtr n_NodeName (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.XmlDeclaration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.NodeName ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='XmlDeclaration']/method[@name='nodeName' and count(parameter)=0]"
		[Register ("nodeName", "()Ljava/lang/String;", "GetNodeNameHandler")]
		public override unsafe string? NodeName ()
		{
			const string __id = "nodeName.()Ljava/lang/String;";
			
				// Same lookup pattern as Name, but under the nodeName key, so the two can return
				// different strings.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate? cb_removeAttr_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetRemoveAttr_Ljava_lang_String_Handler ()
		{
			if (cb_removeAttr_Ljava_lang_String_ == null)
				cb_removeAttr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_RemoveAttr_Ljava_lang_String_);
			return cb_removeAttr_Ljava_lang_String_;
		}

		static IntPtr n_RemoveAttr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.XmlDeclaration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// RemoveAttr returns a Node, converted back with ToLocalJniHandle so Java receives an
			// object reference.
			return JNIEnv.ToLocalJniHandle (__this.RemoveAttr (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='XmlDeclaration']/method[@name='removeAttr' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("removeAttr", "(Ljava/lang/String;)Lorg/jsoup/nodes/Node;", "GetRemoveAttr_Ljava_lang_String_Handler")]
		public override unsafe global::Org.JsoupLib.Nodes.Node? RemoveAttr (string? p0)
		{
			const string __id = "removeAttr.(Ljava/lang/String;)Lorg/jsoup/nodes/Node;";
			var native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The node returned by Java is wrapped with ownership of its local reference; the
				// argument string is freed separately in finally.
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='XmlDeclaration']/method[@name='attributes' and count(parameter)=0]"
		[Register ("attributes", "()Lorg/jsoup/nodes/Attributes;", "")]
		public sealed override unsafe global::Org.JsoupLib.Nodes.Attributes Attributes ()
		{
			const string __id = "attributes.()Lorg/jsoup/nodes/Attributes;";
			
				// Attributes is sealed in .NET, registered without a handler and invoked
				// non-virtually, so it always runs this Java class's attributes method; the
				// null-forgiving operator on the next line assumes Java returns an object.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Attributes> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_doSetBaseUri_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// DoSetBaseUri returns nothing, so its callback delegate is an Action rather than a Func.
		/// </summary>
		static Delegate GetDoSetBaseUri_Ljava_lang_String_Handler ()
		{
			if (cb_doSetBaseUri_Ljava_lang_String_ == null)
				cb_doSetBaseUri_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DoSetBaseUri_Ljava_lang_String_);
			return cb_doSetBaseUri_Ljava_lang_String_;
		}

		static void n_DoSetBaseUri_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_baseUri)
		{
			var __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.XmlDeclaration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var baseUri = JNIEnv.GetString (native_baseUri, JniHandleOwnership.DoNotTransfer)!;
			// Although DoSetBaseUri is protected, this static callback can call it because it is
			// declared in the same class; nothing is returned to Java.
			__this.DoSetBaseUri (baseUri);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='XmlDeclaration']/method[@name='doSetBaseUri' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("doSetBaseUri", "(Ljava/lang/String;)V", "GetDoSetBaseUri_Ljava_lang_String_Handler")]
		protected override unsafe void DoSetBaseUri (string? baseUri)
		{
			const string __id = "doSetBaseUri.(Ljava/lang/String;)V";
			var native_baseUri = JNIEnv.NewString (baseUri);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_baseUri);
				// The void invoke has no result to wrap, so only the argument string is released
				// afterwards.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_baseUri);
			}
		}

		static Delegate? cb_ensureChildNodes;
#pragma warning disable 0169
		static Delegate GetEnsureChildNodesHandler ()
		{
			if (cb_ensureChildNodes == null)
				cb_ensureChildNodes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_EnsureChildNodes);
			return cb_ensureChildNodes;
		}

		static IntPtr n_EnsureChildNodes (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.XmlDeclaration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed list is turned back into a Java List through JavaList, and Java receives
			// a local reference to it.
			return global::Android.Runtime.JavaList<global::Org.JsoupLib.Nodes.Node>.ToLocalJniHandle (__this.EnsureChildNodes ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='XmlDeclaration']/method[@name='ensureChildNodes' and count(parameter)=0]"
		[Register ("ensureChildNodes", "()Ljava/util/List;", "GetEnsureChildNodesHandler")]
		protected override unsafe global::System.Collections.Generic.IList<global::Org.JsoupLib.Nodes.Node> EnsureChildNodes ()
		{
			const string __id = "ensureChildNodes.()Ljava/util/List;";
			
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// FromJniHandle wraps the returned Java List and takes ownership of its local
				// reference; the null-forgiving operator assumes Java always returns a list.
				return global::Android.Runtime.JavaList<global::Org.JsoupLib.Nodes.Node>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

	}
}
