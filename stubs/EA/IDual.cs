// Stand-in for the EA host's dual interfaces IDualPackage and IDualElement.
namespace EA
{
    /// <summary>The package members read through the interface.</summary>
    public interface IDualPackage
    {
        string StereotypeEx { get; }
        int ParentID { get; }
        string PackageGUID { get; }
    }

    /// <summary>The element members read through the interface.</summary>
    public interface IDualElement
    {
        Collection TaggedValuesEx { get; }
    }
}
