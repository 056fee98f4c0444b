using EA;
using CAEX_ClassModel;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System;
namespace RAMIToolbox.Logic
{
    /// <summary>
    /// Builds an MDG technology XML from the role and interface class libraries of a chosen
    /// AutomationML file and saves it into the tool's MDGTechnologies folder; all work happens in
    /// the constructor.
    /// </summary>
    class CreateProfileLogic
    {
        //CHANGE PROFILE NAME HERE
        public static string profileName = "MyProfile";

        /// <summary>
        /// Template whose node layout the constructor walks by position (FirstChild/NextSibling),
        /// so reordering or inserting elements here breaks the lookups for umlProfile and toolboxStereotypes.
        /// </summary>
        public string structure = @"<?xml version=""1.0"" encoding=""windows-1252""?>
<MDG.Technology version=""1.0"">
  <Documentation id=""SimpleDiagram"" name=""" + profileName + @""" version=""1.0"" notes=""My created Profile."" />
  <UMLProfiles>
    <UMLProfile profiletype=""uml2"">
      <Documentation id=""D5C1C487-0"" name=""" + profileName + @""" version=""1.0"" notes=""My created Test Profile.""/>
      <Content>
        <Stereotypes>
        </Stereotypes>
        <TaggedValueTypes/>
      </Content>
    </UMLProfile>
  </UMLProfiles>
  <Images><RefData version=""1.0"" exporter=""EA.25""><DataSet name = ""Model Images"" table=""t_image"" filter=""Name='#Name#'"" stoplist="";ImageID;"">
  </DataSet></RefData></Images>
  <DiagramProfile>
    <UMLProfile profiletype=""uml2"">
      <Documentation id=""B4F563A7-8"" name=""Profile Diagrams"" version=""1.0"" notes=""My Profile Diagrams.""/>
      <Content>
        <Stereotypes>
           <Stereotype name=""Test Diagram"" notes="""" cx=""0"" cy=""0"">
            <AppliesTo>
              <Apply type=""Diagram_Custom"">
                <Property name=""alias"" value=""Test Diagram""/>
                <Property name=""toolbox"" value=""Profile Toolbox""/>
              </Apply>
            </AppliesTo>
          </Stereotype>
        </Stereotypes>
        <TaggedValueTypes/>
      </Content>
    </UMLProfile>
  </DiagramProfile>
  <UIToolboxes>
    <UMLProfile profiletype=""uml2"">
      <Documentation id=""5C1D493F-F"" name=""Profile Toolbox"" version=""1.0"" notes=""Profile""/>
      <Content>
        <Stereotypes>
          <Stereotype name=""Connections"" notes="""" bgcolor=""-1"" fontcolor=""-1"" bordercolor=""-1"" borderwidth=""-1"" hideicon=""0"">
            <AppliesTo>
              <Apply type=""ToolboxPage""/>
            </AppliesTo>
            <TaggedValues>
            <Tag name=""UML::Aggregation(UML::Aggregation)"" type="""" description="""" unit="""" values="""" default=""Aggregation""/>
            </TaggedValues>
          </Stereotype>
        </Stereotypes>
        <TaggedValueTypes/>
      </Content>
    </UMLProfile>
  </UIToolboxes>
</MDG.Technology>
";
        /// <summary>
        /// Not read by the constructor; the generated XML carries no shape script.
        /// </summary>
        public string shapescript = @"shape main
{
    defSize(100,100);
    addsubshape(""theimage"",100,100);
    addsubshape(""namecompartment"", 100, 100);

    shape theimage
    {
        image(""[replace]"",0,0,100,100);
	}

    shape namecompartment
    {
        h_align = ""center"";
        editablefield = ""name"";
        println(""#name#"");
    }
}

shape label
{
    setOrigin(""S"",0,-20);
    setfontcolor(100,100,255);
}";

        public CreateProfileLogic(Repository repository)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);    //shows starting folder
            openFileDialog.Filter = "AutomationML files (*.aml, *.xml)|*.aml;*.xml";    //filters Dialog to specific format
            openFileDialog.FilterIndex = 0;
            openFileDialog.RestoreDirectory = true;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Runs before LoadFromFile; its returned document is not kept, only the loaded
                // file's CAEXFile is used.
                CAEX_ClassModel.CAEXDocument.New_CAEXDocument();        //creates the Document
                CAEX_ClassModel.CAEXFileType caex = CAEX_ClassModel.CAEXDocument.LoadFromFile(openFileDialog.FileName).CAEXFile;

