// Stands in for the outside runtime of the generated CAEX classes (meta information wrappers).
namespace Altova.Xml.Meta
{
    using Altova.TypeInfo;

    public class ComplexType
    {
        public ComplexType(TypeInfo info) { TypeInfo = info; }

        public TypeInfo TypeInfo { get; private set; }
    }

    public class SimpleType
    {
        public SimpleType(TypeInfo info) { TypeInfo = info; }

        public TypeInfo TypeInfo { get; private set; }
    }

    public class Attribute
    {
        public Attribute(MemberInfo info) { MemberInfo = info; }

        public MemberInfo MemberInfo { get; private set; }
    }

    public class Element
    {
        public Element(MemberInfo info) { MemberInfo = info; }

        public MemberInfo MemberInfo { get; private set; }
    }
}
