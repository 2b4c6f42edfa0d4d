/*
 * Declares the .NET binding for the Java type org/jsoup/Connection$KeyVal: a key and value pair
 * that can also carry a content type and an input stream. Each Register attribute maps a member to
 * a Java method by its name and JNI signature, and names the handler on the invoker class.
 */
using System;
using System.IO;

using Android.Runtime;

namespace Org.JsoupLib {
	/// <summary>
	/// The third string names the invoker class that wraps Java objects implementing this
	/// interface.
	/// </summary>
	[Register ("org/jsoup/Connection$KeyVal", "", "Org.JsoupLib.IConnectionKeyValInvoker")]
	public interface IConnectionKeyVal : Android.Runtime.IJavaObject
	{

		bool HasInputStream {
			// The JNI signature "()Z" means no arguments and a boolean result.
			[Register ("hasInputStream", "()Z", "GetHasInputStreamHandler:Org.JsoupLib.IConnectionKeyValInvoker, EldeLix.Jsoup")]
			get;
		}


		[Register ("contentType", "()Ljava/lang/String;", "GetContentTypeHandler:Org.JsoupLib.IConnectionKeyValInvoker, EldeLix.Jsoup")]
		string ContentType ();


		/// <summary>
		/// This shares its Java name with the getter above, and the JNI signature tells the two
		/// overloads apart.
		/// </summary>
		[Register ("contentType", "(Ljava/lang/String;)Lorg/jsoup/Connection$KeyVal;", "GetContentType_Ljava_lang_String_Handler:Org.JsoupLib.IConnectionKeyValInvoker, EldeLix.Jsoup")]
		IConnectionKeyVal ContentType (string contentType);


		[Register ("inputStream", "()Ljava/io/InputStream;", "GetInputStreamHandler:Org.JsoupLib.IConnectionKeyValInvoker, EldeLix.Jsoup")]
		Stream InputStream ();


		/// <summary>
		/// The Java InputStream parameter and the Connection$KeyVal result appear here as Stream
		/// and IConnectionKeyVal.
		/// </summary>
		[Register ("inputStream", "(Ljava/io/InputStream;)Lorg/jsoup/Connection$KeyVal;", "GetInputStream_Ljava_io_InputStream_Handler:Org.JsoupLib.IConnectionKeyValInvoker, EldeLix.Jsoup")]
		IConnectionKeyVal InputStream (Stream inputStream);


		[Register ("key", "()Ljava/lang/String;", "GetKeyHandler:Org.JsoupLib.IConnectionKeyValInvoker, EldeLix.Jsoup")]
		string Key ();


		[Register ("key", "(Ljava/lang/String;)Lorg/jsoup/Connection$KeyVal;", "GetKey_Ljava_lang_String_Handler:Org.JsoupLib.IConnectionKeyValInvoker, EldeLix.Jsoup")]
		IConnectionKeyVal Key (string key);


		[Register ("value", "()Ljava/lang/String;", "GetValueHandler:Org.JsoupLib.IConnectionKeyValInvoker, EldeLix.Jsoup")]
		string Value ();


		[Register ("value", "(Ljava/lang/String;)Lorg/jsoup/Connection$KeyVal;", "GetValue_Ljava_lang_String_Handler:Org.JsoupLib.IConnectionKeyValInvoker, EldeLix.Jsoup")]
		IConnectionKeyVal Value (string _value);

	}
}
