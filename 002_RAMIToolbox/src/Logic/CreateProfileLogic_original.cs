/*
 * Builds an Enterprise Architect MDG technology file and a matching AutomationML document from the
 * elements on the current diagram and the stereotypes of a chosen XMI profile export. All work
 * runs in the constructor. It first reads the XMI into name-keyed maps of base types and xmi:ids,
 * and id-keyed maps of source and target type rules. It then makes two passes: one over diagram
 * objects, then one over those stereotypes. For each item it asks for a PNG, turns it into a
 * zipped shape script, and adds a system unit class to the CAEX library plus a Stereotype, an
 * image row and a toolbox Tag to the XML loaded from structure. The CAEX document is saved to the
 * desktop after every item, and the MDG file is saved once at the end, followed by a text rewrite
 * of the dt attribute name.
 */
using System;
using System.Text;
using System.IO;
using System.Linq;
using System.IO.Compression;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml; 
using static CAEX_ClassModel.CAEXDocument;

namespace RAMIToolbox.Logic
{
    /// <summary>
    /// An instance holds only the structure and shapescript strings; everything else is local to
    /// the constructor.
    /// </summary>
    internal class CreateProfileLogic_original
    {
        /// <summary>
        /// Static, so its value is copied into structure when each instance's field initializers
        /// run. The Documentation lookup further down compares against it again, so the two only
        /// agree while it is not changed during construction. The saved file name does not follow
        /// it.
        /// </summary>
        public static string profileName = "MyProfile";
        /// <summary>
        /// Skeleton of the MDG file, loaded with LoadXml. PreserveWhitespace is left false, so the
        /// indentation is dropped and the FirstChild/NextSibling steps below land on elements.
        /// Three places receive insertions: the Stereotypes of the UMLProfile documented with
        /// profileName, the DataSet under Images, and the TaggedValues of the toolbox's Elements
        /// stereotype.
        /// </summary>
        public string structure = "<?xml version=\"1.0\" encoding=\"windows-1252\"?>\n<MDG.Technology version=\"1.0\">\n  <Documentation id=\"SimpleDiagram\" name=\"" + profileName + "\" version=\"1.0\" notes=\"My created Profile.\" />\n  <UMLProfiles>\n    <UMLProfile profiletype=\"uml2\">\n      <Documentation id=\"D5C1C487-0\" name=\"" + profileName +"\" version=\"1.0\" notes=\"My created Test Profile.\"/>\n      <Content>\n        <Stereotypes>\n        </Stereotypes>\n        <TaggedValueTypes/>\n      </Content>\n    </UMLProfile>\n  </UMLProfiles>\n  <Images><RefData version=\"1.0\" exporter=\"EA.25\"><DataSet name = \"Model Images\" table=\"t_image\" filter=\"Name='#Name#'\" stoplist=\";ImageID;\">\n  </DataSet></RefData></Images>\n  <DiagramProfile>\n    <UMLProfile profiletype=\"uml2\">\n      <Documentation id=\"B4F563A7-8\" name=\"Profile Diagrams\" version=\"1.0\" notes=\"My Profile Diagrams.\"/>\n      <Content>\n        <Stereotypes>\n           <Stereotype name=\"Test Diagram\" notes=\"\" cx=\"0\" cy=\"0\">\n            <AppliesTo>\n              <Apply type=\"Diagram_Custom\">\n                <Property name=\"alias\" value=\"Test Diagram\"/>\n                <Property name=\"toolbox\" value=\"Profile Toolbox\"/>\n              </Apply>\n            </AppliesTo>\n          </Stereotype>\n        </Stereotypes>\n        <TaggedValueTypes/>\n      </Content>\n    </UMLProfile>\n  </DiagramProfile>\n  <UIToolboxes>\n    <UMLProfile profiletype=\"uml2\">\n      <Documentation id=\"5C1D493F-F\" name=\"Profile Toolbox\" version=\"1.0\" notes=\"Profile\"/>\n      <Content>\n        <Stereotypes>\n          <Stereotype name=\"Elements\" notes=\"\" bgcolor=\"-1\" fontcolor=\"-1\" bordercolor=\"-1\" borderwidth=\"-1\" hideicon=\"0\">\n            <AppliesTo>\n              <Apply type=\"ToolboxPage\"/>\n            </AppliesTo>\n            <TaggedValues>\n            </TaggedValues>\n          </Stereotype>\n        </Stereotypes>\n        <TaggedValueTypes/>\n      </Content>\n    </UMLProfile>\n  </UIToolboxes>\n</MDG.Technology>\n";
        //stereotype attributes allow image and scripts upload --> attribute values serve as scripts
        public string shapescript = "shape main\n{\n    defSize(100,100);\n    addsubshape(\"theimage\",100,100);\n    addsubshape(\"namecompartment\", 100, 100);\n\n    shape theimage\n    {\n        image(\"[replace]\",0,0,100,100);\n\t}\n\n    shape namecompartment\n    {\n        h_align = \"center\";\n        editablefield = \"name\";\n        println(\"#name#\");\n    }\n}\n\nshape label\n{\n    setOrigin(\"S\",0,-20);\n    setfontcolor(100,100,255);\n}";
        /// <summary>
        /// Requires the repository's context object to be a diagram. It shows one file dialog for
        /// the XMI, then one PNG dialog per diagram object and one per XMI stereotype, and writes
        /// the results to disk before returning.
        /// </summary>
        public CreateProfileLogic_original(EA.Repository repository) {
            
                EA.Diagram activeDiagram = repository.GetContextObject();

                // Both passes add their system unit classes to this single library named Profile.
                CAEX_ClassModel.CAEXDocument aml = CAEX_ClassModel.CAEXDocument.New_CAEXDocument();
                var caex = aml.CAEXFile;
                CAEX_ClassModel.SystemUnitClassLibType profile = caex.New_SystemUnitClassLibHierarchy("Profile");

                // One generator serves every image row, so all ImageID values come from one
                // sequence; they are not checked for repeats.
                Random random = new Random();
                // Stereotype name to base metaclass name, as cut from the referentPath attribute.
                Dictionary<string, string> stereotypes = new Dictionary<string, string>();
                // Stereotype name to its xmi:id. The second pass uses it to find constraints for a
                // stereotype and to map constraint ids back to names.
                Dictionary<string, string> xmiIDs = new Dictionary<string, string>();
                // Both maps are keyed by customizationTarget and hold the raw typesForSource and
                // typesForTarget strings; an entry is added to both or to neither.
                Dictionary<string, string> sourceConstraints = new Dictionary<string, string>();
                Dictionary<string, string> targetConstraints = new Dictionary<string, string>();

                // If this dialog is cancelled, all four maps stay empty and only the diagram pass
                // produces output.
                System.Windows.Forms.OpenFileDialog profileUI = new OpenFileDialog();
                profileUI.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                profileUI.Filter = "XML files (*.xml)|*.xml";
                profileUI.FilterIndex = 0;
                profileUI.RestoreDirectory = true;

                if (profileUI.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    XmlDocument sourceXMI = new XmlDocument();
                    // With no resolver, external references such as a DTD are not fetched while
                    // loading.
                    sourceXMI.XmlResolver = null;
                    sourceXMI.Load(profileUI.FileName);
                    // Only direct children of the document element are scanned: uml:Model for
                    // stereotypes and DSL_Customization:Customization for connector type rules.
                    foreach (XmlNode rootNode in sourceXMI.DocumentElement.ChildNodes)
                    {
                        if (rootNode.Name == "uml:Model")
                        {
                            foreach (XmlNode umlNode in rootNode.ChildNodes)
                            {
                                // xmi:type is read without a null check, so every packagedElement
                                // at this level must carry it.
                                if (umlNode.Name == "packagedElement" && umlNode.Attributes["xmi:type"].Value == "uml:Profile")
                                {
                                    foreach (XmlNode profileElem in umlNode.ChildNodes)
                                    {
                                        if (profileElem.Name == "packagedElement" && profileElem.Attributes["xmi:type"].Value == "uml:Stereotype")
                                        {
                                            // Walks four levels of first children to reach the
                                            // element holding referentPath, which depends on that
                                            // exact nesting in the export.
                                            string baseType = profileElem.FirstChild.FirstChild.FirstChild.FirstChild.Attributes["referentPath"].Value;
                                            // Keeps the last piece after splitting on ':'. For
                                            // example, "UML::Class" splits into "UML", "" and
                                            // "Class", so "Class" remains.
                                            foreach (string part in baseType.Split(':'))
                                                baseType = part;
                                            // Dictionary.Add throws on a second stereotype with
                                            // the same name, which ends the constructor with
                                            // nothing written.
                                            stereotypes.Add(profileElem.Attributes["name"].Value, baseType);
                                            xmiIDs.Add(profileElem.Attributes["name"].Value, profileElem.Attributes["xmi:id"].Value);
                                        }
                                    }
                                }
                            }
                        }
                        if (rootNode.Name == "DSL_Customization:Customization")
                        {
                            // Empty strings double as the not-present markers tested below.
                            string sourceTypes = "";
                            string targetTypes = "";
                            string customizationTarget = "";
                            try
                            {
                                // Attributes are read in this order. A missing one makes .Value
                                // throw, the empty catch swallows it, and values read earlier
                                // stay. So a missing customizationTarget, typesForSource or
                                // typesForTarget always leaves at least one types string empty,
                                // and no entry is added.
                                customizationTarget = rootNode.Attributes["customizationTarget"].Value;
                                sourceTypes = rootNode.Attributes["typesForSource"].Value;
                                targetTypes = rootNode.Attributes["typesForTarget"].Value;
                            }
                            catch (Exception)
                            {
                            }
                            if (sourceTypes != "" && targetTypes != "")
                            {
                                // These Adds sit outside the try, so two customizations with the
                                // same target throw out of the constructor.
                                sourceConstraints.Add(customizationTarget, sourceTypes);
                                targetConstraints.Add(customizationTarget, targetTypes);
                            }
                        }
                    }
                }

                XmlDocument profileXMI = new XmlDocument();
                profileXMI.LoadXml(structure);
                
                // First pass. Each diagram object becomes a unit class and a stereotype whose
                // Apply type is the element's Type. This runs whether or not the XMI dialog was
                // confirmed.
                foreach (EA.DiagramObject el in activeDiagram.DiagramObjects)
                {
                    EA.Element diagramElement = repository.GetElementByID(el.ElementID);
                    CAEX_ClassModel.SystemUnitClassType unit = profile.New_SystemUnitClass(diagramElement.Name);

                    // The role class here is the EA element Type; the second pass uses the XMI
                    // base type instead.
                    unit.New_SupportedRoleClass(diagramElement.Type, true);

                    //image and script attachment
                    string path="";
                    string imgName="";
                    
                    // Cancelling leaves imgName empty. That gates the image and script attributes,
                    // the Image child and the DataRow below.
                    using (OpenFileDialog img = new OpenFileDialog())
                    {
                        img.Title = "Select Image for " + diagramElement.Name;
                        img.Filter = "png files (*.png)|*.png";
                        if (img.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            path = img.FileName;
                            // The file name without extension links the parts. It replaces
                            // [replace] in the shape script and becomes the Name column of the
                            // image row. Choosing pump.png gives image("pump",0,0,100,100) in the
                            // script and Name=pump in the row.
                            imgName = Path.GetFileNameWithoutExtension(path);
                        }
                    }
                    string imgdata = "";
                    string datab64 = "";
                    // An empty name means the dialog was cancelled. As in the second pass, no
                    // image, script or image row is written, but the stereotype itself still is.
                    if (imgName != "")
                    {
                        // Raw PNG bytes as base64, used for the AML image attribute and the
                        // DataRow Image column.
                        imgdata = Convert.ToBase64String(File.ReadAllBytes(path));
                    

                        var temppath = System.IO.Path.GetTempPath();
                        // Fills the shape script, which draws the named image over the shape and
                        // adds a centred, editable name field.
                        System.Text.StringBuilder replacement = new System.Text.StringBuilder(shapescript);
                        replacement.Replace("[replace]", imgName);
                        var repimgscript = replacement.ToString();
                        // The script is stored as UTF-16 (Encoding.Unicode) in a zip with the
                        // single entry str.dat. The base64 of that zip, not the PNG, is what the
                        // stereotype's Image element and the AML script attribute carry.
                        File.WriteAllBytes(temppath + "str.dat", Encoding.Unicode.GetBytes(repimgscript));
                        using (var archive = ZipFile.Open(temppath + "application.zip", ZipArchiveMode.Create))
                        {
                            archive.CreateEntryFromFile(temppath + "str.dat", "str.dat");
                        }
                        // The zip must be closed by the using block before its bytes are read
                        // here, or the archive would be incomplete.
                        datab64 = Convert.ToBase64String(File.ReadAllBytes(temppath+ "application.zip"));
                        //clear temp folder
                        File.Delete(temppath + "str.dat");
                        // Deleting application.zip matters: ZipArchiveMode.Create opens with
                        // CreateNew, so the next item's Open would fail if the file were still
                        // there.
                        File.Delete(temppath + "application.zip");


                        unit.New_Attribute("image").Value = imgdata;

                        unit.New_Attribute("script").Value = datab64;
                    }

                    // Rewrites the same desktop test.aml after every diagram object; each write
                    // holds the library built so far.
                    aml.SaveToFile(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\test.aml", true);
                    

                    XmlElement mdgRoot = profileXMI.DocumentElement;

                    // Get the appropriate child elements
                    XmlNode umlProfileList = mdgRoot;
                    // Both default to the root, whose name fails the DataSet and UIToolboxes
                    // checks below, so a missing section skips that step.
                    XmlNode imageList = mdgRoot;
                    XmlNode uiList = mdgRoot;
                    foreach (XmlNode rootNode in mdgRoot.ChildNodes)
                    {
                        if (rootNode.Name == "UMLProfiles")
                        {
                            // The UMLProfile element; its children are the Documentation and
                            // Content pair searched next.
                            umlProfileList = rootNode.FirstChild;
                        }
                        if (rootNode.Name == "Images")
                        {
                            // RefData, then its DataSet, which receives the image rows.
                            imageList = rootNode.FirstChild.FirstChild;
                        }
                        if (rootNode.Name == "UIToolboxes")
                        {
                            uiList=rootNode;
                        }
                    }

                    foreach (XmlNode umlNode in umlProfileList.ChildNodes)
                    {
                        // Content directly follows this Documentation, and Content's first child
                        // is Stereotypes, so that is where the new Stereotype goes.
                        if (umlNode.Name == "Documentation" && umlNode.Attributes["name"].Value == profileName)
                        {
                            // Create a node to append.
                            // Add a Tag node.
                            XmlNode elementNode = umlNode.NextSibling.FirstChild;
                            XmlElement newElem = profileXMI.CreateElement("Stereotype");
                            newElem.SetAttribute("name", diagramElement.Name);
                            newElem.SetAttribute("notes", "");
                            newElem.SetAttribute("cx", "0");
                            newElem.SetAttribute("cy", "0");
                            // Every generated stereotype specialises the SysML1.4 block
                            // stereotype, whatever its Apply type.
                            newElem.SetAttribute("generalizes", "SysML1.4::block");
                            newElem.SetAttribute("baseStereotypes", "SysML1.4::block");
                            XmlNode newUMLStereotype = elementNode.AppendChild(newElem);

                            if (imgName != "")
                            {
                                // Carries the zipped shape script as base64, typed EAShapeScript
                                // 1.0; it is added only when a PNG was chosen.
                                XmlElement imageattribute = profileXMI.CreateElement("Image");
                                imageattribute.SetAttribute("type", "EAShapeScript 1.0");
                                imageattribute.SetAttribute("xmlns:dt", "urn:schemas-microsoft-com:datatypes");
                                imageattribute.SetAttribute("dt:dt", "bin.base64");
                                imageattribute.InnerText = datab64;
                                newUMLStereotype.AppendChild(imageattribute);
                            }


                            XmlElement appliesto = profileXMI.CreateElement("AppliesTo");
                            XmlElement apply = profileXMI.CreateElement("Apply");
                            // Apply names the metaclass the stereotype extends; in this pass it is
                            // the diagram element's Type string.
                            apply.SetAttribute("type", diagramElement.Type);
                            appliesto.AppendChild(apply);
                            newUMLStereotype.AppendChild(appliesto);
                        }
                    }
                        
                    //Image

                    if (imageList.Name == "DataSet" && imgName!="")
                    {
                        // Create a node to append.
                        XmlElement newImage = profileXMI.CreateElement("DataRow");

                        // Add a Tag node.
                        XmlNode tagNode = imageList.AppendChild(newImage);

                        // The columns are added in the order ImageID, Name, Type, Image. ImageID
                        // falls in 100000000..999999998, since Next excludes its upper bound.
                        XmlElement newImageRef = profileXMI.CreateElement("Column");
                        newImageRef.SetAttribute("name", "ImageID");
                        newImageRef.SetAttribute("value", random.Next(100000000,999999999).ToString());
                        XmlElement newImageName = profileXMI.CreateElement("Column");
                        newImageName.SetAttribute("name", "Name");
                        newImageName.SetAttribute("value", imgName);
                        XmlElement newImageType = profileXMI.CreateElement("Column");
                        newImageType.SetAttribute("name", "Type");
                        newImageType.SetAttribute("value", "Bitmap");
                        XmlElement newImageData = profileXMI.CreateElement("Column");
                        newImageData.SetAttribute("name", "Image");
                        newImageData.SetAttribute("xmlns:dt", "urn:schemas-microsoft-com:datatypes");
                        newImageData.SetAttribute("dt:dt", "bin.base64");
                        // The DataRow holds the PNG itself, while the stereotype's Image element
                        // holds the script that refers to it by Name.
                        newImageData.InnerText = imgdata;
                        tagNode.AppendChild(newImageRef);
                        tagNode.AppendChild(newImageName);
                        tagNode.AppendChild(newImageType);
                        tagNode.AppendChild(newImageData);
                    }
                    
                    // Only the UMLProfile whose Documentation is named Profile Toolbox gets a Tag.
                    if (uiList.Name == "UIToolboxes")
                    {
                        foreach (XmlNode uiNode in uiList.ChildNodes)
                        {
                            if (uiNode.FirstChild.Name == "Documentation" && uiNode.FirstChild.Attributes["name"].Value == "Profile Toolbox")
                            {
                                // Steps from Documentation to Content, then Stereotypes, the
                                // Elements stereotype, its AppliesTo, and the node after it. The
                                // name check below makes sure that node is TaggedValues before
                                // anything is appended.
                                XmlNode tvNode = uiNode.FirstChild.NextSibling.FirstChild.FirstChild.FirstChild.NextSibling;
                                if (tvNode.Name == "TaggedValues")
                                {
                                    // Create a node to append.
                                    // Add a node.
                                    XmlElement newTag = profileXMI.CreateElement("Tag");

                                    // For an element Pump of type Class, this gives
                                    // MyProfile::Pump(UML::Class), with Pump as the default.
                                    newTag.SetAttribute("name", profileName + "::" + diagramElement.Name + "(UML::" + diagramElement.Type + ")");

                                    newTag.SetAttribute("type", "");
                                    newTag.SetAttribute("description", "");
                                    newTag.SetAttribute("unit", "");
                                    newTag.SetAttribute("values", "");

                                    newTag.SetAttribute("default", diagramElement.Name);
                                    tvNode.AppendChild(newTag);

                                }
                            }
                        }
                    }

                }

                // Second pass, with the same steps for each XMI stereotype. The base type cut from
                // referentPath serves as both role class and Apply type. Metaconstraints are added
                // where a customization targeted this stereotype's xmi:id.
                foreach (KeyValuePair<string, string> entry in stereotypes)
                {
                    var child = profile.New_SystemUnitClass(entry.Key);
                    child.New_SupportedRoleClass(entry.Value, true);
                    //image and script attachment
                    string path = "";
                    string imgName = "";

                    using (OpenFileDialog img = new OpenFileDialog())
                    {
                        img.Title = "Select Image for " + entry.Key;
                        img.Filter = "png files (*.png)|*.png";
                        if (img.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            path = img.FileName;
                            imgName = Path.GetFileNameWithoutExtension(path);
                        }
                    }
                    string imgdata = "";
                    string datab64 = "";
                    // As in the first pass, an empty name means the dialog was cancelled, so no
                    // image, script or image row is written for this stereotype.
                    if (imgName != "")
                    {
                        imgdata = Convert.ToBase64String(File.ReadAllBytes(path));

                        var temppath = System.IO.Path.GetTempPath();
                        System.Text.StringBuilder replacement = new System.Text.StringBuilder(shapescript);
                        replacement.Replace("[replace]", imgName);
                        var repimgscript = replacement.ToString();
                        File.WriteAllBytes(temppath + "str.dat", Encoding.Unicode.GetBytes(repimgscript));
                        using (var archive = ZipFile.Open(temppath + "application.zip", ZipArchiveMode.Create))
                        {
                            archive.CreateEntryFromFile(temppath + "str.dat", "str.dat");
                        }
                        datab64 = Convert.ToBase64String(File.ReadAllBytes(temppath + "application.zip"));
                        //clear temp folder
                        File.Delete(temppath + "str.dat");
                        // Removed for the same reason as in the first pass: the next stereotype
                        // recreates the zip in Create mode.
                        File.Delete(temppath + "application.zip");

                        
                        child.New_Attribute("image").Value = imgdata;
                        child.New_Attribute("script").Value = datab64;

                    }
                    

                    // Saved after each stereotype as well; once this loop ends, the desktop file
                    // holds the classes of both passes.
                    aml.SaveToFile(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\test.aml", true);
                    

                    XmlElement mdgRoot = profileXMI.DocumentElement;

                    // Get the appropriate child elements
                    XmlNode umlProfileList = mdgRoot;
                    XmlNode imageList = mdgRoot;
                    XmlNode uiList = mdgRoot;
                    foreach (XmlNode rootNode in mdgRoot.ChildNodes)
                    {
                        if (rootNode.Name == "UMLProfiles")
                        {
                            umlProfileList = rootNode.FirstChild;
                        }
                        if (rootNode.Name == "Images")
                        {
                            imageList = rootNode.FirstChild.FirstChild;
                        }
                        if (rootNode.Name == "UIToolboxes")
                        {
                            uiList = rootNode;
                        }
                    }

                    foreach (XmlNode umlNode in umlProfileList.ChildNodes)
                    {
                        if (umlNode.Name == "Documentation" && umlNode.Attributes["name"].Value == profileName)
                        {
                            // Create a node to append.
                            // Add a Tag node.
                            XmlNode elementNode = umlNode.NextSibling.FirstChild;
                            XmlElement newElem = profileXMI.CreateElement("Stereotype");
                            newElem.SetAttribute("name", entry.Key);
                            newElem.SetAttribute("notes", "");
                            newElem.SetAttribute("cx", "0");
                            newElem.SetAttribute("cy", "0");
                            newElem.SetAttribute("generalizes", "SysML1.4::block");
                            newElem.SetAttribute("baseStereotypes", "SysML1.4::block");

                            XmlNode newUMLStereotype = elementNode.AppendChild(newElem);

                            if (imgName != "")
                            {
                                XmlElement imageattribute = profileXMI.CreateElement("Image");
                                imageattribute.SetAttribute("type", "EAShapeScript 1.0");
                                imageattribute.SetAttribute("xmlns:dt", "urn:schemas-microsoft-com:datatypes");
                                imageattribute.SetAttribute("dt:dt", "bin.base64");
                                imageattribute.InnerText = datab64;
                                newUMLStereotype.AppendChild(imageattribute);
                            }

                            // Every key of stereotypes is also in xmiIDs, since both are added for
                            // the same node, so the lookup cannot miss. The two constraint maps
                            // are filled together, so both checks give the same answer.
                            if (sourceConstraints.ContainsKey(xmiIDs[entry.Key]) && targetConstraints.ContainsKey(xmiIDs[entry.Key]))
                            {
                                XmlElement metaconstraints = profileXMI.CreateElement("metaconstraints");
                                XmlElement metaconstraint = profileXMI.CreateElement("metaconstraint");
                                metaconstraint.SetAttribute("umlRole", "source");
                                // Maps the raw typesForSource value back to a stereotype name by
                                // reverse lookup on xmi:id. If stereotype Valve has xmi:id id-B
                                // and the value is id-B, the result is MyProfile::Valve. If no id
                                // equals the whole value, FirstOrDefault yields a pair with a null
                                // Key, and the constraint is just MyProfile::.
                                metaconstraint.SetAttribute("constraint", profileName + "::" + xmiIDs.FirstOrDefault(x => x.Value == sourceConstraints[xmiIDs[entry.Key]]).Key);
                                metaconstraints.AppendChild(metaconstraint);
                                metaconstraint = profileXMI.CreateElement("metaconstraint");
                                metaconstraint.SetAttribute("umlRole", "target");
                                // Same reverse lookup for the target end, using typesForTarget.
                                metaconstraint.SetAttribute("constraint", profileName + "::" + xmiIDs.FirstOrDefault(x => x.Value == targetConstraints[xmiIDs[entry.Key]]).Key);
                                metaconstraints.AppendChild(metaconstraint);
                                newUMLStereotype.AppendChild(metaconstraints);
                            }

                            XmlElement appliesto = profileXMI.CreateElement("AppliesTo");
                            XmlElement apply = profileXMI.CreateElement("Apply");
                            // Here the Apply type is the base type from the XMI rather than an EA
                            // element Type.
                            apply.SetAttribute("type", entry.Value);
                            appliesto.AppendChild(apply);
                            newUMLStereotype.AppendChild(appliesto);

                        }
                    }

                    //Image

                    if (imageList.Name == "DataSet" && imgName!="")
                    {
                        // Create a node to append.
                        XmlElement newImage = profileXMI.CreateElement("DataRow");

                        // Add a Tag node.
                        XmlNode tagNode = imageList.AppendChild(newImage);

                        XmlElement newImageRef = profileXMI.CreateElement("Column");
                        newImageRef.SetAttribute("name", "ImageID");
                        // Drawn from the same generator as the first pass's rows.
                        newImageRef.SetAttribute("value", random.Next(100000000, 999999999).ToString());
                        XmlElement newImageName = profileXMI.CreateElement("Column");
                        newImageName.SetAttribute("name", "Name");
                        newImageName.SetAttribute("value", imgName);
                        XmlElement newImageType = profileXMI.CreateElement("Column");
                        newImageType.SetAttribute("name", "Type");
                        newImageType.SetAttribute("value", "Bitmap");
                        XmlElement newImageData = profileXMI.CreateElement("Column");
                        newImageData.SetAttribute("name", "Image");
                        newImageData.SetAttribute("xmlns:dt", "urn:schemas-microsoft-com:datatypes");
                        newImageData.SetAttribute("dt:dt", "bin.base64");
                        newImageData.InnerText = imgdata;
                        tagNode.AppendChild(newImageRef);
                        tagNode.AppendChild(newImageName);
                        tagNode.AppendChild(newImageType);
                        tagNode.AppendChild(newImageData);
                    }

                    if (uiList.Name == "UIToolboxes")
                    {
                        foreach (XmlNode uiNode in uiList.ChildNodes)
                        {
                            if (uiNode.FirstChild.Name == "Documentation" && uiNode.FirstChild.Attributes["name"].Value == "Profile Toolbox")
                            {
                                XmlNode tvNode = uiNode.FirstChild.NextSibling.FirstChild.FirstChild.FirstChild.NextSibling;
                                if (tvNode.Name == "TaggedValues")
                                {
                                    // Create a node to append.
                                    // Add a node.
                                    XmlElement newTag = profileXMI.CreateElement("Tag");

                                    // A stereotype Valve with base type Class gives
                                    // MyProfile::Valve(UML::Class).
                                    newTag.SetAttribute("name", profileName + "::" + entry.Key + "(UML::" + entry.Value + ")");
                                    newTag.SetAttribute("type", "");
                                    newTag.SetAttribute("description", "");
                                    newTag.SetAttribute("unit", "");
                                    newTag.SetAttribute("values", "");
                                    newTag.SetAttribute("default", entry.Key);
                                    tvNode.AppendChild(newTag);

                                }
                            }
                        }
                    }
                
            }
            // Written straight into EA's MDGTechnologies folder at a fixed path, so the process
            // needs write access there. It overwrites any earlier MyProfile.xml.
            profileXMI.Save(@"C:\Program Files (x86)\Sparx Systems\EA\MDGTechnologies\MyProfile.xml");
            var toFix = @"C:\Program Files (x86)\Sparx Systems\EA\MDGTechnologies\MyProfile.xml";
            // Reread and rewritten as windows-1252, the encoding declared in the XML header of
            // structure.
            var modif = File.ReadAllText(toFix, Encoding.GetEncoding("windows-1252"));
            // A plain text replace over the whole file turns every " dt=" into " dt:dt=". This
            // gives the Image and Column elements the prefixed attribute name they were set with.
            modif = modif.Replace(" dt=", " dt:dt=");
            File.WriteAllText(toFix, modif, Encoding.GetEncoding("windows-1252"));
            MessageBox.Show("UML Profile implemented");
            

        }
    }
}
