/*
 * Defines the type and member tables for the CAEX classes as two arrays inside binder, with
 * integer constants naming positions in them. The _ti_ constants index the TypeInfo array and the
 * _mi_ constants index the MemberInfo array. Members for XML attributes carry only their name.
 * Members for child elements are built by Element, which attaches the element names that come
 * after that element in ElementOrder. ElementOrder must therefore be filled before binder is
 * built.
 */
namespace CAEX_ClassModel
{
    using System.Linq;
    using Altova.TypeInfo;

    /// <summary>
    /// Type and member tables of the generated CAEX classes. Every index constant points into
    /// <see cref="binder"/>; a member stands for an XML attribute, a child element, or (unnamed) the
    /// element's text.
    /// </summary>
    public static class CAEX_ClassModel_TypeInfo
    {
        /// <summary>
        /// Child elements in CAEX 2.15 schema order; sequences of different CAEX types do not
        /// contradict each other, so one list serves all of them.
        /// </summary>
        internal static readonly string[] ElementOrder =
        {
            "Description", "Version", "Revision", "Copyright", "AdditionalInformation",
            "RevisionDate", "OldVersion", "NewVersion", "AuthorName", "Comment",
            "ExternalReference", "InstanceHierarchy", "InterfaceClassLib", "RoleClassLib", "SystemUnitClassLib",
            "DefaultValue", "Value", "RefSemantic", "Constraint",
            "Attribute", "ExternalInterface", "InternalElement", "SupportedRoleClass", "InternalLink",
            "RoleRequirements", "MappingObject", "AttributeNameMapping", "InterfaceNameMapping",
            "InterfaceClass", "RoleClass", "SystemUnitClass"
        };

        /// <summary>
        /// Each _ti_ constant equals the position of its TypeInfo in the first array passed to
        /// binder, from 0 to 50 for the 51 entries. The names are listed in ordinal order, so
        /// adding a type between two entries shifts every later position, and all following
        /// constants must be renumbered with it.
        /// </summary>
        public const int _altova_ti_altova_AttributeValueRequirementType = 0;
        public const int _altova_ti_altova_CAEXFileType = 1;
        public const int _altova_ti_altova_InternalElementType = 2;
        public const int _altova_ti_xs_altova_ENTITIES = 3;
        public const int _altova_ti_xs_altova_ENTITY = 4;
        public const int _altova_ti_xs_altova_ID = 5;
        public const int _altova_ti_xs_altova_IDREF = 6;
        public const int _altova_ti_xs_altova_IDREFS = 7;
        public const int _altova_ti_xs_altova_NCName = 8;
        public const int _altova_ti_xs_altova_NMTOKEN = 9;
        public const int _altova_ti_xs_altova_NMTOKENS = 10;
        public const int _altova_ti_xs_altova_NOTATION = 11;
        public const int _altova_ti_xs_altova_Name = 12;
        public const int _altova_ti_xs_altova_QName = 13;
        public const int _altova_ti_xs_altova_anySimpleType = 14;
        public const int _altova_ti_xs_altova_anyType = 15;
        public const int _altova_ti_xs_altova_anyURI = 16;
        public const int _altova_ti_xs_altova_base64Binary = 17;
        public const int _altova_ti_xs_altova_boolean = 18;
        public const int _altova_ti_xs_altova_byte2 = 19;
        public const int _altova_ti_xs_altova_date = 20;
        public const int _altova_ti_xs_altova_dateTime = 21;
        public const int _altova_ti_xs_altova_dateTimeType = 22;
        public const int _altova_ti_xs_altova_decimal2 = 23;
        public const int _altova_ti_xs_altova_double2 = 24;
        public const int _altova_ti_xs_altova_duration = 25;
        public const int _altova_ti_xs_altova_float2 = 26;
        public const int _altova_ti_xs_altova_gDay = 27;
        public const int _altova_ti_xs_altova_gMonth = 28;
        public const int _altova_ti_xs_altova_gMonthDay = 29;
        public const int _altova_ti_xs_altova_gYear = 30;
        public const int _altova_ti_xs_altova_gYearMonth = 31;
        public const int _altova_ti_xs_altova_hexBinary = 32;
        public const int _altova_ti_xs_altova_int2 = 33;
        public const int _altova_ti_xs_altova_integer = 34;
        public const int _altova_ti_xs_altova_language = 35;
        public const int _altova_ti_xs_altova_long2 = 36;
        public const int _altova_ti_xs_altova_negativeInteger = 37;
        public const int _altova_ti_xs_altova_nonNegativeInteger = 38;
        public const int _altova_ti_xs_altova_nonPositiveInteger = 39;
        public const int _altova_ti_xs_altova_normalizedString = 40;
        public const int _altova_ti_xs_altova_positiveInteger = 41;
        public const int _altova_ti_xs_altova_short2 = 42;
        public const int _altova_ti_xs_altova_string2 = 43;
        public const int _altova_ti_xs_altova_stringType = 44;
        public const int _altova_ti_xs_altova_time = 45;
        public const int _altova_ti_xs_altova_token = 46;
        public const int _altova_ti_xs_altova_unsignedByte = 47;
        public const int _altova_ti_xs_altova_unsignedInt = 48;
        public const int _altova_ti_xs_altova_unsignedLong = 49;
        public const int _altova_ti_xs_altova_unsignedShort = 50;

