using System;
using Org.JsoupLib;
using Org.JsoupLib.Parsers;
using Org.JsoupLib.Select;

// Parses a small page with jsoup (through the binding) and prints what a few CSS queries select.
var doc = Jsoup.Parse ("<h1>Parcels</h1><ul><li class=ok><a href='/t/1'>RR123</a> delivered</li><li><a href='/t/2'>LX456</a> in transit</li></ul>");
Console.WriteLine ("title:     " + Selector.Select ("h1", doc).Text ());
var items = Selector.Select ("li", doc);
Console.WriteLine ("items:     " + string.Join (" | ", items.EachText ()));
Console.WriteLine ("links:     " + string.Join (", ", Selector.Select ("li a[href]", doc).EachAttr ("href")));
Console.WriteLine ("delivered: " + items.Select (".ok a").Text ());
Console.WriteLine ("last:      " + items.Last ().OuterHtml ());
Console.WriteLine ("tag:       " + Tag.ValueOf ("li") + ", the same each time: " + Tag.ValueOf ("li").Equals (Tag.ValueOf ("li")));
