using System.Runtime.CompilerServices;

namespace AML.Container
{
    /// <summary>
    /// This namespace contains extension methods for CAEX_ClassModel.CAEXDocument.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
