/*
 * Creates, saves and loads CAEX documents in temporary folders and checks what a reloaded document
 * reports: file name, schema version and location, lookup by path, external references resolved by
 * alias, and revision entries. The static helpers DataFile, Sample, TempDir and ChildNames are
 * also used by the other test classes in this namespace. Every TempDir call makes its own folder,
 * so tests that save files do not overwrite each other.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;

using CAEX_ClassModel;
using Xunit;

namespace AMLEngineExtensions.Tests
{
    /// <summary>
    /// Open, create and save, alias references, revisions and XSD values.
    /// </summary>
    public class CaexDocumentTests
    {
        /// <summary>
        /// Resolves against the test run's base directory, so the sample files have to sit under
        /// Data/Caex next to the test assembly.
        /// </summary>
        internal static string DataFile(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Caex", name);
        }

        internal static CAEXDocument Sample()
        {
            return CAEXDocument.LoadFromFile(DataFile("Sample.aml"));
        }

        internal static string TempDir()
        {
            // The "N" format gives 32 hex digits without hyphens, which makes a plain folder name.
            string dir = Path.Combine(Path.GetTempPath(), "caex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        internal static string[] ChildNames(Altova.Xml.TypeBase obj)
        {
            // Only element children are listed; text, whitespace and comment nodes are skipped, so
            // the array shows element order alone.
            return obj.Node.ChildNodes.OfType<XmlElement>().Select(e => e.Name).ToArray();
        }

        [Fact]
        public void NewDocumentIsSavedAndLoadedAgain()
        {
            var doc = CAEXDocument.New_CAEXDocument();
            doc.CAEXFile.New_InstanceHierarchy("Plant").New_InternalElement("Cell");
            string path = Path.Combine(TempDir(), "New.aml");
            doc.SaveToFile(path, true);

            var loaded = CAEXDocument.LoadFromFile(path);
            // CaexDocument is expected to map the XmlDocument back to the very object that
            // LoadFromFile returned.
            Assert.Same(loaded, CAEXDocument.CaexDocument(loaded.CAEXFile.Node.OwnerDocument));
            // The FileName attribute holds only the file name, while GetFileNamePath gives the
            // full path that was saved to.
            Assert.Equal("New.aml", loaded.CAEXFile.FileName.Value);
            Assert.Equal("2.15", loaded.CAEXFile.SchemaVersion.Value);
            Assert.Equal("CAEX_ClassModel_V2.15.xsd", loaded.CAEXFile.CaexSchemaLocation);
            Assert.Equal(path, CAEXFileType.GetFileNamePath((XmlElement)loaded.CAEXFile.Node));
            Assert.IsType<InternalElementType>(loaded.CAEXFile.FindFastByPath("Plant/Cell"));
            Assert.Empty(loaded.ValidateIDsAndNames());

            // OwnerDocument gives a new document on the same XML
            var other = loaded.CAEXFile.InstanceHierarchy.First.OwnerDocument();
            Assert.NotSame(loaded, other);
            // The second wrapper sees the one internal element "Cell" through
            // NumberOfInternalElements.
            Assert.Equal(1, other.CAEXFile.NumberOfInternalElements);

            // Loading the same file from a stream has to give the same content as loading it by
            // path.
            using (var stream = File.OpenRead(path))
                Assert.Equal("Cell", CAEXDocument.LoadFromStream(stream).CAEXFile.InstanceHierarchy.First.InternalElement.First.Name.Value);
        }

        [Fact]
        public void SavedDocumentKnowsItsFilePath()
        {
            var doc = CAEXDocument.New_CAEXDocument();
            doc.CAEXFile.New_InstanceHierarchy("Plant");
            string path = Path.Combine(TempDir(), "New.aml");
            doc.SaveToFile(path, true);
            // The path is known right after saving, without loading the file again.
            Assert.Equal(path, doc.GetFileNamePath());
        }

        [Fact]
        public void ExternalReferencesLoadTheirDocumentsByAlias()
        {
            string dir = TempDir();
            // The sample is copied next to Main.aml as Lib.aml, because the external reference
            // "Lib.aml" is resolved relative to the main document.
            File.Copy(DataFile("Sample.aml"), Path.Combine(dir, "Lib.aml"));
            var doc = CAEXDocument.New_CAEXDocument();
            // "Lib@Units/Robot" names the class Units/Robot in the document with the alias Lib.
            doc.CAEXFile.New_InstanceHierarchy("Plant").New_InternalElement("R").RefBaseSystemUnitPath.Value = "Lib@Units/Robot";
            doc.CAEXFile.New_ExternalReferenceHierarchy("Lib.aml", "Lib");
            doc.SaveToFile(Path.Combine(dir, "Main.aml"), true);

            var loaded = CAEXDocument.LoadFromFile(Path.Combine(dir, "Main.aml"));
            Assert.Equal(new[] { "Lib" }, loaded.ReferencedDocuments.Keys);
            // Without the second argument, lookup searches only the document itself; passing true
            // extends the path and ID lookups to the referenced documents.
            Assert.Null(loaded.CAEXFile.FindFastByPath("Units/Robot"));
            Assert.Equal("Robot", loaded.CAEXFile.FindFastByPath("Units/Robot", true).Name.Value);
            Assert.Equal("Arm", loaded.CAEXFile.FindFastByID<InternalElementType>("33333333-0000-0000-0000-000000000002", true).Name.Value);
            var r = loaded.CAEXFile.InstanceHierarchy.First.InternalElement.First;
            Assert.Same(loaded.ReferencedDocuments["Lib"].CAEXFile.Node.OwnerDocument, r.getReferencedClass(r.RefBaseSystemUnitPath.Value).OwnerDocument);
            // An alias with no external reference resolves to null.
            Assert.Null(r.getReferencedClass("Other@Units/Robot"));
        }

        [Fact]
        public void RevisionsReadMissingTextsAsEmptyAndKeepSchemaOrder()
        {
            var file = CAEXDocument.New_CAEXDocument().CAEXFile;
            var date = new DateTime(2020, 5, 17, 8, 30, 0, DateTimeKind.Utc);
            // The date is UTC, and GetRevisionDate is compared only after ToUniversalTime, so the
            // value read back may come as local time.
            var revision = file.New_Revision(date, "Alice");
            // Texts that are not set yet read as an empty string rather than null.
            Assert.Equal("", revision.GetComment());
            Assert.Equal("", revision.OldVersion.GetValue());

            revision.SetComment("first");
            // A second SetComment replaces the text instead of adding another Comment element.
            revision.SetComment("second");
            revision.NewVersion.SetValue("1.1");
            revision.SetOldVersion("1.0");
            // The children were set in a different order but are expected in schema order.
            Assert.Equal(new[] { "RevisionDate", "OldVersion", "NewVersion", "AuthorName", "Comment" }, ChildNames(revision));
            Assert.Equal(new[] { "Revision", "AdditionalInformation" }, ChildNames(file));
            Assert.Equal("second", revision.GetComment());
            Assert.Equal("1.0", revision.GetOldVersion());
            Assert.Equal("Alice", revision.GetAuthorName());
            Assert.Equal(date, revision.GetRevisionDate().ToUniversalTime());

            revision.SetRevisionDate(date.AddDays(1));
            Assert.Equal(date.AddDays(1), revision.GetRevisionDate().ToUniversalTime());
            // Once RevisionDate is removed, reading the date throws ArgumentException rather than
            // returning a default value.
            revision.Node.RemoveChild(revision.RevisionDate.First.Node);
            Assert.Throws<ArgumentException>(() => revision.GetRevisionDate());
        }
    }
}
