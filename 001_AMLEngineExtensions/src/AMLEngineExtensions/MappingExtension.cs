using System;
using System.Xml.Linq;
using CAEX_ClassModel;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

namespace AMLEngineExtensions
{
    public static class MappingExtension
    {
        public static string AutomationMLPropertySetRoleClassReference = 
            "AutomationMLBaseRoleClassLib/AutomationMLBaseRole/PropertySet";

        /// <summary>
        /// Extension method of a IEnumerable instance containing CAEXObjects.
        /// This method finds a CAEXObject, that has a name attribute with value equal to the provided name string and 
        /// returns it.
        /// </summary>
        /// <param name="caexObjectCollection">IEnumerable instance that only contains CAEXObjects.</param>
        /// <param name="name">Name of the CAEXObject you want to find.</param>
        /// <returns>The first CAEXObject in the caexObjectCollection having a name attribute with value equal 
        /// to the parameter name, otherwise null. If there are multiple occurrences of CAEXObject with the 
        /// same attribute value, this method will throw an exception. </returns>
        public static CAEXObject FindCaexObjectByName(this IEnumerable caexObjectCollection, string name)
        {
            // The check rejects an empty name as well as null, because nameless objects are
            // already filtered out and could never match.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("Value of input parameter name should not be null or empty");

            // SingleOrDefault throws when two objects share the name, instead of returning the
            // first. Objects without a Name attribute are skipped rather than compared.
            return caexObjectCollection.Cast<CAEXObject>().SingleOrDefault(caexObject => caexObject.Name.Exists() && caexObject.Name.Value == name);
        }

        /// <summary>
        /// Extension method for a SystemUnitClassType instance.
        /// This method finds all InternalElementType children of the SystemUnitClassType including all descendats.
        /// </summary>
        /// <param name="systemUnitClass">SystemUnitClass instance for which you want to find all InternalElements.</param>
        /// <returns>A IEnumerable of InternalElementType containing all InternalElements of the provided SystemUnitClassType.</returns>
        public static IEnumerable<InternalElementType> GetAllInternalElementsDeep(this SystemUnitClassType systemUnitClass)
        {
            return systemUnitClass.Descendants<InternalElementType>(n => new InternalElementType(n));
        }

        /// <summary>
        /// Extension method for a SystemUnitClassType instance.
        /// This method finds all InternalElementType children of the SystemUnitClassType having a RoleRequirement 
        /// derived from the AutomationMLBaseRoleClass/PropertySet RoleClass.
        /// </summary>
        /// <param name="systemUnitClass">SystemUnitClass instance for which you want to find all InternalElements.</param>
        /// <returns>A IEnumerable of InternalElementType with InternalElements of the provided SystemUnitClassType 
        /// refering to the RoleClasse AutomationMLBaseRoleClass/PropertySet.</returns>
        public static IEnumerable<InternalElementType> GetAllPropertySetElementsDeep(this SystemUnitClassType systemUnitClass)
        {
            // Each descendant resolves its role class and walks that class's inheritance. The
            // query is lazy, so this work is repeated on every enumeration.
            return from internalElement in systemUnitClass.Descendants<InternalElementType>(n => new InternalElementType(n)) 
                   where IsPropertySetElement(internalElement) 
                   select internalElement;
        }

