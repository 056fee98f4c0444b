using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Schema;
using CAEX_ClassModel.XmlExtension;

namespace CAEX_ClassModel.Validation
{
    /// <summary>
    /// The tables of one CAEX document: every element is filed under its ID, its CAEX path, the
    /// values of its reference attributes, its alias and its RefURI value. The tables are built on
    /// first use and kept up to date by <see cref="AddCAEXObject"/>,
    /// <see cref="UpdateCAEXObjectRegistration"/> and <see cref="Repair"/>.
    /// </summary>
    public partial class CAEXTables
    {
        #region Keys

        // Elements with an empty Name, an empty ID or an empty reference are filed under these keys.
        private const string NONAMEKEY = "#CAEXNoName#";
        private const string NOIDKEY = "#CAEXNoID#";
        private const string NOREFKEY = "#CAEXNoRef#";

        private const string NOAMLVERSIONKEY = "NoAutomationMLVersion";
        private const string INVALIDAMLVERSIONKEY = "InvalidAutomationMLVersion";
        private const string NOSCHEMAKEY = "NoSchemaVersion";
        private const string INVALIDSCHEMAKEY = "InvalidSchemaVersion";
        private const string NOSCHEMALOCKEY = "NoSchemaLocation";
        private const string NOTFOUNDSCHEMALOCKEY = "SchemaLocationNotFound";
        private const string INVALIDSCHEMALOCKEY = "InvalidSchemaLocation";
        private const string NOWRITERHEADERKEY = "NoWriterHeader";

        /// <summary>
        /// Elements that are found by their CAEX path: instances, libraries and classes.
        /// </summary>
        private static readonly string[] PathElements = { "InstanceHierarchy", "InternalElement", "InterfaceClassLib", "RoleClassLib", "SystemUnitClassLib", "InterfaceClass", "RoleClass", "SystemUnitClass" };

        /// <summary>
        /// Other elements that need a Name.
        /// </summary>
        private static readonly string[] NamedElements = { "ExternalInterface", "InternalLink", "Attribute" };

        private static readonly string[] PathReferenceAttributes = { "RefBaseClassPath", "RefBaseSystemUnitPath", "RefBaseRoleClassPath", "RefRoleClassPath" };

        private static readonly string[] RequiredReferenceAttributes = { "RefPartnerSideA", "RefPartnerSideB", "RefBaseRoleClassPath", "RefRoleClassPath" };

        #endregion

        private readonly CAEXDocument document;
        private bool tablesBuilt;
        private Task updateTask;

        private readonly CAEXTable<XmlElement> idTable = new CAEXTable<XmlElement> { IsIdTable = true };
        private readonly CAEXTable<XmlElement> pathTable = new CAEXTable<XmlElement> { IsPathTable = true };
        private readonly CAEXTable<XmlElement> attributeHolderTable = new CAEXTable<XmlElement>();
        private readonly CAEXTable<XmlElement> externalReferenceTable = new CAEXTable<XmlElement>();
        private readonly CAEXTable<XmlElement> metaDataTable = new CAEXTable<XmlElement>();
        private readonly CAEXTable<XmlElement> refUriTable = new CAEXTable<XmlElement>();
        private readonly CAEXTable<ReferenceElement> idReferenceTable = new CAEXTable<ReferenceElement>();
        private readonly CAEXPathReferenceTable pathReferenceTable = new CAEXPathReferenceTable();
        private readonly CAEXTable<ReferenceElement> aliasReferenceTable = new CAEXTable<ReferenceElement>();

        /// <summary>
        /// Creates the (still empty) tables of the document; they are filled on first use.
        /// </summary>
        internal CAEXTables(CAEXDocument document)
        {
            this.document = document;
            AttributeTableWithXmlElements = new CAEXTable<XmlElement>();
        }

        #region Tables

        /// <summary>
        /// ID -> elements with this ID (keys are normalized GUIDs).
        /// </summary>
        public CAEXTable<XmlElement> IDTable
        {
            get { return IDTableWithXmlElements; }
        }

