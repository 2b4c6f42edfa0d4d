using Android.Runtime;
using Org.JsoupLib.Nodes;

namespace Org.JsoupLib.Select {
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.jsoup.select']/interface[@name='NodeVisitor']"
	[Register ("org/jsoup/select/NodeVisitor", "", "Org.JsoupLib.Select.INodeVisitorInvoker")]
	public interface INodeVisitor : Android.Runtime.IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.select']/interface[@name='NodeVisitor']/method[@name='head' and count(parameter)=2 and parameter[1][@type='org.jsoup.nodes.Node'] and parameter[2][@type='int']]"
		[Register ("head", "(Lorg/jsoup/nodes/Node;I)V", "GetHead_Lorg_jsoup_nodes_Node_IHandler:Org.JsoupLib.Select.INodeVisitorInvoker, EldeLix.Jsoup")]
		void Head (Node node, int depth);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.select']/interface[@name='NodeVisitor']/method[@name='tail' and count(parameter)=2 and parameter[1][@type='org.jsoup.nodes.Node'] and parameter[2][@type='int']]"
		[Register ("tail", "(Lorg/jsoup/nodes/Node;I)V", "GetTail_Lorg_jsoup_nodes_Node_IHandler:Org.JsoupLib.Select.INodeVisitorInvoker, EldeLix.Jsoup")]
		void Tail (Node node, int depth);
	}
}