                XmlDocument construct = new XmlDocument();
                construct.LoadXml(structure);
                XmlElement mdgRoot = construct.DocumentElement;
                // Both start at the root so that, if the expected children are absent, later
                // appends land on the root instead of failing.
                XmlNode umlProfile = mdgRoot;     //gets correct node in xml by iterating the xml
                XmlNode toolboxStereotypes = mdgRoot;    //gets other Node in xml by iterating the xml
                foreach (XmlNode child in mdgRoot.ChildNodes)   //iterate through XML Structure to get Path to the right Element in Xml
                {
                    if (child.Name == "UMLProfiles")
                    {
                        // First child of UMLProfiles is the UMLProfile element, whose children are
                        // Documentation then Content.
                        umlProfile = child.FirstChild;
                    }
                    if (child.Name == "UIToolboxes") 
                    {
                        // UMLProfile -> Documentation -> Content -> Stereotypes; this is the
                        // toolbox Stereotypes list that already holds "Connections".
                        toolboxStereotypes = child.FirstChild.FirstChild.NextSibling.FirstChild;
                    }
                }

                // Each top-level role class becomes a toolbox page; its direct children become
                // both class stereotypes in the profile and items on that page.
                foreach (RoleClassLibType rcl in caex.RoleClassLib)      //for each Roleclasslib in the file
                {
                    foreach (CAEX_ClassModel.RoleClassType pt in rcl.RoleClass)      //for each roleclass of type parent in the Roleclasslib
                    {
                        XmlElement element = construct.CreateElement("Stereotype");   //creates element to add to xml
                        element.SetAttribute("name", pt.Name.Value);
                        element.SetAttribute("notes", "");
                        element.SetAttribute("bgcolor", "-1");
                        element.SetAttribute("fontcolor", "-1");
                        element.SetAttribute("bordercolor", "-1");
                        element.SetAttribute("borderwidth", "-1");
                        element.SetAttribute("hideicon", "0");
                        // Appended pages follow the template's "Connections" page, so the toolbox
                        // order is Connections, role class pages, then interface class pages.
                        XmlNode pageNode = toolboxStereotypes.AppendChild(element);      //append created xml element to xml structure
                        XmlElement appl = construct.CreateElement("AppliesTo");     // Create AppliesTo Element
                        // Filled while the children are visited and attached after them, so it
                        // ends up after AppliesTo inside the page stereotype.
                        XmlElement tagvalue = construct.CreateElement("TaggedValues");

                        XmlElement app = construct.CreateElement("Apply");          // Create Apply Element
                        app.SetAttribute("type", "ToolboxPage");
                        appl.AppendChild(app);
                        pageNode.AppendChild(appl);        // add Apply Element to AppliesTo
                        

                        // Only children whose type equals the parent's runtime type are visited;
                        // deeper descendants get no stereotype of their own.
                        foreach (CAEX_ClassModel.RoleClassType child in pt.Children(pt.GetType()))      //for each child in pt
                        {
                            foreach (XmlNode childNode in umlProfile.ChildNodes)  //search for correct documentation node to store further elements
                            {
                                // Matches the Documentation whose name is profileName, so this
                                // body runs once per child with the template as given; renaming
                                // the Documentation there means no stereotypes get added.
                                if (childNode.Name == "Documentation" && childNode.Attributes["name"].Value == profileName) //check for documentation element and correct subelement here
                                {
                                    // Documentation's next sibling is Content, whose first child
                                    // is the profile's Stereotypes list.
                                    XmlNode profileStereotypes = childNode.NextSibling.FirstChild;   //wanted ode to add the element to
                                    XmlElement childStereotype = construct.CreateElement("Stereotype");      //create subelement
                                    childStereotype.SetAttribute("name", child.Name.Value);
                                    childStereotype.SetAttribute("notes", "");
                                    childStereotype.SetAttribute("cx", "0");
                                    childStereotype.SetAttribute("cy", "0");
                                    // Every role class stereotype extends the SysML 1.4 block
                                    // stereotype, so the SysML technology must be present for the
                                    // profile to load as intended.
                                    childStereotype.SetAttribute("generalizes", "SysML1.4::block");
                                    childStereotype.SetAttribute("baseStereotypes", "SysML1.4::block");
                                    XmlNode childStereotypeNode = profileStereotypes.AppendChild(childStereotype);           //appends subelement to subnode
                                    XmlElement childAppliesTo = construct.CreateElement("AppliesTo");        //creates subsubelement
                                    XmlElement childApply = construct.CreateElement("Apply");
                                    childApply.SetAttribute("type", "Class");
                                    childAppliesTo.AppendChild(childApply);
                                    childStereotypeNode.AppendChild(childAppliesTo);
                                }
                            }
                            // True only when the walk over the root's children found the toolbox
                            // Stereotypes node; otherwise no tags are written.
                            if(toolboxStereotypes.Name == "Stereotypes")             //Toolbox
                            {
                                //hier tagvalues
                                XmlElement tag = construct.CreateElement("Tag");
                                // Built as "MyProfile::Child(UML::Class)", matching the template's
                                // "UML::Aggregation(UML::Aggregation)" pattern.
                                tag.SetAttribute("name", profileName + "::" + child.Name.Value + "(UML::Class)");
                                tag.SetAttribute("type", "");
                                tag.SetAttribute("description", "");
                                tag.SetAttribute("unit", "");
                                tag.SetAttribute("values", "");
                                tag.SetAttribute("default", child.Name.Value);
                                tagvalue.AppendChild(tag);
                            }
                        }
                        pageNode.AppendChild(tagvalue);
                    }
                }
                // Mirrors the role class pass, but the child stereotypes apply to Association and
                // do not extend SysML block.
                foreach (InterfaceClassLibType rcl in caex.InterfaceClassLib)
                {
                    foreach (InterfaceClassType pt in rcl.InterfaceClass)      //for each interfaceclass in the Interfaceclasslib
                    {
                        XmlElement element = construct.CreateElement("Stereotype");   //creates element to add to xml
                        element.SetAttribute("name", pt.Name.Value);
                        element.SetAttribute("notes", "");
                        element.SetAttribute("bgcolor", "-1");
                        element.SetAttribute("fontcolor", "-1");
                        element.SetAttribute("bordercolor", "-1");
                        element.SetAttribute("borderwidth", "-1");
                        element.SetAttribute("hideicon", "0");
                        XmlNode pageNode = toolboxStereotypes.AppendChild(element);      //append created xml element to xml structure
                        XmlElement appl = construct.CreateElement("AppliesTo");     // Create AppliesTo Element
                        XmlElement tagvalue = construct.CreateElement("TaggedValues");
                        XmlElement app = construct.CreateElement("Apply");          // Create Apply Element
                        app.SetAttribute("type", "ToolboxPage");
                        appl.AppendChild(app);
                        pageNode.AppendChild(appl);        // add Apply Element to AppliesTo

                        foreach (InterfaceClassType child in pt.Children(pt.GetType()))      //for each child in pt
                        {
                            foreach (XmlNode childNode in umlProfile.ChildNodes)  //search for correct documentation node to store further elements
                            {
                                if (childNode.Name == "Documentation" && childNode.Attributes["name"].Value == profileName) //check for documentation element and correct subelement here
                                {
                                    XmlNode profileStereotypes = childNode.NextSibling.FirstChild;   //wanted ode to add the element to
                                    XmlElement childStereotype = construct.CreateElement("Stereotype");      //create subelement
                                    childStereotype.SetAttribute("name", child.Name.Value);
                                    childStereotype.SetAttribute("notes", "");
                                    childStereotype.SetAttribute("cx", "0");
                                    childStereotype.SetAttribute("cy", "0");
                                    XmlNode childStereotypeNode = profileStereotypes.AppendChild(childStereotype);           //appends subelement to subnode
                                    XmlElement childAppliesTo = construct.CreateElement("AppliesTo");        //creates subsubelement
                                    XmlElement childApply = construct.CreateElement("Apply");
                                    childApply.SetAttribute("type", "Association");
                                    childAppliesTo.AppendChild(childApply);
                                    childStereotypeNode.AppendChild(childAppliesTo);
                                }
                            }
                            if(toolboxStereotypes.Name == "Stereotypes")         //Toolbox
                            {
                                //hier tagvalues
                                XmlElement tag = construct.CreateElement("Tag");
                                // Built as "MyProfile::Child(UML::Association)", same pattern as
                                // the role class tags.
                                tag.SetAttribute("name", profileName + "::" + child.Name.Value + "(UML::Association)");
                                tag.SetAttribute("type", "");
                                tag.SetAttribute("description", "");
                                tag.SetAttribute("unit", "");
                                tag.SetAttribute("values", "");
                                tag.SetAttribute("default", child.Name.Value);
                                tagvalue.AppendChild(tag);
                            }
                        }
                        
                        pageNode.AppendChild(tagvalue);
                    }
                }
                // Absolute path under Program Files (x86); writing here usually needs elevated
                // rights, and any existing file of that name is overwritten.
                construct.Save("C:\\Program Files (x86)\\Sparx Systems\\EA\\MDGTechnologies\\MyProfile.xml");
                string text = System.IO.File.ReadAllText("C:\\Program Files (x86)\\Sparx Systems\\EA\\MDGTechnologies\\MyProfile.xml", System.Text.Encoding.GetEncoding("windows-1252"));
                // Textual rewrite of every " dt=" occurrence in the saved file into " dt:dt="; it
                // touches any attribute text that contains that sequence.
                text = text.Replace(" dt=", " dt:dt="); 
                System.IO.File.WriteAllText("C:\\Program Files (x86)\\Sparx Systems\\EA\\MDGTechnologies\\MyProfile.xml", text, System.Text.Encoding.GetEncoding("windows-1252"));
                MessageBox.Show("UML Profile implemented");
            }
        }

    }
}
