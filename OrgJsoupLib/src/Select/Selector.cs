/*
 * Exposes a Java selector class to managed code through JNI. Each static method turns its managed
 * arguments into JNI argument values, calls the matching Java static method by its
 * name-and-signature string, and wraps the returned local reference as a managed peer. The shared
 * _members object caches the Java class and its method lookups, and the class-related properties
 * report that cache to the runtime. The nested exception type builds its Java instance in a
 * start-then-finish create sequence. Java strings and arrays created for a call are released in
 * finally blocks, and GC.KeepAlive holds passed peers reachable until the Java call has returned.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Org.JsoupLib.Select {
    [Register ("org/jsoup/select/Selector", DoNotGenerateAcw=true)]
    public class Selector : global::Java.Lang.Object {
        /// <summary>
        /// Binds the Java class name to this managed type. class_ref, the threshold properties and
        /// every static call resolve through this cache, so the name must match the Register
        /// attribute.
        /// </summary>
        internal new static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/select/Selector", typeof (Selector));

        /// <summary>
        /// Raw JNI class handle taken from the cached peer type, not a new reference.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }

        /// <summary>
        /// Reports this binding's own Java class and managed type to the base object, so a managed
        /// subclass can be told apart from this binding.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        protected override global::System.Type ThresholdType {
            get {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Used by the runtime to wrap an existing Java reference; transfer decides whether this
        /// wrapper takes ownership of that reference.
        /// </summary>
        protected Selector (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        // Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.select']/class[@name='Selector.SelectorParseException']"
        [Register ("org/jsoup/select/Selector$SelectorParseException", DoNotGenerateAcw=true)]
        public class SelectorParseException : global::Java.Lang.IllegalStateException {
            /// <summary>
            /// The nested class has its own cache keyed by the $-separated Java nested class name;
            /// it does not share the outer _members.
            /// </summary>
            internal new static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/select/Selector$SelectorParseException", typeof (SelectorParseException));

            internal static new IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get {
                    return _members;
                }
            }

            protected override IntPtr ThresholdClass {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            protected override global::System.Type ThresholdType {
                get {
                    return _members.ManagedPeerType;
                }
            }

            /// <summary>
            /// Wraps an existing Java exception reference under the given ownership rule.
            /// </summary>
            protected SelectorParseException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            // Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup.select']/class[@name='Selector.SelectorParseException']/constructor[@name='Selector.SelectorParseException' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object...']]"
            [Register (".ctor", "(Ljava/lang/String;[Ljava/lang/Object;)V", "")]
            public unsafe SelectorParseException (string msg, params global::Java.Lang.Object[] @params) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // A non-zero handle means a Java instance is already attached to this object, so
                // creating another one is skipped.
                if (Handle != IntPtr.Zero)
                    return;

                // Both the message string and the Object[] array are local references created
                // here; they are released in the finally block.
                IntPtr native_msg = JNIEnv.NewString (msg);
                IntPtr native_params = JNIEnv.NewArray<global::Java.Lang.Object> (@params);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                    __args [0] = new JniArgumentValue (native_msg);
                    __args [1] = new JniArgumentValue (native_params);
                    // StartCreateInstance allocates the Java object for this constructor
                    // signature. SetHandle must run before FinishCreateInstance so that the
                    // constructor call acts on the object now held by this wrapper.
                    var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;[Ljava/lang/Object;)V", GetType (), __args);
                    SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;[Ljava/lang/Object;)V", this, __args);
                } finally {
                    JNIEnv.DeleteLocalRef (native_msg);
                    // Only when a managed array was passed: Java-side element changes are copied
                    // back into @params, then the array's local reference is released.
                    if (@params != null) {
                        JNIEnv.CopyArray (native_params, @params);
                        JNIEnv.DeleteLocalRef (native_params);
                    }
                }
            }

        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.select']/class[@name='Selector']/method[@name='select' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Iterable']]"
        [Register ("select", "(Ljava/lang/String;Ljava/lang/Iterable;)Lorg/jsoup/select/Elements;", "")]
        public static unsafe Org.JsoupLib.Select.Elements Select (string query, Java.Lang.IIterable roots)
        {
            // The query becomes a Java string local reference, released in finally whether the
            // call succeeds or throws.
            IntPtr native_query = JNIEnv.NewString (query);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_query);
                // A null roots is passed as a null Java reference. The cast requires roots to be a
                // Java.Lang.Object peer.
                __args [1] = new JniArgumentValue ((roots == null) ? IntPtr.Zero : ((global::Java.Lang.Object) roots).Handle);
                // The signature string selects the Iterable overload. TransferLocalRef lets the
                // returned wrapper own and release the result's local reference.
                global::Org.JsoupLib.Select.Elements __result = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (_members.StaticMethods.InvokeObjectMethod ("select.(Ljava/lang/String;Ljava/lang/Iterable;)Lorg/jsoup/select/Elements;", __args).Handle, JniHandleOwnership.TransferLocalRef);
                return __result;
            } finally {
                JNIEnv.DeleteLocalRef (native_query);
				// Keeps roots reachable until here, so its handle cannot be collected while Java
				// still uses it.
				GC.KeepAlive (roots);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.select']/class[@name='Selector']/method[@name='select' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.jsoup.nodes.Element']]"
        [Register ("select", "(Ljava/lang/String;Lorg/jsoup/nodes/Element;)Lorg/jsoup/select/Elements;", "")]
        public static unsafe global::Org.JsoupLib.Select.Elements Select (string query, global::Org.JsoupLib.Nodes.Element root)
        {
            // Same conversion as the Iterable overload, but with a single root element.
            IntPtr native_query = JNIEnv.NewString (query);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_query);
                __args [1] = new JniArgumentValue ((root == null) ? IntPtr.Zero : ((global::Java.Lang.Object) root).Handle);
                // This signature string selects the Element-root overload on the Java side.
                global::Org.JsoupLib.Select.Elements __result = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (_members.StaticMethods.InvokeObjectMethod ("select.(Ljava/lang/String;Lorg/jsoup/nodes/Element;)Lorg/jsoup/select/Elements;", __args).Handle, JniHandleOwnership.TransferLocalRef);
                return __result;
            } finally {
                JNIEnv.DeleteLocalRef (native_query);
				// Holds root reachable for the whole duration of the Java call.
				GC.KeepAlive (root);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.select']/class[@name='Selector']/method[@name='select' and count(parameter)=2 and parameter[1][@type='org.jsoup.select.Evaluator'] and parameter[2][@type='org.jsoup.nodes.Element']]"
        [Register ("select", "(Lorg/jsoup/select/Evaluator;Lorg/jsoup/nodes/Element;)Lorg/jsoup/select/Elements;", "")]
        public static unsafe global::Org.JsoupLib.Select.Elements Select (global::Org.JsoupLib.Select.Evaluator evaluator, global::Org.JsoupLib.Nodes.Element root)
        {
            // No Java strings are created here, so no try/finally is needed. Each argument is
            // either a peer handle or a null reference.
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue ((evaluator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) evaluator).Handle);
            __args [1] = new JniArgumentValue ((root == null) ? IntPtr.Zero : ((global::Java.Lang.Object) root).Handle);
            global::Org.JsoupLib.Select.Elements __result = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Elements> (_members.StaticMethods.InvokeObjectMethod ("select.(Lorg/jsoup/select/Evaluator;Lorg/jsoup/nodes/Element;)Lorg/jsoup/select/Elements;", __args).Handle, JniHandleOwnership.TransferLocalRef);
			// Runs after the call returns, keeping both peers alive across it; it is skipped if
			// the call throws.
			GC.KeepAlive (evaluator);
			GC.KeepAlive (root);
            return __result;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.select']/class[@name='Selector']/method[@name='selectFirst' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.jsoup.nodes.Element']]"
        [Register ("selectFirst", "(Ljava/lang/String;Lorg/jsoup/nodes/Element;)Lorg/jsoup/nodes/Element;", "")]
        public static unsafe global::Org.JsoupLib.Nodes.Element SelectFirst (string cssQuery, global::Org.JsoupLib.Nodes.Element root)
        {
            // The CSS query string is converted to a Java local reference, released in finally.
            IntPtr native_cssQuery = JNIEnv.NewString (cssQuery);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_cssQuery);
                __args [1] = new JniArgumentValue ((root == null) ? IntPtr.Zero : ((global::Java.Lang.Object) root).Handle);
                // Returns a single element rather than a collection. A null Java result becomes a
                // null managed value through GetObject.
                global::Org.JsoupLib.Nodes.Element __result = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Element> (_members.StaticMethods.InvokeObjectMethod ("selectFirst.(Ljava/lang/String;Lorg/jsoup/nodes/Element;)Lorg/jsoup/nodes/Element;", __args).Handle, JniHandleOwnership.TransferLocalRef);
                return __result;
            } finally {
                JNIEnv.DeleteLocalRef (native_cssQuery);
				// Keeps root alive until the Java lookup has finished.
				GC.KeepAlive (root);
            }
        }

    }
}
