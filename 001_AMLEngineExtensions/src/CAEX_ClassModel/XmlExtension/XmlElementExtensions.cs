using System.Collections.Generic;
using System.Xml;

namespace CAEX_ClassModel.XmlExtension
{
	/// <summary>
	/// Extension helpers that read attribute values, child elements, the CAEX path and the CAEX
	/// kind of raw XML elements.
	/// </summary>
	public static class XmlElementExtensions
	{
		/// <summary>
		/// Returns the value of the named XML attribute, or null when the element does not carry
		/// it. Qualified names such as "xsi:noNamespaceSchemaLocation" are matched as written.
		/// </summary>
		public static string GetAttributeValue(this XmlElement element, string name)
		{
			return element.HasAttribute(name) ? element.GetAttribute(name) : null;
		}

		/// <summary>
		/// The CAEX path of the element, built from the element and its named ancestors; empty when
		/// the element has no Name attribute.
		/// </summary>
		public static string CAEXPath(this XmlElement element)
		{
			return element.getFullNodePath();
		}

		/// <summary>
		/// Direct child elements with the given name, in document order.
		/// </summary>
		public static IEnumerable<XmlElement> ChildElements(this XmlElement element, string name)
		{
			foreach (XmlNode childNode in element.ChildNodes)
				if (childNode is XmlElement && childNode.Name == name)
					yield return (XmlElement)childNode;
		}

		public static bool IsInternalLink(this XmlElement element)
		{
			return element.Name == "InternalLink";
		}

		public static bool IsAttributeNameMapping(this XmlElement element)
		{
			return element.Name == "AttributeNameMapping";
		}

		public static bool IsRoleClass(this XmlElement element)
		{
			return element.Name == "RoleClass";
		}

		public static bool IsSystemUnitClass(this XmlElement element)
		{
			return element.Name == "SystemUnitClass";
		}

		/// <summary>
		/// True for interface classes and for external interfaces, which are interface class
		/// instances.
		/// </summary>
		public static bool IsInterfaceClass(this XmlElement element)
		{
			return element.Name == "InterfaceClass" || element.Name == "ExternalInterface";
		}
	}
}
