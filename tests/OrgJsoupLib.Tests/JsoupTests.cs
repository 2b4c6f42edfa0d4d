/*
 * Tests the jsoup binding by parsing whole pages and body fragments, selecting with CSS, walking
 * and filtering nodes through managed callbacks, escaping entities, looking up tags and raising a
 * Java parse error as a managed exception. Most tests parse the shared Page markup; the rest parse
 * small literals or call static helpers. Names and DropLinks are managed implementations of
 * jsoup's visitor and filter interfaces, and Java calls their Head and Tail methods during
 * traversal.
 */
using System.Collections.Generic;
using Org.JsoupLib;
using Org.JsoupLib.Nodes;
using Org.JsoupLib.Parsers;
using Org.JsoupLib.Select;
using Xunit;

public class JsoupTests
{
	const string Page = "<ul><li class=a><a href='/x'>One</a></li><li>Two &amp; more</li></ul>";

	class Names : Java.Lang.Object, INodeVisitor
	{
		public List<string> Seen = new List<string> ();
		/// <summary>
		/// Records depth and node name together, so the link two levels below the ul shows as "2a".
		/// </summary>
		public void Head (Node node, int depth) => Seen.Add (depth + node.NodeName ());
		public void Tail (Node node, int depth) { }
	}

	class DropLinks : Java.Lang.Object, INodeFilter
	{
		/// <summary>
		/// Remove takes each a node out of the live document, which is why the first li is empty in
		/// the final OuterHtml check.
		/// </summary>
		public NodeFilterFilterResult Head (Node node, int depth) => node.NodeName () == "a" ? NodeFilterFilterResult.Remove : NodeFilterFilterResult.Continue;
		public NodeFilterFilterResult Tail (Node node, int depth) => NodeFilterFilterResult.Continue;
	}

	[Fact]
	public void ParsesPagesAndFragments ()
	{
		// Parse wraps the markup in html, head and body, so html (child 0), then body (child 1,
		// after head), then its first child reaches the ul.
		var ul = Jsoup.Parse (Page).ChildNode (0).ChildNode (1).ChildNode (0);
		Assert.Equal ("ul", ul.NodeName ());
		Assert.Equal (2, ul.ChildNodes ().Count);
		Assert.Equal ("/x", ul.ChildNode (0).ChildNode (0).Attr ("href"));
		Assert.IsType<TextNode> (ul.ChildNode (1).ChildNode (0));
		var p = Jsoup.ParseBodyFragment ("<p id=p>Hi</p>").ChildNode (0).ChildNode (1).ChildNode (0);
		Assert.Equal ("<p id=\"p\">Hi</p>", p.OuterHtml ());
	}

	[Fact]
	public void SelectsWithCss ()
	{
		var doc = Jsoup.Parse (Page);
		var items = Selector.Select ("li", doc);
		Assert.Equal ("One Two & more", items.Text ());
		Assert.Equal (new [] { "One", "Two & more" }, items.EachText ());
		Assert.Equal ("<li>Two &amp; more</li>", items.Last ().OuterHtml ());
		Assert.Equal ("a", items.First ().Attr ("class"));
		Assert.Equal ("/x", items.Select ("a[href]").Attr ("href"));
		Assert.Equal ("Two & more", items.Not (".a").Text ());
		Assert.Equal ("One", Selector.Select (QueryParser.Parse ("li.a > a"), doc).Text ());
	}

	[Fact]
	public void VisitsAndFiltersNodes ()
	{
		var doc = Jsoup.Parse (Page);
		var ul = Selector.Select ("ul", doc);
		var names = new Names ();
		ul.Traverse (names);
		// Depth counts from the ul at 0, and text nodes are named #text, so "Two & more" is one
		// node at depth 2.
		Assert.Equal ("0ul 1li 2a 3#text 1li 2#text", string.Join (" ", names.Seen));
		var result = NodeTraversor.Filter (new DropLinks (), ul.First ());
		Assert.Equal (NodeFilterFilterResult.Continue, result);
		Assert.True (result == NodeFilterFilterResult.Continue);
		// Equality follows node identity, not content: the ul reached two ways is equal, while the
		// two identical p elements below are not.
		Assert.True (ul.First () == doc.ChildNode (0).ChildNode (1).ChildNode (0));
		var twins = Jsoup.ParseBodyFragment ("<p>Hi</p><p>Hi</p>").ChildNode (0).ChildNode (1);
		Assert.False (twins.ChildNode (0) == twins.ChildNode (1));
		Assert.Equal ("CONTINUE", result.ToString ());
		Assert.Equal (result.GetHashCode (), NodeFilterFilterResult.Continue.GetHashCode ());
		Assert.Equal ("<ul>\n <li class=\"a\"></li>\n <li>Two &amp; more</li>\n</ul>", ul.OuterHtml ());
	}

	[Fact]
	public void EscapesEntitiesAndLooksUpTags ()
	{
		Assert.Equal ("a &lt; b &amp; ©", Entities.Escape ("a < b & ©"));
		Assert.Equal ("a < b © c", Entities.Unescape ("a &lt; b &copy; c"));
		Assert.True (Entities.IsNamedEntity ("copy"));
		Assert.Equal ("utf", Entities.CoreCharset.ValueOf ("utf").ToString ());
		Assert.Equal ("div", Tag.ValueOf ("DIV").NormalName ());
		Assert.True (Tag.ValueOf ("div").IsBlock);
		Assert.True (Tag.ValueOf ("br").IsEmpty);
		Assert.True (Tag.InvokeIsKnownTag ("p"));
		Assert.False (Tag.InvokeIsKnownTag ("blah"));
	}

	[Fact]
	public void BadQueryRaisesSelectorParseException ()
	{
		var e = Assert.Throws<Selector.SelectorParseException> (() => Selector.Select ("li[", Jsoup.Parse (Page)));
		// The message starts with the Java class name because the exception's Message is the Java
		// throwable's toString.
		Assert.Contains ("SelectorParseException: Did not find balanced marker", e.Message);
		Assert.Throws<Selector.SelectorParseException> (() => QueryParser.Parse ("a >> "));
	}
}
