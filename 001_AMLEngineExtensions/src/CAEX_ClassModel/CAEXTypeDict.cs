namespace CAEX_ClassModel
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// The wrapper class of each CAEX element name, and a creator for each wrapper.
    /// </summary>
    public class CAEXTypeDict : Dictionary<string, Type>
    {
        private static readonly CAEXTypeDict instance = new CAEXTypeDict();

        private CAEXTypeDict()
        {
            Add("CAEXFile", typeof(CAEXFileType));
            Add("ExternalReference", typeof(ExternalReferenceType));
            Add("Revision", typeof(RevisionType));
            Add("InstanceHierarchy", typeof(InstanceHierarchyType));
            Add("InterfaceClassLib", typeof(InterfaceClassLibType));
            Add("RoleClassLib", typeof(RoleClassLibType));
            Add("SystemUnitClassLib", typeof(SystemUnitClassLibType));
            Add("InternalElement", typeof(InternalElementType));
            Add("SystemUnitClass", typeof(SystemUnitFamilyType));
            Add("RoleClass", typeof(RoleFamilyType));
            Add("InterfaceClass", typeof(InterfaceFamilyType));
            Add("ExternalInterface", typeof(ExternalInterfaceType));
            Add("Attribute", typeof(AttributeType));
            Add("RoleRequirements", typeof(RoleRequirementsType));
            Add("SupportedRoleClass", typeof(SupportedRoleClassType));
            Add("InternalLink", typeof(InternalLinkType));
            Add("MappingObject", typeof(MappingType));
            Add("Constraint", typeof(AttributeValueRequirementType));

            Creators = new Dictionary<string, Func<XmlNode, Altova.Xml.TypeBase>>();
            foreach (KeyValuePair<string, Type> entry in this)
            {
                System.Reflection.ConstructorInfo constructor = entry.Value.GetConstructor(new[] { typeof(XmlNode) });
                Creators.Add(Key(entry.Key), constructor == null ? null : (Func<XmlNode, Altova.Xml.TypeBase>)(n => (Altova.Xml.TypeBase)constructor.Invoke(new object[] { n })));
            }

            // The CAEXFile of a known document is its one wrapper, which holds the tables.
            Creators[Key("CAEXFile")] = n =>
            {
                CAEXDocument document = CAEXDocument.CaexDocument(n.OwnerDocument);
                return document != null && document.CAEXFile.Node == n ? document.CAEXFile : new CAEXFileType(n);
            };
        }

        public static CAEXTypeDict Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The creators of the wrappers, by <see cref="Key"/> of the element name; null for a class
        /// without a constructor taking an XmlNode.
        /// </summary>
        public Dictionary<string, Func<XmlNode, Altova.Xml.TypeBase>> Creators { get; private set; }

        /// <summary>
        /// The wrapper class of the element name, or null for an unknown name.
        /// </summary>
        public new Type this[string elementName]
        {
            get
            {
                Type type;
                return TryGetValue(elementName, out type) ? type : null;
            }
        }

        /// <summary>
        /// The key of an element name in <see cref="Creators"/>: the name without namespace prefix.
        /// </summary>
        public static string Key(string elementName)
        {
            return elementName.Substring(elementName.IndexOf(':') + 1);
        }
    }
}
