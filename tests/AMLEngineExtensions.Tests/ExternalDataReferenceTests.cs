/*
 * Adds document elements, document references and languages to the Pump element of
 * Data/Documents.aml through the ExternalDataReference extensions, and checks which libraries get
 * imported and which role or interface paths are refused. Each test loads its own copy of the
 * file, so elements and libraries added in one test are absent in the other.
 */
using System.Linq;

using AML.ExternalDataReference;
using AML.ListAttribute;
using CAEX_ClassModel;
using Xunit;

namespace AMLEngineExtensions.Tests
{
    /// <summary>
    /// External data references on Data/Documents.aml, which has a role class derived from
    /// ExternalData and one that is not.
    /// </summary>
    public class ExternalDataReferenceTests
    {
        private readonly CAEXDocument doc = ExtensionTests.Load("Documents.aml");

        /// <summary>
        /// The element is looked up anew on each access; the result is null if the path does not
        /// lead to an internal element.
        /// </summary>
        private InternalElementType Pump
        {
            get { return doc.CAEXFile.FindFastByPath("Plant/Pump") as InternalElementType; }
        }

        private int Libraries(string name)
        {
            // Counts role and interface class libraries with the given name, so a result of 1
            // shows that a library was imported once even after repeated adds.
            return doc.CAEXFile.RoleClassLibraries().Count(l => l.Name.Value == name)
                + doc.CAEXFile.InterfaceClassLibraries().Count(l => l.Name.Value == name);
        }

        [Fact]
        public void DocumentElementsGetReferencesAndLanguages()
        {
            var manual = Pump.AddDocumentElement("Manual");
            // The second add must not import the libraries again.
            Pump.AddDocumentElement("Drawing");
            // the libraries are imported once, with the standard ones their classes derive from
            Assert.Equal(1, Libraries(ExternalDataReference.AutomationMLBPRRoleClassLibName));
            Assert.Equal(1, Libraries(ExternalDataReference.AutomationMLBPRInterfaceClassLibName));
            Assert.Equal(1, Libraries(AutomationMLBaseRoleClassLib.AutomationMLBaseRoleClassLibName));
            Assert.Equal(ExternalDataReference.ExternalDataRoleClassPath, manual.RoleRequirements[0].RefBaseRoleClassPath.Value);
            // a new document element is inserted as the first child
            Assert.Equal(new[] { "Drawing", "Manual" }, Pump.DocumentElements().Select(e => e.Name()));

            // Adding a reference also imports the AutomationML interface library once, which the
            // count below checks.
            var reference = manual.AddDocumentReference("Pdf");
            Assert.Equal("Pdf", reference.Name.Value);
            Assert.Equal(ExternalDataReference.ExternalDataReferenceInterfaceClassPath, reference.RefBaseClassPath.Value);
            Assert.Equal(1, Libraries(AutomationMLInterfaceClassLib.AutomationMLInterfaceClassLibName));
            Assert.True(reference.IsExternalDataConnector());

            // A single language is an attribute of type xs:language but not yet a list attribute.
            manual.AddLanguage("en");
            var languages = manual.GetAttribute(ExternalDataReference.LanguageAttributeName);
            Assert.Equal("xs:language", languages.AttributeDataType.Value);
            Assert.False(languages.IsListAttribute());
            manual.AddLanguage("de");
            manual.AddLanguage("fr");
            // After three adds the attribute is a list attribute, and the languages keep the order
            // in which they were added.
            Assert.True(languages.IsListAttribute());
            Assert.Equal(new[] { "en", "de", "fr" }, manual.GetLanguages());
            // An element without languages gives an empty sequence, not null.
            Assert.Empty(Pump.GetLanguages());
        }

        [Fact]
        public void InvalidPathsGiveNullOrFalseAndChangeNothing()
        {
            // A role path that is not derived from ExternalData and one that does not exist both
            // give null, and no internal element is added.
            Assert.Null(Pump.AddDocumentElement("NoDocument", "DocRoles/Drawing"));
            Assert.Null(Pump.AddDocumentElement("Unknown", "DocRoles/Nothing"));
            Assert.False(Pump.InternalElement.Exists);
            // Pump is not a document element yet, so a reference is refused.
            Assert.Null(Pump.AddDocumentReference("Pdf"));

            // the ExternalData class itself is refused as a supported role, a derived one is taken
            Assert.False(Pump.AddDocumentElementRole(ExternalDataReference.ExternalDataRoleClassPath));
            Assert.False(Pump.IsDocumentElement());
            Assert.True(Pump.AddDocumentElementRole("DocRoles/Manual"));
            // Only the derived role makes Pump a document element.
            Assert.True(Pump.IsDocumentElement());

            var derived = Pump.AddDocumentElement("Spec", "DocRoles/Manual");
            Assert.Equal("DocRoles/Manual", derived.RoleRequirements[0].RefBaseRoleClassPath.Value);
            Assert.Null(derived.AddDocumentReference("Pdf", "DocRoles/Nothing"));
            // An unknown interface path gives null and adds no interface.
            Assert.False(derived.ExternalInterface.Exists);
        }
    }
}
