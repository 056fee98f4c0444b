using Altova.Xml;
using CAEX_ClassModel.Validation;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

#pragma warning disable 1591

namespace CAEX_ClassModel
{
	#region AutomationML_StandardRoleClass
	/// <summary>
	/// Same paths as AutomationMLBaseRoleClassLib in CAEX_ClassModel form; the two sets must be
	/// kept equal by hand.
	/// </summary>
	public static class AutomationML_StandardRoleClass
	{
		public const String FACET_ROLECLASS = "AutomationMLBaseRoleClassLib/AutomationMLBaseRole/Facet";
		public const String AUTOMATIONMLBASE_ROLECLASS = "AutomationMLBaseRoleClassLib/AutomationMLBaseRole";
		public const String GROUP_ROLECLASS = "AutomationMLBaseRoleClassLib/AutomationMLBaseRole/Group";
		public const String PORT_ROLECLASS = "AutomationMLBaseRoleClassLib/AutomationMLBaseRole/Port";
		public const String PROCESS_ROLECLASS = "AutomationMLBaseRoleClassLib/AutomationMLBaseRole/Process";
		public const String PROCESS_STRUCTURE_ROLECLASS = "AutomationMLBaseRoleClassLib/AutomationMLBaseRole/Structure/ProcessStructure";
		public const String PRODUCT_ROLECLASS = "AutomationMLBaseRoleClassLib/AutomationMLBaseRole/Product";
		public const String PRODUCT_STRUCTURE_ROLECLASS = "AutomationMLBaseRoleClassLib/AutomationMLBaseRole/Structure/ProductStructure";
		public const String PROPERTYSET_ROLECLASS = "AutomationMLBaseRoleClassLib/AutomationMLBaseRole/PropertySet";
		public const String RESOURCE_ROLECLASS = "AutomationMLBaseRoleClassLib/AutomationMLBaseRole/Resource";
		public const String RESOURCE_STRUCTURE_ROLECLASS = "AutomationMLBaseRoleClassLib/AutomationMLBaseRole/Structure/ResourceStructure";
		public const String STRUCTURE_ROLECLASS = "AutomationMLBaseRoleClassLib/AutomationMLBaseRole/Structure";
	}
	#endregion
}

namespace CAEX_ClassModel.Validation
{
	#region Validation
	/// <summary>
	/// repair actions that can be applied when validating documents or elements.
	/// </summary>
	[Flags]
	public enum RepairTypeEnum
	{
		/// <summary>
		/// nothing todo
		/// </summary>
		None = 0,

		/// <summary>
		/// generates a unique id when empty
		/// </summary>
		GenerateUniqueIDWhenEmpty = 1,

		/// <summary>
		/// generates a unique id for doubles
		/// </summary>
		GenerateUniqueIDForDoubles = 4,

		/// <summary>
		/// generates a name for empty names
		/// </summary>
		GenerateNameWhenEmpty = 8,

		/// <summary>
		/// remove reference when empty
		/// </summary>
		RemoveEmptyReference = 16,

		/// <summary>
		/// remove unresolved id reference
		/// </summary>
		RemoveUnresolvedIDReference = 32,

		/// <summary>
		/// remove unresolved path reference
		/// </summary>
		RemoveUnresolvedPathReference = 64,

		/// <summary>
		/// Rename Path References for doubles
		/// </summary>
		RenameClassPathForDoubles = 128,

		/// <summary>
		/// Create a new writer header
		/// </summary>
		CreateWriterHeader = 256,

		/// <summary>
		/// Create or move the attribute at the writer header
		/// </summary>
		CreateAutomationMLVersion = 512,

		/// <summary>
		/// Add a new AutomationML schema location
		/// </summary>
		AddSchemaLocation = 1024,

		/// <summary>
		/// Set version to schema version
		/// </summary>
		SetSchemaVersion = 2048,

		/// <summary>
		/// Load External References
		/// </summary>
		LoadExternalReference = 4096,

		/// <summary>
		/// Generates a valid GUID
		/// </summary>
		GenerateValidGUID = 8192,

		/// <summary>
		/// Tries to find an interface from an uri or internal link
		/// </summary>
		TryFindInterfaceInInternalLink = 16384,

        /// <summary>
        /// Removes an attribute alias
        /// </summary>
        RemoveAlias = 32768,

        /// <summary>
        /// Tries to find the referenced class by key
        /// </summary>
        TryFindClassReference = 65536,

        /// <summary>
        /// generates a unique name for classes with the same path
        /// </summary>
        GenerateUniqueNameForDoubleClasses = 131072,

        /// <summary>
        /// generates a unique name (alias) for doubles
        /// </summary>
        GenerateUniqueNameForDoubles = 262144,
	}

