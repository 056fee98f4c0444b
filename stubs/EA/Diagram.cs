// Stand-in for the EA host's Diagram and DiagramObject (a diagram and an element placed on it).
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace EA
{
    /// <summary>A diagram; it joins the model on its first <see cref="Update"/>.</summary>
    public class Diagram
    {
        internal readonly Repository Repo;
        internal readonly List<DiagramObject> ObjectList = new List<DiagramObject>();
        internal string StereotypeFull = "";
        private Collection _objects;

        internal Diagram(Repository repo, string name, string type, int packageId, int parentId)
        {
            Repo = repo;
            Name = name;
            Type = type ?? "";
            PackageID = packageId;
            ParentID = parentId;
        }

        public string Name { get; set; }

        /// <summary>The type given to AddNew (e.g. "RAMI Diagrams::RAMI PPR").</summary>
        public string Type { get; internal set; }

        public int DiagramID { get; internal set; }

        public string DiagramGUID { get; internal set; }

        public int PackageID { get; internal set; }

        /// <summary>The element that owns the diagram, 0 when a package owns it.</summary>
        public int ParentID { get; internal set; }

        public string StyleEx { get; set; } = "";

        /// <summary>Written qualified, read bare.</summary>
        public string StereotypeEx
        {
            get => Repository.BareStereotype(StereotypeFull);
            set => StereotypeFull = value ?? "";
        }

        /// <summary>AddNew takes the position "l=..;r=..;t=..;b=..;" as its name argument.</summary>
        public Collection DiagramObjects => _objects ?? (_objects = new Collection(
            () => ObjectList, (position, type) => new DiagramObject(this, position)));

        /// <summary>Stores the diagram (the first call adds it to the model).</summary>
        public bool Update()
        {
            if (DiagramID == 0)
                Repo.Add(this);
            return true;
        }

        internal void RefreshCollections() => _objects?.Refresh();
    }

    /// <summary>An element placed on a diagram; it joins the diagram on its first <see cref="Update"/>.</summary>
    public class DiagramObject
    {
        internal readonly Diagram Diagram;
        internal int Left, Right, Top, Bottom;

        /// <summary>Reads "l=..;r=..;t=..;b=..;"; missing values keep a 100 x 70 box at (10, 10).</summary>
        internal DiagramObject(Diagram diagram, string position)
        {
            Diagram = diagram;
            Left = Coordinate(position, "l", 10);
            Right = Coordinate(position, "r", Left + 100);
            Top = Coordinate(position, "t", 10);
            Bottom = Coordinate(position, "b", Top + 70);
        }

        public int ElementID { get; set; }

        /// <summary>Stores the object (the first call adds it to the diagram).</summary>
        public bool Update()
        {
            if (!Diagram.ObjectList.Contains(this))
                Diagram.ObjectList.Add(this);
            return true;
        }

        internal string Position => $"l={Left};r={Right};t={Top};b={Bottom};";

        private static int Coordinate(string position, string key, int fallback)
        {
            var match = Regex.Match(position ?? "", @"(?:^|;)\s*" + key + @"\s*=\s*(-?\d+)");
            return match.Success ? int.Parse(match.Groups[1].Value) : fallback;
        }
    }
}
