/*
 * Compares pairs of CAEX objects (attributes, interfaces, internal elements, role classes) and
 * records their differences as combined flag values in one static dictionary keyed by the object
 * pair. Each typed comparison registers its pair through BeginCompare, ORs flags into that pair's
 * entry, and calls narrower comparisons (path, attributes, interfaces), whose own pair entries are
 * kept in the same dictionary. Entries are never removed or reset between calls, so comparing the
 * same pair again adds to the earlier flags until ResetComparerResult clears everything. The
 * DifferentXxx queries then read the collected entries back, filtered by object type and
 * difference flag.
 */
namespace AMLEngineExtensions
{
    using CAEX_ClassModel;

    using System.Linq;
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Some extension methods to standardize comparison between CAEX objects
    /// </summary>
    public static class CaexObjectComparer
    {
        /// <summary>
        /// Shared across all comparisons and threads, created on first use by BeginCompare, and
        /// null until then; keys are (base, varied) tuples, so swapping the arguments gives a
        /// separate entry.
        /// </summary>
        public static Dictionary<Tuple<CAEXBasicObject, CAEXBasicObject>, CaexObjectComparerResult> CaexComparedObjects;

        /// <summary>
        /// The result is the accumulated entry for this pair, so it also holds flags written
        /// earlier for the same pair, including flags written by the nested AttributesEquals call
        /// below.
        /// </summary>
        public static CaexObjectComparerResult AttributeEquals(this AttributeType attribute, AttributeType compareWith, bool UseDictionary)
        {
            // Registering the pair first guarantees the indexer writes below never hit a missing
            // key.
            Tuple<CAEXBasicObject, CAEXBasicObject> keyPair = attribute.BeginCompare(compareWith);

            // With UseDictionary true, CaexEquals also ORs PathDiff into this same entry; with
            // false, only AttributeDiff is recorded here for a path mismatch.
            CaexObjectComparerResult baseEquals = attribute.CaexEquals(compareWith, UseDictionary);
            if (baseEquals.HasFlag(CaexObjectComparerResult.PathDiff))
                CaexComparedObjects[keyPair] |= CaexObjectComparerResult.AttributeDiff;

            // A data type differs when it is present on only one side, or present on both with
            // different values; for example, a type on one side and none on the other sets
            // AttributeDataTypeDiff and AttributeDiff.
            if (attribute.AttributeDataType.Exists() != compareWith.AttributeDataType.Exists() ||
                attribute.AttributeDataType.Exists() == true
                    && attribute.AttributeDataType.Value != compareWith.AttributeDataType.Value)
            {
                CaexComparedObjects[keyPair] |= CaexObjectComparerResult.AttributeDataTypeDiff;
                CaexComparedObjects[keyPair] |= CaexObjectComparerResult.AttributeDiff;
            }

            // Same presence-then-value rule as the data type: a unit "mm" against no unit, or
            // against unit "m", sets AttributeUnitDiff and AttributeDiff.
            if (attribute.Unit.Exists() != compareWith.Unit.Exists() ||
                attribute.Unit.Exists() == true
                    && attribute.Unit.Value != compareWith.Unit.Value)
            {
                CaexComparedObjects[keyPair] |= CaexObjectComparerResult.AttributeUnitDiff;
                CaexComparedObjects[keyPair] |= CaexObjectComparerResult.AttributeDiff;
            }

            if (attribute.Value != compareWith.Value)
            {
                CaexComparedObjects[keyPair] |= CaexObjectComparerResult.AttributeValueDiff;
                CaexComparedObjects[keyPair] |= CaexObjectComparerResult.AttributeDiff;
            }

            // Nested child attributes are compared under the same pair key, so a difference in any
            // child marks this attribute's entry with AttributeDiff or AttributeCountDiff as well;
            // the returned value is not needed because it is that same entry.
            AttributesEquals(attribute, compareWith, UseDictionary);

            return CaexComparedObjects[keyPair];
        }

