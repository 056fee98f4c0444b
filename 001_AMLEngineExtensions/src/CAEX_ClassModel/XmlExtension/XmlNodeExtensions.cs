/*
 * Extends XmlNode with wrapping a node in its CAEX type through a creator registry keyed on node
 * name, and building a CAEX path from the chain of ancestors that carry a Name attribute. The
 * name-based child lookups compare only direct children.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

namespace CAEX_ClassModel.XmlExtension
{
	public static class XmlNodeExtensions
	{
		public static Altova.Xml.TypeBase CreateCAEXWrapper(this XmlNode node)
		{
			Func<XmlNode, Altova.Xml.TypeBase> creator;
			// A name registered with a null creator marks a CAEX type that has no constructor
			// taking a single XmlNode.
			if (CAEXTypeDict.Instance.Creators.TryGetValue(CAEXTypeDict.Key(node.Name), out creator))
			{
				if (creator == null)
				{
					throw new ArgumentException(node.Name + " doesn't have a constructor with a single argument of type XmlNode");
				}
				if (node == null)
				{
					throw new ArgumentNullException("node");
				}
				return creator(node);
			}
			else
			{
				throw new ArgumentException("Don't know how to wrap XML node of type " + CAEXTypeDict.Instance[node.Name], "node");
			}
		}

		public static string getFullNodePath(this XmlNode xmlNode)
		{
			XmlElement xmlElem = xmlNode as XmlElement;

			if (xmlElem == null || xmlElem.Attributes["Name"] == null)
				return string.Empty;

			List<XmlElement> lstPath = new List<XmlElement> { xmlElem };
			xmlElem = xmlElem.ParentNode as XmlElement;

			// Climbs while ancestors are elements with a Name attribute; element B inside A inside
			// IH, all named, gives the list IH, A, B.
			while (xmlElem != null && xmlElem.Attributes["Name"] != null)
			{
				lstPath.Insert(0, xmlElem);
				xmlElem = xmlElem.ParentNode as XmlElement;
			}

			return CAEXPathBuilder.CAEXPath(lstPath);
		}

		public static IEnumerable<XmlNode> Elements(this XmlNode element, string Name)
		{
			foreach (XmlNode childNode in element.ChildNodes)
				if (childNode.Name == Name)
					yield return childNode;
		}

		public static XmlNode FirstElement(this XmlNode element, string Name)
		{
			foreach (XmlNode childNode in element.ChildNodes)
				if (childNode.Name == Name)
					return childNode;
			return null;
		}

		public static XmlNode LastElement(this XmlNode element, string Name)
		{
			// Scans from the last child backwards, so the last match is found first.
			for (int i = element.ChildNodes.Count - 1; i >= 0; i--)
				if (element.ChildNodes[i].Name == Name)
					return element.ChildNodes[i];
			return null;
		}
	}
}
