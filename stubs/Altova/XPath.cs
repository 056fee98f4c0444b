// Stands in for the outside runtime of the generated CAEX classes (XPath namespace; nothing of it is used).
namespace Altova.Xml.XPath
{
    internal static class XPathNamespace
    {
    }
}
