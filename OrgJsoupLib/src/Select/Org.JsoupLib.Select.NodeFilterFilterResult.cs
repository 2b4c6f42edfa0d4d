/*
 * Exposes the Java enum org/jsoup/select/NodeFilter$FilterResult to managed code. Each constant
 * property reads the Java static field of the same name through _members, so every read does a JNI
 * static field lookup and wraps the local reference it gets back. ValueOf and Values call the
 * enum's static valueOf and values methods. The constructor is internal, so outside code gets
 * instances only from these members.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Select {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.select']/class[@name='NodeFilter.FilterResult']"
	[global::Android.Runtime.Register ("org/jsoup/select/NodeFilter$FilterResult", DoNotGenerateAcw=true)]
	public sealed class NodeFilterFilterResult : global::Java.Lang.Enum {


		/// <summary>
		/// The ID string joins the field name with its JNI type signature, which is the form that
		/// StaticFields.GetObjectValue resolves.
		/// </summary>
		[global::Android.Runtime.Register ("CONTINUE")]
		public static global::Org.JsoupLib.Select.NodeFilterFilterResult Continue {
			get {
				const string __id = "CONTINUE.Lorg/jsoup/select/NodeFilter$FilterResult;";
				var __rm = _members.StaticFields.GetObjectValue (__id);
				// GetObjectValue hands back a local reference, and TransferLocalRef gives its
				// ownership to the wrapper so the reference is not leaked.
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.NodeFilterFilterResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("REMOVE")]
		public static global::Org.JsoupLib.Select.NodeFilterFilterResult Remove {
			get {
				const string __id = "REMOVE.Lorg/jsoup/select/NodeFilter$FilterResult;";
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.NodeFilterFilterResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("SKIP_CHILDREN")]
		public static global::Org.JsoupLib.Select.NodeFilterFilterResult SkipChildren {
			get {
				const string __id = "SKIP_CHILDREN.Lorg/jsoup/select/NodeFilter$FilterResult;";
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.NodeFilterFilterResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("SKIP_ENTIRELY")]
		public static global::Org.JsoupLib.Select.NodeFilterFilterResult SkipEntirely {
			get {
				const string __id = "SKIP_ENTIRELY.Lorg/jsoup/select/NodeFilter$FilterResult;";
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.NodeFilterFilterResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("STOP")]
		public static global::Org.JsoupLib.Select.NodeFilterFilterResult Stop {
			get {
				const string __id = "STOP.Lorg/jsoup/select/NodeFilter$FilterResult;";
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.NodeFilterFilterResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Handle of this enum's Java class, read from _members on each access. It hides the
		/// inherited class_ref so that lookups use FilterResult's class.
		/// </summary>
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
		/// Declared below the properties, but as a static readonly field it is set during type
		/// initialization, before any of those properties can run.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/select/NodeFilter$FilterResult", typeof (NodeFilterFilterResult));

		/// <summary>
		/// Wraps an existing Java reference. Being internal, it cannot be used to create new
		/// constants from outside this assembly.
		/// </summary>
		internal NodeFilterFilterResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lorg/jsoup/select/NodeFilter$FilterResult;", "")]
		public static unsafe global::Org.JsoupLib.Select.NodeFilterFilterResult ValueOf (string name)
		{
			// Copies the managed string into a new Java string held as a local reference. The
			// finally block deletes that reference whether valueOf returns or throws, for example
			// on a name that matches no constant.
			var native_name = JNIEnv.NewString (name);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lorg/jsoup/select/NodeFilter$FilterResult;", __args);
				return global::Java.Lang.Object.GetObject<global::Org.JsoupLib.Select.NodeFilterFilterResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		[global::Android.Runtime.Register ("values", "()[Lorg/jsoup/select/NodeFilter$FilterResult;", "")]
		public static unsafe global::Org.JsoupLib.Select.NodeFilterFilterResult[] Values ()
		{
			const string __id = "values.()[Lorg/jsoup/select/NodeFilter$FilterResult;";
			// values takes no arguments, so null is passed in place of the argument pointer.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// GetArray converts the returned Java array into a managed array of wrappers and takes
			// over the array's local reference.
			return (global::Org.JsoupLib.Select.NodeFilterFilterResult[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Org.JsoupLib.Select.NodeFilterFilterResult));
		}
	}
}