        /// <summary>
        /// Each _mi_ constant is the position of its MemberInfo in the second array of binder, from
        /// 0 to 16. Members are grouped by owning type, in the order of the type table, and sorted
        /// by name within each group. For example, a new CAEXFileType member placed between
        /// FileName and InstanceHierarchy would move the entries now at 6 to 16 up by one.
        /// </summary>
        public const int _altova_mi_altova_AttributeValueRequirementType_altova_Name = 0;
        public const int _altova_mi_altova_AttributeValueRequirementType_altova_NominalScaledType = 1;
        public const int _altova_mi_altova_AttributeValueRequirementType_altova_OrdinalScaledType = 2;
        public const int _altova_mi_altova_AttributeValueRequirementType_altova_UnknownType = 3;
        /// <summary>
        /// FileName and SchemaVersion are built with plain MemberInfo and stand for XML attributes;
        /// the other five CAEXFileType members go through Element. Their alphabetical position here
        /// only fixes the index, while the place where a new child element is inserted comes from
        /// ElementOrder.
        /// </summary>
        public const int _altova_mi_altova_CAEXFileType_altova_ExternalReference = 4;
        public const int _altova_mi_altova_CAEXFileType_altova_FileName = 5;
        public const int _altova_mi_altova_CAEXFileType_altova_InstanceHierarchy = 6;
        public const int _altova_mi_altova_CAEXFileType_altova_InterfaceClassLib = 7;
        public const int _altova_mi_altova_CAEXFileType_altova_RoleClassLib = 8;
        public const int _altova_mi_altova_CAEXFileType_altova_SchemaVersion = 9;
        public const int _altova_mi_altova_CAEXFileType_altova_SystemUnitClassLib = 10;
        public const int _altova_mi_altova_InternalElementType_altova_MappingObject = 11;
        public const int _altova_mi_altova_InternalElementType_altova_RefBaseSystemUnitPath = 12;
        public const int _altova_mi_altova_InternalElementType_altova_RoleRequirements = 13;
        /// <summary>
        /// Indices 14 to 16 point at three separate MemberInfo(null) entries, one for each of these
        /// simple types, so each constant keeps its own position even though the entries are alike.
        /// </summary>
        public const int _altova_mi_xs_altova_anyType_altova_unnamed = 14;
        public const int _altova_mi_xs_altova_dateTimeType_altova_unnamed = 15;
        public const int _altova_mi_xs_altova_stringType_altova_unnamed = 16;

