using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using CAEX_ClassModel.XmlExtension;

namespace CAEX_ClassModel.Validation
{
    /// <summary>
    /// This class contains methods to fill the 5 Tables in the CAExDocument and generates validationIssues
    /// Table_1: ID and Element(Element with ID attribute), which has all the elements with ID
    /// Table_2: Pointer and Element(Refererring element), which has the reference element like Path & ExternalInterfaceReference, InternalElement, RoleRequirements, SystemUnitClass etc..
    /// Table_3: Pointer and Element, which has the reference element like Path & ExternalInterfaceReference & AliasReference world
    /// Table_4: ExternalReferences - URI and Referrer
    /// Table_5: Meta data with all necessary information of element <see cref="CAEX_ClassModel.AutomationMLHeaderType"/> plus schema and schema location (xsi:noNamespaceSchemaLocation)
    /// </summary>
    public partial class CAEXTables
    {
        #region ValidationIssues with export

        /// <summary>
        /// This method returns all validation issues: meta data, IDs, paths and all references
        /// </summary>
        /// <returns>List of <see cref="ValidationElement"/> with found validation issues</returns>
        public IEnumerable<ValidationElement> GetAllValidationIssues()
        {
            // Nothing is computed until the result is enumerated, so the tables are read at that
            // time and not at this call. Meta data issues come first and alias issues come last.
            foreach (var item in GetMetaDataValidationIssues())
                yield return item;
            foreach (var item in GetIDValidationIssues())
                yield return item;
            foreach (var item in GetPathValidationIssues())
                yield return item;
            foreach (var item in GetIDReferenceValidationIssues())
                yield return item;
            foreach (var item in GetPathReferenceValidationIssues())
                yield return item;
            foreach (var item in GetExternalReferenceValidationIssues())
                yield return item;
            foreach (var item in GetAliasReferenceValidationIssues())
                yield return item;
        }

        /// <summary>
        /// This method waits for a pending update and returns all reference validation issues: alias, external, ID and path references
        /// </summary>
        /// <returns>List of <see cref="ValidationElement"/> with found validation issues</returns>
        public IEnumerable<ValidationElement> GetReferenceValidationIssues()
        {
            // Only this entry point waits for a pending table update before reading. Since the
            // method is an iterator, the wait happens on the first enumeration, not at the call.
            waitOnUpdate();
            foreach (var item in GetAliasReferenceValidationIssues())
                yield return item;
            foreach (var item in GetExternalReferenceValidationIssues())
                yield return item;
            foreach (var item in GetIDReferenceValidationIssues())
                yield return item;
            foreach (var item in GetPathReferenceValidationIssues())
                yield return item;
        }

        /// <summary>
        /// This method returns external reference validation issues like not existing files
        /// </summary>
        /// <returns>List of <see cref="ValidationElement"/> with found validation issues</returns>
        public IEnumerable<ValidationElement> GetExternalReferenceValidationIssues()
        {
            // Each key is validated once whatever its value holds, so one URI used by several
            // referrers is checked only a single time.
            foreach (var pair in ExternalReferenceTable)
            {
                foreach (var item in ValidateExternalReference(pair.Key))
                    yield return item;
            }
        }

        /// <summary>
        /// This method returns alias validation issues like not existing referred alias, duplicant alias names
        /// </summary>
        /// <returns>List of <see cref="ValidationElement"/> with found validation issues</returns>
        public IEnumerable<ValidationElement> GetAliasReferenceValidationIssues()
        {
            foreach (var pair in AliasReferenceTable)
            {
                foreach (var item in ValidateAliasReference(pair.Key))
                    yield return item;
            }
        }

        /// <summary>
        /// This method returns meta data validation issues if the AutomationML version does not exist or is invalid
        /// </summary>
        /// <returns>List of <see cref="ValidationElement"/> with found validation issues</returns>
        public IEnumerable<ValidationElement> GetAMLVersionValidationIssues()
        {
            if (MetaDataTable.ContainsKey("AutomationMLVersion") == false)
            {
                // A missing key and a null first entry yield the same NOVERSION issue on the file
                // node, so callers cannot tell these two cases apart.
                ValidationKey key = new ValidationKey(NOAMLVERSIONKEY, ValidationTypeEnum.AutomationMLMetaDataValidation);
                yield return new ValidationElement(CAEXFileNode, key)
                {ValidatedAttribute = "AutomationMLVersion", AvailableRepairOptions = RepairTypeEnum.CreateAutomationMLVersion};
                yield break;
            }

            // Only the first element stored under this key is checked, so any later occurrences
            // are never validated.
            XmlElement schema = MetaDataTable["AutomationMLVersion"][0];
            if (schema == null)
            {
                ValidationKey key = new ValidationKey(NOAMLVERSIONKEY, ValidationTypeEnum.AutomationMLMetaDataValidation);
                yield return new ValidationElement(CAEXFileNode, key)
                {ValidatedAttribute = "AutomationMLVersion", AvailableRepairOptions = RepairTypeEnum.CreateAutomationMLVersion};

                yield break;
            }
            
            // The version must be the exact string "2.0". Values such as "2.00" or " 2.0" are
            // reported as invalid.
            if (schema.GetAttributeValue("AutomationMLVersion") != CAEXDocument.AutomationMLVersion )
            {
                ValidationKey key = new ValidationKey(INVALIDAMLVERSIONKEY, ValidationTypeEnum.AutomationMLMetaDataValidation);
                // Unlike the two issues above, this one is attached to the element that carries
                // the wrong version rather than to the file node, and the offered repair is to
                // recreate the version.
                yield return new ValidationElement(MetaDataTable["AutomationMLVersion"][0], key)
                {ValidatedAttribute = "AutomationMLVersion", AvailableRepairOptions = RepairTypeEnum.CreateAutomationMLVersion};
                yield break;
            }
        }

