/*
 * Exposes a Java XML tree-builder class to C# as a managed wrapper. Each bound Java method has
 * three parts: a virtual C# method that calls into Java over JNI, a static n_ callback that Java
 * calls to reach a managed override, and a Get...Handler method that creates that callback's
 * delegate once and caches it in a static field. All calls go through the shared _members table,
 * which is keyed by the Java class name. Strings are turned into JNI local references before each
 * call and released in a finally block.
 */
using System;
using System.Text;
using Java.Interop;
using Android.Runtime;
using Java.IO;

namespace Org.JsoupLib.Parsers
{
    /// <summary>
    /// Maps this type to the Java class org/jsoup/parser/XmlTreeBuilder. DoNotGenerateAcw tells the
    /// Android build not to emit a Java wrapper class for this type, because the Java class already
    /// exists.
    /// </summary>
    [global::Android.Runtime.Register("org/jsoup/parser/XmlTreeBuilder", DoNotGenerateAcw = true)]
    public class XmlTreeBuilder : global::Java.Lang.Object
    {
        /// <summary>
        /// Cached callback delegates. Each stays null until its Get...Handler method first runs,
        /// and is then reused for every later lookup.
        /// </summary>
        static Delegate cb_initialiseParse_Ljava_io_Reader_Ljava_lang_String_Lorg_jsoup_parser_Parser_;
        static Delegate cb_processStartTag_Ljava_lang_String_Lorg_jsoup_nodes_Attributes_;
        static Delegate cb_currentElement;
        static Delegate cb_error_Ljava_lang_String_;

        /// <summary>
        /// Member lookup table for the Java class. Every Invoke... call in this file finds its Java
        /// method here by the "name.signature" string.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers("org/jsoup/parser/XmlTreeBuilder", typeof(XmlTreeBuilder));
        internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

        public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

        /// <summary>
        /// These two overrides report the Java class and the managed type this wrapper binds, which
        /// the runtime uses when it resolves calls for this instance.
        /// </summary>
        protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        protected override global::System.Type ThresholdType => _members.ManagedPeerType;

        /// <summary>
        /// Wraps a Java object that already exists. transfer says whether this wrapper takes over
        /// the JNI reference or only borrows it.
        /// </summary>
        protected XmlTreeBuilder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public unsafe XmlTreeBuilder() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle can already be set when the object was created from the Java side, such as
            // through a subclass. In that case no second Java instance is created.
            if (Handle != IntPtr.Zero)
                return;

            // StartCreateInstance allocates the Java object and SetHandle binds it to this
            // wrapper. FinishCreateInstance then runs the Java "()V" constructor. The handle has
            // to be set before FinishCreateInstance so that Java-to-managed calls made during
            // construction can find this wrapper.
            JniObjectReference native_ctor = XmlTreeBuilder._members.InstanceMethods.StartCreateInstance("()V", this.GetType(), null);
            SetHandle(native_ctor.Handle, JniHandleOwnership.TransferLocalRef);
            XmlTreeBuilder._members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        /// <summary>
        /// The Register attribute on InitialiseParse names this method as its connector. The
        /// runtime calls it to get the delegate it registers when a managed subclass overrides the
        /// method.
        /// </summary>
        private static Delegate GetInitialiseParse_Ljava_io_Reader_Ljava_lang_String_Lorg_jsoup_parser_Parser_Handler()
        {
            if (cb_initialiseParse_Ljava_io_Reader_Ljava_lang_String_Lorg_jsoup_parser_Parser_ == null)
                cb_initialiseParse_Ljava_io_Reader_Ljava_lang_String_Lorg_jsoup_parser_Parser_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_InitialiseParse_Ljava_io_Reader_Ljava_lang_String_Lorg_jsoup_parser_Parser_);
            return cb_initialiseParse_Ljava_io_Reader_Ljava_lang_String_Lorg_jsoup_parser_Parser_;
        }

        /// <summary>
        /// Entry point when Java calls initialiseParse on an object whose managed type overrides
        /// it. Each handle is wrapped with DoNotTransfer because Java still owns these references.
        /// The call is then dispatched through the virtual method, so the override runs.
        /// </summary>
        static void n_InitialiseParse_Ljava_io_Reader_Ljava_lang_String_Lorg_jsoup_parser_Parser_(IntPtr jnienv, IntPtr native__this, IntPtr native_input, IntPtr native_baseUri, IntPtr native_parser)
        {
            XmlTreeBuilder __this = global::Java.Lang.Object.GetObject<XmlTreeBuilder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Reader input = global::Java.Lang.Object.GetObject<Java.IO.Reader>(native_input, JniHandleOwnership.DoNotTransfer);
            string baseUri = JNIEnv.GetString(native_baseUri, JniHandleOwnership.DoNotTransfer);
            Parser parser = global::Java.Lang.Object.GetObject<Org.JsoupLib.Parsers.Parser>(native_parser, JniHandleOwnership.DoNotTransfer);
            __this.InitialiseParse(input, baseUri, parser);
        }

