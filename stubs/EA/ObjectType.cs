// Stand-in for the EA host's ObjectType enumeration (the kind of a selected or context item).
namespace EA
{
    /// <summary>Kind of a model item.</summary>
    public enum ObjectType
    {
        otNone = 0,
        otElement = 4,
        otPackage = 5,
        otDiagram = 8
    }
}