        /// <summary>
        /// binder must stay below ElementOrder, because C# runs static field initialisers in
        /// textual order and Element passes ElementOrder to SkipWhile while this array is being
        /// built. With binder declared above it, SkipWhile would receive null and throw
        /// ArgumentNullException, and type initialisation of the class would fail.
        /// </summary>
        public static readonly InfoBinder binder = new InfoBinder(
            new[]
            {
                new TypeInfo("AttributeValueRequirementType"),
                new TypeInfo("CAEXFileType"),
                new TypeInfo("InternalElementType"),
                new TypeInfo("xs:ENTITIES"),
                new TypeInfo("xs:ENTITY"),
                new TypeInfo("xs:ID"),
                new TypeInfo("xs:IDREF"),
                new TypeInfo("xs:IDREFS"),
                new TypeInfo("xs:NCName"),
                new TypeInfo("xs:NMTOKEN"),
                new TypeInfo("xs:NMTOKENS"),
                new TypeInfo("xs:NOTATION"),
                new TypeInfo("xs:Name"),
                new TypeInfo("xs:QName"),
                new TypeInfo("xs:anySimpleType"),
                new TypeInfo("xs:anyType"),
                new TypeInfo("xs:anyURI"),
                new TypeInfo("xs:base64Binary"),
                new TypeInfo("xs:boolean"),
                new TypeInfo("xs:byte"),
                new TypeInfo("xs:date"),
                new TypeInfo("xs:dateTime"),
                new TypeInfo("xs:dateTimeType"),
                new TypeInfo("xs:decimal"),
                new TypeInfo("xs:double"),
                new TypeInfo("xs:duration"),
                new TypeInfo("xs:float"),
                new TypeInfo("xs:gDay"),
                new TypeInfo("xs:gMonth"),
                new TypeInfo("xs:gMonthDay"),
                new TypeInfo("xs:gYear"),
                new TypeInfo("xs:gYearMonth"),
                new TypeInfo("xs:hexBinary"),
                new TypeInfo("xs:int"),
                new TypeInfo("xs:integer"),
                new TypeInfo("xs:language"),
                new TypeInfo("xs:long"),
                new TypeInfo("xs:negativeInteger"),
                new TypeInfo("xs:nonNegativeInteger"),
                new TypeInfo("xs:nonPositiveInteger"),
                new TypeInfo("xs:normalizedString"),
                new TypeInfo("xs:positiveInteger"),
                new TypeInfo("xs:short"),
                new TypeInfo("xs:string"),
                new TypeInfo("xs:stringType"),
                new TypeInfo("xs:time"),
                new TypeInfo("xs:token"),
                new TypeInfo("xs:unsignedByte"),
                new TypeInfo("xs:unsignedInt"),
                new TypeInfo("xs:unsignedLong"),
                new TypeInfo("xs:unsignedShort")
            },
            new[]
            {
                new MemberInfo("Name"),
                Element("NominalScaledType"),
                Element("OrdinalScaledType"),
                Element("UnknownType"),
                Element("ExternalReference"),
                new MemberInfo("FileName"),
                Element("InstanceHierarchy"),
                Element("InterfaceClassLib"),
                Element("RoleClassLib"),
                new MemberInfo("SchemaVersion"),
                Element("SystemUnitClassLib"),
                Element("MappingObject"),
                new MemberInfo("RefBaseSystemUnitPath"),
                Element("RoleRequirements"),
                new MemberInfo(null),
                new MemberInfo(null),
                new MemberInfo(null)
            });

        /// <summary>
        /// The member of a child element; a new one is placed before the siblings that follow it in
        /// <see cref="ElementOrder"/>.
        /// </summary>
        internal static MemberInfo Element(string name)
        {
            // SkipWhile drops the names before the given one and Skip(1) drops that name itself,
            // leaving only the names that follow it. For example, Element("RoleClassLib") gets
            // "SystemUnitClassLib", "DefaultValue" and so on up to "SystemUnitClass", while
            // Element("SystemUnitClass"), the last entry, gets an empty sequence. A name that is
            // not in ElementOrder also gets an empty sequence, since SkipWhile then skips every
            // entry. The sequence is lazy and reads ElementOrder again each time it is enumerated.
            return new MemberInfo(name, ElementOrder.SkipWhile(n => n != name).Skip(1));
        }
    }
}