        /// <summary>
        /// Only attributes of the first object are walked, matched by name; an attribute that
        /// exists only in compareWith is noticed solely through the count check.
        /// </summary>
        public static CaexObjectComparerResult AttributesEquals(this CAEXObject withAttribute, CAEXObject compareWith, bool UseDictionary)
        {
            Tuple<CAEXBasicObject, CAEXBasicObject> keyPair = withAttribute.BeginCompare(compareWith);
            // Objects that do not both hold attributes are left at whatever their entry already
            // holds, IsEqual for a new pair.
            if (withAttribute is IObjectWithAttributes && compareWith is IObjectWithAttributes)
            {
                IObjectWithAttributes thisObjectWithAttributes = (IObjectWithAttributes)withAttribute;
                IObjectWithAttributes withObjectWithAttributes = (IObjectWithAttributes)compareWith;

                // Two lists with equal counts but different names pass this check; the name lookup
                // below then skips the unmatched ones, so no flag is set for them.
                if (thisObjectWithAttributes.getAttributeField().Count != withObjectWithAttributes.getAttributeField().Count)
                {
                    CaexComparedObjects[keyPair] |= CaexObjectComparerResult.AttributeCountDiff;
                }

                foreach (AttributeType attribute in thisObjectWithAttributes.getAttributeField())
                {
                    // Unnamed attributes cannot be matched and are skipped.
                    if (attribute.Name.Exists())
                    {
                        // When the name is missing on the other side the attribute is skipped
                        // silently; only a count mismatch would reveal it.
                        AttributeType attributeOther = withObjectWithAttributes.GetAttribute(attribute.Name.Value);
                        if (attributeOther != null)
                        {
                            // AttributeEquals recurses back into this method for child attributes,
                            // so nesting depth follows the attribute tree.
                            if (attribute.AttributeEquals(attributeOther, UseDictionary).HasFlag(CaexObjectComparerResult.AttributeDiff))
                            {
                                CaexComparedObjects[keyPair] |= CaexObjectComparerResult.AttributeDiff;
                            }
                        }
                    }
                }
            }

            return CaexComparedObjects[keyPair];
        }

        /// <summary>
        /// Compares only the CAEXPath values. With UseDictionary false no shared state is touched,
        /// and the result is just PathDiff or IsEqual.
        /// </summary>
        public static CaexObjectComparerResult CaexEquals(this CAEXObject caexBasicObj, CAEXObject compareWith, bool UseDictionary)
        {
            // Stays null when the dictionary is not used; every later use of it is guarded by
            // UseDictionary.
            Tuple<CAEXBasicObject, CAEXBasicObject> keyPair = null;

            if (UseDictionary)
            {
                keyPair = caexBasicObj.BeginCompare(compareWith);
            }

            var thisPath = caexBasicObj.CAEXPath();
            var withPath = compareWith.CAEXPath();
            // Paths are compared as exact values, so two objects with the same name under
            // different parents differ.
            if (!thisPath.Equals(withPath))
            {
                if (UseDictionary)
                {
                    CaexComparedObjects[keyPair] |= CaexObjectComparerResult.PathDiff;

                    return CaexComparedObjects[keyPair];
                }

                return CaexObjectComparerResult.PathDiff;
            }

            // With the dictionary, an equal path still returns the stored entry, which may already
            // hold flags from earlier comparisons of this pair.
            return UseDictionary ? CaexComparedObjects[keyPair] : CaexObjectComparerResult.IsEqual;
        }

