// Stand-in for the EA host's Repository.OpenFile / CloseFile: the model is read from and written
// back to a plain XML file of the stand-in's own format:
//   <Model>
//     <Package Name Stereotype TreePos PackageID PackageGUID ElementID>   (nested Packages, Elements, Diagrams)
//       <Element Name Type Stereotype Alias ElementID ElementGUID CompositeDiagramGUID>
//         <TaggedValue Name Value/> <Attribute Name Type Default/>
//         <Connector Name Type Stereotype SupplierID ConnectorGUID/>      (the enclosing element is the client)
//         nested <Element>s and <Diagram>s
//       <Diagram Name Type Stereotype StyleEx DiagramID DiagramGUID>
//         <DiagramObject ElementID Position="l=..;r=..;t=..;b=..;"/>
//     <Xref XrefID Name Type ... Client Supplier .../>                     (rows of t_xref, one attribute per column)
// IDs and GUIDs may be left out; missing ones are assigned on loading and written on closing.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace EA
{
    public partial class Repository
    {
        private string _path;

        /// <summary>Loads the model from the file; a file that does not exist gives an empty model.</summary>
        public bool OpenFile(string path)
        {
            Clear();
            _path = path;
            if (!File.Exists(path))
                return true;
            var root = XDocument.Load(path).Root;
            _lastPackageId = MaxId(root.Descendants("Package"), "PackageID");
            _lastElementId = MaxId(root.Descendants("Package").Concat(root.Descendants("Element")), "ElementID");
            _lastDiagramId = MaxId(root.Descendants("Diagram"), "DiagramID");
            var connectors = new List<(Element client, XElement xml)>();
            foreach (var xml in root.Elements("Package"))
                LoadPackage(xml, 0, connectors);
            foreach (var (client, xml) in connectors)
            {
                var connector = new Connector(this, Text(xml, "Name"), Text(xml, "Type"), client.ElementID)
                {
                    StereotypeFull = Text(xml, "Stereotype"),
                    SupplierID = Number(xml, "SupplierID"),
                    ConnectorGUID = (string)xml.Attribute("ConnectorGUID")
                };
                Add(connector);
            }
            foreach (var xml in root.Elements("Xref"))
                XrefList.Add(xml.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value));
            _models?.Refresh();
            return true;
        }

        /// <summary>Writes the model back to the file it was opened from and closes it.</summary>
        public void CloseFile()
        {
            var root = new XElement("Model",
                PackageList.Where(p => p.ParentID == 0).Select(SavePackage),
                XrefList.Select(row => new XElement("Xref", row.Select(c => new XAttribute(c.Key, c.Value ?? "")))));
            // Unlike the host, where each Update already stores an item in the repository and
            // CloseFile only closes it, this stub writes the whole model to the file only here, so
            // changes made after OpenFile are lost if CloseFile is never called.
            new XDocument(root).Save(_path);
            Clear();
        }

        private void Clear()
        {
            PackageList.Clear();
            ElementList.Clear();
            DiagramList.Clear();
            ConnectorList.Clear();
            XrefList.Clear();
            _lastPackageId = _lastElementId = _lastDiagramId = _lastConnectorId = 0;
            _treeSelection = _contextObject = null;
            _openDiagrams.Clear();
            _models?.Refresh();
        }

        private void LoadPackage(XElement xml, int parentId, List<(Element, XElement)> connectors)
        {
            var package = new Package(this, Text(xml, "Name"), parentId)
            {
                TreePos = Number(xml, "TreePos"),
                PackageID = Number(xml, "PackageID"),
                PackageGUID = (string)xml.Attribute("PackageGUID")
            };
            package.Element.StereotypeFull = Text(xml, "Stereotype");
            package.Element.ElementID = Number(xml, "ElementID");
            Add(package);
            foreach (var child in xml.Elements("Package"))
                LoadPackage(child, package.PackageID, connectors);
            foreach (var child in xml.Elements("Element"))
                LoadElement(child, package.PackageID, 0, connectors);
            foreach (var child in xml.Elements("Diagram"))
                LoadDiagram(child, package.PackageID, 0);
        }

        private void LoadElement(XElement xml, int packageId, int parentId, List<(Element, XElement)> connectors)
        {
            var element = new Element(this, Text(xml, "Name"), Text(xml, "Type"), packageId, parentId)
            {
                Alias = Text(xml, "Alias"),
                ElementID = Number(xml, "ElementID"),
                ElementGUID = (string)xml.Attribute("ElementGUID"),
                CompositeDiagramGUID = Text(xml, "CompositeDiagramGUID")
            };
            if (xml.Attribute("Stereotype") != null)
                element.StereotypeFull = Text(xml, "Stereotype");
            Add(element);
            foreach (var child in xml.Elements("TaggedValue"))
                element.TagList.Add(new TaggedValue(element, Text(child, "Name"), Text(child, "Value")));
            foreach (var child in xml.Elements("Attribute"))
                element.AttributeList.Add(new Attribute(Text(child, "Name"), Text(child, "Type")) { Default = Text(child, "Default") });
            foreach (var child in xml.Elements("Connector"))
                connectors.Add((element, child));
            foreach (var child in xml.Elements("Element"))
                LoadElement(child, packageId, element.ElementID, connectors);
            foreach (var child in xml.Elements("Diagram"))
                LoadDiagram(child, packageId, element.ElementID);
        }

        private void LoadDiagram(XElement xml, int packageId, int parentId)
        {
            var diagram = new Diagram(this, Text(xml, "Name"), Text(xml, "Type"), packageId, parentId)
            {
                StereotypeFull = Text(xml, "Stereotype"),
                StyleEx = Text(xml, "StyleEx"),
                DiagramID = Number(xml, "DiagramID"),
                DiagramGUID = (string)xml.Attribute("DiagramGUID")
            };
            Add(diagram);
            foreach (var child in xml.Elements("DiagramObject"))
                diagram.ObjectList.Add(new DiagramObject(diagram, Text(child, "Position")) { ElementID = Number(child, "ElementID") });
        }

        private XElement SavePackage(Package package) =>
            new XElement("Package",
                new XAttribute("Name", package.Name ?? ""),
                new XAttribute("Stereotype", package.Element.StereotypeFull),
                new XAttribute("TreePos", package.TreePos),
                new XAttribute("PackageID", package.PackageID),
                new XAttribute("PackageGUID", package.PackageGUID),
                new XAttribute("ElementID", package.Element.ElementID),
                PackageList.Where(p => p.ParentID == package.PackageID).Select(SavePackage),
                ElementList.Where(e => e.OwnPackage == null && e.PackageID == package.PackageID && e.ParentID == 0).Select(SaveElement),
                DiagramList.Where(d => d.PackageID == package.PackageID && d.ParentID == 0).Select(SaveDiagram));

        private XElement SaveElement(Element element) =>
            new XElement("Element",
                new XAttribute("Name", element.Name ?? ""),
                new XAttribute("Type", element.Type),
                new XAttribute("Stereotype", element.StereotypeFull),
                new XAttribute("Alias", element.Alias ?? ""),
                new XAttribute("ElementID", element.ElementID),
                new XAttribute("ElementGUID", element.ElementGUID),
                new XAttribute("CompositeDiagramGUID", element.CompositeDiagramGUID),
                element.TagList.Select(t => new XElement("TaggedValue", new XAttribute("Name", t.Name ?? ""), new XAttribute("Value", t.Value ?? ""))),
                element.AttributeList.Select(a => new XElement("Attribute", new XAttribute("Name", a.Name ?? ""), new XAttribute("Type", a.Type ?? ""), new XAttribute("Default", a.Default ?? ""))),
                ConnectorList.Where(c => c.ClientID == element.ElementID).Select(c => new XElement("Connector",
                    new XAttribute("Name", c.Name ?? ""),
                    new XAttribute("Type", c.Type),
                    new XAttribute("Stereotype", c.StereotypeFull),
                    new XAttribute("SupplierID", c.SupplierID),
                    new XAttribute("ConnectorGUID", c.ConnectorGUID))),
                ElementList.Where(e => e.OwnPackage == null && e.ParentID == element.ElementID).Select(SaveElement),
                DiagramList.Where(d => d.ParentID == element.ElementID).Select(SaveDiagram));

        private XElement SaveDiagram(Diagram diagram) =>
            new XElement("Diagram",
                new XAttribute("Name", diagram.Name ?? ""),
                new XAttribute("Type", diagram.Type),
                new XAttribute("Stereotype", diagram.StereotypeFull),
                new XAttribute("StyleEx", diagram.StyleEx ?? ""),
                new XAttribute("DiagramID", diagram.DiagramID),
                new XAttribute("DiagramGUID", diagram.DiagramGUID),
                diagram.ObjectList.Select(o => new XElement("DiagramObject", new XAttribute("ElementID", o.ElementID), new XAttribute("Position", o.Position))));

        private static int MaxId(IEnumerable<XElement> items, string attribute) =>
            items.Select(x => Number(x, attribute)).DefaultIfEmpty(0).Max();

        private static string Text(XElement xml, string attribute) => (string)xml.Attribute(attribute) ?? "";

        private static int Number(XElement xml, string attribute) => (int?)xml.Attribute(attribute) ?? 0;
    }
}
