using Android.Runtime;

namespace Org.JsoupLib {
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.jsoup']/interface[@name='Connection']"
	[Register ("org/jsoup/Connection", "", "Org.JsoupLib.IConnectionInvoker")]
	public interface IConnection : Android.Runtime.IJavaObject {
	}
}