        /// <summary>
        /// CAEX path -> instance hierarchies, internal elements, libraries and classes with this path.
        /// </summary>
        public CAEXTable<XmlElement> PathTable
        {
            get { return PathTableWithXmlElements; }
        }

        /// <summary>
        /// RefURI value -> Attribute elements of data type xs:anyURI holding it.
        /// </summary>
        public CAEXTable<XmlElement> AttributesWithRefUriTable
        {
            get { return Ready(refUriTable); }
        }

        internal CAEXTable<XmlElement> IDTableWithXmlElements
        {
            get { return Ready(idTable); }
        }

        internal CAEXTable<XmlElement> PathTableWithXmlElements
        {
            get { return Ready(pathTable); }
        }

        /// <summary>
        /// Path -> elements that have Attribute children.
        /// </summary>
        internal CAEXTable<XmlElement> TableWithXmlElementsWithAttributes
        {
            get { return Ready(attributeHolderTable); }
        }

        /// <summary>
        /// Attribute path -> attributes reported as doubles by the last attribute validation.
        /// </summary>
        internal CAEXTable<XmlElement> AttributeTableWithXmlElements { get; private set; }

        /// <summary>
        /// Alias -> ExternalReference elements.
        /// </summary>
        internal CAEXTable<XmlElement> ExternalReferenceTable
        {
            get { return Ready(externalReferenceTable); }
        }

        /// <summary>
        /// "AutomationMLVersion", "SchemaVersion", "xsi:noNamespaceSchemaLocation" -> the CAEXFile
        /// element or its AdditionalInformation elements carrying that attribute.
        /// </summary>
        internal CAEXTable<XmlElement> MetaDataTable
        {
            get { return Ready(metaDataTable); }
        }

        /// <summary>
        /// Referenced ID -> InternalLink sides, mirror references and name mappings.
        /// </summary>
        internal CAEXTable<ReferenceElement> IDReferenceTable
        {
            get { return Ready(idReferenceTable); }
        }

        /// <summary>
        /// Referenced class path -> reference attributes holding it.
        /// </summary>
        internal CAEXPathReferenceTable PathReferenceTable
        {
            get { return Ready(pathReferenceTable); }
        }

        /// <summary>
        /// Alias -> reference attributes of the form alias@path.
        /// </summary>
        internal CAEXTable<ReferenceElement> AliasReferenceTable
        {
            get { return Ready(aliasReferenceTable); }
        }

        /// <summary>
        /// ID -> wrapper of the first element with this ID.
        /// </summary>
        [Obsolete]
        public Dictionary<string, CAEXObject> IDHashList
        {
            get { return HashList(IDTable); }
        }

        /// <summary>
        /// Path -> wrapper of the first element with this path.
        /// </summary>
        [Obsolete]
        public Dictionary<string, CAEXObject> PathHashList
        {
            get { return HashList(PathTable); }
        }

        public int NumberOfAllObjects
        {
            get { return CAEXFileNode.SelectNodes(".//*[@Name]").Count; }
        }

        public int NumberOfAttributes
        {
            get { return CAEXFileNode.GetElementsByTagName("Attribute").Count; }
        }

        public int NumberOfInterfaceClasses
        {
            get { return CAEXFileNode.GetElementsByTagName("InterfaceClass").Count; }
        }

        public int NumberOfInterfaceInstances
        {
            get { return CAEXFileNode.GetElementsByTagName("ExternalInterface").Count; }
        }

        public int NumberOfInternalElements
        {
            get { return CAEXFileNode.GetElementsByTagName("InternalElement").Count; }
        }

        public int NumberOfLinks
        {
            get { return CAEXFileNode.GetElementsByTagName("InternalLink").Count; }
        }

        public int NumberOfRoleClasses
        {
            get { return CAEXFileNode.GetElementsByTagName("RoleClass").Count; }
        }

        public int NumberOfSystemUnitClasses
        {
            get { return CAEXFileNode.GetElementsByTagName("SystemUnitClass").Count; }
        }

