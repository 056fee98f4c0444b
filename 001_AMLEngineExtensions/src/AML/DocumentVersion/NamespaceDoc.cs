/*
 * Declares the AML.DocumentVersion namespace holding one empty internal class without members.
 */
namespace AML.DocumentVersion
{
    internal class NamespaceDoc
    {
    }
}   
