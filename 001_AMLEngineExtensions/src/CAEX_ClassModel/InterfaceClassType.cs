namespace CAEX_ClassModel
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// class for accessing a single element or data of an interface (class or instance)
    /// </summary>
    public class InterfaceClassType : CAEXObjectWithAttributes, IClassWithBaseClassReference
    {
        public InterfaceClassType(XmlNode init) : base(init)
        {
        }

        public MemberAttribute_RefBaseClassPath RefBaseClassPath
        {
            get { return new MemberAttribute_RefBaseClassPath(this); }
        }

        /// <summary>
        /// Adds copies of the attributes of <paramref name="interfaceToMergeWith"/> whose names this
        /// interface does not have yet.
        /// </summary>
        /// <returns>this interface</returns>
        public InterfaceClassType MergeContent(InterfaceClassType interfaceToMergeWith)
        {
            if (interfaceToMergeWith != null)
            {
                foreach (AttributeType attribute in interfaceToMergeWith.Attribute)
                {
                    if (GetAttribute(attribute.Name.Value) == null)
                        Insert_Attribute(new AttributeType(Node.OwnerDocument.ImportNode(attribute.Node, true)));
                }
            }

            return this;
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
    /// class for accessing a single element or data of ExternalInterface
    /// </summary>
    public class ExternalInterfaceType : InterfaceClassType
    {
        public ExternalInterfaceType(XmlNode init) : base(init)
        {
        }
    }

    /// <summary>
    /// class for accessing a single element or data of InterfaceClass
    /// </summary>
    public class InterfaceFamilyType : InterfaceClassType, IInstantiable
    {
        public InterfaceFamilyType(XmlNode init) : base(init)
        {
        }

        public MemberElement<InterfaceFamilyType> InterfaceClass
        {
            get { return new MemberElement<InterfaceFamilyType>(this, "InterfaceClass", n => new InterfaceFamilyType(n)); }
        }

        public IEnumerable<InterfaceFamilyType> InterfaceClassChildren()
        {
            return InterfaceClass;
        }

        /// <summary>
        /// Creates a detached ExternalInterface with this class's name, a new ID, RefBaseClassPath
        /// set to this class and copies of its own and inherited attributes.
        /// </summary>
        public Altova.Xml.TypeBase CreateClassInstance()
        {
            ExternalInterfaceType instance = new ExternalInterfaceType(Node.OwnerDocument.CreateElement("ExternalInterface"))
            {
                Name = { Value = Name.Value },
                ID = { Value = Guid.NewGuid().ToString("D") },
                RefBaseClassPath = { Value = getFullNodePath(Node) }
            };
            foreach (AttributeType attribute in GetDerivedAttributes())
                instance.Insert_Attribute(new AttributeType(Node.OwnerDocument.ImportNode(attribute.Node, true)));
            return instance;
        }
    }
}