        private XmlElement CAEXFileNode
        {
            get { return (XmlElement)document.CAEXFile.Node; }
        }

        #endregion

        #region Update

        /// <summary>
        /// Rebuilds all tables from the document.
        /// </summary>
        /// <param name="inBackground">if true, the tables are built by a task; every table access waits for it</param>
        public void UpdateAllTables(bool inBackground)
        {
            waitOnUpdate();
            tablesBuilt = true;
            if (inBackground)
                updateTask = Task.Run(new Action(FillTables));
            else
                FillTables();
        }

        /// <summary>
        /// Files the object and all its descendants in the tables.
        /// </summary>
        /// <param name="caexObject">a new or imported object</param>
        /// <param name="moveExisting">if true, an element already filed under another key is moved to its new key</param>
        public void AddCAEXObject(CAEXBasicObject caexObject, bool moveExisting)
        {
            UpdateCAEXObjectRegistration(caexObject, true, moveExisting);
        }

        /// <summary>
        /// Files the object again after its ID, Name, references or value changed.
        /// </summary>
        /// <param name="caexObject">the changed object</param>
        /// <param name="withDescendants">also file the descendants again (needed after a rename)</param>
        /// <param name="moveExisting">if true, an element is removed from the key it was filed under before</param>
        public void UpdateCAEXObjectRegistration(CAEXBasicObject caexObject, bool withDescendants, bool moveExisting = true)
        {
            waitOnUpdate();
            if (!tablesBuilt)
            {
                // the first build files everything, this object included
                UpdateAllTables(false);
                return;
            }
            Register((XmlElement)caexObject.Node, withDescendants, moveExisting);
            FillMetaDataTable();
        }

        /// <summary>
        /// Files the external reference under its alias again. With <paramref name="updateAliasReferences"/>
        /// a changed alias is also written into all references that used the old one.
        /// </summary>
        public void UpdateExternalReferenceAttributes(ExternalReferenceType externalReference, bool updateAliasReferences)
        {
            XmlElement element = (XmlElement)externalReference.Node;
            string alias = KeyOrDefault(element.GetAttributeValue("Alias"), NONAMEKEY);
            string oldAlias = ExternalReferenceTable.ChangeRegistration(element, alias);

            ElementCollection<ReferenceElement> references;
            if (updateAliasReferences && oldAlias != string.Empty && oldAlias != alias && alias != NONAMEKEY
                && AliasReferenceTable.TryGetValue(oldAlias, out references))
            {
                foreach (ReferenceElement reference in references.ToList())
                {
                    reference.Element.SetAttribute(reference.ReferenceAttributeName, alias + reference.ReferenceValue.Substring(oldAlias.Length));
                    RegisterReference(reference, true);
                }
            }
        }

        /// <summary>
        /// Waits until a table update that runs in the background has finished.
        /// </summary>
        private void waitOnUpdate()
        {
            Task task = updateTask;
            if (task != null)
            {
                updateTask = null;
                task.Wait();
            }
        }

        private T Ready<T>(T table)
        {
            waitOnUpdate();
            if (!tablesBuilt)
                UpdateAllTables(false);
            return table;
        }

        private void FillTables()
        {
            idTable.Clear();
            pathTable.Clear();
            attributeHolderTable.Clear();
            externalReferenceTable.Clear();
            refUriTable.Clear();
            idReferenceTable.Clear();
            pathReferenceTable.Clear();
            aliasReferenceTable.Clear();
            Register(CAEXFileNode, true, false);
            FillMetaDataTable();
        }

        private void FillMetaDataTable()
        {
            metaDataTable.Clear();
            foreach (XmlElement element in new[] { CAEXFileNode }.Concat(CAEXFileNode.ChildElements("AdditionalInformation")))
                foreach (string key in new[] { "AutomationMLVersion", "SchemaVersion", "xsi:noNamespaceSchemaLocation" })
                    if (element.HasAttribute(key))
                        metaDataTable.AddElement(element, key);
        }

