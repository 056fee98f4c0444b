using System.Xml;
using CAEX_ClassModel.XmlExtension;

namespace CAEX_ClassModel.Validation
{
	/// <summary>
	/// One validation issue: the element concerned, the key of the issue and the repairs that
	/// <see cref="CAEXTables.Repair"/> can apply to it.
	/// </summary>
	public class ValidationElement
	{
		public ValidationElement(XmlElement element, ValidationKey key)
		{
			Element = element;
			Key = key;
			AvailableRepairOptions = RepairTypeEnum.None;
		}

		/// <summary>
		/// The element the issue is reported on.
		/// </summary>
		public XmlElement Element { get; private set; }

		/// <summary>
		/// The key text (ID, path, alias or meta data key) and the kind of validation.
		/// </summary>
		public ValidationKey Key { get; private set; }

		/// <summary>
		/// The repairs offered for this issue.
		/// </summary>
		public RepairTypeEnum AvailableRepairOptions { get; set; }

		/// <summary>
		/// The XML attribute the issue is about, or null for the Name or ID of the element.
		/// </summary>
		public string ValidatedAttribute { get; set; }

		/// <summary>
		/// The element a reference can be redirected to by a repair, if one was found.
		/// </summary>
		public XmlElement RepairWith { get; set; }

		/// <summary>
		/// The wrapper of the element.
		/// </summary>
		public CAEXBasicObject CAEXElement
		{
			get { return Element.CreateCAEXWrapper() as CAEXBasicObject; }
		}

		/// <summary>
		/// A one line text of the issue, as the obsolete error lists show it.
		/// </summary>
		public string OldGeneratedValidationText
		{
			get
			{
				string where = Element.Name + " '" + (Element.GetAttributeValue("Name") ?? Element.GetAttributeValue("ID") ?? string.Empty) + "'";
				string attribute = string.IsNullOrEmpty(ValidatedAttribute) ? string.Empty : " (" + ValidatedAttribute + ")";
				return string.Format("{0}: {1} '{2}' at {3}{4}", Key.ValidationType, Text(Key.ValidationType), Key.Key, where, attribute);
			}
		}

		private static string Text(ValidationTypeEnum type)
		{
			switch (type)
			{
				case ValidationTypeEnum.IDValidation: return "empty, invalid or duplicate ID";
				case ValidationTypeEnum.ClassPathValidation: return "empty or duplicate name";
				case ValidationTypeEnum.AttributePathValidation: return "duplicate attribute name";
				case ValidationTypeEnum.IDReferenceValidation:
				case ValidationTypeEnum.PathReferenceValidation: return "empty or unresolved reference";
				case ValidationTypeEnum.CyclicDependency: return "reference to itself";
				default: return "invalid";
			}
		}
	}
}
