// Stands in for the outside runtime of the generated CAEX classes (reading and writing members of XML nodes).
namespace Altova.Xml
{
    using System.Collections;
    using System.Xml;
    using Altova.TypeInfo;

    public static class XmlTreeOperations
    {
        /// <summary>
        /// The attribute of the member on the node, or null.
        /// </summary>
        public static XmlAttribute FindAttribute(XmlNode node, MemberInfo member)
        {
            return node == null || node.Attributes == null ? null : node.Attributes[member.LocalName];
        }

        /// <summary>
        /// The text of the node (an attribute, or an element for the unnamed member); null for no node.
        /// </summary>
        public static string CastToString(XmlNode node, MemberInfo member)
        {
            if (node == null)
                return null;
            return node is XmlAttribute ? node.Value : node.InnerText;
        }

        public static Altova.Types.DateTime CastToDateTime(XmlNode node, MemberInfo member)
        {
            string text = CastToString(node, member);
            return text == null ? null : Altova.Types.DateTime.Parse(text);
        }

        /// <summary>
        /// Sets the attribute of the member, or the text content for the unnamed member.
        /// </summary>
        public static void SetValue(XmlNode node, MemberInfo member, string value)
        {
            if (member.LocalName.Length == 0)
                node.InnerText = value;
            else
                ((XmlElement)node).SetAttribute(member.LocalName, value);
        }

        public static void SetValue(XmlNode node, MemberInfo member, Altova.Types.DateTime value)
        {
            SetValue(node, member, value.ToString());
        }

        /// <summary>
        /// The child elements of the node with the member's name, in document order.
        /// </summary>
        public static IEnumerable GetElements(XmlNode node, MemberInfo member)
        {
            foreach (XmlNode child in node.ChildNodes)
                if (child is XmlElement && child.LocalName == member.LocalName)
                    yield return child;
        }
    }
}
