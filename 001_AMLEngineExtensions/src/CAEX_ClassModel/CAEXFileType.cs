namespace CAEX_ClassModel 
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml;
    using System.Xml.XPath;

    using CAEX_ClassModel.Validation;
    using CAEX_ClassModel.XmlExtension;

    /// <summary>
    /// class for accessing a single element or data of CAEXFile
    /// </summary>
    public class CAEXFileType : CAEXBasicObject
    {
        /* Definitions concerning the events
         */
        private object EventKey;
        private bool EventsEnabled = false;
        private EventHandlerList RegisteredCaexObjectsForNodeInsertedEvent;
        private EventHandlerList RegisteredCaexObjectsForNodeRemovedEvent;

        public MemberElement_ExternalReference ExternalReference;
        public MemberAttribute_FileName FileName;
        public MemberElement_InstanceHierarchy InstanceHierarchy;
        public MemberElement_InterfaceClassLib InterfaceClassLib;
        public MemberElement_RoleClassLib RoleClassLib;
        public MemberAttribute_SchemaVersion SchemaVersion;
        public MemberElement_SystemUnitClassLib SystemUnitClassLib;

        private event XmlNodeChangedEventHandler NodeInserted
        {
            // Handlers are stored under whatever node EventKey holds at the moment of the add, so
            // the Register methods must set EventKey before touching this event.
            add {RegisteredCaexObjectsForNodeInsertedEvent.AddHandler(EventKey, value);}
            remove {RegisteredCaexObjectsForNodeInsertedEvent.RemoveHandler(EventKey, value);}
        }

        private event XmlNodeChangedEventHandler NodeRemoved
        {
            add {RegisteredCaexObjectsForNodeRemovedEvent.AddHandler(EventKey, value);}
            remove {RegisteredCaexObjectsForNodeRemovedEvent.RemoveHandler(EventKey, value);}
        }

        /// <summary>
        /// Creates the wrapper for the given CAEXFile node.
        /// </summary>
        /// <param name="init">The CAEXFile node.</param>
        public CAEXFileType(XmlNode init) : base(init)
        {
            this.instantiateMembers();
        }

        public static Altova.Xml.Meta.ComplexType StaticInfo
        {
            get
            {
                return new Altova.Xml.Meta.ComplexType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_altova_CAEXFileType]);
            }
        }

        public string CaexSchemaLocation
        {
            get { return getSchemaLocation(); }
            set { setSchemaLocation(value); }
        }

        /// <summary>
        /// The tables, that hold all references, paths and predecesors
        /// </summary>
        internal CAEXTables Tables { get; set; }

        /// <summary>
        /// returns the hash table that contains the id and an object reference.
        /// CAUTION! Do not insert in this HashList. The updateCAEXObjectHashLists becomes invalid 
        /// and doesn't validate the doubles properly. 
        /// </summary>
        [Obsolete]
        public Dictionary<string, CAEXObject> IDHashList
        {
            get
            {
                return this.Tables.IDHashList;
            }
        }

        [Obsolete]
        public Dictionary<string, CAEXObject> PathHashList
        {
            get
            {
                return this.Tables.PathHashList;
            }
        }

        public int NumberOfAllObjects
        {
            get { return this.Tables.NumberOfAllObjects; }
        }

        public int NumberOfAttributes
        {
            get { return this.Tables.NumberOfAttributes; }
        }

        public int NumberOfInterfaceClasses
        {
            get { return this.Tables.NumberOfInterfaceClasses; }
        }

        public int NumberOfInterfaceInstances
        {
            get { return this.Tables.NumberOfInterfaceInstances; }
        }

        public int NumberOfInternalElements
        {
            get { return this.Tables.NumberOfInternalElements; }
        }

        public int NumberOfLinks
        {
            get { return this.Tables.NumberOfLinks; }
        }

        public int NumberOfRoleClasses
        {
            get { return this.Tables.NumberOfRoleClasses; }
        }

        public int NumberOfSystemUnitClasses
        {
            get { return this.Tables.NumberOfSystemUnitClasses; }
        }
     
        /// <summary>
        /// Returns the current filename of the CAEX file 
        /// </summary>
        /// <param name="CaexFileNode">The CAEXFileType node</param>
        public static string GetFileNamePath(XmlElement CaexFileNode)
        {
            string filenamePath = string.Empty;
            // try to get the filename from xmldocument.baseuri
            try
            {
                string baseUri = CaexFileNode.OwnerDocument.BaseURI;
                if (baseUri != string.Empty)
                {
                    Uri uri = new Uri(baseUri);
                    string filename = System.IO.Path.GetFullPath(uri.LocalPath);

                    // Calling GetFullPath again on a full path returns the same value.
                    filename = System.IO.Path.GetFullPath(filename);
                    // The base URI is used only when the file exists on disk; an unsaved or
                    // in-memory document falls through to the FileName attribute.
                    if (System.IO.File.Exists(filename))
                    {
                        filenamePath = filename;
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }

            // if no filename found, try to get the filenname from @FileName attribute of the CAEXFile element
            if (filenamePath == string.Empty)
            {
                string attributeValue = CaexFileNode.GetAttributeValue("FileName");
                if (!string.IsNullOrEmpty(attributeValue))
                {
                    // A relative FileName resolves against the process working directory, not the
                    // document location, and an invalid path throws here because this block has no
                    // catch.
                    string filename = System.IO.Path.GetFullPath(attributeValue);
                    filename = System.IO.Path.GetFullPath(filename);

                    if (System.IO.Path.IsPathRooted(filename))
                    {
                        filenamePath = filename;
                    }
                }
            }

            // Returns an empty string, never null, when neither source gives a path.
            return filenamePath;
        }

        /// <summary>
        /// Iterates InternalElements for InternalLinks
        /// </summary>
        /// <param name="internalElement">internal element</param>
        /// <param name="internalElementsList">List of Link containing InternalElements</param>
        public static void IterateInternalElementsForLinks(InternalElementType internalElement, List<InternalElementType> internalElementsList)
        {
            // The starting element is checked on its own because Descendants covers only its
            // children and deeper levels.
            if (internalElement.InternalLink.Exists)
            {
                internalElementsList.Add(internalElement);
            }

            foreach (InternalElementType nextInternalElement in internalElement.Descendants<InternalElementType>())
            {
                if (nextInternalElement.InternalLink.Exists)
                {
                    internalElementsList.Add(nextInternalElement);
                }
            }
        }

        /// <summary>
        /// Return the CAEX Schema as a embedded resource stream
        /// </summary>
        /// <returns></returns>
        public static System.IO.Stream SchemaFileStream()
        {
            System.Reflection.Assembly assembly = typeof(CAEXFileType).Assembly;

            string[] resourceNames = assembly.GetManifestResourceNames();

            // The resource is chosen by its position in the manifest list, so adding, removing or
            // renaming an embedded resource can change which stream is returned; fewer than three
            // resources throws IndexOutOfRangeException.
            return assembly.GetManifestResourceStream(resourceNames[2]);
        }

        /// <summary>
        /// Adds object to internal hash list.
        /// All IDs are checked. Wrong ID's in the AutomationML document can be repaired.
        /// </summary>
        /// <param name="withValidation">if set to true all IDs are checked. 
        /// Wrong ID's in the AutomationML document can be repaired.</param>
        /// <param name="obj">AutomationML Object</param>
        /// <param name="iDAndNameErrorList">List of IDs and names, that contain errors.</param>
        /// <param name="autoRepair">The type auto repair</param>
        [Obsolete]
        public void AddObjToHashList(bool withValidation, CAEXObject obj, Dictionary<string, CAEXBasicObject> iDAndNameErrorList, bool autoRepair)
        {
            // Every object is added to the tables first, so validation below sees it together with
            // all others.
            this.Tables.AddCAEXObject(obj, true);

            int validationErrorCount = 0;

            if (withValidation)
            {
                // Validation runs over all tables, not just the added object, so errors already in
                // the document are reported again.
                var validationResult = this.Tables.ValidateIDsAndNames();
                foreach (ValidationElement validationElement in validationResult)
                {
                    validationErrorCount++;
                    // Keys are numbered like "[1] text" so that equal messages stay unique; the
                    // count restarts at one on each call, so reusing a list that already has those
                    // keys makes Dictionary.Add throw.
                    iDAndNameErrorList.Add(
                        string.Format("[{0}] {1}", validationErrorCount, validationElement.OldGeneratedValidationText),
                        validationElement.CAEXElement);

                    if (autoRepair)
                    {
                        // Only ID repairs are applied automatically; errors with other repair
                        // options stay in the list but are not changed.
                        if (validationElement.AvailableRepairOptions.HasFlag(RepairTypeEnum.GenerateUniqueIDWhenEmpty)
                            || validationElement.AvailableRepairOptions.HasFlag(RepairTypeEnum.GenerateValidGUID)
                            || validationElement.AvailableRepairOptions.HasFlag(RepairTypeEnum.GenerateUniqueIDForDoubles))
                        {
                            // All available options are passed on, not only the three ID flags
                            // checked above.
                            this.Tables.Repair(validationElement, validationElement.AvailableRepairOptions);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a list of all elements within this CAEXFile  (without SuC and IE of hierarchies), 
        /// that have an InternalLink Child in the internal element and InternalLink parent for SuC
        /// </summary>
        public IEnumerable<CAEXBasicObject> AllElementsWithInternalLinks()
        {
            // The XPath gets links under InternalElements and SystemUnitClasses at any depth, so
            // an element that holds several links appears once per link.
            XmlNodeList linkList = Node.SelectNodes(".//InternalElement/InternalLink | .//SystemUnitClass/InternalLink");
            List<XmlNode> linkHolders = new List<XmlNode>();

            foreach (XmlNode node in linkList)
            {
                // A list lookup removes the duplicates and keeps first seen order; the cost grows
                // with the square of the number of link holders.
                if (!linkHolders.Contains(node.ParentNode))
                {
                    linkHolders.Add(node.ParentNode);
                }
            }

            foreach (XmlNode node in linkHolders)
            {
                // Holders are sorted by element name; InternalElement is tested first and any
                // other name is skipped.
                if (node.Name == "InternalElement")
                {
                    yield return new InternalElementType(node);
                }
                else if (node.Name == "SystemUnitClass")
                {
                    yield return new SystemUnitFamilyType(node);
                }
            }
        }

        /// <summary>
        /// Returns a list of all elements within this CAEXFile  (without SuC and IE of hierarchies), 
        /// that have an InternalLink Child in the internal element and InternalLink parent for SuC
        /// </summary>
        public IEnumerable<InternalElementType> AllInternalElementsWithInternalLinks()
        {
            // create navigator
            XPathNavigator nav = this.Node.CreateNavigator();

            // Find ALL InternalElements and their Descendents
            // that contain an InternalLink child as a child.
            foreach (XPathNavigator xPathNavigator in nav.SelectDescendants("InternalElement", "", false))
            {
                // Descendant InternalElements are looked for at any depth, including those inside
                // system unit classes, but the node itself is not included.
                XmlElement currentElement = xPathNavigator.UnderlyingObject as XmlElement;
                // Only direct InternalLink children count; a link deeper down does not qualify
                // this element.
                if (currentElement.SelectSingleNode("./InternalLink") != null)
                {
                    yield return new InternalElementType(currentElement);
                }
            }
        }

        /// <summary>
        /// Returns the path of a CAEXObject in CAEX document as a string.
        /// </summary>
        /// <param name="cObj">CAEXObject to examine.</param>
        public string CAEXPath(CAEXBasicObject cObj)
        {
            return ((XmlElement)cObj.Node).CAEXPath();
        }

        /// <summary>
        /// Enables or disables event-handling in the CAEXFile. Remove Event-Handling before you manipulate the document.
        /// (IDClasses are transmitted..).
        /// </summary>
        /// <param name="enable">Enables event handling</param>
        public void EnableEventHandling(bool enable)
        {
            // Start Events
            if (enable && !EventsEnabled)
            {
                // Add events for NodeInserted and NodeRemoved
                this.Node.OwnerDocument.NodeInserted += this.OwnerDocumentNodeInserted;
                this.Node.OwnerDocument.NodeRemoved += this.OwnerDocumentNodeRemoved;

                // Initialize bunch of events.
                this.RegisteredCaexObjectsForNodeInsertedEvent = new EventHandlerList();
                this.RegisteredCaexObjectsForNodeRemovedEvent = new EventHandlerList();

                EventsEnabled = true;
            }
            else if (!enable && EventsEnabled)
            {
                // Tear down events for NodeInserted and NodeRemoved
                this.Node.OwnerDocument.NodeInserted -= this.OwnerDocumentNodeInserted;
                this.Node.OwnerDocument.NodeRemoved -= this.OwnerDocumentNodeRemoved;

                // Deconstruct events
                this.RegisteredCaexObjectsForNodeInsertedEvent = null;
                this.RegisteredCaexObjectsForNodeRemovedEvent = null;

                EventsEnabled = false;
            }
        }

        /// <summary>
        /// Returns all external references of the caex file
        /// </summary>
        public IEnumerable<ExternalReferenceType> ExternalReferences()
        {
            foreach (ExternalReferenceType item in ExternalReference)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Finds a CAEXObject by using the global Hash-List of the CAEX file.
        /// </summary>
        /// <param name="ID">The ID of the CAEXObject.</param>
        /// <param name="includeExternals">if true, inlcudes also the Objects of the referenced documents.</param>
        /// <returns>
        /// A valid CAEXObject or null if not found
        /// </returns>
        public CAEXObject FindFastByID(string ID, bool includeExternals = false)
        {
            CAEXObject returnObj = null;

            // An empty table is taken to mean the tables were never built, so a document with no
            // IDs is rebuilt on every lookup.
            if (this.Tables.IDTable.Count == 0)
            {
                this.Tables.UpdateAllTables(false);
            }

            // Searching in this CAEX file
            ElementCollection<XmlElement> ec;
            if (this.Tables.IDTable.TryGetValue(ID, out ec))
            {
                // When an ID occurs more than once, the first element recorded for it is returned.
                XmlElement element = ec.FirstOrDefault();
                if (element != null)
                {
                    return CAEXBasicObject.CreateCAEXWrapper(element) as CAEXObject;
                }
            }

            // Searching in the external CAEX files
            if (!includeExternals)
            {
                return null;
            }

            // Referenced documents are searched depth first in dictionary order, and the first
            // match wins; a reference cycle between documents would recurse without end.
            CAEXDocument tmpDocInstance = CAEXDocument.CaexDocument(this.Node.OwnerDocument);

            if (tmpDocInstance != null && tmpDocInstance.ReferencedDocuments.Count > 0)
            {
                foreach (CAEXDocument referencedDoc in tmpDocInstance.ReferencedDocuments.Values)
                {
                    // includeExternals is passed on, so the references of referenced documents are
                    // searched too.
                    returnObj = referencedDoc.CAEXFile.FindFastByID(ID, includeExternals);
                    if (returnObj != null)
                    {
                        return returnObj;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// <para>Finds a CAEXElement by using the global Hash-List of the CAEX document.</para>
        /// <para>The CAEXElement must be included in the referencing CAEX document.</para>
        /// </summary>
        /// <typeparam name="T">
        /// Must be a valid CAEX element e.g.
        /// InternalElement, InterfaceClassLib, SystemUnitClassType
        /// </typeparam>
        /// <param name="ID">The ID of the CAEXElement (e.g. InternalElement).</param>
        /// <param name="includeExternals">
        /// if true, inlcudes also the Objects of the referenced documents
        /// </param>
        /// <returns>A valid CAEXObject or null if not found.</returns>
        public T FindFastByID<T>(string ID, bool includeExternals = false) where T : CAEXObject
        {
            T returnObj = default(T);

            // An empty table is taken to mean the tables were never built, so a document with no
            // IDs is rebuilt on every lookup.
            if (this.Tables.IDTable.Count == 0)
            {
                this.Tables.UpdateAllTables(false);
            }

            // Searching in this CAEX file
            ElementCollection<XmlElement> ec;
            if (this.Tables.IDTable.TryGetValue(ID, out ec))
            {
                XmlElement element = ec.FirstOrDefault();
                if (element != null)
                {
                    // When an ID occurs more than once, the first element recorded for it is
                    // returned.
                    return CAEXBasicObject.CreateCAEXWrapper<T>(element);
                }
            }

            // Searching in the external CAEX files
            if (!includeExternals)
            {
                return default(T);
            }

            CAEXDocument tmpDocInstance = CAEXDocument.CaexDocument(this.Node.OwnerDocument);
            if (tmpDocInstance != null && tmpDocInstance.ReferencedDocuments.Count > 0)
            {
                foreach (CAEXDocument referencedDoc in tmpDocInstance.ReferencedDocuments.Values)
                {
                    // Referenced documents are searched depth first in dictionary order, and the
                    // first match wins; a reference cycle between documents would recurse without
                    // end.
                    returnObj = referencedDoc.CAEXFile.FindFastByID<T>(ID, includeExternals);
                    if (returnObj != null)
                    {
                        return returnObj;
                    }
                }
            }

            return default(T);
        }

        /// <summary>
        /// Finds a CAEXObject over path using the global path list of the CAEX document.
        /// </summary>
        /// <param name="Path">The path of the CAEXObject.</param>
        /// <param name="includeExternals">if true, inlcudes also the Objects of the referenced documents.</param>
        /// <returns>A valid CAEXObject or null if not found</returns>
        public CAEXObject FindFastByPath(string Path, bool includeExternals = false)
        {
            CAEXObject returnObj = null;

            // An empty path table triggers a full rebuild of all tables, the same as a lookup by
            // ID.
            if (this.Tables.PathTable.Count == 0)
            {
                this.Tables.UpdateAllTables(false);
            }

            // Searching in this CAEX file
            ElementCollection<XmlElement> ec;
            if (this.Tables.PathTable.TryGetValue(Path, out ec))
            {
                // When a path occurs more than once, the first element recorded for it is
                // returned.
                XmlElement element = ec.FirstOrDefault();
                if (element != null)
                {
                    return CAEXBasicObject.CreateCAEXWrapper(element) as CAEXObject;
                }
            }

            // Searching in the external CAEX files
            if (!includeExternals)
            {
                return null;
            }

            CAEXDocument tmpDocInstance = CAEXDocument.CaexDocument(this.Node.OwnerDocument);

            if (tmpDocInstance != null && tmpDocInstance.ReferencedDocuments.Count > 0)
            {
                foreach (CAEXDocument referencedDoc in tmpDocInstance.ReferencedDocuments.Values)
                {
                    // Referenced documents are searched depth first in dictionary order, and the
                    // first match wins; a reference cycle between documents would recurse without
                    // end.
                    returnObj = referencedDoc.CAEXFile.FindFastByPath(Path, includeExternals);
                    if (returnObj != null)
                    {
                        return returnObj;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// <para>Finds a CAEXElement over path by using the global Hash-List of the CAEX document.</para>
        /// <para>The CAEXElement must be included in the referencing CAEX document</para>
        /// </summary>
        /// <typeparam name="T">
        /// Must be a valid CAEX element e.g.
        /// InternalElement, InterfaceClassLib, SystemUnitClassType
        /// </typeparam>
        /// <param name="Path">The Path of the CAEXElement (e.g. InternalElement).</param>
        /// <param name="includeExternals">
        /// If true, inlcudes also the Objects of the referenced documents.
        /// </param>
        /// <returns>A valid CAEXObject or null if not found.</returns>
        public T FindFastByPath<T>(string Path, bool includeExternals = false) where T : CAEXObject
        {
            T returnObj = default(T);

            // An empty path table triggers a full rebuild of all tables, the same as a lookup by
            // ID.
            if (this.Tables.PathTable.Count == 0)
            {
                this.Tables.UpdateAllTables(false);
            }

            // Searching in this CAEX file
            ElementCollection<XmlElement> ec;
            if (this.Tables.PathTable.TryGetValue(Path, out ec))
            {
                XmlElement element = ec.FirstOrDefault();
                if (element != null)
                {
                    return CAEXBasicObject.CreateCAEXWrapper<T>(element);
                }
            }

            // Searching in the external CAEX files
            if (!includeExternals)
            {
                return default(T);
            }

            CAEXDocument tmpDocInstance = CAEXDocument.CaexDocument(this.Node.OwnerDocument);

            if (tmpDocInstance != null && tmpDocInstance.ReferencedDocuments.Count > 0)
            {
                foreach (CAEXDocument referencedDoc in tmpDocInstance.ReferencedDocuments.Values)
                {
                    // Referenced documents are searched depth first in dictionary order, and the
                    // first match wins; a reference cycle between documents would recurse without
                    // end.
                    returnObj = referencedDoc.CAEXFile.FindFastByPath<T>(Path, includeExternals);
                    if (returnObj != null)
                    {
                        return returnObj;
                    }
                }
            }

            return default(T);
        }

        /// <summary>
        /// Returns a complete List of all Attributes, that are children of an object that implements IObjectWithAttributes.
        /// </summary>
        /// <param name="objWithAttributes">Object that implements IObjectWithAttributes.</param>
        public List<AttributeType> GetAllAttributes(IObjectWithAttributes objWithAttributes)
        {
            List<AttributeType> attributeList = new List<AttributeType>();
            // The result is pre-order: each attribute is followed by all of its nested attributes
            // before its next sibling.
            foreach (AttributeType att in objWithAttributes.getAttributeField())
            {
                attributeList.Add(att);
                this.getAllChildAttributes(att, attributeList);
            }

            return attributeList;
        }

        /// <summary>
        /// Returns a list of all elements within this CAEXFile  (without SuC and IE of hierarchies), 
        /// that have an InternalLink Child in the internal element and InternalLink parent for SuC
        /// </summary>
        public List<SystemUnitClassType> GetAllElementsWithInternalLinks()
        {
            // Only holders that are SystemUnitClassType are kept; whether InternalElementType
            // results pass this filter depends on its base type.
            return this.AllElementsWithInternalLinks().OfType<SystemUnitClassType>().ToList();
        }

        /// <summary>
        /// Returns a list of all elements within this CAEXFile  (without SuC and IE of hierarchies), 
        /// that have an InternalLink Child in the internal element and InternalLink parent for SuC
        /// </summary>
        public List<InternalElementType> GetAllInternalElementsWithInternalLinks()
        {
            return this.AllInternalElementsWithInternalLinks().ToList();
        }

        /// <summary>
        /// Returns the parent from given CAEXObject.
        /// </summary>
        /// <param name="obj">CAEXObject.</param>
        /// <returns>Parent of given CAEXObject.</returns>
        /// <exception cref="ArgumentNullException">node is null</exception>
        public CAEXBasicObject GetParent(CAEXBasicObject obj)
        {
            if (obj == null)
            {
                // The reported parameter name is "node", not "obj", so callers that check
                // ParamName see "node".
                throw new ArgumentNullException("node");
            }

            return obj.GetParent();
        }

        /// <summary>
        /// Get optional attribute 'xsi:noNamespaceSchemaLocation'
        /// </summary>      
        public string getSchemaLocation()
        {
            // The lookup uses the literal qualified name, so the attribute is found only under the
            // prefix "xsi", not under any other prefix bound to the same namespace.
            XmlNode schemaLocation = Node.Attributes.GetNamedItem("xsi:noNamespaceSchemaLocation");

            if (schemaLocation != null)
            {
                return schemaLocation.InnerText;
            }

            return null;
        }

        /// <summary>
        /// Returns the hierarchy path of a CAEXObject in CAEX document as a string (e.g. 
        /// InstanceHierarchy:SystemA/InternalElement:SubsystemA/InternalElement:StationA).
        /// </summary>
        /// <param name="cObj">CAEXObject to examine.</param>
        public string HierarchyPath(CAEXBasicObject cObj)
        {
            return cObj.getFullNodePath(cObj.Node);
        }

        /// <summary>
        /// Import a ExternalReference to the file.
        /// The method validates if the importet node already exist in the file.
        /// If so the import object is null.
        /// </summary>
        /// <param name="externalReference">The external Reference.
        /// The external reference that should be added to the node.</param>
        public ExternalReferenceType Import_ExternalReference(ExternalReferenceType externalReference)
        {
            // A reference equal to one already present is not imported and null is returned; the
            // other Import methods have no such check and always insert.
            if (this.ExternalReferences().Any(e => e.ReferenceIsEqual(externalReference)))
            {
                return null;
            }

            // ImportNode makes a deep copy owned by this document; the source node stays in its
            // own document unchanged.
            XmlNode node = this.Node.OwnerDocument.ImportNode(externalReference.Node, true);

            ExternalReferenceType externalReferenceType = new ExternalReferenceType(node);
            this.Insert_ExternalReference(externalReferenceType);

            return externalReferenceType;
        }

        /// <summary>
        /// Import a HierarchyType to the file. The method validates 
        /// if the importet node already exist in the file.
        /// If so the import object is null.
        /// </summary>
        /// <param name="instanceHierarchy">The instance hierarchy.
        /// The instance hierarchy that should be added to the node.</param>
        public InstanceHierarchyType Import_InstanceHierarchy(InstanceHierarchyType instanceHierarchy)
        {
            XmlNode node = this.Node.OwnerDocument.ImportNode(instanceHierarchy.Node, true);

            InstanceHierarchyType instanceHierarchyType = new InstanceHierarchyType(node);
            this.Insert_InstanceHierarchy(instanceHierarchyType);

            return instanceHierarchyType;
        }

        /// <summary>
        /// Import a HierarchyType to the file. The method validates 
        /// if the importet node already exist in the file.
        /// If so the import object is null.
        /// </summary>
        /// <param name="interfaceClassLib">The interface class library.
        /// The interface class library that should be added to the node.</param>
        public InterfaceClassLibType Import_InterfaceClassLibHierarchy(InterfaceClassLibType interfaceClassLib)
        {
            XmlNode node = this.Node.OwnerDocument.ImportNode(interfaceClassLib.Node, true);

            InterfaceClassLibType interfaceClassLibType = new InterfaceClassLibType(node);
            this.Insert_InterfaceClassLibHierarchy(interfaceClassLibType);

            return interfaceClassLibType;
        }

        /// <summary>
        /// Import a HierarchyType to the file. The method validates 
        /// if the importet node already exist in the file.
        /// If so the import object is null.
        /// </summary>
        /// <param name="roleClassLib">The role class library.
        /// The role class library that should be added to the node.</param>
        public RoleClassLibType Import_RoleClassLibHierarchy(RoleClassLibType roleClassLib)
        {
            XmlNode node = this.Node.OwnerDocument.ImportNode(roleClassLib.Node, true);

            RoleClassLibType roleClassLibType = new RoleClassLibType(node);
            this.Insert_RoleClassLibHierarchy(roleClassLibType);

            return roleClassLibType;
        }

        /// <summary>
        /// Import a HierarchyType to the file. The method validates 
        /// if the importet node already exist in the file.
        /// If so the import object is null.
        /// </summary>
        /// <param name="systemUnitClassLib">The system unit class library.
        /// The system unit class library that should be added to the node.</param>
        public SystemUnitClassLibType Import_SystemUnitClassLibHierarchy(SystemUnitClassLibType systemUnitClassLib)
        {
            XmlNode node = this.Node.OwnerDocument.ImportNode(systemUnitClassLib.Node, true);

            SystemUnitClassLibType systemUnitClassLibType = new SystemUnitClassLibType(node);
            this.Insert_SystemUnitClassLibHierarchy(systemUnitClassLibType);

            return systemUnitClassLibType;
        }

        /// <summary>
        /// Insert ExternalReference to the file
        /// </summary>
        /// <param name="externalReference">ExternalReference that should be added to the file</param>
        public void Insert_ExternalReference(ExternalReferenceType externalReference)
        {
            // External references are placed before the first hierarchy or library of any kind, so
            // they always stay at the front of the content listed here.
            XmlNode newExternalReferenceNode = externalReference.Node;
            if (this.InstanceHierarchy.Exists)
            {
                this.Node.InsertBefore(newExternalReferenceNode, this.InstanceHierarchy.First.Node);
            }
            else if (this.InterfaceClassLib.Exists)
            {
                this.Node.InsertBefore(newExternalReferenceNode, this.InterfaceClassLib.First.Node);
            }
            else if (this.RoleClassLib.Exists)
            {
                this.Node.InsertBefore(newExternalReferenceNode, this.RoleClassLib.First.Node);
            }
            else if (this.SystemUnitClassLib.Exists)
            {
                this.Node.InsertBefore(newExternalReferenceNode, this.SystemUnitClassLib.First.Node);
            }
            else
            {
                this.Node.AppendChild(newExternalReferenceNode);
            }
        }

        /// <summary>
        /// Inserts the node of a HierarchyType at the right place in the document order.
        /// </summary>
        /// <param name="instanceHierarchyNode">The instance hierarchy node.</param>
        public void Insert_InstanceHierarchy(InstanceHierarchyType instanceHierarchyNode)
        {
            this.InsertInstanceHierarchyNodeInternal(instanceHierarchyNode.Node);
        }

        /// <summary>
        /// Inserts the node of a HierarchyType at the right place in the document order.
        /// </summary>
        /// <param name="interfaceClassLibNode">The interface class library node.</param>
        public void Insert_InterfaceClassLibHierarchy(InterfaceClassLibType interfaceClassLibNode)
        {
            this.InsertInterfaceClassLibInternal(interfaceClassLibNode.Node);
        }

        /// <summary>
        /// Inserts the node of a HierarchyType at the right place in the document order.
        /// </summary>
        /// <param name="roleClassLib">The role class library.</param>
        public void Insert_RoleClassLibHierarchy(RoleClassLibType roleClassLib)
        {
            this.InsertRoleClassLibInternal(roleClassLib.Node);
        }

        /// <summary>
        /// Inserts the node of a HierarchyType at the right place in the document order.
        /// </summary>
        /// <param name="systemUnitClassLib">The system unit class library.</param>
        public void Insert_SystemUnitClassLibHierarchy(SystemUnitClassLibType systemUnitClassLib)
        {
            // Appending keeps system unit class libraries last; no other child is placed after
            // them.
            this.Node.AppendChild(systemUnitClassLib.Node);
        }

        /// <summary>
        /// Returns all instanceHierarchies of the caex file
        /// </summary>
        public IEnumerable<InstanceHierarchyType> InstanceHierarchies()
        {
            foreach (InstanceHierarchyType item in InstanceHierarchy)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Returns all interfaceClassLibraries of the caex file
        /// </summary>
        public IEnumerable<InterfaceClassLibType> InterfaceClassLibraries()
        {
            foreach (InterfaceClassLibType item in InterfaceClassLib)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Create ExternalReference and attach it to the node list
        /// </summary>
        /// <param name="path">The Path.</param>
        /// <param name="alias">The alias.</param>
        public ExternalReferenceType New_ExternalReferenceHierarchy(string path, string alias)
        {
            XmlElement node = Node.OwnerDocument.CreateElement("ExternalReference");
            ExternalReferenceType externalReferenceType = new ExternalReferenceType(node);

            // Path and alias are set before insertion, so nodes added while the insert handler
            // runs already carry both.
            externalReferenceType.Path.Value = path;
            externalReferenceType.Alias.Value = alias;

            Insert_ExternalReference(externalReferenceType);

            return externalReferenceType;
        }

        /// <summary>
        /// Create instanceHierarchy and attach it to the node list
        /// </summary>
        /// <param name="name">The name of the HierarchyType.</param>
        public InstanceHierarchyType New_InstanceHierarchy(string name)
        {
            XmlNode newInstanceHierarchyNode = Node.OwnerDocument.CreateElement("InstanceHierarchy");
            InstanceHierarchyType instanceHierarchyType = new InstanceHierarchyType(newInstanceHierarchyNode);

            // The name is set before insertion, so the handler for NodeInserted sees the named
            // element.
            instanceHierarchyType.Name.Value = name;

            this.InsertInstanceHierarchyNodeInternal(newInstanceHierarchyNode);

            return instanceHierarchyType;
        }

        /// <summary>
        /// Create instanceHierarchy and attach it to the node list
        /// </summary>
        /// <param name="name">The name of the HierarchyType.</param>
        public InterfaceClassLibType New_InterfaceClassLibHierarchy(string name)
        {
            XmlNode newIntfClassLibHierarchyNode = Node.OwnerDocument.CreateElement("InterfaceClassLib");
            InterfaceClassLibType interfaceClassLibType = new InterfaceClassLibType(newIntfClassLibHierarchyNode);

            interfaceClassLibType.Name.Value = name;

            this.InsertInterfaceClassLibInternal(newIntfClassLibHierarchyNode);

            return interfaceClassLibType;
        }

        /// <summary>
        /// Create instanceHierarchy and attach it to the node list
        /// </summary>
        /// <param name="name">The name of the HierarchyType.</param>
        public RoleClassLibType New_RoleClassLibHierarchy(string name)
        {
            XmlNode newRoleClassLibNode = Node.OwnerDocument.CreateElement("RoleClassLib");
            RoleClassLibType roleClassLibType = new RoleClassLibType(newRoleClassLibNode);

            roleClassLibType.Name.Value = name;

            this.InsertRoleClassLibInternal(newRoleClassLibNode);

            return roleClassLibType;
        }

        /// <summary>
        /// Create instanceHierarchy and attach it to the node list
        /// </summary>
        /// <param name="name">The name of the HierarchyType.</param>
        public SystemUnitClassLibType New_SystemUnitClassLibHierarchy(string name)
        {
            XmlNode newSucClassLibNode = Node.OwnerDocument.CreateElement("SystemUnitClassLib");
            SystemUnitClassLibType systemUnitClassLibType = new SystemUnitClassLibType(newSucClassLibNode);

            systemUnitClassLibType.Name.Value = name;

            // Appending is enough because system unit class libraries come last in the order kept
            // here.
            this.Node.AppendChild(newSucClassLibNode);

            return systemUnitClassLibType;
        }

        /// <summary>
        /// Pre-order traversal of the source enumerable, enumerating
        /// all children of source recursively. 
        /// </summary>
        /// <param name="source">The source iterator.</param>
        /// <param name="childSelector">The child selector.</param>
        public IEnumerable PreorderTraversal(IEnumerator source, Func<object, IEnumerator> childSelector)
        {
            // The explicit stack avoids recursion, so deep trees cannot overflow the call stack,
            // and the order is pre-order: each item comes before its children.
            var stack = new Stack<IEnumerator>();
            stack.Push(source);

            while (stack.Count > 0)
            {
                var src = stack.Peek();
                // Enumerators are advanced lazily, so changing the source collections while
                // iterating can throw.
                if (src.MoveNext())
                {
                    object current = src.Current;
                    yield return current;
                    // The child enumerator is pushed after the item is returned, so its children
                    // are visited before the remaining siblings.
                    var child = childSelector(current);
                    if (child != null)
                    {
                        stack.Push(child);
                    }
                }
                else
                {
                    stack.Pop();
                }
            }
        }

        /// <summary>
        /// The method registers an event for monitoring for matching Nodes. I.e. If the Node is inserted 
        /// into the file hierarchy, then an event will be risen.
        /// If the master node new parent will be monitored.
        /// In case of you want to monitor a node, that should be included in the file body, it 
        /// is sufficient to set the handle to the file itself.
        /// or if you select a InstanceHierarchy Node and will track the changes in the 
        /// subtree of InstanceHierarchys, registry is only needed on the Parent of the
        /// InstanceHierarchy. 
        /// Better Practice: Use of SubscribeToNewContent{ChangedEventHandler} from CAEXNode.
        /// </summary>
        /// <param name="node">The node to monitor.</param>
        /// <param name="add">if set to <c>true</c> [add].</param>
        /// <param name="handler">The handler.</param>
        public void RegisterCaexObjectsForNodeInsertedEvent(XmlNode node, bool add, XmlNodeChangedEventHandler handler)
        {
            // While event handling is disabled the handler lists are null, so registration is
            // skipped without any error; handlers registered before a disable are lost.
            if (EventsEnabled)
            {
                // The key must be set before the add or remove below, because the event accessors
                // read EventKey and not the node argument.
                EventKey = node;
                if (add) NodeInserted += handler;
                else NodeInserted -= handler;
            }
        }

        /// <summary>
        /// The method registers an event for monitoring of removed Nodes. I.e. If the Node is removed 
        /// from the file hierarchy, then an event will be risen.
        /// If the master node new parent will be monitored.
        /// In case of you want to monitor a node, that should be included in the file body, it 
        /// is sufficient to set the handle to the file.
        /// or first child of InstanceHierarchy.
        /// </summary>
        /// <param name="node">The node to monitor.</param>
        /// <param name="add">Add the handle to the node</param>
        /// <param name="handler">The callback function handler.</param>
        public void RegisterCaexObjectsForNodeRemovedEvent(XmlNode node, bool add, XmlNodeChangedEventHandler handler)
        {
            if (EventsEnabled)
            {
                // The key must be set before the add or remove below, because the event accessors
                // read EventKey and not the node argument.
                this.EventKey = node;
                if (add)
                {
                    this.NodeRemoved += handler;
                }
                else
                {
                    this.NodeRemoved -= handler;
                }
            }
        }

        /// <summary>
        /// Replaces object with specified object in hash list.  
        /// </summary>
        /// <param name="obj">CAEXObject that replaces existing object.</param>
        [Obsolete("Don't use this method. The Wrapper Objects are not in the Hash-Lists any more!")]
        public void ReplaceObjectInHashList(CAEXObject obj)
        {
            // Test if obj exists in IDHashList and replace it.
            if (this.IDHashList != null && obj.ID.Exists() && obj.ID.Value != "" && this.IDHashList.ContainsKey(obj.ID.Value))
            {
                this.IDHashList[obj.ID.Value] = obj; 
            }

            if (this.PathHashList != null)
            {
                // Test if obj exists in PathHashList and replace it.
                string key = obj.getFullNodePath(obj.Node);
                if (this.PathHashList.ContainsKey(key))
                {
                    this.PathHashList[key] = obj; 
                }
            }
        }

        /// <summary>
        /// Returns all roleClassLibraries of the caex file
        /// </summary>
        public IEnumerable<RoleClassLibType> RoleClassLibraries()
        {
            foreach (RoleClassLibType item in RoleClassLib)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Set optional attribute 'xsi:noNamespaceSchemaLocation'
        /// </summary>
        public void setSchemaLocation(string schemaLocation)
        {
            XmlAttribute xsiSchemaLocation;

            // Without a namespace the schema goes in noNamespaceSchemaLocation; with one,
            // schemaLocation needs a pair of namespace and location separated by a space.
            if (this.Node.OwnerDocument.DocumentElement.NamespaceURI == string.Empty)
            {
                xsiSchemaLocation = this.Node.OwnerDocument.CreateAttribute(
                    "xsi", "noNamespaceSchemaLocation", "http://www.w3.org/2001/XMLSchema-instance");

                xsiSchemaLocation.Value = schemaLocation;
            }
            else
            {
                xsiSchemaLocation = this.Node.OwnerDocument.CreateAttribute(
                    "xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");

                // For example, namespace "urn:a" and location "caex.xsd" give the value "urn:a
                // caex.xsd".
                xsiSchemaLocation.Value = this.Node.OwnerDocument.DocumentElement.NamespaceURI + " " + schemaLocation;
            }

            // Append replaces an existing attribute with the same name, but the other xsi variant
            // already present stays as it is.
            this.Node.OwnerDocument.DocumentElement.Attributes.Append(xsiSchemaLocation);
        }

        /// <summary>
        /// Returns all systemUnitClassLibraries of the caex file
        /// </summary>
        public IEnumerable<SystemUnitClassLibType> SystemUnitClassLibraries()
        {
            foreach (SystemUnitClassLibType item in SystemUnitClassLib)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Updates the hash lists of CAEX objects fast without any AutomationML Validation
        /// </summary>
        [Obsolete]
        public void UpdateCAEXObjectHashListsFastWithoutValidation()
        {
            this.Tables.UpdateAllTables(false);
        }

        /// <summary>
        /// Updates the hash list of CAEX objects and also validates them. Wrong ID's in the AutomationML 
        /// document can be repaired.
        /// </summary>
        /// <param name="iDAndNameErrorList">List of IDs and names, which do not correspond with AutomationML.</param>
        /// <param name="autoRepair">AutoRepair of the Validation</param>
        [Obsolete]
        public int UpdateCAEXObjectHashListsWithValidation(
            ref Dictionary<string, CAEXBasicObject> iDAndNameErrorList, bool autoRepair)
        {
            // A null list is replaced by a new one, which the ref parameter hands back to the
            // caller.
            if (iDAndNameErrorList == null)
            {
                iDAndNameErrorList = new Dictionary<string, CAEXBasicObject>();
            }

            // The tables are rebuilt before validation, so the report matches the current
            // document.
            this.Tables.UpdateAllTables(false);

            int validationErrorCount = 0;
            var validationResult = this.Tables.ValidateIDsAndNames();
            foreach (ValidationElement validationElement in validationResult)
            {
                validationErrorCount++;
                // Keys are numbered like "[1] text" so that equal messages stay unique; the count
                // restarts at one on each call, so reusing a list that already has those keys
                // makes Dictionary.Add throw.
                iDAndNameErrorList.Add(
                    string.Format("[{0}] {1}", validationErrorCount, validationElement.OldGeneratedValidationText),
                    validationElement.CAEXElement);

                if (autoRepair)
                {
                    if (validationElement.AvailableRepairOptions.HasFlag(RepairTypeEnum.GenerateUniqueIDWhenEmpty)
                        || validationElement.AvailableRepairOptions.HasFlag(RepairTypeEnum.GenerateValidGUID)
                        || validationElement.AvailableRepairOptions.HasFlag(RepairTypeEnum.GenerateUniqueIDForDoubles))
                    {
                        this.Tables.Repair(validationElement, validationElement.AvailableRepairOptions);
                    }
                }
            }

            // The count includes every validation error, whether it was repaired or not.
            return validationErrorCount;
        }

        // Event Handling

        /// <summary>
        /// Signals the event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event data.</param>
        private void OwnerDocumentNodeInserted(object sender, XmlNodeChangedEventArgs e)
        {
            // Handlers are looked up by the new parent node, so only a handler registered on the
            // direct parent of the inserted node fires, not one registered on an ancestor.
            XmlNodeChangedEventHandler callBackHandler = this.RegisteredCaexObjectsForNodeInsertedEvent[e.NewParent] as XmlNodeChangedEventHandler;
            if (callBackHandler != null)
            {
                callBackHandler(this, e);
            }
        }

        /// <summary>
        /// Signals the event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event data.</param>
        private void OwnerDocumentNodeRemoved(object sender, XmlNodeChangedEventArgs e)
        {
            // Handlers are looked up by the old parent, so a registration on the node that was
            // removed, or on any ancestor above its parent, never fires.
            XmlNodeChangedEventHandler callbackHandler = this.RegisteredCaexObjectsForNodeRemovedEvent[e.OldParent] as XmlNodeChangedEventHandler;
            if (callbackHandler != null)
            {
                callbackHandler(this, e);
            }
        }

        /// <summary>
        /// Gets all child attributes.
        /// </summary>
        /// <param name="objWithAttribute">The object with attribute.</param>
        /// <param name="attList">The att list.</param>
        private void getAllChildAttributes(IObjectWithAttributes objWithAttribute, List<AttributeType> attList)
        {
            // iterate attributes of given object
            foreach (AttributeType att in objWithAttribute.getAttributeField())
            {
                // add attribute to the List.
                attList.Add(att);

                // Start it recursively for sub attributes of iterated attributes.
                this.getAllChildAttributes(att, attList);
            }
        }

        /// <summary>
        /// Inserts instance hierarchy node before class lib nodes.
        /// If no class lib then append it to node list;
        /// </summary>
        /// <param name="newInstanceHierarchyNode">The new instance hierarchy node.</param>
        private void InsertInstanceHierarchyNodeInternal(XmlNode newInstanceHierarchyNode)
        {
            // Instance hierarchies go before the first library so that the order of child elements
            // kept here stays intact: references, hierarchies, interface, role, then system unit
            // class libraries.
            if (this.InterfaceClassLib.Exists)
            {
                this.Node.InsertBefore(newInstanceHierarchyNode, this.InterfaceClassLib.First.Node);
            }
            else if (this.RoleClassLib.Exists)
            {
                this.Node.InsertBefore(newInstanceHierarchyNode, this.RoleClassLib.First.Node);
            }
            else if (this.SystemUnitClassLib.Exists)
            {
                this.Node.InsertBefore(newInstanceHierarchyNode, this.SystemUnitClassLib.First.Node);
            }
            else
            {
                this.Node.AppendChild(newInstanceHierarchyNode);
            }
        }

        /// <summary>
        /// Inserts the interface class library internal.
        /// </summary>
        /// <param name="newInterfaceClassLibHierarchyNode">The new interface class library hierarchy node.</param>
        private void InsertInterfaceClassLibInternal(XmlNode newInterfaceClassLibHierarchyNode)
        {
            // Interface class libraries go before role and system unit class libraries, and after
            // any instance hierarchies already present.
            if (this.RoleClassLib.Exists)
            {
                this.Node.InsertBefore(newInterfaceClassLibHierarchyNode, this.RoleClassLib.First.Node);
            }
            else if (this.SystemUnitClassLib.Exists)
            {
                this.Node.InsertBefore(newInterfaceClassLibHierarchyNode, this.SystemUnitClassLib.First.Node);
            }
            else
            {
                this.Node.AppendChild(newInterfaceClassLibHierarchyNode);
            }
        }

        /// <summary>
        /// Inserts instance hierarchy node before class lib nodes
        /// If no class lib then append it to node list;
        /// </summary>
        /// <param name="roleClassLibNode">role class lib node</param>
        private void InsertRoleClassLibInternal(XmlNode roleClassLibNode)
        {
            // Role class libraries go only before system unit class libraries, which keeps them
            // after interface class libraries.
            if (this.SystemUnitClassLib.Exists)
            {
                this.Node.InsertBefore(roleClassLibNode, this.SystemUnitClassLib.First.Node);
            }
            else
            {
                this.Node.AppendChild(roleClassLibNode);
            }
        }

        /// <summary>
        /// Creates the accessors for the attributes and child elements.
        /// </summary>
        private void instantiateMembers()
        {
            this.FileName = new MemberAttribute_FileName(this, CAEX_ClassModel_TypeInfo.binder.Members[CAEX_ClassModel_TypeInfo._altova_mi_altova_CAEXFileType_altova_FileName]);
            this.SchemaVersion = new MemberAttribute_SchemaVersion(this, CAEX_ClassModel_TypeInfo.binder.Members[CAEX_ClassModel_TypeInfo._altova_mi_altova_CAEXFileType_altova_SchemaVersion]);
            this.ExternalReference = new MemberElement_ExternalReference(this, CAEX_ClassModel_TypeInfo.binder.Members[CAEX_ClassModel_TypeInfo._altova_mi_altova_CAEXFileType_altova_ExternalReference]);
            this.InstanceHierarchy = new MemberElement_InstanceHierarchy(this, CAEX_ClassModel_TypeInfo.binder.Members[CAEX_ClassModel_TypeInfo._altova_mi_altova_CAEXFileType_altova_InstanceHierarchy]);
            this.InterfaceClassLib = new MemberElement_InterfaceClassLib(this, CAEX_ClassModel_TypeInfo.binder.Members[CAEX_ClassModel_TypeInfo._altova_mi_altova_CAEXFileType_altova_InterfaceClassLib]);
            this.RoleClassLib = new MemberElement_RoleClassLib(this, CAEX_ClassModel_TypeInfo.binder.Members[CAEX_ClassModel_TypeInfo._altova_mi_altova_CAEXFileType_altova_RoleClassLib]);
            this.SystemUnitClassLib = new MemberElement_SystemUnitClassLib(this, CAEX_ClassModel_TypeInfo.binder.Members[CAEX_ClassModel_TypeInfo._altova_mi_altova_CAEXFileType_altova_SystemUnitClassLib]);
        }

        /// <summary>
        /// Accessor for the attribute 'FileName'
        /// </summary>
        public class MemberAttribute_FileName
        {
            private Altova.TypeInfo.MemberInfo info;
            private Altova.Xml.TypeBase owner;

            public MemberAttribute_FileName(Altova.Xml.TypeBase owner, Altova.TypeInfo.MemberInfo info)
            {
                this.owner = owner;
                this.info = info;
            }

            public Altova.Xml.Meta.Attribute Info
            {
                get { return new Altova.Xml.Meta.Attribute(this.info); }
            }

            public string Value
            {
                get { return Altova.Xml.XmlTreeOperations.CastToString(Altova.Xml.XmlTreeOperations.FindAttribute(this.owner.Node, this.info), this.info); }
                set { Altova.Xml.XmlTreeOperations.SetValue(this.owner.Node, this.info, value); }
            }

            public bool Exists()
            {
                return this.owner.GetAttribute(this.info) != null;
            }

            public void Remove()
            {
                this.owner.RemoveAttribute(this.info);
            }
        }

        /// <summary>
        /// Accessor for the attribute 'SchemaVersion'
        /// </summary>
        public class MemberAttribute_SchemaVersion
        {
            private Altova.TypeInfo.MemberInfo info;
            private Altova.Xml.TypeBase owner;

            public MemberAttribute_SchemaVersion(Altova.Xml.TypeBase owner, Altova.TypeInfo.MemberInfo info)
            {
                this.owner = owner;
                this.info = info;
            }

            public Altova.Xml.Meta.Attribute Info
            {
                get { return new Altova.Xml.Meta.Attribute(this.info); }
            }

            public string Value
            {
                get { return Altova.Xml.XmlTreeOperations.CastToString(Altova.Xml.XmlTreeOperations.FindAttribute(this.owner.Node, this.info), this.info); }
                set { Altova.Xml.XmlTreeOperations.SetValue(this.owner.Node, this.info, value); }
            }

            public bool Exists()
            {
                return this.owner.GetAttribute(this.info) != null;
            }

            public void Remove()
            {
                this.owner.RemoveAttribute(this.info);
            }
        }

        /// <summary>
        /// Accessor for the child elements 'ExternalReference'
        /// </summary>
        public class MemberElement_ExternalReference : IEnumerable
        {
            private Altova.TypeInfo.MemberInfo info;
            private Altova.Xml.TypeBase owner;

            public MemberElement_ExternalReference(Altova.Xml.TypeBase owner, Altova.TypeInfo.MemberInfo info)
            {
                this.owner = owner;
                this.info = info;
            }

            public int Count
            {
                get { return this.owner.CountElement(this.info); }
            }

            public bool Exists
            {
                // Exists counts the elements, so each check walks the children again.
                get { return this.Count > 0; }
            }

            public ExternalReferenceType First
            {
                // Calling First when there are no elements wraps whatever GetElementFirst returns,
                // so check Exists before use.
                get { return new ExternalReferenceType(this.owner.GetElementFirst(this.info)); }
            }

            public Altova.Xml.Meta.Element Info
            {
                get { return new Altova.Xml.Meta.Element(this.info); }
            }

            public ExternalReferenceType Last
            {
                get { return new ExternalReferenceType(this.owner.GetElementLast(this.info)); }
            }

            public ExternalReferenceType this[int i]
            {
                get { return this.At(i); }
            }

            public ExternalReferenceType Append()
            {
                return new ExternalReferenceType(this.owner.CreateElement(this.info));
            }

            public ExternalReferenceType At(int index)
            {
                return new ExternalReferenceType(this.owner.GetElementAt(this.info, index));
            }

            public IEnumerator GetEnumerator()
            {
                return new ExternalReferenceType.Enumerator(Altova.Xml.XmlTreeOperations.GetElements(this.owner.Node, this.info).GetEnumerator());
            }

            public void Remove()
            {
                this.owner.RemoveElement(this.info);
            }

            public void RemoveAt(int index)
            {
                this.owner.RemoveElementAt(this.info, index);
            }
        }

        /// <summary>
        /// Accessor for the child elements 'InstanceHierarchy'
        /// </summary>
        public class MemberElement_InstanceHierarchy : IEnumerable
        {
            private Altova.TypeInfo.MemberInfo info;
            private Altova.Xml.TypeBase owner;

            public MemberElement_InstanceHierarchy(Altova.Xml.TypeBase owner, Altova.TypeInfo.MemberInfo info)
            {
                this.owner = owner;
                this.info = info;
            }

            public int Count
            {
                get { return this.owner.CountElement(this.info); }
            }

            public bool Exists
            {
                get { return this.Count > 0; }
            }

            public InstanceHierarchyType First
            {
                get { return new InstanceHierarchyType(this.owner.GetElementFirst(this.info)); }
            }

            public Altova.Xml.Meta.Element Info
            {
                get { return new Altova.Xml.Meta.Element(this.info); }
            }

            public InstanceHierarchyType Last
            {
                get { return new InstanceHierarchyType(this.owner.GetElementLast(this.info)); }
            }

            public InstanceHierarchyType this[int i]
            {
                get { return this.At(i); }
            }

            public InstanceHierarchyType Append()
            {
                return new InstanceHierarchyType(this.owner.CreateElement(this.info));
            }

            public InstanceHierarchyType At(int index)
            {
                return new InstanceHierarchyType(this.owner.GetElementAt(this.info, index));
            }

            public IEnumerator GetEnumerator()
            {
                return new InstanceHierarchyType.Enumerator(Altova.Xml.XmlTreeOperations.GetElements(this.owner.Node, this.info).GetEnumerator());
            }

            public void Remove()
            {
                this.owner.RemoveElement(this.info);
            }

            public void RemoveAt(int index)
            {
                this.owner.RemoveElementAt(this.info, index);
            }
        }

        /// <summary>
        /// Accessor for the child elements 'InterfaceClassLib'
        /// </summary>
        public class MemberElement_InterfaceClassLib : IEnumerable
        {
            private Altova.TypeInfo.MemberInfo info;
            private Altova.Xml.TypeBase owner;

            public MemberElement_InterfaceClassLib(Altova.Xml.TypeBase owner, Altova.TypeInfo.MemberInfo info)
            {
                this.owner = owner;
                this.info = info;
            }

            public int Count
            {
                get { return this.owner.CountElement(this.info); }
            }

            public bool Exists
            {
                get { return this.Count > 0; }
            }

            public InterfaceClassLibType First
            {
                get { return new InterfaceClassLibType(this.owner.GetElementFirst(this.info)); }
            }

            public Altova.Xml.Meta.Element Info
            {
                get { return new Altova.Xml.Meta.Element(this.info); }
            }

            public InterfaceClassLibType Last
            {
                get { return new InterfaceClassLibType(this.owner.GetElementLast(this.info)); }
            }

            public InterfaceClassLibType this[int i]
            {
                get { return this.At(i); }
            }

            public InterfaceClassLibType Append()
            {
                return new InterfaceClassLibType(this.owner.CreateElement(this.info));
            }

            public InterfaceClassLibType At(int index)
            {
                return new InterfaceClassLibType(this.owner.GetElementAt(this.info, index));
            }

            public IEnumerator GetEnumerator()
            {
                return new InterfaceClassLibType.Enumerator(Altova.Xml.XmlTreeOperations.GetElements(this.owner.Node, this.info).GetEnumerator());
            }

            public void Remove()
            {
                this.owner.RemoveElement(this.info);
            }

            public void RemoveAt(int index)
            {
                this.owner.RemoveElementAt(this.info, index);
            }
        }

        /// <summary>
        /// Accessor for the child elements 'RoleClassLib'
        /// </summary>
        public class MemberElement_RoleClassLib : IEnumerable
        {
            private Altova.TypeInfo.MemberInfo info;
            private Altova.Xml.TypeBase owner;

            public MemberElement_RoleClassLib(Altova.Xml.TypeBase owner, Altova.TypeInfo.MemberInfo info)
            {
                this.owner = owner;
                this.info = info;
            }

            public int Count
            {
                get { return this.owner.CountElement(this.info); }
            }

            public bool Exists
            {
                get { return this.Count > 0; }
            }

            public RoleClassLibType First
            {
                get { return new RoleClassLibType(this.owner.GetElementFirst(this.info)); }
            }

            public Altova.Xml.Meta.Element Info
            {
                get { return new Altova.Xml.Meta.Element(this.info); }
            }

            public RoleClassLibType Last
            {
                get { return new RoleClassLibType(this.owner.GetElementLast(this.info)); }
            }

            public RoleClassLibType this[int i]
            {
                get { return this.At(i); }
            }

            public RoleClassLibType Append()
            {
                return new RoleClassLibType(this.owner.CreateElement(this.info));
            }

            public RoleClassLibType At(int index)
            {
                return new RoleClassLibType(this.owner.GetElementAt(this.info, index));
            }

            public IEnumerator GetEnumerator()
            {
                return new RoleClassLibType.Enumerator(Altova.Xml.XmlTreeOperations.GetElements(this.owner.Node, this.info).GetEnumerator());
            }

            public void Remove()
            {
                this.owner.RemoveElement(this.info);
            }

            public void RemoveAt(int index)
            {
                this.owner.RemoveElementAt(this.info, index);
            }
        }

        /// <summary>
        /// Accessor for the child elements 'SystemUnitClassLib'
        /// </summary>
        public class MemberElement_SystemUnitClassLib : IEnumerable
        {
            private Altova.TypeInfo.MemberInfo info;
            private Altova.Xml.TypeBase owner;

            public MemberElement_SystemUnitClassLib(Altova.Xml.TypeBase owner, Altova.TypeInfo.MemberInfo info)
            {
                this.owner = owner;
                this.info = info;
            }

            public int Count
            {
                get { return this.owner.CountElement(this.info); }
            }

            public bool Exists
            {
                get { return this.Count > 0; }
            }

            public SystemUnitClassLibType First
            {
                get { return new SystemUnitClassLibType(this.owner.GetElementFirst(this.info)); }
            }

            public Altova.Xml.Meta.Element Info
            {
                get { return new Altova.Xml.Meta.Element(this.info); }
            }

            public SystemUnitClassLibType Last
            {
                get { return new SystemUnitClassLibType(this.owner.GetElementLast(this.info)); }
            }

            public SystemUnitClassLibType this[int i]
            {
                get { return this.At(i); }
            }

            public SystemUnitClassLibType Append()
            {
                return new SystemUnitClassLibType(this.owner.CreateElement(this.info));
            }

            public SystemUnitClassLibType At(int index)
            {
                return new SystemUnitClassLibType(this.owner.GetElementAt(this.info, index));
            }

            public IEnumerator GetEnumerator()
            {
                return new SystemUnitClassLibType.Enumerator(Altova.Xml.XmlTreeOperations.GetElements(this.owner.Node, this.info).GetEnumerator());
            }

            public void Remove()
            {
                this.owner.RemoveElement(this.info);
            }

            public void RemoveAt(int index)
            {
                this.owner.RemoveElementAt(this.info, index);
            }
        }

        /// <summary>
        /// Enumerator that wraps the underlying nodes as CAEXFileType objects.
        /// </summary>
        internal class Enumerator : EnumeratorBase
        {
            public Enumerator(IEnumerator inner) : base(inner)
            {
            }

            public override object Current
            {
                // Each access to Current creates a new wrapper, so two reads give different
                // objects for the same node.
                get { return new CAEXFileType((XmlNode)InnerCurrent); }
            }
        }
    }
}
