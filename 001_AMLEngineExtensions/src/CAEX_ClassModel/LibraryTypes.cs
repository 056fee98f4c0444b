namespace CAEX_ClassModel
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// class for accessing a single element or data of InstanceHierarchy
    /// </summary>
    public class InstanceHierarchyType : CAEXObject
    {
        public InstanceHierarchyType(XmlNode init) : base(init)
        {
        }

        public MemberElement<InternalElementType> InternalElement
        {
            get { return new MemberElement<InternalElementType>(this, "InternalElement", n => new InternalElementType(n)); }
        }

        /// <summary>
        /// Creates an InternalElement with the given name and a new ID after the existing ones.
        /// </summary>
        public InternalElementType New_InternalElement(string name)
        {
            InternalElementType internalElement = new InternalElementType(Node.OwnerDocument.CreateElement("InternalElement"))
            {
                Name = { Value = name },
                ID = { Value = Guid.NewGuid().ToString("D") }
            };
            InsertChild(internalElement.Node);
            return internalElement;
        }

        internal class Enumerator : EnumeratorBase
        {
            public Enumerator(IEnumerator inner) : base(inner)
            {
            }

            public override object Current
            {
                get { return new InstanceHierarchyType((XmlNode)InnerCurrent); }
            }
        }
    }

    /// <summary>
    /// class for accessing a single element or data of InterfaceClassLib
    /// </summary>
    public class InterfaceClassLibType : CAEXObject
    {
        public InterfaceClassLibType(XmlNode init) : base(init)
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

        internal class Enumerator : EnumeratorBase
        {
            public Enumerator(IEnumerator inner) : base(inner)
            {
            }

            public override object Current
            {
                get { return new InterfaceClassLibType((XmlNode)InnerCurrent); }
            }
        }
    }

    /// <summary>
    /// class for accessing a single element or data of RoleClassLib
    /// </summary>
    public class RoleClassLibType : CAEXObject
    {
        public RoleClassLibType(XmlNode init) : base(init)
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

        internal class Enumerator : EnumeratorBase
        {
            public Enumerator(IEnumerator inner) : base(inner)
            {
            }

            public override object Current
            {
                get { return new RoleClassLibType((XmlNode)InnerCurrent); }
            }
        }
    }

    /// <summary>
    /// class for accessing a single element or data of SystemUnitClassLib
    /// </summary>
    public class SystemUnitClassLibType : CAEXObject
    {
        public SystemUnitClassLibType(XmlNode init) : base(init)
        {
        }

        public MemberElement<SystemUnitFamilyType> SystemUnitClass
        {
            get { return new MemberElement<SystemUnitFamilyType>(this, "SystemUnitClass", n => new SystemUnitFamilyType(n)); }
        }

        /// <summary>
        /// Creates a SystemUnitClass with the given name after the existing ones.
        /// </summary>
        public SystemUnitFamilyType New_SystemUnitClass(string name)
        {
            SystemUnitFamilyType systemUnitClass = new SystemUnitFamilyType(Node.OwnerDocument.CreateElement("SystemUnitClass")) { Name = { Value = name } };
            InsertChild(systemUnitClass.Node);
            return systemUnitClass;
        }

        internal class Enumerator : EnumeratorBase
        {
            public Enumerator(IEnumerator inner) : base(inner)
            {
            }

            public override object Current
            {
                get { return new SystemUnitClassLibType((XmlNode)InnerCurrent); }
            }
        }
    }

    /// <summary>
    /// class for accessing a single element or data of ExternalReference
    /// </summary>
    public class ExternalReferenceType : CAEXBasicObject
    {
        public ExternalReferenceType(XmlNode init) : base(init)
        {
        }

        public MemberAttribute Path
        {
            get { return new MemberAttribute(this, "Path"); }
        }

        public MemberAttribute Alias
        {
            get { return new MemberAttribute(this, "Alias"); }
        }

        /// <summary>
        /// True when both references have the same alias and path.
        /// </summary>
        public bool ReferenceIsEqual(ExternalReferenceType other)
        {
            return other != null && Alias.Value == other.Alias.Value && Path.Value == other.Path.Value;
        }

        internal class Enumerator : EnumeratorBase
        {
            public Enumerator(IEnumerator inner) : base(inner)
            {
            }

            public override object Current
            {
                get { return new ExternalReferenceType((XmlNode)InnerCurrent); }
            }
        }
    }
}
