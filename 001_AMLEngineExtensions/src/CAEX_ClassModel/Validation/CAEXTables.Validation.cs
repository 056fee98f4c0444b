#define LOGGING


using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using CAEX_ClassModel.XmlExtension;


namespace CAEX_ClassModel.Validation
{
    /// <summary>
    /// Instance Hierarchy Table Validation
    /// </summary>
    public partial class CAEXTables
    {
        #region Validation

        /// <summary>
        /// Validates the caex object table and returns null or
        /// an interable sequence of validation issues.
        /// </summary>
        /// <returns>null or an interable sequence of validation issues</returns>
        public IEnumerable<ValidationElement> ValidateObjectTable()
        {
            #region Check for AutomationML Version

            // The checks run lazily in a fixed order: version first, then writer header, then
            // schema. Issues therefore reach the caller in that order, and a check only runs once
            // the caller has enumerated past the previous one.
            var issues = GetAMLVersionValidationIssues();
            foreach (var issue in issues)
            {
                yield return issue;
            }

            #endregion Check for AutomationML Version

            #region Check for writer header for caex files

            // At most one writer header issue is produced, and null means the header passed.
            var writerHeaderIssue = GetWriterHeaderValidationIssues();
            if (writerHeaderIssue != null) 
                yield return writerHeaderIssue;

            #endregion Check for writer header for caex files

            #region Check if the file is Valid against CAEX schema

            issues = GetCAEXSchemaValidationIssues();
            foreach (var issue in issues)
            {
                yield return issue;
            }

            #endregion Check if the file is Valid against CAEX schema
        }

        /// <summary>
        /// Validates the elements that use the given alias. If the alias is an external
        /// reference, the references are reported as mergable, otherwise as missing.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public IEnumerable<ValidationElement> ValidateAliasReference(string path)
        {
            // Aliases that appear in the external reference table can be resolved by loading that
            // file, so their uses are offered as mergeable and not as missing.
            if (ExternalReferenceTable.ContainsKey(path))
            {
                #region Check for mergable aliases

                var id = new ValidationKey(path, ValidationTypeEnum.MergableAliasReferenceValidation);
                // The table is indexed with the key of the validation id, not with the raw path;
                // an absent key makes the indexer throw instead of yielding nothing.
                var elements = AliasReferenceTable[id.Key];
                for (var j = 0; j < elements.Count; j++)
                {
                    var v = new ValidationElement(elements[j].Element, id) { ValidatedAttribute = elements[j].ReferenceAttributeName };
                    v.AvailableRepairOptions = RepairTypeEnum.LoadExternalReference;
                    yield return v;
                }

                #endregion Check for mergable aliases
            }
            else
            {
                #region Check for missing alias that are used somewhere

                var id = new ValidationKey(path, ValidationTypeEnum.MissingAliasReferenceValidation);
                var elements = AliasReferenceTable[id.Key];
                for (var j = 0; j < elements.Count; j++)
                {
                    var v = new ValidationElement(elements[j].Element,id) { ValidatedAttribute = elements[j].ReferenceAttributeName };
                    // for case that this is an alias for an alias.
                    var aliasContent = elements[j].Element.GetAttributeValue(elements[j].ReferenceAttributeName);
                    // An element whose reference attribute is empty or missing yields no issue at
                    // all, even though it is listed under the missing alias.
                    if(!string.IsNullOrEmpty(aliasContent))
                    {
                        // Everything up to and including the first '@' is dropped, so "x@a/b"
                        // leaves "a/b"; with no '@', IndexOf gives -1 and nothing is removed, so
                        // the whole value is taken as the class path.
                        var referencedClassPath = aliasContent.Remove(0, aliasContent.IndexOf('@')+1);
                        // If the text after the alias resolves to a known class path, dropping the
                        // alias leaves a valid reference; otherwise the reference itself is
                        // unresolved and has to be removed.
                        if(PathTable.ContainsKey(referencedClassPath))
                        {
                            v.AvailableRepairOptions = RepairTypeEnum.RemoveAlias;
                        }
                        else
                        {
                            v.AvailableRepairOptions = RepairTypeEnum.RemoveUnresolvedPathReference;
                        }
                        yield return v;
                    }  
                }

                #endregion Check for missing alias that are used somewhere
            }
        }

