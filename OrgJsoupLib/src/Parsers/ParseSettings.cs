/*
 * Wraps the Java class org.jsoup.parser.ParseSettings so managed code can read its two static
 * fields, build new instances from two boolean flags, and call its four instance methods across
 * JNI. Every field, constructor and method call goes through the static _members table, which
 * resolves a "name.signature" string to the Java member and makes the JNI call. Each instance
 * method also has a cached delegate and a static n_ callback, named in its Register attribute,
 * which Java uses when a managed subclass overrides that method. Strings passed in become JNI
 * local references, and each one is released in a finally block once its call ends.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Parsers {

	/// <summary>
	/// The Register name ties this type to the Java class. DoNotGenerateAcw stops the build from
	/// emitting a Java wrapper for this type, because the Java class already exists.
	/// </summary>
	[global::Android.Runtime.Register ("org/jsoup/parser/ParseSettings", DoNotGenerateAcw=true)]
	public class ParseSettings : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='org.jsoup.parser']/class[@name='ParseSettings']/field[@name='htmlDefault']"
		[Register ("htmlDefault")]
		public static global::Org.JsoupLib.Parsers.ParseSettings HtmlDefault {
			// Reads the Java static field on every access. The id is the field name, a dot, then
			// its JNI type. GetObjectValue returns a local reference, and TransferLocalRef hands
			// that reference to the wrapper lookup so it is released rather than leaked.
			get { return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.ParseSettings> (_members.StaticFields.GetObjectValue ("htmlDefault.Lorg/jsoup/parser/ParseSettings;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='org.jsoup.parser']/class[@name='ParseSettings']/field[@name='preserveCase']"
		[Register ("preserveCase")]
		public static global::Org.JsoupLib.Parsers.ParseSettings PreserveCase {
			get { return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.ParseSettings> (_members.StaticFields.GetObjectValue ("preserveCase.Lorg/jsoup/parser/ParseSettings;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		/// <summary>
		/// JNI member table keyed by the Java class name; every call in this class resolves through
		/// it. As a static readonly initializer it is set when the type initializes, before the
		/// static properties above can read it. The new modifier hides the same-named member of
		/// Java.Lang.Object.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/parser/ParseSettings", typeof (ParseSettings));

		/// <summary>
		/// Raw JNI class handle, taken from the member table rather than looked up again.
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
		/// managed type this binding stands for. This lets the base class tell calls on this exact
		/// type apart from calls on a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists, for example one read from a static field. The
		/// transfer value says whether the wrapper takes over the given reference.
		/// </summary>
		protected ParseSettings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup.parser']/class[@name='ParseSettings']/constructor[@name='ParseSettings' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='boolean']]"
		[Register (".ctor", "(ZZ)V", "")]
		public unsafe ParseSettings (bool tag, bool attribute) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The handle is already set when Java created the object first and is now building its
			// managed peer. Returning here keeps a second Java instance from being made.
			if (Handle != IntPtr.Zero)
				return;

			// The stack buffer holds exactly the two arguments of the (ZZ)V signature, which takes
			// two booleans and returns void, with no heap allocation.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (tag);
			__args [1] = new JniArgumentValue (attribute);
			// StartCreateInstance allocates the Java object. Passing GetType() lets a managed
			// subclass get an instance of its own Java wrapper class instead of the bound class.
			var __r = _members.InstanceMethods.StartCreateInstance ("(ZZ)V", GetType (), __args);
			// The handle is attached before FinishCreateInstance runs the Java constructor. That
			// way, callbacks made during construction can already find this managed peer.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(ZZ)V", this, __args);
		}

		/// <summary>
		/// Cached on the first call to the handler getter below. The Register attribute on
		/// NormalizeAttribute names that getter, so the runtime can bind the Java native method to
		/// this delegate for a managed subclass.
		/// </summary>
		static Delegate cb_normalizeAttribute_Ljava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetNormalizeAttribute_Ljava_lang_String_Handler ()
		{
			if (cb_normalizeAttribute_Ljava_lang_String_ == null)
				cb_normalizeAttribute_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_NormalizeAttribute_Ljava_lang_String_);
			return cb_normalizeAttribute_Ljava_lang_String_;
		}

		/// <summary>
		/// Runs when Java calls normalizeAttribute on an object backed by a managed subclass. Both
		/// incoming references belong to the JNI caller, hence DoNotTransfer. The managed result
		/// goes back as a new Java string that the caller then owns.
		/// </summary>
		static IntPtr n_NormalizeAttribute_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name)
		{
			global::Org.JsoupLib.Parsers.ParseSettings __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.ParseSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.NormalizeAttribute (name));
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='ParseSettings']/method[@name='normalizeAttribute' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("normalizeAttribute", "(Ljava/lang/String;)Ljava/lang/String;", "GetNormalizeAttribute_Ljava_lang_String_Handler")]
		public virtual unsafe string NormalizeAttribute (string name)
		{
			// The name becomes a JNI local reference, which the finally block frees whether or not
			// the Java call throws.
			var native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("normalizeAttribute.(Ljava/lang/String;)Ljava/lang/String;", this, __args);
				// TransferLocalRef converts the returned Java string and releases its local
				// reference in a single step.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		static Delegate cb_normalizeTag_Ljava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetNormalizeTag_Ljava_lang_String_Handler ()
		{
			if (cb_normalizeTag_Ljava_lang_String_ == null)
				cb_normalizeTag_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_NormalizeTag_Ljava_lang_String_);
			return cb_normalizeTag_Ljava_lang_String_;
		}

		static IntPtr n_NormalizeTag_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name)
		{
			global::Org.JsoupLib.Parsers.ParseSettings __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.ParseSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.NormalizeTag (name));
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='ParseSettings']/method[@name='normalizeTag' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("normalizeTag", "(Ljava/lang/String;)Ljava/lang/String;", "GetNormalizeTag_Ljava_lang_String_Handler")]
		public virtual unsafe string NormalizeTag (string name)
		{
			var native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("normalizeTag.(Ljava/lang/String;)Ljava/lang/String;", this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		static Delegate cb_preserveAttributeCase;
		#pragma warning disable 0169
		static Delegate GetPreserveAttributeCaseHandler ()
		{
			if (cb_preserveAttributeCase == null)
				cb_preserveAttributeCase = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_PreserveAttributeCase);
			return cb_preserveAttributeCase;
		}

		static bool n_PreserveAttributeCase (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Parsers.ParseSettings __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.ParseSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.PreserveAttributeCase ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='ParseSettings']/method[@name='preserveAttributeCase' and count(parameter)=0]"
		[Register ("preserveAttributeCase", "()Z", "GetPreserveAttributeCaseHandler")]
		public virtual unsafe bool PreserveAttributeCase ()
		{
			// InvokeVirtualBooleanMethod dispatches virtually only when the instance's type is
			// this binding type. For a managed subclass it calls the Java implementation
			// non-virtually, so base.PreserveAttributeCase() in an override does not loop back
			// through n_PreserveAttributeCase. A null argument pointer fits the ()Z signature.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("preserveAttributeCase.()Z", this, null);
		}

		static Delegate cb_preserveTagCase;
		#pragma warning disable 0169
		static Delegate GetPreserveTagCaseHandler ()
		{
			if (cb_preserveTagCase == null)
				cb_preserveTagCase = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_PreserveTagCase);
			return cb_preserveTagCase;
		}

		static bool n_PreserveTagCase (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Parsers.ParseSettings __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.ParseSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.PreserveTagCase ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='ParseSettings']/method[@name='preserveTagCase' and count(parameter)=0]"
		[Register ("preserveTagCase", "()Z", "GetPreserveTagCaseHandler")]
		public virtual unsafe bool PreserveTagCase ()
		{
			// Same dispatch rule as PreserveAttributeCase: virtual for this exact type,
			// non-virtual for managed subclasses.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("preserveTagCase.()Z", this, null);
		}

	}
}
