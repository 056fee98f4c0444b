// Stand-in for the EA host's Package (a folder of the model tree).
using System.Linq;

namespace EA
{
    /// <summary>A package; it joins the model on its first <see cref="Update"/>.</summary>
    public class Package : IDualPackage
    {
        internal readonly Repository Repo;
        private Collection _packages, _elements, _diagrams;

        internal Package(Repository repo, string name, int parentId)
        {
            Repo = repo;
            Name = name;
            ParentID = parentId;
            Element = new Element(repo, name, "Package", parentId, 0) { OwnPackage = this };
        }

        public string Name { get; set; }

        public int PackageID { get; internal set; }

        public string PackageGUID { get; internal set; }

        public int ParentID { get; internal set; }

        /// <summary>Position among the sibling packages; the collections list siblings by it.</summary>
        public int TreePos { get; set; }

        /// <summary>The package's own element (ElementGUID = PackageGUID); it holds the stereotype.</summary>
        public Element Element { get; }

        public ObjectType ObjectType => ObjectType.otPackage;

        /// <summary>Written qualified ("RAMI::CW"), read bare ("CW").</summary>
        public string StereotypeEx
        {
            get => Element.StereotypeEx;
            set => Element.StereotypeEx = value;
        }

        public Collection Packages => _packages ?? (_packages = new Collection(
            () => Repo.PackageList.Where(p => p.ParentID == PackageID).OrderBy(p => p.TreePos),
            (name, type) => new Package(Repo, name, PackageID)));

        public Collection Elements => _elements ?? (_elements = new Collection(
            () => Repo.ElementList.Where(e => e.OwnPackage == null && e.PackageID == PackageID && e.ParentID == 0),
            (name, type) => new Element(Repo, name, type, PackageID, 0)));

        public Collection Diagrams => _diagrams ?? (_diagrams = new Collection(
            () => Repo.DiagramList.Where(d => d.PackageID == PackageID && d.ParentID == 0),
            (name, type) => new Diagram(Repo, name, type, PackageID, 0)));

        /// <summary>Stores the package (the first call adds it to the model).</summary>
        public bool Update()
        {
            if (PackageID == 0)
                Repo.Add(this);
            Element.Name = Name;
            return true;
        }

        internal void RefreshCollections()
        {
            _packages?.Refresh();
            _elements?.Refresh();
            _diagrams?.Refresh();
        }
    }
}
