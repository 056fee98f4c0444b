/*
 * Converts between the SysML blocks in the open EA repository and CAEX/AutomationML documents. The
 * OK handler branches on the checked radio button. Export walks the selected block's tagged
 * values, ports and aggregated parts, writes them as nested InternalElements, adds InternalLinks
 * from the connectors it collected, and saves the document on the desktop. Import builds a
 * package, a block definition diagram and nested blocks for each instance hierarchy in a chosen
 * file. Synchronize merges in both directions by name: first the file's children into the model,
 * then the model's parts into the document, which is then saved on the desktop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EA;
using CAEX_ClassModel;

namespace RAMIToolbox.Functions.AutomationML
{
    public partial class AutomationML : Form
    {
        /// <summary>
        /// The repository that every branch reads the selection from, looks elements up in by ID
        /// and adds packages to; it is set once, in the constructor.
        /// </summary>
        Repository repository;

        public AutomationML(Repository _repository)
        {
            // Controls must exist before buttonOK_Click reads their Checked state.
            InitializeComponent();
            repository = _repository;  //Store the currently opened Repository instance in a variable
        }

        private void radioButtonExport_CheckedChanged(object sender, EventArgs e)
        {

        }
        //Cancel button
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cancel closes the form without touching the repository or writing any file.
            this.Close();
        }
        //OK button
        private void buttonOK_Click(object sender, EventArgs e)
        {
            /////////////////////////////// Model -> aml////////////////////////////////
            if (radioButtonExport.Checked == true)
            {
                // The document is built only in memory; nothing reaches disk until SaveToFile at
                // the end of this branch.
                CAEXDocument doc = CAEXDocument.New_CAEXDocument();
                CAEXFileType file = doc.CAEXFile;
                Element selectedBlock = repository.GetContextObject();
                InstanceHierarchyType IH = null;
                // Only a block, with "block" in either Stereotype or StereotypeEx, gets an
                // instance hierarchy, and that hierarchy is named after the package that owns the
                // block.
                if (selectedBlock.Stereotype == "block" || selectedBlock.StereotypeEx == "block")
                    IH = file.New_InstanceHierarchy(repository.GetPackageByID(selectedBlock.PackageID).Name);
                // Any other selection closes the form without writing a file.
                if (IH == null)
                {
                    Close();
                    return;
                }
                InternalElementType IE = IH.New_InternalElement(selectedBlock.Name);
                // ie_links holds (client, supplier) element pairs for connectors, which are
                // resolved only after the whole tree has been walked.
                List<KeyValuePair<Element, Element>> ie_links = new List<KeyValuePair<Element, Element>>();
                // Maps block names and port names to the InternalElement they belong to. Later
                // entries use ContainsKey, so for a duplicate name the first mapping is kept.
                Dictionary<string, InternalElementType> ies = new Dictionary<string, InternalElementType>();
                // The role class reference is the block's StereotypeEx string, which import reads
                // back from the first SupportedRoleClass.
                IE.New_SupportedRoleClass(selectedBlock.StereotypeEx, true);
                ies.Add(selectedBlock.Name, IE);
                exportAttributes(selectedBlock, IE);
                exportPorts(selectedBlock, IE, ref ies);
                // This must run before the link loop so every client name reachable through
                // aggregations is already in ies.
                exportChildren(selectedBlock, IE, ref ie_links, ref ies);               
                foreach (var link in ie_links)
                {
                    // ies maps both block names and port names to the InternalElement that owns
                    // them, so a connector is recorded on the block owning its client end.
                    ies[link.Key.Name].New_InternalLink(link.Value.Name, true);
                }
                // Every export writes to the same path, test.aml on the current user's desktop.
                doc.SaveToFile((Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\test.aml"), true);
                Close();
            }
            /////////////////////////////// aml -> Model////////////////////////////////
            else if (radioButtonImport.Checked == true)
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                openFileDialog.Filter = "AutomationML files (*.aml, *.xml)|*.aml;*.xml";
                openFileDialog.FilterIndex = 0;
                openFileDialog.RestoreDirectory = true;
                // If the dialog is cancelled nothing is imported, but the form still closes below.
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    var doc = CAEXDocument.New_CAEXDocument();
                    doc = CAEXDocument.LoadFromFile(openFileDialog.FileName);
                    CAEXFileType file = doc.CAEXFile;
                    // Each import adds a new top-level "AML_Import" package. Update persists it
                    // before child packages are added under it.
                    EA.Package package = repository.Models.AddNew("AML_Import", "");
                    package.Update();
                    repository.Models.Refresh();
                    var instances = file.InstanceHierarchies();

                    foreach (InstanceHierarchyType instance in instances)
                    {
                        // One package per instance hierarchy, named after the hierarchy, each
                        // holding its own diagram.
                        EA.Package model = package.Packages.AddNew(instance.Name.Value, "");
                        model.Update();
                        package.Elements.Refresh();
                        EA.Diagram diag = model.Diagrams.AddNew(instance.Name.Value, "SysML1.4::BlockDefinition");
                        diag.StereotypeEx = "SysML1.4::BlockDefinition";
                        diag.Update();

                        int left = 200;
                        int top = 30;
                        // With left=200 and top=30 this gives "l=200;r=300;t=30;b=130;". Every
                        // top-level block in the hierarchy gets this same rectangle.
                        string coords = String.Format("l={0};r={1};t={2};b={3};", left, left + 100, top, top + 100);

                        foreach (InternalElementType ie in instance.InternalElement)
                        {
                            Element elem = model.Elements.AddNew(ie.Name.Value, "Block");
                            elem.Stereotype = "SysML 1.5::block";
                            // Mirrors export: the first role class reference becomes the
                            // stereotype, so an exported block comes back with its original
                            // StereotypeEx.
                            elem.StereotypeEx = ie.SupportedRoleClass.First.RoleReference;
                            elem.Update();
                            model.Elements.Refresh();
                            // The diagram object shows the block through its ElementID, so the
                            // element needs Update first to have that ID.
                            EA.DiagramObject diagobj = diag.DiagramObjects.AddNew(coords, "");
                            diagobj.ElementID = elem.ElementID;
                            diagobj.Update();
                            importAttributes(ie, elem);
                            importPorts(ie, elem, diag);
                            // Parts are placed 200 units lower per nesting level: top 230 for the
                            // first level, then 430, and so on.
                            importIEs(ie, elem, diag, left, top + 200);
                        }
                        // The diagram is opened after each hierarchy, so a file with several
                        // hierarchies opens several diagrams.
                        repository.OpenDiagram(diag.DiagramID);
                    }
                }
                Close();
            }
            /////////////////////////////// ie synchronisation////////////////////////////////
            else if (radioButtonSynchronize.Checked == true)
            {
                Element selectedBlock = repository.GetContextObject();
                // Synchronization needs a selected block; otherwise the form just closes.
                if (selectedBlock.Stereotype == "block" || selectedBlock.StereotypeEx == "block")
                {
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    openFileDialog.Filter = "AutomationML files (*.aml, *.xml)|*.aml;*.xml";
                    openFileDialog.FilterIndex = 0;
                    openFileDialog.RestoreDirectory = true;
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        CAEXDocument doc = CAEXDocument.New_CAEXDocument();
                        doc = CAEXDocument.LoadFromFile(openFileDialog.FileName);
                        // Only the first instance hierarchy is searched. Every top-level
                        // InternalElement in it whose name equals the block's name is merged.
                        var ieList = doc.CAEXFile.InstanceHierarchies().First().InternalElement;
                        foreach (InternalElementType ie in ieList)
                        {
                            if (ie.Name.Value == selectedBlock.Name)
                            {
                                // Model first, then document. Children just created from the file
                                // already exist in the document under the same name, so the second
                                // pass finds them and adds no duplicates.
                                readAutomationMLelements(ie, selectedBlock);
                                readSysMLelements(selectedBlock, ie);
                            }
                        }
                        // The merged document goes to desktop test.aml, not back to the file that
                        // was opened.
                        doc.SaveToFile((Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\test.aml"), true);
                    }
                }
                Close();
            }
        }

        /// <summary>
        /// Every tagged value except "isEncapsulated" becomes an attribute with the same name and
        /// value. The overload below does the same for a port's ExternalInterface.
        /// </summary>
        private void exportAttributes(EA.Element source, InternalElementType IE)
        {
            foreach (EA.TaggedValue t in source.TaggedValuesEx)
            {
                if (t.Name != "isEncapsulated")
                    IE.New_Attribute(t.Name).Value = t.Value;
            }
        }

        private void exportAttributes(EA.Element source, InterfaceClassType IE)
        {
            foreach (EA.TaggedValue t in source.TaggedValuesEx)
            {
                if (t.Name != "isEncapsulated")
                    IE.New_Attribute(t.Name).Value = t.Value;
            }
        }

        /// <summary>
        /// Used by synchronization. Ports become ExternalInterfaces with their tagged values, but
        /// no names are registered for link resolution.
        /// </summary>
        private void exportPorts(EA.Element source, InternalElementType IE)
        {
            foreach (EA.Element e in source.Elements)
            {
                if (e.Type == "Port")
                {
                    var extIF = IE.New_ExternalInterface(e.Name, true);
                    exportAttributes(e, extIF);
                }
            }
        }


        /// <summary>
        /// Besides creating the ExternalInterface, this maps the port name to the block's
        /// InternalElement, so a connector that starts at the port is written as an InternalLink on
        /// that block.
        /// </summary>
        private void exportPorts(EA.Element source, InternalElementType IE, ref Dictionary<string, InternalElementType> elements)
        {
            foreach (EA.Element e in source.Elements)
            {
                if (e.Type == "Port")
                {
                    var extIF = IE.New_ExternalInterface(e.Name, true);
                    if (!elements.ContainsKey(e.Name))
                        elements.Add(e.Name, IE);
                    exportAttributes(e, extIF);
                }
            }
        }

        /// <summary>
        /// Recursively mirrors aggregation. The whole is the connector's supplier and the part is
        /// its client: if Wheel aggregates into Car, Wheel becomes an InternalElement inside Car's,
        /// with its attributes, ports and parts.
        /// </summary>
        private void exportChildren(EA.Element source, InternalElementType IE, ref List<KeyValuePair<Element, Element>> links, ref Dictionary<string, InternalElementType> elements)
        {
            foreach (EA.Connector c in source.Connectors)
            {
                // A connector is recorded once, from its client block; one whose client is a port
                // is recorded from its supplier, since the ports' own connectors are not walked.
                if (c.Type == "Connector" && (c.ClientID == source.ElementID || repository.GetElementByID(c.ClientID).Type == "Port"))
                {
                    EA.Element a = repository.GetElementByID(c.ClientID);
                    EA.Element b = repository.GetElementByID(c.SupplierID);
                    // Elements are kept rather than IDs because the links are resolved later by
                    // name through the ies map.
                    links.Add(new KeyValuePair<Element, Element>(a, b));
                }
                if (c.Type == "Aggregation" && c.SupplierID == source.ElementID)
                {
                    EA.Element child = repository.GetElementByID(c.ClientID);
                    var block = IE.New_InternalElement(child.Name, true);
                    block.New_SupportedRoleClass(child.StereotypeEx, true);
                    if (!elements.ContainsKey(child.Name))
                        elements.Add(child.Name, block);
                    exportAttributes(child, block);
                    exportPorts(child, block, ref elements);
                    // Recursion follows the aggregation chain, passing the same links list and map
                    // so all levels feed one pass of link creation.
                    exportChildren(child, block, ref links, ref elements);
                }
            }
        }


        //Generate EA structure from aml InternalElement
        private void importIEs(InternalElementType IE, EA.Element element, EA.Diagram diagram, int left, int top )
        {
            // Each child InternalElement becomes a block owned by the parent element, with tagged
            // values and ports. An aggregation connector runs from child (client) to parent
            // (supplier), the direction export reads.
            foreach (InternalElementType childIE in IE.InternalElement)
            {
                Element childElement = element.Elements.AddNew(childIE.Name.Value, "Block");                
                childElement.Stereotype = "SysML 1.5::block";
                childElement.StereotypeEx = childIE.SupportedRoleClass.First.RoleReference;
                childElement.Update();                
                // Refresh keeps the parent's Elements collection current after each AddNew.
                element.Elements.Refresh();
                importAttributes(childIE, childElement);
                importPorts(childIE, childElement, diagram);
                EA.Connector c = element.Connectors.AddNew(String.Empty, "Aggregation");
                c.ClientID = childElement.ElementID;
                c.SupplierID = element.ElementID;
                c.Update();
                // All children at one level share the same rectangle; only top changes, growing by
                // 200 per recursion.
                string coords = String.Format("l={0};r={1};t={2};b={3};", left, left + 100, top, top + 100);
                EA.DiagramObject childDiagElement = diagram.DiagramObjects.AddNew(coords, "");
                childDiagElement.ElementID = childElement.ElementID;
                childDiagElement.Update();
                // The child is placed on the same diagram before recursing, so the whole subtree
                // ends up on one diagram.
                importIEs(childIE, childElement, diagram, left, top + 200);
            }
        }

        //generate attributes for EA elements from aml InternalElement
        private void importAttributes(InternalElementType IE, EA.Element element)
        {

            foreach (AttributeType attribute in IE.Attribute)//attribute
            {
                // Each CAEX attribute becomes a tagged value with the same name and value, saved
                // through Update before the collection is refreshed.
                EA.TaggedValue tag = element.TaggedValues.AddNew(attribute.Name.Value, "");
                tag.Value = attribute.Value;
                tag.Update();
                element.TaggedValues.Refresh();
            }

        }

        //generate attributes for EA elements from aml ExternalInterface
        private void importAttributes(InterfaceClassType IE, EA.Element element)
        {
            foreach (AttributeType attribute in IE.Attribute)//attribute
            {
                // Same conversion as the overload above, applied to an ExternalInterface when it
                // becomes a port.
                EA.TaggedValue tag = element.TaggedValues.AddNew(attribute.Name.Value, "");
                tag.Value = attribute.Value;
                tag.Update();
                element.TaggedValues.Refresh();
            }
        }

        //generate ports for EA element from aml InternalElement
        private void importPorts(InternalElementType IE, EA.Element element)
        {

            // Used by synchronization. Ports are created under the element but not added to any
            // diagram.
            foreach (InterfaceClassType ei in IE.ExternalInterface)
            {
                Element port = element.Elements.AddNew(ei.Name.Value, "Port");
                port.Update();
                importAttributes(ei, port);
            }

        }

        // generate ports for EA element from aml InternalElement and place them in its diagram box
        private void importPorts(InternalElementType IE, EA.Element element, EA.Diagram diagram)
        {

            foreach (InterfaceClassType ei in IE.ExternalInterface)
            {
                Element port = element.Elements.AddNew(ei.Name.Value, "Port");
                port.Update();
                // The port's diagram object is added with an empty position string and linked to
                // the port by ElementID.
                EA.DiagramObject diagobj = diagram.DiagramObjects.AddNew(String.Empty, "");
                diagobj.ElementID = port.ElementID;
                diagobj.Update();
                importAttributes(ei, port);
            }

        }

        //Create all elements that exist in CAEX InternalElementType ie but don't exist in SysML EA.Element ih
        private void readAutomationMLelements(InternalElementType ie, EA.Element ih)
        {
            // Looks for a model element with each child's name. Both the element's owned elements
            // and its aggregated parts are checked, and a later match replaces an earlier one.
            foreach(InternalElementType ie_children in ie.InternalElement)
            {
                Element target = null;
                // Existing children are matched by name among the block's own elements and its
                // aggregated parts; if several match, the last one wins.
                foreach (EA.Element e in ih.Elements)
                {
                    if (ie_children.Name.Value == e.Name)
                        target = e;
                }
                foreach (EA.Connector con in ih.Connectors)
                {
                    if (con.Type == "Aggregation" && con.SupplierID == ih.ElementID)
                    {
                        EA.Element a = repository.GetElementByID(con.ClientID);
                        if (ie_children.Name.Value == a.Name)
                            target = a;
                    }
                }
                // Only missing children get a new block, aggregation connector, tagged values and
                // ports. Existing matches keep their tagged values and ports unchanged.
                if (target == null)
                {
                    target = ih.Elements.AddNew(ie_children.Name.Value, "Block");
                    target.Stereotype = "SysML 1.5::block";
                    target.StereotypeEx = ie_children.SupportedRoleClass.First.RoleReference;
                    target.Update();
                    ih.Elements.Refresh();

                    EA.Connector connector = ih.Connectors.AddNew(String.Empty, "Aggregation");
                    connector.ClientID = target.ElementID;
                    connector.SupplierID = ih.ElementID;
                    connector.Update();
                    //attribute and supported role class Block to Blocks

                    importAttributes(ie_children, target);
                    //ports
                    importPorts(ie_children, target);
                }

                // Recursion descends into the matched or newly created element, so deeper levels
                // are merged the same way.
                readAutomationMLelements(ie_children, target);

            }

        }

        /// <summary>
        /// Reverse direction: each aggregated part of the model element is matched by name among
        /// the document element's children. If none matches, it is added with its role class,
        /// attributes and ports; recursion then continues into the match. Owned elements that are
        /// not linked by aggregation are not walked.
        /// </summary>
        private void readSysMLelements(EA.Element ie, InternalElementType ih)
        {
            foreach (EA.Connector con in ie.Connectors)
            {
                if (con.Type == "Aggregation" && con.SupplierID == ie.ElementID)
                {
                    EA.Element a = repository.GetElementByID(con.ClientID);
                    //attribute
                    InternalElementType block = null;
                    // If several children share the part's name, the last one found is used.
                    foreach (InternalElementType ie_children in ih.InternalElementChildren())
                    {
                        if (ie_children.Name.Value == a.Name)
                            block = ie_children;
                    }
                    if (block == null)
                    {
                        block = ih.New_InternalElement(a.Name, true);
                        //SupportedRoleClass to blocks
                        block.New_SupportedRoleClass(a.StereotypeEx, true);
                        //attribute
                        exportAttributes(a, block);

                        //ports
                        exportPorts(a, block);
                    }

                    readSysMLelements(a, block);

                }

            }
        }


    }
}
