/*
 * Binds the Java Whitelist class of the org.jsoup.safety package, with no methods of its own. JNI
 * lookups use org/jsoup/safety/Whitelist, and the protected constructor wraps an existing Java
 * reference rather than creating a Java object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Safety {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.safety']/class[@name='Whitelist']"
	[global::Android.Runtime.Register ("org/jsoup/safety/Whitelist", DoNotGenerateAcw=true)]
	public class Whitelist : global::Java.Lang.Object {
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/safety/Whitelist", typeof (Whitelist));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected Whitelist (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