	/// <summary>
	/// the kind of update that was performed
	/// </summary>
	public enum UpdateActionEnum
	{
		/// <summary>
		/// a path reference was changed
		/// </summary>
		PathReferenceChanged,

		/// <summary>
		/// an id reference was changed
		/// </summary>
		IDReferenceChanged,

		/// <summary>
		/// the update task is completed
		/// </summary>
		UpdateTaskCompleted,

		/// <summary>
		/// an element was repaired
		/// </summary>
		ElementRepaired,

		/// <summary>
		/// a library was added
		/// </summary>
		AddLibrary
	}

	/// <summary>
	/// the validation type that caused the validation action
	/// </summary>
	public enum ValidationTypeEnum
	{
		/// <summary>
		/// validation of an id in the document
		/// </summary>
		IDValidation,

		/// <summary>
		/// validation of a class path in the SystemUnitClassLib or RoleClassLib
		/// </summary>
		ClassPathValidation,

		/// <summary>
		/// validation of an attribute path
		/// </summary>
		AttributePathValidation,

		/// <summary>
		/// validation of a path reference
		/// </summary>
		PathReferenceValidation,

		/// <summary>
		/// validation of an element name
		/// </summary>
		NameValidation,

		/// <summary>
		/// validation of an id reference
		/// </summary>
		IDReferenceValidation,

		/// <summary>
		/// validation of an attribute alias
		/// </summary>
		AliasValidation,

		/// <summary>
		/// validation of an attribute with alias reference (needs merge)
		/// </summary>
		MergableAliasReferenceValidation,

		/// <summary>
		/// validation of an attribute with alias reference (not found at reference class)
		/// </summary>
		MissingAliasReferenceValidation,

		/// <summary>
		/// validation of an external file reference
		/// </summary>
		FileReferenceValidation,

		/// <summary>
		/// validation of an attribute reference of an role used object
		/// </summary>
		RoleAttributeReferenceValidation,

		/// <summary>
		/// validation of an referenced interface of an role used object
		/// </summary>
		RoleInterfaceReferenceValidation,
		
		/// <summary>
		/// validation of an attribute reference of an system unit used object
		/// </summary>
		SystemUnitClassAttributeReferenceValidation,

		/// <summary>
		/// validation of an referenced interface of an system unit object
		/// </summary>
		SystemUnitClassInterfaceReferenceValidation,

		/// <summary>
		/// Validation of cyclic dependencies
		/// </summary>
		CyclicDependency,

		/// <summary>
		/// Validation of AutomationML meta data
		/// </summary>
		AutomationMLMetaDataValidation
	}
	#endregion
}

namespace CAEX_ClassModel
{
	#region Interfaces
	/// <summary>
	///  represents a base class which uses the ClassAttribut RefBaseClassPath
	/// </summary>
	public interface IClassWithBaseClassReference : IObjectWithAttributes
	{
		/// <summary>
		///  read the Value of the RefBaseClassPath Field
		/// </summary>
		MemberAttribute_RefBaseClassPath GetRefBaseClassPath
		{
			// The base class reference attribute, which may be absent; callers check Exists before
			// they read Value.
			get;
		}

		/// <summary>
		///  sets the ReferencedClassName - use ReferencedClassPath instead
		/// </summary>	
		[System.Obsolete("SetRefBaseClassPath is deprecated, please use ReferencedClassPath instead.")]
		String SetRefBaseClassPath
		{
			set;
		}

		/// <summary>
		/// gets the name of the ReferencedClass (ClassName to search)
		/// </summary>
		String ReferencedClassName
		{
			get;
		}

		/// <summary>
		/// gets or sets the path to the ReferencedClass (its name and superior elements)
		/// </summary>
		String ReferencedClassPath
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the Name field of the referenced class
		/// </summary>
		String ClassName
		{
			get;
		}

		/// <summary>
		/// gets or sets the reference to the base class
		/// </summary>
		IClassWithBaseClassReference BaseClass
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the ID value
		/// </summary>
		String IDValue
		{
			get;
		}

		/// <summary>
		/// Generate derivation queue of other elements from this object.
		/// </summary>
		/// <typeparam name="T">type of generic</typeparam>
		/// <param name="startElement">base element</param>
		/// <returns>Queue of elements that this element is based on</returns>
		Queue<IClassWithBaseClassReference> GetReferenceHierarchy<T>(T startElement) where T : class, IClassWithBaseClassReference;
	}

	/// <summary>
	/// Implemented by classes that can produce an instance object of themselves.
	/// </summary>
	public interface IInstantiable
	{
		Altova.Xml.TypeBase CreateClassInstance();
	}

	/// <summary>
	/// handles create new methods of the header element
	/// </summary>
	internal interface INewHeaderMethods
	{
		/// <summary>
		/// Create a new Description element
		/// </summary>
		/// <returns>the new description element</returns>
		DescriptionType New_Description();

