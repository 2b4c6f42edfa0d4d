/*
 * Forwards the members of Connection$Response to a Java object whose class has no managed binding,
 * by method name and signature through JNI. String results pass through GetString, which converts
 * the returned reference and frees it. Object results are wrapped with GetObject, so BufferUp and
 * Charset(string) hand back a response for further chained calls, and Parse hands back the parsed
 * Document.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;
using Org.JsoupLib.Nodes;

namespace Org.JsoupLib {
	[global::Android.Runtime.Register ("org/jsoup/Connection$Response", DoNotGenerateAcw=true)]
	internal class IConnectionResponseInvoker : global::Java.Lang.Object, IConnectionResponse {

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/Connection$Response", typeof (IConnectionResponseInvoker));

		public IConnectionResponseInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		protected override global::System.Type ThresholdType { get { return _members.ManagedPeerType; } }

		/// <summary>
		/// __id is the method name, a dot and a JNI signature that takes no arguments and returns
		/// String, as in "body.()Ljava/lang/String;".
		/// </summary>
		unsafe string GetString (string __id)
		{
			return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		public string Body () => GetString ("body.()Ljava/lang/String;");

		public unsafe byte[] BodyAsBytes ()
		{
			// GetArray with typeof(byte) turns the returned Java byte[] ("[B" in the signature)
			// into a managed byte array, and TransferLocalRef releases the local reference.
			return (byte[]) JNIEnv.GetArray (_members.InstanceMethods.InvokeAbstractObjectMethod ("bodyAsBytes.()[B", this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		public unsafe global::Java.IO.BufferedInputStream BodyStream ()
		{
			return global::Java.Lang.Object.GetObject<global::Java.IO.BufferedInputStream> (_members.InstanceMethods.InvokeAbstractObjectMethod ("bodyStream.()Ljava/io/BufferedInputStream;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		public unsafe IConnectionResponse BufferUp ()
		{
			return global::Java.Lang.Object.GetObject<IConnectionResponse> (_members.InstanceMethods.InvokeAbstractObjectMethod ("bufferUp.()Lorg/jsoup/Connection$Response;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		public string Charset () => GetString ("charset.()Ljava/lang/String;");

		public unsafe IConnectionResponse Charset (string charset)
		{
			// The Java string made here is a local reference; the finally block deletes it once
			// charset has returned or thrown.
			IntPtr native_charset = JNIEnv.NewString (charset);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_charset);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("charset.(Ljava/lang/String;)Lorg/jsoup/Connection$Response;", this, __args);
				return global::Java.Lang.Object.GetObject<IConnectionResponse> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_charset);
			}
		}

		public string ContentType () => GetString ("contentType.()Ljava/lang/String;");

		public unsafe Document Parse ()
		{
			return global::Java.Lang.Object.GetObject<Document> (_members.InstanceMethods.InvokeAbstractObjectMethod ("parse.()Lorg/jsoup/nodes/Document;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		public unsafe int StatusCode ()
		{
			// The int comes back as a value, so unlike the other getters there is no reference to
			// free.
			return _members.InstanceMethods.InvokeAbstractInt32Method ("statusCode.()I", this, null);
		}

		public string StatusMessage () => GetString ("statusMessage.()Ljava/lang/String;");
	}
}