        /// <summary>
        /// Extension method for a IObjectWithAttributes instance.
        /// This method finds all AttributeType children of the object including derived attributes.
        /// </summary>
        /// <param name="objectWithAttributes">IObjectWithAttributes instance for which you want to find all AttributeTypes.</param>
        /// <returns>A IEnumerable of AttributeType containing all AttributeTypes of the provided IObjectWithAttributes.</returns>
        public static IEnumerable<AttributeType> GetOwnAndDerivedAttributes(this IObjectWithAttributes objectWithAttributes)
        {
            // The derived list is materialized before enumeration starts and is then pruned while
            // the own attributes are yielded. Inherited attributes are therefore only complete
            // once the first loop has finished.
            List<AttributeType> derivedAttributeCollection = objectWithAttributes.GetDerivedAttributes(true);
            foreach (AttributeType attribute in objectWithAttributes.getAttributeField())
            {
                // Inherited attributes with the same name as an own attribute are removed, so the
                // own attribute overrides them. Own attributes are yielded first, and the
                // remaining inherited ones follow.
                derivedAttributeCollection.RemoveAll(a => a.Name.Exists() && a.Name.Value == attribute.Name.Value);
                yield return attribute;
            }
            // Inherited attributes are returned only after all own attributes, so a caller that
            // stops early never sees them.
            foreach (AttributeType derivedAttribute in derivedAttributeCollection)
            {
                yield return derivedAttribute;
            }
        }

        /// <summary>
        /// Extension method for a InternalElementType instance.
        /// This method checks if a given AttributeType has a MappingObject of the InternalElementType. A MappingObject must have a 
        /// SystemUnitAttributeName mapping defined and the value of the parameter attribute must be equal to the SystemUnitAttributeName mapping 
        /// to return true.
        /// </summary>
        /// <param name="internalElement">InternalElementType object that is checked for a mapping to the attribute parameter.</param>
        /// <param name="attribute">AttributeType instance that is checked for a mapping to the internalElement instance.</param>
        /// <returns>True, if the the internalElement has a MappingObject with a SystemUnitAttributeName mapping that contains the name 
        /// of the attribute parameter. False (no mapping found).</returns>
        public static bool HasMappingToSystemUnitAttribute(this InternalElementType internalElement, AttributeType attribute)
        {
            if (null == attribute)
                throw new ArgumentNullException("attribute");
            if (!attribute.Name.Exists())
                throw new ArgumentException("attribute input parameter has no value for name");
            // Every AttributeNameMapping of each MappingObject is checked.
            return internalElement.MappingObject.Exists && 
                internalElement.MappingObject.Cast<MappingType>().Any(
                    mappingObject => mappingObject.AttributeNameMapping.Any(nameMapping => nameMapping.SystemUnitAttributeName.Exists() && nameMapping.SystemUnitAttributeName.Value == attribute.Name.Value));
        }


        /// <summary>
        /// Extension method for a InternalElementType instance.
        /// This method checks if a given SystemUnitClassType supports the RoleClass of the internalElement RoleRequirement. The method 
        /// presumes that the InternalElement has a RoleRequirement where one RolePath should map to 
        /// one SupportedRoleClass of the SystemUnitClass. The method does not check the InternalLink structure of the two structural elements, 
        /// so there might be RoleRequirements that set in addition a constraint of a certain structure of the SystemUnit.
        /// </summary>
        /// <param name="internalElement">InternalElementType object for which you you perform 
        /// a check if the systemUnitClass supports the role requirement.</param>
        /// <param name="systemUnitClass">SystemUnitClassType object that is checked for supported RoleClasses.</param>
        /// <returns>True, if the internalElement has a RoleRequirement that requires a RoleClass that is supported by the 
        /// systemUnitClass. If no match is found, False is returned.</returns>
        public static bool InternalElementDirectlyMappsToSystemUnitClass(this InternalElementType internalElement, SystemUnitClassType systemUnitClass)
        {
            if (null == systemUnitClass)
                throw new ArgumentNullException("systemUnitClass");

            // Only the first RoleRequirement is considered. Any further requirements on the
            // element have no effect on the result.
            if (internalElement.RoleRequirements.Exists == true && internalElement.RoleRequirements[0].RefBaseRoleClassPath.Exists())
            {
                string rolePath = internalElement.RoleRequirements[0].RefBaseRoleClassPath.Value;
                // check if the systemUnitClass supports the RoleClass of the internalElement role requirement
                if (systemUnitClass.SupportedRoleClass.Exists)
                {
                    // Supported roles without a path are filtered out before comparison. The match
                    // is an exact path match and does not follow role inheritance.
                    return systemUnitClass.SupportedRoleClass.Cast<SupportedRoleClassType>().Where(supportedRole => supportedRole.RefRoleClassPath.Exists()).
                        Any(supportedRole => rolePath == supportedRole.RefRoleClassPath.Value);
                }
            }
            return false;
        }


