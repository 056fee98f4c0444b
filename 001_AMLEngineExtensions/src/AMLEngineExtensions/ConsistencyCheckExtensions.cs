namespace AMLEngineExtensions
{
    using CAEX_ClassModel;
    using CAEX_ClassModel.Validation;
    using System.Collections.Generic;
    using System.Linq;

    public static class ConsistencyCheckExtensions
    {
        /// <summary>
        /// Validate in a CAEXDocument all IDs. Additionally validates if all IDs of objects with same
        /// tagnames are unique. This is necessary to enable the possiblity to guarantee references with Altova XmlSpy
        /// Validation: <br />
        /// - there shouldn't be two or more IDs with the same value 
        /// And for Node elements with same tagname:
        /// - there shouldn't be two or more IDs with the same value.
        /// See also http://examples.oreilly.com/9780596003807/c06.html
        /// </summary>
        /// <param name="myDoc">The document</param>
        /// <param name="IDAndNameErrorList">Contains all new errors: key is text, item is the CAEX object.</param>
        /// <param name="autoRepair">automatically repair each reported issue with the document's available repair options</param>
        /// <returns>How many IDs have duplicates? 0 means: validated without any errors.</returns>
        [System.Obsolete]
        public static int CheckFastMultipleIDs(this CAEXDocument myDoc, ref Dictionary<string, CAEXBasicObject> IDAndNameErrorList, bool autoRepair = false)
        {
            // A caller-supplied list is extended rather than replaced, so earlier entries remain
            // and are included in the returned count.
            if (IDAndNameErrorList == null)
            {
                IDAndNameErrorList = new Dictionary<string, CAEXBasicObject>();
            }

            int count = 0;

            foreach (ValidationElement vElem in myDoc.ValidateIDsAndNames())
            {
                if (autoRepair)
                {
                    // Repair is applied before the issue is logged, with every repair option the
                    // element offers.
                    myDoc.Repair(vElem, vElem.AvailableRepairOptions);
                }

                count++;

                // The counter is incremented both before and in this call, so entry numbers
                // advance by two per issue, starting at 1.
                AddErrorToIDErrorList(IDAndNameErrorList, string.Format("[{0}] {1}", count++,
                                                                        vElem.OldGeneratedValidationText),
                                      vElem.CAEXElement);
            }

            // The summary line is added to the list when repairing, but is not counted.
            int issueCount = IDAndNameErrorList.Count();
            if ((issueCount > 0) && autoRepair)
            {
                AddErrorToIDErrorList(IDAndNameErrorList, "Result: " + issueCount.ToString() + 
                    " issues ID issues are found. Most of them are automatically repaired in memory."
                    , null);
            }


            return issueCount;
        }

        /// <summary>
        /// Validates if all referenced references exists.
        /// 
        /// Allows to validate on DOM level BEFORE serializing to enable
        /// the possibility to guarantee references with Altova XmlSpy.
        /// Especially linked references of CAEX documents cannot be identified by the Altova budget version
        /// 
        /// Validation: References must point to a isting element:
        ///  - RoleRequirements may point to a appropriate RoleClass
        ///  - SystemUnitClass may point to a appropriate SystemUnitClass
        ///  - InterfaceClasses may point to another InterfaceClass
        ///  - InternalLinks may point to an existing ExternalInterface
        ///  - ExternalInterfaces have to be incorporated to a logical tree
        ///  - Linked documents have to be resolvable in a specified dictionary
        ///  
        /// </summary>
        /// <param name="myDoc">The base document</param>
        /// <param name="referenceErrorList">Contains all new errors: key is text, item is the CAEX object. Errors itself are not
        /// repairable.</param>
        /// <returns>How many links are errors referenced? 0 means: validated without any errors.</returns>
        [System.Obsolete]
        public static int CheckFastReferenceConsistency(this CAEXDocument myDoc, ref Dictionary<string, CAEXBasicObject> referenceErrorList)
        {
            // Unlike the ID check, any list passed in is discarded and replaced.
            referenceErrorList = new Dictionary<string, CAEXBasicObject>();

            int i = 0;

            foreach (ValidationElement caexError in myDoc.ValidateReferences())
            {
                // Keys must be unique; the running number prefix keeps identical messages from
                // colliding in Add.
                referenceErrorList.Add(string.Format("[{0}] {1}", (++i),
                                                                            caexError.OldGeneratedValidationText), caexError.CAEXElement);
            }

            return referenceErrorList.Count();
        }

        private static void AddErrorToIDErrorList(Dictionary<string, CAEXBasicObject> IDErrorList, string newErrorEntry, CAEXBasicObject obj)
        {
            IDErrorList.Add(newErrorEntry, obj);
        }

        /// <summary>
        /// Searches in all objects of the collection for a caexObject with same caexObject.Name 
        /// WARNING:  Collection MUST contain objects of same type!
        /// Name is seen to be unique,
        /// if there are no objects with same type and same Name in the collection.
        /// Can be useful to make sure UNIQUE Name - e.g. before creating new Stations etc.
        /// </summary>
        /// <param name="caexObjects">The collection to be searched</param>
        /// <param name="caexObject">The CAEX object to be checked</param>
        /// <returns>True if no entry with same Name found, false otherwise.</returns>
        public static bool NameIsUnique<T>(this IEnumerable<T> caexObjects, CAEXObject caexObject) where T : CAEXObject
        {
            // An object without a name or with an empty name is never reported unique; a null
            // collection counts as unique.
            if (caexObject.Name.Exists() && (!string.IsNullOrEmpty(caexObject.Name.Value)))
            {
                // The comparison covers the object itself if it is in the collection, so it then
                // returns false.
                return (caexObjects == null || !caexObjects.Any(c => c.Name.Exists() && (caexObject.Name.Value == c.Name.Value)));
            }

            return false;
        }

        /// <summary>
        /// Run the ID validation with automatic repair and create a log holding all issues found.
        /// </summary>
        /// <param name="myDoc">The CAEXdoc being modified</param>
        /// <param name="repairList">Receives the reported issues</param>
        /// <returns>The number of repair actions or changes made</returns>
        [System.Obsolete]
        public static int RepairCAEXDoc(this CAEXDocument myDoc, ref Dictionary<string, CAEXBasicObject> repairList)
        {
            // Any entries already in repairList are kept and counted, and the returned count
            // includes the summary line added on repair.
            CheckFastMultipleIDs(myDoc, ref repairList, autoRepair: true);

            return repairList.Count;
        }
    }
}
