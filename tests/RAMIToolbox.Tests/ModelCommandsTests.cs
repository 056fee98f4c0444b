/*
 * Drives the add-in's model-only commands against models built from XML and checks what they leave
 * in the repository or in the files they write. Each test builds an AddinHost from a model
 * description and registers its dialog answers before the menu click or command call that opens
 * those dialogs. It then reads the result back through the repository, or parses the written file.
 * Output files are scoped with DesktopFile in using blocks. The search component tests pin which
 * catalogue engine is chosen for given limits, for empty tags, and for the failure cases.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using RAMIToolbox.Properties;
using Xunit;

namespace RAMIToolbox.Tests
{
    /// <summary>
    /// The add-in's menu commands that work on the model alone: machine code, DIAMOND metamodel,
    /// metamodel export, search component and FMEA diagram.
    /// </summary>
    public class ModelCommandsTests
    {
        /// <summary>
        /// The block's tagged values are written in a fixed column order, with blank columns for
        /// parameters the block lacks. Counting the commas outside quotes gives 15 fields: P1 is
        /// first, A7 third, "1,5" thirteenth, ja fourteenth, and the trailing separator leaves a
        /// fifteenth, empty field.
        /// </summary>
        [Fact]
        public void CreateMachineCode_SavesTheProcessParametersOfTheBlockAsOneCsvLine()
        {
            // Only four process parameters are given, so every other column of the line must come
            // out empty.
            using (var host = new AddinHost(@"<Model><Package Name=""Plant"">
                <Element Name=""Plater"" Type=""Class"" Stereotype=""SysML1.4::block"">
                  <TaggedValue Name=""Präfix"" Value=""P1""/><TaggedValue Name=""Anlage"" Value=""A7""/><TaggedValue Name=""Teiledicke"" Value=""1,5""/>
                  <TaggedValue Name=""Bohrlochreinigung"" Value=""ja""/></Element></Package></Model>"))
            using (var code = DesktopFile.OnDesktop("Code.csv"))
            {
                // Answers the save dialog with the scoped desktop path, so the command writes to
                // the file the assertion reads.
                Dialogs.Answer(f => RuntimeDialogs.ChooseFile(f, code.Path));

                // Runs through ExecuteCommand with an empty argument instead of the menu click.
                // Nothing is selected first.
                host.Addin.ExecuteCommand(Resources.MenuCreateMachineCode, "");

                // A value with a decimal comma is quoted, so it stays one column.
                Assert.Equal("P1, , A7, , , , , , , , , , \"1,5\", ja, ", File.ReadAllLines(code.Path).Single());
            }
        }

        [Fact]
        public void NewDIAMONDMetamodel_CreatesTheNamedMetamodelWithItsDiagramAndPackages()
        {
            // The model holds only the RAMI 4.0 package, so the DIAMOND Common Concept Model
            // package looked up below exists only because the command creates it.
            using (var host = new AddinHost(@"<Model><Package Name=""RAMI 4.0""/></Model>"))
            {
                // Cancelling the name dialog creates no metamodel.
                Dialogs.Answer(f => Dialogs.Click(f, "Cancel"));
                // The first click meets the cancel answer. The single-child check below shows that
                // this click added no metamodel.
                host.Addin.EA_MenuClick(host.Repository, "MainMenu", Resources.MenuHeader, Resources.MenuAMLMetamodel);

                // The second answer types the name into the dialog's only text box and confirms.
                Dialogs.Answer(f =>
                {
                    Dialogs.Find<TextBox>(f).Text = "Plant";
                    return Dialogs.Click(f, "OK");
                });

                host.Addin.EA_MenuClick(host.Repository, "MainMenu", Resources.MenuHeader, Resources.MenuAMLMetamodel);

                // Exactly one child, Plant, is expected, so a metamodel from the cancelled click
                // would fail here.
                Assert.Equal(new[] { "Plant" }, host.Package("DIAMOND Common Concept Model").Packages.Cast<EA.Package>().Select(p => p.Name));
                var metamodel = host.Package("DIAMOND Common Concept Model/Plant");
                // The three sub-packages are expected in exactly this order.
                Assert.Equal(new[] { "concepts", "relations", "properties" }, metamodel.Packages.Cast<EA.Package>().Select(p => p.Name));
                // The new diagram is opened as the current one, so GetCurrentDiagram returns it.
                var diagram = host.Repository.GetCurrentDiagram();
                // The diagram lies directly in the Plant package, not in one of its three
                // sub-packages.
                Assert.Equal(("Plant", metamodel.PackageID), (diagram.Name, diagram.PackageID));
                Assert.Equal("RAMI Diagrams::DIAMOND Common Concept Model", diagram.Type);
            }
        }

        [Fact]
        public void ExportMetamodelToAML_WritesTheLibrariesWithTheAliasesAsAMLBases()
        {
            // Each stereotype maps to its own CAEX class kind: concept to RoleClass and
            // SystemUnitClass, relation to InterfaceClass, property to AttributeType. The
            // element's alias names the AutomationML base class.
            using (var host = new AddinHost(@"<Model><Package Name=""DIAMOND Common Concept Model""><Package Name=""Plant"">
                <Package Name=""concepts""><Element Name=""Motor"" Type=""Class"" Stereotype=""RAMI::concept"" Alias=""Resource""/></Package>
                <Package Name=""relations""><Element Name=""Power"" Type=""Class"" Stereotype=""RAMI::relation"" Alias=""Port""/></Package>
                <Package Name=""properties""><Element Name=""Speed"" Type=""Class"" Stereotype=""RAMI::property"" Alias=""Cardinality""/></Package>
                </Package></Package></Model>"))
            using (var file = DesktopFile.OnDesktop("Plant.aml"))
            {
                Dialogs.Answer(f => RuntimeDialogs.ChooseFile(f, file.Path));

                host.Addin.EA_MenuClick(host.Repository, "MainMenu", Resources.MenuHeader, Resources.MenuExportAMLMetamodel);

                // All descendants at any depth go into one flat list, so the local helper can look
                // up an element by kind and name wherever it is nested.
                var aml = XDocument.Parse(file.Text).Descendants().ToList();
                // Every element must be in the CAEX namespace, so one unqualified element anywhere
                // fails the export.
                Assert.All(aml, e => Assert.Equal("http://www.dke.de/CAEX", e.Name.NamespaceName));
                // Single throws unless exactly one element has that kind and name, so a duplicated
                // class also fails.
                string Attribute(string element, string name, string attribute) =>
                    (string)aml.Single(e => e.Name.LocalName == element && (string)e.Attribute("Name") == name).Attribute(attribute);
                // Class names get their kind as a suffix (Motor becomes MotorRoleClass), and the
                // alias Resource ends the base path.
                Assert.Equal("AutomationMLBaseRoleClassLib/AutomationMLBaseRole/Resource", Attribute("RoleClass", "MotorRoleClass", "RefBaseClassPath"));
                Assert.Equal("AutomationMLInterfaceClassLib/AutomationMLBaseInterface/Port", Attribute("InterfaceClass", "PowerInterfaceClass", "RefBaseClassPath"));
                // An attribute type refers to its base through RefAttributeType, and its path has
                // no middle class level, unlike the role and interface paths.
                Assert.Equal("AutomationMLBaseAttributeTypeLib/Cardinality", Attribute("AttributeType", "SpeedAttributeType", "RefAttributeType"));
                // A concept also yields a SystemUnitClass, under its bare name.
                Assert.Contains(aml, e => e.Name.LocalName == "SystemUnitClass" && (string)e.Attribute("Name") == "Motor");
            }
        }

        [Fact]
        public void ExportMetamodelToAML_GivesALeafConceptItsInheritedAttributesAndItsAncestorsLibrary()
        {
            // Speed is tied to Machine by an aggregation from the property to the concept. Lathe,
            // in the separate Shop metamodel, has no alias and reaches Machine only through a
            // derivation generalization.
            using (var host = new AddinHost(@"<Model><Package Name=""DIAMOND Common Concept Model""><Package Name=""Plant"">
                <Package Name=""concepts""><Element Name=""Machine"" Type=""Class"" Stereotype=""RAMI::concept"" Alias=""Resource"" ElementID=""1""/></Package>
                <Package Name=""properties""><Element Name=""Speed"" Type=""Class"" Stereotype=""RAMI::property"" ElementID=""2""><Connector Type=""Aggregation"" Stereotype=""RAMI::is contained"" SupplierID=""1""/></Element></Package>
                </Package><Package Name=""Shop"">
                <Package Name=""concepts""><Element Name=""Lathe"" Type=""Class"" Stereotype=""RAMI::concept"" ElementID=""3""><Connector Type=""Generalization"" Stereotype=""RAMI::derivation"" SupplierID=""1""/></Element></Package>
                </Package></Package></Model>"))
            using (var file = DesktopFile.OnDesktop("Plant.aml"))
            {
                Dialogs.Answer(f => RuntimeDialogs.ChooseFile(f, file.Path));

                host.Addin.EA_MenuClick(host.Repository, "MainMenu", Resources.MenuHeader, Resources.MenuExportAMLMetamodel);

                // The flat list of all descendants feeds the Named helper, which fails unless
                // exactly one element has that kind and name.
                var aml = XDocument.Parse(file.Text).Descendants().ToList();
                XElement Named(string element, string name) => aml.Single(e => e.Name.LocalName == element && (string)e.Attribute("Name") == name);
                // Lathe of Shop derives from Machine of Plant: its classes are in Plant's libraries, with Machine's Speed.
                var lathe = Named("SystemUnitClassLib", "DiamantSystemUnitClassLib").Elements().Single(e => (string)e.Attribute("Name") == "Lathe");
                // The single InternalElement inside Lathe's class is its instance, checked next to
                // the class itself.
                var instance = lathe.Elements().Single(e => e.Name.LocalName == "InternalElement");
                // Lathe has no property of its own, so Speed on both elements shows it is
                // inherited along the derivation. The type path names Plant's library, not Shop's.
                Assert.All(new[] { lathe, instance }, e => Assert.Contains(e.Elements(), a => (string)a.Attribute("RefAttributeType") == "PlantAttributeTypeLib/SpeedAttributeType"));
                // Lathe's role is nested under Machine's role, which mirrors the derivation.
                Assert.Equal("PlantRoleClassLib/MachineRoleClass/LatheRoleClass", (string)lathe.Elements().Single(e => e.Name.LocalName == "SupportedRoleClass").Attribute("RefRoleClassPath"));
                // Parent.Parent climbs from LatheRoleClass through MachineRoleClass to the library
                // that holds them.
                Assert.Equal("PlantRoleClassLib", (string)Named("RoleClass", "LatheRoleClass").Parent.Parent.Attribute("Name"));
                // The instance points into Plant's system unit library, although Lathe's class
                // itself was found in DiamantSystemUnitClassLib.
                Assert.Equal("PlantSystemUnitClassLib/Lathe", (string)instance.Attribute("RefBaseSystemUnitPath"));
            }
        }

        [Fact]
        public void SearchComponent_GivesTheTracedElementTheCatalogueEngineClosestInSpeedWithinThePower()
        {
            // Drive's limits are at most 1500 rpm and 3 kW. Its trace connector leads to Motor (ID
            // 8), whose three empty tags receive the chosen engine's data.
            using (var host = new AddinHost(@"<Model><Package Name=""Plant"">
                <Element Name=""Drive"" Type=""Class"" Stereotype=""RAMI::Functional Group"">
                  <TaggedValue Name=""Speed max (rpm)"" Value=""1500""/><TaggedValue Name=""Power max (kW)"" Value=""3""/>
                  <Connector Type=""Abstraction"" Stereotype=""trace"" SupplierID=""8""/></Element>
                <Element Name=""Motor"" Type=""Class"" ElementID=""8""><TaggedValue Name=""Speed max (rpm)"" Value=""""/>
                  <TaggedValue Name=""Power max (kW)"" Value=""""/><TaggedValue Name=""Height"" Value=""""/></Element></Package></Model>"))
            {
                // The selected element is the source of the limits and of the trace.
                host.Select("Plant/Drive");

                host.Addin.EA_MenuClick(host.Repository, "MainMenu", Resources.MenuHeader, Resources.MenuSearchComponent);

                // The element is fetched again by ID, so the test sees the values the command
                // wrote.
                var motor = host.Repository.GetElementByID(8);
                // The expected engine, with 1455 rpm and 2.2 kW, is under both limits from Drive.
                Assert.Equal("Engine 4P 2.2 kW", motor.Name);
                // Values are compared in the target's tag order (speed, power, height), so 100 is
                // the height.
                Assert.Equal(new[] { "1455", "2.2", "100" }, motor.TaggedValues.Cast<EA.TaggedValue>().Select(t => t.Value));
            }
        }

        [Fact]
        public void SearchComponent_KeepsTheDefaultsForEmptyTags()
        {
            // Both limits are empty here, and the existing comment below gives the result this
            // must lead to.
            using (var host = new AddinHost(@"<Model><Package Name=""Plant"">
                <Element Name=""Drive"" Type=""Class"" Stereotype=""RAMI::Functional Group"">
                  <TaggedValue Name=""Speed max (rpm)"" Value=""""/><TaggedValue Name=""Power max (kW)"" Value=""""/>
                  <Connector Type=""Abstraction"" Stereotype=""trace"" SupplierID=""8""/></Element>
                <Element Name=""Motor"" Type=""Class"" ElementID=""8""><TaggedValue Name=""Speed max (rpm)"" Value=""""/>
                  <TaggedValue Name=""Power max (kW)"" Value=""""/><TaggedValue Name=""Height"" Value=""""/></Element></Package></Model>"))
            {
                host.Select("Plant/Drive");

                // Same command and selection as the case with limits. Only the empty tag values
                // differ.
                host.Addin.EA_MenuClick(host.Repository, "MainMenu", Resources.MenuHeader, Resources.MenuSearchComponent);

                // Speed 0 and no power limit: the slowest engine of the catalogue.
                Assert.Equal("Engine 6P 3 kW", host.Repository.GetElementByID(8).Name);
            }
        }

        /// <summary>
        /// These are two failure paths: a 0.5 kW limit that the catalogue does not meet, and a
        /// drive without any trace connector. Each shows its own message and must leave Motor
        /// unchanged.
        /// </summary>
        [Theory]
        [InlineData("0.5", @"<Connector Type=""Abstraction"" Stereotype=""trace"" SupplierID=""8""/>", "No engine within the power limit found!")]
        [InlineData("3", "", "No trace to a target element found!")]
        public void SearchComponent_LeavesTheTargetAsItIsWithoutAFittingEngineOrATrace(string power, string trace, string expectedMessage)
        {
            // The power value and the optional trace connector are spliced into the model text. An
            // empty trace argument removes the connector completely.
            using (var host = new AddinHost(@"<Model><Package Name=""Plant"">
                <Element Name=""Drive"" Type=""Class"" Stereotype=""RAMI::Functional Group"">
                  <TaggedValue Name=""Speed max (rpm)"" Value=""1500""/><TaggedValue Name=""Power max (kW)"" Value=""" + power + @"""/>" + trace + @"</Element>
                <Element Name=""Motor"" Type=""Class"" ElementID=""8""><TaggedValue Name=""Speed max (rpm)"" Value=""""/>
                  <TaggedValue Name=""Power max (kW)"" Value=""""/><TaggedValue Name=""Height"" Value=""""/></Element></Package></Model>"))
            {
                host.Select("Plant/Drive");
                string message = null;
                // The callback stores the message box text and confirms the box. For a window
                // without message text it clicks nothing and returns false.
                Dialogs.Answer(f => (message = RuntimeDialogs.MessageText(f)) != null && Dialogs.Click(f, "OK"));

                host.Addin.EA_MenuClick(host.Repository, "MainMenu", Resources.MenuHeader, Resources.MenuSearchComponent);

                // The message text decides which of the two failures was met.
                Assert.Equal(expectedMessage, message);
                // Motor keeps its name, so nothing from the catalogue was written to it.
                Assert.Equal("Motor", host.Repository.GetElementByID(8).Name);
            }
        }

        [Fact]
        public void CreateFMEADiagram_LaysOutTheEffectsChainInItsCompositeDiagram()
        {
            // Bearing worn (cause) flows to Fan stops (failure mode), which flows to Overheat
            // (effect). The cause also connects to the resource Fan and to the part Pump inside
            // Cooler, and the countermeasure Lubricate points at the cause.
            using (var host = new AddinHost(@"<Model><Package Name=""FMEA"">
                <Element Name=""Overheat"" Type=""Class"" Stereotype=""RAMI::Effect"" ElementID=""1""/>
                <Element Name=""Fan stops"" Type=""Class"" Stereotype=""RAMI::Failure Mode"" ElementID=""2""><Connector Type=""Dependency"" Stereotype=""RAMI::FMEA_flow"" SupplierID=""1""/></Element>
                <Element Name=""Bearing worn"" Type=""Class"" Stereotype=""RAMI::Cause"" ElementID=""3""><Connector Type=""Dependency"" Stereotype=""RAMI::FMEA_flow"" SupplierID=""2""/>
                  <Connector Type=""Dependency"" Stereotype=""RAMI::FMEA_connection"" SupplierID=""5""/><Connector Type=""Dependency"" Stereotype=""RAMI::FMEA_connection"" SupplierID=""7""/></Element>
                <Element Name=""Fan"" Type=""Class"" Stereotype=""RAMI::Resource"" ElementID=""5""/>
                <Element Name=""Cooler"" Type=""Class"" ElementID=""6""><Element Name=""Pump"" Type=""Part"" ElementID=""7""/></Element>
                <Element Name=""Lubricate"" Type=""Class"" Stereotype=""RAMI::Countermeasure"" ElementID=""4""><Connector Type=""Dependency"" Stereotype=""RAMI::FMEA_countermeasure"" SupplierID=""3""/></Element>
                </Package></Model>"))
            {
                // The selected effect is the end of the chain the diagram is built from, and it
                // names the diagram.
                host.Select("FMEA/Overheat");

                host.Addin.EA_MenuClick(host.Repository, "MainMenu", Resources.MenuHeader, Resources.MenuFMEAComposite);

                var diagram = host.Repository.GetCurrentDiagram();
                Assert.Equal(("Overheat", "RAMI Diagrams::RAMI FMEA"), (diagram.Name, diagram.Type));
                // Refresh is needed so the collection shows the objects the command placed.
                diagram.DiagramObjects.Refresh();
                // The expected order walks back from the effect: effect 1, failure mode 2, cause
                // 3, then the cause's links (resource 5, Cooler 6 as the owner of part 7, then
                // Pump 7), and the countermeasure 4 last.
                Assert.Equal(new[] { 1, 2, 3, 5, 6, 7, 4 }, diagram.DiagramObjects.Cast<EA.DiagramObject>().Select(o => o.ElementID));
            }
        }
    }
}