        /// <summary>
        /// Files the element (and its descendants) under its current keys.
        /// </summary>
        private void Register(XmlElement element, bool withDescendants, bool move)
        {
            string tag = element.Name;
            string id = element.GetAttributeValue("ID");
            Enter(idTable, element, id == string.Empty || (id == null && tag == "InternalElement") ? NOIDKEY : id, move);

            bool isPathElement = PathElements.Contains(tag);
            string path = null;
            if ((isPathElement || NamedElements.Contains(tag)) && string.IsNullOrEmpty(element.GetAttributeValue("Name")))
                path = NONAMEKEY;
            else if (isPathElement)
                path = element.CAEXPath();
            Enter(pathTable, element, path, move);

            Enter(attributeHolderTable, element, element.ChildElements("Attribute").Any() ? KeyOrDefault(element.CAEXPath(), NONAMEKEY) : null, move);
            Enter(externalReferenceTable, element, tag == "ExternalReference" ? KeyOrDefault(element.GetAttributeValue("Alias"), NONAMEKEY) : null, move);

            string refUri = null;
            if (tag == "Attribute" && element.GetAttributeValue("AttributeDataType") == "xs:anyURI")
                refUri = element.ChildElements("Value").Select(v => v.InnerText).FirstOrDefault();
            Enter(refUriTable, element, refUri, move);

            foreach (string attribute in ReferenceAttributes(element))
                RegisterReference(new ReferenceElement(element, attribute), move);

            if (withDescendants)
                foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>().ToList())
                    Register(child, true, move);
        }

        /// <summary>
        /// The reference attributes of the element; required ones are given even when missing.
        /// </summary>
        private static IEnumerable<string> ReferenceAttributes(XmlElement element)
        {
            IEnumerable<string> attributes;
            if (element.IsInternalLink())
                attributes = new[] { "RefPartnerSideA", "RefPartnerSideB" };
            else if (element.IsAttributeNameMapping())
                attributes = new[] { "SystemUnitAttributeName" };
            else if (element.Name == "InterfaceNameMapping")
                attributes = new[] { "SystemUnitInterfaceName" };
            else
                attributes = PathReferenceAttributes;

            foreach (string attribute in attributes)
                if (element.HasAttribute(attribute) || (RequiredReferenceAttributes.Contains(attribute) && (element.IsInternalLink()
                    || (attribute == "RefRoleClassPath" && element.Name == "SupportedRoleClass") || (attribute == "RefBaseRoleClassPath" && element.Name == "RoleRequirements"))))
                    yield return attribute;
        }

        /// <summary>
        /// Files a reference in the ID, path or alias reference table, by the form of its value.
        /// </summary>
        private void RegisterReference(ReferenceElement reference, bool move)
        {
            string value = reference.ReferenceValue;
            string attribute = reference.ReferenceAttributeName;
            bool isIDReference = reference.Element.IsInternalLink() || attribute.StartsWith("SystemUnit");
            string idKey = null, pathKey = null, aliasKey = null;

            if (string.IsNullOrEmpty(value))
            {
                if (isIDReference)
                    idKey = NOREFKEY;
                else
                    pathKey = NOREFKEY;
            }
            else if (attribute.StartsWith("SystemUnit"))
            {
                // a name mapping names an attribute or interface of the element owning the MappingObject
                XmlElement owner = reference.Element.ParentNode == null ? null : reference.Element.ParentNode.ParentNode as XmlElement;
                idKey = owner == null ? null : owner.GetAttributeValue("ID");
            }
            else if (isIDReference)
                idKey = value.Split(':')[0];
            else if (Alias(value) != null)
                aliasKey = Alias(value);
            else if (value.IsGUID())
                idKey = value; // a mirror refers to its master by ID
            else
                pathKey = value;

            Enter(idReferenceTable, reference, idKey, move);
            Enter(pathReferenceTable, reference, pathKey, move);
            Enter(aliasReferenceTable, reference, aliasKey, move);
        }

        /// <summary>
        /// The alias of a reference "alias@path", or null.
        /// </summary>
        private static string Alias(string value)
        {
            int at = value.IndexOf('@');
            int slash = value.IndexOf('/');
            return at > 0 && !value.StartsWith("[") && (slash == -1 || slash > at) ? value.Substring(0, at) : null;
        }

