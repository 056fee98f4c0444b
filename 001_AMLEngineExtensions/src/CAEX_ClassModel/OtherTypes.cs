namespace CAEX_ClassModel
{
    using System;
    using System.Collections;
    using System.Xml;

    /// <summary>
    /// class for accessing a single element or data of MappingObject
    /// </summary>
    public class MappingType : CAEXBasicObject
    {
        public MappingType(XmlNode init) : base(init)
        {
        }

        public MemberElement<AttributeNameMappingType> AttributeNameMapping
        {
            get { return new MemberElement<AttributeNameMappingType>(this, "AttributeNameMapping", n => new AttributeNameMappingType(n)); }
        }

        internal class Enumerator : EnumeratorBase
        {
            public Enumerator(IEnumerator inner) : base(inner)
            {
            }

            public override object Current
            {
                get { return new MappingType((XmlNode)InnerCurrent); }
            }
        }
    }

    /// <summary>
    /// class for accessing a single element or data of AttributeNameMapping
    /// </summary>
    public class AttributeNameMappingType : Altova.Xml.TypeBase
    {
        public AttributeNameMappingType(XmlNode init) : base(init)
        {
        }

        public MemberAttribute SystemUnitAttributeName
        {
            get { return new MemberAttribute(this, "SystemUnitAttributeName"); }
        }
    }

    /// <summary>
    /// class for accessing a single element or data of InternalLink
    /// </summary>
    public class InternalLinkType : CAEXObject
    {
        public InternalLinkType(XmlNode init) : base(init)
        {
        }
    }

    /// <summary>
    /// class for accessing a single element or data of Revision
    /// </summary>
    public class RevisionType : CAEXBasicObject, INewRevisionMethods
    {
        public RevisionType(XmlNode init) : base(init)
        {
        }

        public MemberElement<xs.dateTimeType> RevisionDate
        {
            get { return new MemberElement<xs.dateTimeType>(this, "RevisionDate", n => new xs.dateTimeType(n)); }
        }

        public MemberElement<xs.stringType> AuthorName
        {
            get { return new MemberElement<xs.stringType>(this, "AuthorName", n => new xs.stringType(n)); }
        }

        public MemberElement_OldVersion OldVersion
        {
            get { return new MemberElement_OldVersion(this); }
        }

        public MemberElement_NewVersion NewVersion
        {
            get { return new MemberElement_NewVersion(this); }
        }

        public MemberElement_Comment Comment
        {
            get { return new MemberElement_Comment(this); }
        }

        public xs.stringType New_OldVersion()
        {
            return OldVersion.Append();
        }

        public xs.stringType New_NewVersion()
        {
            return NewVersion.Append();
        }

        public xs.stringType New_Comment()
        {
            return Comment.Append();
        }

        public class MemberElement_OldVersion : MemberElement<xs.stringType>
        {
            public MemberElement_OldVersion(Altova.Xml.TypeBase owner) : base(owner, "OldVersion", n => new xs.stringType(n))
            {
            }
        }

        public class MemberElement_NewVersion : MemberElement<xs.stringType>
        {
            public MemberElement_NewVersion(Altova.Xml.TypeBase owner) : base(owner, "NewVersion", n => new xs.stringType(n))
            {
            }
        }

        public class MemberElement_Comment : MemberElement<xs.stringType>
        {
            public MemberElement_Comment(Altova.Xml.TypeBase owner) : base(owner, "Comment", n => new xs.stringType(n))
            {
            }
        }
    }

    /// <summary>
    /// class for accessing a single element or data of Version
    /// </summary>
    public class VersionType : xs.stringType
    {
        public VersionType(XmlNode init) : base(init)
        {
        }
    }

    /// <summary>
    /// class for accessing a single element or data of Description
    /// </summary>
    public class DescriptionType : xs.stringType
    {
        public DescriptionType(XmlNode init) : base(init)
        {
        }
    }

    /// <summary>
    /// class for accessing a single element or data of Copyright
    /// </summary>
    public class CopyrightType : xs.stringType
    {
        public CopyrightType(XmlNode init) : base(init)
        {
        }
    }

    /// <summary>
    /// class for accessing a single element or data of NominalScaledType
    /// </summary>
    public class NominalScaledTypeType : Altova.Xml.TypeBase
    {
        public NominalScaledTypeType(XmlNode init) : base(init)
        {
        }

        internal class Enumerator : EnumeratorBase
        {
            public Enumerator(IEnumerator inner) : base(inner)
            {
            }

            public override object Current
            {
                get { return new NominalScaledTypeType((XmlNode)InnerCurrent); }
            }
        }
    }

    /// <summary>
    /// class for accessing a single element or data of OrdinalScaledType
    /// </summary>
    public class OrdinalScaledTypeType : Altova.Xml.TypeBase
    {
        public OrdinalScaledTypeType(XmlNode init) : base(init)
        {
        }

        internal class Enumerator : EnumeratorBase
        {
            public Enumerator(IEnumerator inner) : base(inner)
            {
            }

            public override object Current
            {
                get { return new OrdinalScaledTypeType((XmlNode)InnerCurrent); }
            }
        }
    }

    /// <summary>
    /// class for accessing a single element or data of UnknownType
    /// </summary>
    public class UnknownTypeType : Altova.Xml.TypeBase
    {
        public UnknownTypeType(XmlNode init) : base(init)
        {
        }

        internal class Enumerator : EnumeratorBase
        {
            public Enumerator(IEnumerator inner) : base(inner)
            {
            }

            public override object Current
            {
                get { return new UnknownTypeType((XmlNode)InnerCurrent); }
            }
        }
    }

    /// <summary>
    /// Thrown when a change would break the CAEX schema, for example a second RoleRequirements.
    /// </summary>
    public class SchemaConformanceException : Exception
    {
        public SchemaConformanceException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Thrown when a class can't be instantiated, for example because of a cyclic class reference.
    /// </summary>
    public class ClassInstantiationException : Exception
    {
        public ClassInstantiationException(string message) : base(message)
        {
        }
    }
}