        /// <summary>
        /// Extension method for a InternalElementType instance.
        /// This method checks if a given SystemUnitClassType supports a role or an inherited role of the 
        /// internalElement RoleRequirement. The method presumes that the InternalElement only has one RoleRequirement. This 
        /// RoleRequirement can refer to several roles in other RoleClassLibs that inherit from the base RoleClass of the role.
        /// The role closest in the inheritance tree to the RoleClass of the role is returned. Example:
        /// InternalElement has a RoleRequirement with BaseRoleClassPath="Lib1/Administration" where Administration Role inherits 
        /// from Lib1/ISO_1__SC/Administration which inherits from /Lib2/ThirdParty_2__SC/Administration. There might be the following
        /// supported RoleClasses: "Lib2/ThirdParty_2__SC/Administration" and "Lib1/ISO_1__SC/Administration" then SupportedRole RoleClass 
        /// "Lib1/ISO_1__SC/Administration" would be returned having an int distance of 1 from the "Lib1/Administration" RoleRequirement.
        /// </summary>
        /// <param name="internalElement">InternalElementType object for which you you perform 
        /// a check if the systemUnitClass supports the role requirement.</param>
        /// <param name="systemUnitClass">SystemUnitClassType object that is checked for supported RoleClasses.</param>
        /// <param name="supportedRole">Closest supported SupportedRoleClassType of the SystemUnitClass for the provided 
        /// InternalElementType. If no supportedRole is found, null is returned.</param>
        /// <returns>Returns an integer describing the distance of the supportedRole found in the parameters to the 
        /// roleRequirement of the InternalElement. Integer equal to 0 means that the role requirement directly maps to 
        /// one supported RoleClass, -1 is returned if no solution is found, otherwise a positive integer encodes the 
        /// distance between the InternalElementType role requirement and its RefBaseRoleClassPath where the closes
        /// supportedRole is found.</returns>
        public static int InternalElementMappsToSystemUnitClassWithAncestorRole(this InternalElementType internalElement, 
            SystemUnitClassType systemUnitClass, out SupportedRoleClassType supportedRole)
        {
            // int.MaxValue acts as the "no match yet" distance, so the first ancestor match at any
            // depth replaces it.
            int resultDistance = int.MaxValue;
            RoleFamilyType refRoleFamily = null;
            supportedRole = null;

            if (null == systemUnitClass)
                throw new ArgumentNullException("systemUnitClass");
            if (internalElement.RoleRequirements.Exists == true && internalElement.RoleRequirements[0].RefBaseRoleClassPath.Exists())
            {
                string rolePath = internalElement.RoleRequirements[0].RefBaseRoleClassPath.Value;
                // check if the systemUnitClass supports the RoleClass of the internalElement role requirement
                if (systemUnitClass.SupportedRoleClass.Exists)
                {
                    foreach (SupportedRoleClassType supportedRole_loop in systemUnitClass.SupportedRoleClass)
                    {
                        if (supportedRole_loop.RefRoleClassPath.Exists())
                        {
                            if (rolePath == supportedRole_loop.RefRoleClassPath.Value)
                            {
                                supportedRole = supportedRole_loop;
                                // An exact path match is the best possible result, so it ends the
                                // search before any inheritance lookup is done.
                                return 0;
                            }

                            // The referenced role class is resolved once, the first time a
                            // supported role has a path but is not an exact match. Resolution is
                            // skipped completely when the first supported role with a path matches
                            // exactly.
                            if (refRoleFamily == null) //find RoleClass corresponding to role requirement to build inheritance list
                            {
                                refRoleFamily = internalElement.RoleRequirements[0].getReferencedRoleClass(rolePath);
                                // If the required role class cannot be resolved, no ancestor
                                // comparison is possible, so only a later exact path match can
                                // still be found.
                                if (null == refRoleFamily)
                                    continue;
                            }
                            // The hierarchy queue is rebuilt for each supported role because the
                            // loop below consumes it with Dequeue. Entries come out closest first,
                            // so the first match gives the smallest distance for this supported
                            // role.
                            Queue<IClassWithBaseClassReference> inheritanceHierarchy = refRoleFamily.GetReferenceHierarchy(refRoleFamily);
                            int distance = -1;
                            bool supportedRoleFound = false;
                            while (inheritanceHierarchy.Count > 0 && !supportedRoleFound)
                            {
                                IClassWithBaseClassReference inheritedRole = inheritanceHierarchy.Dequeue();
                                // Distance starts at -1 and is incremented before the comparison,
                                // so the first dequeued entry has distance 0 and its direct base
                                // has distance 1.
                                distance++;
                                // Compares the full CAEX path of each ancestor with the supported
                                // role's path; the cast assumes every hierarchy entry is a
                                // RoleClassType, so another entry type would give a null reference
                                // here.
                                if ((inheritedRole as RoleClassType).CAEXPath() == supportedRole_loop.RefRoleClassPath.Value)
                                {
                                    // Only a strictly smaller distance replaces the current best,
                                    // so among supported roles at equal distance the one that
                                    // comes first in SupportedRoleClass is kept.
                                    if (distance < resultDistance)
                                    {
                                        resultDistance = distance;
                                        supportedRole = supportedRole_loop;
                                        // When the distance is not smaller, supportedRoleFound
                                        // stays false and the walk keeps dequeuing. A later entry
                                        // can then only have a larger distance, so it never
                                        // replaces the result either.
                                        supportedRoleFound = true;
                                    }
                                }

                            }
                        }
                    }
                }
                // supportedRole is set only when some match was found, so resultDistance is never
                // returned while it still holds int.MaxValue.
                if (null != supportedRole)
                    return resultDistance;
            }
            return -1;
        }

