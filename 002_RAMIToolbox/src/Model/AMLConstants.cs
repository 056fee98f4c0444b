/*
 * Holds the AutomationML base libraries as CAEX XML text, along with name lists of the attribute
 * types, role classes and interface classes that those libraries define. Each string constant is a
 * verbatim literal containing one library element, with no XML declaration and no enclosing
 * CAEXFile element, so a caller must place it inside a document. The interface and role libraries
 * refer to the attribute type library by its Name. That library must therefore be in the same
 * document for those references to resolve.
 */
using System.Collections.Generic;

namespace RAMIToolbox.Model
{
	/// <summary>
	/// Holds only const and static members, so callers use it without creating an instance.
	/// </summary>
	class AMLConstants
	{
		/// <summary>
		/// Interface classes nest under AutomationMLBaseInterface, and ExternalDataConnector and
		/// Communication have children of their own. RefBaseClassPath gives only the parent's short
		/// name. Quotes are doubled because this is a verbatim literal, and the text ends with a
		/// newline and indentation after the closing tag.
		/// </summary>
		public const string AMLInterfaceClassLib = @"<InterfaceClassLib Name=""AutomationMLInterfaceClassLib"">
            <Description>Standard Automation Markup Language Interface Class Library</Description>
            <Version>2.10.0</Version>
            <InterfaceClass Name=""AutomationMLBaseInterface"">
              <InterfaceClass Name=""Order"" RefBaseClassPath=""AutomationMLBaseInterface"">
                <Attribute Name=""Direction"" AttributeDataType=""xs:string"" RefAttributeType=""AutomationMLBaseAttributeTypeLib/Direction"" />
              </InterfaceClass>
              <InterfaceClass Name=""Port"" RefBaseClassPath=""AutomationMLBaseInterface"">
                <Attribute Name=""Direction"" AttributeDataType=""xs:string"" RefAttributeType=""AutomationMLBaseAttributeTypeLib/Direction"">
                  <Constraint Name=""AllowedValues"" >
                    <NominalScaledType >
                      <RequiredValue>In</RequiredValue>
                      <RequiredValue>Out</RequiredValue>
                      <RequiredValue>InOut</RequiredValue>
                    </NominalScaledType >
                  </Constraint >
                </Attribute >
                <Attribute Name=""Cardinality"" RefAttributeType=""AutomationMLBaseAttributeTypeLib/Cardinality"">
                  <Attribute Name=""MinOccur"" AttributeDataType=""xs:unsignedInt"" />
                  <Attribute Name=""MaxOccur"" AttributeDataType=""xs:unsignedInt"" />
                </Attribute>
                <Attribute Name=""Category"" AttributeDataType=""xs:string"" RefAttributeType=""AutomationMLBaseAttributeTypeLib/Category"" />
              </InterfaceClass>
              <InterfaceClass Name=""PPRConnector"" RefBaseClassPath=""AutomationMLBaseInterface"" />
              <InterfaceClass Name=""ExternalDataConnector"" RefBaseClassPath=""AutomationMLBaseInterface"">
                <Attribute Name=""refURI"" AttributeDataType=""xs:anyURI"" RefAttributeType=""AutomationMLBaseAttributeTypeLib/refURI"" />
                <InterfaceClass Name=""COLLADAInterface"" RefBaseClassPath=""ExternalDataConnector"" />
                <InterfaceClass Name=""PLCopenXMLInterface"" RefBaseClassPath=""ExternalDataConnector"" />
                <InterfaceClass Name=""ExternalDataReference"" RefBaseClassPath=""ExternalDataConnector"">
                  <Attribute Name=""MIMEType"" AttributeDataType=""xs:string"" RefAttributeType=""AutomationMLBaseAttributeTypeLib/MIMEType"" />
                </InterfaceClass>
              </InterfaceClass>
              <InterfaceClass Name=""Communication"" RefBaseClassPath=""AutomationMLBaseInterface"">
                <InterfaceClass Name=""SignalInterface"" RefBaseClassPath=""Communication"" />
              </InterfaceClass>
            </InterfaceClass>
          </InterfaceClassLib>
        ";