        /// <summary>
        /// This method returns meta data validation issues: no schema, wrong schema version, no schema location,
        /// a schema location that is no valid path or whose file does not exist, or a schema name that does not equal CAEX_ClassModel_V2.15.xsd
        /// </summary>
        /// <returns>List of <see cref="ValidationElement"/> with found validation issues</returns>
        public IEnumerable<ValidationElement> GetMetaDataValidationIssues()
        {
            // The schema version result does not stop the method, so schema location issues are
            // still reported even when the version is missing or wrong.
            if (MetaDataTable.ContainsKey("SchemaVersion") == false)
            {
                ValidationKey key = new ValidationKey(NOSCHEMAKEY, ValidationTypeEnum.AutomationMLMetaDataValidation);
                yield return new ValidationElement(CAEXFileNode, key)
                {ValidatedAttribute = "SchemaVersion",AvailableRepairOptions=RepairTypeEnum.SetSchemaVersion};
            }
            else
            {
                // Only a value taken from the root element named CAEXFile counts. A SchemaVersion
                // attribute found on another element is treated as if no schema version were
                // given.
                XmlElement schema = MetaDataTable["SchemaVersion"].FirstOrDefault(e => e.Name == "CAEXFile");
                if (schema == null)
                {
                    ValidationKey key = new ValidationKey(NOSCHEMAKEY, ValidationTypeEnum.AutomationMLMetaDataValidation);
                    yield return new ValidationElement(CAEXFileNode, key)
                    {ValidatedAttribute = "SchemaVersion", AvailableRepairOptions = RepairTypeEnum.SetSchemaVersion};
                
                }
                else if (schema.GetAttributeValue("SchemaVersion") != CAEXDocument.SchemaVersion )
                {
                    ValidationKey key = new ValidationKey(INVALIDSCHEMAKEY, ValidationTypeEnum.AutomationMLMetaDataValidation);
                    // This issue is attached to the CAEXFile element found above. The repair
                    // option is None, so a wrong version is reported but no repair is offered.
                    yield return new ValidationElement(schema, key)
                    {ValidatedAttribute = "SchemaVersion", AvailableRepairOptions = RepairTypeEnum.None};
                }
            }

            if (MetaDataTable.ContainsKey("xsi:noNamespaceSchemaLocation") == false)
            {
                ValidationKey key = new ValidationKey(NOSCHEMALOCKEY, ValidationTypeEnum.AutomationMLMetaDataValidation);
                yield return new ValidationElement(CAEXFileNode, key)
                {
                    ValidatedAttribute = "xsi:noNamespaceSchemaLocation", AvailableRepairOptions= RepairTypeEnum.AddSchemaLocation
                };
                yield break;
            }

           // If the location is missing or sits only on some other element, the method stops after
           // one issue, because the file and name checks below have no path to work with.
           XmlElement schemaLocation = MetaDataTable["xsi:noNamespaceSchemaLocation"].FirstOrDefault(e => e.Name == "CAEXFile");
            if (schemaLocation == null)
            {
                ValidationKey key = new ValidationKey(NOSCHEMALOCKEY, ValidationTypeEnum.AutomationMLMetaDataValidation);
                yield return new ValidationElement(CAEXFileNode, key)
                {
                    ValidatedAttribute = "xsi:noNamespaceSchemaLocation",
                    AvailableRepairOptions = RepairTypeEnum.AddSchemaLocation
                };
                yield break;
            }
                
            string filePath = schemaLocation.GetAttributeValue("xsi:noNamespaceSchemaLocation");
            string schemaName=Path.GetFileName(filePath);
            // Both checks below run independently, so a location that is missing on disk and also
            // has the wrong file name produces two issues. An empty location yields both issues
            // too, since its file name is empty.
            if (string.IsNullOrEmpty(filePath) || !File.Exists(NormalizeFilePath(filePath, CAEXFileNode)))
            {
                ValidationKey key = new ValidationKey(NOTFOUNDSCHEMALOCKEY, ValidationTypeEnum.AutomationMLMetaDataValidation);
                yield return new ValidationElement(CAEXFileNode, key)
                {
                    ValidatedAttribute = "xsi:noNamespaceSchemaLocation", AvailableRepairOptions = RepairTypeEnum.AddSchemaLocation
                };
                
            }
            // The file name alone is compared, ignoring the directory, so
            // "schemas/CAEX_ClassModel_V2.15.xsd" passes this check. The comparison is exact and
            // case-sensitive.
            if(schemaName!= CAEXDocument.SchemaFileName )
            {
                ValidationKey key = new ValidationKey(INVALIDSCHEMALOCKEY, ValidationTypeEnum.AutomationMLMetaDataValidation);
                yield return new ValidationElement(CAEXFileNode, key)
                {
                    ValidatedAttribute = "xsi:noNamespaceSchemaLocation", AvailableRepairOptions = RepairTypeEnum.AddSchemaLocation
                };
                
            }
        }
        #endregion
    }
}
