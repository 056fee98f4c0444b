// Stands in for the outside runtime of the generated CAEX classes (type information of the binder).
namespace Altova.TypeInfo
{
    using System.Collections.Generic;

    /// <summary>
    /// One member of a generated type: an XML attribute or child element, given by its local name.
    /// An empty name stands for the element's own text content.
    /// </summary>
    public class MemberInfo
    {
        /// <param name="localName">XML local name, or null/empty for the text content.</param>
        /// <param name="following">Names of sibling elements the schema puts after this element;
        /// a created element is inserted before the first of them.</param>
        public MemberInfo(string localName, IEnumerable<string> following = null)
        {
            LocalName = localName ?? string.Empty;
            Following = new HashSet<string>(following ?? new string[0]);
        }

        public string LocalName { get; private set; }

        public ICollection<string> Following { get; private set; }
    }

    /// <summary>
    /// A generated type, known by its name.
    /// </summary>
    public class TypeInfo
    {
        public TypeInfo(string name)
        {
        }
    }

    /// <summary>
    /// The tables of types and members the generated code indexes.
    /// </summary>
    public class InfoBinder
    {
        public InfoBinder(TypeInfo[] types, MemberInfo[] members)
        {
            Types = types;
            Members = members;
        }

        public TypeInfo[] Types { get; private set; }

        public MemberInfo[] Members { get; private set; }
    }
}
