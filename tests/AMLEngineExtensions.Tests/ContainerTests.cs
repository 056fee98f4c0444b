/*
 * Builds .amlx containers with CreateAMLSelfContainingContainerWithAllReferencesResolved and opens
 * them with System.IO.Packaging to check relationships, part names and part contents. The
 * constructor copies the Data/Container tree into a fresh temporary folder for each test and
 * Dispose deletes it, because building a container also saves the source document with rewritten
 * references. The tests cover which references end up in missingParts, what a resolver callback is
 * asked for and how its streams take precedence over files on disk, and the rule for the
 * container's name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;

using AML.Container;
using CAEX_ClassModel;
using Xunit;

namespace AMLEngineExtensions.Tests
{
    /// <summary>
    /// The self-contained .amlx container, built from a copy of Data/Container.
    /// </summary>
    public class ContainerTests : IDisposable
    {
        /// <summary>
        /// Each relationship type is this prefix plus a kind, such as RootDocument, Library or
        /// AnyContent.
        /// </summary>
        private const string Relationships = "http://schemas.automationml.org/container/relationship/";
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "amlx-" + Guid.NewGuid().ToString("N"));

        public ContainerTests()
        {
            string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Container");
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // Substring(source.Length + 1) strips the source folder and its separator, so
                // subfolders keep their relative layout in the copy.
                string target = Path.Combine(dir, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
        }

        public void Dispose()
        {
            // The recursive delete removes the copied files together with the container built from
            // them.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ContainerHoldsRootAndEveryReferencedFile()
        {
            var document = CAEXDocument.LoadFromFile(Path.Combine(dir, "Plant.aml"));
            string containerPath = Path.Combine(dir, "Plant.amlx");
            var missingParts = new List<string>();
            // With a null resolver, files are read from disk; the one that cannot be found is
            // reported by name in missingParts, and the container is still written.
            document.CreateAMLSelfContainingContainerWithAllReferencesResolved(containerPath, null, missingParts);

            Assert.Equal(new[] { "Missing.txt" }, missingParts);
            using (Package package = Package.Open(containerPath, FileMode.Open, FileAccess.Read))
            {
                // The package has exactly one relationship of its own, and it points at the root
                // document.
                var rootRelationship = package.GetRelationships().Single();
                Assert.Equal(Relationships + "RootDocument", rootRelationship.RelationshipType);
                Assert.Equal("/Plant.aml", rootRelationship.TargetUri.OriginalString);

                var root = package.GetPart(rootRelationship.TargetUri);
                // The four other files hang off the root part's relationships, keyed by target
                // URI, with a type chosen by file kind: PLCopen XML, Collada, a library, or any
                // other content.
                var parts = root.GetRelationships().ToDictionary(r => r.TargetUri.OriginalString, r => r.RelationshipType);
                Assert.Equal(4, parts.Count);
                Assert.Equal(Relationships + "PLCopenXMLDocument", parts["/Logic.xml"]);
                Assert.Equal(Relationships + "ColladaDocument", parts["/Robot.dae"]);
                Assert.Equal(Relationships + "AnyContent", parts["/Manual.txt"]);
                Assert.Equal(Relationships + "Library", parts["/Lib.aml"]);
                // The resolver test shows the reference as "sub/Robot.dae", yet the part lies at
                // "/Robot.dae", so a single file name is placed at the package root.
                using (var reader = new StreamReader(package.GetPart(new Uri("/Robot.dae", UriKind.Relative)).GetStream()))
                {
                    Assert.Equal("<COLLADA/>", reader.ReadToEnd().Trim());
                }
            }

            // the source document was saved with the container-relative references
            string saved = File.ReadAllText(Path.Combine(dir, "Plant.aml"));
            // The fragment survives the rewrite: "sub/Robot.dae#node1" becomes "Robot.dae#node1".
            Assert.Contains("<Value>Robot.dae#node1</Value>", saved);
            Assert.Contains("Path=\"Lib.aml\"", saved);
        }

        /// <summary>
        /// Two files named Notes.txt in a/docs and b/docs would clash if both were placed at the
        /// root, so each has to keep its folder path as its part name.
        /// </summary>
        [Fact]
        public void FilesOfOneNameInFoldersOfOneNameGetTheirOwnParts()
        {
            foreach (string folder in new[] { "a", "b" })
            {
                Directory.CreateDirectory(Path.Combine(dir, folder, "docs"));
                File.WriteAllText(Path.Combine(dir, folder, "docs", "Notes.txt"), folder);
            }
            string plant = Path.Combine(dir, "Plant.aml");
            // Points the two references in the root document at the two same-named files, so
            // nothing is missing any more.
            File.WriteAllText(plant, File.ReadAllText(plant).Replace("Manual.txt", "a/docs/Notes.txt").Replace("Missing.txt", "b/docs/Notes.txt"));
            var missingParts = new List<string>();
            CAEXDocument.LoadFromFile(plant).CreateAMLSelfContainingContainerWithAllReferencesResolved(Path.Combine(dir, "Plant.amlx"), null, missingParts);

            Assert.Empty(missingParts);
            using (Package package = Package.Open(Path.Combine(dir, "Plant.amlx"), FileMode.Open, FileAccess.Read))
            {
                foreach (string folder in new[] { "a", "b" })
                    using (var reader = new StreamReader(package.GetPart(new Uri("/" + folder + "/docs/Notes.txt", UriKind.Relative)).GetStream()))
                        Assert.Equal(folder, reader.ReadToEnd());
            }
        }

        [Fact]
        public void ResolverStreamsComeFirstAndAFailedAddLeavesNoPart()
        {
            var document = CAEXDocument.LoadFromFile(Path.Combine(dir, "Plant.aml"));
            string containerPath = Path.Combine(dir, "Plant.amlx");
            var asked = new List<string>();
            // The resolver gets the reference and a relative path; returning null means the file
            // is taken from disk.
            Func<string, string, Stream> resolver = (reference, relativePath) =>
            {
                asked.Add(reference);
                // The three bytes replace the file's content, which the part length of 3 confirms.
                if (reference == "sub/Robot.dae") return new MemoryStream(new byte[] { 1, 2, 3 });
                // The stream is returned but throws on read, so the add fails after a part was
                // started.
                return reference == "Missing.txt" ? new UnreadableStream() : null;
            };
            var missingParts = new List<string>();
            document.CreateAMLSelfContainingContainerWithAllReferencesResolved(containerPath, resolver, missingParts);

            // original references, without fragment; the library's as "path;alias"
            Assert.Equal(new[] { "Lib.aml;lib", "Logic.xml", "Manual.txt", "Missing.txt", "sub/Robot.dae" }, asked.OrderBy(s => s, StringComparer.Ordinal));
            Assert.Contains("Missing.txt", missingParts);
            using (Package package = Package.Open(containerPath, FileMode.Open, FileAccess.Read))
            {
                Assert.Equal(3, package.GetPart(new Uri("/Robot.dae", UriKind.Relative)).GetStream().Length);
                // The failed add leaves no part behind; the reference is reported as missing
                // instead.
                Assert.False(package.PartExists(new Uri("/Missing.txt", UriKind.Relative)));
            }
        }

        [Fact]
        public void FilesWithoutAStreamAreTakenFromBesideTheDocument()
        {
            var document = CAEXDocument.LoadFromFile(Path.Combine(dir, "Plant.aml"));
            var missingParts = new List<string>();
            // Only Manual.txt is supplied as a stream; the rest comes from disk, so only
            // Missing.txt is reported.
            document.CreateAMLSelfContainingContainerWithAllReferencesResolved(Path.Combine(dir, "Plant.amlx"), (reference, relativePath) => reference == "Manual.txt" ? new MemoryStream(new byte[] { 1 }) : null, missingParts);
            Assert.Equal(new[] { "Missing.txt" }, missingParts);
        }

        /// <summary>
        /// A MemoryStream whose every Read throws, used to make copying into the package fail.
        /// </summary>
        private class UnreadableStream : MemoryStream
        {
            public override int Read(byte[] buffer, int offset, int count)
            {
                throw new IOException("unreadable");
            }
        }

        [Fact]
        public void ContainerPathMustEndInLowerCaseAmlx()
        {
            var document = CAEXDocument.LoadFromFile(Path.Combine(dir, "Plant.aml"));
            // The extension check is case-sensitive: "Plant.AMLX" is refused with
            // ArgumentException, an empty path with ArgumentNullException, and neither call
            // creates a file.
            Assert.Throws<ArgumentException>(() => document.CreateAMLSelfContainingContainerWithAllReferencesResolved(Path.Combine(dir, "Plant.AMLX")));
            Assert.Throws<ArgumentNullException>(() => document.CreateAMLSelfContainingContainerWithAllReferencesResolved(""));
            Assert.False(File.Exists(Path.Combine(dir, "Plant.AMLX")));
        }
    }
}
