using Android.Runtime;

namespace Org.JsoupLib {
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.jsoup']/interface[@name='Connection.Base']"
	[Register ("org/jsoup/Connection$Base", "", "")]
	public interface IConnectionBase : Android.Runtime.IJavaObject {
	}
}
