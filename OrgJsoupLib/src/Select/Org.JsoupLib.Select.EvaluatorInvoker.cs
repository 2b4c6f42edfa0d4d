/*
 * Wraps a Java object of the abstract class org/jsoup/select/Evaluator so that managed code can
 * call its matches method. Each call goes to the Java side through the shared _members table.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Select {

	[global::Android.Runtime.Register ("org/jsoup/select/Evaluator", DoNotGenerateAcw=true)]
	internal class EvaluatorInvoker : Evaluator {

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/select/Evaluator", typeof (EvaluatorInvoker));

		public EvaluatorInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		protected override global::System.Type ThresholdType { get { return _members.ManagedPeerType; } }

		[global::Android.Runtime.Register ("matches", "(Lorg/jsoup/nodes/Element;Lorg/jsoup/nodes/Element;)Z", "GetMatches_Lorg_jsoup_nodes_Element_Lorg_jsoup_nodes_Element_Handler")]
		public override unsafe bool Matches (global::Org.JsoupLib.Nodes.Element p0, global::Org.JsoupLib.Nodes.Element p1)
		{
			var __args = stackalloc JniArgumentValue [2];
			// A null element is sent as IntPtr.Zero, which Java receives as null. A non-null
			// element is sent as the JNI handle of its Java peer.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// The abstract-method invoke lets the Java object's own subclass decide the boolean
			// result.
			var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod ("matches.(Lorg/jsoup/nodes/Element;Lorg/jsoup/nodes/Element;)Z", this, __args);
			// Keeps both arguments reachable until the Java call has returned. Their handles were
			// copied into __args, so collecting either wrapper early could release a handle that
			// Java is still reading.
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
			return __rm;
		}

	}
}
