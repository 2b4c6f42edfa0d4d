// Stands in for Java.Interop's JniPeerMembers and its method and field tables, JniType, JniObjectReference,
// JniArgumentValue, IJavaPeerable and JavaTypeParameters: each call looks the member up by its
// "name.signature" id (cached) and calls it through JNI.
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using Android.Runtime;

namespace Java.Interop {
	public interface IJavaPeerable {
		JniObjectReference PeerReference { get; }
	}

	[AttributeUsage (AttributeTargets.All)]
	public sealed class JavaTypeParametersAttribute : Attribute {
		/// <summary>
		/// The type parameters are dropped; Java.Interop's attribute keeps them.
		/// </summary>
		public JavaTypeParametersAttribute (string[] typeParameters) { }
	}

	public struct JniObjectReference {
		public IntPtr Handle { get; }
		public JniObjectReference (IntPtr handle) { Handle = handle; }
	}

	[StructLayout (LayoutKind.Explicit, Size = 8)]
	public struct JniArgumentValue {
		[FieldOffset (0)] long j;
		[FieldOffset (0)] IntPtr l;
		[FieldOffset (0)] int i;
		[FieldOffset (0)] ushort c;
		[FieldOffset (0)] byte z;
		/// <summary>
		/// Only these five kinds can be built; Java.Interop's JniArgumentValue also has
		/// constructors for float and double, among others.
		/// </summary>
		public JniArgumentValue (IntPtr value) : this () { l = value; }
		public JniArgumentValue (int value) : this () { i = value; }
		public JniArgumentValue (long value) : this () { j = value; }
		public JniArgumentValue (char value) : this () { c = value; }
		public JniArgumentValue (bool value) : this () { z = value ? (byte) 1 : (byte) 0; }
	}

	public sealed class JniType {
		readonly string name;
		IntPtr cls;
		internal JniType (string name) { this.name = name; }
		public JniObjectReference PeerReference {
			get {
				if (cls == IntPtr.Zero) {
					var local = Jni.FindClass (name);
					cls = Jni.NewGlobalRef (local);
					Jni.DeleteLocalRef (local);
				}
				return new JniObjectReference (cls);
			}
		}
	}

	public class JniPeerMembers {
		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType)
		{
			JniPeerType = new JniType (jniPeerTypeName);
			ManagedPeerType = managedPeerType;
			InstanceMethods = new JniInstanceMethods (this);
			StaticMethods = new JniStaticMethods (this);
			StaticFields = new JniStaticFields (this);
		}

		public JniType JniPeerType { get; }
		public Type ManagedPeerType { get; }
		public JniInstanceMethods InstanceMethods { get; }
		public JniStaticMethods StaticMethods { get; }
		public JniStaticFields StaticFields { get; }

		readonly ConcurrentDictionary<string, IntPtr> ids = new ConcurrentDictionary<string, IntPtr> ();

		// id is "name.signature"; constructors pass the signature alone.
		internal IntPtr Id (string id, bool isStatic, bool field = false)
		{
			if (ids.TryGetValue (id, out var r))
				return r;
			int dot = id.IndexOf ('.');
			string name = dot < 0 ? "<init>" : id.Substring (0, dot), sig = id.Substring (dot + 1);
			var cls = JniPeerType.PeerReference.Handle;
			return ids [id] = field ? Jni.StaticFieldID (cls, name, sig) : Jni.MethodID (cls, name, sig, isStatic);
		}

		public sealed unsafe class JniInstanceMethods {
			readonly JniPeerMembers m;
			internal JniInstanceMethods (JniPeerMembers members) { m = members; }

			long Call (int kind, string id, IJavaPeerable self, JniArgumentValue* args, bool nonvirtual = false)
				=> Jni.Call (kind, self.PeerReference.Handle, nonvirtual ? m.JniPeerType.PeerReference.Handle : IntPtr.Zero, m.Id (id, false), args);