        private static void Enter<T>(CAEXTable<T> table, T item, string key, bool move)
        {
            if (!move)
                table.AddElement(item, key);
            else if (!string.IsNullOrEmpty(key))
                table.ChangeRegistration(item, key);
            else
            {
                var old = table.FirstOrDefault(pair => pair.Value.Contains(item));
                if (old.Value != null)
                    table.RemoveElement(item, old.Key);
            }
        }

        private static string KeyOrDefault(string key, string defaultKey)
        {
            return string.IsNullOrEmpty(key) ? defaultKey : key;
        }

        private static Dictionary<string, CAEXObject> HashList(CAEXTable<XmlElement> table)
        {
            return table.Where(pair => pair.Value.Count > 0).ToDictionary(pair => pair.Key, pair => pair.Value[0].CreateCAEXWrapper() as CAEXObject);
        }

        #endregion

        #region Validation

        /// <summary>
        /// ID issues and name issues (empty names, doubled class paths and attribute names).
        /// </summary>
        public IEnumerable<ValidationElement> ValidateIDsAndNames()
        {
            // taken as a list, so callers may repair while they go through it
            return GetIDValidationIssues().Concat(GetPathValidationIssues()).ToList();
        }

        public IEnumerable<ValidationElement> GetIDValidationIssues()
        {
            return ValidateID();
        }

        public IEnumerable<ValidationElement> GetPathValidationIssues()
        {
            return ValidateClassPath();
        }

        public IEnumerable<ValidationElement> GetIDReferenceValidationIssues()
        {
            return ValidateIDReference();
        }

        public IEnumerable<ValidationElement> GetPathReferenceValidationIssues()
        {
            return ValidatePathReference();
        }

        /// <summary>
        /// Null when an AdditionalInformation element of the CAEXFile holds a WriterHeader.
        /// </summary>
        private ValidationElement GetWriterHeaderValidationIssues()
        {
            if (CAEXFileNode.ChildElements("AdditionalInformation").Any(a => a.ChildElements("WriterHeader").Any()))
                return null;
            return new ValidationElement(CAEXFileNode, new ValidationKey(NOWRITERHEADERKEY, ValidationTypeEnum.AutomationMLMetaDataValidation))
            { AvailableRepairOptions = RepairTypeEnum.CreateWriterHeader };
        }

        /// <summary>
        /// Validates the document against the embedded CAEX schema; one issue per schema error.
        /// </summary>
        private IEnumerable<ValidationElement> GetCAEXSchemaValidationIssues()
        {
            XmlSchemaSet schemas = new XmlSchemaSet();
            using (Stream stream = CAEXFileType.SchemaFileStream())
                schemas.Add(null, XmlReader.Create(stream));

            List<ValidationElement> issues = new List<ValidationElement>();
            XmlDocument xmlDocument = CAEXFileNode.OwnerDocument;
            XmlSchemaSet documentSchemas = xmlDocument.Schemas;
            xmlDocument.Schemas = schemas;
            try
            {
                xmlDocument.Validate((sender, e) =>
                {
                    // the node in error is the source of the exception
                    object source = e.Exception is XmlSchemaValidationException ? ((XmlSchemaValidationException)e.Exception).SourceObject : null;
                    XmlElement element = source as XmlElement ?? (source is XmlAttribute ? ((XmlAttribute)source).OwnerElement : CAEXFileNode);
                    issues.Add(new ValidationElement(element, new ValidationKey(e.Message, ValidationTypeEnum.AutomationMLMetaDataValidation)));
                });
            }
            finally
            {
                xmlDocument.Schemas = documentSchemas;
            }
            return issues;
        }

