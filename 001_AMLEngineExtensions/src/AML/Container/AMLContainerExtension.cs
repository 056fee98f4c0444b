/*
 * Packs a CAEX document and the local files it references into a new .amlx container. RefURI
 * attribute values and the paths of aliased external references are resolved to local file paths
 * and placed in a DocumentTree, keyed by the path segments left after the prefix they share with
 * the container path. Each file node maps to the reference strings that point at it. Those
 * references are rewritten in the document to short in-container names, the document is saved and
 * added as the container root, and each file is added as a part whose relationship type depends on
 * the referencing element. File data comes from a resolver (GetDataStream by default, which reads
 * two static fields), with a direct file load as fallback; files that cannot be loaded are
 * reported through missingParts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml;
using System.Windows.Media.Media3D;

using AMLEngineExtensions;
using CAEX_ClassModel;

namespace AML.Container
{
    public static class AMLContainerExtension
    {
        /// <summary>
        /// Create self-containing AML container.
        /// This method gathers all data referenced by the document into 
        /// the created container.
        /// </summary>
        /// <param name="document">the caex file to be self-containing</param>
        /// <param name="containerPath">the path of the AML container to be created</param>
        /// <param name="GetReferencedData">
        /// optional parameter, a function which resolves the referenced data.
        /// Default is null, default function resolves local file references and
        /// references, by alias, and external references which resolve to local files
        /// </param>
        /// <param name="missingParts">
        /// An optional string list that will contain all references for which data 
        /// could not be retrieved with the specified GetReferencedData function.
        /// </param>
        /// <returns>the AML continer</returns>
        public static AutomationMLContainer CreateAMLSelfContainingContainerWithAllReferencesResolved(
            this CAEXDocument document,
            string containerPath,
            Func<string, string, Stream> GetReferencedData = null,
            List<string> missingParts = null)
        {
            // An empty path is rejected with the same ArgumentNullException as a null one.
            if (string.IsNullOrEmpty(containerPath))
            {
                throw new ArgumentNullException("containerPath");
            }
            // The extension check is exact and case-sensitive, so a name ending in ".AMLX" is
            // rejected.
            if (Path.GetExtension(containerPath) != ".amlx")
            {
                throw new ArgumentException(string.Format("containerPath {0} has not .amlx extension", containerPath));
            }
            Uri baseUri;
            // Relative references are resolved against the directory of the document's own file,
            // so the document must have a file path that yields an absolute URI; otherwise
            // TryCreate leaves baseUri null and the exception below is thrown.
            string aMLFilePath = document.GetFileNamePath();
            string initialDirectory = Path.GetDirectoryName(aMLFilePath);
            Uri.TryCreate(initialDirectory, UriKind.Absolute, out baseUri);
            if (baseUri == null)
            {
                throw new ArgumentException(string.Format("could not create base uri {0}", initialDirectory));
            }
            // The container is opened with FileMode.CreateNew, which fails on an existing file, so
            // any earlier container at this path is deleted first.
            FileInfo fileInfo = new System.IO.FileInfo(containerPath);
            if(fileInfo != null && fileInfo.Exists)
            {
                fileInfo.Delete();
            }
            var amlContainer = new AutomationMLContainer(containerPath, FileMode.CreateNew, FileAccess.ReadWrite);
            //for all unique references just add the reference, we do not 
            //need any transformation.
            var allRefUris = document.Tables.AttributesWithRefUriTable.Keys.ToList();
            //first build up the directory structure of how the documents are referenced
            DocumentTree documentTree = new DocumentTree(containerPath);
            // Keys are tree nodes, compared by reference because DocumentNode does not override
            // equality; AddTree returns the same node for a repeated path, so all references to
            // one file collect in one list, as plain RefURI values or as "path;alias" strings.
            var referencesDictionary = new Dictionary<DocumentNode, List<string>>();
            foreach (string reference in allRefUris)
            {
                AddPathReferencesToDictionary(reference, "", baseUri, documentTree, referencesDictionary);
            }
            // The default resolver has no access to these locals, so they are stored in static
            // fields before it is used; they keep their values after the call and are overwritten
            // by the next call that uses the default.
            if (GetReferencedData == null)
            {
                _containerPath = containerPath;
                _documentDirectory = initialDirectory;
                GetReferencedData = new Func<string, string, Stream>(GetDataStream);
            }
            var externalReferences = document.CAEXFile.ExternalReferences();
            foreach(var externalReference in externalReferences)
            {
                // Only external references with both a path and an alias are packed, because the
                // alias is later used to find the element again when its path is rewritten.
                if (externalReference.Path.Exists() 
                    && externalReference.Alias.Exists())
                {
                    AddPathReferencesToDictionary(
                        externalReference.Path.Value, 
                        externalReference.Alias.Value, 
                        baseUri, 
                        documentTree, 
                        referencesDictionary);
                }
            }

            // This copy shares the original lists; the loop below assigns new lists to
            // referencesDictionary rather than changing the old ones, so this copy keeps the
            // original reference strings needed to fetch the file data.
            var originalReferenceDictionary = new Dictionary<DocumentNode, List<string>>(referencesDictionary);

            // Leaf nodes are the file nodes; the list is taken once because renaming does not
            // change the tree.
            var leafNodes = documentTree.LeafNodes().ToList();
            // The loop runs over a snapshot because each iteration assigns a new value to the
            // dictionary it would otherwise be enumerating.
            foreach (var referenceEntry in referencesDictionary.ToList())
            {
                var originalNode = referenceEntry.Key;
                var references = referenceEntry.Value;

                // By default a file is placed at the container root under its bare file name.
                var name = originalNode.Name;

                // A nested file that shares its name with another leaf gets parent folder names
                // prepended until the paths differ. For example, with a/x.dae and b/x.dae the
                // first becomes "a/x.dae". Only the first same-named leaf found is considered.
                if (!originalNode.IsRooted)
                {
                    //first find the node with the same name that is the one next to us
                    for (int i = 0; i < leafNodes.Count; i++)
                    {
                        if (originalNode != leafNodes[i])
                        {
                            if (originalNode.Name == leafNodes[i].Name)
                            {
                                name = GetUniqueName(originalNode, leafNodes[i], name);
                                break;
                            }
                        }
                    }
                }



                // Aliased external references get their path replaced by the new name. RefURI
                // attributes get the new name plus any original fragment. The rewritten strings
                // replace the entry's list.
                var newReferences = new List<string>();
                foreach (var reference in references)
                {
                    if (IsExternalReferenceWithAlias(reference))
                    {
                        newReferences.Add(UpdateExternalReferencePath(document, reference, name));
                    }
                    else
                    {
                        newReferences.Add(UpdateRefUriAttribute(document, reference, name));
                    }
                }
                referencesDictionary[referenceEntry.Key] = newReferences;
            }

            // The rewritten references are written back to the document's own file, and that saved
            // file is what becomes the container root.
            document.SaveToFile(aMLFilePath, true);

            //create an amlx root out of it
            var root = amlContainer.AddRoot(
                aMLFilePath,
                PackUriHelper.CreatePartUri(new System.Uri(Path.GetFileName(aMLFilePath), UriKind.Relative)));

            foreach(var referenceKeyValue in referencesDictionary)
            {
                var docNode = referenceKeyValue.Key;
                var references = referenceKeyValue.Value;

                //get the path in the document tree
                var localPath = docNode.BuildPath(documentTree).TrimStart(new char[] {'/'});
                
                string relativePath;
                // The relationship type and the part name come from the first rewritten reference;
                // relativePath is that name with the alias or fragment removed.
                var packageRelationshipType = PackageRelationshipType(document, references, out relativePath);
                var partUri = PackUriHelper.CreatePartUri(new Uri(relativePath, UriKind.Relative));

                //we need to take only the first reference into account since we can only provide one uri for the
                //resource in the Packaging API anyway.
                var reference = ReferenceWithoutFragment(originalReferenceDictionary[referenceKeyValue.Key][0]);
                var dataStream = GetReferencedData(reference, relativePath);

                bool saved = false;
                // The stream is disposed once it has been offered to the container, whether or not
                // a part was created from it.
                if (dataStream != null)
                {
                    saved = LoadFromStream(
                        amlContainer,
                        packageRelationshipType,
                        dataStream,
                        partUri,
                        root);
                    dataStream.Dispose();
                }

                // As a fallback, the alias-free reference is resolved against the document file's
                // URI and loaded directly. For example, with document C:\p\doc.aml and reference
                // geo/x.dae, the file C:\p\geo\x.dae is loaded.
                if (dataStream == null || !saved)
                {
                    saved = LoadFromFile(
                        amlContainer,
                        packageRelationshipType,
                        new Uri(new Uri(aMLFilePath), reference.Split(new char[] { ';' })[0]).LocalPath,
                        partUri,
                        root);
                }
                
                // A file that cannot be loaded is not an error: it is left out of the container
                // and, if a list was given, its tree path is recorded.
                if (!saved)
                {
                    
                    if (missingParts != null)
                    {
                        //we were supposed to load a resource
                        //but it seems as if we failed
                        //remember this fact
                        missingParts.Add(localPath);
                    }

                }
            }

            // The container is closed before it is returned, so the caller receives it after
            // Close.
            amlContainer.Close();
            return amlContainer;
        }

        /// <summary>
        /// Returns all references to other resources of a document, for example, reference to a VisualizationEngineering file
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public static IEnumerable<Uri> Uris(this CAEXDocument document)
        {
            // Each value registered as a RefURI attribute is parsed as a relative or absolute URI;
            // values that do not parse are skipped without notice.
            foreach (string uri in document.Tables.AttributesWithRefUriTable.Keys)
            {
                Uri tempUri;
                if (Uri.TryCreate(uri, UriKind.RelativeOrAbsolute, out tempUri))
                {
                    yield return tempUri;    
                }
            }
        }

        /// <summary>
        /// Yields the local path of each reference that is an absolute file URI; relative and
        /// non-file URIs are left out.
        /// </summary>
        private static IEnumerable<string> AbsolutePathsReferencesToLocalFiles(this CAEXDocument document)
        {
            foreach (Uri uri in document.Uris())
            {
                if (uri.IsAbsoluteUri
                    && uri.Scheme.Equals("file", StringComparison.InvariantCultureIgnoreCase))
                {
                    yield return uri.LocalPath;
                }
            }
        }

        /// <summary>
        /// Set by CreateAMLSelfContainingContainerWithAllReferencesResolved only when the default
        /// resolver is chosen, and read only by GetDataStream.
        /// </summary>
        private static string _containerPath;
        private static string _documentDirectory;

        /// <summary>
        /// Relative references are first combined with the base directory. References that do not
        /// parse, or that are not file URIs after resolution (an http URI, for example), add
        /// nothing. A file URI with an empty local path throws.
        /// </summary>
        private static void AddPathReferencesToDictionary(string reference, string alias, Uri baseUri, DocumentTree documentTree, Dictionary<DocumentNode, List<string>> ReferenceDictionary)
        {
            Uri uri;
            if (Uri.TryCreate(reference, UriKind.RelativeOrAbsolute, out uri))
            {
                if (!uri.IsAbsoluteUri)
                {
                    Uri.TryCreate(Path.Combine(baseUri.LocalPath, uri.OriginalString), UriKind.RelativeOrAbsolute, out uri);
                }

                if (uri.IsAbsoluteUri
                    && uri.Scheme.Equals("file", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (string.IsNullOrEmpty(uri.LocalPath))
                    {
                        throw new ArgumentNullException("fromPath");
                    }

                    string localPath = uri.LocalPath;
                    // Anything from a '#' after the first character onward is cut from the local
                    // path, so a fragment never becomes part of the file path stored in the tree.
                    int fragmentIndex = uri.LocalPath.IndexOf('#');
                    if (fragmentIndex > 0)
                    {
                        localPath = uri.LocalPath.Substring(0, fragmentIndex);
                    }

                    //build up tree
                    var node = documentTree.AddTree(localPath);

                    List<string> referenceList;
                    if (!ReferenceDictionary.TryGetValue(node, out referenceList))
                    {
                        referenceList = new List<string>();
                        ReferenceDictionary.Add(node, referenceList);
                    }
                    // External references are stored as "reference;alias";
                    // IsExternalReferenceWithAlias later recognizes them by that single ';'.
                    if (string.IsNullOrEmpty(alias))
                    {
                        referenceList.Add(reference);
                    }
                    else
                    {
                        referenceList.Add(reference + ";" + alias);
                    }
                }
            }
        }

        private static IEnumerable<string> DistinctLocalFiles(this CAEXDocument document)
        {
            return AbsolutePathsReferencesToLocalFiles(document).Distinct();
        }

        /// <summary>
        /// Default resolver; it ignores localPath. Absolute file URIs are opened directly. Other
        /// references are tried in a folder named like the container without its extension, next to
        /// the container, if that folder exists, otherwise in the document directory, and then in
        /// the current directory. For example, with container C:\out\pkg.amlx and reference
        /// geo/x.dae, it tries C:\out\pkg\geo/x.dae first. It returns null when no file is found,
        /// and the caller then tries its own direct load.
        /// </summary>
        private static Stream GetDataStream(string reference, string localPath)
        {
            //an external reference comes as "path;alias"
            reference = reference.Split(new char[] { ';' })[0];
            Uri uri;
            if (Uri.TryCreate(reference, UriKind.RelativeOrAbsolute, out uri))
            {
                if (uri.IsAbsoluteUri
                    && uri.Scheme.Equals("file", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (string.IsNullOrEmpty(uri.LocalPath))
                    {
                        return null;
                    }

                    string localPathFromReference = uri.LocalPath;
                    // A fragment is removed from the local path before the existence check, in the
                    // same way as when the tree was built.
                    int fragmentIndex = uri.LocalPath.IndexOf('#');
                    if (fragmentIndex > 0)
                    {
                        localPathFromReference = uri.LocalPath.Substring(0, fragmentIndex);
                    }
                    if (!string.IsNullOrEmpty(localPathFromReference))
                    {
                        if (!File.Exists(localPathFromReference))
                        {
                            return null;
                        }
                        if (File.Exists(localPathFromReference))
                        {
                            return new FileStream(localPathFromReference, FileMode.Open, FileAccess.Read);
                        }
                    }
                }
                else
                {
                    //try to resolve aml relative path
                    string amlFilePathWoExtension = Path.Combine(Path.GetDirectoryName(_containerPath), Path.GetFileNameWithoutExtension(_containerPath));
                    if (!Directory.Exists(amlFilePathWoExtension))
                    {
                        amlFilePathWoExtension = _documentDirectory;
                    }
                    string filePath = Path.Combine(amlFilePathWoExtension, reference);
                    if (!File.Exists(filePath))
                    {
                        amlFilePathWoExtension = Directory.GetCurrentDirectory();
                        filePath = Path.Combine(amlFilePathWoExtension, reference);
                    }
                    if (File.Exists(filePath))
                    {
                        return new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Starts at the parent of the RefURI element and climbs past nested Attribute elements to
        /// the element that owns them. It returns an ExternalInterfaceType only when that owner is
        /// an ExternalInterface element; for an attribute owned by anything else it returns null.
        /// </summary>
        private static ExternalInterfaceType GetExternalInterface(XmlElement xmlElement)
        {
            XmlNode parent = xmlElement.ParentNode;

            //go up to the first parent 
            while (parent.Name == "Attribute")
            {
                parent = parent.ParentNode;
            }
            if (parent.Name == "ExternalInterface")
            {
                return new ExternalInterfaceType(parent);
            }
            return null;
        }

        /// <summary>
        /// Prepends node1's parent name and keeps climbing while both parents have the same name.
        /// For example, with x/a/f and y/a/f it gives "a/f", then "x/a/f", and stops because x
        /// differs from y. When node1 has no parent or no name, the name built so far is returned.
        /// </summary>
        private static string GetUniqueName(DocumentNode node1, DocumentNode node2, string name)
        {
            if (node1.Parent == null 
                || string.IsNullOrEmpty(node1.Name))
            {
                return name;
            }
            string newName = node1.Parent.Name + "/" + name;
            if (node1.Parent.Name == node2.Parent.Name)
            {
                return GetUniqueName(node1.Parent, node2.Parent, newName);
            }
            return newName;
        }

        /// <summary>
        /// A reference counts as an aliased external reference exactly when it contains one ';',
        /// producing two parts.
        /// </summary>
        private static bool IsExternalReferenceWithAlias(string reference)
        {
            return reference.Split(new char[] { ';' }).Length == 2;
        }

        /// <summary>
        /// Returns false when the file does not exist. Otherwise it adds the file under the method
        /// matching the relationship type and reports success only when a part was created.
        /// </summary>
        private static bool LoadFromFile(AutomationMLContainer amlContainer, AutomationMLContainer.RelationshipType packageRelationshipType, string fullPath, Uri uri, PackagePart rootPart)
        {
            if (!File.Exists(fullPath))
            {
                return false;
            }

            PackagePart referencedPart = null;
            if (packageRelationshipType == AutomationMLContainer.RelationshipType.PLCopenXml)
            {
                referencedPart = amlContainer.AddPLCopenXml(
                    rootPart, fullPath, uri);
            }
            else if (packageRelationshipType == AutomationMLContainer.RelationshipType.Collada)
            {
                referencedPart = amlContainer.AddCollada(
                    rootPart, fullPath, uri);
            }
            else if (packageRelationshipType == AutomationMLContainer.RelationshipType.Library)
            {
                referencedPart = amlContainer.AddLibrary(rootPart, fullPath, uri);
            }
            else if (packageRelationshipType == AutomationMLContainer.RelationshipType.AnyContent)
            {
                referencedPart =
                    amlContainer.AddAnyContent(rootPart, fullPath, uri);
            }
            return (referencedPart != null);
        }

        /// <summary>
        /// Stream counterpart of LoadFromFile: success means the container created a part from the
        /// stream. The stream is not disposed here.
        /// </summary>
        private static bool LoadFromStream(AutomationMLContainer amlContainer, AutomationMLContainer.RelationshipType packageRelationshipType, Stream dataStream, Uri uri, PackagePart rootPart)
        {
            PackagePart referencedPart = null;
            if (packageRelationshipType == AutomationMLContainer.RelationshipType.PLCopenXml)
            {
                referencedPart = amlContainer.AddPLCopenXml(
                    rootPart, dataStream, uri);
            }
            else if (packageRelationshipType == AutomationMLContainer.RelationshipType.Collada)
            {
                referencedPart = amlContainer.AddCollada(
                    rootPart, dataStream, uri);
            }
            else if (packageRelationshipType == AutomationMLContainer.RelationshipType.Library)
            {
                referencedPart = amlContainer.AddLibrary(rootPart, dataStream, uri);
            }
            else if (packageRelationshipType == AutomationMLContainer.RelationshipType.AnyContent)
            {
                referencedPart =
                    amlContainer.AddAnyContent(rootPart, dataStream, uri);
            }
            return (referencedPart != null);
        }

        /// <summary>
        /// Only the first reference decides the type. Aliased external references are always
        /// Library parts. For a RefURI, the first XML element registered under the rewritten value
        /// is found, which relies on UpdateRefUriAttribute having re-registered the attributes.
        /// PLCopen and COLLADA interfaces map to their own types; everything else becomes
        /// AnyContent.
        /// </summary>
        private static AutomationMLContainer.RelationshipType PackageRelationshipType(CAEXDocument document, List<string> references, out string relativePath)
        {
            relativePath = references[0];
            if (IsExternalReferenceWithAlias(relativePath))
            {
                relativePath = relativePath.Split(new char[] { ';' })[0];
                return AutomationMLContainer.RelationshipType.Library;
            }

            XmlElement xmlElement = document.Tables.AttributesWithRefUriTable[relativePath].ToArray()[0];
            ExternalInterfaceType externalInterface = GetExternalInterface(xmlElement);

            relativePath = ReferenceWithoutFragment(relativePath);

            if (externalInterface != null)
            {
                //maybe the external interface is a PLCfileInterface and links to a PLCopenXmlFile
                if (externalInterface.IsPLCopenXMLInterface())
                {
                    return AutomationMLContainer.RelationshipType.PLCopenXml;
                }
                //maybe the external interface is a COLLADAInterface and links to a Collada file
                else if (externalInterface.IsCOLLADAInterface())
                {
                    return AutomationMLContainer.RelationshipType.Collada;
                }
            }

            return AutomationMLContainer.RelationshipType.AnyContent;
        }

        /// <summary>
        /// For example, "geo/x.dae#node1" becomes "geo/x.dae". A '#' in the first position is left
        /// in place.
        /// </summary>
        private static string ReferenceWithoutFragment(string relativePath)
        {
            int fragmentIndex = relativePath.IndexOf('#');
            if (fragmentIndex > 0)
            {
                return relativePath.Substring(0, fragmentIndex);
            }
            return relativePath;
        }

        /// <summary>
        /// Finds the first external reference whose alias matches; First throws if none has it.
        /// That reference's path is set to the in-container name and its table entries are
        /// refreshed. The method returns "name;alias" so the result is still recognized as an
        /// aliased reference.
        /// </summary>
        private static string UpdateExternalReferencePath(CAEXDocument document, string reference, string relativePath)
        {
            string[] referenceComponents = reference.Split(new char[] { ';' });
            string alias = referenceComponents[1];

            var externalReference = document.CAEXFile.ExternalReferences().First(
                (e) => e.Alias.Exists() && e.Alias.Value == alias);

            externalReference.Path.Value = relativePath;

            document.Tables.UpdateExternalReferenceAttributes(externalReference, true);

            //put the reference together again
            return relativePath + ";" + alias;
        }

        /// <summary>
        /// The matching elements are copied to an array before their values change, because
        /// re-registering each one updates the table being read. For example, "C:\p\geo\x.dae#n1"
        /// with name "x.dae" sets every matching attribute to "x.dae#n1".
        /// </summary>
        private static string UpdateRefUriAttribute(CAEXDocument document, string reference, string relativePath)
        {
            XmlElement[] xmlElements = document.Tables.AttributesWithRefUriTable[reference].ToArray();

            int fragmentIndex = reference.IndexOf('#');
            string fragmentIdentifier = "";
            if (fragmentIndex > 0)
            {
                fragmentIdentifier = reference.Substring(fragmentIndex);
            }

            string referenceWithFragmentIdentifier = relativePath + fragmentIdentifier;
            foreach (XmlElement xmlElement in xmlElements)
            {
                AttributeType attributeType = new AttributeType(xmlElement);
                attributeType.Value = referenceWithFragmentIdentifier;

                document.Tables.UpdateCAEXObjectRegistration(attributeType, false);
            }
            //put the reference together again
            return referenceWithFragmentIdentifier;
        }

        /// <summary>
        /// One segment of a referenced file path. File nodes are leaves, and folders are inner
        /// nodes whose children keep insertion order.
        /// </summary>
        internal class DocumentNode
        {
            public DocumentNode()
            {
            }

            /// <summary>
            /// Builds a new chain of nodes, one for each segment from nextNode on, and returns the
            /// last one; if no segments remain, this node is returned.
            /// </summary>
            internal DocumentNode AddChildren(string[] nodes, int nextNode)
            {
                DocumentNode result = this;
                if (nextNode < nodes.Length)
                {
                    var childNode = new DocumentNode()
                                                  {
                                                      Name = nodes[nextNode]
                                                  }; 
                    Children.Add(childNode);
                    childNode.Parent = this;
                    result = childNode.AddChildren(nodes, nextNode + 1);
                }
                return result;
            }

            /// <summary>
            /// Reuses an existing child with the same name at each level and builds a fresh chain
            /// only from the first segment that has no match. The node for the last segment is
            /// returned, so adding the same path twice yields the same node.
            /// </summary>
            internal DocumentNode AddNode(string[] nodes, int nextNode)
            {
                DocumentNode result = this;
                if (nextNode < nodes.Length)
                {
                    var firstNodeWithName = Children.FirstOrDefault(c => c.Name == nodes[nextNode]);
                    if (firstNodeWithName == null)
                    {
                        var childNode = new DocumentNode()
                                            {
                                                Name = nodes[nextNode]
                                            }; 
                        Children.Add(childNode);
                        childNode.Parent = this;
                        result = childNode.AddChildren(nodes, nextNode + 1);

                    }
                    else
                    {
                        result = firstNodeWithName.AddNode(nodes, nextNode + 1);
                    }
                }
                
                return result;
            }

            /// <summary>
            /// Joins the node names from just below parentNode down to this node with '/'. For
            /// example, tree → geo → x.dae gives "geo/x.dae". parentNode must be an ancestor of
            /// this node.
            /// </summary>
            internal string BuildPath(DocumentNode parentNode)
            {
                if (parentNode == this)
                {
                    return "";
                }
                var parentPath = Parent.BuildPath(parentNode);
                if (!string.IsNullOrEmpty(parentPath))
                {
                    return parentPath + "/" + Name;
                }
                return Name;
            }

            /// <summary>
            /// Depth-first, in insertion order; only nodes without children are yielded, and this
            /// node itself is never yielded.
            /// </summary>
            internal IEnumerable<DocumentNode> LeafNodes()
            {
                foreach (var childNode in Children)
                {
                    if (childNode.Children.Count == 0)
                    {
                        yield return childNode;
                    }
                    else
                    {                        
                        foreach (var subNode in childNode.LeafNodes())
                        {
                            yield return subNode;
                        }
                    }
                }
            }

            /// <summary>
            /// Returns the highest ancestor below the DocumentTree that has more than one child, or
            /// null when no such ancestor exists. A node directly under the tree gets null.
            /// </summary>
            internal DocumentNode OldestCommonParent()
            {
                DocumentNode returnResult = null;
                if (Parent.Children.Count > 1)
                {
                    returnResult = Parent;
                }

                if (Parent is DocumentTree)
                {
                    //our parent is the tree,
                    //we are the oldest child with more than one parent
                    return null;
                }

                var parentParent = Parent.OldestCommonParent();
                if (parentParent != null)
                {
                    return parentParent;
                }
                return returnResult;
            }

            /// <summary>
            /// Set by AddTree only when a path has a single segment left after the prefix it shares
            /// with the container path, that is, a file that sits next to the container.
            /// </summary>
            internal bool IsRooted { get; set; }
            internal string Name { get; set; }
            internal DocumentNode Parent { get; set; }
            internal readonly List<DocumentNode> Children = new List<DocumentNode>();
        }

        /// <summary>
        /// Root of the tree; its RootNodes are the container path segments, and its own Name stays
        /// unset.
        /// </summary>
        internal class DocumentTree : DocumentNode
        {
            internal DocumentTree(string rootPath)
            {
                RootNodes = rootPath.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            }

            public string[] RootNodes { get; set; }

            /// <summary>
            /// Drops the leading segments shared with the container path, compared
            /// case-sensitively, and adds the rest. For example, with container C:\out\pkg.amlx,
            /// the path C:\out\geo\x.dae becomes geo → x.dae. A path on another drive keeps every
            /// segment. If every segment matches, nothing is added and the tree itself is returned.
            /// </summary>
            internal DocumentNode AddTree(string path)
            {
                string[] nodes = path.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
                List<string> noneRootingNodes = new List<string>();

                for (int i = 0; i < nodes.Length; i++)
                {
                    if (i >= RootNodes.Length || RootNodes[i] != nodes[i])
                    {
                        for (int j = i; j < nodes.Length; j++)
                        {
                            noneRootingNodes.Add(nodes[j]);
                        }
                        break;
                    }
                }

                var node = AddNode(noneRootingNodes.ToArray(), 0);
                if (noneRootingNodes.Count == 1)
                {
                    node.IsRooted = true;
                }
                return node;
            }
        }
    }
}
