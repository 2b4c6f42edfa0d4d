using System;
using Android.Runtime;

using Org.JsoupLib.Nodes;
namespace Org.JsoupLib {
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.jsoup']/interface[@name='Connection.Response']"
	[Register ("org/jsoup/Connection$Response", "", "Org.JsoupLib.IConnectionResponseInvoker")]
	public interface IConnectionResponse : IConnectionBase, Android.Runtime.IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/interface[@name='Connection.Response']/method[@name='body' and count(parameter)=0]"
		[Register ("body", "()Ljava/lang/String;", "GetBodyHandler:Org.JsoupLib.IConnectionResponseInvoker, EldeLix.Jsoup")]
		string Body ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/interface[@name='Connection.Response']/method[@name='bodyAsBytes' and count(parameter)=0]"
		[Register ("bodyAsBytes", "()[B", "GetBodyAsBytesHandler:Org.JsoupLib.IConnectionResponseInvoker, EldeLix.Jsoup")]
		byte[] BodyAsBytes ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/interface[@name='Connection.Response']/method[@name='bodyStream' and count(parameter)=0]"
		[Register ("bodyStream", "()Ljava/io/BufferedInputStream;", "GetBodyStreamHandler:Org.JsoupLib.IConnectionResponseInvoker, EldeLix.Jsoup")]
		Java.IO.BufferedInputStream BodyStream ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/interface[@name='Connection.Response']/method[@name='bufferUp' and count(parameter)=0]"
		[Register ("bufferUp", "()Lorg/jsoup/Connection$Response;", "GetBufferUpHandler:Org.JsoupLib.IConnectionResponseInvoker, EldeLix.Jsoup")]
		IConnectionResponse BufferUp ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/interface[@name='Connection.Response']/method[@name='charset' and count(parameter)=0]"
		[Register ("charset", "()Ljava/lang/String;", "GetCharsetHandler:Org.JsoupLib.IConnectionResponseInvoker, EldeLix.Jsoup")]
		string Charset ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/interface[@name='Connection.Response']/method[@name='charset' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("charset", "(Ljava/lang/String;)Lorg/jsoup/Connection$Response;", "GetCharset_Ljava_lang_String_Handler:Org.JsoupLib.IConnectionResponseInvoker, EldeLix.Jsoup")]
		IConnectionResponse Charset (string charset);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/interface[@name='Connection.Response']/method[@name='contentType' and count(parameter)=0]"
		[Register ("contentType", "()Ljava/lang/String;", "GetContentTypeHandler:Org.JsoupLib.IConnectionResponseInvoker, EldeLix.Jsoup")]
		string ContentType ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/interface[@name='Connection.Response']/method[@name='parse' and count(parameter)=0]"
		[Register ("parse", "()Lorg/jsoup/nodes/Document;", "GetParseHandler:Org.JsoupLib.IConnectionResponseInvoker, EldeLix.Jsoup")]
		Document Parse ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/interface[@name='Connection.Response']/method[@name='statusCode' and count(parameter)=0]"
		[Register ("statusCode", "()I", "GetStatusCodeHandler:Org.JsoupLib.IConnectionResponseInvoker, EldeLix.Jsoup")]
		int StatusCode ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup']/interface[@name='Connection.Response']/method[@name='statusMessage' and count(parameter)=0]"
		[Register ("statusMessage", "()Ljava/lang/String;", "GetStatusMessageHandler:Org.JsoupLib.IConnectionResponseInvoker, EldeLix.Jsoup")]
		string StatusMessage ();
	}
}
