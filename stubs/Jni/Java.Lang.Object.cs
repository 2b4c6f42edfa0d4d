// Stands in for Mono.Android's Java.Lang.Object: the managed peer of a Java object (a JNI global reference),
// GetObject wrapping Java objects in the C# type that carries their class's [Register] name, and C# objects
// implementing Java interfaces exposed to Java as a java.lang.reflect.Proxy that calls them back; Equals,
// GetHashCode and ToString are the Java object's, and one Java object has one live peer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang {
	[Register ("java/lang/Object", DoNotGenerateAcw = true)]
	public class Object : IJavaObject, IJavaPeerable {
		static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Object", typeof (Object));
		GCHandle self;

		// A C# object implementing Java interfaces ([Register]ed): its Java peer is a Proxy forwarding to it.
		public Object ()
		{
			self = GCHandle.Alloc (this);
			var names = GetType ().GetInterfaces ().Select (i => i.GetCustomAttribute<RegisterAttribute> ()?.Name).Where (n => n != null).ToArray ();
			SetHandle (Jni.NewProxy (names, (long) GCHandle.ToIntPtr (self)), JniHandleOwnership.TransferLocalRef);
		}

		public Object (IntPtr handle, JniHandleOwnership transfer) => SetHandle (handle, transfer);

		public IntPtr Handle { get; private set; }
		public JniObjectReference PeerReference => new JniObjectReference (Handle);
		public virtual JniPeerMembers JniPeerMembers => _members;
		protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;
		protected virtual Type ThresholdType => _members.ManagedPeerType;

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			Handle = Own (value, transfer);
			int key = IdentityHash (Handle);
			lock (peers) {
				if (!peers.TryGetValue (key, out var list))
					peers [key] = list = new List<WeakReference<Object>> ();
				list.Add (new WeakReference<Object> (this));
			}
		}

		// The live peers by their Java object's identity hash, as Mono.Android keeps them: GetObject gives the
		// peer it already has for the same Java object; a disposed or collected one is dropped.
		static readonly Dictionary<int, List<WeakReference<Object>>> peers = new Dictionary<int, List<WeakReference<Object>>> ();

		static readonly JniPeerMembers system = new JniPeerMembers ("java/lang/System", typeof (object));

		static unsafe int IdentityHash (IntPtr handle)
		{
			var arg = new JniArgumentValue (handle);
			return system.StaticMethods.InvokeInt32Method ("identityHashCode.(Ljava/lang/Object;)I", &arg);
		}

		static Object LivePeer (IntPtr handle, Type type)
		{
			lock (peers) {
				if (!peers.TryGetValue (IdentityHash (handle), out var list))
					return null;
				list.RemoveAll (w => !w.TryGetTarget (out var p) || p.Handle == IntPtr.Zero);
				return list.Select (w => w.TryGetTarget (out var p) ? p : null).FirstOrDefault (p => type.IsInstanceOfType (p) && Jni.IsSameObject (p.Handle, handle));
			}
		}

		internal static IntPtr Own (IntPtr value, JniHandleOwnership transfer)
		{
			if (transfer == JniHandleOwnership.TransferGlobalRef)
				return value;
			var r = Jni.NewGlobalRef (value);
			JNIEnv.Dispose (value, transfer);
			return r;
		}

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
			Jni.DeleteGlobalRef (Handle);
			Handle = IntPtr.Zero;
			if (self.IsAllocated)
				self.Free ();
		}

		~Object () => Dispose (false);

		// As Mono.Android's: a peer is equal to, hashes and prints as its Java object (equals, hashCode, toString);
		// a C# object behind a proxy (self allocated) stays a C# object.
		public override bool Equals (object obj) => self.IsAllocated ? base.Equals (obj)
			: obj is Object o && (ReferenceEquals (this, o) || Jni.CallMethod (1, Handle, "equals", "(Ljava/lang/Object;)Z", new JniArgumentValue (o.Handle)) != 0);
		public override int GetHashCode () => self.IsAllocated ? base.GetHashCode () : (int) Jni.CallMethod (5, Handle, "hashCode", "()I");
		public override string ToString () => self.IsAllocated ? base.ToString ()
			: JNIEnv.GetString (Jni.CallObject (Handle, "toString", "()Ljava/lang/String;"), JniHandleOwnership.TransferLocalRef);

		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
			=> (T) GetObject (handle, transfer, typeof (T));

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
			=> GetObject<T> (handle, transfer);

		public static object GetObject (IntPtr handle, JniHandleOwnership transfer, Type type)
		{
			if (handle == IntPtr.Zero)
				return null;
			if (LivePeer (handle, type) is Object peer) {
				JNIEnv.Dispose (handle, transfer);
				return peer;
			}
			return Activator.CreateInstance (PeerType (handle, type), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object [] { handle, transfer }, null);
		}

		static readonly Dictionary<string, List<Type>> registered = new Dictionary<string, List<Type>> ();
		static readonly HashSet<Assembly> scanned = new HashSet<Assembly> ();

		// The concrete C# type for the object's Java class or its nearest superclass that has one; for an
		// interface (or abstract class) with no such type, the invoker its [Register] names.
		static Type PeerType (IntPtr handle, Type type)
		{
			var cls = Jni.GetObjectClass (handle);
			while (cls != IntPtr.Zero) {
				var name = Jni.ClassName (cls);
				var t = Registered (name).FirstOrDefault (c => !c.IsAbstract && type.IsAssignableFrom (c));
				if (t != null) {
					Jni.DeleteLocalRef (cls);
					return t;
				}
				var super = Jni.GetSuperclass (cls);
				Jni.DeleteLocalRef (cls);
				cls = super;
			}
			var invoker = type.GetCustomAttribute<RegisterAttribute> (false)?.Connector;
			if (!string.IsNullOrEmpty (invoker) && type.Assembly.GetType (invoker) is Type i)
				return i;
			if (!type.IsAbstract)
				return type;
			throw new InvalidCastException ("No managed type for " + JNIEnv.GetString (Jni.CallObject (handle, "toString", "()Ljava/lang/String;"), JniHandleOwnership.TransferLocalRef) + " as " + type);
		}

		static List<Type> Registered (string name)
		{
			lock (registered) {
				foreach (var a in AppDomain.CurrentDomain.GetAssemblies ()) {
					if (!scanned.Add (a) || a.IsDynamic || (a != typeof (Object).Assembly && !a.GetReferencedAssemblies ().Any (n => n.Name == typeof (Object).Assembly.GetName ().Name)))
						continue;
					foreach (var t in a.GetTypes ())
						if (t.GetCustomAttribute<RegisterAttribute> (false) is RegisterAttribute r && !t.IsInterface) {
							if (!registered.TryGetValue (r.Name, out var list))
								registered [r.Name] = list = new List<Type> ();
							list.Add (t);
						}
				}
				return registered.TryGetValue (name, out var l) ? l : new List<Type> ();
			}
		}

		internal static string JniName (Type t) => t.GetCustomAttribute<RegisterAttribute> (true)?.Name;

		static readonly JniPeerMembers number = new JniPeerMembers ("java/lang/Number", typeof (object));

		// The native method of NativeInvocationHandler: runs the C# interface method whose [Register] name is
		// the Java method's, with the Java arguments converted, and hands back the result or a Java exception.
		[UnmanagedCallersOnly]
		internal static unsafe IntPtr Invoke (IntPtr env, IntPtr handler, IntPtr proxy, IntPtr method, IntPtr args)
		{
			try {
				var target = GCHandle.FromIntPtr ((IntPtr) Jni.HandlerId (handler)).Target;
				var name = JNIEnv.GetString (Jni.CallObject (method, "getName", "()Ljava/lang/String;"), JniHandleOwnership.TransferLocalRef);
				var values = new List<object> ((Object[]) JNIEnv.GetArray (args, JniHandleOwnership.DoNotTransfer, typeof (Object)) ?? new Object [0]).ToArray ();
				var m = target.GetType ().GetInterfaces ().SelectMany (i => i.GetMethods ())
					.FirstOrDefault (x => x.GetCustomAttribute<RegisterAttribute> ()?.Name == name && x.GetParameters ().Length == values.Length);
				if (m == null) {
					Jni.ThrowNew ("java/lang/UnsupportedOperationException", name);
					return IntPtr.Zero;
				}
				var ps = m.GetParameters ();
				for (int k = 0; k < values.Length; k++) {
					var v = (Object) values [k];
					var t = ps [k].ParameterType;
					values [k] = v == null || t.IsInstanceOfType (v) ? v
						: t == typeof (int) ? number.InstanceMethods.InvokeVirtualInt32Method ("intValue.()I", v, null)
						: t == typeof (string) ? JNIEnv.GetString (v.Handle, JniHandleOwnership.DoNotTransfer)
						: GetObject (v.Handle, JniHandleOwnership.DoNotTransfer, t);
				}
				var r = m.Invoke (target, values);
				return r is string s ? JNIEnv.NewString (s) : JNIEnv.ToLocalJniHandle (r as IJavaObject);
			} catch (Exception e) {
				var ex = (e as TargetInvocationException)?.InnerException ?? e;
				if (ex is Throwable t && t.Handle != IntPtr.Zero)
					Jni.Throw (t.Handle);
				else
					Jni.ThrowNew ("java/lang/RuntimeException", ex.ToString ());
				return IntPtr.Zero;
			}
		}
	}
}
