/*
 * Exposes a Java document-type node from the jsoup library to .NET by forwarding each member
 * across JNI to the Java object that this wrapper holds a handle to. Constructors create that Java
 * object and take ownership of its reference; the protected constructor instead wraps a Java
 * object that already exists. Each overridable method comes in three parts: a cached static
 * delegate, a handler that builds it on first use, and a static n_ callback that Java reaches when
 * a managed subclass overrides the method. Outbound calls turn strings into temporary Java
 * strings, invoke by a name-plus-signature id through the shared _members table, and convert the
 * returned local reference back into a managed value.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Collections.Generic;

namespace Org.JsoupLib.Nodes
{
    // Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DocumentType']"
    [global::Android.Runtime.Register("org/jsoup/nodes/DocumentType", DoNotGenerateAcw=true)]
    public class DocumentType : global::Org.JsoupLib.Nodes.Node {

        /// <summary>
        /// Raw handle of the Java class, read from the shared _members table; `new` hides the base
        /// class's own class_ref so code in this type resolves to the DocumentType class.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Gives the base Java.Lang.Object machinery this type's member table, so lookups by JNI
        /// name and signature resolve against the DocumentType class and not the Node base.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }

        /// <summary>
        /// Java class handle that the base object compares against to tell whether the runtime
        /// instance is exactly this bound class or a managed subclass of it.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Managed counterpart of ThresholdClass; together they let the runtime decide when a call
        /// must dispatch virtually to reach a subclass override.
        /// </summary>
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used when a Java object already exists and needs a managed wrapper; `transfer` says
        /// whether this wrapper takes over the incoming reference or leaves its release to the
        /// caller.
        /// </summary>
        protected DocumentType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }


        /// <summary>
        /// One shared table per type, keyed by the JNI class name; every constructor, method and
        /// property below routes its calls through it, so the string must match the Java class
        /// exactly.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/nodes/DocumentType", typeof (DocumentType));

        // Metadata.xml XPath field reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DocumentType']/field[@name='PUBLIC_KEY']"
        [Register ("PUBLIC_KEY")]
        public const string PublicKey = "PUBLIC";

        // Metadata.xml XPath field reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DocumentType']/field[@name='SYSTEM_KEY']"
        [Register ("SYSTEM_KEY")]
        public const string SystemKey = "SYSTEM";
        // Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DocumentType']/constructor[@name='DocumentType' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
        [Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
        public unsafe DocumentType (string name, string publicId, string systemId) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle can already be set when the Java side created this object and the runtime
            // is now building its managed peer; creating a second Java object here would orphan
            // the first.
            if (Handle != IntPtr.Zero)
                return;

            // Each argument becomes a Java string local reference; these belong to this method and
            // are freed in the finally block whether construction succeeds or throws.
            IntPtr native_name = JNIEnv.NewString (name);
            IntPtr native_publicId = JNIEnv.NewString (publicId);
            IntPtr native_systemId = JNIEnv.NewString (systemId);
            try {
                // The three slots must follow the order of the JNI signature (name, publicId,
                // systemId); swapping them would pass values to the wrong Java parameters with no
                // type error.
                var __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue (native_name);
                __args [1] = new JniArgumentValue (native_publicId);
                __args [2] = new JniArgumentValue (native_systemId);
                // Allocates the Java object using GetType(), so a managed subclass gets its own
                // Java peer class rather than the base DocumentType class.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", GetType (), __args);
                // The handle has to be stored before the Java constructor runs, so that any
                // callback into managed code during construction can find this wrapper.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Runs the Java constructor body on the object just allocated, using the same
                // signature string as the allocation step.
                _members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
            } finally {
                // Freeing the argument strings is only about the local reference table; the Java
                // object keeps whatever references it stored during construction.
                JNIEnv.DeleteLocalRef (native_name);
                JNIEnv.DeleteLocalRef (native_publicId);
                JNIEnv.DeleteLocalRef (native_systemId);
            }
        }

        /// <summary>
        /// Four-argument form that also passes a base URI; it follows the same allocate, set
        /// handle, construct and free sequence as the three-argument constructor.
        /// </summary>
        [Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
        [Obsolete ("deprecated")]
        public unsafe DocumentType (string name, string publicId, string systemId, string baseUri) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Same early return as above: a handle already present means the Java object exists
            // and this call only finishes the managed side.
            if (Handle != IntPtr.Zero)
                return;

            // Four local Java strings are created here, and each must be matched by a
            // DeleteLocalRef in the finally block below.
            IntPtr native_name = JNIEnv.NewString (name);
            IntPtr native_publicId = JNIEnv.NewString (publicId);
            IntPtr native_systemId = JNIEnv.NewString (systemId);
            IntPtr native_baseUri = JNIEnv.NewString (baseUri);
            try {
                // Argument order follows the signature: name, publicId, systemId, then baseUri
                // last.
                var __args = stackalloc JniArgumentValue [4];
                __args [0] = new JniArgumentValue (native_name);
                __args [1] = new JniArgumentValue (native_publicId);
                __args [2] = new JniArgumentValue (native_systemId);
                __args [3] = new JniArgumentValue (native_baseUri);
                // Allocation and construction both use the four-string signature; a mismatch
                // between the two strings would look up a different constructor.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
            } finally {
                // All four local references are released, including baseUri, even when
                // StartCreateInstance or FinishCreateInstance throws.
                JNIEnv.DeleteLocalRef (native_name);
                JNIEnv.DeleteLocalRef (native_publicId);
                JNIEnv.DeleteLocalRef (native_systemId);
                JNIEnv.DeleteLocalRef (native_baseUri);
            }
        }

        /// <summary>
        /// Five-argument form in which pubSysKey comes second, between name and publicId, matching
        /// the position in its JNI signature.
        /// </summary>
        [Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
        [Obsolete ("deprecated")]
        public unsafe DocumentType (string name, string pubSysKey, string publicId, string systemId, string baseUri) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skips creation when the managed peer is being built for a Java object that already
            // exists.
            if (Handle != IntPtr.Zero)
                return;

            // Five temporary Java strings, one per parameter, all released in the finally block.
            IntPtr native_name = JNIEnv.NewString (name);
            IntPtr native_pubSysKey = JNIEnv.NewString (pubSysKey);
            IntPtr native_publicId = JNIEnv.NewString (publicId);
            IntPtr native_systemId = JNIEnv.NewString (systemId);
            IntPtr native_baseUri = JNIEnv.NewString (baseUri);
            try {
                // Slot 1 holds pubSysKey, so the identifiers shift one place compared with the
                // shorter constructors: publicId goes to slot 2, systemId to 3, baseUri to 4.
                var __args = stackalloc JniArgumentValue [5];
                __args [0] = new JniArgumentValue (native_name);
                __args [1] = new JniArgumentValue (native_pubSysKey);
                __args [2] = new JniArgumentValue (native_publicId);
                __args [3] = new JniArgumentValue (native_systemId);
                __args [4] = new JniArgumentValue (native_baseUri);
                // The type passed here decides which Java class is instantiated, as in the other
                // constructors.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
            } finally {
                // Releases all five argument references in the same order they were created.
                JNIEnv.DeleteLocalRef (native_name);
                JNIEnv.DeleteLocalRef (native_pubSysKey);
                JNIEnv.DeleteLocalRef (native_publicId);
                JNIEnv.DeleteLocalRef (native_systemId);
                JNIEnv.DeleteLocalRef (native_baseUri);
            }
        }

        /// <summary>
        /// Has no connector (empty third Register argument), so a managed override is never called
        /// from Java for this member.
        /// </summary>
        protected override unsafe bool HasAttributes {
            // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DocumentType']/method[@name='hasAttributes' and count(parameter)=0]"
            [Register ("hasAttributes", "()Z", "")]
            get {
                // A nonvirtual call always runs DocumentType's own Java implementation, skipping
                // any Java subclass override.
                return _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("hasAttributes.()Z", this, null);
            }
        }

        /// <summary>
        /// Caches the JNI-callable delegate for absUrl; it stays null until Java first asks for the
        /// handler.
        /// </summary>
        static Delegate cb_absUrl_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Named by the Register attribute on AbsUrl; the runtime calls it when registering native
        /// methods for a managed subclass that overrides AbsUrl.
        /// </summary>
        static Delegate GetAbsUrl_Ljava_lang_String_Handler ()
        {
            // Built on first request and reused on later requests; JNINativeWrapper wraps the
            // callback so managed exceptions are handled before control returns to Java.
            if (cb_absUrl_Ljava_lang_String_ == null)
                cb_absUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_AbsUrl_Ljava_lang_String_);
            return cb_absUrl_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point from Java: receives the JNI environment, the Java `this` and the argument as
        /// raw handles.
        /// </summary>
        static IntPtr n_AbsUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // Finds the managed peer for the Java object; DoNotTransfer because the reference
            // belongs to the JNI call frame, not to this method.
            global::Org.JsoupLib.Nodes.DocumentType __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.DocumentType> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Reads the Java string without taking ownership of its reference.
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual managed AbsUrl, so a subclass override runs, and returns a new
            // Java string local reference for Java to consume.
            return JNIEnv.NewString (__this.AbsUrl (p0));
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DocumentType']/method[@name='absUrl' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("absUrl", "(Ljava/lang/String;)Ljava/lang/String;", "GetAbsUrl_Ljava_lang_String_Handler")]
        public override unsafe string AbsUrl (string p0)
        {
            // Temporary Java copy of the argument, released in finally.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                const string __id = "absUrl.(Ljava/lang/String;)Ljava/lang/String;";
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                // Virtual dispatch on the Java side, so a Java subclass's absUrl runs when one
                // exists.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // TransferLocalRef lets the conversion free the returned local reference once the
                // managed string has been read.
                return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Runs on success and on exception, so repeated calls do not fill the local
                // reference table.
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for the one-argument attr; kept apart from the two-argument overload's
        /// field because the JNI signatures differ.
        /// </summary>
        static Delegate cb_attr_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Handler that the Register attribute on Attr(string) names.
        /// </summary>
        static Delegate GetAttr_Ljava_lang_String_Handler ()
        {
            if (cb_attr_Ljava_lang_String_ == null)
                cb_attr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Attr_Ljava_lang_String_);
            return cb_attr_Ljava_lang_String_;
        }

        /// <summary>
        /// Callback Java uses to reach a managed override of Attr(string).
        /// </summary>
        static IntPtr n_Attr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Org.JsoupLib.Nodes.DocumentType __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.DocumentType> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            // The managed result becomes a new Java string for the caller on the Java side.
            return JNIEnv.NewString (__this.Attr (p0));
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DocumentType']/method[@name='attr' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("attr", "(Ljava/lang/String;)Ljava/lang/String;", "GetAttr_Ljava_lang_String_Handler")]
        public override unsafe string Attr (string p0)
        {
            // Argument becomes a local Java string for the duration of the call.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                const string __id = "attr.(Ljava/lang/String;)Ljava/lang/String;";
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                // Looks up the Java method by name plus signature, which is what separates it from
                // the two-argument attr.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Delegate cache for attr(String, String), whose Java return type is a Node rather than a
        /// String.
        /// </summary>
        static Delegate cb_attr_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Handler referenced by the Register attribute on the two-argument Attr.
        /// </summary>
        static Delegate GetAttr_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_attr_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_attr_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Attr_Ljava_lang_String_Ljava_lang_String_);
            return cb_attr_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Receives the receiver and two string handles from Java.
        /// </summary>
        static IntPtr n_Attr_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Org.JsoupLib.Nodes.DocumentType __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.DocumentType> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            // The result is a Java-backed Node, so ToLocalJniHandle hands Java a local reference
            // to its underlying object instead of building a string.
            return JNIEnv.ToLocalJniHandle (__this.Attr (p0, p1));
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DocumentType']/method[@name='attr' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
        [Register ("attr", "(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Node;", "GetAttr_Ljava_lang_String_Ljava_lang_String_Handler")]
        public override unsafe global::Org.JsoupLib.Nodes.Node Attr (string p0, string p1)
        {
            // Both arguments become local Java strings; each has a matching delete in finally.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            IntPtr native_p1 = JNIEnv.NewString (p1);
            try {
                const string __id = "attr.(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Node;";
                // Slot 0 is p0 and slot 1 is p1, matching the two String parameters in the
                // signature.
                var __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_p0);
                __args [1] = new JniArgumentValue (native_p1);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // Returns the managed wrapper for the Node that Java returned, taking over the
                // local reference so it is not leaked.
                return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
                JNIEnv.DeleteLocalRef (native_p1);
            }
        }

        /// <summary>
        /// Delegate cache for baseUri, which takes no arguments.
        /// </summary>
        static Delegate cb_baseUri;
#pragma warning disable 0169
        /// <summary>
        /// Builds the baseUri connector on first use.
        /// </summary>
        static Delegate GetBaseUriHandler ()
        {
            if (cb_baseUri == null)
                cb_baseUri = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_BaseUri);
            return cb_baseUri;
        }

        /// <summary>
        /// Only jnienv and the receiver are passed, because baseUri has no parameters.
        /// </summary>
        static IntPtr n_BaseUri (IntPtr jnienv, IntPtr native__this)
        {
            global::Org.JsoupLib.Nodes.DocumentType __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.DocumentType> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Wraps the managed override's result in a new Java string.
            return JNIEnv.NewString (__this.BaseUri ());
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DocumentType']/method[@name='baseUri' and count(parameter)=0]"
        [Register ("baseUri", "()Ljava/lang/String;", "GetBaseUriHandler")]
        public override unsafe string BaseUri ()
        {
            // No argument buffer is needed, so null is passed as the argument pointer.
            const string __id = "baseUri.()Ljava/lang/String;";
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // Converts the returned Java string and frees its local reference.
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Delegate cache for childNodeSize, whose result is a primitive int.
        /// </summary>
        static Delegate cb_childNodeSize;
#pragma warning disable 0169
        /// <summary>
        /// Creates the int-returning connector delegate on first request.
        /// </summary>
        static Delegate GetChildNodeSizeHandler ()
        {
            if (cb_childNodeSize == null)
                cb_childNodeSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ChildNodeSize);
            return cb_childNodeSize;
        }

        /// <summary>
        /// Returns the int unchanged, because primitives cross JNI without any reference to manage.
        /// </summary>
        static int n_ChildNodeSize (IntPtr jnienv, IntPtr native__this)
        {
            global::Org.JsoupLib.Nodes.DocumentType __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.DocumentType> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // A managed subclass override answers Java's childNodeSize call here.
            return __this.ChildNodeSize ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DocumentType']/method[@name='childNodeSize' and count(parameter)=0]"
        [Register ("childNodeSize", "()I", "GetChildNodeSizeHandler")]
        public override unsafe int ChildNodeSize ()
        {
            const string __id = "childNodeSize.()I";
            // Uses the Int32 form of invocation, so no reference needs converting or releasing
            // afterward.
            var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            return __rm;
        }

        /// <summary>
        /// Delegate cache for empty, which returns a Node.
        /// </summary>
        static Delegate cb_empty;
#pragma warning disable 0169
        /// <summary>
        /// Builds the empty connector the first time Java asks for it.
        /// </summary>
        static Delegate GetEmptyHandler ()
        {
            if (cb_empty == null)
                cb_empty = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Empty);
            return cb_empty;
        }

        /// <summary>
        /// Java calls this when a managed subclass overrides Empty.
        /// </summary>
        static IntPtr n_Empty (IntPtr jnienv, IntPtr native__this)
        {
            global::Org.JsoupLib.Nodes.DocumentType __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.DocumentType> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Gives Java a local reference to the Node that the managed override returned.
            return JNIEnv.ToLocalJniHandle (__this.Empty ());
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DocumentType']/method[@name='empty' and count(parameter)=0]"
        [Register ("empty", "()Lorg/jsoup/nodes/Node;", "GetEmptyHandler")]
        public override unsafe global::Org.JsoupLib.Nodes.Node Empty ()
        {
            // Id combines the method name and its no-argument, Node-returning signature.
            const string __id = "empty.()Lorg/jsoup/nodes/Node;";
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // Wraps the returned Java node as a managed Node and takes over its local reference.
            return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Delegate cache for hasAttr, which returns a boolean.
        /// </summary>
        static Delegate cb_hasAttr_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Builds the boolean connector on first use.
        /// </summary>
        static Delegate GetHasAttr_Ljava_lang_String_Handler ()
        {
            if (cb_hasAttr_Ljava_lang_String_ == null)
                cb_hasAttr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_HasAttr_Ljava_lang_String_);
            return cb_hasAttr_Ljava_lang_String_;
        }

        /// <summary>
        /// Returns a managed bool, which JNI hands to Java as a primitive boolean.
        /// </summary>
        static bool n_HasAttr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Org.JsoupLib.Nodes.DocumentType __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.DocumentType> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            // A managed override decides the answer that Java receives.
            return __this.HasAttr (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DocumentType']/method[@name='hasAttr' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("hasAttr", "(Ljava/lang/String;)Z", "GetHasAttr_Ljava_lang_String_Handler")]
        public override unsafe bool HasAttr (string p0)
        {
            // Temporary Java string for the attribute key, released in finally.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                const string __id = "hasAttr.(Ljava/lang/String;)Z";
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                // The boolean form of invocation returns the primitive directly, so only the
                // argument string needs freeing.
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
                return __rm;
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Delegate cache for name; Name is declared virtual here rather than override, so it is
        /// new at this level of the hierarchy.
        /// </summary>
        static Delegate cb_name;
#pragma warning disable 0169
        /// <summary>
        /// Builds the name connector on first request.
        /// </summary>
        static Delegate GetNameHandler ()
        {
            if (cb_name == null)
                cb_name = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Name);
            return cb_name;
        }

        /// <summary>
        /// Callback for Java when a managed subclass overrides Name.
        /// </summary>
        static IntPtr n_Name (IntPtr jnienv, IntPtr native__this)
        {
            global::Org.JsoupLib.Nodes.DocumentType __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.DocumentType> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The override's string goes back to Java as a fresh local reference.
            return JNIEnv.NewString (__this.Name ());
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DocumentType']/method[@name='name' and count(parameter)=0]"
        [Register ("name", "()Ljava/lang/String;", "GetNameHandler")]
        public virtual unsafe string Name ()
        {
            const string __id = "name.()Ljava/lang/String;";
            // Virtual dispatch reaches a Java subclass's name() if one exists.
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }


        /// <summary>
        /// Delegate cache for nodeName, an override of a Node member, unlike Name above.
        /// </summary>
        static Delegate cb_nodeName;
#pragma warning disable 0169
        /// <summary>
        /// Creates the nodeName connector on first use.
        /// </summary>
        static Delegate GetNodeNameHandler ()
        {
            if (cb_nodeName == null)
                cb_nodeName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_NodeName);
            return cb_nodeName;
        }

        /// <summary>
        /// Entry point Java uses for a managed NodeName override.
        /// </summary>
        static IntPtr n_NodeName (IntPtr jnienv, IntPtr native__this)
        {
            global::Org.JsoupLib.Nodes.DocumentType __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.DocumentType> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Returns the managed result to Java as a new string.
            return JNIEnv.NewString (__this.NodeName ());
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DocumentType']/method[@name='nodeName' and count(parameter)=0]"
        [Register ("nodeName", "()Ljava/lang/String;", "GetNodeNameHandler")]
        public override unsafe string NodeName ()
        {
            const string __id = "nodeName.()Ljava/lang/String;";
            // Invokes nodeName on the Java object and converts the string it returns.
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Delegate cache for publicId.
        /// </summary>
        static Delegate cb_publicId;
#pragma warning disable 0169
        /// <summary>
        /// Builds the publicId connector on first request.
        /// </summary>
        static Delegate GetPublicIdHandler ()
        {
            if (cb_publicId == null)
                cb_publicId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_PublicId);
            return cb_publicId;
        }

        /// <summary>
        /// Java-to-managed callback for an overridden PublicId.
        /// </summary>
        static IntPtr n_PublicId (IntPtr jnienv, IntPtr native__this)
        {
            global::Org.JsoupLib.Nodes.DocumentType __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.DocumentType> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The managed override's result is passed back as a new Java string.
            return JNIEnv.NewString (__this.PublicId ());
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DocumentType']/method[@name='publicId' and count(parameter)=0]"
        [Register ("publicId", "()Ljava/lang/String;", "GetPublicIdHandler")]
        public virtual unsafe string PublicId ()
        {
            const string __id = "publicId.()Ljava/lang/String;";
            // Reads the value from the Java object each time; nothing is cached on the managed
            // side.
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Delegate cache for removeAttr, which returns a Node.
        /// </summary>
        static Delegate cb_removeAttr_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Creates the removeAttr connector on first use.
        /// </summary>
        static Delegate GetRemoveAttr_Ljava_lang_String_Handler ()
        {
            if (cb_removeAttr_Ljava_lang_String_ == null)
                cb_removeAttr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_RemoveAttr_Ljava_lang_String_);
            return cb_removeAttr_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts Java's key argument and calls the managed RemoveAttr.
        /// </summary>
        static IntPtr n_RemoveAttr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Org.JsoupLib.Nodes.DocumentType __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.DocumentType> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            // Returns a local reference to the Node's Java object, not a string.
            return JNIEnv.ToLocalJniHandle (__this.RemoveAttr (p0));
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DocumentType']/method[@name='removeAttr' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("removeAttr", "(Ljava/lang/String;)Lorg/jsoup/nodes/Node;", "GetRemoveAttr_Ljava_lang_String_Handler")]
        public override unsafe global::Org.JsoupLib.Nodes.Node RemoveAttr (string p0)
        {
            // Local Java string for the key, released in finally.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                const string __id = "removeAttr.(Ljava/lang/String;)Lorg/jsoup/nodes/Node;";
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // Wraps the returned Java node in a managed Node and takes over the local
                // reference.
                return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Delegate cache for setPubSysKey; it is an Action because the Java method returns void.
        /// </summary>
        static Delegate cb_setPubSysKey_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Handler named by the Register attribute on SetPubSysKey.
        /// </summary>
        static Delegate GetSetPubSysKey_Ljava_lang_String_Handler ()
        {
            if (cb_setPubSysKey_Ljava_lang_String_ == null)
                cb_setPubSysKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetPubSysKey_Ljava_lang_String_);
            return cb_setPubSysKey_Ljava_lang_String_;
        }

        /// <summary>
        /// Void callback: nothing is returned to Java, so no result conversion happens.
        /// </summary>
        static void n_SetPubSysKey_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
        {
            global::Org.JsoupLib.Nodes.DocumentType __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.DocumentType> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string value = JNIEnv.GetString (native_value, JniHandleOwnership.DoNotTransfer);
            // Forwards the converted string to the managed method, which may be a subclass
            // override.
            __this.SetPubSysKey (value);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DocumentType']/method[@name='setPubSysKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("setPubSysKey", "(Ljava/lang/String;)V", "GetSetPubSysKey_Ljava_lang_String_Handler")]
        public virtual unsafe void SetPubSysKey (string value)
        {
            // The new value is passed as a temporary Java string.
            IntPtr native_value = JNIEnv.NewString (value);
            try {
                const string __id = "setPubSysKey.(Ljava/lang/String;)V";
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_value);
                // Void invocation; the only reference to clean up is the argument string.
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
            JNIEnv.DeleteLocalRef (native_value);
            }
        }

        /// <summary>
        /// Delegate cache for systemId.
        /// </summary>
        static Delegate cb_systemId;
#pragma warning disable 0169
        /// <summary>
        /// Builds the systemId connector on first request.
        /// </summary>
        static Delegate GetSystemIdHandler ()
        {
            if (cb_systemId == null)
                cb_systemId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_SystemId);
            return cb_systemId;
        }

        /// <summary>
        /// Java-to-managed callback for an overridden SystemId.
        /// </summary>
        static IntPtr n_SystemId (IntPtr jnienv, IntPtr native__this)
        {
            global::Org.JsoupLib.Nodes.DocumentType __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.DocumentType> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Returns the managed result to Java as a new local string.
            return JNIEnv.NewString (__this.SystemId ());
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DocumentType']/method[@name='systemId' and count(parameter)=0]"
        [Register ("systemId", "()Ljava/lang/String;", "GetSystemIdHandler")]
        public virtual unsafe string SystemId ()
        {
            const string __id = "systemId.()Ljava/lang/String;";
            // Invokes systemId on the Java object; the returned reference is converted and
            // released.
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DocumentType']/method[@name='attributes' and count(parameter)=0 and not(parameter[1][@tparam='true'])]"
        [Register ("attributes", "()Lorg/jsoup/nodes/Attributes;", "")]
        public sealed override unsafe global::Org.JsoupLib.Nodes.Attributes Attributes ()
        {
            const string __id = "attributes.()Lorg/jsoup/nodes/Attributes;";
            // Nonvirtual invocation always runs DocumentType's Java attributes() and never a
            // subclass version.
            var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
            // Wraps the Java Attributes result and takes over its local reference.
            return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Attributes> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Delegate cache for the protected doSetBaseUri.
        /// </summary>
        static Delegate cb_doSetBaseUri_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Builds the doSetBaseUri connector on first use.
        /// </summary>
        static Delegate GetDoSetBaseUri_Ljava_lang_String_Handler ()
        {
            if (cb_doSetBaseUri_Ljava_lang_String_ == null)
                cb_doSetBaseUri_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DoSetBaseUri_Ljava_lang_String_);
            return cb_doSetBaseUri_Ljava_lang_String_;
        }

        /// <summary>
        /// Void callback from Java when a managed subclass overrides DoSetBaseUri.
        /// </summary>
        static void n_DoSetBaseUri_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_baseUri)
        {
            global::Org.JsoupLib.Nodes.DocumentType __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.DocumentType> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string baseUri = JNIEnv.GetString (native_baseUri, JniHandleOwnership.DoNotTransfer);
            // The converted base URI goes to the managed override; nothing is returned.
            __this.DoSetBaseUri (baseUri);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DocumentType']/method[@name='doSetBaseUri' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("doSetBaseUri", "(Ljava/lang/String;)V", "GetDoSetBaseUri_Ljava_lang_String_Handler")]
        protected override unsafe void DoSetBaseUri (string baseUri)
        {
            // The base URI becomes a local Java string, freed in finally.
            IntPtr native_baseUri = JNIEnv.NewString (baseUri);
            try {
                const string __id = "doSetBaseUri.(Ljava/lang/String;)V";
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_baseUri);
                // Virtual dispatch, so a Java subclass's doSetBaseUri runs when one exists.
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_baseUri);
            }
        }

        /// <summary>
        /// Delegate cache for ensureChildNodes, which returns a Java List.
        /// </summary>
        static Delegate cb_ensureChildNodes;
#pragma warning disable 0169
        /// <summary>
        /// Creates the list-returning connector on first request.
        /// </summary>
        static Delegate GetEnsureChildNodesHandler ()
        {
            if (cb_ensureChildNodes == null)
                cb_ensureChildNodes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_EnsureChildNodes);
            return cb_ensureChildNodes;
        }

        /// <summary>
        /// Callback for Java when a managed subclass overrides EnsureChildNodes.
        /// </summary>
        static IntPtr n_EnsureChildNodes (IntPtr jnienv, IntPtr native__this)
        {
            global::Org.JsoupLib.Nodes.DocumentType __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.DocumentType> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // JavaList converts the managed IList into a Java list local reference that Java can
            // use as a java.util.List.
            return global::Android.Runtime.JavaList<global::Org.JsoupLib.Nodes.Node>.ToLocalJniHandle (__this.EnsureChildNodes ());
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='DocumentType']/method[@name='ensureChildNodes' and count(parameter)=0 and not(parameter[1][@tparam='true'])]"
        [Register ("ensureChildNodes", "()Ljava/util/List;", "GetEnsureChildNodesHandler")]
        protected override unsafe global::System.Collections.Generic.IList<global::Org.JsoupLib.Nodes.Node> EnsureChildNodes ()
        {
            const string __id = "ensureChildNodes.()Ljava/util/List;";
            // Fetches the Java List of child nodes by name and signature.
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // Builds a managed IList of Node from the Java list handle and takes over its local
            // reference.
            return global::Android.Runtime.JavaList<global::Org.JsoupLib.Nodes.Node>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

    }
}
