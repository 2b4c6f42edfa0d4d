/*
 * Wraps the Java class org.jsoup.safety.Cleaner so managed code can construct it from a Whitelist
 * and call its clean, isValid and isValidBodyHtml methods over JNI. Each public method packs its
 * arguments into a JNI argument array and calls the Java method through the shared _members table,
 * using the id string as the method's name and signature. Each static n_ method runs the other
 * way: Java calls it, and it forwards to the managed virtual method so that managed subclass
 * overrides run. The Get…Handler methods named in the Register attributes build those callback
 * delegates once and cache them.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Safety
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.safety']/class[@name='Cleaner']"
	[global::Android.Runtime.Register ("org/jsoup/safety/Cleaner", DoNotGenerateAcw=true)]
	public class Cleaner : global::Java.Lang.Object {


		/// <summary>
		/// The JNI class handle, taken from the peer type that _members resolves for the Java class
		/// name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}


		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer decides whether this wrapper takes ownership of
		/// the reference.
		/// </summary>
		protected Cleaner (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Shared by every instance, binding the Java class to this managed type; all method
		/// lookups below go through it by id string.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/safety/Cleaner", typeof (Org.JsoupLib.Safety.Cleaner));


		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.jsoup.safety']/class[@name='Cleaner']/constructor[@name='Cleaner' and count(parameter)=1 and parameter[1][@type='org.jsoup.safety.Whitelist']]"
		[global::Android.Runtime.Register (".ctor", "(Lorg/jsoup/safety/Whitelist;)V", "")]
		public unsafe Cleaner (Org.JsoupLib.Safety.Whitelist? whitelist) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java peer already exists for this object, so a second one
			// must not be created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "(Lorg/jsoup/safety/Whitelist;)V";
			var __args = stackalloc JniArgumentValue [1];
			// A null whitelist is passed to Java as a null reference.
			__args [0] = new JniArgumentValue ((whitelist == null) ? IntPtr.Zero : ((global::Java.Lang.Object) whitelist).Handle);
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
			// The wrapper takes ownership of the new local reference; this happens between Start
			// and Finish so the handle is set before creation completes.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			// Keeps the whitelist wrapper and its handle alive until the JNI call that used the
			// handle has returned.
			GC.KeepAlive (whitelist);
		}


		static Delegate? cb_clean_Lorg_jsoup_nodes_Document_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the callback delegate on first request and reuses it afterwards, so it is created
		/// only once.
		/// </summary>
		static Delegate GetClean_Lorg_jsoup_nodes_Document_Handler ()
		{
			if (cb_clean_Lorg_jsoup_nodes_Document_ == null)
				cb_clean_Lorg_jsoup_nodes_Document_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Clean_Lorg_jsoup_nodes_Document_);
			return cb_clean_Lorg_jsoup_nodes_Document_;
		}

		static IntPtr n_Clean_Lorg_jsoup_nodes_Document_ (IntPtr jnienv, IntPtr native__this, IntPtr native_dirtyDocument)
		{
			// DoNotTransfer is used because the caller on the Java side still owns these
			// references.
			var __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Safety.Cleaner> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var dirtyDocument = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Document> (native_dirtyDocument, JniHandleOwnership.DoNotTransfer)!;
			// Clean is virtual, so a managed subclass override runs here.
			var __ret = __this.Clean (dirtyDocument);
			// Returns a fresh local reference for Java to receive.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.safety']/class[@name='Cleaner']/method[@name='clean' and count(parameter)=1 and parameter[1][@type='org.jsoup.nodes.Document']]"
		[global::Android.Runtime.Register ("clean", "(Lorg/jsoup/nodes/Document;)Lorg/jsoup/nodes/Document;", "GetClean_Lorg_jsoup_nodes_Document_Handler")]
		public virtual unsafe Org.JsoupLib.Nodes.Document? Clean (Org.JsoupLib.Nodes.Document? dirtyDocument)
		{
			// The text after the dot must match the Java signature exactly, or the method lookup
			// fails.
			const string __id = "clean.(Lorg/jsoup/nodes/Document;)Lorg/jsoup/nodes/Document;";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((dirtyDocument == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dirtyDocument).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// TransferLocalRef makes the returned wrapper own the local reference that the call
			// produced.
			var __ret = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Document> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive (dirtyDocument);
			return __ret;
		}

		static Delegate? cb_isValid_Lorg_jsoup_nodes_Document_;
#pragma warning disable 0169
		static Delegate GetIsValid_Lorg_jsoup_nodes_Document_Handler ()
		{
			if (cb_isValid_Lorg_jsoup_nodes_Document_ == null)
				cb_isValid_Lorg_jsoup_nodes_Document_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_IsValid_Lorg_jsoup_nodes_Document_);
			return cb_isValid_Lorg_jsoup_nodes_Document_;
		}

		/// <summary>
		/// Same path as the clean callback, but the bool result goes back to Java as is, with no
		/// handle conversion.
		/// </summary>
		static bool n_IsValid_Lorg_jsoup_nodes_Document_ (IntPtr jnienv, IntPtr native__this, IntPtr native_dirtyDocument)
		{
			var __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Safety.Cleaner> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var dirtyDocument = global::Java.Lang.Object.GetObject<Org.JsoupLib.Nodes.Document> (native_dirtyDocument, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.IsValid (dirtyDocument);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.safety']/class[@name='Cleaner']/method[@name='isValid' and count(parameter)=1 and parameter[1][@type='org.jsoup.nodes.Document']]"
		[global::Android.Runtime.Register ("isValid", "(Lorg/jsoup/nodes/Document;)Z", "GetIsValid_Lorg_jsoup_nodes_Document_Handler")]
		public virtual unsafe bool IsValid (Org.JsoupLib.Nodes.Document? dirtyDocument)
		{
			const string __id = "isValid.(Lorg/jsoup/nodes/Document;)Z";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((dirtyDocument == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dirtyDocument).Handle);
			// The virtual invoke honours Java-side overrides of isValid.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			GC.KeepAlive (dirtyDocument);
			return __rm;
		}

		static Delegate? cb_isValidBodyHtml_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetIsValidBodyHtml_Ljava_lang_String_Handler ()
		{
			if (cb_isValidBodyHtml_Ljava_lang_String_ == null)
				cb_isValidBodyHtml_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_IsValidBodyHtml_Ljava_lang_String_);
			return cb_isValidBodyHtml_Ljava_lang_String_;
		}

		static bool n_IsValidBodyHtml_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_bodyHtml)
		{
			var __this = global::Java.Lang.Object.GetObject<Org.JsoupLib.Safety.Cleaner> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java string into a .NET string without taking ownership of the reference.
			string bodyHtml = JNIEnv.GetString (native_bodyHtml, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.IsValidBodyHtml (bodyHtml);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.safety']/class[@name='Cleaner']/method[@name='isValidBodyHtml' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("isValidBodyHtml", "(Ljava/lang/String;)Z", "GetIsValidBodyHtml_Ljava_lang_String_Handler")]
		public virtual unsafe bool IsValidBodyHtml (string? bodyHtml)
		{
			// Creates a Java local reference that must be released after the call.
			var native_bodyHtml = JNIEnv.NewString (bodyHtml);
			const string __id = "isValidBodyHtml.(Ljava/lang/String;)Z";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_bodyHtml);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Runs even if the call throws, so the local reference is always released.
				JNIEnv.DeleteLocalRef (native_bodyHtml);
			}
		}

	}
}