        /// <summary>
        /// Extension method of a InternalElementType instance.
        /// This method checks if the roleRequirement of the provided InternalElement refers to a RoleClass that is 
        /// derived from the RoleClass ".../AutomationMLBaseRoleClassLib/AutomationMLBaseRole/PropertySet".
        /// </summary>
        /// <param name="internalElement">InternalElementType instance on which the check is performed.</param>
        /// <returns>True if the RoleClass of the InternalElement roleRequirement is derived from 
        /// ".../AutomationMLBaseRoleClassLib/AutomationMLBaseRole/PropertySet", otherwise false.</returns>
        public static bool IsPropertySetElement(this InternalElementType internalElement)
        {
            // A present but empty path is rejected before the role class lookup, so the lookup
            // always receives a non-empty path.
            if (internalElement.RoleRequirements.Exists == true && 
                internalElement.RoleRequirements[0].RefBaseRoleClassPath.Exists() &&
                !string.IsNullOrEmpty(internalElement.RoleRequirements[0].RefBaseRoleClassPath.Value))
            {
                RoleFamilyType refRoleFamily = internalElement.RoleRequirements[0].getReferencedRoleClass(internalElement.RoleRequirements[0].RefBaseRoleClassPath.Value);
                // An unresolvable role class counts as "not a PropertySet" rather than throwing.
                if (null != refRoleFamily)
                {
                    return refRoleFamily.IsPropertySetRoleClass();
                }
            }
            return false;
        }

