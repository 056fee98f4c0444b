/*
 * Exercises the ID and path tables that a loaded document keeps. Lookups accept any GUID spelling,
 * reach into referenced documents only when asked, and see new or renamed objects only after these
 * are registered. One test calls the non-public MoveAll of CAEXTable through reflection. The last
 * test checks that insert and remove handlers registered on a node fire only for its direct
 * children, and only while event handling is on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

using CAEX_ClassModel;
using CAEX_ClassModel.Validation;
using Xunit;

namespace AMLEngineExtensions.Tests
{
    /// <summary>
    /// The ID and path tables behind the fast lookups and the change events.
    /// </summary>
    public class TablesTests
    {
        /// <summary>
        /// The two GUIDs shared with ValidationTests.
        /// </summary>
        private const string A = ValidationTests.A, B = ValidationTests.B;

        [Fact]
        public void FastLookupByIDAndPathFollowsChangesAndReferencedDocuments()
        {
            // Lib.aml is written beside Main.aml so that the relative external reference resolves
            // on load. The folder is deleted right after loading, yet Valve is still found later,
            // so the referenced document is already held in memory.
            string folder = Path.Combine(Path.GetTempPath(), "caex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Lib.aml"), ValidationTests.Xml("<SystemUnitClassLib Name='Lib'><SystemUnitClass Name='Valve' ID='" + B + "' /></SystemUnitClassLib>"));
            File.WriteAllText(Path.Combine(folder, "Main.aml"), ValidationTests.Xml("<ExternalReference Path='Lib.aml' Alias='Ext' />" +
                "<InstanceHierarchy Name='P'><InternalElement Name='Pump' ID='" + A + "'><InternalElement Name='Motor' ID='11111111-0000-0000-0000-000000000001' />" +
                "<ExternalInterface Name='In' ID='11111111-0000-0000-0000-000000000002' /></InternalElement></InstanceHierarchy>" +
                "<SystemUnitClassLib Name='L'><SystemUnitClass Name='Robot' /></SystemUnitClassLib>"));
            CAEXFileType file = CAEXDocument.LoadFromFile(Path.Combine(folder, "Main.aml")).CAEXFile;
            Directory.Delete(folder, true);

            // IDs are found in any GUID spelling
            Assert.Equal("Pump", file.FindFastByID("{" + A.ToUpper() + "}").Name.Value);
            Assert.IsType<InternalElementType>(file.FindFastByPath("P/Pump/Motor"));
            Assert.Equal("Robot", file.FindFastByPath<SystemUnitFamilyType>("L/Robot").Name.Value);
            // Two internal elements (Pump and Motor), one interface (In) and one system unit class
            // (Robot). Valve in the referenced document is not counted.
            Assert.Equal(new[] { 2, 1, 1 }, new[] { file.NumberOfInternalElements, file.NumberOfInterfaceInstances, file.NumberOfSystemUnitClasses });

            // the referenced document is searched only on request
            Assert.Null(file.FindFastByPath("Lib/Valve"));
            Assert.Null(file.FindFastByID(B));
            Assert.Equal("Valve", file.FindFastByPath("Lib/Valve", true).Name.Value);
            Assert.Equal("Valve", file.FindFastByID<SystemUnitFamilyType>(B, true).Name.Value);

            // new and renamed objects are found once they are registered
            var pump = file.FindFastByPath<InternalElementType>("P/Pump");
            // Created with false, the element is not yet in the tables, so the path lookup misses
            // it until AddCAEXObject registers it.
            var valve = pump.New_InternalElement("Valve", false);
            Assert.Null(file.FindFastByPath("P/Pump/Valve"));
            CAEXDocument.CaexDocument(file.Node.OwnerDocument).Tables.AddCAEXObject(valve, false);
            Assert.Equal(valve.Node, file.FindFastByID(valve.ID.Value).Node);
            // The rename changes only the XML. Re-registering the pump with true moves its child
            // as well, from P/Pump/Valve to P/Pump2/Valve.
            pump.Name.Value = "Pump2";
            CAEXDocument.CaexDocument(file.Node.OwnerDocument).Tables.UpdateCAEXObjectRegistration(pump, true);
            Assert.Null(file.FindFastByPath("P/Pump/Valve"));
            Assert.Equal(valve.Node, file.FindFastByPath("P/Pump2/Valve").Node);
        }

        [Fact]
        public void MovingAKeyKeepsTheElementsRegisteredUnderTheNewKey()
        {
            var xml = new XmlDocument();
            XmlElement pump = xml.CreateElement("InternalElement"), valve = xml.CreateElement("InternalElement");
            var table = new CAEXTable<XmlElement>();
            table.Add("P/Pump", new ElementCollection<XmlElement> { pump });
            table.Add("P/Valve", new ElementCollection<XmlElement> { valve });
            // MoveAll is not public, so it is called through reflection with the old key first and
            // the new key second.
            MethodInfo moveAll = typeof(CAEXTable<XmlElement>).GetMethod("MoveAll", BindingFlags.NonPublic | BindingFlags.Instance);

            // Moving onto an existing key appends the moved elements after the ones already there,
            // giving valve then pump. Moving from an absent key leaves the target unchanged.
            moveAll.Invoke(table, new object[] { "P/Pump", "P/Valve" });
            Assert.Equal(new[] { valve, pump }, table["P/Valve"]);
            moveAll.Invoke(table, new object[] { "P/Absent", "P/Valve" });
            Assert.Equal(new[] { valve, pump }, table["P/Valve"]);
        }

        [Fact]
        public void RegisteredHandlersFireOnInsertionAndRemovalOfDirectChildren()
        {
            CAEXFileType file = ValidationTests.Doc("<InstanceHierarchy Name='P' />").CAEXFile;
            InstanceHierarchyType hierarchy = file.InstanceHierarchy.First;
            var inserted = new List<XmlNode>();
            var removed = new List<XmlNode>();

            // without event handling a registration is ignored
            file.RegisterCaexObjectsForNodeInsertedEvent(hierarchy.Node, true, (s, e) => inserted.Add(e.Node));
            hierarchy.New_InternalElement("Ignored");
            Assert.Empty(inserted);

            file.EnableEventHandling(true);
            file.RegisterCaexObjectsForNodeInsertedEvent(hierarchy.Node, true, (s, e) => inserted.Add(e.Node));
            file.RegisterCaexObjectsForNodeRemovedEvent(hierarchy.Node, true, (s, e) => removed.Add(e.Node));
            InternalElementType pump = hierarchy.New_InternalElement("Pump");
            // Motor is a grandchild of the hierarchy, and removing Pump takes Motor along, yet
            // each list holds only the Pump node.
            pump.New_InternalElement("Motor", false);
            hierarchy.Node.RemoveChild(pump.Node);

            // a grandchild does not fire the handler of the hierarchy
            Assert.Equal(new[] { pump.Node }, inserted);
            Assert.Equal(new[] { pump.Node }, removed);

            // Once handling is disabled, the inserted list stays at its one entry although the
            // handler is still registered.
            file.EnableEventHandling(false);
            hierarchy.New_InternalElement("Later");
            Assert.Single(inserted);
        }
    }
}
