/*
 * Empty internal class with no members, sharing the list-attribute namespace.
 */
namespace AML.ListAttribute
{
  class NamespaceDoc
  {
  }
}
