/*
 * Exports the concept model of an EA repository as an AutomationML (CAEX 3.0) class-model file.
 * All of the work runs in the constructor. It loads a CAEX skeleton and appends the standard
 * AutomationML role, interface and attribute type libraries. It then walks each direct sub-package
 * of the package named "DIAMOND Common Concept Model" and writes interface, role, system unit and
 * attribute type libraries for each one. findElements gathers the stereotyped elements of a
 * package tree, exportChildren recursively writes each root concept and the concepts derived from
 * it, calculaterefPath builds the role class paths both depend on, and the result is saved only
 * after the user confirms a save dialog.
 */
using System;
using System.Collections.Generic;
using EA;
using System.Xml;
using System.Windows.Forms;



namespace RAMIToolbox.Functions.AutomationML
{
    /// <summary>
    /// Holds only the repository, which every export step uses to resolve elements and packages by
    /// ID. Because the constructor performs the whole export, each instance serves exactly one
    /// export run.
    /// </summary>
    class ExportAMLMetamodel
    {
        /// <summary>
        /// Set first in the constructor. Read by exportChildren and calculaterefPath, which look up
        /// connector ends and parent packages through it.
        /// </summary>
        private Repository repo;

        /// <summary>
        /// Root template loaded into the XmlDocument before anything else; its default namespace is
        /// the CAEX namespace, which matters when the output is reparsed before saving. The field
        /// is read only once, inside the constructor, so assigning it after construction has no
        /// effect on the export.
        /// </summary>
        public string structure = @"<CAEXFile SchemaVersion=""3.0"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns=""http://www.dke.de/CAEX"" xsi:schemaLocation=""http://www.dke.de/CAEX CAEX_ClassModel_V.3.0.xsd"">
          <SuperiorStandardVersion>AutomationML 2.10</SuperiorStandardVersion>        
        </CAEXFile>
        ";

