/*
 * Wraps the Java class org.jsoup.parser.Tag so managed code can look up tag objects by name and
 * query their properties across JNI. There is no public constructor. Instances come from the
 * static ValueOf overloads or are wrapped through the protected handle constructor when Java hands
 * one back. Each query pairs a virtual member, which calls Java through the static _members table,
 * with a cached delegate and an n_ callback; Java uses these when a managed subclass overrides
 * that member. The two-argument ValueOf passes a ParseSettings handle along and keeps its wrapper
 * alive until Java returns.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Util;

namespace Org.JsoupLib.Parsers {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.parser']/class[@name='Tag']"
	[global::Android.Runtime.Register ("org/jsoup/parser/Tag", DoNotGenerateAcw=true)]
	public class Tag : global::Java.Lang.Object {
		/// <summary>
		/// Raw JNI class handle of the bound Java type, read from the member table.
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
		/// ThresholdClass and ThresholdType tell the base Java.Lang.Object which Java class and
		/// managed type this binding covers. This lets calls on a managed subclass be told apart
		/// from calls on Tag itself.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Every Tag handed to managed code is wrapped through this constructor, including the
		/// results of ValueOf. The transfer value decides whether the wrapper owns the reference.
		/// </summary>
		protected Tag (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Filled on the first call to GetIsBlockHandler. For a property, the Register attribute
		/// sits on the getter, and its third argument names that handler.
		/// </summary>
		static Delegate cb_isBlock;
		#pragma warning disable 0169
		static Delegate GetIsBlockHandler ()
		{
			if (cb_isBlock == null)
				cb_isBlock = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsBlock);
			return cb_isBlock;
		}

		/// <summary>
		/// Java calls this when isBlock is invoked on an object backed by a managed subclass. It
		/// reads the managed property, so an override of IsBlock also answers calls made from Java.
		/// </summary>
		static bool n_IsBlock (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Parsers.Tag __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.Tag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsBlock;
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='Tag']/method[@name='isBlock' and count(parameter)=0]"
		public virtual unsafe bool IsBlock {
			[Register ("isBlock", "()Z", "GetIsBlockHandler")]
			get {
				// The id joins the Java method name and its JNI signature. ()Z means no arguments
				// and a boolean result, which is why the argument pointer below is null.
				const string __id = "isBlock.()Z";
				// Dispatches virtually only for an exact Tag. For a managed subclass it calls the
				// Java implementation directly, so a base call from an override does not come back
				// through n_IsBlock.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		static Delegate cb_isData;
		#pragma warning disable 0169
		/// <summary>
		/// Marked Obsolete like IsData, so that referring to the obsolete n_IsData here raises no
		/// compiler warning.
		/// </summary>
		[Obsolete]
		static Delegate GetIsDataHandler ()
		{
			if (cb_isData == null)
				cb_isData = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsData);
			return cb_isData;
		}

		/// <summary>
		/// Also marked Obsolete so that reading the obsolete IsData property inside it raises no
		/// warning.
		/// </summary>
		[Obsolete]
		static bool n_IsData (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Parsers.Tag __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.Tag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsData;
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='Tag']/method[@name='isData' and count(parameter)=0]"
		[Obsolete ("deprecated")]
		public virtual unsafe bool IsData {
			[Register ("isData", "()Z", "GetIsDataHandler")]
			get {
				// Same ()Z pattern as IsBlock; deprecated on the Java side, as the Obsolete
				// attribute on the property records.
				const string __id = "isData.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		static Delegate cb_isEmpty;
		#pragma warning disable 0169
		static Delegate GetIsEmptyHandler ()
		{
			if (cb_isEmpty == null)
				cb_isEmpty = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsEmpty);
			return cb_isEmpty;
		}

		/// <summary>
		/// Callback for isEmpty: it looks up the managed peer without taking over the caller's
		/// references and returns the managed property value.
		/// </summary>
		static bool n_IsEmpty (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Parsers.Tag __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.Tag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsEmpty;
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='Tag']/method[@name='isEmpty' and count(parameter)=0]"
		public virtual unsafe bool IsEmpty {
			[Register ("isEmpty", "()Z", "GetIsEmptyHandler")]
			get {
				// No-argument boolean call; the result comes straight from the Java method.
				const string __id = "isEmpty.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		static Delegate cb_isFormListed;
		#pragma warning disable 0169
		static Delegate GetIsFormListedHandler ()
		{
			if (cb_isFormListed == null)
				cb_isFormListed = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsFormListed);
			return cb_isFormListed;
		}

		/// <summary>
		/// Java reaches the managed IsFormListed through this callback only when the object is a
		/// managed subclass.
		/// </summary>
		static bool n_IsFormListed (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Parsers.Tag __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.Tag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsFormListed;
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='Tag']/method[@name='isFormListed' and count(parameter)=0]"
		public virtual unsafe bool IsFormListed {
			[Register ("isFormListed", "()Z", "GetIsFormListedHandler")]
			get {
				// Resolved by name and signature through _members, like the other boolean queries.
				const string __id = "isFormListed.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		static Delegate cb_isFormSubmittable;
		#pragma warning disable 0169
		static Delegate GetIsFormSubmittableHandler ()
		{
			if (cb_isFormSubmittable == null)
				cb_isFormSubmittable = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsFormSubmittable);
			return cb_isFormSubmittable;
		}

		/// <summary>
		/// Callback path for isFormSubmittable, same shape as n_IsBlock.
		/// </summary>
		static bool n_IsFormSubmittable (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Parsers.Tag __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.Tag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsFormSubmittable;
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='Tag']/method[@name='isFormSubmittable' and count(parameter)=0]"
		public virtual unsafe bool IsFormSubmittable {
			[Register ("isFormSubmittable", "()Z", "GetIsFormSubmittableHandler")]
			get {
				const string __id = "isFormSubmittable.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		static Delegate cb_isInline;
		#pragma warning disable 0169
		static Delegate GetIsInlineHandler ()
		{
			if (cb_isInline == null)
				cb_isInline = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsInline);
			return cb_isInline;
		}

		/// <summary>
		/// Callback for isInline; an override of IsInline in a subclass is what Java sees through
		/// it.
		/// </summary>
		static bool n_IsInline (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Parsers.Tag __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.Tag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsInline;
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='Tag']/method[@name='isInline' and count(parameter)=0]"
		public virtual unsafe bool IsInline {
			[Register ("isInline", "()Z", "GetIsInlineHandler")]
			get {
				const string __id = "isInline.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		static Delegate cb_isKnownTag;
		#pragma warning disable 0169
		static Delegate GetIsKnownTagHandler ()
		{
			if (cb_isKnownTag == null)
				cb_isKnownTag = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsKnownTag);
			return cb_isKnownTag;
		}

		static bool n_IsKnownTag (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Parsers.Tag __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.Tag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the instance property, not the static InvokeIsKnownTag, which takes a name and
			// has no callback.
			return __this.IsKnownTag;
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='Tag']/method[@name='isKnownTag' and count(parameter)=0]"
		public virtual unsafe bool IsKnownTag {
			[Register ("isKnownTag", "()Z", "GetIsKnownTagHandler")]
			get {
				// Instance form of isKnownTag with signature ()Z; the static form with a String
				// parameter is a separate Java method.
				const string __id = "isKnownTag.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		static Delegate cb_isSelfClosing;
		#pragma warning disable 0169
		static Delegate GetIsSelfClosingHandler ()
		{
			if (cb_isSelfClosing == null)
				cb_isSelfClosing = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsSelfClosing);
			return cb_isSelfClosing;
		}

		static bool n_IsSelfClosing (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Parsers.Tag __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.Tag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Callback for isSelfClosing, following the same peer lookup as the other boolean
			// queries.
			return __this.IsSelfClosing;
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='Tag']/method[@name='isSelfClosing' and count(parameter)=0]"
		public virtual unsafe bool IsSelfClosing {
			[Register ("isSelfClosing", "()Z", "GetIsSelfClosingHandler")]
			get {
				const string __id = "isSelfClosing.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		static Delegate cb_getName;
		#pragma warning disable 0169
		static Delegate GetGetNameHandler ()
		{
			if (cb_getName == null)
				cb_getName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetName);
			return cb_getName;
		}

		/// <summary>
		/// String-returning callback: the managed Name is turned into a new Java string that the
		/// JNI caller takes over.
		/// </summary>
		static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Parsers.Tag __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.Tag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Name);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='Tag']/method[@name='getName' and count(parameter)=0]"
		public virtual unsafe string Name {
			[Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
			get {
				const string __id = "getName.()Ljava/lang/String;";
				// Converts the returned Java string and frees its local reference in one call, so
				// no reference outlives the getter.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_canContainBlock;
		#pragma warning disable 0169
		/// <summary>
		/// Obsolete for the same reason as GetIsDataHandler: it refers to the obsolete
		/// n_CanContainBlock without a warning.
		/// </summary>
		[Obsolete]
		static Delegate GetCanContainBlockHandler ()
		{
			if (cb_canContainBlock == null)
				cb_canContainBlock = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_CanContainBlock);
			return cb_canContainBlock;
		}

		[Obsolete]
		static bool n_CanContainBlock (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Parsers.Tag __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.Tag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CanContainBlock ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='Tag']/method[@name='canContainBlock' and count(parameter)=0]"
		[Register ("canContainBlock", "()Z", "GetCanContainBlockHandler"), Obsolete ("deprecated")]
		public virtual unsafe bool CanContainBlock ()
		{
			// Bound as a method rather than a property, yet it uses the same ()Z boolean call as
			// the property getters.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("canContainBlock.()Z", this, null);
		}

		static Delegate cb_formatAsBlock;
		#pragma warning disable 0169
		static Delegate GetFormatAsBlockHandler ()
		{
			if (cb_formatAsBlock == null)
				cb_formatAsBlock = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_FormatAsBlock);
			return cb_formatAsBlock;
		}

		/// <summary>
		/// Callback for formatAsBlock, so an override of FormatAsBlock in a subclass answers calls
		/// from Java.
		/// </summary>
		static bool n_FormatAsBlock (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Parsers.Tag __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.Tag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.FormatAsBlock ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='Tag']/method[@name='formatAsBlock' and count(parameter)=0]"
		[Register ("formatAsBlock", "()Z", "GetFormatAsBlockHandler")]
		public virtual unsafe bool FormatAsBlock ()
		{
			// Plain boolean query, with the same virtual or non-virtual dispatch as the others.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("formatAsBlock.()Z", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='Tag']/method[@name='isKnownTag' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isKnownTag", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool InvokeIsKnownTag (string tagName)
		{
			// Static overload of Java isKnownTag that takes a tag name. It has its own C# name
			// because the instance property IsKnownTag already takes that name. The name becomes a
			// local reference that the finally block frees.
			var native_tagName = JNIEnv.NewString (tagName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_tagName);
				// A static call needs no instance; _members resolves the method on the Java class
				// itself.
				return _members.StaticMethods.InvokeBooleanMethod ("isKnownTag.(Ljava/lang/String;)Z", __args);
			} finally {
				// Runs even when the Java call throws, so the name's local reference is never left
				// behind.
				JNIEnv.DeleteLocalRef (native_tagName);
			}
		}

		static Delegate cb_normalName;
		#pragma warning disable 0169
		static Delegate GetNormalNameHandler ()
		{
			if (cb_normalName == null)
				cb_normalName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_NormalName);
			return cb_normalName;
		}

		static IntPtr n_NormalName (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Parsers.Tag __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.Tag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Passes the managed NormalName result back to Java as a new local string reference.
			return JNIEnv.NewString (__this.NormalName ());
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='Tag']/method[@name='normalName' and count(parameter)=0]"
		[Register ("normalName", "()Ljava/lang/String;", "GetNormalNameHandler")]
		public virtual unsafe string NormalName ()
		{
			const string __id = "normalName.()Ljava/lang/String;";
			// The string result is converted and its local reference released together.
			return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_preserveWhitespace;
		#pragma warning disable 0169
		static Delegate GetPreserveWhitespaceHandler ()
		{
			if (cb_preserveWhitespace == null)
				cb_preserveWhitespace = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_PreserveWhitespace);
			return cb_preserveWhitespace;
		}

		static bool n_PreserveWhitespace (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Parsers.Tag __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.Tag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Callback for preserveWhitespace, reading the managed override when one exists.
			return __this.PreserveWhitespace ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='Tag']/method[@name='preserveWhitespace' and count(parameter)=0]"
		[Register ("preserveWhitespace", "()Z", "GetPreserveWhitespaceHandler")]
		public virtual unsafe bool PreserveWhitespace ()
		{
			// Same boolean dispatch as the other queries; the answer comes from Java unless a
			// managed subclass overrides it.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("preserveWhitespace.()Z", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='Tag']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lorg/jsoup/parser/Tag;", "")]
		public static unsafe global::Org.JsoupLib.Parsers.Tag ValueOf (string tagName)
		{
			// The one-argument ValueOf turns a tag name into a Tag wrapper. The name is passed as
			// a local reference that is freed in finally.
			var native_tagName = JNIEnv.NewString (tagName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_tagName);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lorg/jsoup/parser/Tag;", __args);
				// GetObject takes over the returned local reference with TransferLocalRef and
				// returns the managed Tag for it.
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.Tag> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_tagName);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='Tag']/method[@name='valueOf' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.jsoup.parser.ParseSettings']]"
		[Register ("valueOf", "(Ljava/lang/String;Lorg/jsoup/parser/ParseSettings;)Lorg/jsoup/parser/Tag;", "")]
		public static unsafe global::Org.JsoupLib.Parsers.Tag ValueOf (string tagName, global::Org.JsoupLib.Parsers.ParseSettings settings)
		{
			// The two-argument ValueOf also passes a ParseSettings, and the Java side uses it when
			// resolving the name.
			var native_tagName = JNIEnv.NewString (tagName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_tagName);
				// A null settings becomes IntPtr.Zero, which Java receives as null; otherwise the
				// wrapper's JNI handle is passed directly.
				__args [1] = new JniArgumentValue (settings == null ? IntPtr.Zero : ((global::Java.Lang.Object) settings).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;Lorg/jsoup/parser/ParseSettings;)Lorg/jsoup/parser/Tag;", __args);
				// Takes over the returned reference exactly as the one-argument overload does.
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.Tag> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_tagName);
				// Keeps the settings wrapper reachable until the Java call returns. Otherwise the
				// garbage collector could finalize it and release the handle that was just passed
				// to Java.
				GC.KeepAlive (settings);
			}
		}

		/// <summary>
		/// Although declared last, this static readonly initializer runs when Tag first
		/// initializes, before any member above can use _members.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/parser/Tag", typeof (Tag));
	}
}