		/// <summary>
		/// Every role class derives from AutomationMLBaseRole, and only Structure has child
		/// classes. Group carries an AssociatedFacet attribute whose type comes from the attribute
		/// type library.
		/// </summary>
		public const string AMLRoleClassLib = @"<RoleClassLib Name=""AutomationMLBaseRoleClassLib"">
            <Description>Automation Markup Language base role class library</Description>
            <Version>2.10.0</Version>
            <RoleClass Name=""AutomationMLBaseRole"">
              <RoleClass Name=""Group"" RefBaseClassPath=""AutomationMLBaseRole"">
                <Attribute Name=""AssociatedFacet"" AttributeDataType=""xs:string"" RefAttributeType=""AutomationMLBaseAttributeTypeLib/AssociatedFacet"" />
              </RoleClass>
              <RoleClass Name=""Facet"" RefBaseClassPath=""AutomationMLBaseRole"" />
              <RoleClass Name=""Resource"" RefBaseClassPath=""AutomationMLBaseRole"" />
              <RoleClass Name=""Product"" RefBaseClassPath=""AutomationMLBaseRole"" />
              <RoleClass Name=""Process"" RefBaseClassPath=""AutomationMLBaseRole"" />
              <RoleClass Name=""Structure"" RefBaseClassPath=""AutomationMLBaseRole"">
                <RoleClass Name=""ProductStructure"" RefBaseClassPath=""Structure"" />
                <RoleClass Name=""ProcessStructure"" RefBaseClassPath=""Structure"" />
                <RoleClass Name=""ResourceStructure"" RefBaseClassPath=""Structure"" />
              </RoleClass>
              <RoleClass Name=""ExternalData"" RefBaseClassPath=""AutomationMLBaseRole"" />
            </RoleClass>
          </RoleClassLib>
        ";

		/// <summary>
		/// AutomationMLBaseAttributeTypeLib is the target of every RefAttributeType path in the
		/// other two constants. Direction limits its values to In, Out and InOut, while Cardinality
		/// and AssociatedExternalValue are composite types built from child attributes.
		/// </summary>
		public const string AMLAttributeTypeLib = @"<AttributeTypeLib Name=""AutomationMLBaseAttributeTypeLib"">
            <Description>Standard Automation Markup Language Attribute Type Library</Description>
            <Version>2.10.0</Version>
            <AttributeType Name=""Direction"" AttributeDataType=""xs:string"">
              <Constraint Name=""AllowedValues"">
                <NominalScaledType>
                  <RequiredValue>In</RequiredValue>
                  <RequiredValue>Out</RequiredValue>
                  <RequiredValue>InOut</RequiredValue>
                </NominalScaledType>
              </Constraint>
            </AttributeType>
            <AttributeType Name=""Cardinality"">
              <Attribute Name=""MinOccur"" AttributeDataType=""xs:unsignedInt"" />
              <Attribute Name=""MaxOccur"" AttributeDataType=""xs:unsignedInt"" />
            </AttributeType>
            <AttributeType Name=""Category"" AttributeDataType=""xs:string"" />
            <AttributeType Name=""refURI"" AttributeDataType=""xs:anyURI"" />
            <AttributeType Name=""AssociatedFacet"" AttributeDataType=""xs:string"" />
            <AttributeType Name=""ListType"" />
            <AttributeType Name=""OrderedListType"" />
            <AttributeType Name=""LocalizedAttribute"" AttributeDataType=""xs:string"" />
            <AttributeType Name=""AssociatedExternalValue"">
              <Attribute Name=""refCAEXAttribute"" />
              <Attribute Name=""refURI"" RefAttributeType=""AutomationMLBaseAttributeTypeLib/refURI"" />
              <Attribute Name=""Direction"" RefAttributeType=""AutomationMLBaseAttributeTypeLib/Direction"" />
            </AttributeType>
            <AttributeType Name=""MIMEType"" AttributeDataType=""xs:string"" />
            <AttributeType Name=""DocLang"" AttributeDataType=""xs:string"" />
          </AttributeTypeLib>
        ";

		/// <summary>
		/// Plain type names rather than paths. static readonly fixes only the reference, so the
		/// list can still be changed, and one instance is shared by every caller.
		/// </summary>
		public static readonly List<string> AMLAttributeTypes = new List<string>
		{
			"Direction",
			"Cardinality",
			"Category",
			"refURI",
			"AssociatedFacet",
			"ListType",
			"OrderedListType",
			"AssociatedExternalValue",
			"MIMEType",
			"DocLang"
		};

		/// <summary>
		/// Role classes as paths below the root: the root comes first, first-level classes appear
		/// bare, and Structure's children are prefixed, so ProductStructure is listed as
		/// Structure/ProductStructure.
		/// </summary>
		public static readonly List<string> AMLRoleClasses = new List<string>
		{
			"AutomationMLBaseRole",
			"Group",
			"Facet",
			"Resource",
			"Product",
			"Process",
			"Structure",
			"Structure/ProductStructure",
			"Structure/ProcessStructure",
			"Structure/ResourceStructure",
			"ExternalData"
		};
		/// <summary>
		/// Uses the same path scheme for interface classes, so COLLADAInterface, which sits under
		/// ExternalDataConnector, is listed as ExternalDataConnector/COLLADAInterface.
		/// </summary>
		public static readonly List<string> AMLInterfaceClasses = new List<string>
		{
			"AutomationMLBaseInterface",
			"Order",
			"Port",
			"PPRConnector",
			"ExternalDataConnector",
			"ExternalDataConnector/COLLADAInterface",
			"ExternalDataConnector/PLCopenXMLInterface",
			"ExternalDataConnector/ExternalDataReference",
			"Communication",
			"Communication/SignalInterface"
		};
	}
}