        /// <summary>
        /// Performs the whole export as a side effect of construction. It shows a message box and
        /// returns early when the model package is missing, and otherwise opens a save dialog, so
        /// it needs a thread that can show Windows Forms dialogs.
        /// </summary>
        public ExportAMLMetamodel(Repository repository)
        {
            repo = repository;

            // The document is built entirely in memory and written to disk only at the end, so
            // nothing reaches a file if the method returns early or the dialog is cancelled.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(structure);
            XmlElement root = doc.DocumentElement;

            // Scratch variables reused across the loops below. elem and ver in particular are
            // reassigned for each new element, so at any point they hold only the element most
            // recently created.
            XmlElement elem;
            XmlNode node;
            XmlNode rNode;
            XmlNode unitNode;
            XmlNode sysNode;
            XmlElement ver;
            XmlElement sysElem;

            // Each standard library is parsed from a literal into a fragment and appended to the
            // root, in the order role, interface, attribute type. The per-package libraries
            // generated later refer to these by the names given in the literals, for example
            // AutomationMLBaseRoleClassLib/AutomationMLBaseRole.
            XmlDocumentFragment xfrag = doc.CreateDocumentFragment();
            xfrag.InnerXml = @"<RoleClassLib Name=""AutomationMLBaseRoleClassLib"">
            <Description>Automation Markup Language base role class library</Description>
            <Version>2.10.0</Version>
            <RoleClass Name=""AutomationMLBaseRole"">
              <RoleClass Name=""Group"" RefBaseClassPath=""AutomationMLBaseRole"">
                <Attribute Name=""AssociatedFacet"" AttributeDataType=""xs:string"" RefAttributeType=""AutomationMLBaseAttributeTypeLib/AssociatedFacet"" />
              </RoleClass>
              <RoleClass Name=""Facet"" RefBaseClassPath=""AutomationMLBaseRole"" />
              <RoleClass Name=""Resource"" RefBaseClassPath=""AutomationMLBaseRole"" />
              <RoleClass Name=""Product"" RefBaseClassPath=""AutomationMLBaseRole"" />
              <RoleClass Name=""Process"" RefBaseClassPath=""AutomationMLBaseRole"" />
              <RoleClass Name=""Structure"" RefBaseClassPath=""AutomationMLBaseRole"">
                <RoleClass Name=""ProductStructure"" RefBaseClassPath=""Structure"" />
                <RoleClass Name=""ProcessStructure"" RefBaseClassPath=""Structure"" />
                <RoleClass Name=""ResourceStructure"" RefBaseClassPath=""Structure"" />
              </RoleClass>
              <RoleClass Name=""ExternalData"" RefBaseClassPath=""AutomationMLBaseRole"" />
            </RoleClass>
          </RoleClassLib>
        ";
            // Appending a fragment moves its children into the root, so the same variable can take
            // a fresh fragment for the next library.
            doc.DocumentElement.AppendChild(xfrag);

            xfrag = doc.CreateDocumentFragment();
            xfrag.InnerXml = @"<InterfaceClassLib Name=""AutomationMLInterfaceClassLib"">
            <Description>Standard Automation Markup Language Interface Class Library</Description>
            <Version>2.10.0</Version>
            <InterfaceClass Name=""AutomationMLBaseInterface"">
              <InterfaceClass Name=""Order"" RefBaseClassPath=""AutomationMLBaseInterface"">
                <Attribute Name=""Direction"" AttributeDataType=""xs:string"" RefAttributeType=""AutomationMLBaseAttributeTypeLib/Direction"" />
              </InterfaceClass>
              <InterfaceClass Name=""Port"" RefBaseClassPath=""AutomationMLBaseInterface"">
                <Attribute Name=""Direction"" AttributeDataType=""xs:string"" RefAttributeType=""AutomationMLBaseAttributeTypeLib/Direction"">
                  <Constraint Name=""AllowedValues"" >
                    <NominalScaledType >
                      <RequiredValue>In</RequiredValue>
                      <RequiredValue>Out</RequiredValue>
                      <RequiredValue>InOut</RequiredValue>
                    </NominalScaledType >
                  </Constraint >
                </Attribute >
                <Attribute Name=""Cardinality"" RefAttributeType=""AutomationMLBaseAttributeTypeLib/Cardinality"">
                  <Attribute Name=""MinOccur"" AttributeDataType=""xs:unsignedInt"" />
                  <Attribute Name=""MaxOccur"" AttributeDataType=""xs:unsignedInt"" />
                </Attribute>
                <Attribute Name=""Category"" AttributeDataType=""xs:string"" RefAttributeType=""AutomationMLBaseAttributeTypeLib/Category"" />
              </InterfaceClass>
              <InterfaceClass Name=""PPRConnector"" RefBaseClassPath=""AutomationMLBaseInterface"" />
              <InterfaceClass Name=""ExternalDataConnector"" RefBaseClassPath=""AutomationMLBaseInterface"">
                <Attribute Name=""refURI"" AttributeDataType=""xs:anyURI"" RefAttributeType=""AutomationMLBaseAttributeTypeLib/refURI"" />
                <InterfaceClass Name=""COLLADAInterface"" RefBaseClassPath=""ExternalDataConnector"" />
                <InterfaceClass Name=""PLCopenXMLInterface"" RefBaseClassPath=""ExternalDataConnector"" />
                <InterfaceClass Name=""ExternalDataReference"" RefBaseClassPath=""ExternalDataConnector"">
                  <Attribute Name=""MIMEType"" AttributeDataType=""xs:string"" RefAttributeType=""AutomationMLBaseAttributeTypeLib/MIMEType"" />
                </InterfaceClass>
              </InterfaceClass>
              <InterfaceClass Name=""Communication"" RefBaseClassPath=""AutomationMLBaseInterface"">
                <InterfaceClass Name=""SignalInterface"" RefBaseClassPath=""Communication"" />
              </InterfaceClass>
            </InterfaceClass>
          </InterfaceClassLib>
        ";
            doc.DocumentElement.AppendChild(xfrag);

            xfrag = doc.CreateDocumentFragment();
            // This library is the target of the RefAttributeType values in the two libraries above
            // and of property aliases later. For example, alias Direction becomes
            // AutomationMLBaseAttributeTypeLib/Direction.
            xfrag.InnerXml = @"<AttributeTypeLib Name=""AutomationMLBaseAttributeTypeLib"">
            <Description>Standard Automation Markup Language Attribute Type Library</Description>
            <Version>2.10.0</Version>
            <AttributeType Name=""Direction"" AttributeDataType=""xs:string"">
              <Constraint Name=""AllowedValues"">
                <NominalScaledType>
                  <RequiredValue>In</RequiredValue>
                  <RequiredValue>Out</RequiredValue>
                  <RequiredValue>InOut</RequiredValue>
                </NominalScaledType>
              </Constraint>
            </AttributeType>
            <AttributeType Name=""Cardinality"">
              <Attribute Name=""MinOccur"" AttributeDataType=""xs:unsignedInt"" />
              <Attribute Name=""MaxOccur"" AttributeDataType=""xs:unsignedInt"" />
            </AttributeType>
            <AttributeType Name=""Category"" AttributeDataType=""xs:string"" />
            <AttributeType Name=""refURI"" AttributeDataType=""xs:anyURI"" />
            <AttributeType Name=""AssociatedFacet"" AttributeDataType=""xs:string"" />
            <AttributeType Name=""ListType"" />
            <AttributeType Name=""OrderedListType"" />
            <AttributeType Name=""LocalizedAttribute"" AttributeDataType=""xs:string"" />
            <AttributeType Name=""AssociatedExternalValue"">
              <Attribute Name=""refCAEXAttribute"" />
              <Attribute Name=""refURI"" RefAttributeType=""AutomationMLBaseAttributeTypeLib/refURI"" />
              <Attribute Name=""Direction"" RefAttributeType=""AutomationMLBaseAttributeTypeLib/Direction"" />
            </AttributeType>
            <AttributeType Name=""MIMEType"" AttributeDataType=""xs:string"" />
            <AttributeType Name=""DocLang"" AttributeDataType=""xs:string"" />
          </AttributeTypeLib>
        ";
            doc.DocumentElement.AppendChild(xfrag);

            // Shared system unit class library. exportChildren receives its node as comroot and
            // adds one SystemUnitClass to it for every exported concept that has no derived
            // concepts, so it collects classes from all packages in one place.
            node = doc.CreateElement("SystemUnitClassLib");
            ((XmlElement)node).SetAttribute("Name", @"DiamantSystemUnitClassLib");
            sysNode = root.AppendChild(node);
            ver = doc.CreateElement("Version");
            ver.InnerText = "0";
            sysNode.AppendChild(ver);
            // Stays null if no top-level model has the expected name. When several models match,
            // the loop has no break, so the last match wins.
            Package rootPackage = null;
            //find the DIAMOND Common Concept Model Package
            foreach (Package tmpPackage in repo.Models)
            {
                if (tmpPackage.Name == "DIAMOND Common Concept Model")
                {
                    rootPackage = tmpPackage;
                }
            }

            
            // Without the model package there is nothing to export, so the method returns before
            // the save dialog and the partly built document is discarded.
            if (rootPackage == null)
            {
                MessageBox.Show("DIAMOND Common Concept Model Package not found!");
                return;
            }

            // Each direct sub-package becomes its own set of libraries named after it; a package
            // named Plant yields PlantInterfaceClassLib, PlantRoleClassLib,
            // PlantSystemUnitClassLib and PlantAttributeTypeLib. Nested packages below it are
            // searched by findElements but get no libraries of their own.
            foreach (Package tmpPackage in rootPackage.Packages)
            {

                // Fresh lists per sub-package keep the elements of one package tree out of another
                // tree's libraries.
                List<Element> roleList = new List<Element>();
                List<Element> interfaceList = new List<Element>();
                List<Element> propertyList = new List<Element>();

                // For concepts, findElements returns only those not derived from another concept.
                // Derived ones are reached later through exportChildren, which nests them under
                // their parent.
                this.findElements(tmpPackage, ref roleList, "concept");
                this.findElements(tmpPackage, ref interfaceList, "relation");
                this.findElements(tmpPackage, ref propertyList, "property");

                // The package name prefixes every library name and every cross-reference path
                // written for this package, so two sub-packages with the same name would produce
                // libraries with identical names.
                String rootname = tmpPackage.Name;
                // The interface class library is written only when the package tree has at least
                // one relation element. The attribute type library below, by contrast, is written
                // for every package.
                if (interfaceList.Count > 0)
                {
                    //create Interface Class Library for current package
                    elem = doc.CreateElement("InterfaceClassLib");
                    elem.SetAttribute("Name", rootname + "InterfaceClassLib");
                    node = root.AppendChild(elem);
                    ver = doc.CreateElement("Version");
                    ver.InnerText = "0";
                    node.AppendChild(ver);
                    foreach (Element interfaceElement in interfaceList)
                    {
                        ver = doc.CreateElement("InterfaceClass");
                        ver.SetAttribute("Name", interfaceElement.Name + "InterfaceClass");
                        // The element's Alias selects its base class in the standard interface
                        // library. It can give the base interface itself, or a class directly
                        // below it (alias Port gives
                        // AutomationMLInterfaceClassLib/AutomationMLBaseInterface/Port); an empty
                        // alias writes no RefBaseClassPath at all.
                        if (interfaceElement.Alias == "AutomationMLBaseInterface")
                        {
                            ver.SetAttribute("RefBaseClassPath", "AutomationMLInterfaceClassLib/AutomationMLBaseInterface");
                        }
                        else if (interfaceElement.Alias != "")
                        {
                            ver.SetAttribute("RefBaseClassPath", "AutomationMLInterfaceClassLib/AutomationMLBaseInterface/" + interfaceElement.Alias);
                        }
                        node.AppendChild(ver);
                    }
                }
                // Role and system unit class libraries are created together, so a package tree
                // with root concepts gets both, and both stay absent when it has none.
                if (roleList.Count > 0)
                {
                    //create Role Class Library for current package
                    elem = doc.CreateElement("RoleClassLib");
                    elem.SetAttribute("Name", rootname + "RoleClassLib");
                    node = root.AppendChild(elem);
                    ver = doc.CreateElement("Version");
                    ver.InnerText = "0";
                    node.AppendChild(ver);
                    //create System Unit Class Library for current package
                    sysElem = doc.CreateElement("SystemUnitClassLib");
                    sysElem.SetAttribute("Name", rootname + "SystemUnitClassLib");
                    unitNode = root.AppendChild(sysElem);
                    ver = doc.CreateElement("Version");
                    ver.InnerText = "0";
                    unitNode.AppendChild(ver);

                    // Only root concepts are handled in this loop. Each gets a RoleClass and a
                    // SystemUnitClass with the same base name, the role class adding the RoleClass
                    // suffix.
                    foreach (Element roleElement in roleList)
                    {
                        ver = doc.CreateElement("RoleClass");
                        ver.SetAttribute("Name", roleElement.Name + "RoleClass");
                        sysElem = doc.CreateElement("SystemUnitClass");
                        sysElem.SetAttribute("Name", roleElement.Name);
                        // The EA element GUID becomes the CAEX ID, so a concept keeps the same ID
                        // across exports, unlike the InternalElements that exportChildren creates
                        // with new GUIDs.
                        sysElem.SetAttribute("ID", roleElement.ElementGUID);
                        // Same alias rule as for interfaces, but against the standard role
                        // library; alias Resource gives
                        // AutomationMLBaseRoleClassLib/AutomationMLBaseRole/Resource.
                        if (roleElement.Alias == "AutomationMLBaseRole")
                        {
                            ver.SetAttribute("RefBaseClassPath", "AutomationMLBaseRoleClassLib/AutomationMLBaseRole");
                        }
                        else if (roleElement.Alias != "")
                        {
                            ver.SetAttribute("RefBaseClassPath", "AutomationMLBaseRoleClassLib/AutomationMLBaseRole/" + roleElement.Alias);
                        }

                        // node still points to the package's RoleClassLib here, so root concepts
                        // become top-level role classes while exportChildren nests derived ones
                        // inside them.
                        rNode = node.AppendChild(ver);
                        XmlNode tmpNode = unitNode.AppendChild(sysElem);
                        //export the children
                        List<String> attributeList = new List<string>();
                        // Passes the new RoleClass and SystemUnitClass nodes to fill, the package
                        // SystemUnitClassLib for derived classes, and the shared library from
                        // sysNode. The inherited attribute list starts empty because root concepts
                        // inherit nothing, and comelem and comnode start as null.
                        this.exportChildren(roleElement, doc, ver, rNode, rootname, sysElem, tmpNode, unitNode, null, null, sysNode, attributeList);
                    }
                }
                //create Attribute Type Library for current package
                elem = doc.CreateElement("AttributeTypeLib");
                // Written even when the package has no properties, so the Name and ID references
                // that exportChildren writes always find these two types in the library of the
                // same package.
                elem.SetAttribute("Name", rootname + "AttributeTypeLib");
                node = root.AppendChild(elem);
                ver = doc.CreateElement("Version");
                ver.InnerText = "0";
                node.AppendChild(ver);

                //add the standard attributs Name and ID
                ver = doc.CreateElement("AttributeType");
                ver.SetAttribute("Name", "Name");
                ver.SetAttribute("AttributeDataType", "xs:string");
                node.AppendChild(ver);
                ver = doc.CreateElement("AttributeType");
                ver.SetAttribute("Name", "ID");
                ver.SetAttribute("AttributeDataType", "xs:string");
                node.AppendChild(ver);

                //create an new Attribute type for each property
                foreach (Element rolePropElement in propertyList)
                {
                    // Each property element in the package tree becomes a string attribute type
                    // named with the AttributeType suffix. This matches the names exportChildren
                    // builds when it references attributes by name.
                    ver = doc.CreateElement("AttributeType");
                    ver.SetAttribute("Name", rolePropElement.Name + "AttributeType");
                    ver.SetAttribute("AttributeDataType", "xs:string");
                    // A non-empty Alias names a type in the standard attribute type library to
                    // derive from; alias DocLang gives AutomationMLBaseAttributeTypeLib/DocLang.
                    if (rolePropElement.Alias != "")
                    {
                        ver.SetAttribute("RefAttributeType", "AutomationMLBaseAttributeTypeLib/" + rolePropElement.Alias);
                    }
                    node.AppendChild(ver);
                }
            }
            // The dialog opens on the desktop and only suggests the aml extension. The file name
            // it returns is used as given.
            SaveFileDialog SF = new SaveFileDialog();
            SF.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            SF.Title = "AML Datei speichern";
            SF.CheckPathExists = true;
            SF.DefaultExt = "aml";
            SF.Filter = "AutomationML files (*.aml, *.xml)|*.aml;*.xml";
            SF.FilterIndex = 0;
            SF.RestoreDirectory = true;

            // Cancelling writes nothing and raises no error; the constructor simply returns.
            if (SF.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The libraries are created in no namespace; without their xmlns="" they are in the root's.
                doc.LoadXml(doc.OuterXml.Replace(" xmlns=\"\"", ""));
                // Any exception from writing the file, such as a read-only target, is not caught
                // here and propagates out of the constructor.
                doc.Save(SF.FileName);
            }

        }

