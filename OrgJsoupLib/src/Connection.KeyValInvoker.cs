/*
 * Wraps a Java object that implements Connection$KeyVal when its class has no managed binding, and
 * forwards each interface member to it through JNI. Each call names the Java method as
 * "name.signature", and _members resolves that name and caches it. The object getters convert the
 * returned local reference into a .NET string or Stream. The setters go through Set, which passes
 * one converted argument, frees it afterwards and wraps the KeyVal that Java returns, so calls can
 * be chained.
 */
#pragma warning disable 1591

using System;
using System.IO;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib {
	[global::Android.Runtime.Register ("org/jsoup/Connection$KeyVal", DoNotGenerateAcw=true)]
	internal class IConnectionKeyValInvoker : global::Java.Lang.Object, IConnectionKeyVal {

		/// <summary>
		/// Lookups are bound to the Java interface, so the abstract calls below dispatch to
		/// whatever class the wrapped object really has.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/Connection$KeyVal", typeof (IConnectionKeyValInvoker));

		public IConnectionKeyValInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		protected override global::System.Type ThresholdType { get { return _members.ManagedPeerType; } }

		public unsafe bool HasInputStream {
			get { return _members.InstanceMethods.InvokeAbstractBooleanMethod ("hasInputStream.()Z", this, null); }
		}

		public unsafe string ContentType ()
		{
			return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("contentType.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Set takes ownership of native_value and deletes that local reference in finally, also
		/// when the Java call throws. For Key("q"), NewString makes the reference,
		/// key.(Ljava/lang/String;)... receives it, and Set then frees it.
		/// </summary>
		unsafe IConnectionKeyVal Set (string __id, IntPtr native_value)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<IConnectionKeyVal> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		public IConnectionKeyVal ContentType (string contentType)
		{
			return Set ("contentType.(Ljava/lang/String;)Lorg/jsoup/Connection$KeyVal;", JNIEnv.NewString (contentType));
		}

		public unsafe Stream InputStream ()
		{
			return global::Android.Runtime.InputStreamInvoker.FromJniHandle (_members.InstanceMethods.InvokeAbstractObjectMethod ("inputStream.()Ljava/io/InputStream;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		public IConnectionKeyVal InputStream (Stream inputStream)
		{
			// The .NET Stream is handed over as a Java InputStream local reference, which Set
			// frees after the call.
			return Set ("inputStream.(Ljava/io/InputStream;)Lorg/jsoup/Connection$KeyVal;", global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (inputStream));
		}

		public unsafe string Key ()
		{
			return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("key.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		public IConnectionKeyVal Key (string key)
		{
			return Set ("key.(Ljava/lang/String;)Lorg/jsoup/Connection$KeyVal;", JNIEnv.NewString (key));
		}

		public unsafe string Value ()
		{
			return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("value.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		public IConnectionKeyVal Value (string _value)
		{
			return Set ("value.(Ljava/lang/String;)Lorg/jsoup/Connection$KeyVal;", JNIEnv.NewString (_value));
		}
	}
}
