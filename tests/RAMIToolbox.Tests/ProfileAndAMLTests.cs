/*
 * Exercises the commands that write MDG profiles and CAEX files, and the ones that import and
 * synchronize blocks from CAEX. The profile is written to a fixed path in the tool's MDG folder,
 * and the CAEX output goes either to the desktop test.aml or to a file chosen in a dialog. Each
 * test scopes the paths it expects with DesktopFile and registers answers for the open, image,
 * save and message dialogs before the command. It then parses the XML that was written. PressModel
 * is shared by the save-profile and AutomationML dialog tests, and Named and LoadProfile read back
 * the results.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using RAMIToolbox.Properties;
using Xunit;

namespace RAMIToolbox.Tests
{
    /// <summary>
    /// The commands that write profiles and AutomationML files: create and save profile, the
    /// AutomationML dialog's three functions and the AML based profile logic.
    /// </summary>
    public class ProfileAndAMLTests
    {
        /// <summary>
        /// Desktop CAEX output path. The create-profile tests expect a SystemUnitClass here, and
        /// the save-profile test checks that the file is not written.
        /// </summary>
        private static readonly string DesktopAml = DesktopFile.Desktop + "\\test.aml";
        /// <summary>
        /// Fixed path where the profile commands write the MDG profile, read back after each
        /// command.
        /// </summary>
        private const string MdgProfile = @"C:\Program Files (x86)\Sparx Systems\EA\MDGTechnologies\MyProfile.xml";

        /// <summary>A «block» Press holding a port, a tag and an aggregated «block» Ram, shown on a diagram; Ram is connected to Press and its port, and the port to Ram.</summary>
        private const string PressModel = @"<Model><Package Name=""Plant"">
            <Element Name=""Press"" Type=""Class"" Stereotype=""SysML1.4::block"" ElementID=""1""><TaggedValue Name=""Force"" Value=""100""/>
              <Element Name=""In"" Type=""Port"" ElementID=""3""><Connector Type=""Connector"" SupplierID=""2""/></Element></Element>
            <Element Name=""Ram"" Type=""Class"" Stereotype=""SysML1.4::block"" ElementID=""2""><Connector Type=""Aggregation"" SupplierID=""1""/>
              <Connector Type=""Connector"" SupplierID=""1""/><Connector Type=""Connector"" SupplierID=""3""/></Element>
            <Diagram Name=""Blocks"" Type=""Logical""><DiagramObject ElementID=""1""/><DiagramObject ElementID=""2""/></Diagram></Package></Model>";

        /// <summary>
        /// Matches on Name or, when that is missing, on lowercase name, so both attribute spellings
        /// can be looked up. Single fails on zero or several matches.
        /// </summary>
        private static XElement Named(XDocument document, string element, string name) =>
            document.Descendants(element).Single(e => (string)(e.Attribute("Name") ?? e.Attribute("name")) == name);

        /// <summary>The profile read in the encoding its declaration names.</summary>
        private static XDocument LoadProfile(DesktopFile profile)
        {
            // Used where names contain umlauts such as Stößel.
            using (var stream = File.OpenRead(profile.Path))
                return XDocument.Load(stream);
        }

        [Fact]
        public void CreateProfile_WritesAStereotypeWithImageAndToolboxEntryPerDiagramElement()
        {
            // Valve is a plain class with no stereotype, shown on the Parts diagram.
            using (var host = new AddinHost(@"<Model><Package Name=""Plant""><Element Name=""Valve"" Type=""Class"" ElementID=""1""/>
                <Diagram Name=""Parts"" Type=""Logical""><DiagramObject ElementID=""1""/></Diagram></Package></Model>"))
            using (new DesktopFile(DesktopAml, null))
            using (var profile = new DesktopFile(MdgProfile, null))
            // The image is kept out of the desktop listing: the runtime's file view can hang
            // making a thumbnail of it.
            using (var image = DesktopFile.OnDesktop("Images/valve.png", "PNG"))
            {
                // The command collects its elements from the open diagram, so the diagram is
                // opened first.
                host.OpenDiagram("Plant/Parts");
                Dialogs.Answer(f => f.Text == "Open" && Dialogs.Click(f, "Cancel"));   // no UML profile
                // This answer applies only to the image dialog whose title names Valve, so each
                // element's image dialog can be told apart.
                Dialogs.Answer(f => f.Text == "Select Image for Valve" && RuntimeDialogs.ChooseFile(f, image.Path));
                string message = null;
                // Stores the final message box text and confirms it, so the confirmation can be
                // compared after the command.
                Dialogs.Answer(f => (message = RuntimeDialogs.MessageText(f)) != null && Dialogs.Click(f, "OK"));

                host.Addin.EA_MenuClick(host.Repository, "MainMenu", Resources.MenuHeader, Resources.MenuCreateProfile);

                Assert.Equal("UML Profile implemented", message);
                var mdg = XDocument.Parse(profile.Text);
                // A stereotype made from a plain class generalizes the SysML block stereotype.
                Assert.Equal("SysML1.4::block", (string)Named(mdg, "Stereotype", "Valve").Attribute("generalizes"));
                // The chosen image's content is stored in a column named Image, whose encoding the
                // check on dt:dt below pins as base64.
                Assert.Contains(mdg.Descendants("Column"), c => (string)c.Attribute("name") == "Image" && c.Value == "UE5H");
                // The toolbox entry names the profile, the stereotype and the UML base class it
                // applies to.
                Assert.Contains(mdg.Descendants("Tag"), t => (string)t.Attribute("name") == "MyProfile::Valve(UML::Class)");
                Assert.Contains(@"dt:dt=""bin.base64""", profile.Text);
                // The same command also writes the element to the desktop CAEX file as its only
                // SystemUnitClass.
                Assert.Equal("Valve", (string)XDocument.Load(DesktopAml).Descendants("SystemUnitClass").Single().Attribute("Name"));
            }
        }

        [Fact]
        public void CreateProfile_WritesAnElementWhoseImageIsCancelledWithoutImageAndKeepsItsUmlauts()
        {
            using (var host = new AddinHost(@"<Model><Package Name=""Plant""><Element Name=""Stößel"" Type=""Class"" ElementID=""1""/>
                <Diagram Name=""Parts"" Type=""Logical""><DiagramObject ElementID=""1""/></Diagram></Package></Model>"))
            using (new DesktopFile(DesktopAml, null))
            using (var profile = new DesktopFile(MdgProfile, null))
            {
                host.OpenDiagram("Plant/Parts");
                Dialogs.Answer(f => f.Text == "Open" && Dialogs.Click(f, "Cancel"));   // no UML profile
                // Cancelling the image dialog must still let the profile be written, without an
                // image.
                Dialogs.Answer(f => f.Text == "Select Image for Stößel" && Dialogs.Click(f, "Cancel"));
                Dialogs.Answer(f => RuntimeDialogs.MessageText(f) == "UML Profile implemented" && Dialogs.Click(f, "OK"));

                host.Addin.EA_MenuClick(host.Repository, "MainMenu", Resources.MenuHeader, Resources.MenuCreateProfile);

                // Loaded through the declared encoding so the umlaut name matches.
                var mdg = LoadProfile(profile);
                // No Image element and no DataRow anywhere: a cancelled image leaves no empty
                // image data behind.
                Assert.Empty(Named(mdg, "Stereotype", "Stößel").Elements("Image"));
                Assert.Empty(mdg.Descendants("DataRow"));
                // The umlauts survive into the toolbox tag name.
                Assert.Contains(mdg.Descendants("Tag"), t => (string)t.Attribute("name") == "MyProfile::Stößel(UML::Class)");
            }
        }

        [Fact]
        public void SaveProfile_AddsTheDiagramsTopBlocksWithTheirPartsAsSystemUnitClasses()
        {
            using (var host = new AddinHost(PressModel))
            using (var output = new DesktopFile(DesktopAml, null))
            using (var input = DesktopFile.OnDesktop("in.aml", @"<CAEXFile FileName=""in.aml"" SchemaVersion=""2.15""><InstanceHierarchy Name=""Kept""/></CAEXFile>"))
            {
                host.OpenDiagram("Plant/Blocks");
                // Choosing in.aml makes the command merge into that file rather than writing a new
                // one.
                Dialogs.Answer(f => RuntimeDialogs.ChooseFile(f, input.Path));
                Dialogs.Answer(f => RuntimeDialogs.MessageText(f) == "AML System Unit Class Exported" && Dialogs.Click(f, "OK"));

                host.Addin.EA_MenuClick(host.Repository, "MainMenu", Resources.MenuHeader, Resources.MenuSaveProfile);

                // The chosen file is updated; no desktop file is written instead.
                Assert.False(File.Exists(output.Path));
                var aml = XDocument.Parse(input.Text);
                // The existing instance hierarchy Kept remains, so the file is extended and not
                // replaced.
                Assert.NotNull(Named(aml, "InstanceHierarchy", "Kept"));
                // Only Press is a top block. Ram, aggregated into Press, becomes its
                // InternalElement rather than a second class.
                var press = Named(aml, "SystemUnitClassLib", "Profile").Elements("SystemUnitClass").Single();
                Assert.Equal(("Press", "Ram"), ((string)press.Attribute("Name"), (string)press.Element("InternalElement").Attribute("Name")));
            }
        }

        [Fact]
        public void AutomationMLDialog_ExportsImportsAndSynchronizesBlocks()
        {
            using (var host = new AddinHost(PressModel))
            using (var output = new DesktopFile(DesktopAml, null))
            using (var file = DesktopFile.OnDesktop("press.aml"))
            {
                // OpenForms.Single requires exactly one AutomationML window. That holds because
                // each earlier Run ends with its window disposed.
                void Run(string option, Func<Form, bool> fileDialog = null)
                {
                    host.Addin.EA_MenuClick(host.Repository, "MainMenu", Resources.MenuHeader, Resources.MenuAutomationMLInterface);
                    var window = Application.OpenForms.OfType<Functions.AutomationML.AutomationML>().Single();
                    Dialogs.Find<RadioButton>(window, r => r.Text == option).Checked = true;
                    // The file answer is registered before OK, because clicking OK opens the file
                    // dialog.
                    if (fileDialog != null)
                        Dialogs.Answer(fileDialog);
                    Dialogs.Click(window, "OK");
                    Application.DoEvents();   // the window closes itself
                    Assert.True(window.IsDisposed);
                }

                // (a) the selected block, its tag, port and part go into an instance hierarchy.
                host.Select("Plant/Press");
                // Export writes to the desktop test.aml, read through output.
                Run("Create AutomationML file from Model");
                var exported = Named(XDocument.Parse(output.Text), "InternalElement", "Press");
                // The tagged value Force becomes an Attribute with a Value child.
                Assert.Equal("100", exported.Elements("Attribute").Single(a => (string)a.Attribute("Name") == "Force").Element("Value").Value);
                Assert.Equal(("In", "Ram"), ((string)exported.Element("ExternalInterface").Attribute("Name"), (string)exported.Element("InternalElement").Attribute("Name")));
                // Ram has connectors to Press and to the port In, giving two links. They are
                // sorted so the check ignores the order they were written in.
                Assert.Equal(new[] { "In", "Press" }, exported.Element("InternalElement").Elements("InternalLink").Select(l => (string)l.Attribute("Name")).OrderBy(n => n));
                // Press itself carries one link, named Ram.
                Assert.Equal("Ram", (string)exported.Elements("InternalLink").Single().Attribute("Name"));

                // (b) that file becomes a model of blocks again.
                File.Copy(DesktopAml, file.Path);
                // The exported file was copied to press.aml, which is then chosen for import.
                Run("Create Model from AutomationML file", f => RuntimeDialogs.ChooseFile(f, file.Path));
                // Refresh so the imported packages are visible before the path lookup.
                host.Package("AML_Import").Packages.Refresh();
                var imported = host.Element("AML_Import/Plant/Press");
                // The imported Press carries the short stereotype name block and the Force value
                // from the file.
                Assert.Equal(("block", "100"), (imported.StereotypeEx, ((EA.TaggedValue)imported.TaggedValues.GetByName("Force")).Value));
                // Both the port and the part become child elements of Press.
                Assert.Equal(new[] { "In", "Ram" }, imported.Elements.Cast<EA.Element>().Select(e => e.Name).OrderBy(n => n));

                // (c) a part only in the file joins the model, a part only in the model joins the file.
                File.WriteAllText(file.Path, @"<CAEXFile FileName=""press.aml"" SchemaVersion=""2.15""><InstanceHierarchy Name=""Plant"">
                    <InternalElement Name=""Press"" ID=""1""><InternalElement Name=""Valve"" ID=""2""><SupportedRoleClass RefRoleClassPath=""Lib/Valve""/></InternalElement>
                    </InternalElement></InstanceHierarchy></CAEXFile>");
                // Synchronizing works on the selected block, so Press is selected again.
                host.Select("Plant/Press");
                Run("Synchronize model with AutomationML file", f => RuntimeDialogs.ChooseFile(f, file.Path));
                var press = host.Element("Plant/Press");
                // Refresh so Valve, added by the synchronization, shows in the collection.
                press.Elements.Refresh();
                Assert.Contains(press.Elements.Cast<EA.Element>(), e => e.Name == "Valve");
                // Synchronizing also rewrites the desktop file with the merged parts.
                var synchronized = Named(XDocument.Parse(output.Text), "InternalElement", "Press");
                // Ram, found only in the model, joins Valve, found only in the file.
                Assert.Equal(new[] { "Ram", "Valve" }, synchronized.Elements("InternalElement").Select(e => (string)e.Attribute("Name")).OrderBy(n => n));

                // Synchronizing again with that file finds both parts, Ram of the package by its aggregation.
                File.Copy(DesktopAml, file.Path, true);
                Run("Synchronize model with AutomationML file", f => RuntimeDialogs.ChooseFile(f, file.Path));
                press.Elements.Refresh();
                // Ram is matched to the package's Ram and is not added as a second child. Press's
                // children stay In and Valve.
                Assert.Equal(new[] { "In", "Valve" }, press.Elements.Cast<EA.Element>().Select(e => e.Name).OrderBy(n => n));
            }
        }

        [Fact]
        public void CreateProfileLogic_MakesAToolboxPagePerLibraryClassAndAStereotypePerChild()
        {
            using (var host = new AddinHost(@"<Model><Package Name=""Plant""/></Model>"))
            using (var profile = new DesktopFile(MdgProfile, null))
            using (var input = DesktopFile.OnDesktop("lib.aml", @"<CAEXFile FileName=""lib.aml"" SchemaVersion=""2.15"">
                    <RoleClassLib Name=""Roles""><RoleClass Name=""Machine""><RoleClass Name=""Press""/><RoleClass Name=""Stößel""/></RoleClass></RoleClassLib>
                    <InterfaceClassLib Name=""Interfaces""><InterfaceClass Name=""Signal""><InterfaceClass Name=""Analog""/></InterfaceClass></InterfaceClassLib></CAEXFile>"))
            {
                // Only the CAEX file is chosen here, and no diagram is opened.
                Dialogs.Answer(f => RuntimeDialogs.ChooseFile(f, input.Path));
                Dialogs.Answer(f => RuntimeDialogs.MessageText(f) == "UML Profile implemented" && Dialogs.Click(f, "OK"));

                // Constructing the logic object runs the whole import. The instance is not kept.
                new Logic.CreateProfileLogic(host.Repository);

                var mdg = LoadProfile(profile);
                // A child of a library class becomes a stereotype generalizing the SysML block.
                Assert.Equal("SysML1.4::block", (string)Named(mdg, "Stereotype", "Press").Attribute("generalizes"));
                // The top class Machine becomes a toolbox page, not a block.
                Assert.Equal("ToolboxPage", (string)Named(mdg, "Stereotype", "Machine").Element("AppliesTo").Element("Apply").Attribute("type"));
                // Children of interface classes become Association stereotypes.
                Assert.Equal("Association", (string)Named(mdg, "Stereotype", "Analog").Element("AppliesTo").Element("Apply").Attribute("type"));
                // Tags follow file order, roles before interfaces. Only children get entries, so
                // Machine and Signal have no tag with the profile prefix.
                Assert.Equal(new[] { "MyProfile::Press(UML::Class)", "MyProfile::Stößel(UML::Class)", "MyProfile::Analog(UML::Association)" },
                    mdg.Descendants("Tag").Select(t => (string)t.Attribute("name")).Where(n => n.StartsWith("MyProfile::")));
            }
        }
    }
}
