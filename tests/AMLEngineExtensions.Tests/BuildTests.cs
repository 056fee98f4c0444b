/*
 * Checks that the CAEX builders insert new children at their schema position, that an internal
 * element refuses a second RoleRequirements or MappingObject, that import copies libraries from
 * another document into the target, and that an attribute constraint takes only one scale kind.
 * Each test starts from a fresh document or from the shared sample file. Order is read back
 * through CaexDocumentTests.ChildNames, which lists the names of the XML child elements.
 */
using System.Linq;

using CAEX_ClassModel;
using Xunit;

namespace AMLEngineExtensions.Tests
{
    /// <summary>
    /// Building and editing, import and attribute constraints.
    /// </summary>
    public class BuildTests
    {
        /// <summary>
        /// The libraries are created in roughly reverse schema order, so the asserted list holds
        /// only if each New_ method inserts at the schema position instead of appending;
        /// AdditionalInformation comes with the new document and stays first.
        /// </summary>
        [Fact]
        public void NewElementsGoInSchemaOrder()
        {
            var file = CAEXDocument.New_CAEXDocument().CAEXFile;
            file.New_SystemUnitClassLibHierarchy("S");
            file.New_RoleClassLibHierarchy("R");
            file.New_InterfaceClassLibHierarchy("I");
            var hierarchy = file.New_InstanceHierarchy("H");
            file.New_ExternalReferenceHierarchy("x.aml", "X");
            // AppendCorrect is expected to put the second InstanceHierarchy directly after "H" and
            // before InterfaceClassLib, which the next assertion confirms through Last.
            file.InstanceHierarchy.AppendCorrect().Name.Value = "H2";
            Assert.Equal(new[] { "AdditionalInformation", "ExternalReference", "InstanceHierarchy", "InstanceHierarchy", "InterfaceClassLib", "RoleClassLib", "SystemUnitClassLib" }, CaexDocumentTests.ChildNames(file));
            Assert.Equal("H2", file.InstanceHierarchy.Last.Name.Value);

            var ie = hierarchy.New_InternalElement("IE");
            // MappingObject is created first but has to end up last among the element's children;
            // the other children are also created out of schema order.
            ie.New_MappingObject();
            var child = ie.New_InternalElement("Child", true);
            ie.New_Attribute("A");
            ie.New_ExternalInterface("E", false);
            ie.New_SupportedRoleClass("R/x", true);
            ie.New_RoleRequirements("R/y");
            Assert.Equal(new[] { "Attribute", "ExternalInterface", "InternalElement", "SupportedRoleClass", "RoleRequirements", "MappingObject" }, CaexDocumentTests.ChildNames(ie));

            // The copy must get a new ID on itself and on its nested internal element, or it would
            // clash with the original.
            var copy = ie.Create_UniqueCopy();
            Assert.NotEqual(ie.ID.Value, copy.ID.Value);
            Assert.NotEqual(child.ID.Value, copy.InternalElement.First.ID.Value);
        }

        /// <summary>
        /// A second RoleRequirements or MappingObject is refused with SchemaConformanceException,
        /// whether it comes through a New_ method or through Insert_Element, and the refused calls
        /// leave each count at one.
        /// </summary>
        [Fact]
        public void OnlyOneRoleRequirementsAndMappingObjectPerInternalElement()
        {
            var ie = CAEXDocument.New_CAEXDocument().CAEXFile.New_InstanceHierarchy("H").New_InternalElement("IE");
            var xml = ie.Node.OwnerDocument;
            ie.New_RoleRequirements("R/x");
            Assert.Throws<SchemaConformanceException>(() => ie.New_RoleRequirements());
            // The wrapped XmlElement is created but not attached, so the check must come from
            // Insert_Element itself.
            Assert.Throws<SchemaConformanceException>(() => ie.Insert_Element(new RoleRequirementsType(xml.CreateElement("RoleRequirements"))));
            // The first MappingObject is accepted through Insert_Element, so the following
            // New_MappingObject is the duplicate.
            Assert.True(ie.Insert_Element(new MappingType(xml.CreateElement("MappingObject"))));
            Assert.Throws<SchemaConformanceException>(() => ie.New_MappingObject());
            Assert.Equal(1, ie.RoleRequirements.Count);
            Assert.Equal(1, ie.MappingObject.Count);
        }

        [Fact]
        public void ImportCopiesIntoTheTargetInOrder()
        {
            var source = CaexDocumentTests.Sample().CAEXFile;
            var target = CAEXDocument.New_CAEXDocument();
            target.CAEXFile.New_InstanceHierarchy("H");
            Assert.NotNull(target.CAEXFile.FindFastByPath("H"));
            var units = target.CAEXFile.Import_SystemUnitClassLibHierarchy(source.SystemUnitClassLib.First);
            target.CAEXFile.Import_InterfaceClassLibHierarchy(source.InterfaceClassLib.First);
            target.CAEXFile.Import_InstanceHierarchy(source.InstanceHierarchy.First);
            var reference = CAEXDocument.New_CAEXDocument().CAEXFile.New_ExternalReferenceHierarchy("a.aml", "A");
            Assert.NotNull(target.CAEXFile.Import_ExternalReference(reference));
            // Importing the same external reference a second time returns null instead of adding
            // another entry.
            Assert.Null(target.CAEXFile.Import_ExternalReference(reference));
            // No RoleClassLib appears because none was imported, while AdditionalInformation comes
            // with the new document.
            Assert.Equal(new[] { "AdditionalInformation", "ExternalReference", "InstanceHierarchy", "InstanceHierarchy", "InterfaceClassLib", "SystemUnitClassLib" }, CaexDocumentTests.ChildNames(target.CAEXFile));
            // The source keeps its library, so import copies the library rather than moving it.
            Assert.True(source.SystemUnitClassLib.Exists);

            // Imported classes are not found by path until Tables.AddCAEXObject registers them;
            // after that, the node found belongs to the target's XML document.
            Assert.Null(target.CAEXFile.FindFastByPath("Units/Robot/HeavyRobot"));
            target.Tables.AddCAEXObject(units, false);
            Assert.Same(target.CAEXFile.Node.OwnerDocument, target.CAEXFile.FindFastByPath("Units/Robot/HeavyRobot").Node.OwnerDocument);
        }

        [Fact]
        public void AttributeConstraintHoldsOneKindOnly()
        {
            var attribute = CAEXDocument.New_CAEXDocument().CAEXFile.New_SystemUnitClassLibHierarchy("S").New_SystemUnitClass("C").New_Attribute("A");
            // The Constraint element is appended to the attribute node by hand and wrapped, and
            // its Name is set through the object initializer.
            var constraint = new AttributeValueRequirementType(attribute.Node.AppendChild(attribute.Node.OwnerDocument.CreateElement("Constraint"))) { Name = { Value = "range" } };
            Assert.NotNull(constraint.New_OrdinalType());
            Assert.Throws<SchemaConformanceException>(() => constraint.New_NominalType());
            Assert.Throws<SchemaConformanceException>(() => constraint.New_UnknownType());
            // Once an ordinal type exists, all three calls are refused, including a second ordinal
            // one.
            Assert.Throws<SchemaConformanceException>(() => constraint.New_OrdinalType());
            // The refused calls add nothing, so one ordinal child remains and no nominal one.
            Assert.Single(constraint.OrdinalScaledType.Cast<OrdinalScaledTypeType>());
            Assert.False(constraint.NominalScaledType.Exists);
        }
    }
}