        /// <summary>
        /// Adds to the caller's list every element whose Stereotype equals the given one, first
        /// from this package and then, depth first, from its nested packages. The same list object
        /// is passed down the recursion, so all matches end up in one list in that order.
        /// </summary>
        private void findElements(Package root, ref List<Element> profileElements, string stereotype)
        {
            foreach (Element element in root.Elements)
            {
                // Every stereotype other than concept is matched by equality alone, and the
                // comparison is case-sensitive.
                if (element.Stereotype == stereotype && element.Stereotype != "concept")
                {
                    profileElements.Add(element);
                }else if (element.Stereotype == stereotype && element.Stereotype == "concept")
                {
                    // A concept counts as a child when it is the client, the deriving end, of any
                    // derivation connector. Such concepts are left out because exportChildren
                    // exports them under their supplier; if B derives from A, only A is returned.
                    bool isChild = false;
                    foreach(Connector con in element.Connectors)
                    {
                        if(con.Stereotype =="derivation" && con.ClientID == element.ElementID)
                        {
                            isChild = true;
                        }
                    }
                    if (!isChild)
                    {
                        profileElements.Add(element);
                    }
                }
            }
            foreach (Package child in root.Packages)
            {
                // Only nested entries of package type are descended into.
                if (child.ObjectType == ObjectType.otPackage)
                {
                    findElements(child, ref profileElements, stereotype);
                }
            }
        }

