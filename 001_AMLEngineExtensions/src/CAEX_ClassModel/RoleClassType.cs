namespace CAEX_ClassModel
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    /// <summary>
    /// class for accessing a single element or data of a role class
    /// </summary>
    public class RoleClassType : CAEXObjectWithAttributes, IClassWithBaseClassReference
    {
        public RoleClassType(XmlNode init) : base(init)
        {
        }

        public MemberAttribute_RefBaseClassPath RefBaseClassPath
        {
            get { return new MemberAttribute_RefBaseClassPath(this); }
        }

        public MemberElement<ExternalInterfaceType> ExternalInterface
        {
            get { return new MemberElement<ExternalInterfaceType>(this, "ExternalInterface", n => new ExternalInterfaceType(n)); }
        }

        public IEnumerable<InterfaceClassType> ExternalInterfaces()
        {
            return ExternalInterface;
        }

        #region IClassWithBaseClassReference

        public MemberAttribute_RefBaseClassPath GetRefBaseClassPath
        {
            get { return RefBaseClassPath; }
        }

        [Obsolete("SetRefBaseClassPath is deprecated, please use ReferencedClassPath instead.")]
        public string SetRefBaseClassPath
        {
            set { RefBaseClassPath.Value = value; }
        }

        public string ReferencedClassName
        {
            get { return ClassReference.LastPart(RefBaseClassPath.Value); }
        }

        public string ReferencedClassPath
        {
            get { return RefBaseClassPath.Value; }
            set { RefBaseClassPath.Value = value; }
        }

        public string ClassName
        {
            get { return Name.Value; }
        }

        public IClassWithBaseClassReference BaseClass
        {
            get { return ClassReference.GetBaseClass(this); }
            set { ClassReference.SetBaseClass(this, value); }
        }

        public string IDValue
        {
            get { return ID.Value; }
        }

        public Queue<IClassWithBaseClassReference> GetReferenceHierarchy<T>(T startElement) where T : class, IClassWithBaseClassReference
        {
            return ClassReference.Hierarchy(startElement);
        }

        #endregion
    }

    /// <summary>
    /// class for accessing a single element or data of RoleClass
    /// </summary>
    public class RoleFamilyType : RoleClassType, IInstantiable
    {
        public RoleFamilyType(XmlNode init) : base(init)
        {
        }

        public MemberElement<RoleFamilyType> RoleClass
        {
            get { return new MemberElement<RoleFamilyType>(this, "RoleClass", n => new RoleFamilyType(n)); }
        }

        public IEnumerable<RoleFamilyType> RoleClassChildren()
        {
            return RoleClass;
        }

        /// <summary>
        /// Creates a detached RoleRequirements that refers to this class, with copies of its own
        /// and inherited attributes and of its external interfaces (with new IDs).
        /// </summary>
        public Altova.Xml.TypeBase CreateClassInstance()
        {
            XmlDocument document = Node.OwnerDocument;
            RoleRequirementsType instance = new RoleRequirementsType(document.CreateElement("RoleRequirements"))
            {
                RefBaseRoleClassPath = { Value = getFullNodePath(Node) }
            };
            foreach (AttributeType attribute in GetDerivedAttributes())
                instance.Insert_Attribute(new AttributeType(document.ImportNode(attribute.Node, true)));
            foreach (InterfaceClassType externalInterface in ExternalInterface)
                instance.Insert_ExternalInterface(new ExternalInterfaceType(document.ImportNode(externalInterface.Node, true)) { ID = { Value = Guid.NewGuid().ToString("D") } }, false);
            return instance;
        }
    }

    /// <summary>
    /// class for accessing a single element or data of RoleRequirements
    /// </summary>
    public class RoleRequirementsType : CAEXBasicObject, IObjectWithRoleReference
    {
        public RoleRequirementsType(XmlNode init) : base(init)
        {
        }

        public MemberAttribute RefBaseRoleClassPath
        {
            get { return new MemberAttribute(this, "RefBaseRoleClassPath"); }
        }

        public MemberElement_Attribute Attribute
        {
            get { return new MemberElement_Attribute(this); }
        }

        public MemberElement<ExternalInterfaceType> ExternalInterface
        {
            get { return new MemberElement<ExternalInterfaceType>(this, "ExternalInterface", n => new ExternalInterfaceType(n)); }
        }

        /// <summary>
        /// The required role class path (RefBaseRoleClassPath).
        /// </summary>
        public string RoleReference
        {
            get { return RefBaseRoleClassPath.Value; }
            set { RefBaseRoleClassPath.Value = value; }
        }

        public void Insert_Attribute(AttributeType attribute)
        {
            InsertChild(attribute.Node);
        }

        public void Insert_ExternalInterface(InterfaceClassType externalInterface, bool asFirst = true)
        {
            InsertChild(externalInterface.Node, asFirst);
        }

        /// <summary>
        /// The role class with the given path, or null.
        /// </summary>
        public RoleFamilyType getReferencedRoleClass(string roleClassPath)
        {
            XmlNode node = getReferencedClass(roleClassPath);
            return node != null && node.Name == "RoleClass" ? new RoleFamilyType(node) : null;
        }

        /// <summary>
        /// Fills the external interfaces that refer to an interface class with the attributes of an
        /// instance of that class.
        /// </summary>
        public void ResolveExternalInterfaceReferences()
        {
            foreach (InterfaceClassType externalInterface in ExternalInterface)
            {
                XmlNode interfaceClass = externalInterface.RefBaseClassPath.Exists() ? getReferencedClass(externalInterface.RefBaseClassPath.Value) : null;
                if (interfaceClass != null && interfaceClass.Name == "InterfaceClass")
                    externalInterface.MergeContent(new InterfaceFamilyType(interfaceClass).CreateClassInstance() as InterfaceClassType);
            }
        }

        /// <summary>
        /// Merges the content of <paramref name="roleToMergeWith"/> into this one: its attributes
        /// replace those of the same name or are added, its external interfaces are added, and
        /// its RefBaseRoleClassPath is kept when this one has none.
        /// </summary>
        /// <returns>this object</returns>
        public RoleRequirementsType MergeContent(RoleRequirementsType roleToMergeWith)
        {
            if (roleToMergeWith == null)
                return this;
            foreach (AttributeType attribute in roleToMergeWith.Attribute)
            {
                XmlNode copy = Node.OwnerDocument.ImportNode(attribute.Node, true);
                AttributeType own = Attribute.FirstOrDefault(a => a.Name.Value == attribute.Name.Value);
                if (own != null)
                    Node.ReplaceChild(copy, own.Node);
                else
                    Insert_Attribute(new AttributeType(copy));
            }

            foreach (InterfaceClassType externalInterface in roleToMergeWith.ExternalInterface)
                Insert_ExternalInterface(new ExternalInterfaceType(Node.OwnerDocument.ImportNode(externalInterface.Node, true)), false);
            if (!RefBaseRoleClassPath.Exists() && roleToMergeWith.RefBaseRoleClassPath.Exists())
                RefBaseRoleClassPath.Value = roleToMergeWith.RefBaseRoleClassPath.Value;
            return this;
        }

        internal class Enumerator : EnumeratorBase
        {
            public Enumerator(IEnumerator inner) : base(inner)
            {
            }

            public override object Current
            {
                get { return new RoleRequirementsType((XmlNode)InnerCurrent); }
            }
        }
    }

    /// <summary>
    /// class for accessing a single element or data of SupportedRoleClass
    /// </summary>
    public class SupportedRoleClassType : CAEXBasicObject, IObjectWithRoleReference
    {
        public SupportedRoleClassType(XmlNode init) : base(init)
        {
        }

        public MemberAttribute RefRoleClassPath
        {
            get { return new MemberAttribute(this, "RefRoleClassPath"); }
        }

        /// <summary>
        /// The supported role class path (RefRoleClassPath).
        /// </summary>
        public string RoleReference
        {
            get { return RefRoleClassPath.Value; }
            set { RefRoleClassPath.Value = value; }
        }
    }
}
