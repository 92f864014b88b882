// Stand-in for Office (Microsoft.Office.Core): the custom XML parts a workbook or document carries,
// kept in memory as XML documents.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Microsoft.Office.Core
{
	public enum MsoCustomXMLNodeType
	{
		msoCustomXMLNodeElement = 1,
		msoCustomXMLNodeAttribute = 2,
		msoCustomXMLNodeText = 3,
		msoCustomXMLNodeCData = 4,
		msoCustomXMLNodeProcessingInstruction = 7,
		msoCustomXMLNodeComment = 8,
		msoCustomXMLNodeDocument = 9
	}

	/// <summary>The custom XML parts of one workbook or document.</summary>
	public class CustomXMLParts : IEnumerable
	{
		private readonly List<CustomXMLPart> _parts = new List<CustomXMLPart>();

		public int Count => _parts.Count;

		/// <summary>Office indexes from 1.</summary>
		public CustomXMLPart this[object Index] => _parts[Convert.ToInt32(Index) - 1];

		/// <summary>
		/// This stub ignores SchemaCollection, so the XML is not checked against any schema, unlike
		/// Office, which validates the new part against the schemas passed.
		/// </summary>
		public CustomXMLPart Add(string XML = "", object SchemaCollection = null)
		{
			var part = new CustomXMLPart(this);
			if (!string.IsNullOrEmpty(XML))
				part.LoadXML(XML);
			_parts.Add(part);
			return part;
		}

		internal void Remove(CustomXMLPart part) => _parts.Remove(part);

		public IEnumerator GetEnumerator() => _parts.ToList().GetEnumerator();
	}

	public class CustomXMLPart
	{
		private readonly CustomXMLParts _owner;
		internal readonly XmlDocument Document = new XmlDocument();

		internal CustomXMLPart(CustomXMLParts owner)
		{
			_owner = owner;
		}

		public string Id { get; } = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";

		public CustomXMLNode DocumentElement => CustomXMLNode.Wrap(this, Document.DocumentElement);

		public string XML => Document.OuterXml;

		public bool LoadXML(string XML)
		{
			Document.LoadXml(XML);
			return true;
		}

		public void Delete() => _owner.Remove(this);

		public CustomXMLNode SelectSingleNode(string XPath) => CustomXMLNode.Wrap(this, Document.SelectSingleNode(XPath));
	}

	public class CustomXMLNode
	{
		internal readonly XmlNode Node;

		private CustomXMLNode(CustomXMLPart part, XmlNode node)
		{
			OwnerPart = part;
			Node = node;
		}

		internal static CustomXMLNode Wrap(CustomXMLPart part, XmlNode node) => node == null ? null : new CustomXMLNode(part, node);

		public CustomXMLPart OwnerPart { get; }

		public string BaseName => Node.LocalName;

		public string NamespaceURI => Node.NamespaceURI;

		public MsoCustomXMLNodeType NodeType => (MsoCustomXMLNodeType)(int)Node.NodeType;

		public CustomXMLNodes ChildNodes => new CustomXMLNodes(OwnerPart, Node.ChildNodes.Cast<XmlNode>());

		public CustomXMLNode FirstChild => Wrap(OwnerPart, Node.FirstChild);

		public CustomXMLNode LastChild => Wrap(OwnerPart, Node.LastChild);

		public CustomXMLNode ParentNode => Wrap(OwnerPart, Node.ParentNode);

		public string Text
		{
			get => Node.InnerText;
			set => Node.InnerText = value;
		}

		public string NodeValue
		{
			get => Node.NodeType == XmlNodeType.Element ? Node.InnerText : Node.Value;
			set
			{
				if (Node.NodeType == XmlNodeType.Element) Node.InnerText = value;
				else Node.Value = value;
			}
		}

		public string XML => Node.OuterXml;

		public bool HasChildNodes() => Node.HasChildNodes;

		private XmlNode Create(string Name, string NamespaceURI, MsoCustomXMLNodeType NodeType, string NodeValue)
		{
			var doc = Node.OwnerDocument ?? (XmlDocument)Node;
			XmlNode created;
			switch (NodeType)
			{
				case MsoCustomXMLNodeType.msoCustomXMLNodeText: created = doc.CreateTextNode(NodeValue); break;
				case MsoCustomXMLNodeType.msoCustomXMLNodeCData: created = doc.CreateCDataSection(NodeValue); break;
				case MsoCustomXMLNodeType.msoCustomXMLNodeComment: created = doc.CreateComment(NodeValue); break;
				case MsoCustomXMLNodeType.msoCustomXMLNodeAttribute:
					created = doc.CreateAttribute(Name, NamespaceURI ?? "");
					created.Value = NodeValue ?? "";
					break;
				default:
					created = doc.CreateElement(Name, NamespaceURI ?? "");
					if (!string.IsNullOrEmpty(NodeValue)) created.InnerText = NodeValue;
					break;
			}
			return created;
		}

		public void AppendChildNode(string Name = "", string NamespaceURI = "", MsoCustomXMLNodeType NodeType = MsoCustomXMLNodeType.msoCustomXMLNodeElement, string NodeValue = "")
		{
			var created = Create(Name, NamespaceURI, NodeType, NodeValue);
			if (created is XmlAttribute attribute) Node.Attributes.Append(attribute);
			else Node.AppendChild(created);
		}

		public void InsertNodeBefore(string Name = "", string NamespaceURI = "", MsoCustomXMLNodeType NodeType = MsoCustomXMLNodeType.msoCustomXMLNodeElement, string NodeValue = "", CustomXMLNode NextSibling = null)
		{
			var created = Create(Name, NamespaceURI, NodeType, NodeValue);
			if (NextSibling == null) Node.AppendChild(created);
			else Node.InsertBefore(created, NextSibling.Node);
		}

		public void RemoveChild(CustomXMLNode Child) => Node.RemoveChild(Child.Node);

		public void Delete() => Node.ParentNode?.RemoveChild(Node);

		public CustomXMLNode SelectSingleNode(string XPath) => Wrap(OwnerPart, Node.SelectSingleNode(XPath));
	}

	public class CustomXMLNodes : IEnumerable
	{
		private readonly List<CustomXMLNode> _nodes;

		internal CustomXMLNodes(CustomXMLPart part, IEnumerable<XmlNode> nodes)
		{
			_nodes = nodes.Select(n => CustomXMLNode.Wrap(part, n)).ToList();
		}

		public int Count => _nodes.Count;

		/// <summary>Office indexes from 1.</summary>
		public CustomXMLNode this[int Index] => _nodes[Index - 1];

		public IEnumerator GetEnumerator() => _nodes.GetEnumerator();
	}
}
