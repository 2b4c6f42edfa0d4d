/*
 * Wraps the Java class org.jsoup.nodes.Attribute so managed code can create, read and render a
 * key/value attribute through JNI. Each instance member packs its arguments into a stack array of
 * JniArgumentValue and invokes the Java method through the shared _members table, using a
 * "name.signature" id. Each returned Java reference is turned into a managed wrapper or string,
 * which takes over the local reference. For overridable members, a lazily cached cb_ delegate and
 * an n_ callback let Java calls reach overrides in managed subclasses. The class reference,
 * threshold values and all method lookups rely on _members, so that field must be initialized
 * before any member runs.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Org.JsoupLib.Nodes {
	[global::Android.Runtime.Register ("org/jsoup/nodes/Attribute", DoNotGenerateAcw=true)]
	public class Attribute : global::Java.Lang.Object, global::Java.Lang.ICloneable, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable, global::Java.Util.IMapEntry {
		/// <summary>
		/// Raw JNI handle of the Java class, read from the peer type held by _members.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the runtime the member table used for every method lookup in this class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Class handle the runtime uses to tell whether an instance's Java class is this binding's
		/// own class or a subclass of it.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with the class handle above, taken from the same _members entry.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer states whether this wrapper takes
		/// ownership of javaReference or must leave it alone.
		/// </summary>
		protected Attribute (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Builds a new Java Attribute from two strings and binds it to this managed object.
		/// </summary>
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe Attribute (string key, string value) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java peer is already attached to this object, so creating
			// a second one is skipped.
			if (Handle != IntPtr.Zero)
				return;

			// Both strings become JNI local references that must be released, which the finally
			// block does even when construction throws.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				// Slot order must match the constructor signature (String, String): slot 0 is the
				// key and slot 1 is the value.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				// Passing the runtime type rather than typeof(Attribute) lets a managed subclass
				// get an instance of its own Java class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", ((object) this).GetType (), __args);
				// The handle must be set before FinishCreateInstance runs, so that callbacks fired
				// during the Java constructor can find this managed peer.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Same creation steps as the two-string constructor, with a parent Attributes collection
		/// as a third argument.
		/// </summary>
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Lorg/jsoup/nodes/Attributes;)V", "")]
		public unsafe Attribute (string key, string val, global::Org.JsoupLib.Nodes.Attributes parent) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java peer is already bound, as in the two-string constructor.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_val = JNIEnv.NewString (val);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_val);
				// A null parent is passed to Java as a null reference (IntPtr.Zero) instead of
				// throwing.
				__args [2] = new JniArgumentValue (parent == null ? IntPtr.Zero : ((global::Java.Lang.Object) parent).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Lorg/jsoup/nodes/Attributes;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Lorg/jsoup/nodes/Attributes;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_val);
				// Keeps parent reachable until the Java constructor has returned, so its handle in
				// slot 2 stays valid for the whole call.
				GC.KeepAlive (parent);
			}
		}

		/// <summary>
		/// Cached delegate for the isBooleanAttribute callback, created on first request and reused
		/// after that.
		/// </summary>
		static Delegate cb_isBooleanAttribute;
		[global::System.Obsolete]
		static Delegate GetIsBooleanAttributeHandler ()
		{
			// Builds the wrapper only once; JNINativeWrapper.CreateDelegate adds the runtime's
			// exception handling around n_IsBooleanAttribute.
			if (cb_isBooleanAttribute == null)
				cb_isBooleanAttribute = JNINativeWrapper.CreateDelegate ((global::System.Func<IntPtr, IntPtr, bool>) n_IsBooleanAttribute);
			return cb_isBooleanAttribute;
		}

		/// <summary>
		/// Entry point for Java: finds the managed object for the Java this and returns its
		/// IsBooleanAttribute, so a managed override can answer a call made from Java.
		/// </summary>
		[global::System.Obsolete]
		static bool n_IsBooleanAttribute (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Attribute __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Attribute> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsBooleanAttribute;
		}

		/// <summary>
		/// Instance form that takes no arguments; the static String overload is exposed separately
		/// as InvokeIsBooleanAttribute.
		/// </summary>
		[global::System.Obsolete("deprecated")]
		protected virtual unsafe bool IsBooleanAttribute {
			[global::Android.Runtime.Register ("isBooleanAttribute", "()Z", "GetIsBooleanAttributeHandler")]
			get {
				const string __id = "isBooleanAttribute.()Z";
				// InvokeVirtualBooleanMethod dispatches through the Java vtable, so a Java
				// subclass override is honoured; null means no arguments.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Cached delegate for the isDataAttribute callback, built lazily like the other cb_
		/// fields.
		/// </summary>
		static Delegate cb_isDataAttribute;
		static Delegate GetIsDataAttributeHandler ()
		{
			if (cb_isDataAttribute == null)
				cb_isDataAttribute = JNINativeWrapper.CreateDelegate ((global::System.Func<IntPtr, IntPtr, bool>) n_IsDataAttribute);
			return cb_isDataAttribute;
		}

		/// <summary>
		/// Resolves the managed peer of the Java receiver and forwards to the IsDataAttribute
		/// property.
		/// </summary>
		static bool n_IsDataAttribute (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Attribute __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Attribute> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsDataAttribute;
		}

		/// <summary>
		/// Instance form without arguments; the static String overload is InvokeIsDataAttribute.
		/// </summary>
		protected virtual unsafe bool IsDataAttribute {
			[global::Android.Runtime.Register ("isDataAttribute", "()Z", "GetIsDataAttributeHandler")]
			get {
				const string __id = "isDataAttribute.()Z";
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Cached delegate for the getKey callback.
		/// </summary>
		static Delegate cb_getKey;
		static Delegate GetGetKeyHandler ()
		{
			if (cb_getKey == null)
				cb_getKey = JNINativeWrapper.CreateDelegate ((global::System.Func<IntPtr, IntPtr, IntPtr>) n_GetKey);
			return cb_getKey;
		}

		/// <summary>
		/// Returns the key to Java as a new local handle made by ToLocalJniHandle, which Java
		/// receives as the method's result.
		/// </summary>
		static IntPtr n_GetKey (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Attribute __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Attribute> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Key);
		}

		/// <summary>
		/// Cached delegate for the setKey callback.
		/// </summary>
		static Delegate cb_setKey_Ljava_lang_Object_;
		static Delegate GetSetKey_Ljava_lang_Object_Handler ()
		{
			if (cb_setKey_Ljava_lang_Object_ == null)
				cb_setKey_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((global::System.Action<IntPtr, IntPtr, IntPtr>) n_SetKey_Ljava_lang_Object_);
			return cb_setKey_Ljava_lang_Object_;
		}

		/// <summary>
		/// Wraps the incoming Java key without taking ownership (DoNotTransfer), because the caller
		/// owns that reference.
		/// </summary>
		static void n_SetKey_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key)
		{
			global::Org.JsoupLib.Nodes.Attribute __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Attribute> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? key = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_key, JniHandleOwnership.DoNotTransfer);
			__this.Key = key;
		}

		/// <summary>
		/// Typed as java.lang.Object to match the getKey/setKey signatures of the Map.Entry
		/// interface this class implements.
		/// </summary>
		public virtual unsafe global::Java.Lang.Object? Key {
			[global::Android.Runtime.Register ("getKey", "()Ljava/lang/Object;", "GetGetKeyHandler")]
			get {
				const string __id = "getKey.()Ljava/lang/Object;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef makes the returned wrapper own the local reference from the
				// call, so no separate DeleteLocalRef is needed.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setKey", "(Ljava/lang/Object;)V", "GetSetKey_Ljava_lang_Object_Handler")]
			set {
				const string __id = "setKey.(Ljava/lang/Object;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null key is sent to Java as a null reference.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				// Holds value until the Java call is done, so its handle cannot be collected while
				// in use.
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Cached delegate for the getValue callback.
		/// </summary>
		static Delegate cb_getValue;
		static Delegate GetGetValueHandler ()
		{
			if (cb_getValue == null)
				cb_getValue = JNINativeWrapper.CreateDelegate ((global::System.Func<IntPtr, IntPtr, IntPtr>) n_GetValue);
			return cb_getValue;
		}

		/// <summary>
		/// Hands the current value back to Java as a fresh local handle.
		/// </summary>
		static IntPtr n_GetValue (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Attribute __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Attribute> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Value);
		}

		/// <summary>
		/// Read-only here; changes go through SetValue, which follows the Map.Entry setValue
		/// signature.
		/// </summary>
		public virtual unsafe global::Java.Lang.Object? Value {
			[global::Android.Runtime.Register ("getValue", "()Ljava/lang/Object;", "GetGetValueHandler")]
			get {
				const string __id = "getValue.()Ljava/lang/Object;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for the clone callback.
		/// </summary>
		static Delegate cb_clone;
		static Delegate GetCloneHandler ()
		{
			if (cb_clone == null)
				cb_clone = JNINativeWrapper.CreateDelegate ((global::System.Func<IntPtr, IntPtr, IntPtr>) n_Clone);
			return cb_clone;
		}

		/// <summary>
		/// Lets Java clone a managed subclass through its Clone override and returns the copy as a
		/// local handle.
		/// </summary>
		static IntPtr n_Clone (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Attribute __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Attribute> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Clone ());
		}

		/// <summary>
		/// The Java signature returns Attribute, so the result is wrapped as Attribute rather than
		/// as a plain Object.
		/// </summary>
		[global::Android.Runtime.Register ("clone", "()Lorg/jsoup/nodes/Attribute;", "GetCloneHandler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Attribute? Clone ()
		{
			const string __id = "clone.()Lorg/jsoup/nodes/Attribute;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Attribute> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Static factory whose parameters are an unencoded key and an encoded value, as the names
		/// state; no instance or peer is needed.
		/// </summary>
		[global::Android.Runtime.Register ("createFromEncoded", "(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Attribute;", "")]
		public static unsafe global::Org.JsoupLib.Nodes.Attribute? CreateFromEncoded (string unencodedKey, string encodedValue)
		{
			IntPtr native_unencodedKey = JNIEnv.NewString (unencodedKey);
			IntPtr native_encodedValue = JNIEnv.NewString (encodedValue);
			const string __id = "createFromEncoded.(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Attribute;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_unencodedKey);
				__args [1] = new JniArgumentValue (native_encodedValue);
				// Static call through _members.StaticMethods; the local references of both strings
				// are released in finally after the result is wrapped.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Attribute> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_unencodedKey);
				JNIEnv.DeleteLocalRef (native_encodedValue);
			}
		}

		/// <summary>
		/// Cached delegate for the no-argument html() callback.
		/// </summary>
		static Delegate cb_html;
		static Delegate GetHtmlHandler ()
		{
			if (cb_html == null)
				cb_html = JNINativeWrapper.CreateDelegate ((global::System.Func<IntPtr, IntPtr, IntPtr>) n_Html);
			return cb_html;
		}

		/// <summary>
		/// Unlike the other callbacks this returns a string, so it creates a new Java string with
		/// NewString rather than calling ToLocalJniHandle.
		/// </summary>
		static IntPtr n_Html (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Nodes.Attribute __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Attribute> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.Html ());
		}

		/// <summary>
		/// Returns the attribute rendered as text by the Java html() method.
		/// </summary>
		[global::Android.Runtime.Register ("html", "()Ljava/lang/String;", "GetHtmlHandler")]
		public virtual unsafe string Html ()
		{
			const string __id = "html.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// GetString copies the Java string into a managed string and, through
			// TransferLocalRef, releases the local reference.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for the html(Appendable, OutputSettings) callback.
		/// </summary>
		static Delegate cb_html_Ljava_lang_Appendable_Lorg_jsoup_nodes_Document_OutputSettings_;
		static Delegate GetHtml_Ljava_lang_Appendable_Lorg_jsoup_nodes_Document_OutputSettings_Handler ()
		{
			if (cb_html_Ljava_lang_Appendable_Lorg_jsoup_nodes_Document_OutputSettings_ == null)
				cb_html_Ljava_lang_Appendable_Lorg_jsoup_nodes_Document_OutputSettings_ = JNINativeWrapper.CreateDelegate ((global::System.Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_Html_Ljava_lang_Appendable_Lorg_jsoup_nodes_Document_OutputSettings_);
			return cb_html_Ljava_lang_Appendable_Lorg_jsoup_nodes_Document_OutputSettings_;
		}

		/// <summary>
		/// The callback wraps both Java arguments with DoNotTransfer because they belong to the
		/// Java caller, then calls the overridable Html overload.
		/// </summary>
		static void n_Html_Ljava_lang_Appendable_Lorg_jsoup_nodes_Document_OutputSettings_ (IntPtr jnienv, IntPtr native__this, IntPtr native_accum, IntPtr native__out)
		{
			global::Org.JsoupLib.Nodes.Attribute __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Attribute> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.IAppendable? accum = global::Java.Lang.Object.GetObject<global::Java.Lang.IAppendable> (native_accum, JniHandleOwnership.DoNotTransfer)!;
			global::Org.JsoupLib.Nodes.Document.OutputSettings? @out = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Document.OutputSettings> (native__out, JniHandleOwnership.DoNotTransfer);
			__this.Html (accum, @out);
		}

		/// <summary>
		/// Writes the rendering into accum using the given output settings instead of returning a
		/// string.
		/// </summary>
		[global::Android.Runtime.Register ("html", "(Ljava/lang/Appendable;Lorg/jsoup/nodes/Document$OutputSettings;)V", "GetHtml_Ljava_lang_Appendable_Lorg_jsoup_nodes_Document_OutputSettings_Handler")]
		protected virtual unsafe void Html (global::Java.Lang.IAppendable? accum, global::Org.JsoupLib.Nodes.Document.OutputSettings? @out)
		{
			const string __id = "html.(Ljava/lang/Appendable;Lorg/jsoup/nodes/Document$OutputSettings;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// A null accum or out is passed to Java as a null reference; the cast to
			// Java.Lang.Object assumes a non-null argument is a Java-backed object.
			__args [0] = new JniArgumentValue (((global::Java.Lang.Object) accum)?.Handle ?? IntPtr.Zero);
			__args [1] = new JniArgumentValue (((global::Java.Lang.Object) @out)?.Handle ?? IntPtr.Zero);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Both arguments stay alive until the Java call returns, so their handles remain
			// valid.
			GC.KeepAlive (accum);
			GC.KeepAlive (@out);
		}

		/// <summary>
		/// Static form that renders any key and value pair into accum without an Attribute
		/// instance.
		/// </summary>
		[global::Android.Runtime.Register ("html", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Appendable;Lorg/jsoup/nodes/Document$OutputSettings;)V", "")]
		protected static unsafe void Html (string key, string val, global::Java.Lang.IAppendable? accum, global::Org.JsoupLib.Nodes.Document.OutputSettings? @out)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_val = JNIEnv.NewString (val);
			const string __id = "html.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Appendable;Lorg/jsoup/nodes/Document$OutputSettings;)V";
			try {
				// Four slots in signature order: key, val, accum, out.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_val);
				__args [2] = new JniArgumentValue (((global::Java.Lang.Object) accum)?.Handle ?? IntPtr.Zero);
				__args [3] = new JniArgumentValue (((global::Java.Lang.Object) @out)?.Handle ?? IntPtr.Zero);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_val);
				GC.KeepAlive (accum);
				GC.KeepAlive (@out);
			}
		}

		/// <summary>
		/// Static test for a key string; it binds the Java static isBooleanAttribute(String) under
		/// a name distinct from the instance property.
		/// </summary>
		[global::Android.Runtime.Register ("isBooleanAttribute", "(Ljava/lang/String;)Z", "")]
		protected static unsafe bool InvokeIsBooleanAttribute (string key)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "isBooleanAttribute.(Ljava/lang/String;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				// The boolean comes straight from the static Java call; the key's local reference
				// is freed in finally.
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		/// <summary>
		/// Static test for a key string, binding the Java static isDataAttribute(String).
		/// </summary>
		[global::Android.Runtime.Register ("isDataAttribute", "(Ljava/lang/String;)Z", "")]
		protected static unsafe bool InvokeIsDataAttribute (string key)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			const string __id = "isDataAttribute.(Ljava/lang/String;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		/// <summary>
		/// Static form deciding from key, val and out whether to collapse the attribute; all three
		/// are passed to Java in signature order.
		/// </summary>
		[global::Android.Runtime.Register ("shouldCollapseAttribute", "(Ljava/lang/String;Ljava/lang/String;Lorg/jsoup/nodes/Document$OutputSettings;)Z", "")]
		protected static unsafe bool ShouldCollapseAttribute (string key, string val, global::Org.JsoupLib.Nodes.Document.OutputSettings? @out)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_val = JNIEnv.NewString (val);
			const string __id = "shouldCollapseAttribute.(Ljava/lang/String;Ljava/lang/String;Lorg/jsoup/nodes/Document$OutputSettings;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_val);
				__args [2] = new JniArgumentValue (((global::Java.Lang.Object) @out)?.Handle ?? IntPtr.Zero);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_val);
				GC.KeepAlive (@out);
			}
		}

		/// <summary>
		/// Instance form that decides from this attribute's own key and value.
		/// </summary>
		[global::Android.Runtime.Register ("shouldCollapseAttribute", "(Lorg/jsoup/nodes/Document$OutputSettings;)Z", "")]
		protected unsafe bool ShouldCollapseAttribute (global::Org.JsoupLib.Nodes.Document.OutputSettings? @out)
		{
			const string __id = "shouldCollapseAttribute.(Lorg/jsoup/nodes/Document$OutputSettings;)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (((global::Java.Lang.Object) @out)?.Handle ?? IntPtr.Zero);
			// InvokeNonvirtualBooleanMethod calls this class's Java implementation directly,
			// skipping any override in a Java subclass; this matches the method not being virtual
			// in C#.
			var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
			GC.KeepAlive (@out);
			return __rm;
		}

		/// <summary>
		/// Cached delegate for the setValue callback; unlike setKey it returns a value, so it is
		/// built as a Func.
		/// </summary>
		static Delegate cb_setValue_Ljava_lang_Object_;
		static Delegate GetSetValue_Ljava_lang_Object_Handler ()
		{
			if (cb_setValue_Ljava_lang_Object_ == null)
				cb_setValue_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((global::System.Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetValue_Ljava_lang_Object_);
			return cb_setValue_Ljava_lang_Object_;
		}

		/// <summary>
		/// Passes the Java argument to the managed SetValue and returns its result to Java as a
		/// local handle.
		/// </summary>
		static IntPtr n_SetValue_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_val)
		{
			global::Org.JsoupLib.Nodes.Attribute __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Attribute> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? val = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_val, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetValue (val));
		}

		/// <summary>
		/// Follows the java.util.Map.Entry setValue contract, which returns the value held before
		/// the call.
		/// </summary>
		[global::Android.Runtime.Register ("setValue", "(Ljava/lang/Object;)Ljava/lang/Object;", "GetSetValue_Ljava_lang_Object_Handler")]
		public virtual unsafe global::Java.Lang.Object? SetValue (global::Java.Lang.Object? val)
		{
			const string __id = "setValue.(Ljava/lang/Object;)Ljava/lang/Object;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null val is sent as a null Java reference.
			__args [0] = new JniArgumentValue (((global::Java.Lang.Object) val)?.Handle ?? IntPtr.Zero);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// The result is wrapped before val is released, and the wrapper takes over the
			// returned local reference.
			var __result = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive (val);
			return __result;
		}

		/// <summary>
		/// Single table of JNI class and method lookups for this class; every member above resolves
		/// its Java method here by "name.signature" id.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/nodes/Attribute", typeof (Attribute));
	}
}
