namespace CAEX_ClassModel
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Xml;

    using CAEX_ClassModel.Validation;

    /// <summary>
    /// The root of an XML document read as CAEX: gives access to its CAEXFile element.
    /// </summary>
    public class CAEX_ClassModel2 : Altova.Xml.TypeBase
    {
        public CAEX_ClassModel2(XmlDocument document) : base(document)
        {
        }

        public MemberElement<CAEXFileType> CAEXFile
        {
            get { return new MemberElement<CAEXFileType>(this, "CAEXFile", n => new CAEXFileType(n)); }
        }
    }

    /// <summary>
    /// A CAEX document: loading, creating and saving, its tables, and the documents its external
    /// references name.
    /// </summary>
    public class CAEXDocument
    {
        public const string SchemaVersion = "2.15";
        public const string SchemaFileName = "CAEX_ClassModel_V2.15.xsd";
        public const string AutomationMLVersion = "2.0";

        // The document known for each XmlDocument, so that all wrappers of it share tables and
        // referenced documents.
        private static readonly ConditionalWeakTable<XmlDocument, CAEXDocument> Documents = new ConditionalWeakTable<XmlDocument, CAEXDocument>();

        // Full paths of the files being loaded, so that mutual external references end.
        [ThreadStatic]
        private static HashSet<string> loading;

        private CAEXFileType caexFile;

        // The full path the document was last saved to.
        private string filePath;

        /// <summary>
        /// Wraps the model; the document is not registered, see <see cref="CaexDocument"/>.
        /// </summary>
        public CAEXDocument(CAEX_ClassModel2 model)
        {
            Model = model;
            ReferencedDocuments = new Dictionary<string, CAEXDocument>();
        }

        public CAEX_ClassModel2 Model { get; private set; }

        /// <summary>
        /// The CAEXFile element; setting it gives it this document's tables.
        /// </summary>
        public CAEXFileType CAEXFile
        {
            get
            {
                return caexFile;
            }

            set
            {
                caexFile = value;
                if (value != null)
                {
                    if (Tables == null)
                        Tables = new CAEXTables(this);
                    value.Tables = Tables;
                }
            }
        }

        /// <summary>
        /// The ID, path and reference tables of this document.
        /// </summary>
        public CAEXTables Tables { get; private set; }

        /// <summary>
        /// The documents loaded from the external references, by alias.
        /// </summary>
        public Dictionary<string, CAEXDocument> ReferencedDocuments { get; private set; }

        /// <summary>
        /// The document of the XmlDocument: the one it was loaded or created as, or else a new one
        /// when its root is a CAEXFile; null otherwise.
        /// </summary>
        public static CAEXDocument CaexDocument(XmlDocument xmlDocument)
        {
            CAEXDocument document;
            if (xmlDocument == null)
                return null;
            if (Documents.TryGetValue(xmlDocument, out document))
                return document;
            if (xmlDocument.DocumentElement == null || xmlDocument.DocumentElement.Name != "CAEXFile")
                return null;
            return Register(xmlDocument);
        }

        /// <summary>
        /// A new document with an empty CAEXFile for schema version 2.15 and AutomationML 2.0.
        /// </summary>
        public static CAEXDocument New_CAEXDocument()
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = xmlDocument.CreateElement("CAEXFile");
            xmlDocument.AppendChild(root);
            root.SetAttribute("FileName", string.Empty);
            root.SetAttribute("SchemaVersion", SchemaVersion);
            root.Attributes.Append(xmlDocument.CreateAttribute("xsi", "noNamespaceSchemaLocation", "http://www.w3.org/2001/XMLSchema-instance")).Value = SchemaFileName;
            XmlElement additionalInformation = xmlDocument.CreateElement("AdditionalInformation");
            additionalInformation.SetAttribute("AutomationMLVersion", AutomationMLVersion);
            root.AppendChild(additionalInformation);
            return Register(xmlDocument);
        }

        /// <summary>
        /// Loads the file and the documents its external references name (paths relative to the file).
        /// </summary>
        public static CAEXDocument LoadFromFile(string path)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(path);
            return Register(xmlDocument, Path.GetFullPath(path));
        }

        /// <summary>
        /// Loads the stream; relative paths of external references are taken from the working directory.
        /// </summary>
        public static CAEXDocument LoadFromStream(Stream stream)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(stream);
            return Register(xmlDocument);
        }

        /// <summary>
        /// Saves the document to the path and writes the file name into the CAEXFile.
        /// </summary>
        /// <param name="prettyPrint">indent the elements</param>
        public void SaveToFile(string path, bool prettyPrint)
        {
            CAEXFile.FileName.Value = Path.GetFileName(path);
            filePath = Path.GetFullPath(path);
            XmlWriterSettings settings = new XmlWriterSettings { Indent = prettyPrint };
            using (XmlWriter writer = XmlWriter.Create(path, settings))
            {
                Model.Node.WriteTo(writer);
            }
        }

        /// <summary>
        /// The file the document was last saved to, else see <see cref="CAEXFileType.GetFileNamePath(XmlElement)"/>.
        /// </summary>
        public string GetFileNamePath()
        {
            return filePath ?? CAEXFileType.GetFileNamePath((XmlElement)CAEXFile.Node);
        }

        public IEnumerable<ValidationElement> ValidateIDsAndNames()
        {
            return Tables.ValidateIDsAndNames();
        }

        public IEnumerable<ValidationElement> ValidateReferences()
        {
            return Tables.GetReferenceValidationIssues();
        }

        public void Repair(ValidationElement validationElement, RepairTypeEnum repairType)
        {
            Tables.Repair(validationElement, repairType);
        }

        private static CAEXDocument Register(XmlDocument xmlDocument, string filePath = null)
        {
            CAEX_ClassModel2 model = new CAEX_ClassModel2(xmlDocument);
            CAEXDocument document = new CAEXDocument(model);
            Documents.Remove(xmlDocument);
            Documents.Add(xmlDocument, document);
            document.CAEXFile = model.CAEXFile.First;
            document.LoadReferencedDocuments(filePath);
            document.Tables.UpdateAllTables(false);
            return document;
        }

        private void LoadReferencedDocuments(string filePath)
        {
            string directory = filePath == null ? Directory.GetCurrentDirectory() : Path.GetDirectoryName(filePath);
            bool outermost = loading == null;
            if (outermost)
                loading = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                if (filePath != null)
                    loading.Add(filePath);
                foreach (ExternalReferenceType reference in CAEXFile.ExternalReferences())
                {
                    string alias = reference.Alias.Value;
                    string referencePath = reference.Path.Value;
                    if (string.IsNullOrEmpty(alias) || string.IsNullOrEmpty(referencePath) || ReferencedDocuments.ContainsKey(alias))
                        continue;
                    string fullPath;
                    try
                    {
                        fullPath = Path.GetFullPath(Path.Combine(directory, Uri.UnescapeDataString(referencePath)));
                    }
                    catch (ArgumentException)
                    {
                        continue;
                    }

                    if (File.Exists(fullPath) && !loading.Contains(fullPath))
                        ReferencedDocuments.Add(alias, LoadFromFile(fullPath));
                }
            }
            finally
            {
                if (outermost)
                    loading = null;
            }
        }
    }
}