			/// <summary>
			/// The object is fully constructed here on this peer's own class and declaringType is
			/// ignored, leaving FinishCreateInstance nothing to do; Java.Interop instead picks the
			/// class from declaringType and usually only allocates here, running the constructor in
			/// FinishCreateInstance.
			/// </summary>
			public JniObjectReference StartCreateInstance (string constructorSignature, Type declaringType, JniArgumentValue* parameters)
			{
				var cls = m.JniPeerType.PeerReference.Handle;
				var r = ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, JniArgumentValue*, IntPtr>) Jni.Fn (30)) (Jni.Env, cls, m.Id (constructorSignature, false), parameters);
				Jni.Check ();
				return new JniObjectReference (r);
			}

			public void FinishCreateInstance (string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }

			public JniObjectReference InvokeVirtualObjectMethod (string id, IJavaPeerable self, JniArgumentValue* args) => new JniObjectReference ((IntPtr) Call (0, id, self, args));
			public bool InvokeVirtualBooleanMethod (string id, IJavaPeerable self, JniArgumentValue* args) => Call (1, id, self, args) != 0;
			public int InvokeVirtualInt32Method (string id, IJavaPeerable self, JniArgumentValue* args) => (int) Call (5, id, self, args);
			public void InvokeVirtualVoidMethod (string id, IJavaPeerable self, JniArgumentValue* args) => Call (9, id, self, args);
			public JniObjectReference InvokeNonvirtualObjectMethod (string id, IJavaPeerable self, JniArgumentValue* args) => new JniObjectReference ((IntPtr) Call (0, id, self, args, true));
			public bool InvokeNonvirtualBooleanMethod (string id, IJavaPeerable self, JniArgumentValue* args) => Call (1, id, self, args, true) != 0;
			public JniObjectReference InvokeAbstractObjectMethod (string id, IJavaPeerable self, JniArgumentValue* args) => InvokeVirtualObjectMethod (id, self, args);
			public bool InvokeAbstractBooleanMethod (string id, IJavaPeerable self, JniArgumentValue* args) => InvokeVirtualBooleanMethod (id, self, args);
			public int InvokeAbstractInt32Method (string id, IJavaPeerable self, JniArgumentValue* args) => InvokeVirtualInt32Method (id, self, args);
			public char InvokeAbstractCharMethod (string id, IJavaPeerable self, JniArgumentValue* args) => (char) Call (3, id, self, args);
			public void InvokeAbstractVoidMethod (string id, IJavaPeerable self, JniArgumentValue* args) => InvokeVirtualVoidMethod (id, self, args);
		}

		public sealed unsafe class JniStaticMethods {
			readonly JniPeerMembers m;
			internal JniStaticMethods (JniPeerMembers members) { m = members; }

			long Call (int kind, string id, JniArgumentValue* args) => Jni.Call (kind, IntPtr.Zero, m.JniPeerType.PeerReference.Handle, m.Id (id, true), args);

			public JniObjectReference InvokeObjectMethod (string id, JniArgumentValue* args) => new JniObjectReference ((IntPtr) Call (0, id, args));
			public bool InvokeBooleanMethod (string id, JniArgumentValue* args) => Call (1, id, args) != 0;
			public int InvokeInt32Method (string id, JniArgumentValue* args) => (int) Call (5, id, args);
			public void InvokeVoidMethod (string id, JniArgumentValue* args) => Call (9, id, args);
		}

		public sealed unsafe class JniStaticFields {
			readonly JniPeerMembers m;
			internal JniStaticFields (JniPeerMembers members) { m = members; }

			public JniObjectReference GetObjectValue (string id)
			{
				var r = ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, IntPtr>) Jni.Fn (145)) (Jni.Env, m.JniPeerType.PeerReference.Handle, m.Id (id, true, true));
				Jni.Check ();
				return new JniObjectReference (r);
			}
		}
	}
}
