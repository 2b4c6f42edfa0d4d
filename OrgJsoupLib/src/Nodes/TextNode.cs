/*
 * Wraps a Java org.jsoup.nodes.TextNode object so managed code can call its methods through JNI,
 * and so Java can call back into managed overrides. Each public member turns its managed arguments
 * into JNI local references and invokes the Java method by a "name.signature" id through the
 * shared _members table. It then turns the returned reference back into a managed value and
 * deletes the argument references in a finally block. Each overridable member has a static handler
 * getter that builds and caches a delegate to an n_ method. The runtime finds that getter through
 * the third Register argument, and the n_ method resolves the managed peer for the Java receiver
 * and calls the managed member. The constructors create the Java object only when the wrapper has
 * no handle yet.
 */
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using System;
using System.Collections.Generic;

namespace Org.JsoupLib.Nodes
{
    /// <summary>A text node.</summary>
    [global::Android.Runtime.Register("org/jsoup/nodes/TextNode", DoNotGenerateAcw = true)]
    public class TextNode : Node
    {
        /// <summary>
        /// JNI handle of the Java class org/jsoup/nodes/TextNode, read from the shared _members
        /// table rather than looked up again on each access.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Hands the runtime this class's own member table, so invocations made through TextNode
        /// members resolve against the TextNode Java class and not the Node one.
        /// </summary>
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// Java class handle for this binding level. The runtime compares it against the actual
        /// instance when choosing between virtual and nonvirtual calls.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Managed type paired with ThresholdClass. An instance whose managed type differs from
        /// this one is treated as a subclass when calls are dispatched.
        /// </summary>
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }
        /// <summary>
        /// Wraps a Java object that already exists. The transfer value tells the wrapper whether it
        /// takes ownership of javaReference or must leave it to the caller.
        /// </summary>
        protected TextNode(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        // Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/constructor[@name='TextNode' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register (".ctor", "(Ljava/lang/String;)V", "")]
        public unsafe TextNode (string text) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Returns early when a Java object is already attached to this wrapper, so a second
            // Java object is never created and bound over the first.
            if (Handle != IntPtr.Zero)
                return;

            // Java string local reference for text. It is deleted in the finally block once the
            // Java constructor has received it.
            var __a = JNIEnv.NewString (text);
            try {
                // One-slot argument buffer on the stack, matching the single String parameter in
                // the "(Ljava/lang/String;)V" signature; it lives only for this call.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (__a);
                // Allocates the Java object for GetType() rather than for TextNode. A managed
                // subclass therefore gets an instance of its own registered Java class.
                var __o = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", GetType (), __args);
                // Binds the new object to this wrapper, which takes over the returned local
                // reference. This must happen before FinishCreateInstance, which runs the
                // constructor against this instance's handle.
                SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
                // Runs the Java constructor with the same signature and arguments on the object
                // that is now bound.
                _members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
            } finally {
                // Frees the string reference on both the success and the exception path. Local
                // references count against a limited per-frame JNI table.
                JNIEnv.DeleteLocalRef (__a);
            }
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/constructor[@name='TextNode' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
        [Obsolete("deprecated")]
        [Register(".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
        public unsafe TextNode (string text, string baseUri) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Same early return as the one-argument constructor: a wrapper that already has a Java
            // object keeps it.
            if (Handle != IntPtr.Zero)
                return;

            // Text goes in argument slot 0 and base URI in slot 1, matching the order in the
            // two-String constructor signature.
            var __a = JNIEnv.NewString (text);
            var __b = JNIEnv.NewString (baseUri);
            try {
                // Two-slot buffer, one entry per String parameter.
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (__a);
                __args [1] = new JniArgumentValue (__b);
                // Allocates for the runtime type, as the one-argument constructor does, so
                // subclasses keep their own Java class.
                var __o = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", GetType (), __args);
                // Takes ownership of the new object's reference before the constructor body runs.
                SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
            } finally {
                // Both string references are released here whether or not construction succeeded.
                JNIEnv.DeleteLocalRef (__a);
                JNIEnv.DeleteLocalRef (__b);
            }
        }

        /// <summary>
        /// Calls the Java hasAttributes nonvirtually, so TextNode's Java implementation always runs
        /// even when the instance belongs to a subclass. The empty third Register argument means
        /// Java has no handler through which to reach a managed override.
        /// </summary>
        protected override unsafe bool HasAttributes {
            // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/method[@name='hasAttributes' and count(parameter)=0]"
            [Register("hasAttributes", "()Z", "")]
            get {
                // Id in "name.signature" form. The member table uses it to find and cache the JNI
                // method ID.
                const string __id = "hasAttributes.()Z";
                try {
                    // A jboolean comes back as a plain bool, so no reference has to be released.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod(__id, this, null);
                    return __rm;
                } finally {
                }
            }
        }

        /// <summary>
        /// The delegate is built on the first request and reused afterwards. JNINativeWrapper wraps
        /// n_IsBlank so that a managed exception is not thrown straight across the JNI boundary.
        /// </summary>
        static Delegate GetIsBlankHandler ()
        {
            if (cb_isBlank == null)
                cb_isBlank = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsBlank);
            return cb_isBlank;
        }

        /// <summary>
        /// Entry point used when Java calls isBlank on an object with a managed peer. DoNotTransfer
        /// is used because the Java caller owns native__this for the length of the call.
        /// </summary>
        static bool n_IsBlank (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.TextNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Goes through the virtual property, so a managed subclass override is the code that
            // runs.
            return __this.IsBlank;
        }

        /// <summary>
        /// Invokes Java isBlank virtually. GetIsBlankHandler is how Java reaches a managed override
        /// of this property.
        /// </summary>
        public virtual unsafe bool IsBlank {
            // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/method[@name='isBlank' and count(parameter)=0]"
            [Register ("isBlank", "()Z", "GetIsBlankHandler")]
            get {
                const string __id = "isBlank.()Z";
                try {
                    // Virtual invocation lets Java pick the most-derived implementation. The
                    // boolean is returned as is.
                    var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
                    return __rm;
                } finally {
                }
            }
        }

        /// <summary>
        /// Caches the getWholeText callback delegate in cb_getWholeText after its first creation.
        /// </summary>
        static Delegate GetGetWholeTextHandler ()
        {
            if (cb_getWholeText == null)
                cb_getWholeText = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetWholeText);
            return cb_getWholeText;
        }

        /// <summary>
        /// Java-to-managed path for getWholeText. It reads the managed WholeText and hands Java a
        /// new string reference.
        /// </summary>
        static IntPtr n_GetWholeText (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.TextNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The new local reference becomes the JNI return value, so it is not deleted here.
            return JNIEnv.NewString (__this.WholeText);
        }

        /// <summary>
        /// Reads the Java getWholeText result as a managed string.
        /// </summary>
        public virtual unsafe string WholeText {
            // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/method[@name='getWholeText' and count(parameter)=0]"
            [Register ("getWholeText", "()Ljava/lang/String;", "GetGetWholeTextHandler")]
            get {
                const string __id = "getWholeText.()Ljava/lang/String;";
                try {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                    // Converts the returned string and takes ownership of its local reference, so
                    // the conversion also deletes that reference. A null Java string becomes null.
                    return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        /// <summary>
        /// Lazily creates the delegate for the one-String absUrl callback and keeps it in
        /// cb_absUrl_Ljava_lang_String_.
        /// </summary>
        static Delegate GetAbsUrl_Ljava_lang_String_Handler ()
        {
            if (cb_absUrl_Ljava_lang_String_ == null)
                cb_absUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_AbsUrl_Ljava_lang_String_);
            return cb_absUrl_Ljava_lang_String_;
        }

        /// <summary>
        /// Callback from Java. It converts the argument without taking ownership, because the
        /// argument reference belongs to the Java caller.
        /// </summary>
        static IntPtr n_AbsUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.TextNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            // The URL from the managed AbsUrl goes back to Java as a new local reference that Java
            // then owns.
            return JNIEnv.NewString (__this.AbsUrl (p0));
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/method[@name='absUrl' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("absUrl", "(Ljava/lang/String;)Ljava/lang/String;", "GetAbsUrl_Ljava_lang_String_Handler")]
        public override unsafe string AbsUrl (string p0)
        {
            // Argument reference created outside the inner try, so the outer finally can free it
            // after the call returns or throws.
            var __a0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (__a0);
                const string __id = "absUrl.(Ljava/lang/String;)Ljava/lang/String;";
                try {
                    // Virtual invocation: a Java subclass override of absUrl is honoured.
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                    return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            } finally {
                // Deleted only after the result has been converted, since the Java call may still
                // use the argument until it returns.
                JNIEnv.DeleteLocalRef (__a0);
            }
        }

        /// <summary>
        /// Cached callback delegate for the one-argument attr overload.
        /// </summary>
        static Delegate GetAttr_Ljava_lang_String_Handler ()
        {
            if (cb_attr_Ljava_lang_String_ == null)
                cb_attr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Attr_Ljava_lang_String_);
            return cb_attr_Ljava_lang_String_;
        }

        /// <summary>
        /// Java calling attr(String) on a managed peer reaches the managed Attr(string) here.
        /// </summary>
        static IntPtr n_Attr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.TextNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            // The attribute value is returned to Java as a fresh string reference.
            return JNIEnv.NewString (__this.Attr (p0));
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/method[@name='attr' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("attr", "(Ljava/lang/String;)Ljava/lang/String;", "GetAttr_Ljava_lang_String_Handler")]
        public override unsafe string Attr (string p0)
        {
            // Attribute key converted to a Java string for the call.
            var __a0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (__a0);
                const string __id = "attr.(Ljava/lang/String;)Ljava/lang/String;";
                try {
                    // The signature string in __id chooses the one-argument overload, since both
                    // Java attr methods share a name.
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                    return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            } finally {
                // Releases the key reference after the value string has been read.
                JNIEnv.DeleteLocalRef (__a0);
            }
        }

        /// <summary>
        /// Cached callback delegate for the two-argument attr overload.
        /// </summary>
        static Delegate GetAttr_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_attr_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_attr_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Attr_Ljava_lang_String_Ljava_lang_String_);
            return cb_attr_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Both string arguments are converted without ownership, because they belong to the Java
        /// caller.
        /// </summary>
        static IntPtr n_Attr_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.TextNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            // The returned Node is given to Java as a local handle taken from its wrapper; a null
            // result gives a zero handle.
            return JNIEnv.ToLocalJniHandle (__this.Attr (p0, p1));
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/method[@name='attr' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
        [Register ("attr", "(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Node;", "GetAttr_Ljava_lang_String_Ljava_lang_String_Handler")]
        public override unsafe Node Attr (string p0, string p1)
        {
            // Key and value become Java strings in parameter order: p0 in slot 0, p1 in slot 1.
            var __a0 = JNIEnv.NewString (p0);
            var __a1 = JNIEnv.NewString (p1);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (__a0);
                __args [1] = new JniArgumentValue (__a1);
                const string __id = "attr.(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Node;";
                try {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                    // Returns the managed peer for the Node that Java returned, reusing an
                    // existing wrapper when one is registered and taking ownership of the local
                    // reference.
                    return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            } finally {
                // Both argument references are freed after the call completes or fails.
                JNIEnv.DeleteLocalRef (__a0);
                JNIEnv.DeleteLocalRef (__a1);
            }
        }

        /// <summary>
        /// Caches the baseUri callback delegate.
        /// </summary>
        static Delegate GetBaseUriHandler ()
        {
            if (cb_baseUri == null)
                cb_baseUri = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_BaseUri);
            return cb_baseUri;
        }

        /// <summary>
        /// Callback for baseUri: returns the managed BaseUri() result to Java as a new string.
        /// </summary>
        static IntPtr n_BaseUri (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.TextNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString (__this.BaseUri ());
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/method[@name='baseUri' and count(parameter)=0]"
        [Register ("baseUri", "()Ljava/lang/String;", "GetBaseUriHandler")]
        public override unsafe string BaseUri ()
        {
            // No arguments, so null is passed for the argument buffer.
            const string __id = "baseUri.()Ljava/lang/String;";
            try {
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                // Returned string reference is converted and released together.
                return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        /// <summary>
        /// Caches the childNodeSize callback delegate.
        /// </summary>
        static Delegate GetChildNodeSizeHandler ()
        {
            if (cb_childNodeSize == null)
                cb_childNodeSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ChildNodeSize);
            return cb_childNodeSize;
        }

        /// <summary>
        /// Returns the managed ChildNodeSize() to Java directly as a jint, with no reference to
        /// handle.
        /// </summary>
        static int n_ChildNodeSize (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.TextNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.ChildNodeSize ();
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/method[@name='childNodeSize' and count(parameter)=0]"
        [Register ("childNodeSize", "()I", "GetChildNodeSizeHandler")]
        public override unsafe int ChildNodeSize ()
        {
            // Calls Java childNodeSize; the int result needs no conversion.
            const string __id = "childNodeSize.()I";
            try {
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
                return __rm;
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/method[@name='createFromEncoded' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("createFromEncoded", "(Ljava/lang/String;)Lorg/jsoup/nodes/TextNode;", "")]
        public static unsafe global::Org.JsoupLib.Nodes.TextNode CreateFromEncoded (string encodedText)
        {
            // Static factory with no receiver. It has no handler because a static method cannot be
            // overridden.
            var __a0 = JNIEnv.NewString (encodedText);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (__a0);
                const string __id = "createFromEncoded.(Ljava/lang/String;)Lorg/jsoup/nodes/TextNode;";
                try {
                    // Calls through StaticMethods on the TextNode class itself, passing only the
                    // argument buffer.
                    var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                    // Wraps the TextNode that Java created, taking ownership of its local
                    // reference.
                    return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.TextNode> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            } finally {
                // Frees the encoded-text reference after the factory call.
                JNIEnv.DeleteLocalRef (__a0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/method[@name='createFromEncoded' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
        [Obsolete ("deprecated")]
        [Register ("createFromEncoded", "(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/TextNode;", "")]
        public static unsafe global::Org.JsoupLib.Nodes.TextNode CreateFromEncoded (string encodedText, string baseUri)
        {
            // Encoded text in slot 0 and base URI in slot 1, matching the deprecated factory's
            // signature.
            var __a0 = JNIEnv.NewString (encodedText);
            var __a1 = JNIEnv.NewString (baseUri);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (__a0);
                __args [1] = new JniArgumentValue (__a1);
                const string __id = "createFromEncoded.(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/TextNode;";
                try {
                    // Static invocation of the two-argument Java factory.
                    var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                    return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.TextNode> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            } finally {
                // Both argument references are released on every path.
                JNIEnv.DeleteLocalRef (__a0);
                JNIEnv.DeleteLocalRef (__a1);
            }
        }

        /// <summary>
        /// Caches the empty callback delegate.
        /// </summary>
        static Delegate GetEmptyHandler ()
        {
            if (cb_empty == null)
                cb_empty = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Empty);
            return cb_empty;
        }

        /// <summary>
        /// Java calling empty() on a managed peer gets back the managed result as a local handle.
        /// </summary>
        static IntPtr n_Empty (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.TextNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.Empty ());
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/method[@name='empty' and count(parameter)=0]"
        [Register ("empty", "()Lorg/jsoup/nodes/Node;", "GetEmptyHandler")]
        public override unsafe Node Empty ()
        {
            // Calls Java empty with no arguments and wraps the Node it returns.
            const string __id = "empty.()Lorg/jsoup/nodes/Node;";
            try {
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        /// <summary>
        /// Caches the hasAttr callback delegate.
        /// </summary>
        static Delegate GetHasAttr_Ljava_lang_String_Handler ()
        {
            if (cb_hasAttr_Ljava_lang_String_ == null)
                cb_hasAttr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_HasAttr_Ljava_lang_String_);
            return cb_hasAttr_Ljava_lang_String_;
        }

        /// <summary>
        /// The key is read without taking ownership, and the bool from the managed HasAttr goes
        /// straight back to Java.
        /// </summary>
        static bool n_HasAttr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.TextNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            return __this.HasAttr (p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/method[@name='hasAttr' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("hasAttr", "(Ljava/lang/String;)Z", "GetHasAttr_Ljava_lang_String_Handler")]
        public override unsafe bool HasAttr (string p0)
        {
            // Key string passed to Java hasAttr.
            var __a0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (__a0);
                const string __id = "hasAttr.(Ljava/lang/String;)Z";
                try {
                    // Boolean result needs no cleanup; only the argument reference is freed
                    // afterwards.
                    var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
                    return __rm;
                } finally {
                }
            } finally {
                JNIEnv.DeleteLocalRef (__a0);
            }
        }

        /// <summary>
        /// Caches the nodeName callback delegate.
        /// </summary>
        static Delegate GetNodeNameHandler ()
        {
            if (cb_nodeName == null)
                cb_nodeName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_NodeName);
            return cb_nodeName;
        }

        /// <summary>
        /// Returns the managed NodeName() to Java as a new string reference.
        /// </summary>
        static IntPtr n_NodeName (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.TextNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString (__this.NodeName ());
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/method[@name='nodeName' and count(parameter)=0]"
        [Register ("nodeName", "()Ljava/lang/String;", "GetNodeNameHandler")]
        public override unsafe string NodeName ()
        {
            // Reads Java nodeName and converts it to a managed string.
            const string __id = "nodeName.()Ljava/lang/String;";
            try {
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        /// <summary>
        /// Caches the removeAttr callback delegate.
        /// </summary>
        static Delegate GetRemoveAttr_Ljava_lang_String_Handler ()
        {
            if (cb_removeAttr_Ljava_lang_String_ == null)
                cb_removeAttr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_RemoveAttr_Ljava_lang_String_);
            return cb_removeAttr_Ljava_lang_String_;
        }

        /// <summary>
        /// Java calling removeAttr on a managed peer reaches the managed RemoveAttr. Its Node
        /// result goes back as a local handle.
        /// </summary>
        static IntPtr n_RemoveAttr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.TextNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.RemoveAttr (p0));
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/method[@name='removeAttr' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("removeAttr", "(Ljava/lang/String;)Lorg/jsoup/nodes/Node;", "GetRemoveAttr_Ljava_lang_String_Handler")]
        public override unsafe Node RemoveAttr (string p0)
        {
            // Key string for Java removeAttr, released in the outer finally.
            var __a0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (__a0);
                const string __id = "removeAttr.(Ljava/lang/String;)Lorg/jsoup/nodes/Node;";
                try {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                    // Wraps the Node that Java removeAttr returns.
                    return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Node> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            } finally {
                JNIEnv.DeleteLocalRef (__a0);
            }
        }

        /// <summary>
        /// Caches the splitText callback delegate, typed for one int argument.
        /// </summary>
        static Delegate GetSplitText_IHandler ()
        {
            if (cb_splitText_I == null)
                cb_splitText_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SplitText_I);
            return cb_splitText_I;
        }

        /// <summary>
        /// The offset arrives as a plain int, so no conversion or reference handling is needed
        /// before calling the managed SplitText.
        /// </summary>
        static IntPtr n_SplitText_I (IntPtr jnienv, IntPtr native__this, int offset)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.TextNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The TextNode from the managed override goes back to Java as a local handle.
            return JNIEnv.ToLocalJniHandle (__this.SplitText (offset));
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/method[@name='splitText' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("splitText", "(I)Lorg/jsoup/nodes/TextNode;", "GetSplitText_IHandler")]
        public virtual unsafe global::Org.JsoupLib.Nodes.TextNode SplitText (int offset)
        {
            // The only argument is a value type, so no local reference is created and there is no
            // outer finally.
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (offset);
            const string __id = "splitText.(I)Lorg/jsoup/nodes/TextNode;";
            try {
                // Calls Java splitText with the offset as given; range checks on it happen, if
                // anywhere, on the Java side.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.TextNode> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        /// <summary>
        /// Caches the delegate for the no-argument text callback.
        /// </summary>
        static Delegate GetTextHandler ()
        {
            if (cb_text == null)
                cb_text = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Text);
            return cb_text;
        }

        /// <summary>
        /// Returns the managed Text() result to Java as a new string.
        /// </summary>
        static IntPtr n_Text (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.TextNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString (__this.Text ());
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/method[@name='text' and count(parameter)=0]"
        [Register ("text", "()Ljava/lang/String;", "GetTextHandler")]
        public virtual unsafe string Text ()
        {
            // The "()Ljava/lang/String;" signature selects the getter form of text, not the
            // one-String setter.
            const string __id = "text.()Ljava/lang/String;";
            try {
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        /// <summary>
        /// Caches the delegate for the one-argument text callback.
        /// </summary>
        static Delegate GetText_Ljava_lang_String_Handler ()
        {
            if (cb_text_Ljava_lang_String_ == null)
                cb_text_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Text_Ljava_lang_String_);
            return cb_text_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts the incoming text without ownership and returns the managed result to Java as a
        /// local handle.
        /// </summary>
        static IntPtr n_Text_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_text)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.TextNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var text = JNIEnv.GetString (native_text, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.Text (text));
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/method[@name='text' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("text", "(Ljava/lang/String;)Lorg/jsoup/nodes/TextNode;", "GetText_Ljava_lang_String_Handler")]
        public virtual unsafe global::Org.JsoupLib.Nodes.TextNode Text (string text)
        {
            // New text converted to a Java string for the setter form of text.
            var __a0 = JNIEnv.NewString (text);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (__a0);
                const string __id = "text.(Ljava/lang/String;)Lorg/jsoup/nodes/TextNode;";
                try {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                    // Wraps the TextNode that Java text(String) returns.
                    return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.TextNode> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            } finally {
                // Frees the text reference after the call.
                JNIEnv.DeleteLocalRef (__a0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/method[@name='attributes' and count(parameter)=0]"
        [Register ("attributes", "()Lorg/jsoup/nodes/Attributes;", "")]
        public override sealed unsafe global::Org.JsoupLib.Nodes.Attributes Attributes ()
        {
            // Sealed here and invoked nonvirtually. The Java TextNode attributes implementation
            // always runs and no handler exists for Java to call a managed one.
            const string __id = "attributes.()Lorg/jsoup/nodes/Attributes;";
            try {
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Attributes> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        /// <summary>
        /// The delegate is an Action because doSetBaseUri returns void. It is cached like the
        /// others.
        /// </summary>
        static Delegate GetDoSetBaseUri_Ljava_lang_String_Handler ()
        {
            if (cb_doSetBaseUri_Ljava_lang_String_ == null)
                cb_doSetBaseUri_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DoSetBaseUri_Ljava_lang_String_);
            return cb_doSetBaseUri_Ljava_lang_String_;
        }

        /// <summary>
        /// Java calling doSetBaseUri on a managed peer runs the managed DoSetBaseUri with the
        /// converted base URI.
        /// </summary>
        static void n_DoSetBaseUri_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_baseUri)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.TextNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = JNIEnv.GetString (native_baseUri, JniHandleOwnership.DoNotTransfer);
            __this.DoSetBaseUri (p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/method[@name='doSetBaseUri' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("doSetBaseUri", "(Ljava/lang/String;)V", "GetDoSetBaseUri_Ljava_lang_String_Handler")]
        protected override unsafe void DoSetBaseUri (string baseUri)
        {
            // Base URI string for the protected Java doSetBaseUri.
            var __a0 = JNIEnv.NewString (baseUri);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (__a0);
                const string __id = "doSetBaseUri.(Ljava/lang/String;)V";
                try {
                    // Void call, so there is no result to convert.
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                }
            } finally {
                JNIEnv.DeleteLocalRef (__a0);
            }
        }

        /// <summary>
        /// Caches the ensureChildNodes callback delegate.
        /// </summary>
        static Delegate GetEnsureChildNodesHandler ()
        {
            if (cb_ensureChildNodes == null)
                cb_ensureChildNodes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_EnsureChildNodes);
            return cb_ensureChildNodes;
        }

        /// <summary>
        /// Converts the managed child list into a Java List handle for the Java caller.
        /// </summary>
        static IntPtr n_EnsureChildNodes (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.TextNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return global::Android.Runtime.JavaList<global::Org.JsoupLib.Nodes.Node>.ToLocalJniHandle (__this.EnsureChildNodes ());
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='TextNode']/method[@name='ensureChildNodes' and count(parameter)=0]"
        [Register ("ensureChildNodes", "()Ljava/util/List;", "GetEnsureChildNodesHandler")]
        protected override unsafe global::System.Collections.Generic.IList<global::Org.JsoupLib.Nodes.Node> EnsureChildNodes ()
        {
            // Calls Java ensureChildNodes, which returns a java.util.List.
            const string __id = "ensureChildNodes.()Ljava/util/List;";
            try {
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                // Wraps the returned Java list as an IList of Node and takes ownership of the
                // list's local reference.
                return global::Android.Runtime.JavaList<global::Org.JsoupLib.Nodes.Node>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        /// <summary>
        /// Shared member table for the Java class org/jsoup/nodes/TextNode. Every member above
        /// looks up its Java method IDs through it, and a static readonly field is initialized
        /// before any of those uses.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/nodes/TextNode", typeof (TextNode));
        /// <summary>
        /// One cached callback delegate per overridable member. Each stays null until the runtime
        /// first asks for its handler.
        /// </summary>
        static Delegate cb_absUrl_Ljava_lang_String_;
        static Delegate cb_attr_Ljava_lang_String_;
        static Delegate cb_attr_Ljava_lang_String_Ljava_lang_String_;
        static Delegate cb_baseUri;
        static Delegate cb_childNodeSize;
        static Delegate cb_doSetBaseUri_Ljava_lang_String_;
        static Delegate cb_empty;
        static Delegate cb_ensureChildNodes;
        static Delegate cb_hasAttr_Ljava_lang_String_;
        static Delegate cb_isBlank;
        static Delegate cb_getWholeText;
        static Delegate cb_nodeName;
        static Delegate cb_removeAttr_Ljava_lang_String_;
        static Delegate cb_splitText_I;
        static Delegate cb_text;
        static Delegate cb_text_Ljava_lang_String_;
    }
}