        /// <summary>
        /// Checks the name mappings of the elements that use the role class with this path.
        /// </summary>
        private IEnumerable<ValidationElement> ValidateMappings(string path)
        {
            ElementCollection<XmlElement> roleClasses;
            if (path == NOREFKEY || !PathTable.TryGetValue(path, out roleClasses) || !roleClasses[0].IsRoleClass())
                yield break;

            foreach (ReferenceElement reference in PathReferenceTable[path].ToList())
            {
                XmlElement owner = reference.Element.ParentNode as XmlElement;
                // with several supported roles the mapping may belong to any of them
                if (owner == null || (reference.ReferenceAttributeName != "RefBaseRoleClassPath" && reference.ReferenceAttributeName != "RefRoleClassPath")
                    || owner.ChildElements("SupportedRoleClass").Count() > 1)
                    continue;

                foreach (XmlElement mapping in owner.ChildElements("MappingObject"))
                {
                    foreach (XmlElement nameMapping in mapping.ChildElements("AttributeNameMapping"))
                        if (!HasNamedChild(roleClasses[0], "Attribute", nameMapping.GetAttributeValue("RoleAttributeName")))
                            yield return new ValidationElement(nameMapping, new ValidationKey(path, ValidationTypeEnum.RoleAttributeReferenceValidation)) { ValidatedAttribute = "RoleAttributeName" };

                    foreach (XmlElement nameMapping in mapping.ChildElements("InterfaceNameMapping"))
                        if (!HasNamedChild(roleClasses[0], "ExternalInterface", nameMapping.GetAttributeValue("RoleInterfaceName")))
                            yield return new ValidationElement(nameMapping, new ValidationKey(path, ValidationTypeEnum.RoleInterfaceReferenceValidation)) { ValidatedAttribute = "RoleInterfaceName" };
                }
            }
        }

        private bool ValidateSystemUnitClassAttributeName(ReferenceElement reference, XmlElement identElement, string attributeName)
        {
            return HasNamedChild(identElement, "Attribute", attributeName);
        }

        /// <summary>
        /// True if the element (or a base class) has the interface; an InternalLink side is
        /// written "ID:InterfaceName".
        /// </summary>
        private bool ValidateSystemUnitClassInterfaceName(ReferenceElement reference, XmlElement identElement, string interfaceName)
        {
            if (reference.Element.IsInternalLink())
                interfaceName = interfaceName.Substring(interfaceName.IndexOf(':') + 1);
            return HasNamedChild(identElement, "ExternalInterface", interfaceName);
        }

        /// <summary>
        /// True if the element or one of its base classes has a child of that kind with that name.
        /// </summary>
        private bool HasNamedChild(XmlElement element, string childName, string name)
        {
            for (HashSet<XmlElement> visited = new HashSet<XmlElement>(); element != null && visited.Add(element); element = BaseClass(element))
                if (element.ChildElements(childName).Any(c => c.GetAttributeValue("Name") == name))
                    return true;
            return false;
        }

        private XmlElement BaseClass(XmlElement element)
        {
            string path = element.GetAttributeValue(element.Name == "InternalElement" ? "RefBaseSystemUnitPath" : "RefBaseClassPath");
            ElementCollection<XmlElement> elements;
            return !string.IsNullOrEmpty(path) && PathTableWithXmlElements.TryGetValue(path, out elements) ? elements[0] : null;
        }

        /// <summary>
        /// True if an empty InternalLink side can be set to an interface next to the link.
        /// </summary>
        private bool ParentHasInterface(ReferenceElement reference)
        {
            return InterfaceCandidates(reference.Element).Any();
        }

        /// <summary>
        /// "ID:Name" of the interfaces of the link's parent and of its child elements, without the
        /// ones the link already uses.
        /// </summary>
        private static IEnumerable<string> InterfaceCandidates(XmlElement link)
        {
            XmlElement parent = link.ParentNode as XmlElement;
            if (parent == null)
                return Enumerable.Empty<string>();
            return new[] { parent }.Concat(parent.ChildElements("InternalElement"))
                .Where(owner => !string.IsNullOrEmpty(owner.GetAttributeValue("ID")))
                .SelectMany(owner => owner.ChildElements("ExternalInterface").Select(i => owner.GetAttribute("ID") + ":" + i.GetAttribute("Name")))
                .Where(side => side != link.GetAttribute("RefPartnerSideA") && side != link.GetAttribute("RefPartnerSideB"));
        }

