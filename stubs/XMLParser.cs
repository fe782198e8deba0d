// Stand-in for the XML parser plug-in, built on System.Xml: a node is a Hashtable of "@attribute"
// to its text and of "tag" to the list of child elements of that tag, in order.
using System.Collections;
using System.Xml.Linq;

public class XMLNode : Hashtable
{
	/// <summary>Walks a path such as "maguro>0>@ratio"; null when a step is missing.</summary>
	public object GetValue(string path)
	{
		object at = this;
		foreach (string step in path.Split('>'))
		{
			if (at is XMLNodeList list) at = int.TryParse(step, out int i) && i < list.Count ? list[i] : null;
			else if (at is XMLNode node) at = node[step];
			else return null;
		}
		return at;
	}
}

public class XMLNodeList : ArrayList { }

public class XMLParser
{
	/// <summary>The text may hold several top-level elements; each is listed under its tag.</summary>
	public XMLNode Parse(string content)
	{
		return Read(XElement.Parse("<root>" + content + "</root>"));
	}

	static XMLNode Read(XElement e)
	{
		var node = new XMLNode();
		foreach (var a in e.Attributes()) node["@" + a.Name.LocalName] = a.Value;
		foreach (var child in e.Elements())
		{
			string tag = child.Name.LocalName;
			if (!(node[tag] is XMLNodeList)) node[tag] = new XMLNodeList();
			((XMLNodeList)node[tag]).Add(Read(child));
		}
		return node;
	}
}
