/*
 * Binds the Java Parser class so its objects can cross into .NET. It adds no methods, keeps peer
 * members for org/jsoup/parser/Parser, and its protected constructor wraps a Java reference the
 * runtime already holds.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Parsers {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.parser']/class[@name='Parser']"
	[global::Android.Runtime.Register ("org/jsoup/parser/Parser", DoNotGenerateAcw=true)]
	public class Parser : global::Java.Lang.Object {
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/parser/Parser", typeof (Parser));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected Parser (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
