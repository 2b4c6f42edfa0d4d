using Android.Runtime;
using Org.JsoupLib.Nodes;
namespace Org.JsoupLib.Select {
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.jsoup.select']/interface[@name='NodeFilter']"
	[Register ("org/jsoup/select/NodeFilter", "", "Org.JsoupLib.Select.INodeFilterInvoker")]
	public interface INodeFilter : Android.Runtime.IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.select']/interface[@name='NodeFilter']/method[@name='head' and count(parameter)=2 and parameter[1][@type='org.jsoup.nodes.Node'] and parameter[2][@type='int']]"
		[Register ("head", "(Lorg/jsoup/nodes/Node;I)Lorg/jsoup/select/NodeFilter$FilterResult;", "GetHead_Lorg_jsoup_nodes_Node_IHandler:Org.JsoupLib.Select.INodeFilterInvoker, EldeLix.Jsoup")]
		NodeFilterFilterResult Head (Node node, int depth);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.jsoup.select']/interface[@name='NodeFilter']/method[@name='tail' and count(parameter)=2 and parameter[1][@type='org.jsoup.nodes.Node'] and parameter[2][@type='int']]"
		[Register ("tail", "(Lorg/jsoup/nodes/Node;I)Lorg/jsoup/select/NodeFilter$FilterResult;", "GetTail_Lorg_jsoup_nodes_Node_IHandler:Org.JsoupLib.Select.INodeFilterInvoker, EldeLix.Jsoup")]
		NodeFilterFilterResult Tail (Node node, int depth);
	}
}