        private bool AttributeIsRequired(string attributeName)
        {
            return RequiredReferenceAttributes.Contains(attributeName);
        }

        /// <summary>
        /// The first class of that kind in a library of that kind whose Name is the last part of the path.
        /// </summary>
        private XmlElement FindClass(string libTag, string classTag, string path)
        {
            string name = path.Split('/').Last().Trim('[', ']');
            return CAEXFileNode.ChildElements(libTag).SelectMany(lib => lib.GetElementsByTagName(classTag).OfType<XmlElement>())
                .FirstOrDefault(c => c.GetAttributeValue("Name") == name);
        }

        /// <summary>
        /// Resolves a relative path against the folder of the CAEX file; file URIs give their local path.
        /// </summary>
        private static string NormalizeFilePath(string path, XmlElement caexFileNode)
        {
            Uri uri;
            if (Uri.TryCreate(path, UriKind.Absolute, out uri) && uri.IsFile)
                return uri.LocalPath;
            path = Uri.UnescapeDataString(path).Replace('\\', Path.DirectorySeparatorChar);
            if (Path.IsPathRooted(path))
                return path;
            string documentPath = CAEXFileType.GetFileNamePath(caexFileNode);
            string folder = string.IsNullOrEmpty(documentPath) ? Directory.GetCurrentDirectory() : Path.GetDirectoryName(documentPath);
            return Path.GetFullPath(Path.Combine(folder, path));
        }

        #endregion

        #region Repair

        /// <summary>
        /// Applies the given repairs to the element of the validation issue and files it again.
        /// Of doubled IDs and names the first one is kept.
        /// </summary>
        /// <param name="validationElement">the issue</param>
        /// <param name="repairType">the repairs to apply, normally its <see cref="ValidationElement.AvailableRepairOptions"/></param>
        public void Repair(ValidationElement validationElement, RepairTypeEnum repairType)
        {
            XmlElement element = validationElement.Element;
            string attribute = validationElement.ValidatedAttribute ?? "Name";

            if (repairType.HasFlag(RepairTypeEnum.GenerateUniqueIDWhenEmpty) || repairType.HasFlag(RepairTypeEnum.GenerateValidGUID)
                || (repairType.HasFlag(RepairTypeEnum.GenerateUniqueIDForDoubles) && !IsFirstWithID(element)))
                element.SetAttribute("ID", Guid.NewGuid().ToString());

            if (repairType.HasFlag(RepairTypeEnum.GenerateNameWhenEmpty) || repairType.HasFlag(RepairTypeEnum.GenerateUniqueNameForDoubles)
                || ((repairType.HasFlag(RepairTypeEnum.GenerateUniqueNameForDoubleClasses) || repairType.HasFlag(RepairTypeEnum.RenameClassPathForDoubles))
                    && element.ParentNode.ChildNodes.OfType<XmlElement>().First(e => e.Name == element.Name && e.GetAttribute(attribute) == element.GetAttribute(attribute)) != element))
                element.SetAttribute(attribute, UniqueValue(element, attribute));

            if ((repairType.HasFlag(RepairTypeEnum.RemoveEmptyReference) || repairType.HasFlag(RepairTypeEnum.RemoveUnresolvedIDReference)
                || repairType.HasFlag(RepairTypeEnum.RemoveUnresolvedPathReference)) && element.ParentNode != null)
            {
                // without a required reference the element itself is invalid
                if (AttributeIsRequired(attribute))
                    element.ParentNode.RemoveChild(element);
                else
                    element.RemoveAttribute(attribute);
                UpdateAllTables(false);
                return;
            }

            if (repairType.HasFlag(RepairTypeEnum.RemoveAlias))
                element.SetAttribute(attribute, element.GetAttribute(attribute).Substring(element.GetAttribute(attribute).IndexOf('@') + 1));
            if (repairType.HasFlag(RepairTypeEnum.TryFindClassReference) && validationElement.RepairWith != null)
                element.SetAttribute(attribute, validationElement.RepairWith.CAEXPath());
            if (repairType.HasFlag(RepairTypeEnum.TryFindInterfaceInInternalLink) && InterfaceCandidates(element).Any())
                element.SetAttribute(attribute, InterfaceCandidates(element).First());

            if (repairType.HasFlag(RepairTypeEnum.CreateAutomationMLVersion))
                (element.Name == "AdditionalInformation" ? element : NewAdditionalInformation()).SetAttribute("AutomationMLVersion", CAEXDocument.AutomationMLVersion);
            if (repairType.HasFlag(RepairTypeEnum.CreateWriterHeader))
            {
                XmlElement writerHeader = (XmlElement)NewAdditionalInformation().AppendChild(CAEXFileNode.OwnerDocument.CreateElement("WriterHeader"));
                System.Reflection.AssemblyName writer = typeof(CAEXTables).Assembly.GetName();
                foreach (var item in new[] { Tuple.Create("WriterName", writer.Name), Tuple.Create("WriterVersion", writer.Version.ToString()),
                    Tuple.Create("LastWritingDateTime", XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local)) })
                    writerHeader.AppendChild(CAEXFileNode.OwnerDocument.CreateElement(item.Item1)).InnerText = item.Item2;
            }
            if (repairType.HasFlag(RepairTypeEnum.SetSchemaVersion))
                CAEXFileNode.SetAttribute("SchemaVersion", CAEXDocument.SchemaVersion);
            if (repairType.HasFlag(RepairTypeEnum.AddSchemaLocation))
                document.CAEXFile.CaexSchemaLocation = CAEXDocument.SchemaFileName;
            if (repairType.HasFlag(RepairTypeEnum.LoadExternalReference))
                LoadExternalReference(validationElement.Key.Key);