        /// <summary>
        /// Fills the RoleClass (node) and SystemUnitClass (sysnode) already created for element,
        /// then recurses into each concept that derives from it. rootnode is the package's
        /// SystemUnitClassLib, comroot is the shared library, attributes holds names inherited from
        /// ancestors, and diagramName is the sub-package name used as library prefix. The incoming
        /// elem, syselem and comelem values are overwritten before use.
        /// </summary>
        private void exportChildren(Element element, XmlDocument doc, XmlElement elem, XmlNode node, String diagramName, XmlElement syselem, XmlNode sysnode, XmlNode rootnode, XmlElement comelem, XmlNode comnode, XmlNode comroot, List<String> attributes)
        {
            // Computed once up front because the package SystemUnitClass and, for concepts without
            // derived concepts, the shared class and its RoleRequirements all refer to this
            // element's own role path.
            string ownrefPath = calculaterefPath(element);
            //add the standard attributes Name and ID 
            elem = doc.CreateElement("Attribute");
            // Name and ID go onto both the role class and the system unit class, referencing the
            // two types the constructor always puts into this package's attribute type library.
            elem.SetAttribute("Name", "Name");
            elem.SetAttribute("AttributeDataType", "xs:string");
            elem.SetAttribute("RefAttributeType", diagramName + "AttributeTypeLib/Name");
            node.AppendChild(elem);
            elem = doc.CreateElement("Attribute");
            elem.SetAttribute("Name", "ID");
            elem.SetAttribute("AttributeDataType", "xs:string");
            elem.SetAttribute("RefAttributeType", diagramName + "AttributeTypeLib/ID");
            node.AppendChild(elem);
            syselem = doc.CreateElement("Attribute");
            syselem.SetAttribute("Name", "Name");
            syselem.SetAttribute("AttributeDataType", "xs:string");
            syselem.SetAttribute("RefAttributeType", diagramName + "AttributeTypeLib/Name");
            sysnode.AppendChild(syselem);
            syselem = doc.CreateElement("Attribute");
            syselem.SetAttribute("Name", "ID");
            syselem.SetAttribute("AttributeDataType", "xs:string");
            syselem.SetAttribute("RefAttributeType", diagramName + "AttributeTypeLib/ID");
            sysnode.AppendChild(syselem);
            // Links the package system unit class to the role class of the same element by its
            // full nested path, such as PRoleClassLib/ARoleClass/BRoleClass.
            syselem = doc.CreateElement("SupportedRoleClass");
            syselem.SetAttribute("RefRoleClassPath", ownrefPath);
            sysnode.AppendChild(syselem);
            //add the attributes defined by properties
            List<String> sysAttributes = new List<string>();
            // Inherited names are repeated on this element's role and system unit class. Each
            // reference follows diagramName + "AttributeTypeLib/" + name + "AttributeType", and
            // the names are carried into sysAttributes so deeper descendants inherit them too.
            foreach (String attr in attributes)
            {
                elem = doc.CreateElement("Attribute");
                elem.SetAttribute("Name", attr + "AttributeType");
                elem.SetAttribute("AttributeDataType", "xs:string");
                elem.SetAttribute("RefAttributeType", diagramName + "AttributeTypeLib/" + attr + "AttributeType");
                node.AppendChild(elem);
                syselem = doc.CreateElement("Attribute");
                syselem.SetAttribute("Name", attr + "AttributeType");
                syselem.SetAttribute("AttributeDataType", "xs:string");
                syselem.SetAttribute("RefAttributeType", diagramName + "AttributeTypeLib/" + attr + "AttributeType");
                sysnode.AppendChild(syselem);
                if (comnode != null)
                {
                    comelem = doc.CreateElement("Attribute");
                    comelem.SetAttribute("Name", attr + "AttributeType");
                    comelem.SetAttribute("AttributeDataType", "xs:string");
                    comelem.SetAttribute("RefAttributeType", diagramName + "AttributeTypeLib/" + attr + "AttributeType");
                    comnode.AppendChild(comelem);
                }
                sysAttributes.Add(attr);
            }
            // Starts true and becomes false once any derivation connector names this element as
            // supplier, that is, once some concept derives from it. Only elements with no such
            // connector get a class in the shared library.
            bool isSubRole = true;
            //add the children via contain relations
            foreach (Connector relation in element.Connectors)
            {
                // For an is contained connector, the element at the client end becomes a string
                // attribute named after it. The name is added to sysAttributes so that derived
                // concepts inherit it.
                if (relation.Stereotype == "is contained")
                {
                    Element child = repo.GetElementByID(relation.ClientID);
                    elem = doc.CreateElement("Attribute");
                    elem.SetAttribute("Name", child.Name + "AttributeType");
                    elem.SetAttribute("AttributeDataType", "xs:string");
                    elem.SetAttribute("RefAttributeType", diagramName + "AttributeTypeLib/" + child.Name + "AttributeType");
                    node.AppendChild(elem);
                    syselem = doc.CreateElement("Attribute");
                    syselem.SetAttribute("Name", child.Name + "AttributeType");
                    syselem.SetAttribute("AttributeDataType", "xs:string");
                    syselem.SetAttribute("RefAttributeType", diagramName + "AttributeTypeLib/" + child.Name + "AttributeType");
                    sysnode.AppendChild(syselem);
                    sysAttributes.Add(child.Name);
                }
                if (relation.Stereotype == "derivation")
                {
                    // Only the supplier side counts here; deriving from something, being the
                    // client, does not change isSubRole.
                    if (relation.SupplierID == element.ElementID)
                    {
                        isSubRole = false;
                    }
                }
            }
            // For a concept that nothing derives from, a combined system unit class goes into the
            // shared library. It supports the element's role, contains an InternalElement based on
            // the element's class in the exported package, and gains one more InternalElement per
            // conflation target.
            if (isSubRole == true)
            {
                // The shared class reuses the element's name and GUID, placing the same ID in a
                // second library next to the package system unit class.
                comelem = doc.CreateElement("SystemUnitClass");
                comelem.SetAttribute("Name", element.Name);
                comelem.SetAttribute("ID", element.ElementGUID);
                comnode = comroot.AppendChild(comelem);
                // Walks up from the element's package until the parent is the model package,
                // leaving temp on the top-level sub-package that holds the element. The loop ends
                // only when such a parent is found, so the element must lie below the model
                // package; for an element directly in a sub-package, temp is that sub-package.
                Package temp = repo.GetPackageByID(element.PackageID);
                Package roottemp = null;
                while (true)
                {
                    roottemp = repo.GetPackageByID(temp.ParentID);
                    if (roottemp.Name == "DIAMOND Common Concept Model")
                    {
                        break;
                    }
                    temp = roottemp;
                }
                comelem = doc.CreateElement("SupportedRoleClass");
                comelem.SetAttribute("RefRoleClassPath", ownrefPath);
                comnode.AppendChild(comelem);
                // Named after the top-level package and given a new random GUID, so this ID
                // differs on every export.
                comelem = doc.CreateElement("InternalElement");
                comelem.SetAttribute("Name", temp.Name);
                comelem.SetAttribute("ID", Guid.NewGuid().ToString());
                // Points to this element's SystemUnitClass in the library of the package being
                // exported, where it was placed. That class is named element.Name, without a suffix.
                comelem.SetAttribute("RefBaseSystemUnitPath", diagramName + "SystemUnitClassLib/" + element.Name);
                XmlNode irnode = comnode.AppendChild(comelem);
                // Name and ID are written twice, once on the shared class and once on the
                // InternalElement. They reference the attribute type library of the top-level
                // package found above rather than diagramName.
                comelem = doc.CreateElement("Attribute");
                comelem.SetAttribute("Name", "Name");
                comelem.SetAttribute("AttributeDataType", "xs:string");
                comelem.SetAttribute("RefAttributeType", temp.Name + "AttributeTypeLib/Name");
                comnode.AppendChild(comelem);
                comelem = doc.CreateElement("Attribute");
                comelem.SetAttribute("Name", "ID");
                comelem.SetAttribute("AttributeDataType", "xs:string");
                comelem.SetAttribute("RefAttributeType", temp.Name + "AttributeTypeLib/ID");
                comnode.AppendChild(comelem);
                comelem = doc.CreateElement("Attribute");
                comelem.SetAttribute("Name", "Name");
                comelem.SetAttribute("AttributeDataType", "xs:string");
                comelem.SetAttribute("RefAttributeType", temp.Name + "AttributeTypeLib/Name");
                irnode.AppendChild(comelem);
                comelem = doc.CreateElement("Attribute");
                comelem.SetAttribute("Name", "ID");
                comelem.SetAttribute("AttributeDataType", "xs:string");
                comelem.SetAttribute("RefAttributeType", temp.Name + "AttributeTypeLib/ID");
                irnode.AppendChild(comelem);
                // Uses the parameter attributes, not sysAttributes, because the element's own
                // contained children are added by the next loop. Together the two loops place each
                // name exactly once on each node.
                foreach (String attr in attributes)
                {
                    comelem = doc.CreateElement("Attribute");
                    comelem.SetAttribute("Name", attr + "AttributeType");
                    comelem.SetAttribute("AttributeDataType", "xs:string");
                    comelem.SetAttribute("RefAttributeType", diagramName + "AttributeTypeLib/" + attr + "AttributeType");
                    comnode.AppendChild(comelem);
                    comelem = doc.CreateElement("Attribute");
                    comelem.SetAttribute("Name", attr + "AttributeType");
                    comelem.SetAttribute("AttributeDataType", "xs:string");
                    comelem.SetAttribute("RefAttributeType", diagramName + "AttributeTypeLib/" + attr + "AttributeType");
                    irnode.AppendChild(comelem);
                }

                //add the children via contain relations
                foreach (Connector relation in element.Connectors)
                {
                    if (relation.Stereotype == "is contained")
                    {
                        Element child = repo.GetElementByID(relation.ClientID);

                        comelem = doc.CreateElement("Attribute");
                        comelem.SetAttribute("Name", child.Name + "AttributeType");
                        comelem.SetAttribute("AttributeDataType", "xs:string");
                        comelem.SetAttribute("RefAttributeType", diagramName + "AttributeTypeLib/" + child.Name + "AttributeType");
                        comnode.AppendChild(comelem);
                        comelem = doc.CreateElement("Attribute");
                        comelem.SetAttribute("Name", child.Name + "AttributeType");
                        comelem.SetAttribute("AttributeDataType", "xs:string");
                        comelem.SetAttribute("RefAttributeType", diagramName + "AttributeTypeLib/" + child.Name + "AttributeType");
                        irnode.AppendChild(comelem);
                    }
                    // Each interface relation adds an ExternalInterface to the InternalElement
                    // only. Its ID is the connector GUID, the same value used for the interfaces
                    // written at the end of this method.
                    if (relation.Stereotype == "interface relation")
                    {
                        Element interf = repo.GetElementByID(relation.ClientID);
                        comelem = doc.CreateElement("ExternalInterface");
                        comelem.SetAttribute("Name", interf.Name + "Interface");
                        comelem.SetAttribute("ID", relation.ConnectorGUID);
                        comelem.SetAttribute("RefBaseClassPath", diagramName + "InterfaceClassLib/" + interf.Name + "InterfaceClass");
                        irnode.AppendChild(comelem);
                    }
                }
                // Ties the InternalElement to this element's role class by the same path as the
                // SupportedRoleClass above.
                comelem = doc.CreateElement("RoleRequirements");
                comelem.SetAttribute("RefBaseRoleClassPath", ownrefPath);
                irnode.AppendChild(comelem);
                //add the children via conflation relations
                foreach (Connector rel in element.Connectors)
                {
                    // A conflation connector with this element as client pulls in the supplier
                    // element. The shared class then also supports the supplier's role and
                    // contains an InternalElement based on the supplier's system unit class in the
                    // supplier's top-level package library.
                    if (rel.Stereotype == "conflation")
                    {
                        if (rel.ClientID == element.ElementID)
                        {
                            Element child = repo.GetElementByID(rel.SupplierID);
                            Package temp2 = repo.GetPackageByID(child.PackageID);
                            Package roottemp2 = null;
                            // Same upward walk as above, applied to the supplier's package, so the
                            // supplier may lie in a different top-level package from the one being
                            // exported.
                            while (true)
                            {
                                roottemp2 = repo.GetPackageByID(temp2.ParentID);
                                if (roottemp2.Name == "DIAMOND Common Concept Model")
                                {
                                    break;
                                }
                                temp2 = roottemp2;
                            }
                            // Role path of the supplier, built from its own derivation chain. It
                            // is used for both the SupportedRoleClass and the RoleRequirements of
                            // the supplier's InternalElement.
                            String refpath = calculaterefPath(child);
                            comelem = doc.CreateElement("SupportedRoleClass");
                            comelem.SetAttribute("RefRoleClassPath", refpath);
                            comnode.AppendChild(comelem);
                            comelem = doc.CreateElement("InternalElement");
                            comelem.SetAttribute("Name", temp2.Name);
                            comelem.SetAttribute("ID", Guid.NewGuid().ToString());
                            comelem.SetAttribute("RefBaseSystemUnitPath", temp2.Name + "SystemUnitClassLib/" + child.Name);
                            // irnode now points to the new InternalElement, so everything below in
                            // this branch goes to the supplier's InternalElement, not the
                            // element's own.
                            irnode = comnode.AppendChild(comelem);
                            comelem = doc.CreateElement("Attribute");
                            comelem.SetAttribute("Name", "Name");
                            comelem.SetAttribute("AttributeDataType", "xs:string");
                            comelem.SetAttribute("RefAttributeType", temp2.Name + "AttributeTypeLib/Name");
                            irnode.AppendChild(comelem);
                            comelem = doc.CreateElement("Attribute");
                            comelem.SetAttribute("Name", "ID");
                            comelem.SetAttribute("AttributeDataType", "xs:string");
                            comelem.SetAttribute("RefAttributeType", temp2.Name + "AttributeTypeLib/ID");
                            irnode.AppendChild(comelem);

                            //add the children via contain relations
                            foreach (Connector relation2 in child.Connectors)
                            {
                                // Contained children of the supplier are added to both the shared
                                // class and the supplier's InternalElement, with references into
                                // the supplier's top-level attribute type library.
                                if (relation2.Stereotype == "is contained")
                                {
                                    Element child2 = repo.GetElementByID(relation2.ClientID);

                                    comelem = doc.CreateElement("Attribute");
                                    comelem.SetAttribute("Name", child2.Name + "AttributeType");
                                    comelem.SetAttribute("AttributeDataType", "xs:string");
                                    comelem.SetAttribute("RefAttributeType", temp2.Name + "AttributeTypeLib/" + child2.Name + "AttributeType");
                                    comnode.AppendChild(comelem);
                                    comelem = doc.CreateElement("Attribute");
                                    comelem.SetAttribute("Name", child2.Name + "AttributeType");
                                    comelem.SetAttribute("AttributeDataType", "xs:string");
                                    comelem.SetAttribute("RefAttributeType", temp2.Name + "AttributeTypeLib/" + child2.Name + "AttributeType");
                                    irnode.AppendChild(comelem);
                                }
                                if (relation2.Stereotype == "interface relation")
                                {
                                    Element interf = repo.GetElementByID(relation2.ClientID);
                                    comelem = doc.CreateElement("ExternalInterface");
                                    comelem.SetAttribute("Name", interf.Name + "Interface");
                                    comelem.SetAttribute("ID", relation2.ConnectorGUID);
                                    comelem.SetAttribute("RefBaseClassPath", temp2.Name + "InterfaceClassLib/" + interf.Name + "InterfaceClass");
                                    irnode.AppendChild(comelem);
                                }
                            }
                            comelem = doc.CreateElement("RoleRequirements");
                            comelem.SetAttribute("RefBaseRoleClassPath", refpath);
                            irnode.AppendChild(comelem);
                        }
                    }
                }
            }
            else
            {
                // Elements with derived concepts get no shared class, and this null is what the
                // recursive calls below receive.
                comnode = null;
            }
            //add the interfaces via interface relations
            foreach (Connector relation in element.Connectors)
            {
                // Connectors are handled in collection order, so interfaces and derived role
                // classes appear interleaved in that order in the output.
                if (relation.Stereotype == "interface relation")
                {
                    Element interf = repo.GetElementByID(relation.ClientID);
                    elem = doc.CreateElement("ExternalInterface");
                    elem.SetAttribute("Name", interf.Name + "Interface");
                    // Both copies of the interface, on the role class and on the package system
                    // unit class, carry the connector GUID as ID.
                    elem.SetAttribute("ID", relation.ConnectorGUID);
                    elem.SetAttribute("RefBaseClassPath", diagramName + "InterfaceClassLib/" + interf.Name + "InterfaceClass");
                    node.AppendChild(elem);
                    syselem = doc.CreateElement("ExternalInterface");
                    syselem.SetAttribute("Name", interf.Name + "Interface");
                    syselem.SetAttribute("ID", relation.ConnectorGUID);
                    syselem.SetAttribute("RefBaseClassPath", diagramName + "InterfaceClassLib/" + interf.Name + "InterfaceClass");
                    sysnode.AppendChild(syselem);
                }
                if (relation.Stereotype == "derivation")
                {
                    // Each concept deriving from this one, the client of a derivation whose
                    // supplier is this element, gets two things. Its role class is nested inside
                    // this one, and its system unit class is placed flat in the package's
                    // SystemUnitClassLib.
                    if (relation.SupplierID == element.ElementID)
                    {
                        Element dSubclass = repo.GetElementByID(relation.ClientID);
                        elem = doc.CreateElement("RoleClass");
                        elem.SetAttribute("Name", dSubclass.Name + "RoleClass");
                        syselem = doc.CreateElement("SystemUnitClass");
                        syselem.SetAttribute("Name", dSubclass.Name);
                        syselem.SetAttribute("ID", dSubclass.ElementGUID);
                        // The derived concept's own Alias chooses its standard base role exactly
                        // as for root concepts.
                        if (dSubclass.Alias == "AutomationMLBaseRole")
                        {
                            elem.SetAttribute("RefBaseClassPath", "AutomationMLBaseRoleClassLib/AutomationMLBaseRole");
                        }
                        else if (dSubclass.Alias != "")
                        {
                            elem.SetAttribute("RefBaseClassPath", "AutomationMLBaseRoleClassLib/AutomationMLBaseRole/" + dSubclass.Alias);
                        }

                        // Nesting the RoleClass under node is what lets a path from
                        // calculaterefPath, such as PRoleClassLib/ARoleClass/BRoleClass, resolve
                        // to it.
                        XmlNode dNode = node.AppendChild(elem);
                        XmlNode sdNode = rootnode.AppendChild(syselem);
                        // Passes sysAttributes, so the subclass inherits this element's inherited
                        // names plus its contained children; interfaces are not passed down. A
                        // derivation cycle would make this recursion run without end.
                        this.exportChildren(dSubclass, doc, elem, dNode, diagramName, syselem, sdNode, rootnode, comelem, comnode, comroot, sysAttributes);
                    }
                }
            }
        }

