/*
 * Builds small CAEX documents from XML strings and checks the issues that validation through
 * CAEXTables reports and what each offered repair does. Xml wraps a body in a CAEXFile root with a
 * default schema version, schema location and AutomationML version header. Doc loads that string
 * from memory, while tests that need files on disk write the same string to a temp folder. Each
 * test first checks the issues and their repair options, then applies the repairs and validates
 * again to see what is left.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

using CAEX_ClassModel;
using CAEX_ClassModel.Validation;
using CAEX_ClassModel.XmlExtension;
using Xunit;

namespace AMLEngineExtensions.Tests
{
    /// <summary>
    /// Validation and repair through CAEXTables on small documents built in code.
    /// </summary>
    public class ValidationTests
    {
        /// <summary>
        /// Two valid GUIDs used as IDs in these tests and in TablesTests.
        /// </summary>
        internal const string A = "6f1c1b4e-2d0a-4c61-9a53-0f3b0c7e9a11";
        internal const string B = "0b7d2f7c-8a4e-4b0e-a3c2-5d9e1f6a2b33";
        /// <summary>
        /// Default attributes of the CAEXFile root. MetaDataAndSchemaIssues replaces them with
        /// schema version 3.0 and no location.
        /// </summary>
        private const string Schema = "SchemaVersion='2.15' xsi:noNamespaceSchemaLocation='CAEX_ClassModel_V2.15.xsd'";
        /// <summary>
        /// Default header. Passing an empty string leaves the AutomationML version out of the
        /// document.
        /// </summary>
        private const string Version = "<AdditionalInformation AutomationMLVersion='2.0' />";

        internal static string Xml(string body, string fileAttributes = Schema, string header = Version)
        {
            // The xsi prefix is declared on the root so that a noNamespaceSchemaLocation in
            // fileAttributes is a well-formed attribute.
            return "<CAEXFile FileName='t.aml' " + fileAttributes + " xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance'>" + header + body + "</CAEXFile>";
        }

        internal static CAEXDocument Doc(string body, string fileAttributes = Schema, string header = Version)
        {
            return CAEXDocument.LoadFromStream(new MemoryStream(Encoding.UTF8.GetBytes(Xml(body, fileAttributes, header))));
        }

        private static ValidationElement Issue(IEnumerable<ValidationElement> issues, ValidationTypeEnum type, string name)
        {
            // Single throws when no issue or more than one issue matches. Each lookup therefore
            // also asserts that exactly one issue of that type exists for that name.
            return issues.Single(i => i.Key.ValidationType == type && i.Element.GetAttribute("Name") == name);
        }

        private static XmlElement Element(CAEXDocument doc, string xPath)
        {
            // The XPath is evaluated relative to the CAEXFile node. When nothing matches the
            // result is null, since the cast of null succeeds.
            return (XmlElement)doc.CAEXFile.Node.SelectSingleNode(xPath);
        }

        [Fact]
#pragma warning disable 612, 618
        public void IDAndNameIssuesAreFoundAndRepairedKeepingTheFirstOfDoubles()
        {
            // Nine issues are built in. A1 and A2 share one GUID in two spellings, NoID lacks an
            // ID, and Bad has an ID that is no GUID. The unnamed element needs a name and holds
            // two attributes named x, and the library holds two classes named S: 2 + 1 + 1 + 1 + 2
            // + 2 = 9.
            var doc = Doc("<InstanceHierarchy Name='P'>" +
                "<InternalElement Name='A1' ID='{" + A.ToUpper() + "}' /><InternalElement Name='A2' ID='" + A + "' />" +
                "<InternalElement Name='NoID' /><InternalElement Name='Bad' ID='IE1' />" +
                "<InternalElement Name='' ID='" + B + "'><Attribute Name='x' /><Attribute Name='x' /></InternalElement>" +
                "</InstanceHierarchy><SystemUnitClassLib Name='L'><SystemUnitClass Name='S' /><SystemUnitClass Name='S' /></SystemUnitClassLib>");

            var issues = doc.ValidateIDsAndNames().ToList();
            Assert.Equal(9, issues.Count);
            // the two spellings of one GUID are one key
            Assert.Equal(RepairTypeEnum.GenerateUniqueIDForDoubles, Issue(issues, ValidationTypeEnum.IDValidation, "A1").AvailableRepairOptions);
            Assert.Equal(RepairTypeEnum.GenerateUniqueIDForDoubles, Issue(issues, ValidationTypeEnum.IDValidation, "A2").AvailableRepairOptions);
            Assert.Equal(RepairTypeEnum.GenerateUniqueIDWhenEmpty, Issue(issues, ValidationTypeEnum.IDValidation, "NoID").AvailableRepairOptions);
            Assert.Equal(RepairTypeEnum.GenerateValidGUID, Issue(issues, ValidationTypeEnum.IDValidation, "Bad").AvailableRepairOptions);
            Assert.Equal(RepairTypeEnum.GenerateNameWhenEmpty, Issue(issues, ValidationTypeEnum.ClassPathValidation, "").AvailableRepairOptions);
            // Both members of each double pair are reported, not only the second.
            Assert.Equal(2, issues.Count(i => i.Key.ValidationType == ValidationTypeEnum.ClassPathValidation && i.AvailableRepairOptions == RepairTypeEnum.GenerateUniqueNameForDoubleClasses));
            Assert.Equal(2, issues.Count(i => i.Key.ValidationType == ValidationTypeEnum.AttributePathValidation && i.AvailableRepairOptions == RepairTypeEnum.RenameClassPathForDoubles));

            // the obsolete check repairs every issue with the options it offers
            Dictionary<string, CAEXBasicObject> errors = null;
            // The dictionary starts as null, and the returned count is expected to match the nine
            // issues found above.
            Assert.Equal(9, doc.CheckFastMultipleIDs(ref errors, true));

            Assert.Empty(doc.ValidateIDsAndNames());
            // Of the two spellings, the first element in document order keeps its ID unchanged and
            // A2 gets a fresh GUID.
            Assert.Equal("{" + A.ToUpper() + "}", Element(doc, "InstanceHierarchy/InternalElement[@Name='A1']").GetAttribute("ID"));
            Assert.True(Element(doc, "InstanceHierarchy/InternalElement[@Name='A2']").GetAttribute("ID").IsGUID());
            // The second S is renamed by appending _1. The unnamed element gets its element name
            // plus _1, and the tables know it under the new path.
            Assert.Equal(new[] { "S", "S_1" }, doc.CAEXFile.Node.SelectNodes("SystemUnitClassLib/SystemUnitClass/@Name").Cast<XmlNode>().Select(n => n.Value));
            Assert.Equal("InternalElement_1", doc.CAEXFile.FindFastByID(B).Name.Value);
            Assert.NotNull(doc.CAEXFile.FindFastByPath("P/InternalElement_1"));
        }
#pragma warning restore 612, 618

        [Fact]
        public void ReferenceIssuesOfferRepairsThatResolveThem()
        {
            // Each part is built to raise one reference issue. Ext names a file that is not there,
            // R refers to a class missing from L, and M reaches L/Robot through the alias Ext. U
            // uses an alias that no ExternalReference declares. L1 names an interface Out that R
            // lacks, L2 an unknown element, and L3 has an empty side B. The mapping names an
            // attribute that neither class nor role has, Gripper derives from an unknown library,
            // and Loop derives from itself.
            var doc = Doc("<ExternalReference Path='missing.aml' Alias='Ext' /><InstanceHierarchy Name='P'>" +
                "<InternalElement Name='Cell' ID='11111111-0000-0000-0000-000000000001'>" +
                "<InternalElement Name='R' ID='" + A + "' RefBaseSystemUnitPath='L/Missing'><ExternalInterface Name='In' ID='11111111-0000-0000-0000-000000000002' /></InternalElement>" +
                "<InternalElement Name='M' ID='" + B + "' RefBaseSystemUnitPath='Ext@L/Robot'><ExternalInterface Name='Port' ID='11111111-0000-0000-0000-000000000003' /></InternalElement>" +
                "<InternalElement Name='U' ID='11111111-0000-0000-0000-000000000004' RefBaseSystemUnitPath='Other@L/Robot' />" +
                "<InternalLink Name='L1' RefPartnerSideA='" + A + ":In' RefPartnerSideB='" + A + ":Out' />" +
                "<InternalLink Name='L2' RefPartnerSideA='" + A + ":In' RefPartnerSideB='22222222-0000-0000-0000-000000000000:In' />" +
                "<InternalLink Name='L3' RefPartnerSideA='" + A + ":In' RefPartnerSideB='' />" +
                "<RoleRequirements RefBaseRoleClassPath='R/Robot' />" +
                "<MappingObject><AttributeNameMapping SystemUnitAttributeName='Speed' RoleAttributeName='Speed' /></MappingObject>" +
                "</InternalElement></InstanceHierarchy>" +
                "<RoleClassLib Name='R'><RoleClass Name='Robot'><Attribute Name='Load' /></RoleClass><RoleClass Name='Gripper' RefBaseClassPath='Base/Robot' /></RoleClassLib>" +
                "<SystemUnitClassLib Name='L'><SystemUnitClass Name='Robot' /><SystemUnitClass Name='Loop' RefBaseClassPath='L/Loop' /></SystemUnitClassLib>");

            var issues = doc.ValidateReferences().ToList();
            Assert.Equal(RepairTypeEnum.LoadExternalReference, Issue(issues, ValidationTypeEnum.MergableAliasReferenceValidation, "M").AvailableRepairOptions);
            Assert.Equal(RepairTypeEnum.RemoveAlias, Issue(issues, ValidationTypeEnum.MissingAliasReferenceValidation, "U").AvailableRepairOptions);
            Assert.Single(issues, i => i.Key.ValidationType == ValidationTypeEnum.FileReferenceValidation && i.Element.Name == "ExternalReference");
            // L1's missing interface has no automatic repair, so no option is offered.
            Assert.Equal(RepairTypeEnum.None, Issue(issues, ValidationTypeEnum.SystemUnitClassInterfaceReferenceValidation, "L1").AvailableRepairOptions);
            Assert.Equal(RepairTypeEnum.RemoveUnresolvedIDReference, Issue(issues, ValidationTypeEnum.IDReferenceValidation, "L2").AvailableRepairOptions);
            // For the empty side B, the repair searches for a fitting interface and fills in M's
            // Port, as checked after the repairs.
            Assert.Equal(RepairTypeEnum.TryFindInterfaceInInternalLink, Issue(issues, ValidationTypeEnum.IDReferenceValidation, "L3").AvailableRepairOptions);
            Assert.Single(issues, i => i.Key.ValidationType == ValidationTypeEnum.SystemUnitClassAttributeReferenceValidation && i.Element.IsAttributeNameMapping());
            Assert.Single(issues, i => i.Key.ValidationType == ValidationTypeEnum.RoleAttributeReferenceValidation && i.ValidatedAttribute == "RoleAttributeName");
            Assert.Equal(RepairTypeEnum.RemoveUnresolvedPathReference, Issue(issues, ValidationTypeEnum.PathReferenceValidation, "R").AvailableRepairOptions);
            var gripper = Issue(issues, ValidationTypeEnum.PathReferenceValidation, "Gripper");
            Assert.Equal(RepairTypeEnum.TryFindClassReference, gripper.AvailableRepairOptions);
            // The suggested replacement for Base/Robot is the role class of the same name in R.
            Assert.Equal("R/Robot", gripper.RepairWith.CAEXPath());
            Assert.Equal(RepairTypeEnum.RemoveUnresolvedPathReference, Issue(issues, ValidationTypeEnum.CyclicDependency, "Loop").AvailableRepairOptions);
            // Eleven issues in all: M, U, the file, L1, L2, L3, the two attribute mappings, R,
            // Gripper and Loop.
            Assert.Equal(11, issues.Count);

            // Every issue is repaired with the option it offers, including those that offer None.
            foreach (var issue in issues)
                doc.Repair(issue, issue.AvailableRepairOptions);

            // what is left has no repair, or a file that is not there
            Assert.All(doc.ValidateReferences(), i => Assert.True(i.AvailableRepairOptions == RepairTypeEnum.None || i.AvailableRepairOptions == RepairTypeEnum.LoadExternalReference));
            Assert.Equal(5, doc.ValidateReferences().Count());
            // The alias repair strips Other@ so that U points at the local L/Robot. R's unresolved
            // reference is removed as an attribute rather than emptied.
            Assert.Equal("L/Robot", Element(doc, "//InternalElement[@Name='U']").GetAttribute("RefBaseSystemUnitPath"));
            Assert.False(Element(doc, "//InternalElement[@Name='R']").HasAttribute("RefBaseSystemUnitPath"));
            // L2 is deleted as a whole, not only its side B.
            Assert.Null(Element(doc, "//InternalLink[@Name='L2']"));
            // Searching for the interface filled the empty side B of L3 with M's Port, in the form
            // ID:interface name.
            Assert.Equal(B + ":Port", Element(doc, "//InternalLink[@Name='L3']").GetAttribute("RefPartnerSideB"));
            Assert.Equal("R/Robot", Element(doc, "//RoleClass[@Name='Gripper']").GetAttribute("RefBaseClassPath"));
        }

        [Fact]
        public void MetaDataAndSchemaIssues()
        {
            // Schema version 3.0, no schema location and no version header give one version issue
            // and two meta data issues. The first meta data issue offers no repair and remains as
            // InvalidSchemaVersion after the repairs.
            var doc = Doc("<InstanceHierarchy Name='P' />", "SchemaVersion='3.0'", "");
            var version = doc.Tables.GetAMLVersionValidationIssues().Single();
            Assert.Equal(RepairTypeEnum.CreateAutomationMLVersion, version.AvailableRepairOptions);
            var meta = doc.Tables.GetMetaDataValidationIssues().ToList();
            Assert.Equal("None AddSchemaLocation", string.Join(" ", meta.Select(i => i.AvailableRepairOptions)));

            foreach (var issue in meta.Concat(new[] { version }))
                doc.Repair(issue, issue.AvailableRepairOptions);
            Assert.Empty(doc.Tables.GetAMLVersionValidationIssues());
            // Creating the version adds the AutomationMLVersion 2.0 attribute in an
            // AdditionalInformation element.
            Assert.Equal("2.0", Element(doc, "AdditionalInformation").GetAttribute("AutomationMLVersion"));
            // the location is set now, but no schema file lies beside the document
            Assert.Equal(new[] { "InvalidSchemaVersion", "SchemaLocationNotFound" }, doc.Tables.GetMetaDataValidationIssues().Select(i => i.Key.Key));

            // with the embedded schema beside the file all meta data is valid
            string folder = Path.Combine(Path.GetTempPath(), "caex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The schema embedded in the library is copied into the folder under the file name
            // that the default schema location names.
            using (Stream schema = CAEXFileType.SchemaFileStream())
            using (FileStream file = File.Create(Path.Combine(folder, "CAEX_ClassModel_V2.15.xsd")))
                schema.CopyTo(file);
            File.WriteAllText(Path.Combine(folder, "t.aml"), Xml("<InstanceHierarchy Name='P'><InternalElement Name='A' ID='" + A + "' /></InstanceHierarchy><SystemUnitClassLib Name='L' />"));
            // bad.aml puts the SystemUnitClassLib before the InstanceHierarchy, an order the
            // schema check rejects at the InstanceHierarchy element.
            File.WriteAllText(Path.Combine(folder, "bad.aml"), Xml("<SystemUnitClassLib Name='L' /><InstanceHierarchy Name='P' />"));
            // Loaded from the folder, this document finds the copied schema beside it, so no meta
            // data issue is reported.
            var valid = CAEXDocument.LoadFromFile(Path.Combine(folder, "t.aml"));
            Assert.Empty(valid.Tables.GetMetaDataValidationIssues());

            // the object table check adds the writer header and the schema validation
            var writerHeader = valid.Tables.ValidateObjectTable().Single();
            Assert.Equal(RepairTypeEnum.CreateWriterHeader, writerHeader.AvailableRepairOptions);
            valid.Repair(writerHeader, writerHeader.AvailableRepairOptions);
            Assert.Empty(valid.Tables.ValidateObjectTable());

            // bad.aml lacks a writer header too, so the schema issue is taken as the last one
            // reported.
            var schemaIssue = CAEXDocument.LoadFromFile(Path.Combine(folder, "bad.aml")).Tables.ValidateObjectTable().Last();
            Assert.Equal(ValidationTypeEnum.AutomationMLMetaDataValidation, schemaIssue.Key.ValidationType);
            Assert.Equal("InstanceHierarchy", schemaIssue.Element.Name);
            Directory.Delete(folder, true);
        }
    }
}