            if (element != CAEXFileNode)
                Register(element, true, true);
            FillMetaDataTable();
        }

        private bool IsFirstWithID(XmlElement element)
        {
            ElementCollection<XmlElement> elements;
            return !IDTableWithXmlElements.TryGetValue(element.GetAttribute("ID"), out elements) || elements[0] == element;
        }

        /// <summary>
        /// The value (or the element name, when empty) with the first number suffix that no sibling
        /// of the same kind uses.
        /// </summary>
        private static string UniqueValue(XmlElement element, string attribute)
        {
            string text = KeyOrDefault(element.GetAttribute(attribute), element.Name);
            var used = new HashSet<string>(element.ParentNode.ChildNodes.OfType<XmlElement>().Where(e => e.Name == element.Name).Select(e => e.GetAttribute(attribute)));
            int i = 1;
            while (used.Contains(text + "_" + i))
                i++;
            return text + "_" + i;
        }

        /// <summary>
        /// A new AdditionalInformation element of the CAEXFile, behind the other header elements.
        /// </summary>
        private XmlElement NewAdditionalInformation()
        {
            XmlElement information = CAEXFileNode.OwnerDocument.CreateElement("AdditionalInformation");
            XmlElement header = CAEXFileNode.ChildNodes.OfType<XmlElement>()
                .LastOrDefault(e => new[] { "Description", "Version", "Revision", "Copyright", "AdditionalInformation" }.Contains(e.Name));
            if (header == null)
                CAEXFileNode.PrependChild(information);
            else
                CAEXFileNode.InsertAfter(information, header);
            return information;
        }

        /// <summary>
        /// Loads the file of the external reference with this alias into the referenced documents.
        /// </summary>
        private void LoadExternalReference(string alias)
        {
            if (document.ReferencedDocuments.ContainsKey(alias))
                return;
            foreach (XmlElement externalReference in ExternalReferenceTable[alias])
            {
                string path = NormalizeFilePath(externalReference.GetAttribute("Path"), CAEXFileNode);
                if (File.Exists(path))
                {
                    document.ReferencedDocuments[alias] = CAEXDocument.LoadFromFile(path);
                    return;
                }
            }
        }

        #endregion
    }
}
