/*
 * Binds the Java Attributes class for use from .NET. It has only a protected handle constructor,
 * so instances arise when the runtime wraps a Java reference, as Element.Attributes does with
 * GetObject. Its JNI lookups run against org/jsoup/nodes/Attributes.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Nodes {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Attributes']"
	[global::Android.Runtime.Register ("org/jsoup/nodes/Attributes", DoNotGenerateAcw=true)]
	public class Attributes : global::Java.Lang.Object, global::Java.Lang.ICloneable {
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/nodes/Attributes", typeof (Attributes));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected Attributes (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
