/*
 * Wraps a Java org.jsoup.parser CharacterReader so managed code can create one from a Java Reader
 * or a string and call its methods over JNI. Every member forwards to the Java object through the
 * shared _members table, which finds each Java method by its name and JNI signature. Arguments are
 * packed into a stack-allocated JniArgumentValue array, and Java results come back as managed
 * strings, chars, ints or bools. The class is sealed, so calls go straight to the Java methods and
 * never route back into managed overrides.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Org.JsoupLib.Parsers
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.jsoup.parser']/class[@name='CharacterReader']"
	[Register ("org/jsoup/parser/CharacterReader", DoNotGenerateAcw=true)]
	public sealed class CharacterReader : global::Java.Lang.Object {

		/// <summary>
		/// JNI class handle of the Java type, resolved through the shared _members table.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Tells the runtime which Java class this wrapper binds, so handle lookups and dispatch
		/// use this class rather than a base class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer decides whether this wrapper takes over that
		/// reference or only borrows it.
		/// </summary>
		internal CharacterReader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "(Ljava/io/Reader;)V", "")]
		public unsafe CharacterReader (global::Java.IO.Reader input)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java peer is already attached to this instance, so no
			// second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((input == null) ? IntPtr.Zero : ((global::Java.Lang.Object) input).Handle);
				// Creation is split in two, so SetHandle binds the new handle to this managed
				// object before FinishCreateInstance completes the Java constructor call;
				// TransferLocalRef makes the wrapper own the returned local reference.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/io/Reader;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/io/Reader;)V", this, __args);
			} finally {
				// Keeps the input wrapper reachable until the Java call returns, so its handle
				// cannot be released while the constructor still uses it.
				global::System.GC.KeepAlive (input);
			}
		}

		[Register (".ctor", "(Ljava/io/Reader;I)V", "")]
		public unsafe CharacterReader (global::Java.IO.Reader input, int sz)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((input == null) ? IntPtr.Zero : ((global::Java.Lang.Object) input).Handle);
				// sz crosses JNI as a plain int; only the reader needs a handle.
				__args [1] = new JniArgumentValue (sz);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/io/Reader;I)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/io/Reader;I)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (input);
			}
		}

		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe CharacterReader (string input)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// The managed string is copied into a new Java string local reference, which the
			// finally block deletes whether or not the constructor succeeds.
			IntPtr native_input = JNIEnv.NewString (input);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_input);
			}
		}

		public unsafe bool IsEmpty {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='CharacterReader']/method[@name='isEmpty' and count(parameter)=0]"
			[Register ("isEmpty", "()Z", "")]
			get {
				// Abstract invocation makes a plain virtual Java call with no check for a managed
				// override, which fits a sealed class.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isEmpty.()Z", this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='CharacterReader']/method[@name='advance' and count(parameter)=0]"
		[Register ("advance", "()V", "")]
		public unsafe void Advance ()
		{
			_members.InstanceMethods.InvokeAbstractVoidMethod ("advance.()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='CharacterReader']/method[@name='consumeTo' and count(parameter)=1 and parameter[1][@type='char']]"
		[Register ("consumeTo", "(C)Ljava/lang/String;", "")]
		public unsafe string ConsumeTo (char c)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (c);
			// The returned Java string is copied into a managed string, and its local reference is
			// handed over to be released.
			return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("consumeTo.(C)Ljava/lang/String;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='CharacterReader']/method[@name='consumeToAny' and count(parameter)=1 and parameter[1][@type='char[]']]"
		[Register ("consumeToAny", "([C)Ljava/lang/String;", "")]
		public unsafe string ConsumeToAny (params char[] chars)
		{
			// chars is copied into a new Java char array for the call.
			IntPtr native_chars = JNIEnv.NewArray (chars);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_chars);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("consumeToAny.([C)Ljava/lang/String;", this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (chars != null) {
					// After the call, the Java array's contents are copied back into chars, so any
					// change made on the Java side shows up in the caller's array; only then is
					// the local reference freed. Both steps are skipped for a null array.
					JNIEnv.CopyArray (native_chars, chars);
					JNIEnv.DeleteLocalRef (native_chars);
				}
				GC.KeepAlive (chars);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='CharacterReader']/method[@name='current' and count(parameter)=0]"
		[Register ("current", "()C", "")]
		public unsafe char Current ()
		{
			return _members.InstanceMethods.InvokeAbstractCharMethod ("current.()C", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.parser']/class[@name='CharacterReader']/method[@name='pos' and count(parameter)=0]"
		[Register ("pos", "()I", "")]
		public unsafe int Pos ()
		{
			return _members.InstanceMethods.InvokeAbstractInt32Method ("pos.()I", this, null);
		}

		/// <summary>
		/// Shared peer-members table keyed by the Java class name; every constructor, method and
		/// property above resolves its Java member through it.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("org/jsoup/parser/CharacterReader", typeof (CharacterReader));
	}
}
