// Stand-in for the EA host's Element (a model element: class, block, port, action, ...).
using System.Collections.Generic;
using System.Linq;

namespace EA
{
    /// <summary>An element; it joins the model on its first <see cref="Update"/>.</summary>
    public class Element : IDualElement
    {
        internal readonly Repository Repo;
        internal readonly List<TaggedValue> TagList = new List<TaggedValue>();
        internal readonly List<Attribute> AttributeList = new List<Attribute>();
        /// <summary>Set when this is a package's own element.</summary>
        internal Package OwnPackage;
        internal string StereotypeFull = "";
        internal string CompositeDiagramGUID = "";
        private Collection _elements, _tags, _tagsEx, _attributes, _connectors, _diagrams;

        /// <summary>A type with "::" names a stereotype: the element is a Class with that stereotype.</summary>
        internal Element(Repository repo, string name, string type, int packageId, int parentId)
        {
            Repo = repo;
            Name = name;
            Type = type ?? "";
            if (Type.Contains("::"))
            {
                StereotypeFull = Type;
                Type = "Class";
            }
            PackageID = packageId;
            ParentID = parentId;
        }

        public string Name { get; set; }

        public string Alias { get; set; } = "";

        public string Type { get; set; }

        /// <summary>Written qualified, read bare (the text after the last "::").</summary>
        public string Stereotype
        {
            get => Repository.BareStereotype(StereotypeFull);
            set => StereotypeFull = value ?? "";
        }

        /// <summary>Same stereotype as <see cref="Stereotype"/> (a comma list is read bare item by item).</summary>
        public string StereotypeEx
        {
            get => Repository.BareStereotype(StereotypeFull);
            set => StereotypeFull = value ?? "";
        }

        public int ElementID { get; internal set; }

        public string ElementGUID { get; internal set; }

        public int PackageID { get; internal set; }

        public int ParentID { get; internal set; }

        public Collection Elements => _elements ?? (_elements = new Collection(
            () => Repo.ElementList.Where(e => e.OwnPackage == null && e.ParentID == ElementID),
            (name, type) => new Element(Repo, name, type, PackageID, ElementID)));

        public Collection TaggedValues => _tags ?? (_tags = new Collection(
            () => TagList, (name, value) => new TaggedValue(this, name, value)));

        /// <summary>The element's tagged values (the stand-in has no inherited ones).</summary>
        public Collection TaggedValuesEx => _tagsEx ?? (_tagsEx = new Collection(
            () => TagList, (name, value) => new TaggedValue(this, name, value)));

        public Collection Attributes => _attributes ?? (_attributes = new Collection(
            () => AttributeList, (name, type) => new Attribute(name, type)));

        /// <summary>Connectors at either end of this element; AddNew makes one with this element as client.</summary>
        public Collection Connectors => _connectors ?? (_connectors = new Collection(
            () => Repo.ConnectorList.Where(c => c.ClientID == ElementID || c.SupplierID == ElementID),
            (name, type) => new Connector(Repo, name, type, ElementID)));

        public Collection Diagrams => _diagrams ?? (_diagrams = new Collection(
            () => Repo.DiagramList.Where(d => d.ParentID == ElementID),
            (name, type) => new Diagram(Repo, name, type, PackageID, ElementID)));

        /// <summary>Links the diagram with the given GUID as this element's composite diagram.</summary>
        public bool SetCompositeDiagram(string diagramGuid)
        {
            CompositeDiagramGUID = diagramGuid ?? "";
            return true;
        }

        /// <summary>Stores the element (the first call adds it to the model).</summary>
        public bool Update()
        {
            if (ElementID == 0)
                Repo.Add(this);
            return true;
        }
    }
}