        /// <summary>
        /// This function evaluates whether any Attributes with identical Name 
        /// (e.g. multiple Attributes with the Name "Link") are specified on the same hierarchical 
        /// level (element level) of the CAEXBasicFramework. 
        /// </summary>
        /// <param name="elementWithAttributes"></param>
        /// <returns></returns>
        private IEnumerable<ValidationElement> ValidateAttributePath(XmlElement elementWithAttributes)
        {
            // Only direct child Attribute elements are grouped, so equal names on different
            // nesting levels are not reported here.
            var grpList = elementWithAttributes.ChildElements(
                "Attribute").GroupBy(
                    g => g.GetAttributeValue("Name"));

            //iterates over all Attributes which have the same name
            foreach (var grp in grpList)
            {
                // Only names used more than once on this level are duplicates; an attribute
                // without a Name is grouped under that value like any other.
                if (grp.Count() <= 1)
                {
                    continue;
                }
                
                //build attribute path
                var path = grp.First().CAEXPath();
                var id = new ValidationKey(path, ValidationTypeEnum.AttributePathValidation);
                foreach (var element in grp)
                {
                    // When the table does not accept the element, no issue is yielded for it, so
                    // one element is reported once per pass even if it is reached through several
                    // containers.
                    if (!AttributeTableWithXmlElements.AddElement(element, path))
                    {
                        continue;
                    }
                    var v = new ValidationElement(element, id);
                    v.AvailableRepairOptions = RepairTypeEnum.RenameClassPathForDoubles;
                    yield return v;
                }
            }
        }

        /// <summary>
        /// Validates all aliases of the IDReferenceTable
        /// </summary>
        /// <returns></returns>
        private IEnumerable<ValidationElement> ValidateIDReference()
        {
            foreach (var item in IDReferenceTable)
            {
                foreach (var validationElement in ValidateIDReference(item.Key))
                {
                    yield return validationElement;
                }
            }
        }

        /// <summary>
        /// Validates all IDs of the IDTableWithXmlElements.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<ValidationElement> ValidateID()
        {
            foreach (var item in IDTableWithXmlElements)
            {
                foreach (var validationElement in ValidateID(item.Key))
                {
                    yield return validationElement;
                }
            }
        }


        /// <summary>
        /// Validates all path references of the PathReferenceTable.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<ValidationElement> ValidatePathReference()
        {
            foreach (var item in PathReferenceTable)
            {
                foreach (var validationElement in ValidatePathReference(item.Key))
                {
                    yield return validationElement;
                }

                // Mappings are checked under the same key right after the path reference issues,
                // so issues of one path stay together in the output.
                foreach (var validationElement in ValidateMappings(item.Key))
                {
                    yield return validationElement;
                }
            }
        }

        /// <summary>
        /// Validates all paths of the PathTableWithXmlElements.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<ValidationElement> ValidateClassPath()
        {
            foreach (var item in PathTableWithXmlElements)
            {
                    foreach (var validationElement in ValidateClassPath(item.Key))
                    {
                        yield return validationElement;
                    }
            }

            #region Attributes
            // The attribute table is cleared before the attribute pass, so an earlier run leaves
            // no entries that would suppress reports in this one.
            AttributeTableWithXmlElements.Clear();

            foreach (var item in TableWithXmlElementsWithAttributes)
            {
                foreach (var element in item.Value)
                {
                    foreach (var validationElement in ValidateAttributePath(element))
                    {
                        yield return validationElement;
                    }
                }
            }
            #endregion

        }

        #endregion Validation
    }
}
