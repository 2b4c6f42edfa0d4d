/*
 * Gives managed code read access to a Java ParseError's message and position, and lets a managed
 * subclass supply both back to Java by overriding the properties. Each property pairs a getter,
 * which calls Java through _members, with a cached callback that Java invokes to read the managed
 * override.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Parsers
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.parser']/class[@name='ParseError']"
	[Register ("org/jsoup/parser/ParseError", DoNotGenerateAcw=true)]
	public class ParseError : global::Java.Lang.Object {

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

		/// <summary>
		/// The only constructor, and it is protected: a ParseError is never created from managed
		/// code, only wrapped around a reference handed over from Java.
		/// </summary>
		protected ParseError (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate cb_getErrorMessage;
#pragma warning disable 0169
		static Delegate GetGetErrorMessageHandler ()
		{
			if (cb_getErrorMessage == null)
				cb_getErrorMessage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetErrorMessage);
			return cb_getErrorMessage;
		}

		static IntPtr n_GetErrorMessage (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Parsers.ParseError __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.ParseError> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed string becomes a new Java string local reference, returned to Java as
			// the method's result.
			return JNIEnv.NewString (__this.ErrorMessage);
		}
#pragma warning restore 0169

		public virtual unsafe string ErrorMessage {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='ParseError']/method[@name='getErrorMessage' and count(parameter)=0]"
			[Register ("getErrorMessage", "()Ljava/lang/String;", "GetGetErrorMessageHandler")]
			get {
				// Java's string is copied into a managed string, and TransferLocalRef releases the
				// returned reference once it has been read.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getErrorMessage.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getPosition;
#pragma warning disable 0169
		static Delegate GetGetPositionHandler ()
		{
			if (cb_getPosition == null)
				cb_getPosition = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetPosition);
			return cb_getPosition;
		}

		static int n_GetPosition (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.JsoupLib.Parsers.ParseError __this = global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Parsers.ParseError> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// An int crosses JNI by value, so no reference handling is needed in either direction.
			return __this.Position;
		}
#pragma warning restore 0169

		public virtual unsafe int Position {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='ParseError']/method[@name='getPosition' and count(parameter)=0]"
			[Register ("getPosition", "()I", "GetGetPositionHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getPosition.()I", this, null);
			}
		}

		/// <summary>
		/// Peer-members table for the Java class; both getters resolve getErrorMessage and
		/// getPosition through it.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/parser/ParseError", typeof (ParseError));
	}
}
