// Stands in for the outside runtime of the generated CAEX classes (meta information wrappers).
namespace Altova.Xml.Meta
{
    using Altova.TypeInfo;

    public class ComplexType
    {
        public ComplexType(TypeInfo info) { }
    }

    public class SimpleType
    {
        public SimpleType(TypeInfo info) { }
    }

    public class Attribute
    {
        public Attribute(MemberInfo info) { }
    }

    public class Element
    {
        public Element(MemberInfo info) { }
    }
}
