/*
 * Exposes the static methods of the Java class org/jsoup/Jsoup to managed code through JNI, with
 * one wrapper per Java overload. Each wrapper turns managed strings into JNI local references and
 * packs the arguments into a stack-allocated JniArgumentValue array in the order of the Java
 * signature. It then calls the static method through the shared _members table, keyed by a
 * name-plus-signature string, and turns the returned reference into a managed string, wrapper or
 * bool. A finally block deletes each local reference the wrapper created and keeps managed wrapper
 * arguments reachable until the Java call has returned. The only state kept between calls is the
 * static _members table.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Org.JsoupLib {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup']/class[@name='Jsoup']"
	[Register ("org/jsoup/Jsoup", DoNotGenerateAcw=true)]
	public class Jsoup : global::Java.Lang.Object {
		/// <summary>
		/// Raw JNI handle of the Java class, read from the peer type that _members resolves for
		/// org/jsoup/Jsoup.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the interop runtime this class's member table, so lookups made for this wrapper
		/// resolve against org/jsoup/Jsoup and not against the base Java object class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the Java class this wrapper binds. The base class can compare it, and the
		/// managed type in ThresholdType, with the runtime type of an instance.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type recorded in _members for this binding, which is Jsoup itself.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java reference that already exists instead of creating a Java object. The
		/// transfer value says whether this wrapper takes over that reference or leaves it with the
		/// caller.
		/// </summary>
		protected Jsoup (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Single member table for org/jsoup/Jsoup. Every static call below is resolved through it
		/// by its __id string, so the class name here must match the Register attribute.
		/// </summary>
		internal new static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/Jsoup", typeof (Jsoup));


		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/class[@name='Jsoup']/method[@name='clean' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.jsoup.safety.Whitelist']]"
		[Register ("clean", "(Ljava/lang/String;Lorg/jsoup/safety/Whitelist;)Ljava/lang/String;", "")]
		public static unsafe string Clean (string bodyHtml, global::Org.JsoupLib.Safety.Whitelist whitelist)
		{
			// __id is the Java method name, a dot, and its JNI signature. It must match the
			// Register attribute character for character, or the static method lookup cannot find
			// this overload.
			const string __id = "clean.(Ljava/lang/String;Lorg/jsoup/safety/Whitelist;)Ljava/lang/String;";
			// The string becomes a JNI local reference owned by this method. The finally block
			// releases it whether the Java call returns or throws.
			IntPtr native_bodyHtml = global::Android.Runtime.JNIEnv.NewString (bodyHtml);
			try {
				// stackalloc keeps the argument block off the managed heap. Its length and slot
				// order must follow the signature exactly: slot 0 is the HTML text and slot 1 is
				// the whitelist.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_bodyHtml);
				// A null whitelist is passed as IntPtr.Zero, which Java sees as null. Otherwise
				// the wrapper's existing handle is passed without a new reference, so nothing is
				// deleted for it afterwards.
				__args [1] = new JniArgumentValue ((whitelist == null) ? IntPtr.Zero : ((global::Java.Lang.Object) whitelist).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// With TransferLocalRef, GetString takes ownership of the returned local
				// reference, frees it, and hands back a managed string.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only references created in this method are deleted here. The whitelist handle
				// still belongs to its wrapper.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_bodyHtml);
				// Keeps the whitelist wrapper from being collected, and its Java handle released,
				// before the native call above has finished using it.
				GC.KeepAlive (whitelist);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/class[@name='Jsoup']/method[@name='clean' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='org.jsoup.safety.Whitelist']]"
		[Register ("clean", "(Ljava/lang/String;Ljava/lang/String;Lorg/jsoup/safety/Whitelist;)Ljava/lang/String;", "")]
		public static unsafe string Clean (string bodyHtml, string baseUri, global::Org.JsoupLib.Safety.Whitelist whitelist)
		{
			// Same as the two-argument overload, with baseUri inserted as the second Java
			// argument.
			const string __id = "clean.(Ljava/lang/String;Ljava/lang/String;Lorg/jsoup/safety/Whitelist;)Ljava/lang/String;";
			IntPtr native_bodyHtml = global::Android.Runtime.JNIEnv.NewString (bodyHtml);
			// A second local reference is created, and the finally block must delete it alongside
			// native_bodyHtml.
			IntPtr native_baseUri = global::Android.Runtime.JNIEnv.NewString (baseUri);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_bodyHtml);
				__args [1] = new JniArgumentValue (native_baseUri);
				// The whitelist now moves to slot 2. Each slot index must follow the Java
				// parameter order in __id.
				__args [2] = new JniArgumentValue ((whitelist == null) ? IntPtr.Zero : ((global::Java.Lang.Object) whitelist).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_bodyHtml);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_baseUri);
				GC.KeepAlive (whitelist);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/class[@name='Jsoup']/method[@name='clean' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='org.jsoup.safety.Whitelist'] and parameter[4][@type='org.jsoup.nodes.Document.OutputSettings']]"
		[Register ("clean", "(Ljava/lang/String;Ljava/lang/String;Lorg/jsoup/safety/Whitelist;Lorg/jsoup/nodes/Document$OutputSettings;)Ljava/lang/String;", "")]
		public static unsafe string Clean (string bodyHtml, string baseUri, global::Org.JsoupLib.Safety.Whitelist whitelist, global::Org.JsoupLib.Nodes.Document.OutputSettings outputSettings)
		{
			// Document$OutputSettings in the signature is the JNI spelling of the nested Java
			// class that the managed Document.OutputSettings binds.
			const string __id = "clean.(Ljava/lang/String;Ljava/lang/String;Lorg/jsoup/safety/Whitelist;Lorg/jsoup/nodes/Document$OutputSettings;)Ljava/lang/String;";
			IntPtr native_bodyHtml = global::Android.Runtime.JNIEnv.NewString (bodyHtml);
			IntPtr native_baseUri = global::Android.Runtime.JNIEnv.NewString (baseUri);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_bodyHtml);
				__args [1] = new JniArgumentValue (native_baseUri);
				__args [2] = new JniArgumentValue ((whitelist == null) ? IntPtr.Zero : ((global::Java.Lang.Object) whitelist).Handle);
				// Like the whitelist, a null outputSettings becomes a Java null, and a non-null
				// one is passed by its existing handle.
				__args [3] = new JniArgumentValue ((outputSettings == null) ? IntPtr.Zero : ((global::Java.Lang.Object) outputSettings).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_bodyHtml);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_baseUri);
				GC.KeepAlive (whitelist);
				// Both wrapper arguments are kept alive until here, because either handle could
				// otherwise be released while Java still reads it.
				GC.KeepAlive (outputSettings);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/class[@name='Jsoup']/method[@name='connect' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("connect", "(Ljava/lang/String;)Lorg/jsoup/Connection;", "")]
		public static unsafe global::Org.JsoupLib.IConnection Connect (string url)
		{
			// Returns the Java Connection interface, so the result is wrapped as the managed
			// IConnection rather than a concrete class.
			const string __id = "connect.(Ljava/lang/String;)Lorg/jsoup/Connection;";
			IntPtr native_url = global::Android.Runtime.JNIEnv.NewString (url);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_url);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetObject takes ownership of the returned local reference and gives back a
				// managed IConnection peer for it.
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.IConnection> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_url);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/class[@name='Jsoup']/method[@name='isValid' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.jsoup.safety.Whitelist']]"
		[Register ("isValid", "(Ljava/lang/String;Lorg/jsoup/safety/Whitelist;)Z", "")]
		public static unsafe bool IsValid (string bodyHtml, global::Org.JsoupLib.Safety.Whitelist whitelist)
		{
			// The trailing Z in the signature is a Java boolean return, so no result reference has
			// to be converted or freed.
			const string __id = "isValid.(Ljava/lang/String;Lorg/jsoup/safety/Whitelist;)Z";
			IntPtr native_bodyHtml = global::Android.Runtime.JNIEnv.NewString (bodyHtml);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_bodyHtml);
				__args [1] = new JniArgumentValue ((whitelist == null) ? IntPtr.Zero : ((global::Java.Lang.Object) whitelist).Handle);
				// InvokeBooleanMethod returns the primitive directly, and the finally block still
				// runs after this return.
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_bodyHtml);
				GC.KeepAlive (whitelist);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/class[@name='Jsoup']/method[@name='parse' and count(parameter)=2 and parameter[1][@type='java.io.File'] and parameter[2][@type='java.lang.String']]"
		[Register ("parse", "(Ljava/io/File;Ljava/lang/String;)Lorg/jsoup/nodes/Document;", "")]
		public static unsafe global::Org.JsoupLib.Nodes.Document Parse (global::Java.IO.File @in, string charsetName)
		{
			// The File argument is already a Java object, so only charsetName needs a new local
			// reference. The file's handle is passed as it stands and kept alive in the finally
			// block.
			const string __id = "parse.(Ljava/io/File;Ljava/lang/String;)Lorg/jsoup/nodes/Document;";
			IntPtr native_charsetName = global::Android.Runtime.JNIEnv.NewString (charsetName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null file is passed to Java as null.
				__args [0] = new JniArgumentValue ((@in == null) ? IntPtr.Zero : ((global::Java.Lang.Object) @in).Handle);
				__args [1] = new JniArgumentValue (native_charsetName);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Document> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_charsetName);
				GC.KeepAlive (@in);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/class[@name='Jsoup']/method[@name='parse' and count(parameter)=3 and parameter[1][@type='java.io.File'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("parse", "(Ljava/io/File;Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Document;", "")]
		public static unsafe global::Org.JsoupLib.Nodes.Document Parse (global::Java.IO.File @in, string charsetName, string baseUri)
		{
			// Same as the two-argument File overload, with baseUri added as a third string
			// argument that needs its own local reference.
			const string __id = "parse.(Ljava/io/File;Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Document;";
			IntPtr native_charsetName = global::Android.Runtime.JNIEnv.NewString (charsetName);
			IntPtr native_baseUri = global::Android.Runtime.JNIEnv.NewString (baseUri);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((@in == null) ? IntPtr.Zero : ((global::Java.Lang.Object) @in).Handle);
				__args [1] = new JniArgumentValue (native_charsetName);
				__args [2] = new JniArgumentValue (native_baseUri);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Document> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_charsetName);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_baseUri);
				GC.KeepAlive (@in);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/class[@name='Jsoup']/method[@name='parse' and count(parameter)=3 and parameter[1][@type='java.io.InputStream'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("parse", "(Ljava/io/InputStream;Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Document;", "")]
		public static unsafe global::Org.JsoupLib.Nodes.Document Parse (global::System.IO.Stream @in, string charsetName, string baseUri)
		{
			// The signature names java.io.InputStream, while the managed parameter is a
			// System.IO.Stream, so the stream has to be adapted first.
			const string __id = "parse.(Ljava/io/InputStream;Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Document;";
			// InputStreamAdapter gives a Java InputStream local reference over the managed stream.
			// This method owns that reference and deletes it in the finally block together with
			// the two strings.
			var native_in = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (@in);
			IntPtr native_charsetName = global::Android.Runtime.JNIEnv.NewString (charsetName);
			IntPtr native_baseUri = global::Android.Runtime.JNIEnv.NewString (baseUri);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_in);
				__args [1] = new JniArgumentValue (native_charsetName);
				__args [2] = new JniArgumentValue (native_baseUri);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Document> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_in);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_charsetName);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_baseUri);
				// Keeps the managed stream alive, because the Java adapter reads through it during
				// the call.
				GC.KeepAlive (@in);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/class[@name='Jsoup']/method[@name='parse' and count(parameter)=4 and parameter[1][@type='java.io.InputStream'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='org.jsoup.parser.Parser']]"
		[Register ("parse", "(Ljava/io/InputStream;Ljava/lang/String;Ljava/lang/String;Lorg/jsoup/parser/Parser;)Lorg/jsoup/nodes/Document;", "")]
		public static unsafe global::Org.JsoupLib.Nodes.Document Parse (global::System.IO.Stream @in, string charsetName, string baseUri, global::Org.JsoupLib.Parsers.Parser parser)
		{
			// Same as the three-argument stream overload, with an explicit Parser passed as the
			// fourth Java argument.
			const string __id = "parse.(Ljava/io/InputStream;Ljava/lang/String;Ljava/lang/String;Lorg/jsoup/parser/Parser;)Lorg/jsoup/nodes/Document;";
			var native_in = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (@in);
			IntPtr native_charsetName = global::Android.Runtime.JNIEnv.NewString (charsetName);
			IntPtr native_baseUri = global::Android.Runtime.JNIEnv.NewString (baseUri);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_in);
				__args [1] = new JniArgumentValue (native_charsetName);
				__args [2] = new JniArgumentValue (native_baseUri);
				// A null parser becomes a Java null. Otherwise the parser wrapper's own handle is
				// passed and kept alive until the call ends.
				__args [3] = new JniArgumentValue ((parser == null) ? IntPtr.Zero : ((global::Java.Lang.Object) parser).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Document> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_in);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_charsetName);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_baseUri);
				GC.KeepAlive (@in);
				GC.KeepAlive (parser);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/class[@name='Jsoup']/method[@name='parse' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("parse", "(Ljava/lang/String;)Lorg/jsoup/nodes/Document;", "")]
		public static unsafe global::Org.JsoupLib.Nodes.Document Parse (string html)
		{
			// The simplest overload: one string argument, one local reference to free, and a
			// Document wrapper returned.
			const string __id = "parse.(Ljava/lang/String;)Lorg/jsoup/nodes/Document;";
			IntPtr native_html = global::Android.Runtime.JNIEnv.NewString (html);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_html);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The returned Document reference is taken over by the managed wrapper through
				// TransferLocalRef, so it is not deleted here.
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Document> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_html);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/class[@name='Jsoup']/method[@name='parse' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("parse", "(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Document;", "")]
		public static unsafe global::Org.JsoupLib.Nodes.Document Parse (string html, string baseUri)
		{
			// Adds baseUri as a second string. Both local references are released in the finally
			// block.
			const string __id = "parse.(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Document;";
			IntPtr native_html = global::Android.Runtime.JNIEnv.NewString (html);
			IntPtr native_baseUri = global::Android.Runtime.JNIEnv.NewString (baseUri);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_html);
				__args [1] = new JniArgumentValue (native_baseUri);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Document> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_html);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_baseUri);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/class[@name='Jsoup']/method[@name='parse' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='org.jsoup.parser.Parser']]"
		[Register ("parse", "(Ljava/lang/String;Ljava/lang/String;Lorg/jsoup/parser/Parser;)Lorg/jsoup/nodes/Document;", "")]
		public static unsafe global::Org.JsoupLib.Nodes.Document Parse (string html, string baseUri, global::Org.JsoupLib.Parsers.Parser parser)
		{
			// Two strings plus an optional Parser in the third slot, which combines the string
			// handling and the null mapping used above.
			const string __id = "parse.(Ljava/lang/String;Ljava/lang/String;Lorg/jsoup/parser/Parser;)Lorg/jsoup/nodes/Document;";
			IntPtr native_html = global::Android.Runtime.JNIEnv.NewString (html);
			IntPtr native_baseUri = global::Android.Runtime.JNIEnv.NewString (baseUri);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_html);
				__args [1] = new JniArgumentValue (native_baseUri);
				__args [2] = new JniArgumentValue ((parser == null) ? IntPtr.Zero : ((global::Java.Lang.Object) parser).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Document> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_html);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_baseUri);
				GC.KeepAlive (parser);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/class[@name='Jsoup']/method[@name='parse' and count(parameter)=2 and parameter[1][@type='java.net.URL'] and parameter[2][@type='int']]"
		[Register ("parse", "(Ljava/net/URL;I)Lorg/jsoup/nodes/Document;", "")]
		public static unsafe global::Org.JsoupLib.Nodes.Document Parse (global::Java.Net.URL url, int timeoutMillis)
		{
			// No strings are converted here, so the finally block only keeps the URL wrapper alive
			// and deletes nothing.
			const string __id = "parse.(Ljava/net/URL;I)Lorg/jsoup/nodes/Document;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((url == null) ? IntPtr.Zero : ((global::Java.Lang.Object) url).Handle);
				__args [1] = new JniArgumentValue (timeoutMillis);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Document> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (url);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/class[@name='Jsoup']/method[@name='parseBodyFragment' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("parseBodyFragment", "(Ljava/lang/String;)Lorg/jsoup/nodes/Document;", "")]
		public static unsafe global::Org.JsoupLib.Nodes.Document ParseBodyFragment (string bodyHtml)
		{
			// Same calling pattern as Parse(string), but bound to the Java method
			// parseBodyFragment.
			const string __id = "parseBodyFragment.(Ljava/lang/String;)Lorg/jsoup/nodes/Document;";
			IntPtr native_bodyHtml = global::Android.Runtime.JNIEnv.NewString (bodyHtml);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_bodyHtml);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Document> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_bodyHtml);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/class[@name='Jsoup']/method[@name='parseBodyFragment' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("parseBodyFragment", "(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Document;", "")]
		public static unsafe global::Org.JsoupLib.Nodes.Document ParseBodyFragment (string bodyHtml, string baseUri)
		{
			// Two-string form of parseBodyFragment. Both local references are released in the
			// finally block.
			const string __id = "parseBodyFragment.(Ljava/lang/String;Ljava/lang/String;)Lorg/jsoup/nodes/Document;";
			IntPtr native_bodyHtml = global::Android.Runtime.JNIEnv.NewString (bodyHtml);
			IntPtr native_baseUri = global::Android.Runtime.JNIEnv.NewString (baseUri);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_bodyHtml);
				__args [1] = new JniArgumentValue (native_baseUri);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Nodes.Document> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_bodyHtml);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_baseUri);
			}
		}
	}
}
#pragma warning restore 1591
