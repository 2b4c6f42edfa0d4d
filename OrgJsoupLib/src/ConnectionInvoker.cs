/*
 * Gives a Java Connection object of an unbound class a managed face: the wrapper only carries the
 * handle and the peer members for org/jsoup/Connection, since IConnection declares no members to
 * forward.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib {
	[global::Android.Runtime.Register ("org/jsoup/Connection", DoNotGenerateAcw=true)]
	internal class IConnectionInvoker : global::Java.Lang.Object, IConnection {

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/Connection", typeof (IConnectionInvoker));

		public IConnectionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		protected override global::System.Type ThresholdType { get { return _members.ManagedPeerType; } }
	}
}
