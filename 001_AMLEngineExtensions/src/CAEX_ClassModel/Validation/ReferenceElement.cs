using System.Xml;
using CAEX_ClassModel.XmlExtension;

namespace CAEX_ClassModel.Validation
{
	/// <summary>
	/// An element that refers to another one through one of its XML attributes. Two reference
	/// elements are equal when they name the same element and the same attribute.
	/// </summary>
	public class ReferenceElement
	{
		public ReferenceElement(XmlElement element, string referenceAttributeName)
		{
			Element = element;
			ReferenceAttributeName = referenceAttributeName;
			IsValid = true;
		}

		/// <summary>
		/// The element that holds the reference attribute.
		/// </summary>
		public XmlElement Element { get; private set; }

		/// <summary>
		/// The name of the XML attribute that holds the reference.
		/// </summary>
		public string ReferenceAttributeName { get; private set; }

		/// <summary>
		/// The current value of the reference attribute, as written.
		/// </summary>
		public string ReferenceValue
		{
			get { return Element.GetAttributeValue(ReferenceAttributeName); }
		}

		/// <summary>
		/// False once the key the reference is filed under no longer matches its value.
		/// </summary>
		public bool IsValid { get; set; }

		public override bool Equals(object obj)
		{
			ReferenceElement other = obj as ReferenceElement;
			return other != null && other.Element == Element && other.ReferenceAttributeName == ReferenceAttributeName;
		}

		public override int GetHashCode()
		{
			return Element.GetHashCode() ^ (ReferenceAttributeName ?? string.Empty).GetHashCode();
		}
	}
}
