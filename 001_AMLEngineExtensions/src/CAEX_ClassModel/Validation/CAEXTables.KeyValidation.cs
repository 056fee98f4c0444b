/*
 * Produces validation findings for a CAEX document by looking up a path, alias, ID or reference
 * value in lookup tables of XML elements and reference elements. Each method is a lazy iterator
 * that yields ValidationElement objects, each tagged with a ValidationKey naming the check and a
 * RepairTypeEnum naming the repair on offer. Values that are empty are grouped under the
 * placeholder keys NONAMEKEY, NOIDKEY and NOREFKEY, and each method deals with those first.
 * Because these are iterators, no table is read until the caller enumerates the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using CAEX_ClassModel;
using CAEX_ClassModel.XmlExtension;
using System.IO;


namespace CAEX_ClassModel.Validation
{
    /// <summary>
    /// Represents details about the Validation of a CAEX
    /// </summary>
    public partial class CAEXTables
    {
        #region ClassPath

        /// <summary>
        /// Gets a list of all validation elements for class paths which are empty or used more than once
        /// </summary>
        /// <returns>List of ValidationElement objects</returns>
        internal IEnumerable<ValidationElement> ValidateClassPath(string path)
        {
            ValidationKey key = new ValidationKey(path, ValidationTypeEnum.ClassPathValidation);
            ElementCollection<XmlElement> elements = PathTable[key.Key];

            // Classes with an empty name are all grouped under NONAMEKEY, so each one is reported
            // with a generated name offered, and the duplicate check below is not reached.
            if (path == NONAMEKEY)
            {
                for (int i = 0; i < elements.Count; i++)
                {
                    yield return new ValidationElement(elements[i], key) { AvailableRepairOptions = RepairTypeEnum.GenerateNameWhenEmpty };
                }
                yield break;
            }

            // A single class at a path is valid; only when two or more classes share the same path
            // is each of them reported.
            if (elements.Count > 1)
            {
                for (int i = 0; i < elements.Count; i++)
                {
                    // Renaming is offered only when no path reference uses this path; if
                    // PathReferenceTable holds the key, the finding carries no repair.
                    yield return new ValidationElement(elements[i], key)
                    { AvailableRepairOptions = PathReferenceTable.ContainsKey(key.Key) ? RepairTypeEnum.None : RepairTypeEnum.GenerateUniqueNameForDoubleClasses };
                }
            }
        }

        #endregion

        #region ExternalReferences

        /// <summary>
        /// Yields alias findings when the alias is empty or shared by several external references,
        /// then file findings for references whose Path is empty or names no existing file.
        /// </summary>
        internal IEnumerable<ValidationElement> ValidateExternalReference(string alias)
        {

            // For example, two ExternalReference elements with the alias "lib" give two alias
            // findings, one per element, while a single one with a unique alias gives none here.
            if (ExternalReferenceTable[alias].Count > 1 || alias == NONAMEKEY)
            {
                ValidationKey key = new ValidationKey(alias, ValidationTypeEnum.AliasValidation);
                ElementCollection<XmlElement> elements = ExternalReferenceTable[key.Key];

                for (int i = 0; i < elements.Count; i++)
                {
                    // A repair is offered only for the empty alias; a duplicated non-empty alias
                    // is reported without one.
                    yield return new ValidationElement(elements[i], key)
                    { ValidatedAttribute = "Alias", AvailableRepairOptions = key.Key == NONAMEKEY ? RepairTypeEnum.GenerateUniqueNameForDoubles : RepairTypeEnum.None };
                }
            }

            // Each item whose file cannot be found yields findings for every element under the
            // alias, not only for itself, so two such items under one alias report each element
            // twice.
            foreach (var item in ExternalReferenceTable[alias])
            {
                string path = item.GetAttributeValue("Path");
                if (!string.IsNullOrEmpty(path))
                {
                    // The path is normalised against CAEXFileNode before the existence check; a
                    // null or empty Path skips the check and goes straight to reporting.
                    if(File.Exists(NormalizeFilePath(path, CAEXFileNode)))
                        continue;
                }


                ValidationKey key = new ValidationKey(alias, ValidationTypeEnum.FileReferenceValidation);
                ElementCollection<XmlElement> elements = ExternalReferenceTable[key.Key];

                for (int i = 0; i < elements.Count; i++)
                {
                    yield return new ValidationElement(elements[i], key)
                    { ValidatedAttribute = "Path" };
                }

            }
        }

        /// <summary>
        /// Gets the reference values of all references which use the given alias
        /// </summary>
        /// <returns>List of reference values</returns>
        internal IEnumerable<string> AliasReferences(string alias)
        {
            // Since the method is an iterator, this call runs on the first MoveNext of the result,
            // not when AliasReferences is called.
            waitOnUpdate();

            ElementCollection<ReferenceElement> references;
            // An alias with no table entry yields an empty sequence instead of failing.
            if (AliasReferenceTable.TryGetValue(alias, out references))
            {
                foreach (var reference in references)
                {
                    yield return reference.ReferenceValue;
                }
            }
        }

        #endregion

        #region ID & IDReference
        /// <summary>
        /// Gets a list of all validation ID elements ValidationIDElement
        /// </summary>
        /// <returns>List of ValidationIDElements objects</returns>
        internal IEnumerable<ValidationElement> ValidateID(string id)
        {
            /// First, search for Null-ID
            /// Second, search for guid
            /// Third, search for Duplicates
            /// 
            ValidationKey key = new ValidationKey(id, ValidationTypeEnum.IDValidation);
           	ElementCollection<XmlElement> elements = IDTableWithXmlElements[id];
			
            // The id is the same for every element in the loop, so all elements get the same kind
            // of finding, and the continue statements give each element at most one finding.
            for(int i = 0; i < elements.Count; i++)
            {
                if (id == NOIDKEY)
                {
                    yield return new ValidationElement(elements[i], key) { AvailableRepairOptions = RepairTypeEnum.GenerateUniqueIDWhenEmpty };
                    continue;
                }

                // A non-empty ID that is not a GUID is reported for that reason alone, even when
                // it is also duplicated, because the duplicate check is reached only for GUIDs.
                if (!id.IsGUID())
                {
                    yield return new ValidationElement(elements[i], key) { AvailableRepairOptions = RepairTypeEnum.GenerateValidGUID };
                    continue;
                }

                // For example, three elements sharing one valid GUID give three duplicate
                // findings, while a single element with a valid GUID gives none.
                if (elements.Count > 1)
                {
                    yield return new ValidationElement(elements[i], key) { AvailableRepairOptions = RepairTypeEnum.GenerateUniqueIDForDoubles };
                }
              
                
            }

        }



        /// <summary>
        /// Gets a list of all validation IDReference Elements
        /// </summary>
        /// <returns>List of IDReference objects</returns>
        internal IEnumerable<ValidationElement> ValidateIDReference(string reference)
        {
            ValidationKey key = new ValidationKey(reference, ValidationTypeEnum.IDReferenceValidation);
            ElementCollection<ReferenceElement> references = IDReferenceTable[reference];
			
			// Empty references under NOREFKEY: an InternalLink whose parent has an interface is
			// offered an interface lookup, and any other is offered removal only when its
			// attribute is not required.
			if (reference == NOREFKEY)
            {
                for (int i = 0; i < references.Count; i++)
                {
                    if (references[i].Element.IsInternalLink() && ParentHasInterface(references[i]))
                    {
                        yield return new ValidationElement(references[i].Element, key) { ValidatedAttribute = references[i].ReferenceAttributeName, AvailableRepairOptions = RepairTypeEnum.TryFindInterfaceInInternalLink };
                        continue;
                    }

                    yield return new ValidationElement(references[i].Element, key) { ValidatedAttribute = references[i].ReferenceAttributeName, AvailableRepairOptions = AttributeIsRequired(references[i].ReferenceAttributeName) ? RepairTypeEnum.None : RepairTypeEnum.RemoveUnresolvedPathReference };
                }
                yield break;
             }

            // A reference to an ID found in no element is unresolved, and every element using it
            // is offered removal.
            if (IDTableWithXmlElements.ContainsKey(reference) == false)
            {
                for (int i = 0; i < references.Count; i++)
                {
                    yield return new ValidationElement(references[i].Element, key) { ValidatedAttribute = references[i].ReferenceAttributeName, AvailableRepairOptions = RepairTypeEnum.RemoveUnresolvedIDReference };
                }
                yield break;
            }

            // Only references whose attribute value differs from the key are kept, so a reference
            // whose value is exactly the ID is resolved and checked no further.
            IEnumerable<ReferenceElement> referenceElements = IDReferenceTable[reference].Where<ReferenceElement>(d => d.Element.GetAttributeValue(d.ReferenceAttributeName) != reference);
            
            foreach(var rElement in referenceElements)
            {
                // Despite its name, this holds the attribute's value, not the attribute's name.
                string refAttributeName = rElement.Element.GetAttributeValue(rElement.ReferenceAttributeName);

                // When several elements share the ID, only the first is used as the owner that the
                // reference is checked against.
                XmlElement identElement = IDTableWithXmlElements[reference].First<XmlElement>();


                if (string.IsNullOrEmpty(refAttributeName))
                    continue;

                // Attribute name mappings are checked against the owner's attributes, and other
                // references against its interfaces; a failure in either case is reported without
                // a repair.
                if (rElement.Element.IsAttributeNameMapping())
                {
                    if (ValidateSystemUnitClassAttributeName(rElement, identElement, refAttributeName))
                        continue;

                    yield return new ValidationElement(rElement.Element, new ValidationKey(reference, ValidationTypeEnum.SystemUnitClassAttributeReferenceValidation)) 
                    { AvailableRepairOptions = RepairTypeEnum.None, ValidatedAttribute = refAttributeName };

                    continue;
                }

                if (ValidateSystemUnitClassInterfaceName(rElement, identElement, refAttributeName))
                    continue;

                yield return new ValidationElement(rElement.Element, new ValidationKey(reference, ValidationTypeEnum.SystemUnitClassInterfaceReferenceValidation))
                { AvailableRepairOptions = RepairTypeEnum.None, ValidatedAttribute = refAttributeName };
            }

        }

        #endregion

        #region PathReference

        /// <summary>
        /// Gets a list of all ValidationPathReferenceElements
        /// </summary>
        /// <returns>List of PathReference objects</returns>
        internal IEnumerable<ValidationElement> ValidatePathReference(string path)
        {
            ValidationKey key = new ValidationKey(path, ValidationTypeEnum.PathReferenceValidation);
            ElementCollection<ReferenceElement> references = PathReferenceTable[path];

            // Empty path references are offered removal only when their attribute is not required,
            // as with empty ID references.
            if (path == NOREFKEY)
            {
                for (int i = 0; i < references.Count; i++)
                {
                    yield return new ValidationElement(references[i].Element, key)
                    {
                        ValidatedAttribute = references[i].ReferenceAttributeName,
                        AvailableRepairOptions = AttributeIsRequired(references[i].ReferenceAttributeName) ? RepairTypeEnum.None : RepairTypeEnum.RemoveUnresolvedPathReference
                    };
                }
                yield break;
            }


            // From here the path names no known element, so each reference is either skipped,
            // matched to a likely class, or offered removal.
            if (PathTable.ContainsKey(path) == false)
            {
                for (int i = 0; i < references.Count; i++)
                {
                    XmlElement parent = references[i].Element.ParentNode as XmlElement;
                    // A RefBaseClassPath equal to the Name of its parent element, compared with
                    // key.Key, is not reported.
                    if (parent != null && references[i].ReferenceAttributeName == "RefBaseClassPath" && parent.GetAttributeValue("Name") == key.Key)
                        continue;

                    // For a base class path, FindClass searches the library that matches the
                    // element's kind, and a class it finds becomes the repair target.
                    if (references[i].ReferenceAttributeName == "RefBaseClassPath")
                    {
                        XmlElement cElement = null;

                        if (references[i].Element.IsRoleClass())
                            cElement = FindClass("RoleClassLib", "RoleClass", path);
                        else if (references[i].Element.IsSystemUnitClass())
                            cElement = FindClass("SystemUnitClassLib", "SystemUnitClass", path);
                        else if (references[i].Element.IsInterfaceClass())
                            cElement = FindClass("InterfaceClassLib", "InterfaceClass", path);

                        if (cElement != null)
                        {
                            yield return new ValidationElement(references[i].Element, key) { ValidatedAttribute = references[i].ReferenceAttributeName, AvailableRepairOptions = RepairTypeEnum.TryFindClassReference, RepairWith = cElement };
                            continue;
                        }

                    }

                    ValidationElement ve = new ValidationElement(references[i].Element, key) { ValidatedAttribute = references[i].ReferenceAttributeName, AvailableRepairOptions = RepairTypeEnum.RemoveUnresolvedPathReference };

                    // Paths holding '@', '.' or ':' without any brackets may need those segments
                    // bracketed; for example "Lib/A.B/C" is retried as "Lib/[A.B]/C".
                    if (path.IndexOfAny(new char[] { '@', '.', ':' }) != -1 && path.Contains("[") == false)
                    {
                        string[] pathPart = path.Split('/');
                        List<char> needToMach = new List<char>() { '@', '.', ':' };

                        string correctedPath = path;

                        // The loop runs at most twice; the first pass brackets segments holding
                        // '@', '.' or ':', and the second, reached only when nothing matched,
                        // starts again from the path with '@' dropped from the set.
                        for (int r = 0; r < 2; r++)
                        {
                            for (int p = 0; p < pathPart.Length; p++)
                            {
                                // Replacements build up in correctedPath, so each lookup tests the
                                // path with every matching segment so far bracketed; Replace also
                                // brackets every other place where the segment text occurs.
                                if (pathPart[p].IndexOfAny(needToMach.ToArray()) != -1)
                                {
                                    correctedPath = correctedPath.Replace(pathPart[p], "[" + pathPart[p] + "]");
                                    if (PathTable.TryGetValue(correctedPath, out ElementCollection<XmlElement> existElements))
                                    {
                                        ve.RepairWith = existElements.FirstOrDefault(); // we take the first because if we have many matches we do not know that is correct.
                                        if (ve.RepairWith != null)
                                        {
                                            ve.AvailableRepairOptions = RepairTypeEnum.TryFindClassReference;
                                            break;
                                        }
                                    }
                                }
                            }

                            // The inner break leaves only the segment loop, so this check ends the
                            // outer loop once a match is found.
                            if (ve.AvailableRepairOptions == RepairTypeEnum.TryFindClassReference)
                                break;

                            if (r == 0)
                            {
                                // The second pass starts again from the raw path, so a segment
                                // holding only '@' stays unbracketed.
                                needToMach.Remove('@');
                                correctedPath = path;
                            }
                        }
                    }


                    yield return ve;
                }
                yield break;
            }


            // The path is known, so the only fault left to check is a reference held by one of the
            // elements the path itself names.
            ElementCollection<XmlElement> identElements = PathTable[path];

            for (int i = 0; i < references.Count; i++)
            {
                // For example, a class whose RefBaseClassPath names its own path is reported as a
                // cyclic dependency; references from other elements yield nothing.
                if (identElements.Contains(references[i].Element))
                {
                    // The key is replaced so the finding is tagged as a cyclic dependency, not as
                    // a path reference fault.
                    key = new ValidationKey(path, ValidationTypeEnum.CyclicDependency);
                    yield return new ValidationElement(references[i].Element, key) { ValidatedAttribute = references[i].ReferenceAttributeName, AvailableRepairOptions = RepairTypeEnum.RemoveUnresolvedPathReference };
                }
            }

        }

        #endregion

    }
}
