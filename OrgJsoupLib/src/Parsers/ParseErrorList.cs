/*
 * Wraps a Java ParseErrorList, which extends java.util.ArrayList, and exposes its two static
 * factory methods. Instances come only from those factories or from Java, because the only
 * constructor wraps an existing handle. The list operations themselves come from the ArrayList
 * base binding.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Util;

namespace Org.JsoupLib.Parsers
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.parser']/class[@name='ParseErrorList']"
	[global::Android.Runtime.Register ("org/jsoup/parser/ParseErrorList", DoNotGenerateAcw=true)]
	public class ParseErrorList : global::Java.Util.ArrayList {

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

		protected ParseErrorList (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='ParseErrorList']/method[@name='noTracking' and count(parameter)=0]"
		[Register ("noTracking", "()Lorg/jsoup/parser/ParseErrorList;", "")]
		public unsafe static global::Org.JsoupLib.Parsers.ParseErrorList NoTracking ()
		{
			// Static call with no arguments; the returned local reference is handed over to the
			// new wrapper.
			return global::Java.Lang.Object.GetObject<Org.JsoupLib.Parsers.ParseErrorList> (_members.StaticMethods.InvokeObjectMethod ("noTracking.()Lorg/jsoup/parser/ParseErrorList;", null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='ParseErrorList']/method[@name='tracking' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("tracking", "(I)Lorg/jsoup/parser/ParseErrorList;", "")]
		public unsafe static global::Org.JsoupLib.Parsers.ParseErrorList Tracking (int maxSize)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// maxSize is passed unchanged as the single Java int argument, and the result is
			// wrapped the same way as in NoTracking.
			__args [0] = new JniArgumentValue (maxSize);
			return global::Java.Lang.Object.GetObject<Org.JsoupLib.Parsers.ParseErrorList> (_members.StaticMethods.InvokeObjectMethod ("tracking.(I)Lorg/jsoup/parser/ParseErrorList;", __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// This class has its own peer-members table, separate from ArrayList's, so its static
		/// calls resolve against the ParseErrorList Java class.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/parser/ParseErrorList", typeof (ParseErrorList));
	}
}
