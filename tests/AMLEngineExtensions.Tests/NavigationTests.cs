/*
 * Checks how objects of the sample document are walked. Parents and libraries come back wrapped in
 * their own CAEX classes, while ancestors and descendants are filtered by type and listed in
 * document order. It also checks an element cloned out of the file, whose upward walk stops at the
 * top of its own tree, and the handling of nodes that are no CAEX objects. The second test shows
 * that the ForEach helpers visit direct children only, and that a search can descend through a
 * child selector.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CAEX_ClassModel;
using Xunit;

namespace AMLEngineExtensions.Tests
{
    /// <summary>
    /// Navigation and actions on children on Data/Caex/Sample.aml.
    /// </summary>
    public class NavigationTests
    {
        private readonly CAEXFileType file = CaexDocumentTests.Sample().CAEXFile;

        [Fact]
        public void ParentsLibrariesAndDescendantsComeInTheirOwnClasses()
        {
            // Arm is a child of the Robot class. Its parent is that class, its library is the
            // system unit class library, and its path starts at the library name.
            var arm = file.FindFastByID<InternalElementType>("33333333-0000-0000-0000-000000000002");
            Assert.IsType<SystemUnitFamilyType>(arm.GetParent());
            Assert.IsType<SystemUnitClassLibType>(arm.GetLibraryOfCaexObject());
            Assert.Equal(new[] { "Robot" }, arm.GetAncestors<SystemUnitFamilyType>().Select(s => s.Name.Value));
            Assert.IsType<CAEXFileType>(file.SystemUnitClassLib.First.GetParent());
            Assert.Equal("Units/Robot/Arm", file.HierarchyPath(arm));
            // outside any CAEX file the walk up ends at the top of the object's own tree
            var detachedArm = new InternalElementType(arm.Node.ParentNode.CloneNode(true).SelectSingleNode("InternalElement"));
            Assert.Equal(new[] { "Robot" }, detachedArm.GetAncestors<SystemUnitFamilyType>().Select(s => s.Name.Value));
            Assert.Null(detachedArm.GetClassLibrary<SystemUnitClassLibType>());
            Assert.Null(detachedArm.GetLibraryOfCaexObject());

            var cell = file.InstanceHierarchy.First.InternalElement.First;
            Assert.Equal(typeof(RoleRequirementsType), cell.RoleRequirements.First.Node.CAEXType());
            // An element name that is not part of CAEX maps to typeof(void), and wrapping such a
            // node throws ArgumentException.
            Assert.Equal(typeof(void), cell.Node.OwnerDocument.CreateElement("Foo").CAEXType());
            Assert.Throws<ArgumentException>(() => cell.Node.OwnerDocument.CreateElement("Foo").CreateCAEXWrapper());
            Assert.Equal(new[] { "Cell", "MyRobot", "Broken", "Looping" }, file.InstanceHierarchy.First.Descendants<InternalElementType>().Select(i => i.Name.Value));
            Assert.Equal(new[] { "Plant" }, file.InstanceHierarchies().Select(i => i.Name.Value));
            // All() yields the standard AutomationMLInterfaceClassLib after the local Interfaces
            // library.
            Assert.Equal(new[] { "Interfaces", "AutomationMLInterfaceClassLib" }, file.InterfaceClassLib.All().Select(l => l.Name.Value));
            Assert.Equal(new[] { "Robot" }, file.GetAllElementsWithInternalLinks().Select(e => e.Name.Value));

            var robot = (SystemUnitFamilyType)file.FindFastByPath("Units/Robot");
            // Children filters direct children by wrapper type. Descendants with a factory wraps
            // each matching node through that factory.
            Assert.Equal(new[] { "HeavyRobot" }, robot.Children(typeof(SystemUnitFamilyType)).Cast<SystemUnitFamilyType>().Select(s => s.Name.Value));
            Assert.Equal(new[] { "Arm" }, robot.Descendants<InternalElementType>(n => new InternalElementType(n)).Select(i => i.Name.Value));
        }

        [Fact]
        public void ActionsRunOnDirectChildrenOnly()
        {
            var robot = (SystemUnitFamilyType)file.FindFastByPath("Units/Robot");
            var names = new List<string>();
            robot.ForEachSystemUnitClass(s => names.Add(s.Name.Value));
            robot.ForEachInternalElement(i => names.Add(i.Name.Value));
            robot.ForEachExternalInterface(i => names.Add(i.Name.Value));
            robot.ForEachSupportedRoleClass(r => names.Add(r.RefRoleClassPath.Value));
            file.ForEachRoleClassLib(l => names.Add(l.Name.Value));
            // Only direct children are visited, so HeavyRobot's own children are absent. The role
            // class libraries come in document order, the standard one first.
            Assert.Equal(new[] { "HeavyRobot", "Arm", "P", "Roles/Machine", "AutomationMLBaseRoleClassLib", "Roles" }, names);

            // The search runs over the hierarchy's top elements and, through the selector, over
            // their children until Looping matches.
            var found = file.InstanceHierarchy.First.InternalElement.FirstOrDefaultFromMany(i => i.InternalElementChildren(), i => i.Name.Value == "Looping");
            Assert.Equal("11111111-0000-0000-0000-000000000005", found.ID.Value);
        }
    }
}
