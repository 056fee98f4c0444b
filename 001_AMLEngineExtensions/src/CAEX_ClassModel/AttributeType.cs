namespace CAEX_ClassModel
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml;

    /// <summary>
    /// A CAEX object that holds Attribute children.
    /// </summary>
    public class CAEXObjectWithAttributes : CAEXObject, IObjectWithAttributes
    {
        public CAEXObjectWithAttributes(XmlNode init) : base(init)
        {
        }

        public MemberElement_Attribute Attribute
        {
            get { return new MemberElement_Attribute(this); }
        }

        /// <summary>
        /// The direct Attribute children named "refURI", or null.
        /// </summary>
        public RefURIAttributeType RefURIAttribute
        {
            get
            {
                AttributeType attribute = GetAttribute("refURI");
                return attribute == null ? null : new RefURIAttributeType(attribute.Node);
            }
        }

        /// <summary>
        /// The direct Attribute child named "Frame", or null.
        /// </summary>
        public FrameAttributeType FrameAttribute
        {
            get
            {
                AttributeType attribute = GetAttribute("Frame");
                return attribute == null ? null : new FrameAttributeType(attribute.Node);
            }
        }

        public IEnumerable<AttributeType> Attributes()
        {
            return Attribute;
        }

        public MemberElement_Attribute getAttributeField()
        {
            return Attribute;
        }

        /// <summary>
        /// Creates a Frame attribute with the double sub attributes x, y, z, rx, ry and rz.
        /// </summary>
        public FrameAttributeType New_FrameAttribute(FrameValues frameValues)
        {
            FrameAttributeType frame = new FrameAttributeType(New_Attribute("Frame").Node);
            double[] values = { frameValues.X, frameValues.Y, frameValues.Z, frameValues.RX, frameValues.RY, frameValues.RZ };
            string[] names = { "x", "y", "z", "rx", "ry", "rz" };
            for (int i = 0; i < names.Length; i++)
            {
                AttributeType coordinate = frame.New_Attribute(names[i]);
                coordinate.AttributeDataType.Value = "xs:double";
                coordinate.Value = values[i].ToString(CultureInfo.InvariantCulture);
            }

            return frame;
        }

        /// <summary>
        /// Creates an Attribute with the given name after the existing ones.
        /// </summary>
        public AttributeType New_Attribute(string attributeName)
        {
            AttributeType attribute = new AttributeType(Node.OwnerDocument.CreateElement("Attribute")) { Name = { Value = attributeName } };
            Insert_Attribute(attribute);
            return attribute;
        }

        public void Insert_Attribute(AttributeType attributeElement)
        {
            InsertChild(attributeElement.Node);
        }

        /// <summary>
        /// The first direct Attribute child with the given name, or null.
        /// </summary>
        public AttributeType GetAttribute(string name)
        {
            return Attribute.FirstOrDefault(a => a.Name.Value == name);
        }

        /// <summary>
        /// The own attributes (with <paramref name="includeOwn"/>) followed by the attributes of the
        /// base classes whose names are not given yet.
        /// </summary>
        public virtual List<AttributeType> GetDerivedAttributes(bool includeOwn = true)
        {
            List<AttributeType> attributes = includeOwn ? Attribute.ToList() : new List<AttributeType>();
            IClassWithBaseClassReference withBase = this as IClassWithBaseClassReference;
            CAEXObjectWithAttributes baseClass = withBase == null ? null : withBase.BaseClass as CAEXObjectWithAttributes;
            if (baseClass != null)
            {
                HashSet<string> own = new HashSet<string>(Attribute.Select(a => a.Name.Value));
                attributes.AddRange(baseClass.GetDerivedAttributes().Where(a => !own.Contains(a.Name.Value)));
            }

            return attributes;
        }
    }

    /// <summary>
    /// class for accessing a single element or data of Attribute
    /// </summary>
    public class AttributeType : CAEXObjectWithAttributes
    {
        public AttributeType(XmlNode init) : base(init)
        {
        }

        public MemberAttribute AttributeDataType
        {
            get { return new MemberAttribute(this, "AttributeDataType"); }
        }

        public MemberAttribute Unit
        {
            get { return new MemberAttribute(this, "Unit"); }
        }

        public MemberElement<RefSemanticType> RefSemantic
        {
            get { return new MemberElement<RefSemanticType>(this, "RefSemantic", n => new RefSemanticType(n)); }
        }

        /// <summary>
        /// The text of the Value child; null without one. Setting creates the Value child if needed.
        /// </summary>
        public string Value
        {
            get
            {
                XmlNode value = Node.SelectSingleNode("Value");
                return value == null ? null : value.InnerText;
            }
            set
            {
                XmlNode valueNode = Node.SelectSingleNode("Value") ?? InsertChild(Node.OwnerDocument.CreateElement("Value"));
                valueNode.InnerText = value;
            }
        }

        /// <summary>
        /// The names of the enclosing attributes and this one, joined by "/", for example "Frame/x".
        /// </summary>
        public string AttributePath
        {
            get
            {
                List<string> names = new List<string>();
                for (XmlElement element = Node as XmlElement; element != null && element.Name == "Attribute"; element = element.ParentNode as XmlElement)
                    names.Insert(0, element.GetAttribute("Name"));
                return string.Join("/", names);
            }
        }

        /// <summary>
        /// Creates a RefSemantic child with the given CorrespondingAttributePath.
        /// </summary>
        public RefSemanticType New_RefSemantic(string correspondingAttributePath)
        {
            RefSemanticType refSemantic = new RefSemanticType(Node.OwnerDocument.CreateElement("RefSemantic"));
            refSemantic.CorrespondingAttributePath.Value = correspondingAttributePath;
            InsertChild(refSemantic.Node);
            return refSemantic;
        }

        /// <summary>
        /// The XML schema type name for a CLR type, for example "xs:string" for System.String.
        /// </summary>
        public static string ClrToXmlType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return "xs:boolean";
                case TypeCode.Byte: return "xs:unsignedByte";
                case TypeCode.SByte: return "xs:byte";
                case TypeCode.Int16: return "xs:short";
                case TypeCode.UInt16: return "xs:unsignedShort";
                case TypeCode.Int32: return "xs:int";
                case TypeCode.UInt32: return "xs:unsignedInt";
                case TypeCode.Int64: return "xs:long";
                case TypeCode.UInt64: return "xs:unsignedLong";
                case TypeCode.Single: return "xs:float";
                case TypeCode.Double: return "xs:double";
                case TypeCode.Decimal: return "xs:decimal";
                case TypeCode.DateTime: return "xs:dateTime";
                default: return type == typeof(Uri) ? "xs:anyURI" : type == typeof(TimeSpan) ? "xs:duration" : "xs:string";
            }
        }
    }

    /// <summary>
    /// The Attribute "refURI" that holds a reference to outside data.
    /// </summary>
    public class RefURIAttributeType : AttributeType
    {
        public RefURIAttributeType(XmlNode init) : base(init)
        {
        }
    }

    /// <summary>
    /// The Attribute "Frame" with the coordinates x, y, z, rx, ry and rz.
    /// </summary>
    public class FrameAttributeType : AttributeType
    {
        public FrameAttributeType(XmlNode init) : base(init)
        {
        }
    }

    /// <summary>
    /// The six values of a frame: position and rotation.
    /// </summary>
    public class FrameValues
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public double RX { get; set; }

        public double RY { get; set; }

        public double RZ { get; set; }
    }

    /// <summary>
    /// class for accessing a single element or data of RefSemantic
    /// </summary>
    public class RefSemanticType : Altova.Xml.TypeBase
    {
        public RefSemanticType(XmlNode init) : base(init)
        {
        }

        public MemberAttribute CorrespondingAttributePath
        {
            get { return new MemberAttribute(this, "CorrespondingAttributePath"); }
        }
    }
}