		/// <summary>
		/// Create a new Version element
		/// </summary>
		/// <returns>the new Version element</returns>
		VersionType New_Version();

		/// <summary>
		/// Create a new Revision element
		/// </summary>
		/// <param name="date">assigned date</param>
		/// <param name="author">assigned author</param>
		/// <param name="asFirst">should be the first child or last</param>
		/// <returns>the new Revision element</returns>
		RevisionType New_Revision(Altova.Types.DateTime date, String author, Boolean asFirst = true);

		/// <summary>
		/// Create a new Copyright element
		/// </summary>
		/// <returns>the new Copyright element</returns>
		CopyrightType New_Copyright();

		/// <summary>
		/// Create a new AdditionalInformation element
		/// </summary>
		/// <param name="asFirst">sort it as first child</param>
		/// <returns>the new AdditionalInformation Element</returns>
		xs.anyType New_AdditionalInformation(Boolean asFirst = true);
	}

	/// <summary>
	///  handles new instances methods of class RevisionType
	/// </summary>
	internal interface INewRevisionMethods
	{
		/// <summary>
		/// Create a new OldVersion element
		/// </summary>
		/// <returns>the new OldVersion element.</returns>
		xs.stringType New_OldVersion();

		/// <summary>
		/// Create a new NewVersion element
		/// </summary>
		/// <returns>the new NewVersion element</returns>
		xs.stringType New_NewVersion();

		/// <summary>
		/// Create a new Comment element
		/// </summary>
		/// <returns>the new Comment element</returns>
		xs.stringType New_Comment();
	}

	/// <summary>
	/// handles technical methods for all classes which contains the interface field
	/// </summary>
	public interface IObjectWithAttributes
	{
		/// <summary>
		/// Get AttributeType of type RefUriAttribute
		/// </summary>
		RefURIAttributeType RefURIAttribute { get; }

		/// <summary>
		/// Gets a frame attribute
		/// </summary>
		FrameAttributeType FrameAttribute { get; }

		/// <summary>
		/// Created a new frame attribute
		/// </summary>
		FrameAttributeType New_FrameAttribute(FrameValues frameValues);

		/// <summary>
		/// Get the element interface node of the Class Object - syntactic sugar
		/// </summary>
		/// <returns>The Interface node for this object - null if no node found</returns>
		MemberElement_Attribute getAttributeField();
		
		/// <summary>
		/// Create a new Attribute element
		/// </summary>
		/// <param name="attributeName">Name of the new Attribute element </param>
		/// <returns>New Attribute element</returns>
		AttributeType New_Attribute(String attributeName);
		
		/// <summary>
		/// Insert a new Attribute DOM element to the XmlDocument by using InsertBefore().
		/// </summary>
		/// <param name="attributeElement">The Attribute element that should be inserted</param>
		void Insert_Attribute(AttributeType attributeElement);

		/// <summary>
		/// Gets the attribute by name
		/// </summary>
		/// <param name="name">attribute key</param>
		/// <returns>Attribute with key or null</returns>
		AttributeType GetAttribute(String name);

		/// <summary>
		/// Gets all attribute elements from this and all base class elements
		/// </summary>
		/// <param name="includeOwn">include attributes of this object</param>
		/// <returns>list of all attributes of this and all base classes</returns>
		List<AttributeType> GetDerivedAttributes(Boolean includeOwn = true);
	}

	/// <summary>
	/// handles technical methods for objects which contains an external interface
	/// </summary>
	public interface IObjectWithExternalInterface
	{
		/// <summary>
		/// Gets all external interfaces from this and all base class elements
		/// </summary>
		/// <param name="includeOwn">include external interfaces of this object</param>
		/// <returns>list of all external interfaces of this and all base classes</returns>
		List<InterfaceClassType> GetDerivedInterfaces(Boolean includeOwn = true);

		/// <summary>
		/// Gets all ExternalInterface elements of this object
		/// </summary>
		/// <returns>an enumerable of all ExternalInterface elements of this object</returns>
		IEnumerable<InterfaceClassType> GetExternalInterfaces();

		/// <summary>
		/// Insert a new ExternalInterface DOM element to the XmlDocument by using InsertBefore().
		/// </summary>
		/// <param name="interfaceElement">The ExternalInterface element that should be inserted</param>
		/// <param name="asFirst">true/false should the first child</param>
		void Insert_ExternalInterface(InterfaceClassType interfaceElement, Boolean asFirst = true);
	}
	
	/// <summary>
	/// represents technical methods for RoleRequirementType elements
	/// </summary>
	public interface IObjectWithRoleReference
	{
		/// <summary>
		/// return the role reference string
		/// </summary>
		String RoleReference {
			// Full slash-separated role class path, for example
			// "AutomationMLBaseRoleClassLib/AutomationMLBaseRole/Group".
			get; set;
		}
	}

	#endregion
}
