using System;
using System.IO;
using System.IO.Packaging;

namespace AML.Container
{
    /// <summary>
    /// An AutomationML container (.amlx): an OPC package that holds the root document and the
    /// parts it references. The root is linked from the package, every other part from the root,
    /// with a relationship of one of the kinds in <see cref="RelationshipType"/>.
    /// </summary>
    public class AutomationMLContainer
    {
        /// <summary>
        /// The kind of a part referenced by the root document.
        /// </summary>
        public enum RelationshipType
        {
            PLCopenXml,
            Collada,
            Library,
            AnyContent
        }

        public const string RootDocumentRelationship = "http://schemas.automationml.org/container/relationship/RootDocument";
        public const string PLCopenXmlRelationship = "http://schemas.automationml.org/container/relationship/PLCopenXMLDocument";
        public const string ColladaRelationship = "http://schemas.automationml.org/container/relationship/ColladaDocument";
        public const string LibraryRelationship = "http://schemas.automationml.org/container/relationship/Library";
        public const string AnyContentRelationship = "http://schemas.automationml.org/container/relationship/AnyContent";

        private const string AmlContentType = "model/vnd.automationml+xml";

        private readonly Package package;

        /// <summary>
        /// Opens or creates the package file.
        /// </summary>
        /// <param name="path">path of the .amlx file</param>
        /// <param name="mode">how the file is opened</param>
        /// <param name="access">the access to the file</param>
        public AutomationMLContainer(string path, FileMode mode, FileAccess access)
        {
            package = Package.Open(path, mode, access);
        }

        /// <summary>
        /// Adds the .aml file as the root document of the package.
        /// </summary>
        /// <returns>the root part</returns>
        public PackagePart AddRoot(string amlFile, Uri partUri)
        {
            PackagePart root = package.CreatePart(partUri, AmlContentType, CompressionOption.Normal);
            using (Stream data = File.OpenRead(amlFile))
            using (Stream target = root.GetStream(FileMode.Create, FileAccess.Write))
            {
                data.CopyTo(target);
            }
            package.CreateRelationship(root.Uri, TargetMode.Internal, RootDocumentRelationship);
            return root;
        }

        public PackagePart AddPLCopenXml(PackagePart root, string fullPath, Uri partUri)
        {
            return AddFile(root, fullPath, partUri, RelationshipType.PLCopenXml);
        }

        public PackagePart AddPLCopenXml(PackagePart root, Stream data, Uri partUri)
        {
            return AddPart(root, data, partUri, RelationshipType.PLCopenXml);
        }

        public PackagePart AddCollada(PackagePart root, string fullPath, Uri partUri)
        {
            return AddFile(root, fullPath, partUri, RelationshipType.Collada);
        }

        public PackagePart AddCollada(PackagePart root, Stream data, Uri partUri)
        {
            return AddPart(root, data, partUri, RelationshipType.Collada);
        }

        public PackagePart AddLibrary(PackagePart root, string fullPath, Uri partUri)
        {
            return AddFile(root, fullPath, partUri, RelationshipType.Library);
        }

        public PackagePart AddLibrary(PackagePart root, Stream data, Uri partUri)
        {
            return AddPart(root, data, partUri, RelationshipType.Library);
        }

        public PackagePart AddAnyContent(PackagePart root, string fullPath, Uri partUri)
        {
            return AddFile(root, fullPath, partUri, RelationshipType.AnyContent);
        }

        public PackagePart AddAnyContent(PackagePart root, Stream data, Uri partUri)
        {
            return AddPart(root, data, partUri, RelationshipType.AnyContent);
        }

        /// <summary>
        /// Writes the package and closes the file.
        /// </summary>
        public void Close()
        {
            package.Close();
        }

        /// <summary>
        /// Null when the file can't be read; see <see cref="AddPart"/>.
        /// </summary>
        private PackagePart AddFile(PackagePart root, string fullPath, Uri partUri, RelationshipType type)
        {
            Stream data;
            try
            {
                data = File.OpenRead(fullPath);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                return null;
            }
            using (data)
            {
                return AddPart(root, data, partUri, type);
            }
        }

        /// <summary>
        /// Copies the data into a new part linked from the root. Returns null, and leaves no part
        /// behind, when the part exists already or the data can't be read; the stream stays open.
        /// </summary>
        private PackagePart AddPart(PackagePart root, Stream data, Uri partUri, RelationshipType type)
        {
            if (root == null || data == null || !data.CanRead || package.PartExists(partUri))
            {
                return null;
            }
            PackagePart part = package.CreatePart(partUri, ContentType(type), CompressionOption.Normal);
            try
            {
                using (Stream target = part.GetStream(FileMode.Create, FileAccess.Write))
                {
                    data.CopyTo(target);
                }
            }
            catch (Exception e) when (e is IOException || e is NotSupportedException || e is ObjectDisposedException || e is UnauthorizedAccessException)
            {
                package.DeletePart(partUri);
                return null;
            }
            root.CreateRelationship(part.Uri, TargetMode.Internal, Relationship(type));
            return part;
        }

        private static string Relationship(RelationshipType type)
        {
            switch (type)
            {
                case RelationshipType.PLCopenXml: return PLCopenXmlRelationship;
                case RelationshipType.Collada: return ColladaRelationship;
                case RelationshipType.Library: return LibraryRelationship;
                default: return AnyContentRelationship;
            }
        }

        private static string ContentType(RelationshipType type)
        {
            switch (type)
            {
                case RelationshipType.PLCopenXml: return "text/xml";
                case RelationshipType.Collada: return "model/vnd.collada+xml";
                case RelationshipType.Library: return AmlContentType;
                default: return "application/octet-stream";
            }
        }
    }
}
