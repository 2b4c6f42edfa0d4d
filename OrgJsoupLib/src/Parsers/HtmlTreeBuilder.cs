/*
 * Exposes a Java org.jsoup.parser HtmlTreeBuilder to managed code in both directions. Managed
 * calls to its virtual methods go out to Java, and Java calls to those methods can come back into
 * a managed subclass's overrides. Each overridable method has three parts: a cached delegate
 * field, a Get…Handler method named in the Register attribute that builds the delegate on first
 * use, and a static n_ method. The n_ method turns the incoming JNI handles into managed objects
 * and calls the virtual method. The method bodies pack arguments into JniArgumentValue arrays and
 * call the Java implementation through _members.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;
using Java.Util;
using Org.JsoupLib.Nodes;

namespace Org.JsoupLib.Parsers
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.parser']/class[@name='HtmlTreeBuilder']"
	[global::Android.Runtime.Register ("org/jsoup/parser/HtmlTreeBuilder", DoNotGenerateAcw=true)]
	public class HtmlTreeBuilder : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='org.jsoup.parser']/class[@name='HtmlTreeBuilder']/field[@name='MaxScopeSearchDepth']"
		[Register ("MaxScopeSearchDepth")]
		public const int MaxScopeSearchDepth = (int) 100;

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Marks this class as the binding boundary that the runtime uses for handle lookups and
		/// for deciding between virtual and nonvirtual Java calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Protected, so outside code cannot wrap an arbitrary handle as this type; transfer says
		/// whether the wrapper takes over the reference.
		/// </summary>
		protected HtmlTreeBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached marshalling delegate, built once on the first request and reused for every later
		/// one.
		/// </summary>
		static Delegate cb_initialiseParse_Ljava_io_Reader_Ljava_lang_String_Lorg_jsoup_parser_Parser_;
#pragma warning disable 0169
		static Delegate GetInitialiseParse_Ljava_io_Reader_Ljava_lang_String_Lorg_jsoup_parser_Parser_Handler ()
		{
			// Built lazily on first use; JNINativeWrapper.CreateDelegate wraps the static n_
			// method in a delegate with the exact parameter shape Java's call delivers.
			if (cb_initialiseParse_Ljava_io_Reader_Ljava_lang_String_Lorg_jsoup_parser_Parser_ == null)
				cb_initialiseParse_Ljava_io_Reader_Ljava_lang_String_Lorg_jsoup_parser_Parser_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_InitialiseParse_Ljava_io_Reader_Ljava_lang_String_Lorg_jsoup_parser_Parser_);
			return cb_initialiseParse_Ljava_io_Reader_Ljava_lang_String_Lorg_jsoup_parser_Parser_;
		}

		static void n_InitialiseParse_Ljava_io_Reader_Ljava_lang_String_Lorg_jsoup_parser_Parser_ (IntPtr jnienv, IntPtr native__this, IntPtr native_input, IntPtr native_baseUri, IntPtr native_parser)
		{
			// Java keeps ownership of every incoming reference, so each is read with
			// DoNotTransfer; __this is the managed peer of the Java object, so the call below
			// reaches any override.
			HtmlTreeBuilder __this = global::Java.Lang.Object.GetObject<HtmlTreeBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.IO.Reader input = global::Java.Lang.Object.GetObject<global::Java.IO.Reader> (native_input, JniHandleOwnership.DoNotTransfer);
			string baseUri = JNIEnv.GetString (native_baseUri, JniHandleOwnership.DoNotTransfer);
			Org.JsoupLib.Parsers.Parser parser = global::Java.Lang.Object.GetObject<Org.JsoupLib.Parsers.Parser> (native_parser, JniHandleOwnership.DoNotTransfer);
			// Virtual dispatch here means a managed subclass's InitialiseParse runs when Java
			// calls initialiseParse.
			__this.InitialiseParse (input, baseUri, parser);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the two-argument processStartTag only; the one-argument overload has its own
		/// field because the two differ in JNI signature.
		/// </summary>
		static Delegate cb_processStartTag_Ljava_lang_String_Lorg_jsoup_nodes_Attributes_;
#pragma warning disable 0169
		static Delegate GetProcessStartTag_Ljava_lang_String_Lorg_jsoup_nodes_Attributes_Handler ()
		{
			if (cb_processStartTag_Ljava_lang_String_Lorg_jsoup_nodes_Attributes_ == null)
				cb_processStartTag_Ljava_lang_String_Lorg_jsoup_nodes_Attributes_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_ProcessStartTag_Ljava_lang_String_Lorg_jsoup_nodes_Attributes_);
			return cb_processStartTag_Ljava_lang_String_Lorg_jsoup_nodes_Attributes_;
		}

		static bool n_ProcessStartTag_Ljava_lang_String_Lorg_jsoup_nodes_Attributes_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			HtmlTreeBuilder __this = global::Java.Lang.Object.GetObject<HtmlTreeBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			Attributes p1 = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Attributes> (native_p1, JniHandleOwnership.DoNotTransfer);
			// The bool result goes back to Java as the JNI boolean return value.
			bool __ret = __this.ProcessStartTag (p0, p1);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup.parser']/class[@name='HtmlTreeBuilder']/constructor[@name='HtmlTreeBuilder' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe HtmlTreeBuilder ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java peer already exists for this managed object, so no
			// second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The no-argument constructor passes null where the other constructors pass their
				// argument array.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("processStartTag", "(Ljava/lang/String;Lorg/jsoup/nodes/Attributes;)Z", "GetProcessStartTag_Ljava_lang_String_Lorg_jsoup_nodes_Attributes_Handler")]
		public unsafe virtual bool ProcessStartTag (string p0, Org.JsoupLib.Nodes.Attributes p1)
		{
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// InvokeVirtual makes a plain virtual Java call when this object is exactly an
				// HtmlTreeBuilder. For a managed subclass it calls this class's Java method
				// nonvirtually, so an override that calls base does not come straight back into
				// managed code.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("processStartTag.(Ljava/lang/String;Lorg/jsoup/nodes/Attributes;)Z", this, __args);
				return __rm;
			} finally {
				// p1 is kept alive until the call returns, and the local string reference is freed
				// even if Java throws.
				global::System.GC.KeepAlive (p1);
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_currentElement;
#pragma warning disable 0169
		static Delegate GetCurrentElementHandler ()
		{
			if (cb_currentElement == null)
				cb_currentElement = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_CurrentElement);
			return cb_currentElement;
		}

		static IntPtr n_CurrentElement (IntPtr jnienv, IntPtr native__this)
		{
			HtmlTreeBuilder __this = global::Java.Lang.Object.GetObject<HtmlTreeBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Org.JsoupLib.Nodes.Element __ret = __this.CurrentElement ();
			// Returns a new local reference to the element for Java to own, separate from the
			// reference the managed wrapper holds.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("currentElement", "()Lorg/jsoup/nodes/Element;", "GetCurrentElementHandler")]
		protected unsafe virtual Org.JsoupLib.Nodes.Element CurrentElement ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("currentElement.()Lorg/jsoup/nodes/Element;", this, null);
			// TransferLocalRef gives the returned local reference to the wrapper instead of
			// leaving it for the caller to free.
			return global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Element> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_error_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetError_Ljava_lang_String_Handler ()
		{
			if (cb_error_Ljava_lang_String_ == null)
				cb_error_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Error_Ljava_lang_String_);
			return cb_error_Ljava_lang_String_;
		}

		static void n_Error_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_msg)
		{
			HtmlTreeBuilder __this = global::Java.Lang.Object.GetObject<HtmlTreeBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The message is copied into a managed string before dispatch to Error, which a
			// subclass may override.
			string msg = JNIEnv.GetString (native_msg, JniHandleOwnership.DoNotTransfer);
			__this.Error (msg);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("error", "(Ljava/lang/String;)V", "GetError_Ljava_lang_String_Handler")]
		protected unsafe virtual void Error (string msg)
		{
			IntPtr native_msg = global::Android.Runtime.JNIEnv.NewString (msg);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_msg);
				// msg is delivered as a Java string whose local reference the finally block frees.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("error.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_msg);
			}
		}

		static Delegate cb_processEndTag_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetProcessEndTag_Ljava_lang_String_Handler ()
		{
			if (cb_processEndTag_Ljava_lang_String_ == null)
				cb_processEndTag_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_ProcessEndTag_Ljava_lang_String_);
			return cb_processEndTag_Ljava_lang_String_;
		}

		static bool n_ProcessEndTag_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name)
		{
			HtmlTreeBuilder __this = global::Java.Lang.Object.GetObject<HtmlTreeBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.ProcessEndTag (name);
			return __ret;
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("processEndTag", "(Ljava/lang/String;)Z", "GetProcessEndTag_Ljava_lang_String_Handler")]
		protected unsafe virtual bool ProcessEndTag (string name)
		{
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Uses the same choice between a virtual and a nonvirtual Java call as
				// ProcessStartTag, based on the runtime type.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("processEndTag.(Ljava/lang/String;)Z", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		static Delegate cb_processStartTag_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetProcessStartTag_Ljava_lang_String_Handler ()
		{
			if (cb_processStartTag_Ljava_lang_String_ == null)
				cb_processStartTag_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_ProcessStartTag_Ljava_lang_String_);
			return cb_processStartTag_Ljava_lang_String_;
		}

		static bool n_ProcessStartTag_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name)
		{
			HtmlTreeBuilder __this = global::Java.Lang.Object.GetObject<HtmlTreeBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.ProcessStartTag (name);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// This overload's Register attribute names the one-argument handler, so Java calls for
		/// each signature stay on their own path.
		/// </summary>
		[global::Android.Runtime.Register ("processStartTag", "(Ljava/lang/String;)Z", "GetProcessStartTag_Ljava_lang_String_Handler")]
		protected unsafe virtual bool ProcessStartTag (string name)
		{
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("processStartTag.(Ljava/lang/String;)Z", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		static Delegate cb_runParser;
#pragma warning disable 0169
		static Delegate GetRunParserHandler ()
		{
			if (cb_runParser == null)
				cb_runParser = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RunParser);
			return cb_runParser;
		}

		static void n_RunParser (IntPtr jnienv, IntPtr native__this)
		{
			HtmlTreeBuilder __this = global::Java.Lang.Object.GetObject<HtmlTreeBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// runParser has no arguments or result, so the callback only resolves the peer and
			// calls it.
			__this.RunParser ();
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("runParser", "()V", "GetRunParserHandler")]
		protected unsafe virtual void RunParser ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("runParser.()V", this, null);
		}

		[global::Android.Runtime.Register ("initialiseParse", "(Ljava/io/Reader;Ljava/lang/String;Lorg/jsoup/parser/Parser;)V", "GetInitialiseParse_Ljava_io_Reader_Ljava_lang_String_Lorg_jsoup_parser_Parser_Handler")]
		protected unsafe virtual void InitialiseParse (global::Java.IO.Reader input, string baseUri, Org.JsoupLib.Parsers.Parser parser)
		{
			// Only baseUri needs a new Java string; input and parser already have handles and are
			// passed directly, or as a null reference when they are null.
			IntPtr native_baseUri = global::Android.Runtime.JNIEnv.NewString (baseUri);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((input == null) ? IntPtr.Zero : ((global::Java.Lang.Object) input).Handle);
				__args [1] = new JniArgumentValue (native_baseUri);
				__args [2] = new JniArgumentValue ((parser == null) ? IntPtr.Zero : ((global::Java.Lang.Object) parser).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("initialiseParse.(Ljava/io/Reader;Ljava/lang/String;Lorg/jsoup/parser/Parser;)V", this, __args);
			} finally {
				// Keeping both wrappers alive until the call ends stops their handles from being
				// released while Java still uses them.
				global::System.GC.KeepAlive (input);
				global::System.GC.KeepAlive (parser);
				JNIEnv.DeleteLocalRef (native_baseUri);
			}
		}

		/// <summary>
		/// Peer-members table for the Java class, used by every call above; its ManagedPeerType is
		/// the type compared against when choosing how to dispatch.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/parser/HtmlTreeBuilder", typeof (HtmlTreeBuilder));
	}
}
