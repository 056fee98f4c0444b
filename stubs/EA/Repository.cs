// Stand-in for the EA host's Repository: the open model, the host's selection state and its
// windows. The model lives in memory (see Repository.File.cs for the file it is read from and
// Repository.Sql.cs for the SQL access).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace EA
{
    /// <summary>
    /// The open model. The host program sets what the user would do in the host
    /// (<see cref="SetTreeSelection"/>, <see cref="SetContextObject"/>, <see cref="OpenDiagram"/>).
    /// </summary>
    public partial class Repository
    {
        internal readonly List<Package> PackageList = new List<Package>();
        internal readonly List<Element> ElementList = new List<Element>();
        internal readonly List<Diagram> DiagramList = new List<Diagram>();
        internal readonly List<Connector> ConnectorList = new List<Connector>();
        /// <summary>Rows of t_xref, column name to value.</summary>
        internal readonly List<Dictionary<string, string>> XrefList = new List<Dictionary<string, string>>();
        private int _lastPackageId, _lastElementId, _lastDiagramId, _lastConnectorId;
        private object _treeSelection, _contextObject;
        private readonly List<Diagram> _openDiagrams = new List<Diagram>();
        private readonly Dictionary<string, Control> _windows = new Dictionary<string, Control>();
        private Collection _models;

        /// <summary>The root packages.</summary>
        public Collection Models => _models ?? (_models = new Collection(
            () => PackageList.Where(p => p.ParentID == 0).OrderBy(p => p.TreePos),
            (name, type) => new Package(this, name, 0)));

        /// <summary>Set by callers around bulk changes; the stand-in only keeps the flag.</summary>
        public bool BatchAppend { get; set; }

        /// <summary>Stub only: the item (Package, Element or Diagram) selected in the model tree.</summary>
        public void SetTreeSelection(object item) => _treeSelection = item;

        /// <summary>Stub only: the item (Package, Element or Diagram) the user works on.</summary>
        public void SetContextObject(object item) => _contextObject = item;

        public dynamic GetContextObject() => _contextObject;

        public ObjectType GetContextItemType() => KindOf(_contextObject);

        public Element GetElementByID(int elementId) =>
            ElementList.FirstOrDefault(e => e.ElementID == elementId) ?? throw new ArgumentException("Can't find element with ID " + elementId);

        public Package GetPackageByID(int packageId) =>
            PackageList.FirstOrDefault(p => p.PackageID == packageId) ?? throw new ArgumentException("Can't find package with ID " + packageId);

        public Diagram GetDiagramByID(int diagramId) =>
            DiagramList.FirstOrDefault(d => d.DiagramID == diagramId) ?? throw new ArgumentException("Can't find diagram with ID " + diagramId);

        public Package GetPackageByGuid(string guid) =>
            PackageList.FirstOrDefault(p => p.PackageGUID == guid) ?? throw new ArgumentException("Can't find package with GUID " + guid);

        /// <summary>The selected package, or the package of the selected element or diagram.</summary>
        public Package GetTreeSelectedPackage()
        {
            switch (_treeSelection)
            {
                case Package package: return package;
                case Element element: return GetPackageByID(element.PackageID);
                case Diagram diagram: return GetPackageByID(diagram.PackageID);
                default: return null;
            }
        }

        public ObjectType GetTreeSelectedItem(out object item)
        {
            item = _treeSelection;
            return KindOf(_treeSelection);
        }

        public dynamic GetTreeSelectedObject() => _treeSelection;

        /// <summary>The diagram opened last and still open, or null.</summary>
        public Diagram GetCurrentDiagram() => _openDiagrams.LastOrDefault();

        /// <summary>Opens the diagram and makes it the current one.</summary>
        public void OpenDiagram(int diagramId)
        {
            var diagram = DiagramList.First(d => d.DiagramID == diagramId);
            _openDiagrams.Remove(diagram);
            _openDiagrams.Add(diagram);
        }

        public void CloseDiagram(int diagramId) => _openDiagrams.RemoveAll(d => d.DiagramID == diagramId);

        /// <summary>Re-reads the diagram objects of the open diagrams.</summary>
        public void RefreshOpenDiagrams(bool fullReload) => _openDiagrams.ForEach(d => d.RefreshCollections());

        /// <summary>Re-reads the collections of a package (0: of every package and the root).</summary>
        public void RefreshModelView(int packageId)
        {
            if (packageId == 0)
                _models?.Refresh();
            foreach (var package in PackageList.Where(p => packageId == 0 || p.PackageID == packageId))
                package.RefreshCollections();
        }

        /// <summary>Selects the item in the model tree.</summary>
        public void ShowInProjectView(object item) => _treeSelection = item;

        /// <summary>Creates the add-in's window control from its full type name, looked up in the loaded assemblies.</summary>
        public object AddWindow(string title, string fullControlTypeName)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(fullControlTypeName, false))
                .First(t => t != null);
            var control = (Control)Activator.CreateInstance(type);
            _windows[title] = control;
            return control;
        }

        /// <summary>Shows a window made by <see cref="AddWindow"/> in a form of its own.</summary>
        public bool ShowAddinWindow(string title)
        {
            if (!_windows.TryGetValue(title, out var control))
                return false;
            var form = control.FindForm();
            if (form == null || form.IsDisposed)
            {
                form = new Form { Text = title, Width = 400, Height = 600 };
                form.FormClosing += (sender, e) => { e.Cancel = true; form.Hide(); };
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
            }
            form.Show();
            return true;
        }

        /// <summary>Text after the last "::", item by item of a comma list.</summary>
        internal static string BareStereotype(string stereotype) =>
            string.Join(",", (stereotype ?? "").Split(',').Select(s =>
            {
                int separator = s.LastIndexOf("::", StringComparison.Ordinal);
                return (separator < 0 ? s : s.Substring(separator + 2)).Trim();
            }));

        private static ObjectType KindOf(object item)
        {
            switch (item)
            {
                case Package _: return ObjectType.otPackage;
                case Element _: return ObjectType.otElement;
                case Diagram _: return ObjectType.otDiagram;
                default: return ObjectType.otNone;
            }
        }

        internal static string NewGuid() => "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";

        internal void Add(Package package)
        {
            if (package.PackageID == 0)
                package.PackageID = ++_lastPackageId;
            package.PackageGUID = package.PackageGUID ?? NewGuid();
            PackageList.Add(package);
            package.Element.PackageID = package.ParentID;
            package.Element.ElementGUID = package.PackageGUID;
            Add(package.Element);
        }

        internal void Add(Element element)
        {
            if (element.ElementID == 0)
                element.ElementID = ++_lastElementId;
            element.ElementGUID = element.ElementGUID ?? NewGuid();
            ElementList.Add(element);
        }

        internal void Add(Diagram diagram)
        {
            if (diagram.DiagramID == 0)
                diagram.DiagramID = ++_lastDiagramId;
            diagram.DiagramGUID = diagram.DiagramGUID ?? NewGuid();
            DiagramList.Add(diagram);
        }

        internal void Add(Connector connector)
        {
            connector.ConnectorID = ++_lastConnectorId;
            connector.ConnectorGUID = connector.ConnectorGUID ?? NewGuid();
            ConnectorList.Add(connector);
        }
    }
}
