/*
 * Wraps the Java class org/jsoup/select/QueryParser so that a query string can be turned into an
 * Evaluator. Parse copies the string into Java, calls the static parse method and wraps the object
 * it returns. The resulting Evaluator can then be checked against pairs of elements through
 * Matches.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Select {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.select']/class[@name='QueryParser']"
	[global::Android.Runtime.Register ("org/jsoup/select/QueryParser", DoNotGenerateAcw=true)]
	public class QueryParser : global::Java.Lang.Object {
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}


		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/select/QueryParser", typeof (QueryParser));

		protected QueryParser (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register ("parse", "(Ljava/lang/String;)Lorg/jsoup/select/Evaluator;", "")]
		public static unsafe global::Org.JsoupLib.Select.Evaluator Parse (string query)
		{
			const string __id = "parse.(Ljava/lang/String;)Lorg/jsoup/select/Evaluator;";
			// The Java string is a local reference owned here. The finally block deletes it
			// whether parse returns or throws, for example on a query Java cannot parse.
			var native_query = JNIEnv.NewString (query);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_query);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef hands the returned Evaluator's local reference to the managed
				// wrapper.
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.Evaluator> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_query);
			}
		}

	}
}