        [Register("initialiseParse", "(Ljava/io/Reader;Ljava/lang/String;Lorg/jsoup/parser/Parser;)V", "GetInitialiseParse_Ljava_io_Reader_Ljava_lang_String_Lorg_jsoup_parser_Parser_Handler")]
        protected virtual unsafe void InitialiseParse(global::Java.IO.Reader input, string baseUri, Org.JsoupLib.Parsers.Parser parser)
        {
            // The string becomes a JNI local reference here, and the finally block deletes it
            // whether or not the Java call throws.
            IntPtr native_baseUri = JNIEnv.NewString(baseUri);
            try
            {
                // Arguments are placed in the same order as the JNI signature (Reader, String,
                // Parser). A null managed argument is passed as IntPtr.Zero, which Java receives
                // as null.
                JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                __args[0] = new JniArgumentValue((input == null) ? IntPtr.Zero : ((global::Java.Lang.Object)input).Handle);
                __args[1] = new JniArgumentValue(native_baseUri);
                __args[2] = new JniArgumentValue((parser == null) ? IntPtr.Zero : ((global::Java.Lang.Object)parser).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("initialiseParse.(Ljava/io/Reader;Ljava/lang/String;Lorg/jsoup/parser/Parser;)V", this, __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_baseUri);
                // KeepAlive holds the managed wrappers reachable until the Java call has returned,
                // so their handles are not released while Java is still using them.
                global::System.GC.KeepAlive(input);
                global::System.GC.KeepAlive(parser);
            }
        }

        private static Delegate GetProcessStartTag_Ljava_lang_String_Lorg_jsoup_nodes_Attributes_Handler()
        {
            if (cb_processStartTag_Ljava_lang_String_Lorg_jsoup_nodes_Attributes_ == null)
                cb_processStartTag_Ljava_lang_String_Lorg_jsoup_nodes_Attributes_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>)n_ProcessStartTag_Ljava_lang_String_Lorg_jsoup_nodes_Attributes_);
            return cb_processStartTag_Ljava_lang_String_Lorg_jsoup_nodes_Attributes_;
        }

        /// <summary>
        /// Bridges the Java processStartTag(String, Attributes) call to the public managed
        /// overload. The boolean result from the managed method is handed straight back to Java.
        /// </summary>
        static bool n_ProcessStartTag_Ljava_lang_String_Lorg_jsoup_nodes_Attributes_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            XmlTreeBuilder __this = global::Java.Lang.Object.GetObject<XmlTreeBuilder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            Org.JsoupLib.Nodes.Attributes p1 = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Attributes>(native_p1, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.ProcessStartTag(p0, p1);
            return __ret;
        }

        [Register("processStartTag", "(Ljava/lang/String;Lorg/jsoup/nodes/Attributes;)Z", "GetProcessStartTag_Ljava_lang_String_Lorg_jsoup_nodes_Attributes_Handler")]
        public virtual unsafe bool ProcessStartTag(string p0, Org.JsoupLib.Nodes.Attributes p1)
        {
            IntPtr native_p0 = JNIEnv.NewString(p0);
            bool __rm;
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(native_p0);
                __args[1] = new JniArgumentValue((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
                // Returns the Java method's boolean result, which the caller gets unchanged once
                // the string reference is freed.
                __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod("processStartTag.(Ljava/lang/String;Lorg/jsoup/nodes/Attributes;)Z", this, __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
            global::System.GC.KeepAlive(p1);
            return __rm;
        }

        private static Delegate GetCurrentElementHandler()
        {
            if (cb_currentElement == null)
                cb_currentElement = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_CurrentElement);
            return cb_currentElement;
        }

        /// <summary>
        /// The Element returned by the managed method is converted into a new JNI local reference,
        /// because Java expects to receive its own reference.
        /// </summary>
        static IntPtr n_CurrentElement(IntPtr jnienv, IntPtr native__this)
        {
            XmlTreeBuilder __this = global::Java.Lang.Object.GetObject<XmlTreeBuilder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(__this.CurrentElement());
        }

        [Register("currentElement", "()Lorg/jsoup/nodes/Element;", "GetCurrentElementHandler")]
        protected virtual unsafe Org.JsoupLib.Nodes.Element CurrentElement()
        {
            // TransferLocalRef hands the returned local reference to the resulting wrapper, so it
            // is not leaked or deleted twice.
            return global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Element>(_members.InstanceMethods.InvokeVirtualObjectMethod("currentElement.()Lorg/jsoup/nodes/Element;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        private static Delegate GetError_Ljava_lang_String_Handler()
        {
            if (cb_error_Ljava_lang_String_ == null)
                cb_error_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_Error_Ljava_lang_String_);
            return cb_error_Ljava_lang_String_;
        }

        /// <summary>
        /// Bridges Java error(String) calls to the virtual Error method, converting the message
        /// handle into a managed string first.
        /// </summary>
        static void n_Error_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_msg)
        {
            XmlTreeBuilder __this = global::Java.Lang.Object.GetObject<XmlTreeBuilder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string msg = JNIEnv.GetString(native_msg, JniHandleOwnership.DoNotTransfer);
            __this.Error(msg);
        }

        [Register("error", "(Ljava/lang/String;)V", "GetError_Ljava_lang_String_Handler")]
        protected virtual unsafe void Error(string msg)
        {
            IntPtr native_msg = JNIEnv.NewString(msg);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_msg);
                _members.InstanceMethods.InvokeVirtualVoidMethod("error.(Ljava/lang/String;)V", this, __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_msg);
            }
        }

        /// <summary>
        /// The end-tag binding follows the same lazy-delegate pattern, with its own cache field.
        /// </summary>
        static Delegate cb_processEndTag_Ljava_lang_String_;

        private static Delegate GetProcessEndTag_Ljava_lang_String_Handler()
        {
            if (cb_processEndTag_Ljava_lang_String_ == null)
                cb_processEndTag_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, bool>)n_ProcessEndTag_Ljava_lang_String_);
            return cb_processEndTag_Ljava_lang_String_;
        }

        static bool n_ProcessEndTag_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_name)
        {
            XmlTreeBuilder __this = global::Java.Lang.Object.GetObject<XmlTreeBuilder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string name = JNIEnv.GetString(native_name, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.ProcessEndTag(name);
            return __ret;
        }

        [Register("processEndTag", "(Ljava/lang/String;)Z", "GetProcessEndTag_Ljava_lang_String_Handler")]
        protected virtual unsafe bool ProcessEndTag(string name)
        {
            IntPtr native_name = JNIEnv.NewString(name);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_name);
                // The return sits inside try, so the finally block still frees the name reference
                // after the boolean has been read.
                return _members.InstanceMethods.InvokeVirtualBooleanMethod("processEndTag.(Ljava/lang/String;)Z", this, __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_name);
            }
        }

        /// <summary>
        /// A separate cache field is needed because this processStartTag overload has a different
        /// JNI signature, "(Ljava/lang/String;)Z", from the two-argument one. The runtime registers
        /// the two as distinct native methods.
        /// </summary>
        static Delegate cb_processStartTag_Ljava_lang_String_;

        private static Delegate GetProcessStartTag_Ljava_lang_String_Handler()
        {
            if (cb_processStartTag_Ljava_lang_String_ == null)
                cb_processStartTag_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, bool>)n_ProcessStartTag_Ljava_lang_String_);
            return cb_processStartTag_Ljava_lang_String_;
        }

        static bool n_ProcessStartTag_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_name)
        {
            XmlTreeBuilder __this = global::Java.Lang.Object.GetObject<XmlTreeBuilder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string name = JNIEnv.GetString(native_name, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.ProcessStartTag(name);
            return __ret;
        }

        /// <summary>
        /// This overload takes only a tag name. It is protected, unlike the public overload that
        /// also takes Attributes.
        /// </summary>
        [Register("processStartTag", "(Ljava/lang/String;)Z", "GetProcessStartTag_Ljava_lang_String_Handler")]
        protected virtual unsafe bool ProcessStartTag(string name)
        {
            IntPtr native_name = JNIEnv.NewString(name);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_name);
                return _members.InstanceMethods.InvokeVirtualBooleanMethod("processStartTag.(Ljava/lang/String;)Z", this, __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_name);
            }
        }

        static Delegate cb_runParser;

        private static Delegate GetRunParserHandler()
        {
            if (cb_runParser == null)
                cb_runParser = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_RunParser);
            return cb_runParser;
        }

        /// <summary>
        /// Bridges Java runParser() to the virtual RunParser. There are no arguments to convert
        /// besides the instance itself.
        /// </summary>
        static void n_RunParser(IntPtr jnienv, IntPtr native__this)
        {
            XmlTreeBuilder __this = global::Java.Lang.Object.GetObject<XmlTreeBuilder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.RunParser();
        }

        [Register("runParser", "()V", "GetRunParserHandler")]
        protected virtual unsafe void RunParser()
        {
            // Passes null for the argument array because the Java method "()V" takes no
            // parameters.
            _members.InstanceMethods.InvokeVirtualVoidMethod("runParser.()V", this, null);
        }
    }
}