        /// <summary>
        /// Extension method of a RoleFamilyType instance.
        /// This method checks if an instance of a RoleFamilyType is derived from the RoleClass 
        /// ".../AutomationMLBaseRoleClassLib/AutomationMLBaseRole/PropertySet".
        /// </summary>
        /// <param name="roleClass">RoleFamilyType instance on which the check is performed.</param>
        /// <returns>True if the instance of RoleFamilyType is derived from 
        /// ".../AutomationMLBaseRoleClassLib/AutomationMLBaseRole/PropertySet", otherwise false.</returns>
        public static bool IsPropertySetRoleClass(this RoleFamilyType roleClass)
        {
            Queue<IClassWithBaseClassReference> inheritanceHierarchy = roleClass.GetReferenceHierarchy(roleClass);
            // The do/while dequeues before it checks Count, so it assumes GetReferenceHierarchy
            // returns at least one entry; an empty queue would throw here.
            do
            {
                IClassWithBaseClassReference inheritedRole = inheritanceHierarchy.Dequeue();
                // The comparison is an exact string match against the full path, without a leading
                // library prefix, so a role class with another path but the same name is not
                // treated as a PropertySet.
                if ((inheritedRole as RoleClassType).CAEXPath() == AutomationMLPropertySetRoleClassReference)
                    return true;

            } while (inheritanceHierarchy.Count > 0);

            return false;
        }

        /// <summary>
        /// Extension method of a SystemUnitClassType instance.
        /// This method gets the InternalElementType information of a SystemUnitClassType having the same RoleClass as 
        /// the AutomationMLBaseRoleClassLib/PropertySet.
        /// </summary>
        /// <param name="systemUnitClass">SystemUnitClassType instance providing all InternalElementType information.</param>
        /// <param name="attribute">AttributeType instance for which the property set information in the 
        /// SystemUnitClassType is searched for.</param>
        /// <returns> The first InternalElementType found in the SystemUnitClassType that has a RoleClass derived from
        /// AutomationMLBaseRoleClassLib/PropertySet and where the RoleRequirement maps to the mapping objects providing information 
        /// for the parameter object attribute.</returns>
        public static InternalElementType PropertySetAttributeMapping(this SystemUnitClassType systemUnitClass, AttributeType attribute)
        {
            if (null == attribute)
                throw new ArgumentNullException("attribute");
            if (!attribute.Name.Exists())
                throw new ArgumentException("attribute input parameter has no value for name");
            // This only tests for direct InternalElement children. When there are none, the deep
            // search is skipped and null is returned.
            if (systemUnitClass.InternalElement.Exists)
            {
                // The first match in descendant order wins. Later property set elements that map
                // the same attribute are ignored.
                return GetAllInternalElementsDeep(systemUnitClass).
                    FirstOrDefault(internalElement => 
                        (IsPropertySetElement(internalElement) && HasMappingToSystemUnitAttribute(internalElement, attribute)));
            }
            return null;
        }


        /// <summary>
        /// Extension method for RoleRequirementsType instance of an InternalElement.
        /// Checks if any roleClass specified in the roleRequirement of the InternalElements is supported by a SystemUnit.
        /// </summary>
        /// <param name="roleRequirement">RoleRequirementsType instance on which the check is performed.</param>
        /// <param name="systemUnitClass">SystemUnitClassType instance providing SupportedRoleClass information to check the role
        /// requirement against.</param>
        /// <returns>Returns true if any roleClass specified in the roleRequirement of the InternalElements is supported by a SystemUnit.
        /// Returns false otherwise.</returns>
        public static bool RoleRequirementIsSupportedBySystemUnitClass(this RoleRequirementsType roleRequirement, SystemUnitClassType systemUnitClass)
        {
            if (null == systemUnitClass)
                throw new ArgumentNullException("systemUnitClass");

            // With no supported roles or no required path the result is false. Like the direct
            // check, the path must match exactly, with no inheritance lookup.
            if (systemUnitClass.SupportedRoleClass.Exists && roleRequirement.RefBaseRoleClassPath.Exists())
            {
                string rolePath = roleRequirement.RefBaseRoleClassPath.Value;
                return systemUnitClass.SupportedRoleClass.Cast<SupportedRoleClassType>().Where(
                    supportedRole => supportedRole.RefRoleClassPath.Exists()).Any(
                    supportedRole => rolePath == supportedRole.RefRoleClassPath.Value);
            }

            return false;
        }
    }
}
