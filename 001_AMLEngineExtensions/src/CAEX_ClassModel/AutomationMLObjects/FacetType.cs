/*
 * Extension methods that relate a facet (an internal element whose IsFacet is true) to the element
 * that contains it, comparing interfaces and attributes by name only. The interface and attribute
 * helpers share one pattern: check IsFacet, cast GetParent() to the needed interface, walk the
 * parent's derived members and test each with the matching HasXOfParent name check. The
 * enumerating helpers are lazy iterators, while the Has... helpers stop at the first hit.
 * SourceAttribute and FacetAttributes go in opposite directions between an attribute of a facet
 * and the attribute of the same name or path on its parent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace CAEX_ClassModel.AutomationMLObjects
{
	/// <summary>
	/// Extension methods for facets, i.e. internal elements that take over interfaces
	/// and attributes of their parent.
	/// </summary>
	public static class FacetType
	{
		/// <summary>
		/// Matching uses the Name value alone, so a parent interface "Port1" counts as taken over
		/// when the facet has any external interface named "Port1", whatever its class; false when
		/// the element is not a facet or the parent interface has no name.
		/// </summary>
		public static bool HasInterfaceOfParent(this InternalElementType facet, InterfaceClassType externalInterface)
		{
			return facet.IsFacet && externalInterface.Name.Exists() &&
				facet.ExternalInterfaces().Any(e => e.Name.Exists() && e.Name.Value == externalInterface.Name.Value);
		}

		/// <summary>
		/// Lazy iterator, so the facet and parent are read only when enumerated; yields nothing if
		/// the element is not a facet or its parent carries no external interfaces.
		/// </summary>
		public static IEnumerable<InterfaceClassType> NotAssignedParentInterfaces(this InternalElementType facet)
		{
			if (facet.IsFacet)
			{
				// The as-cast turns a parent without external interfaces into null, which ends the
				// iteration with no results.
				IObjectWithExternalInterface parent = facet.GetParent() as IObjectWithExternalInterface;
				if (parent != null)
				{
					foreach (InterfaceClassType parentInterface in parent.GetDerivedInterfaces(true))
					{
						if (!HasInterfaceOfParent(facet, parentInterface))
						{
							yield return parentInterface;
						}
					}
				}
			}
		}

		/// <summary>
		/// Gives the same answer as NotAssignedParentInterfaces().Any(), returning on the first
		/// parent interface the facet lacks.
		/// </summary>
		public static bool HasNotAssignedParentInterfaces(this InternalElementType facet)
		{
			if (facet.IsFacet)
			{
				IObjectWithExternalInterface parent = facet.GetParent() as IObjectWithExternalInterface;
				if (parent != null)
				{
					foreach (InterfaceClassType parentInterface in parent.GetDerivedInterfaces(true))
					{
						if (!HasInterfaceOfParent(facet, parentInterface))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns true on the first parent interface whose name the facet also has.
		/// </summary>
		public static bool HasAssignedParentInterfaces(this InternalElementType facet)
		{
			if (facet.IsFacet)
			{
				IObjectWithExternalInterface parent = facet.GetParent() as IObjectWithExternalInterface;
				if (parent != null)
				{
					foreach (InterfaceClassType parentInterface in parent.GetDerivedInterfaces(true))
					{
						if (HasInterfaceOfParent(facet, parentInterface))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Complement of NotAssignedParentInterfaces: each parent interface from
		/// GetDerivedInterfaces(true) lands in exactly one of the two.
		/// </summary>
		public static IEnumerable<InterfaceClassType> AssignedParentInterfaces(this InternalElementType facet)
		{
			if (facet.IsFacet)
			{
				IObjectWithExternalInterface parent = facet.GetParent() as IObjectWithExternalInterface;
				if (parent != null)
				{
					foreach (InterfaceClassType parentInterface in parent.GetDerivedInterfaces(true))
					{
						if (HasInterfaceOfParent(facet, parentInterface))
						{
							yield return parentInterface;
						}
					}
				}
			}
		}

		/// <summary>
		/// Only the facet's direct Attributes() are compared, so a nested attribute with the parent
		/// attribute's name does not count.
		/// </summary>
		public static bool HasAttributeOfParent(this InternalElementType facet, AttributeType attribute)
		{
			return facet.IsFacet && attribute.Name.Exists() &&
				facet.Attributes().Any(e => e.Name.Exists() && e.Name.Value == attribute.Name.Value);
		}

		/// <summary>
		/// Resolves the facet attribute's AttributePath against the facet's parent, so a nested
		/// facet attribute maps to the parent attribute at the same path; null when the attribute
		/// is not inside a facet or the path does not resolve.
		/// </summary>
		public static AttributeType SourceAttribute(this AttributeType facetAttribute)
		{
			string attributePath = facetAttribute.AttributePath;
			InternalElementType facet = Facet(facetAttribute);
			if (facet == null)
			{
				return null;
			}
			return FindAttributeWithPath(facet.GetParent() as IObjectWithAttributes, attributePath);
		}

		/// <summary>
		/// Only direct facet children of the owning system unit class are searched, and only their
		/// top-level attributes. Nested attributes with the same name are not returned.
		/// </summary>
		public static IEnumerable<AttributeType> FacetAttributes(this AttributeType sourceAttribute)
		{
			// An unnamed attribute cannot be matched by name, so nothing is yielded.
			if (!sourceAttribute.Name.Exists())
			{
				yield break;
			}
			// A nested attribute's parent is another attribute, not a system unit class, so nested
			// sources yield nothing here.
			SystemUnitClassType parent = sourceAttribute.GetParent() as SystemUnitClassType;
			if (parent == null)
			{
				yield break;
			}
			foreach (InternalElementType child in parent.InternalElementChildren().Where(c => c.IsFacet))
			{
				foreach (AttributeType attribute in child.Attributes())
				{
					if (attribute.Name.Exists() && attribute.Name.Value == sourceAttribute.Name.Value)
					{
						yield return attribute;
					}
				}
			}
		}

		/// <summary>
		/// Each path part narrows the search by one level: for parts ["Length", "Unit"],
		/// GetAttribute("Length") is called on the start object and then GetAttribute("Unit") on
		/// that result. A missing part returns null; with zero parts the start object itself is
		/// cast and returned.
		/// </summary>
		public static AttributeType FindAttributeWithPath(this IObjectWithAttributes objectWithAttributes, string attributePath)
		{
			List<string> pathParts = CAEXPathBuilder.PathPartObjectNames(attributePath, false).ToList();
			for (int i = 0; i < pathParts.Count; i++)
			{
				objectWithAttributes = objectWithAttributes.GetAttribute(pathParts[i]);
				if (objectWithAttributes == null)
				{
					return null;
				}
			}
			return objectWithAttributes as AttributeType;
		}

		/// <summary>
		/// Climbs past every enclosing Attribute element, so an attribute nested at any depth still
		/// reaches its owning element; returns null when that first non-Attribute ancestor is not
		/// an InternalElement or is not a facet.
		/// </summary>
		public static InternalElementType Facet(this AttributeType facetAttribute)
		{
			XmlNode node = facetAttribute.Node.ParentNode;
			while (node.Name == "Attribute")
			{
				node = node.ParentNode;
			}
			if (node.Name == "InternalElement")
			{
				// A new wrapper is built around the XML node on each call, so two calls return
				// distinct objects over the same node.
				InternalElementType element = new InternalElementType(node);
				if (element.IsFacet)
				{
					return element;
				}
			}
			return null;
		}

		/// <summary>
		/// Same ancestor climb as Facet, reduced to a yes/no answer.
		/// </summary>
		public static bool IsFacetAttribute(this AttributeType facetAttribute)
		{
			XmlNode node = facetAttribute.Node.ParentNode;
			while (node.Name == "Attribute")
			{
				node = node.ParentNode;
			}
			if (node.Name == "InternalElement")
			{
				InternalElementType element = new InternalElementType(node);
				return element.IsFacet;
			}
			return false;
		}

		/// <summary>
		/// Attribute counterpart of NotAssignedParentInterfaces, using the same lazy filtering and
		/// the same empty result for non-facets.
		/// </summary>
		public static IEnumerable<AttributeType> NotAssignedParentAttributes(this InternalElementType facet)
		{
			if (facet.IsFacet)
			{
				IObjectWithAttributes parent = facet.GetParent() as IObjectWithAttributes;
				if (parent != null)
				{
					foreach (AttributeType parentAttribute in parent.GetDerivedAttributes(true))
					{
						if (!HasAttributeOfParent(facet, parentAttribute))
						{
							yield return parentAttribute;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns true on the first parent attribute the facet has no same-named attribute for.
		/// </summary>
		public static bool HasNotAssignedParentAttributes(this InternalElementType facet)
		{
			if (facet.IsFacet)
			{
				IObjectWithAttributes parent = facet.GetParent() as IObjectWithAttributes;
				if (parent != null)
				{
					foreach (AttributeType parentAttribute in parent.GetDerivedAttributes(true))
					{
						if (!HasAttributeOfParent(facet, parentAttribute))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns true on the first parent attribute the facet also has by name.
		/// </summary>
		public static bool HasAssignedParentAttributes(this InternalElementType facet)
		{
			if (facet.IsFacet)
			{
				IObjectWithAttributes parent = facet.GetParent() as IObjectWithAttributes;
				if (parent != null)
				{
					foreach (AttributeType parentAttribute in parent.GetDerivedAttributes(true))
					{
						if (HasAttributeOfParent(facet, parentAttribute))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Complement of NotAssignedParentAttributes over the list returned by
		/// GetDerivedAttributes(true).
		/// </summary>
		public static IEnumerable<AttributeType> AssignedParentAttributes(this InternalElementType facet)
		{
			if (facet.IsFacet)
			{
				IObjectWithAttributes parent = facet.GetParent() as IObjectWithAttributes;
				if (parent != null)
				{
					foreach (AttributeType parentAttribute in parent.GetDerivedAttributes(true))
					{
						if (HasAttributeOfParent(facet, parentAttribute))
						{
							yield return parentAttribute;
						}
					}
				}
			}
		}
	}
}
