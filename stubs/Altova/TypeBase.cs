// Stands in for the outside runtime of the generated CAEX classes (base of every wrapper around an XML node).
namespace Altova.Xml
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using Altova.TypeInfo;

    /// <summary>
    /// Wraps one XML node; members are read and written on that node.
    /// </summary>
    public class TypeBase
    {
        public TypeBase(XmlNode init)
        {
            Node = init;
        }

        public XmlNode Node { get; private set; }

        public XmlAttribute GetAttribute(MemberInfo member)
        {
            return XmlTreeOperations.FindAttribute(Node, member);
        }

        public void RemoveAttribute(MemberInfo member)
        {
            XmlAttribute attribute = GetAttribute(member);
            if (attribute != null)
                ((XmlElement)Node).RemoveAttributeNode(attribute);
        }

        public int CountElement(MemberInfo member)
        {
            return Elements(member).Count();
        }

        public XmlNode GetElementFirst(MemberInfo member)
        {
            return Elements(member).FirstOrDefault();
        }

        public XmlNode GetElementLast(MemberInfo member)
        {
            return Elements(member).LastOrDefault();
        }

        public XmlNode GetElementAt(MemberInfo member, int index)
        {
            return Elements(member).ElementAt(index);
        }

        /// <summary>
        /// Creates a child element without namespace, placed before the first sibling the schema
        /// puts after it, else appended.
        /// </summary>
        public XmlNode CreateElement(MemberInfo member)
        {
            XmlDocument document = Node as XmlDocument ?? Node.OwnerDocument;
            XmlElement element = document.CreateElement(member.LocalName);
            XmlNode next = Node.ChildNodes.Cast<XmlNode>().FirstOrDefault(n => n is XmlElement && member.Following.Contains(n.LocalName));
            return next != null ? Node.InsertBefore(element, next) : Node.AppendChild(element);
        }

        public void RemoveElement(MemberInfo member)
        {
            foreach (XmlNode node in Elements(member).ToList())
                Node.RemoveChild(node);
        }

        public void RemoveElementAt(MemberInfo member, int index)
        {
            Node.RemoveChild(GetElementAt(member, index));
        }

        private IEnumerable<XmlNode> Elements(MemberInfo member)
        {
            return XmlTreeOperations.GetElements(Node, member).Cast<XmlNode>();
        }
    }
}