        /// <summary>
        /// Returns "&lt;TopPackage&gt;RoleClassLib/" followed by the derivation chain from the root
        /// ancestor down to this element. For example, if C derives from B, B from A, and A is in
        /// package P, the result is "PRoleClassLib/ARoleClass/BRoleClass/CRoleClass".
        /// </summary>
        private String calculaterefPath(Element element)
        {
            // The path is built from the element upward, each step prepending the supplier's name.
            // If C derives from B and B from A, refPath goes CRoleClass, then
            // BRoleClass/CRoleClass, then ARoleClass/BRoleClass/CRoleClass.
            string refPath = element.Name + "RoleClass";
            bool restart = true;
            Element tmpelement = element;
            // Each pass scans the current element's connectors for a derivation in which it is the
            // client. A match moves up one level and forces another pass, a pass with no match
            // ends the loop, and a derivation cycle would never end.
            do
            {
                restart = false;
                foreach (Connector connector in tmpelement.Connectors)
                {
                    if (connector.Stereotype == "derivation")
                    {
                        if (connector.ClientID == tmpelement.ElementID)
                        {
                            // The parameter element is reused as the current ancestor, so after
                            // the loop it holds the root ancestor whose package decides the
                            // library prefix. If an element is client of several derivations, each
                            // supplier is prepended in collection order and the walk continues
                            // from the last one.
                            element = repo.GetElementByID(connector.SupplierID);
                            refPath = element.Name + "RoleClass/" + refPath;
                            restart = true;
                        }
                    }
                }
                // Updated only after the foreach, so all connectors enumerated in one pass belong
                // to the same element.
                tmpelement = element;
            } while (restart);
            // The library prefix comes from the root ancestor's package, whose library holds the
            // whole chain.
            Package temp = repo.GetPackageByID(element.PackageID);
            // Same walk as in exportChildren. It stops at the child of the model package, which
            // must be an ancestor of the root ancestor's package.
            Package roottemp = null;
            while (true)
            {
                roottemp = repo.GetPackageByID(temp.ParentID);
                if (roottemp.Name == "DIAMOND Common Concept Model")
                {
                    break;
                }
                temp = roottemp;
            }
            string rootname = temp.Name;
            refPath = rootname + "RoleClassLib/" + refPath;
            return refPath;
        }
    }
}