        /// <summary>
        /// Outputs the different possible CaexObjectComparerResult values as string
        /// </summary>
        /// <param name="result">The CaexObjectComparerResult to evaluate</param>
        /// <returns>a string containing all contained flags</returns>
        public static string CaexObjectComparerResultString(CaexObjectComparerResult result)
        {
            // Writes one line for each listed flag that HasFlag reports as set, in the fixed order
            // below; if none of them is set the result is an empty string.
            StringBuilder sb = new StringBuilder();
            if (result.HasFlag(CaexObjectComparerResult.PathDiff))
                sb.AppendLine(CaexObjectComparerResult.PathDiff.ToString());
            if (result.HasFlag(CaexObjectComparerResult.InterfaceClassDiff))
                sb.AppendLine(CaexObjectComparerResult.InterfaceClassDiff.ToString());
            if (result.HasFlag(CaexObjectComparerResult.AttributeDiff))
                sb.AppendLine(CaexObjectComparerResult.AttributeDiff.ToString());
            if (result.HasFlag(CaexObjectComparerResult.AttributeDataTypeDiff))
                sb.AppendLine(CaexObjectComparerResult.AttributeDataTypeDiff.ToString());
            if (result.HasFlag(CaexObjectComparerResult.AttributeValueDiff))
                sb.AppendLine(CaexObjectComparerResult.AttributeValueDiff.ToString());
            if (result.HasFlag(CaexObjectComparerResult.AttributeUnitDiff))
                sb.AppendLine(CaexObjectComparerResult.AttributeUnitDiff.ToString());
            if (result.HasFlag(CaexObjectComparerResult.AttributeCountDiff))
                sb.AppendLine(CaexObjectComparerResult.AttributeCountDiff.ToString());
            if (result.HasFlag(CaexObjectComparerResult.RoleClassDiff))
                sb.AppendLine(CaexObjectComparerResult.RoleClassDiff.ToString());
            if (result.HasFlag(CaexObjectComparerResult.InterfaceCountDiff))
                sb.AppendLine(CaexObjectComparerResult.InterfaceCountDiff.ToString());
            if (result.HasFlag(CaexObjectComparerResult.InternalElementCountDiff))
                sb.AppendLine(CaexObjectComparerResult.InternalElementCountDiff.ToString());
            if (result.HasFlag(CaexObjectComparerResult.InternalElementDiff))
                sb.AppendLine(CaexObjectComparerResult.InternalElementDiff.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// Query is deferred: it reads the dictionary only when enumerated, and at least one
        /// comparison must have run first, since the dictionary is created lazily; changing the
        /// dictionary while enumerating throws.
        /// </summary>
        public static IEnumerable<Tuple<AttributeType, AttributeType, CaexObjectComparerResult>> DifferentAttributeTypes()
        {
            // Selects pairs whose first object is an AttributeType and whose entry carries
            // AttributeDiff, returning both objects and their full flag value.
            return CaexComparedObjects.Keys
                .Where(c => c.Item1 is AttributeType && CaexComparedObjects[c].HasFlag(CaexObjectComparerResult.AttributeDiff))
                .Select(s => new Tuple<AttributeType, AttributeType, CaexObjectComparerResult>((s.Item1 as AttributeType), (s.Item2 as AttributeType), CaexComparedObjects[s]));
        }

        /// <summary>
        /// Same deferred query as DifferentAttributeTypes, filtered to InterfaceClassType pairs
        /// flagged InterfaceClassDiff.
        /// </summary>
        public static IEnumerable<Tuple<InterfaceClassType, InterfaceClassType, CaexObjectComparerResult>> DifferentInterfaceClassTypes()
        {
            return CaexComparedObjects.Keys
                .Where(c => c.Item1 is InterfaceClassType && CaexComparedObjects[c].HasFlag(CaexObjectComparerResult.InterfaceClassDiff))
                .Select(s => new Tuple<InterfaceClassType, InterfaceClassType, CaexObjectComparerResult>((s.Item1 as InterfaceClassType), (s.Item2 as InterfaceClassType), CaexComparedObjects[s]));
        }

        /// <summary>
        /// Same deferred query, filtered to RoleClassType pairs flagged RoleClassDiff.
        /// </summary>
        public static IEnumerable<Tuple<RoleClassType, RoleClassType, CaexObjectComparerResult>> DifferentRoleClassTypes()
        {
            return CaexComparedObjects.Keys
                .Where(c => c.Item1 is RoleClassType && CaexComparedObjects[c].HasFlag(CaexObjectComparerResult.RoleClassDiff))
                .Select(s => new Tuple<RoleClassType, RoleClassType, CaexObjectComparerResult>((s.Item1 as RoleClassType), (s.Item2 as RoleClassType), CaexComparedObjects[s]));
        }

        /// <summary>
        /// An interface counts as different when its path differs or any of its attributes or its
        /// attribute count differs; each case adds InterfaceClassDiff to the pair's entry.
        /// </summary>
        public static CaexObjectComparerResult InterfaceEquals(this InterfaceClassType interfaceClass, InterfaceClassType compareWith, bool UseDictionary)
        {
            Tuple<CAEXBasicObject, CAEXBasicObject> keyPair = interfaceClass.BeginCompare(compareWith);

            // PathDiff itself is written to this entry only when UseDictionary is true.
            if (interfaceClass.CaexEquals(compareWith, UseDictionary).HasFlag(CaexObjectComparerResult.PathDiff))
                CaexComparedObjects[keyPair] |= CaexObjectComparerResult.InterfaceClassDiff;

            CaexObjectComparerResult attributeEquals = interfaceClass.AttributesEquals(compareWith, UseDictionary);
            if (attributeEquals.HasFlag(CaexObjectComparerResult.AttributeDiff)
                || attributeEquals.HasFlag(CaexObjectComparerResult.AttributeCountDiff))
                CaexComparedObjects[keyPair] |= CaexObjectComparerResult.InterfaceClassDiff;

            return CaexComparedObjects[keyPair];
        }

        /// <summary>
        /// No path comparison is made here, so internal elements at different paths can still
        /// compare equal; child internal elements are compared only by presence and count, not
        /// recursively.
        /// </summary>
        public static CaexObjectComparerResult InternalElementEquals(this InternalElementType internalElement, InternalElementType compareWith, bool UseDictionary)
        {
            Tuple<CAEXBasicObject, CAEXBasicObject> keyPair = internalElement.BeginCompare(compareWith);

            // Attribute or attribute-count differences escalate to InternalElementDiff on this
            // element's entry.
            CaexObjectComparerResult attributeEquals = internalElement.AttributesEquals(compareWith, UseDictionary);
            if (attributeEquals.HasFlag(CaexObjectComparerResult.AttributeDiff) || attributeEquals.HasFlag(CaexObjectComparerResult.AttributeCountDiff))
                CaexComparedObjects[keyPair] |= CaexObjectComparerResult.InternalElementDiff;

            // One side having external interfaces and the other none counts as an interface count
            // difference.
            if (internalElement.ExternalInterface.Exists != compareWith.ExternalInterface.Exists)
            {
                CaexComparedObjects[keyPair] |= CaexObjectComparerResult.InterfaceCountDiff;
                CaexComparedObjects[keyPair] |= CaexObjectComparerResult.InternalElementDiff;
            }
            else if (internalElement.ExternalInterface.Exists)
            {
                // Both sides have interfaces: counts are compared, then each interface of the base
                // element is matched by name.
                if (internalElement.ExternalInterface.Count != compareWith.ExternalInterface.Count)
                {
                    CaexComparedObjects[keyPair] |= CaexObjectComparerResult.InterfaceCountDiff;
                    CaexComparedObjects[keyPair] |= CaexObjectComparerResult.InternalElementDiff;
                }

                foreach (InterfaceClassType iface in internalElement.ExternalInterface)
                {
                    // Interfaces missing by name on the other side are skipped, so a rename with
                    // equal counts goes unflagged here.
                    InterfaceClassType ifaceOther = compareWith.ExternalInterfaces().FindFirstCaexObjectByName(iface.Name());
                    if (ifaceOther != null)
                    {
                        if (iface.InterfaceEquals(ifaceOther, UseDictionary).HasFlag(CaexObjectComparerResult.InterfaceClassDiff))
                        {
                            CaexComparedObjects[keyPair] |= CaexObjectComparerResult.InternalElementDiff;
                        }
                    }
                }
            }

            // Child internal elements follow the same presence-then-count rule, for example 3
            // children against 2 sets InternalElementCountDiff and InternalElementDiff.
            if (internalElement.InternalElement.Exists != compareWith.InternalElement.Exists)
            {
                CaexComparedObjects[keyPair] |= CaexObjectComparerResult.InternalElementCountDiff;
                CaexComparedObjects[keyPair] |= CaexObjectComparerResult.InternalElementDiff;
            }
            else if (internalElement.InternalElement.Exists)
            {
                if (internalElement.InternalElement.Count != compareWith.InternalElement.Count)
                {
                    CaexComparedObjects[keyPair] |= CaexObjectComparerResult.InternalElementCountDiff;
                    CaexComparedObjects[keyPair] |= CaexObjectComparerResult.InternalElementDiff;
                }
            }

            return CaexComparedObjects[keyPair];
        }

        /// <summary>
        /// Clears all recorded pairs but keeps the dictionary instance; call it before a new
        /// comparison run so old flags do not mix into new results.
        /// </summary>
        public static void ResetComparerResult()
        {
            if (CaexComparedObjects != null)
            {
                CaexComparedObjects.Clear();
            }
        }

        /// <summary>
        /// Compares two role classes and records their differences
        /// </summary>
        /// <param name="roleClass">The base (old element) to be used as reference for comparison</param>
        /// <param name="compareWith">The varied (new element) being compared to base element</param>
        /// <param name="UseDictionary">Whether the path comparison records its result in the dictionary</param>
        /// <returns>a CaexObjectComparerResult showing the differences between the base and varied element</returns>
        public static CaexObjectComparerResult RoleClassEquals(this RoleFamilyType roleClass, RoleFamilyType compareWith, bool UseDictionary)
        {
            // Mirrors InternalElementEquals for role classes, but also compares paths and marks
            // everything with RoleClassDiff; interfaces are matched by name and compared, while
            // child role classes are not compared.
            Tuple<CAEXBasicObject, CAEXBasicObject> keyPair = roleClass.BeginCompare(compareWith);

            if (roleClass.CaexEquals(compareWith, UseDictionary).HasFlag(CaexObjectComparerResult.PathDiff))
                CaexComparedObjects[keyPair] |= CaexObjectComparerResult.RoleClassDiff;

            CaexObjectComparerResult attributeEquals = roleClass.AttributesEquals(compareWith, UseDictionary);
            if (attributeEquals.HasFlag(CaexObjectComparerResult.AttributeDiff)
                || attributeEquals.HasFlag(CaexObjectComparerResult.AttributeCountDiff))
                CaexComparedObjects[keyPair] |= CaexObjectComparerResult.RoleClassDiff;

            // Presence mismatch of external interfaces counts as InterfaceCountDiff, as for
            // internal elements.
            if (roleClass.ExternalInterface.Exists != compareWith.ExternalInterface.Exists)
            {
                CaexComparedObjects[keyPair] |= CaexObjectComparerResult.InterfaceCountDiff;
                CaexComparedObjects[keyPair] |= CaexObjectComparerResult.RoleClassDiff;
            }
            else if (roleClass.ExternalInterface.Exists)
            {
                if (roleClass.ExternalInterface.Count != compareWith.ExternalInterface.Count)
                {
                    CaexComparedObjects[keyPair] |= CaexObjectComparerResult.InterfaceCountDiff;
                    CaexComparedObjects[keyPair] |= CaexObjectComparerResult.RoleClassDiff;
                }

                // Each base interface found by name on the other side is compared in full, and its
                // own entry is recorded too.
                foreach (InterfaceClassType iface in roleClass.ExternalInterface)
                {
                    InterfaceClassType ifaceOther = compareWith.ExternalInterfaces().FindFirstCaexObjectByName(iface.Name());
                    if (ifaceOther != null)
                    {
                        if (iface.InterfaceEquals(ifaceOther, UseDictionary).HasFlag(CaexObjectComparerResult.InterfaceClassDiff))
                        {
                            CaexComparedObjects[keyPair] |= CaexObjectComparerResult.RoleClassDiff;
                        }
                    }
                }
            }

            return CaexComparedObjects[keyPair];
        }

        /// <summary>
        /// Every public comparison starts here; it is the only place that creates the dictionary
        /// and inserts new keys.
        /// </summary>
        private static Tuple<CAEXBasicObject, CAEXBasicObject> BeginCompare(this CAEXObject caexBasicObj, CAEXObject compareWith)
        {
            if (CaexComparedObjects == null)
                CaexComparedObjects = new Dictionary<Tuple<CAEXBasicObject, CAEXBasicObject>, CaexObjectComparerResult>();

            var keyPair = new Tuple<CAEXBasicObject, CAEXBasicObject>(caexBasicObj, compareWith);

            // An existing entry is kept as it is, which is why repeated comparisons accumulate
            // flags instead of starting from IsEqual.
            if (!CaexComparedObjects.ContainsKey(keyPair))
                CaexComparedObjects.Add(keyPair, CaexObjectComparerResult.IsEqual);
            return keyPair;
        }

        /// <summary>
        /// Linear search; with duplicate names the first match in collection order wins, and null
        /// means no object has that name.
        /// </summary>
        private static T FindFirstCaexObjectByName<T>(this IEnumerable<T> collection, string name) where T : CAEXObject
        {
            foreach (var obj in collection)
                if (obj.Name() == name)
                    return obj;
            return null;
        }
    }
}
