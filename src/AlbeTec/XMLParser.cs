using System.Collections;
using System.Xml;

namespace AlbeTec
{
	/// <summary>
	/// One element: "_name", "_text" (its text) and, for each child element name, an XMLNodeList.
	/// </summary>
	public class XMLNode : Hashtable
	{
	}

	public class XMLNodeList : ArrayList
	{
	}

	public class XMLParser
	{
		/// <summary>
		/// A node whose key for the top-level element's name holds the list with that element.
		/// </summary>
		public XMLNode Parse(string content)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(content);
			XMLNode root = new XMLNode();
			Add(root, doc.DocumentElement);
			return root;
		}

		static void Add(XMLNode parent, XmlElement element)
		{
			XMLNode node = new XMLNode();
			node["_name"] = element.Name;
			node["_text"] = element.InnerText;
			foreach (XmlNode child in element.ChildNodes)
			{
				if (child is XmlElement)
					Add(node, (XmlElement)child);
			}
			XMLNodeList list = parent[element.Name] as XMLNodeList;
			if (list == null)
			{
				list = new XMLNodeList();
				parent[element.Name] = list;
			}
			list.Add(node);
		}
	}
}
