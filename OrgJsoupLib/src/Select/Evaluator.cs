/*
 * Binds the abstract Java Evaluator class, whose one member, Matches, takes two Elements and
 * returns a bool. Subclasses must override Matches. The Register attribute ties it to
 * matches(Element, Element) returning boolean, and its third argument names the connector the
 * runtime uses to route Java calls of matches to a managed override. Wrappers are made around
 * existing references through the protected constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Select {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.select']/class[@name='Evaluator']"
	[global::Android.Runtime.Register ("org/jsoup/select/Evaluator", DoNotGenerateAcw=true)]
	public abstract class Evaluator : global::Java.Lang.Object {
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/select/Evaluator", typeof (Evaluator));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected Evaluator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.select']/class[@name='Evaluator']/method[@name='matches' and count(parameter)=2 and parameter[1][@type='org.jsoup.nodes.Element'] and parameter[2][@type='org.jsoup.nodes.Element']]"
		[Register ("matches", "(Lorg/jsoup/nodes/Element;Lorg/jsoup/nodes/Element;)Z", "GetMatches_Lorg_jsoup_nodes_Element_Lorg_jsoup_nodes_Element_Handler")]
		public abstract bool Matches (global::Org.JsoupLib.Nodes.Element p0, global::Org.JsoupLib.Nodes.Element p1);
	}
}
