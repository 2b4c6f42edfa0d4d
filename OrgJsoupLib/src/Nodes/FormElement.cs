/*
 * Wraps jsoup's Java FormElement, an Element subclass, in both directions. Managed calls to
 * AddElement, Elements, FormData and Submit are forwarded to the Java object by virtual JNI
 * invocation. The static n_* callbacks let Java call those methods on a managed subclass that
 * overrides them. Each Register attribute names a Get*Handler method as its third argument, and
 * that method builds the callback delegate once, caches it in a static cb_ field and returns it.
 * Construction from .NET creates the Java object and binds it to this wrapper before the Java
 * constructor runs.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Nodes
{
	[Register("org/jsoup/nodes/FormElement", DoNotGenerateAcw=true)]
	public class FormElement : Element
	{
		internal static readonly JniPeerMembers _members = new XAPeerMembers("org/jsoup/nodes/FormElement", typeof(FormElement));

		/// <summary>
		/// Cached callback delegates, one per overridable method, created lazily by the matching
		/// Get*Handler and held in static fields so they stay reachable.
		/// </summary>
		static Delegate cb_addElement_Lorg_jsoup_nodes_Element_;
		static Delegate cb_elements;
		static Delegate cb_formData;
		static Delegate cb_submit;

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected FormElement(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		[Register(".ctor", "(Lorg/jsoup/parser/Tag;Ljava/lang/String;Lorg/jsoup/nodes/Attributes;)V", "")]
		public unsafe FormElement(Org.JsoupLib.Parsers.Tag tag, string baseUri, Attributes attributes) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Lorg/jsoup/parser/Tag;Ljava/lang/String;Lorg/jsoup/nodes/Attributes;)V";

			// A nonzero handle means a Java object is already bound to this wrapper, so no second
			// one is created.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_baseUri = JNIEnv.NewString(baseUri);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue[3];
				__args[0] = new JniArgumentValue(tag == null ? IntPtr.Zero : tag.Handle);
				__args[1] = new JniArgumentValue(native_baseUri);
				__args[2] = new JniArgumentValue(attributes == null ? IntPtr.Zero : attributes.Handle);
				// Creation starts for GetType(), so a managed subclass gets its own Java type; the
				// handle is set before FinishCreateInstance runs the Java constructor, so
				// callbacks made during that constructor can reach this wrapper.
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), __args);
				SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance(__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef(native_baseUri);
				// Keeps tag and attributes alive until Java has finished using their handles.
				GC.KeepAlive(tag);
				GC.KeepAlive(attributes);
			}
		}

		static Delegate GetAddElement_Lorg_jsoup_nodes_Element_Handler()
		{
			if (cb_addElement_Lorg_jsoup_nodes_Element_ == null)
				cb_addElement_Lorg_jsoup_nodes_Element_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr>(n_AddElement_Lorg_jsoup_nodes_Element_));
			return cb_addElement_Lorg_jsoup_nodes_Element_;
		}

		static IntPtr n_AddElement_Lorg_jsoup_nodes_Element_(IntPtr jnienv, IntPtr native__this, IntPtr native_element)
		{
			// Java owns jnienv and the incoming references, so they are wrapped with DoNotTransfer
			// and not released here; the call goes through virtual AddElement so a managed
			// override runs.
			FormElement __this = global::Java.Lang.Object.GetObject<FormElement>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Element element = global::Java.Lang.Object.GetObject<Element>(native_element, JniHandleOwnership.DoNotTransfer);
			// Hands Java a new local reference to the result, since the managed wrapper keeps its
			// own.
			return JNIEnv.ToLocalJniHandle(__this.AddElement(element));
		}

		[Register("addElement", "(Lorg/jsoup/nodes/Element;)Lorg/jsoup/nodes/FormElement;", "GetAddElement_Lorg_jsoup_nodes_Element_Handler")]
		public virtual unsafe FormElement AddElement(Element element)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue[1];
				__args[0] = new JniArgumentValue(element == null ? IntPtr.Zero : element.Handle);
				// A null element reaches Java as a null reference; the returned FormElement
				// wrapper takes over the result's local reference.
				JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("addElement.(Lorg/jsoup/nodes/Element;)Lorg/jsoup/nodes/FormElement;", this, __args);
				return global::Java.Lang.Object.GetObject<FormElement>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive(element);
			}
		}

		static Delegate GetElementsHandler()
		{
			if (cb_elements == null)
				cb_elements = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_Elements));
			return cb_elements;
		}

		static IntPtr n_Elements(IntPtr jnienv, IntPtr native__this)
		{
			FormElement __this = global::Java.Lang.Object.GetObject<FormElement>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(__this.Elements());
		}

		[Register("elements", "()Lorg/jsoup/select/Elements;", "GetElementsHandler")]
		public virtual unsafe Org.JsoupLib.Select.Elements Elements()
		{
			return global::Java.Lang.Object.GetObject<Org.JsoupLib.Select.Elements>(_members.InstanceMethods.InvokeVirtualObjectMethod("elements.()Lorg/jsoup/select/Elements;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate GetFormDataHandler()
		{
			if (cb_formData == null)
				cb_formData = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_FormData));
			return cb_formData;
		}

		static IntPtr n_FormData(IntPtr jnienv, IntPtr native__this)
		{
			FormElement __this = global::Java.Lang.Object.GetObject<FormElement>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed list into a Java List local reference for the Java caller.
			return JavaList<IConnectionKeyVal>.ToLocalJniHandle(__this.FormData());
		}

		[Register("formData", "()Ljava/util/List;", "GetFormDataHandler")]
		public virtual unsafe System.Collections.Generic.IList<IConnectionKeyVal> FormData()
		{
			// FromJniHandle wraps the returned Java List as an IList whose items are seen as
			// IConnectionKeyVal.
			return JavaList<IConnectionKeyVal>.FromJniHandle(_members.InstanceMethods.InvokeVirtualObjectMethod("formData.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate GetSubmitHandler()
		{
			if (cb_submit == null)
				cb_submit = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_Submit));
			return cb_submit;
		}

		static IntPtr n_Submit(IntPtr jnienv, IntPtr native__this)
		{
			FormElement __this = global::Java.Lang.Object.GetObject<FormElement>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(__this.Submit());
		}

		[Register("submit", "()Lorg/jsoup/Connection;", "GetSubmitHandler")]
		public virtual unsafe IConnection Submit()
		{
			// Wraps the returned Java Connection object in the IConnection interface wrapper.
			return global::Java.Lang.Object.GetObject<IConnection>(_members.InstanceMethods.InvokeVirtualObjectMethod("submit.()Lorg/jsoup/Connection;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
	}
}
