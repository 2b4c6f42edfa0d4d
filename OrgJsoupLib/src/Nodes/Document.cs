/*
 * Binds the Java Document class, a subclass of Element, and its nested OutputSettings class. Each
 * keeps its own peer members, so method lookups go to its own Java class. The nested class is
 * registered as Document$OutputSettings because Java writes nested class names with a dollar sign.
 * Both are built only around existing Java references, through their protected constructors.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Nodes {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Document']"
	[global::Android.Runtime.Register ("org/jsoup/nodes/Document", DoNotGenerateAcw=true)]
	public class Document : global::Org.JsoupLib.Nodes.Element {
		/// <summary>
		/// Hides Element's _members, so that JniPeerMembers, ThresholdClass and ThresholdType
		/// report the Document class for a Document.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/nodes/Document", typeof (Document));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected Document (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.nodes']/class[@name='Document.OutputSettings']"
		[global::Android.Runtime.Register ("org/jsoup/nodes/Document$OutputSettings", DoNotGenerateAcw=true)]
		public class OutputSettings : global::Java.Lang.Object, global::Java.Lang.ICloneable {
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/nodes/Document$OutputSettings", typeof (OutputSettings));

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			protected OutputSettings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}
}
