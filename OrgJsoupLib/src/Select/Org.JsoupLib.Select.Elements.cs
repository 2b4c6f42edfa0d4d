/*
 * Exposes the Java org.jsoup.select.Elements list class to C# as a subclass of
 * Java.Util.ArrayList, with every call forwarded across JNI. Calls run in two directions. Each
 * public member turns its arguments into JNI values, invokes the Java method named by a string id
 * through the shared _members table, wraps the returned reference and frees the argument
 * references. Each static n_ callback lets a Java call land on the matching managed virtual
 * member, so a C# subclass can override it; it is reached through a delegate that its handler
 * getter builds once and caches. The constructors create a Java instance only when no handle is
 * attached yet.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;
using Java.Interop;
using Org.JsoupLib.Nodes;

namespace Org.JsoupLib.Select {
	/// <summary>
	/// <para>Elements, a list of Element objects, with methods that act on every element in the list.</para>
	/// </summary>
	/// <remarks>
	/// <para>Elements, a list of Element objects, with methods that act on every element in the list.</para>
	/// <para>To get an <code>Elements</code>, use the <code><see cref="!:Document.Select(String)" /></code> and <code><see cref="!:Element.GetElementsByTag(String)" /></code> methods. </para>
	/// <para>Elements extends <a href="https://developer.android.com/reference/java/util/ArrayList.html">ArrayList</a>, so is otherwise a standard Java Collections object.</para>
	/// </remarks>
	[global::Android.Runtime.Register ("org/jsoup/select/Elements", DoNotGenerateAcw=true)]
	public class Elements : global::Java.Util.ArrayList {
		/// <summary>
		/// Holds the Java-to-managed delegate for hasText. It stays null until GetHasTextHandler
		/// first runs, and later requests reuse the stored instance.
		/// </summary>
		static Delegate cb_hasText;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on HasText names this getter, so the runtime calls it when it
		/// needs a native entry point for hasText. The delegate type Func&lt;IntPtr, IntPtr,
		/// bool&gt; matches the JNI environment pointer, the Java this reference and the boolean
		/// result of n_HasText.
		/// </summary>
		static Delegate GetHasTextHandler ()
		{
			// The delegate is created on first request only. Every delegate stored here wraps the
			// same static method, so whichever one is kept behaves the same.
			if (cb_hasText == null)
				cb_hasText = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HasText);
			return cb_hasText;
		}

		/// <summary>
		/// Runs when Java invokes hasText on an object that has a managed peer. It finds the
		/// existing C# Elements for native__this and reads the virtual HasText, so an override in a
		/// C# subclass supplies the answer Java receives.
		/// </summary>
		static bool n_HasText (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the this reference belongs to the JNI call frame: the
			// peer lookup must neither take it over nor delete it.
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A bool crosses JNI as a primitive, so unlike the object-returning callbacks below
			// nothing has to be converted into a handle.
			return __this.HasText;
		}
#pragma warning restore 0169

		/// <summary>
		/// Each read makes a new JNI call to the Java method; no value is kept on the managed side,
		/// so repeated reads each cross the boundary.
		/// </summary>
		public virtual unsafe bool HasText {
			// The Java name hasText, the signature ()Z (no arguments, boolean result) and the
			// handler getter name must agree with each other and with the id string in the getter
			// below.
			[global::Android.Runtime.Register ("hasText", "()Z", "GetHasTextHandler")]
			get {
				// The method id is the Java name and JNI signature joined by a dot; _members uses
				// it to look up the Java method on the org/jsoup/select/Elements class.
				const string __id = "hasText.()Z";
				// hasText takes no arguments, so null is passed where other calls pass an argument
				// buffer.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Delegate cache for the addClass callback. Like the other cb_ fields, it is named after
		/// the Java method and its parameter types, which keeps it apart from overloads that share
		/// the Java name.
		/// </summary>
		static Delegate cb_addClass_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// The delegate type Func&lt;IntPtr, IntPtr, IntPtr, IntPtr&gt; lines up with env, this,
		/// the className string reference and the returned Elements reference of
		/// n_AddClass_Ljava_lang_String_.
		/// </summary>
		static Delegate GetAddClass_Ljava_lang_String_Handler ()
		{
			if (cb_addClass_Ljava_lang_String_ == null)
				cb_addClass_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_AddClass_Ljava_lang_String_);
			return cb_addClass_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed path for addClass. The Java string is copied into a C# string, the
		/// managed AddClass runs (a subclass override if there is one), and the resulting peer goes
		/// back to Java as a fresh local reference.
		/// </summary>
		static IntPtr n_AddClass_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_className)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the characters of the caller's string without freeing the reference, which
			// still belongs to the JNI frame.
			string p0 = JNIEnv.GetString (native_className, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.AddClass (p0);
			// ToLocalJniHandle makes a new local reference for Java to receive as the return
			// value, while the managed peer keeps its own reference.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// The signature (Ljava/lang/String;)Lorg/jsoup/select/Elements; reads as one String in and
		/// one Elements out.
		/// </summary>
		[global::Android.Runtime.Register ("addClass", "(Ljava/lang/String;)Lorg/jsoup/select/Elements;", "GetAddClass_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements AddClass (string className)
		{
			// Copies the managed string into a new Java string local reference. That reference
			// must be freed, and the try/finally frees it even when the Java call throws.
			IntPtr native_className = JNIEnv.NewString (className);
			try {
				// A one-slot argument buffer is allocated on the stack, which is why the method is
				// marked unsafe; the buffer lives only until the method returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_className);
				// Calls addClass on this list's Java object. The id must match the Register
				// signature character for character, or the method lookup fails.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("addClass.(Ljava/lang/String;)Lorg/jsoup/select/Elements;", this, __args);
				// TransferLocalRef passes ownership of the returned local reference to the peer
				// lookup, so it is not deleted here; a zero handle comes back as null.
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees only the argument string. The result reference was already taken over by
				// GetObject above.
				JNIEnv.DeleteLocalRef (native_className);
			}
		}

		/// <summary>
		/// Delegate cache for the after(String) callback, filled by
		/// GetAfter_Ljava_lang_String_Handler on first use.
		/// </summary>
		static Delegate cb_after_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate over n_After_Ljava_lang_String_ once and returns the cached one on
		/// later requests.
		/// </summary>
		static Delegate GetAfter_Ljava_lang_String_Handler ()
		{
			if (cb_after_Ljava_lang_String_ == null)
				cb_after_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_After_Ljava_lang_String_);
			return cb_after_Ljava_lang_String_;
		}

		/// <summary>
		/// Lets a Java call to after(String) reach the managed After: the html argument becomes a
		/// C# string and the returned peer goes back as a new local reference.
		/// </summary>
		static IntPtr n_After_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_html)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_html, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.After (p0);
			// If After returns null, the handle Java receives is zero, so Java sees null.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Managed-to-Java call for after(String). The html text is handed to Java unchanged and
		/// the returned Elements is wrapped as a peer.
		/// </summary>
		[global::Android.Runtime.Register ("after", "(Ljava/lang/String;)Lorg/jsoup/select/Elements;", "GetAfter_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements After (string html)
		{
			// The Java copy of html must outlive the call below, and the finally block releases it
			// afterward.
			IntPtr native_html = JNIEnv.NewString (html);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_html);
				// Java performs the actual work; this side only moves the string in and the
				// Elements reference out.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("after.(Ljava/lang/String;)Lorg/jsoup/select/Elements;", this, __args);
				// Wraps the Java result, reusing an existing peer or creating one through the
				// protected constructor.
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Released whether or not the call threw, so repeated calls do not pile up local
				// references in the current frame.
				JNIEnv.DeleteLocalRef (native_html);
			}
		}

		/// <summary>
		/// Delegate cache for the append(String) callback.
		/// </summary>
		static Delegate cb_append_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the append delegate the first time the runtime asks for it.
		/// </summary>
		static Delegate GetAppend_Ljava_lang_String_Handler ()
		{
			if (cb_append_Ljava_lang_String_ == null)
				cb_append_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Append_Ljava_lang_String_);
			return cb_append_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for append(String): it unwraps this and html, calls the managed virtual
		/// Append and converts its result into a JNI handle.
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_html)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_html, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.Append (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// append(String) forwards the html string to Java and returns the Elements the Java method
		/// hands back.
		/// </summary>
		[global::Android.Runtime.Register ("append", "(Ljava/lang/String;)Lorg/jsoup/select/Elements;", "GetAppend_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements Append (string html)
		{
			// The Java string made here is owned by this method until the finally block deletes
			// it.
			IntPtr native_html = JNIEnv.NewString (html);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_html);
				// Same marshaling shape as After and Before; only the Java method name in the id
				// changes.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("append.(Ljava/lang/String;)Lorg/jsoup/select/Elements;", this, __args);
				// The returned reference is taken over here, so only the argument reference is
				// deleted below.
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the local reference created for html.
				JNIEnv.DeleteLocalRef (native_html);
			}
		}

		/// <summary>
		/// Delegate cache for the one-argument attr callback, which returns a String rather than an
		/// Elements.
		/// </summary>
		static Delegate cb_attr_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Built over n_Attr_Ljava_lang_String_, whose last IntPtr is a Java string reference, not
		/// an Elements.
		/// </summary>
		static Delegate GetAttr_Ljava_lang_String_Handler ()
		{
			if (cb_attr_Ljava_lang_String_ == null)
				cb_attr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Attr_Ljava_lang_String_);
			return cb_attr_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for attr(String): it reads the key, calls the managed Attr and returns the
		/// result as a new Java string.
		/// </summary>
		static IntPtr n_Attr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_attributeKey)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_attributeKey, JniHandleOwnership.DoNotTransfer);
			string __ret = __this.Attr (p0);
			// NewString creates a fresh Java string local reference for the return value; Java
			// receives it and the JNI frame owns it from then on.
			return JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// One-argument attr returns a String, while the two-argument overload below returns an
		/// Elements. The C# overloads stay distinct by parameter count and the JNI signatures keep
		/// the Java methods apart.
		/// </summary>
		[global::Android.Runtime.Register ("attr", "(Ljava/lang/String;)Ljava/lang/String;", "GetAttr_Ljava_lang_String_Handler")]
		public virtual unsafe string Attr (string attributeKey)
		{
			// The key is copied into a Java string that lives until the finally block.
			IntPtr native_attributeKey = JNIEnv.NewString (attributeKey);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_attributeKey);
				// Invoked as an object method because a Java String is an object reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("attr.(Ljava/lang/String;)Ljava/lang/String;", this, __args);
				// GetString with TransferLocalRef turns the returned Java string into a C# string
				// and releases the local reference in the same step.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_attributeKey);
			}
		}

		/// <summary>
		/// Delegate cache for the two-argument attr overload, kept separate from the one-argument
		/// cache because its signature differs.
		/// </summary>
		static Delegate cb_attr_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// The extra IntPtr in Func&lt;IntPtr, IntPtr, IntPtr, IntPtr, IntPtr&gt; carries the
		/// attribute value reference.
		/// </summary>
		static Delegate GetAttr_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_attr_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_attr_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Attr_Ljava_lang_String_Ljava_lang_String_);
			return cb_attr_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for attr(String, String): both strings are read without taking ownership, and
		/// the managed two-argument Attr produces the Elements returned to Java.
		/// </summary>
		static IntPtr n_Attr_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_attributeKey, IntPtr native_attributeValue)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_attributeKey, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_attributeValue, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.Attr (p0, p1);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends a key and a value to Java attr and returns the resulting Elements peer.
		/// </summary>
		[global::Android.Runtime.Register ("attr", "(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/select/Elements;", "GetAttr_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements Attr (string attributeKey, string attributeValue)
		{
			// Each managed string gets its own Java local reference, and both are deleted in the
			// finally block.
			IntPtr native_attributeKey = JNIEnv.NewString (attributeKey);
			IntPtr native_attributeValue = JNIEnv.NewString (attributeValue);
			try {
				// Two slots, filled in Java parameter order: key first, then value. Swapping them
				// would change which string Java treats as the key.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_attributeKey);
				__args [1] = new JniArgumentValue (native_attributeValue);
				// The id carries both String parameters and the Elements return type, which
				// selects this overload on the Java side.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("attr.(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/select/Elements;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both argument references are deleted in the same finally block; the returned
				// reference is not deleted because GetObject took it over.
				JNIEnv.DeleteLocalRef (native_attributeKey);
				JNIEnv.DeleteLocalRef (native_attributeValue);
			}
		}

		/// <summary>
		/// Delegate cache for the before(String) callback.
		/// </summary>
		static Delegate cb_before_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Created once over n_Before_Ljava_lang_String_.
		/// </summary>
		static Delegate GetBefore_Ljava_lang_String_Handler ()
		{
			if (cb_before_Ljava_lang_String_ == null)
				cb_before_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Before_Ljava_lang_String_);
			return cb_before_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for before(String), mirroring the after path: convert html, call the managed
		/// Before, return the peer as a local reference.
		/// </summary>
		static IntPtr n_Before_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_html)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_html, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.Before (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes html to Java before(String) and wraps the returned Elements.
		/// </summary>
		[global::Android.Runtime.Register ("before", "(Ljava/lang/String;)Lorg/jsoup/select/Elements;", "GetBefore_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements Before (string html)
		{
			// Java string for html, freed in the finally block.
			IntPtr native_html = JNIEnv.NewString (html);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_html);
				// Same shape as After; only the Java name differs, so both ids must stay in step
				// with their Register attributes.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("before.(Ljava/lang/String;)Lorg/jsoup/select/Elements;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the html reference after the call, on success or on exception.
				JNIEnv.DeleteLocalRef (native_html);
			}
		}

		/// <summary>
		/// Delegate cache for the clone() callback.
		/// </summary>
		static Delegate cb_clone;
#pragma warning disable 0169
		/// <summary>
		/// The delegate type has no argument beyond env and this, matching the
		/// ()Lorg/jsoup/select/Elements; signature.
		/// </summary>
		static Delegate GetCloneHandler ()
		{
			if (cb_clone == null)
				cb_clone = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Clone);
			return cb_clone;
		}

		/// <summary>
		/// Java entry for clone(): it calls the managed Clone and returns the new peer to Java.
		/// </summary>
		static IntPtr n_Clone (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.Clone ();
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java clone() and returns its result typed as Elements. Whatever list object Java
		/// produces is wrapped as a new or existing peer.
		/// </summary>
		[global::Android.Runtime.Register ("clone", "()Lorg/jsoup/select/Elements;", "GetCloneHandler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements Clone ()
		{
			// No arguments are sent, so the id alone selects the method.
			const string __id = "clone.()Lorg/jsoup/select/Elements;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// The clone is a different Java object from this one, so it gets its own peer.
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the eachAttr(String) callback.
		/// </summary>
		static Delegate cb_eachAttr_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the eachAttr delegate, whose result is a java.util.List reference.
		/// </summary>
		static Delegate GetEachAttr_Ljava_lang_String_Handler ()
		{
			if (cb_eachAttr_Ljava_lang_String_ == null)
				cb_eachAttr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_EachAttr_Ljava_lang_String_);
			return cb_eachAttr_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for eachAttr(String). The managed IList&lt;string&gt; returned by EachAttr is
		/// converted into a Java list handle for the caller.
		/// </summary>
		static IntPtr n_EachAttr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_attributeKey)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_attributeKey, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<string> __ret = __this.EachAttr (p0);
			// JavaList<string>.ToLocalJniHandle produces a Java List local reference from the
			// managed list for the return value.
			return JavaList<string>.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns the Java result as a managed IList&lt;string&gt;. The signature declares
		/// java.util.List, so the element type string is fixed on the C# side.
		/// </summary>
		[global::Android.Runtime.Register ("eachAttr", "(Ljava/lang/String;)Ljava/util/List;", "GetEachAttr_Ljava_lang_String_Handler")]
		public virtual unsafe global::System.Collections.Generic.IList<string> EachAttr (string attributeKey)
		{
			// Java string for the attribute key, released in the finally block.
			IntPtr native_attributeKey = JNIEnv.NewString (attributeKey);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_attributeKey);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("eachAttr.(Ljava/lang/String;)Ljava/util/List;", this, __args);
				// JavaList<string>.FromJniHandle wraps the Java list and takes over its local
				// reference. Element reads go through that wrapper rather than a separate managed
				// copy.
				return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the key reference is freed here; the list reference now belongs to the
				// wrapper.
				JNIEnv.DeleteLocalRef (native_attributeKey);
			}
		}

		/// <summary>
		/// Delegate cache for the eachText() callback.
		/// </summary>
		static Delegate cb_eachText;
#pragma warning disable 0169
		/// <summary>
		/// Created once for the no-argument eachText signature.
		/// </summary>
		static Delegate GetEachTextHandler ()
		{
			if (cb_eachText == null)
				cb_eachText = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_EachText);
			return cb_eachText;
		}

		/// <summary>
		/// Java entry for eachText(): the managed list is turned back into a Java List handle.
		/// </summary>
		static IntPtr n_EachText (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<string> __ret = __this.EachText ();
			return JavaList<string>.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// No-argument call that returns the Java List as an IList&lt;string&gt; wrapper.
		/// </summary>
		[global::Android.Runtime.Register ("eachText", "()Ljava/util/List;", "GetEachTextHandler")]
		public virtual unsafe global::System.Collections.Generic.IList<string> EachText ()
		{
			const string __id = "eachText.()Ljava/util/List;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// The wrapper takes ownership of the returned local reference through
			// TransferLocalRef.
			return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the empty() callback.
		/// </summary>
		static Delegate cb_empty;
#pragma warning disable 0169
		/// <summary>
		/// Builds the empty delegate on first use.
		/// </summary>
		static Delegate GetEmptyHandler ()
		{
			if (cb_empty == null)
				cb_empty = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Empty);
			return cb_empty;
		}

		/// <summary>
		/// Java entry for empty(): it calls the managed Empty and returns its peer.
		/// </summary>
		static IntPtr n_Empty (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.Empty ();
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java empty(). The name is Empty in C# and the Java side decides what happens to
		/// the elements; this layer only returns the Elements it receives.
		/// </summary>
		[global::Android.Runtime.Register ("empty", "()Lorg/jsoup/select/Elements;", "GetEmptyHandler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements Empty ()
		{
			const string __id = "empty.()Lorg/jsoup/select/Elements;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Wraps the returned Elements.
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for eq(int), the only callback here whose extra parameter is a primitive.
		/// </summary>
		static Delegate cb_eq_I;
#pragma warning disable 0169
		/// <summary>
		/// The int in Func&lt;IntPtr, IntPtr, int, IntPtr&gt; receives the Java int directly, with
		/// no reference to unwrap.
		/// </summary>
		static Delegate GetEq_IHandler ()
		{
			if (cb_eq_I == null)
				cb_eq_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_Eq_I);
			return cb_eq_I;
		}

		/// <summary>
		/// Java entry for eq(int): index arrives as a plain int and is passed straight to the
		/// managed Eq.
		/// </summary>
		static IntPtr n_Eq_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.Eq (index);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends index to Java eq(int). The Java method decides how an index outside the list is
		/// handled.
		/// </summary>
		[global::Android.Runtime.Register ("eq", "(I)Lorg/jsoup/select/Elements;", "GetEq_IHandler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements Eq (int index)
		{
			const string __id = "eq.(I)Lorg/jsoup/select/Elements;";
			// An int needs no Java object, so there is no local reference to delete and no
			// try/finally, unlike the string-taking methods.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// JniArgumentValue stores the int as a JNI jint. For example, Eq(2) passes 2
			// unchanged.
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the filter(NodeFilter) callback.
		/// </summary>
		static Delegate cb_filter_Lorg_jsoup_select_NodeFilter_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate for filter, whose argument is a Java NodeFilter reference.
		/// </summary>
		static Delegate GetFilter_Lorg_jsoup_select_NodeFilter_Handler ()
		{
			if (cb_filter_Lorg_jsoup_select_NodeFilter_ == null)
				cb_filter_Lorg_jsoup_select_NodeFilter_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Filter_Lorg_jsoup_select_NodeFilter_);
			return cb_filter_Lorg_jsoup_select_NodeFilter_;
		}

		/// <summary>
		/// Java entry for filter: the NodeFilter reference is mapped to its managed INodeFilter
		/// peer before the managed Filter runs.
		/// </summary>
		static IntPtr n_Filter_Lorg_jsoup_select_NodeFilter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_nodeFilter)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer leaves the caller's NodeFilter reference untouched while a managed
			// view of it is found or created.
			global::Org.JsoupLib.Select.INodeFilter p0 = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.INodeFilter> (native_nodeFilter, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.Filter (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Hands a managed INodeFilter to Java filter and wraps the resulting Elements.
		/// </summary>
		[global::Android.Runtime.Register ("filter", "(Lorg/jsoup/select/NodeFilter;)Lorg/jsoup/select/Elements;", "GetFilter_Lorg_jsoup_select_NodeFilter_Handler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements Filter (global::Org.JsoupLib.Select.INodeFilter nodeFilter)
		{
			const string __id = "filter.(Lorg/jsoup/select/NodeFilter;)Lorg/jsoup/select/Elements;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The filter must be a Java.Lang.Object underneath, because the cast takes its Handle;
			// an object that is not one throws InvalidCastException. A null filter is sent as a
			// zero handle, that is, Java null.
			__args [0] = new JniArgumentValue (nodeFilter == null ? IntPtr.Zero : ((global::Java.Lang.Object) nodeFilter).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// The result is wrapped before the GC.KeepAlive below.
			var __r = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			// Keeps nodeFilter reachable until the Java call has finished. Without it the peer
			// could be collected while Java still uses its handle, because nothing after the cast
			// mentions the variable.
			GC.KeepAlive (nodeFilter);
			return __r;
		}

		/// <summary>
		/// Delegate cache for the first() callback.
		/// </summary>
		static Delegate cb_first;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate for first, whose return is an Element rather than an Elements.
		/// </summary>
		static Delegate GetFirstHandler ()
		{
			if (cb_first == null)
				cb_first = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_First);
			return cb_first;
		}

		/// <summary>
		/// Java entry for first(): the managed First result, an Element, is returned as a local
		/// reference, or zero if it is null.
		/// </summary>
		static IntPtr n_First (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Nodes.Element __ret = __this.First ();
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java first() and returns the Element peer; a Java null result comes back as null.
		/// </summary>
		[global::Android.Runtime.Register ("first", "()Lorg/jsoup/nodes/Element;", "GetFirstHandler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Element First ()
		{
			const string __id = "first.()Lorg/jsoup/nodes/Element;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// GetObject<Element> chooses the managed wrapper type for the returned node.
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Element> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the forms() callback.
		/// </summary>
		static Delegate cb_forms;
#pragma warning disable 0169
		/// <summary>
		/// Builds the forms delegate, whose result is a java.util.List of form elements.
		/// </summary>
		static Delegate GetFormsHandler ()
		{
			if (cb_forms == null)
				cb_forms = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Forms);
			return cb_forms;
		}

		/// <summary>
		/// Java entry for forms(): the managed IList&lt;FormElement&gt; is converted into a Java
		/// List for the caller.
		/// </summary>
		static IntPtr n_Forms (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<global::Org.JsoupLib.Nodes.FormElement> __ret = __this.Forms ();
			return JavaList<global::Org.JsoupLib.Nodes.FormElement>.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns the Java List as IList&lt;FormElement&gt;. The element type comes from the
		/// binding, so each item is read as a FormElement peer.
		/// </summary>
		[global::Android.Runtime.Register ("forms", "()Ljava/util/List;", "GetFormsHandler")]
		public virtual unsafe global::System.Collections.Generic.IList<global::Org.JsoupLib.Nodes.FormElement> Forms ()
		{
			const string __id = "forms.()Ljava/util/List;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Wraps the list and takes over its local reference.
			return global::Android.Runtime.JavaList<global::Org.JsoupLib.Nodes.FormElement>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the hasAttr(String) callback.
		/// </summary>
		static Delegate cb_hasAttr_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// The bool in the delegate type matches the Z return in hasAttr's signature.
		/// </summary>
		static Delegate GetHasAttr_Ljava_lang_String_Handler ()
		{
			if (cb_hasAttr_Ljava_lang_String_ == null)
				cb_hasAttr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_HasAttr_Ljava_lang_String_);
			return cb_hasAttr_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for hasAttr(String): it reads the key and returns the managed HasAttr answer
		/// as a primitive.
		/// </summary>
		static bool n_HasAttr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_attributeKey)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_attributeKey, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.HasAttr (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Asks Java hasAttr with the key; the bool comes back directly without any handle.
		/// </summary>
		[global::Android.Runtime.Register ("hasAttr", "(Ljava/lang/String;)Z", "GetHasAttr_Ljava_lang_String_Handler")]
		public virtual unsafe bool HasAttr (string attributeKey)
		{
			// Java string for the key, freed in the finally block even though the result is a
			// primitive.
			IntPtr native_attributeKey = JNIEnv.NewString (attributeKey);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_attributeKey);
				// InvokeVirtualBooleanMethod returns the jboolean as a C# bool, so there is no
				// result reference to manage.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("hasAttr.(Ljava/lang/String;)Z", this, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_attributeKey);
			}
		}

		/// <summary>
		/// Delegate cache for the hasClass(String) callback.
		/// </summary>
		static Delegate cb_hasClass_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Built once over n_HasClass_Ljava_lang_String_.
		/// </summary>
		static Delegate GetHasClass_Ljava_lang_String_Handler ()
		{
			if (cb_hasClass_Ljava_lang_String_ == null)
				cb_hasClass_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_HasClass_Ljava_lang_String_);
			return cb_hasClass_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for hasClass(String), returning the managed HasClass result unchanged.
		/// </summary>
		static bool n_HasClass_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_className)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_className, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.HasClass (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends className to Java hasClass and returns the boolean answer.
		/// </summary>
		[global::Android.Runtime.Register ("hasClass", "(Ljava/lang/String;)Z", "GetHasClass_Ljava_lang_String_Handler")]
		public virtual unsafe bool HasClass (string className)
		{
			// The className Java string is released in the finally block.
			IntPtr native_className = JNIEnv.NewString (className);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_className);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("hasClass.(Ljava/lang/String;)Z", this, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_className);
			}
		}

		/// <summary>
		/// Delegate cache for the no-argument html() callback, separate from html(String) because
		/// the signatures differ.
		/// </summary>
		static Delegate cb_html;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate for the html() getter form.
		/// </summary>
		static Delegate GetHtmlHandler ()
		{
			if (cb_html == null)
				cb_html = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Html);
			return cb_html;
		}

		/// <summary>
		/// Java entry for html(): the managed Html() string is returned to Java as a new Java
		/// string reference.
		/// </summary>
		static IntPtr n_Html (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string __ret = __this.Html ();
			return JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// The no-argument Html returns a string. The one-argument overload below sets content and
		/// returns an Elements, so the overloads share a name but not a direction.
		/// </summary>
		[global::Android.Runtime.Register ("html", "()Ljava/lang/String;", "GetHtmlHandler")]
		public virtual unsafe string Html ()
		{
			const string __id = "html.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Converts the returned Java string to C# and frees its local reference in one step.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the html(String) callback.
		/// </summary>
		static Delegate cb_html_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Built once for the setter-style html overload.
		/// </summary>
		static Delegate GetHtml_Ljava_lang_String_Handler ()
		{
			if (cb_html_Ljava_lang_String_ == null)
				cb_html_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Html_Ljava_lang_String_);
			return cb_html_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for html(String): the html text is read and passed to the managed
		/// Html(string).
		/// </summary>
		static IntPtr n_Html_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_html)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_html, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.Html (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends html to Java html(String) and wraps the Elements result.
		/// </summary>
		[global::Android.Runtime.Register ("html", "(Ljava/lang/String;)Lorg/jsoup/select/Elements;", "GetHtml_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements Html (string html)
		{
			// Java copy of html, owned by this method until the finally block.
			IntPtr native_html = JNIEnv.NewString (html);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_html);
				// The id's parameter list (Ljava/lang/String;) is what separates this call from
				// the no-argument html() above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("html.(Ljava/lang/String;)Lorg/jsoup/select/Elements;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_html);
			}
		}

		/// <summary>
		/// Delegate cache for the is(String) callback.
		/// </summary>
		static Delegate cb_is_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate for is, which returns a boolean.
		/// </summary>
		static Delegate GetIs_Ljava_lang_String_Handler ()
		{
			if (cb_is_Ljava_lang_String_ == null)
				cb_is_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_Is_Ljava_lang_String_);
			return cb_is_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for is(String): the query is read and the managed Is answer returned as a
		/// primitive.
		/// </summary>
		static bool n_Is_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_query)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_query, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.Is (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// The method is Is because the Java name is is; the query string goes to Java and a bool
		/// comes back.
		/// </summary>
		[global::Android.Runtime.Register ("is", "(Ljava/lang/String;)Z", "GetIs_Ljava_lang_String_Handler")]
		public virtual unsafe bool Is (string query)
		{
			// Java string for the query, released in the finally block.
			IntPtr native_query = JNIEnv.NewString (query);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_query);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("is.(Ljava/lang/String;)Z", this, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_query);
			}
		}

		/// <summary>
		/// Delegate cache for the last() callback.
		/// </summary>
		static Delegate cb_last;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate for last, which returns an Element.
		/// </summary>
		static Delegate GetLastHandler ()
		{
			if (cb_last == null)
				cb_last = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Last);
			return cb_last;
		}

		/// <summary>
		/// Java entry for last(): the managed Last result goes back as a local reference.
		/// </summary>
		static IntPtr n_Last (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Nodes.Element __ret = __this.Last ();
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java last() and returns its Element peer, or null when Java returns null.
		/// </summary>
		[global::Android.Runtime.Register ("last", "()Lorg/jsoup/nodes/Element;", "GetLastHandler")]
		public virtual unsafe global::Org.JsoupLib.Nodes.Element Last ()
		{
			const string __id = "last.()Lorg/jsoup/nodes/Element;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Element> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the no-argument next() callback.
		/// </summary>
		static Delegate cb_next;
#pragma warning disable 0169
		/// <summary>
		/// Built once for next with signature ()Lorg/jsoup/select/Elements;.
		/// </summary>
		static Delegate GetNextHandler ()
		{
			if (cb_next == null)
				cb_next = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Next);
			return cb_next;
		}

		/// <summary>
		/// Java entry for next(): it returns the managed Next() peer to Java.
		/// </summary>
		static IntPtr n_Next (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.Next ();
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// No-argument next; the overload below takes a query string and has its own cache and id.
		/// </summary>
		[global::Android.Runtime.Register ("next", "()Lorg/jsoup/select/Elements;", "GetNextHandler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements Next ()
		{
			const string __id = "next.()Lorg/jsoup/select/Elements;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for next(String), kept apart from the no-argument next cache.
		/// </summary>
		static Delegate cb_next_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Built once over n_Next_Ljava_lang_String_.
		/// </summary>
		static Delegate GetNext_Ljava_lang_String_Handler ()
		{
			if (cb_next_Ljava_lang_String_ == null)
				cb_next_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Next_Ljava_lang_String_);
			return cb_next_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for next(String): the query is read and passed to the managed Next(string).
		/// </summary>
		static IntPtr n_Next_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_query)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_query, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.Next (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends query to Java next(String) and wraps the Elements result.
		/// </summary>
		[global::Android.Runtime.Register ("next", "(Ljava/lang/String;)Lorg/jsoup/select/Elements;", "GetNext_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements Next (string query)
		{
			// Java string for the query, freed in the finally block.
			IntPtr native_query = JNIEnv.NewString (query);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_query);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("next.(Ljava/lang/String;)Lorg/jsoup/select/Elements;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_query);
			}
		}

		/// <summary>
		/// Delegate cache for the no-argument nextAll() callback.
		/// </summary>
		static Delegate cb_nextAll;
#pragma warning disable 0169
		/// <summary>
		/// Builds the nextAll() delegate.
		/// </summary>
		static Delegate GetNextAllHandler ()
		{
			if (cb_nextAll == null)
				cb_nextAll = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_NextAll);
			return cb_nextAll;
		}

		/// <summary>
		/// Java entry for nextAll(): it returns the managed NextAll() peer.
		/// </summary>
		static IntPtr n_NextAll (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.NextAll ();
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// No-argument nextAll; compare NextAll(string) below, which adds a query.
		/// </summary>
		[global::Android.Runtime.Register ("nextAll", "()Lorg/jsoup/select/Elements;", "GetNextAllHandler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements NextAll ()
		{
			const string __id = "nextAll.()Lorg/jsoup/select/Elements;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for nextAll(String).
		/// </summary>
		static Delegate cb_nextAll_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Built once for the query-taking nextAll.
		/// </summary>
		static Delegate GetNextAll_Ljava_lang_String_Handler ()
		{
			if (cb_nextAll_Ljava_lang_String_ == null)
				cb_nextAll_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_NextAll_Ljava_lang_String_);
			return cb_nextAll_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for nextAll(String), converting the query and the returned peer.
		/// </summary>
		static IntPtr n_NextAll_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_query)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_query, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.NextAll (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards query to Java nextAll(String) and returns the wrapped Elements.
		/// </summary>
		[global::Android.Runtime.Register ("nextAll", "(Ljava/lang/String;)Lorg/jsoup/select/Elements;", "GetNextAll_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements NextAll (string query)
		{
			// The query reference is released after the call.
			IntPtr native_query = JNIEnv.NewString (query);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_query);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("nextAll.(Ljava/lang/String;)Lorg/jsoup/select/Elements;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_query);
			}
		}

		/// <summary>
		/// Delegate cache for the not(String) callback.
		/// </summary>
		static Delegate cb_not_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate for not.
		/// </summary>
		static Delegate GetNot_Ljava_lang_String_Handler ()
		{
			if (cb_not_Ljava_lang_String_ == null)
				cb_not_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Not_Ljava_lang_String_);
			return cb_not_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for not(String): the query becomes a C# string for the managed Not.
		/// </summary>
		static IntPtr n_Not_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_query)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_query, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.Not (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// The method is named Not after the Java not; it sends the query and wraps the Elements
		/// Java returns.
		/// </summary>
		[global::Android.Runtime.Register ("not", "(Ljava/lang/String;)Lorg/jsoup/select/Elements;", "GetNot_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements Not (string query)
		{
			// Java string for the query, freed in the finally block.
			IntPtr native_query = JNIEnv.NewString (query);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_query);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("not.(Ljava/lang/String;)Lorg/jsoup/select/Elements;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_query);
			}
		}

		/// <summary>
		/// Delegate cache for the outerHtml() callback.
		/// </summary>
		static Delegate cb_outerHtml;
#pragma warning disable 0169
		/// <summary>
		/// Built once for outerHtml's ()Ljava/lang/String; signature.
		/// </summary>
		static Delegate GetOuterHtmlHandler ()
		{
			if (cb_outerHtml == null)
				cb_outerHtml = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_OuterHtml);
			return cb_outerHtml;
		}

		/// <summary>
		/// Java entry for outerHtml(): the managed string result is returned as a new Java string.
		/// </summary>
		static IntPtr n_OuterHtml (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string __ret = __this.OuterHtml ();
			return JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java outerHtml() and returns the text as a C# string.
		/// </summary>
		[global::Android.Runtime.Register ("outerHtml", "()Ljava/lang/String;", "GetOuterHtmlHandler")]
		public virtual unsafe string OuterHtml ()
		{
			const string __id = "outerHtml.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Turns the Java string into a C# string and releases its local reference.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the parents() callback.
		/// </summary>
		static Delegate cb_parents;
#pragma warning disable 0169
		/// <summary>
		/// Builds the parents delegate.
		/// </summary>
		static Delegate GetParentsHandler ()
		{
			if (cb_parents == null)
				cb_parents = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Parents);
			return cb_parents;
		}

		/// <summary>
		/// Java entry for parents(): it returns the managed Parents peer.
		/// </summary>
		static IntPtr n_Parents (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.Parents ();
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java parents() and wraps the returned Elements.
		/// </summary>
		[global::Android.Runtime.Register ("parents", "()Lorg/jsoup/select/Elements;", "GetParentsHandler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements Parents ()
		{
			const string __id = "parents.()Lorg/jsoup/select/Elements;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the prepend(String) callback.
		/// </summary>
		static Delegate cb_prepend_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Built once over n_Prepend_Ljava_lang_String_.
		/// </summary>
		static Delegate GetPrepend_Ljava_lang_String_Handler ()
		{
			if (cb_prepend_Ljava_lang_String_ == null)
				cb_prepend_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Prepend_Ljava_lang_String_);
			return cb_prepend_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for prepend(String), the counterpart of the append callback.
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_html)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_html, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.Prepend (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends html to Java prepend(String) and wraps the Elements result; the marshaling matches
		/// Append.
		/// </summary>
		[global::Android.Runtime.Register ("prepend", "(Ljava/lang/String;)Lorg/jsoup/select/Elements;", "GetPrepend_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements Prepend (string html)
		{
			// Java string for html, released in the finally block.
			IntPtr native_html = JNIEnv.NewString (html);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_html);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("prepend.(Ljava/lang/String;)Lorg/jsoup/select/Elements;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_html);
			}
		}

		/// <summary>
		/// Delegate cache for the no-argument prev() callback.
		/// </summary>
		static Delegate cb_prev;
#pragma warning disable 0169
		/// <summary>
		/// Builds the prev() delegate.
		/// </summary>
		static Delegate GetPrevHandler ()
		{
			if (cb_prev == null)
				cb_prev = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Prev);
			return cb_prev;
		}

		/// <summary>
		/// Java entry for prev(): it returns the managed Prev() peer.
		/// </summary>
		static IntPtr n_Prev (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.Prev ();
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// No-argument prev; Prev(string) below narrows by query and has its own cache.
		/// </summary>
		[global::Android.Runtime.Register ("prev", "()Lorg/jsoup/select/Elements;", "GetPrevHandler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements Prev ()
		{
			const string __id = "prev.()Lorg/jsoup/select/Elements;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for prev(String).
		/// </summary>
		static Delegate cb_prev_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Built once for the query-taking prev.
		/// </summary>
		static Delegate GetPrev_Ljava_lang_String_Handler ()
		{
			if (cb_prev_Ljava_lang_String_ == null)
				cb_prev_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Prev_Ljava_lang_String_);
			return cb_prev_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for prev(String): the query is read without taking ownership.
		/// </summary>
		static IntPtr n_Prev_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_query)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_query, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.Prev (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards query to Java prev(String) and wraps the Elements result.
		/// </summary>
		[global::Android.Runtime.Register ("prev", "(Ljava/lang/String;)Lorg/jsoup/select/Elements;", "GetPrev_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements Prev (string query)
		{
			// The query reference is freed after the call.
			IntPtr native_query = JNIEnv.NewString (query);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_query);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("prev.(Ljava/lang/String;)Lorg/jsoup/select/Elements;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_query);
			}
		}

		/// <summary>
		/// Delegate cache for the no-argument prevAll() callback.
		/// </summary>
		static Delegate cb_prevAll;
#pragma warning disable 0169
		/// <summary>
		/// Builds the prevAll() delegate.
		/// </summary>
		static Delegate GetPrevAllHandler ()
		{
			if (cb_prevAll == null)
				cb_prevAll = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_PrevAll);
			return cb_prevAll;
		}

		/// <summary>
		/// Java entry for prevAll(): it returns the managed PrevAll() peer.
		/// </summary>
		static IntPtr n_PrevAll (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.PrevAll ();
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// No-argument prevAll, the mirror of NextAll().
		/// </summary>
		[global::Android.Runtime.Register ("prevAll", "()Lorg/jsoup/select/Elements;", "GetPrevAllHandler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements PrevAll ()
		{
			const string __id = "prevAll.()Lorg/jsoup/select/Elements;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for prevAll(String).
		/// </summary>
		static Delegate cb_prevAll_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Built once for the query-taking prevAll.
		/// </summary>
		static Delegate GetPrevAll_Ljava_lang_String_Handler ()
		{
			if (cb_prevAll_Ljava_lang_String_ == null)
				cb_prevAll_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_PrevAll_Ljava_lang_String_);
			return cb_prevAll_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for prevAll(String), converting the query and the returned peer.
		/// </summary>
		static IntPtr n_PrevAll_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_query)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_query, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.PrevAll (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends query to Java prevAll(String) and wraps the Elements result.
		/// </summary>
		[global::Android.Runtime.Register ("prevAll", "(Ljava/lang/String;)Lorg/jsoup/select/Elements;", "GetPrevAll_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements PrevAll (string query)
		{
			// Java string for the query, released in the finally block.
			IntPtr native_query = JNIEnv.NewString (query);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_query);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("prevAll.(Ljava/lang/String;)Lorg/jsoup/select/Elements;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_query);
			}
		}

		/// <summary>
		/// Delegate cache for the no-argument remove() callback.
		/// </summary>
		static Delegate cb_remove;
#pragma warning disable 0169
		/// <summary>
		/// Builds the remove() delegate.
		/// </summary>
		static Delegate GetRemoveHandler ()
		{
			if (cb_remove == null)
				cb_remove = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Remove);
			return cb_remove;
		}

		/// <summary>
		/// Java entry for remove(): it returns the managed Remove() peer.
		/// </summary>
		static IntPtr n_Remove (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.Remove ();
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// The signature ()Lorg/jsoup/select/Elements; has no parameters, which keeps this remove
		/// apart from the remove(int) and remove(Object) that java.util.ArrayList declares.
		/// </summary>
		[global::Android.Runtime.Register ("remove", "()Lorg/jsoup/select/Elements;", "GetRemoveHandler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements Remove ()
		{
			// With the parameter list empty, only the return type in the id shows it is the
			// Elements-returning remove.
			const string __id = "remove.()Lorg/jsoup/select/Elements;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the removeAttr(String) callback.
		/// </summary>
		static Delegate cb_removeAttr_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Built once over n_RemoveAttr_Ljava_lang_String_.
		/// </summary>
		static Delegate GetRemoveAttr_Ljava_lang_String_Handler ()
		{
			if (cb_removeAttr_Ljava_lang_String_ == null)
				cb_removeAttr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_RemoveAttr_Ljava_lang_String_);
			return cb_removeAttr_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for removeAttr(String): the key is read and passed to the managed RemoveAttr.
		/// </summary>
		static IntPtr n_RemoveAttr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_attributeKey)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_attributeKey, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.RemoveAttr (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends attributeKey to Java removeAttr and wraps the Elements result.
		/// </summary>
		[global::Android.Runtime.Register ("removeAttr", "(Ljava/lang/String;)Lorg/jsoup/select/Elements;", "GetRemoveAttr_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements RemoveAttr (string attributeKey)
		{
			// Java string for the key, released in the finally block.
			IntPtr native_attributeKey = JNIEnv.NewString (attributeKey);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_attributeKey);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("removeAttr.(Ljava/lang/String;)Lorg/jsoup/select/Elements;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_attributeKey);
			}
		}

		/// <summary>
		/// Delegate cache for the removeClass(String) callback.
		/// </summary>
		static Delegate cb_removeClass_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the removeClass delegate.
		/// </summary>
		static Delegate GetRemoveClass_Ljava_lang_String_Handler ()
		{
			if (cb_removeClass_Ljava_lang_String_ == null)
				cb_removeClass_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_RemoveClass_Ljava_lang_String_);
			return cb_removeClass_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for removeClass(String), converting className and the returned peer.
		/// </summary>
		static IntPtr n_RemoveClass_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_className)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_className, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.RemoveClass (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends className to Java removeClass and wraps the Elements result.
		/// </summary>
		[global::Android.Runtime.Register ("removeClass", "(Ljava/lang/String;)Lorg/jsoup/select/Elements;", "GetRemoveClass_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements RemoveClass (string className)
		{
			// The className reference is freed after the call.
			IntPtr native_className = JNIEnv.NewString (className);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_className);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("removeClass.(Ljava/lang/String;)Lorg/jsoup/select/Elements;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_className);
			}
		}

		/// <summary>
		/// Delegate cache for the select(String) callback.
		/// </summary>
		static Delegate cb_select_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Built once over n_Select_Ljava_lang_String_.
		/// </summary>
		static Delegate GetSelect_Ljava_lang_String_Handler ()
		{
			if (cb_select_Ljava_lang_String_ == null)
				cb_select_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Select_Ljava_lang_String_);
			return cb_select_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for select(String): the query is read and the managed Select runs, which lets
		/// a C# subclass intercept selections made from Java.
		/// </summary>
		static IntPtr n_Select_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_query)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_query, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.Select (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends the query to Java select and wraps the Elements it returns. The query is passed as
		/// text and nothing on this side parses it.
		/// </summary>
		[global::Android.Runtime.Register ("select", "(Ljava/lang/String;)Lorg/jsoup/select/Elements;", "GetSelect_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements Select (string query)
		{
			// Java string for the query, freed in the finally block.
			IntPtr native_query = JNIEnv.NewString (query);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_query);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("select.(Ljava/lang/String;)Lorg/jsoup/select/Elements;", this, __args);
				// The result is a separate Elements object with its own peer.
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_query);
			}
		}

		/// <summary>
		/// Delegate cache for the tagName(String) callback.
		/// </summary>
		static Delegate cb_tagName_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the tagName delegate.
		/// </summary>
		static Delegate GetTagName_Ljava_lang_String_Handler ()
		{
			if (cb_tagName_Ljava_lang_String_ == null)
				cb_tagName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_TagName_Ljava_lang_String_);
			return cb_tagName_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for tagName(String): the new name is read and passed to the managed TagName.
		/// </summary>
		static IntPtr n_TagName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_tagName)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_tagName, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.TagName (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends tagName to Java tagName(String) and wraps the Elements result.
		/// </summary>
		[global::Android.Runtime.Register ("tagName", "(Ljava/lang/String;)Lorg/jsoup/select/Elements;", "GetTagName_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements TagName (string tagName)
		{
			// Java string for the tag name, released in the finally block.
			IntPtr native_tagName = JNIEnv.NewString (tagName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_tagName);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("tagName.(Ljava/lang/String;)Lorg/jsoup/select/Elements;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_tagName);
			}
		}

		/// <summary>
		/// Delegate cache for the text() callback.
		/// </summary>
		static Delegate cb_text;
#pragma warning disable 0169
		/// <summary>
		/// Built once for text's ()Ljava/lang/String; signature.
		/// </summary>
		static Delegate GetTextHandler ()
		{
			if (cb_text == null)
				cb_text = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Text);
			return cb_text;
		}

		/// <summary>
		/// Java entry for text(): the managed string is handed back as a new Java string.
		/// </summary>
		static IntPtr n_Text (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string __ret = __this.Text ();
			return JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java text() and returns the combined text as a C# string.
		/// </summary>
		[global::Android.Runtime.Register ("text", "()Ljava/lang/String;", "GetTextHandler")]
		public virtual unsafe string Text ()
		{
			const string __id = "text.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Converts and frees the returned Java string in one step.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the toggleClass(String) callback.
		/// </summary>
		static Delegate cb_toggleClass_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Built once over n_ToggleClass_Ljava_lang_String_.
		/// </summary>
		static Delegate GetToggleClass_Ljava_lang_String_Handler ()
		{
			if (cb_toggleClass_Ljava_lang_String_ == null)
				cb_toggleClass_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ToggleClass_Ljava_lang_String_);
			return cb_toggleClass_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for toggleClass(String), converting className and the returned peer.
		/// </summary>
		static IntPtr n_ToggleClass_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_className)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_className, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.ToggleClass (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends className to Java toggleClass and wraps the Elements result.
		/// </summary>
		[global::Android.Runtime.Register ("toggleClass", "(Ljava/lang/String;)Lorg/jsoup/select/Elements;", "GetToggleClass_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements ToggleClass (string className)
		{
			// The className reference is released after the call.
			IntPtr native_className = JNIEnv.NewString (className);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_className);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("toggleClass.(Ljava/lang/String;)Lorg/jsoup/select/Elements;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_className);
			}
		}

		/// <summary>
		/// Delegate cache for the traverse(NodeVisitor) callback.
		/// </summary>
		static Delegate cb_traverse_Lorg_jsoup_select_NodeVisitor_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the traverse delegate, whose argument is a Java NodeVisitor reference.
		/// </summary>
		static Delegate GetTraverse_Lorg_jsoup_select_NodeVisitor_Handler ()
		{
			if (cb_traverse_Lorg_jsoup_select_NodeVisitor_ == null)
				cb_traverse_Lorg_jsoup_select_NodeVisitor_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Traverse_Lorg_jsoup_select_NodeVisitor_);
			return cb_traverse_Lorg_jsoup_select_NodeVisitor_;
		}

		/// <summary>
		/// Java entry for traverse: the NodeVisitor reference is mapped to its managed INodeVisitor
		/// before the managed Traverse runs.
		/// </summary>
		static IntPtr n_Traverse_Lorg_jsoup_select_NodeVisitor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_nodeVisitor)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer leaves the caller's visitor reference owned by the JNI frame.
			global::Org.JsoupLib.Select.INodeVisitor p0 = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.INodeVisitor> (native_nodeVisitor, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.Traverse (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes a managed INodeVisitor to Java traverse and wraps the Elements it returns. Any
		/// visitor callbacks from Java happen during this one call.
		/// </summary>
		[global::Android.Runtime.Register ("traverse", "(Lorg/jsoup/select/NodeVisitor;)Lorg/jsoup/select/Elements;", "GetTraverse_Lorg_jsoup_select_NodeVisitor_Handler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements Traverse (global::Org.JsoupLib.Select.INodeVisitor nodeVisitor)
		{
			const string __id = "traverse.(Lorg/jsoup/select/NodeVisitor;)Lorg/jsoup/select/Elements;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The visitor must be a Java.Lang.Object underneath, because its Handle is read
			// through the cast; a null visitor is sent as Java null.
			__args [0] = new JniArgumentValue (nodeVisitor == null ? IntPtr.Zero : ((global::Java.Lang.Object) nodeVisitor).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			var __r = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			// Keeps nodeVisitor alive until Java has finished traversing. While Java is still
			// calling the visitor, its managed peer must not be collected.
			GC.KeepAlive (nodeVisitor);
			return __r;
		}

		/// <summary>
		/// Delegate cache for the unwrap() callback.
		/// </summary>
		static Delegate cb_unwrap;
#pragma warning disable 0169
		/// <summary>
		/// Builds the unwrap delegate.
		/// </summary>
		static Delegate GetUnwrapHandler ()
		{
			if (cb_unwrap == null)
				cb_unwrap = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Unwrap);
			return cb_unwrap;
		}

		/// <summary>
		/// Java entry for unwrap(): it returns the managed Unwrap peer.
		/// </summary>
		static IntPtr n_Unwrap (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.Unwrap ();
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java unwrap() and wraps the Elements result. Any change to the document tree
		/// happens on the Java side.
		/// </summary>
		[global::Android.Runtime.Register ("unwrap", "()Lorg/jsoup/select/Elements;", "GetUnwrapHandler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements Unwrap ()
		{
			const string __id = "unwrap.()Lorg/jsoup/select/Elements;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the no-argument val() callback.
		/// </summary>
		static Delegate cb_val;
#pragma warning disable 0169
		/// <summary>
		/// Built once for val's string-returning signature.
		/// </summary>
		static Delegate GetValHandler ()
		{
			if (cb_val == null)
				cb_val = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Val);
			return cb_val;
		}

		/// <summary>
		/// Java entry for val(): the managed Val() string goes back as a new Java string.
		/// </summary>
		static IntPtr n_Val (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string __ret = __this.Val ();
			return JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// The no-argument Val reads a string. Val(string) below sends a value and returns an
		/// Elements.
		/// </summary>
		[global::Android.Runtime.Register ("val", "()Ljava/lang/String;", "GetValHandler")]
		public virtual unsafe string Val ()
		{
			const string __id = "val.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Converts the returned Java string and releases its reference.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for val(String), separate from the no-argument val cache.
		/// </summary>
		static Delegate cb_val_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Built once over n_Val_Ljava_lang_String_.
		/// </summary>
		static Delegate GetVal_Ljava_lang_String_Handler ()
		{
			if (cb_val_Ljava_lang_String_ == null)
				cb_val_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Val_Ljava_lang_String_);
			return cb_val_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for val(String): the value is read and passed to the managed Val(string).
		/// </summary>
		static IntPtr n_Val_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_value, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.Val (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends value to Java val(String) and wraps the Elements result.
		/// </summary>
		[global::Android.Runtime.Register ("val", "(Ljava/lang/String;)Lorg/jsoup/select/Elements;", "GetVal_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements Val (string value)
		{
			// Java string for the value, freed in the finally block.
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("val.(Ljava/lang/String;)Lorg/jsoup/select/Elements;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Delegate cache for the wrap(String) callback.
		/// </summary>
		static Delegate cb_wrap_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the wrap delegate.
		/// </summary>
		static Delegate GetWrap_Ljava_lang_String_Handler ()
		{
			if (cb_wrap_Ljava_lang_String_ == null)
				cb_wrap_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Wrap_Ljava_lang_String_);
			return cb_wrap_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for wrap(String), converting html and the returned peer.
		/// </summary>
		static IntPtr n_Wrap_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_html)
		{
			global::Org.JsoupLib.Select.Elements __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_html, JniHandleOwnership.DoNotTransfer);
			global::Org.JsoupLib.Select.Elements __ret = __this.Wrap (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends html to Java wrap(String) and wraps the Elements result. The C# name Wrap refers
		/// only to the Java method, not to peer wrapping.
		/// </summary>
		[global::Android.Runtime.Register ("wrap", "(Ljava/lang/String;)Lorg/jsoup/select/Elements;", "GetWrap_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.JsoupLib.Select.Elements Wrap (string html)
		{
			// Java string for html, released in the finally block.
			IntPtr native_html = JNIEnv.NewString (html);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_html);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("wrap.(Ljava/lang/String;)Lorg/jsoup/select/Elements;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_html);
			}
		}

		/// <summary>
		/// Handle of the Java class org/jsoup/select/Elements, read from _members. The new modifier
		/// hides the class_ref inherited from the ArrayList binding, so code in this class sees its
		/// own Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The table every member above uses to resolve its Java method ids, bound to the Java
		/// class name and to this managed type. It is a static readonly initializer, so it is set
		/// before first use and shared by all instances; it also hides the base class table.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/select/Elements", typeof (Elements));

		/// <summary>
		/// Returns this class's table rather than the ArrayList one, so code that goes through the
		/// JniPeerMembers property works against org/jsoup/select/Elements.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Gives the Java.Lang.Object base the Java class handle of this binding as its reference
		/// class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed counterpart of ThresholdClass, taken from the same _members table so the two
		/// always describe the same class pair.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. GetObject&lt;Elements&gt; in the calls above
		/// relies on a constructor of this shape to create a peer, and transfer states whether the
		/// new peer takes over javaReference or only reads it.
		/// </summary>
		protected Elements (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup.select']/class[@name='Elements']/constructor[@name='Elements' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Elements () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Chaining to base with IntPtr.Zero leaves Handle zero on an ordinary C# new. A
			// nonzero handle here means this peer is being bound to a Java object that already
			// exists, so creating a second Java instance would be wrong.
			if (Handle != IntPtr.Zero)
				return;

			// The try/finally is empty because this constructor has no local references to
			// release, unlike the collection and array constructors.
			try {
				// GetType() rather than typeof(Elements) is passed, so a C# subclass is created
				// for its own Java class.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// SetHandle binds this peer to the new Java object before FinishCreateInstance, so
				// the peer is already registered while the Java construction step finishes.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup.select']/class[@name='Elements']/constructor[@name='Elements' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(I)V", "")]
		public unsafe Elements (int initialCapacity) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same guard as the no-argument constructor: if a Java object is already attached, no
			// new one is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __a = stackalloc JniArgumentValue [1];
				// initialCapacity travels as a jint with no reference to free. For example, new
				// Elements(16) passes 16 to the Java (I)V constructor.
				__a [0] = new JniArgumentValue (initialCapacity);
				var __r = _members.InstanceMethods.StartCreateInstance ("(I)V", GetType (), __a);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(I)V", this, __a);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup.select']/class[@name='Elements']/constructor[@name='Elements' and count(parameter)=1 and parameter[1][@type='java.util.Collection&lt;org.jsoup.nodes.Element&gt;']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/util/Collection;)V", "")]
		public unsafe Elements (global::System.Collections.Generic.ICollection<global::Org.JsoupLib.Nodes.Element> elements) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips Java creation when a handle is already attached.
			if (Handle != IntPtr.Zero)
				return;

			// Converts the managed collection into a Java Collection local reference for the
			// (Ljava/util/Collection;)V constructor; the reference is deleted in the finally
			// block.
			IntPtr native_elements = global::Android.Runtime.JavaCollection<global::Org.JsoupLib.Nodes.Element>.ToLocalJniHandle (elements);
			try {
				JniArgumentValue* __a = stackalloc JniArgumentValue [1];
				__a [0] = new JniArgumentValue (native_elements);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Collection;)V", GetType (), __a);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// FinishCreateInstance receives the same argument buffer, so the Java constructor
				// sees the collection that StartCreateInstance was given.
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Collection;)V", this, __a);
			} finally {
				// Frees the temporary Java collection whether or not construction succeeded.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_elements);
				// Keeps elements reachable until the Java constructor has run, so its contents
				// stay valid while Java reads them.
				GC.KeepAlive (elements);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup.select']/class[@name='Elements']/constructor[@name='Elements' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;org.jsoup.nodes.Element&gt;']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/util/List;)V", "")]
		public unsafe Elements (global::System.Collections.Generic.IList<global::Org.JsoupLib.Nodes.Element> elements) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips Java creation when a handle is already attached. A List<Element> argument
			// binds to this overload rather than the ICollection one, because IList<T> is the more
			// specific type; an Element[] argument binds to the params constructor, whose
			// parameter type matches exactly.
			if (Handle != IntPtr.Zero)
				return;

			// JavaList<Element>.ToLocalJniHandle produces a Java List local reference for the
			// (Ljava/util/List;)V constructor.
			IntPtr native_elements = global::Android.Runtime.JavaList<global::Org.JsoupLib.Nodes.Element>.ToLocalJniHandle (elements);
			try {
				JniArgumentValue* __a = stackalloc JniArgumentValue [1];
				__a [0] = new JniArgumentValue (native_elements);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/List;)V", GetType (), __a);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/List;)V", this, __a);
			} finally {
				// Deletes the temporary Java list after construction, on success or failure.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_elements);
				// Keeps the managed list reachable until the Java constructor has returned.
				GC.KeepAlive (elements);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup.select']/class[@name='Elements']/constructor[@name='Elements' and count(parameter)=1 and parameter[1][@type='org.jsoup.nodes.Element...']]"
		[global::Android.Runtime.Register (".ctor", "([Lorg/jsoup/nodes/Element;)V", "")]
		public unsafe Elements (params global::Org.JsoupLib.Nodes.Element[] elements) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips Java creation when a handle is already attached. With params, new Elements(a,
			// b) builds a two-item array that is passed here.
			if (Handle != IntPtr.Zero)
				return;

			// Copies the managed Element references into a new Java Element[] local reference for
			// the ([Lorg/jsoup/nodes/Element;)V constructor.
			IntPtr native_elements = global::Android.Runtime.JNIEnv.NewArray (elements);
			try {
				JniArgumentValue* __a = stackalloc JniArgumentValue [1];
				__a [0] = new JniArgumentValue (native_elements);
				var __r = _members.InstanceMethods.StartCreateInstance ("([Lorg/jsoup/nodes/Element;)V", GetType (), __a);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([Lorg/jsoup/nodes/Element;)V", this, __a);
			} finally {
				// Runs only for a non-null argument; a null array skips the copy-back and the
				// release.
				if (elements != null) {
					// Copies the Java array back into the managed array, so any slot the Java
					// constructor replaced also shows in the caller's array.
					global::Android.Runtime.JNIEnv.CopyArray (native_elements, elements);
					// Frees the temporary Java array once its contents have been copied back.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_elements);
					GC.KeepAlive (elements);
				}
			}
		}

	}
}
