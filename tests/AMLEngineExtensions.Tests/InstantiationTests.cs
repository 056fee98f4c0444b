/*
 * Checks class instantiation on the sample document. Resolving references on an instance element
 * copies the attributes, interfaces, children and internal links of its system unit class into it.
 * It also fills its role requirement and interfaces from their role and interface classes,
 * including classes reached through an alias in a referenced document. Further tests derive a
 * class from its parent and expect a reference cycle to throw. They also turn an instance into a
 * system unit class and find the standard roles and interfaces by path prefix or derivation.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

using CAEX_ClassModel;
using Xunit;

namespace AMLEngineExtensions.Tests
{
    /// <summary>
    /// Class instantiation and the standard role and interface libraries on
    /// Data/Caex/Sample.aml.
    /// </summary>
    public class InstantiationTests
    {
        /// <summary>
        /// Each test gets this file loaded anew, because xUnit creates a new class instance per
        /// fact. Tests such as MakeGroup and ResolveInternalElementReferences change this tree.
        /// </summary>
        private readonly CAEXFileType file = CaexDocumentTests.Sample().CAEXFile;

        /// <summary>
        /// Every access repeats the ID lookup and returns a wrapper over the same node. A change
        /// made through one Cell is therefore seen through the next, as the group test relies on.
        /// </summary>
        private InternalElementType Cell
        {
            get { return file.FindFastByID<InternalElementType>("11111111-0000-0000-0000-000000000001"); }
        }

        [Fact]
        public void ResolvingReferencesInstantiatesClassesRolesAndInterfaces()
        {
            var cell = Cell;
            cell.ResolveInternalElementReferences(new List<string>());

            // Resolution adds the child instance MyRobot, whose RefBaseSystemUnitPath points back
            // at its class and whose Payload carries the class value 5.
            var robot = cell.InternalElement.Single(i => i.Name.Value == "MyRobot");
            Assert.Equal("Units/Robot", robot.RefBaseSystemUnitPath.Value);
            Assert.Equal("5", robot.GetAttribute("Payload").Value);
            var p = robot.ExternalInterface.Single();
            var arm = robot.InternalElement.Single();
            // The copied interface gets a new ID instead of the class one. The copied internal
            // link is rewritten to the new IDs of the copied interface and child, in the form
            // ID:interface name.
            Assert.NotEqual("33333333-0000-0000-0000-000000000001", p.ID.Value);
            Assert.Equal("In", p.GetAttribute("Direction").Value);
            Assert.Equal(p.ID.Value + ":P", robot.InternalLink.Single().Node.Attributes["RefPartnerSideA"].Value);
            Assert.Equal(arm.ID.Value + ":X", robot.InternalLink.Single().Node.Attributes["RefPartnerSideB"].Value);
            Assert.Equal(new[] { "Roles/Machine" }, robot.SupportedRoleClass.Select(s => s.RoleReference));

            // The cell's own interface picks up Direction from its interface class. Its role
            // requirement gets the role class attributes Power and Voltage, in that order, plus
            // the Supply interface.
            Assert.Equal("In", cell.ExternalInterface.Single().GetAttribute("Direction").Value);
            var role = cell.RoleRequirements.First;
            Assert.Equal("Roles/Machine", role.RoleReference);
            Assert.Equal(new[] { "Power", "Voltage" }, role.Attribute.Select(a => a.Name.Value));
            Assert.Equal("Supply", role.ExternalInterface.Single().Name.Value);
        }

        [Fact]
        public void ResolvingInstantiatesClassesOfReferencedDocuments()
        {
            // Main.aml holds no classes of its own, so everything it instantiates comes from
            // Sample.aml through the alias ext.
            string path = Path.Combine(CaexDocumentTests.TempDir(), "Main.aml");
            var doc = CAEXDocument.New_CAEXDocument();
            doc.CAEXFile.New_ExternalReferenceHierarchy(CaexDocumentTests.DataFile("Sample.aml"), "ext");
            var main = doc.CAEXFile.New_InstanceHierarchy("Plant").New_InternalElement("Cell");
            // References to the other document are written as alias, then @, then the path inside
            // that document.
            main.New_InternalElement("M", true).RefBaseSystemUnitPath.Value = "ext@Units/Robot";
            main.New_ExternalInterface("Port", false).RefBaseClassPath.Value = "ext@Interfaces/Signal";
            main.New_RoleRequirements("ext@Roles/Machine");
            doc.SaveToFile(path, true);

            var cell = CAEXDocument.LoadFromFile(path).CAEXFile.InstanceHierarchy.First.InternalElement.First;
            cell.ResolveInternalElementReferences(new List<string>());
            Assert.Equal("5", cell.InternalElement.Single().GetAttribute("Payload").Value);
            // After resolution the references keep their alias prefix, while the copied values
            // match the local case in the test above.
            Assert.Equal("ext@Units/Robot", cell.InternalElement.Single().RefBaseSystemUnitPath.Value);
            Assert.Equal("In", cell.ExternalInterface.Single().GetAttribute("Direction").Value);
            var role = cell.RoleRequirements.First;
            Assert.Equal("ext@Roles/Machine", role.RefBaseRoleClassPath.Value);
            Assert.Equal(new[] { "Power", "Voltage" }, role.Attribute.Select(a => a.Name.Value));
        }

        [Fact]
        public void DerivedClassesOverrideAttributesAndCyclesThrow()
        {
            // HeavyRobot lies below Robot. Its instance takes the class name, a single attribute
            // with 50 where Robot has 5, and Robot's Arm child.
            var heavy = (SystemUnitFamilyType)file.FindFastByPath("Units/Robot/HeavyRobot");
            var instance = (InternalElementType)heavy.CreateClassInstance();
            Assert.Equal("HeavyRobot", instance.Name.Value);
            Assert.Equal(new[] { "50" }, instance.Attribute.Select(a => a.Value));
            Assert.Equal("Arm", instance.InternalElement.Single().Name.Value);
            // The derived attributes and interfaces give the same merged view without creating an
            // instance: one attribute with 50, and the interface P of Robot.
            Assert.Equal(new[] { "50" }, heavy.GetDerivedAttributes().Select(a => a.Value));
            Assert.Equal(new[] { "P" }, heavy.GetDerivedInterfaces().Select(i => i.Name.Value));

            // The element with this ID references classes in a cycle, and resolving it is expected
            // to throw.
            var broken = file.FindFastByID<InternalElementType>("11111111-0000-0000-0000-000000000004");
            Assert.Throws<ClassInstantiationException>(() => broken.ResolveInternalElementReferences(new List<string>()));

            // Turning the cell into a system unit class moves its role requirement into a
            // SupportedRoleClass. It leaves no RoleRequirements element anywhere below and gives
            // the copied interface a new ID.
            var systemUnitClass = Cell.CreateSystemUnitClass();
            Assert.Equal(new[] { "Roles/Machine" }, systemUnitClass.SupportedRoleClass.Select(s => s.RoleReference));
            Assert.Null(systemUnitClass.Node.SelectSingleNode(".//RoleRequirements"));
            Assert.NotEqual("11111111-0000-0000-0000-000000000002", systemUnitClass.ExternalInterface.Single().ID.Value);
        }

        [Fact]
        public void StandardRolesAreFoundByPrefixOrDerivation()
        {
            var role = Cell.RoleRequirements.First;
            // The role requirement points at Roles/Machine, which counts as resource and as
            // AutomationML base role but not as group.
            Assert.True(role.IsResource());
            Assert.True(role.IsAutomationMLBaseRole());
            Assert.False(role.IsGroup());
            Assert.False(Cell.IsGroup);
            // MakeGroup rewrites the reference to the standard Group role. The cell reports itself
            // as a group from then on, so IsGroup follows the role requirement.
            role.MakeGroup();
            Assert.Equal(AutomationMLBaseRoleClassLib.Group, role.RoleReference);
            Assert.True(Cell.IsGroup);
        }

        [Fact]
        public void StandardInterfacesAreFoundByPrefixOrDerivation()
        {
            // Analog lies below Signal in the local Interfaces library. It counts as signal and as
            // communication interface, but not as port connector.
            var analog = (InterfaceClassType)file.FindFastByPath("Interfaces/Signal/Analog");
            Assert.True(analog.IsSignalInterface());
            Assert.True(analog.IsCommunicationInterface());
            Assert.False(analog.IsPortConnector());

            var port = Cell.ExternalInterface.First;
            // MakePortConnector points the cell's interface at the standard PortConnector class,
            // which the check then recognises.
            port.MakePortConnector();
            Assert.Equal(AutomationMLInterfaceClassLib.PortConnector, port.RefBaseClassPath.Value);
            Assert.True(port.IsPortConnector());
        }
    }
}
