using System;
using System.Collections.Generic;
using System.Linq;
using CAEX_ClassModel;

namespace AMLEngineExtensions
{
    /// <summary>
    /// Contains extensions used for iterating over CAEX objects
    /// </summary>
    public static class ActionExtensions
    {
        /// <summary>
        /// Iterates a <b>breadth first</b> the source collection for the first object matching the predicate condition, or its children.
        /// </summary>
        /// <typeparam name="T">the type of the iterated object, must be derived from CAEXBasicObject</typeparam>
        /// <param name="source">a group of objects</param>
        /// <param name="childrenSelector">the childrens' collection selector</param>
        /// <param name="condition">the predicate</param>
        /// <returns>the first object found or null if no object match the predicate</returns>
        /// <example>
        /// If we consider we have a plant in which a role requirements exists that <i>RefBaseRoleClassPath</i> has its <i>RoleClass</i> like (*) meaning any role class from the role class lib <i>RC_L</i> ,  we need to find the first internal element in the plant supporting this role:
        /// this could easily done using the following code:
        /// var firstInternalElementWithSpecifiedRefBaseRoleClassPath = 
        ///    this. SUCLib.First().SystemUnitClass.First().InternalElementChildren().FirstOrDefaultFromMany(ie => ie.InternalElementChildren(),
        ///            ie => ie.IsRefBaseRoleClassPathFullfilled(RefBaseRoleClassPath));
        /// </example>
        public static T FirstOrDefaultFromMany<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> childrenSelector, Predicate<T> condition)
            where T : CAEX_ClassModel.CAEXBasicObject
        {

            // A null or empty level ends the search with null; this is also how the recursion
            // stops once a level has no more children.
            if (source == null || !source.Any())
                return (default(T));

            // Only the current level is tested here, so every object at one depth is checked
            // before any object one level deeper.
            T result = source.FirstOrDefault(t => condition(t));
            // Equals is used because T is only constrained to a class type, so null is the one
            // value that means no match at this level.
            if (!Equals(result, null))
                return result;

            // All children of the whole level are flattened into the next level and searched
            // again. The query is lazy, so Any and FirstOrDefault each enumerate it again, and
            // childrenSelector runs more than once per object. It must not return null, because
            // SelectMany throws on a null child collection. A cyclic child graph with no match
            // never ends.
            return source.SelectMany(childrenSelector).FirstOrDefaultFromMany<T>(childrenSelector, condition);
        }

        /// <summary>
        /// This method iterates the group source and executes the action for each item
        /// </summary>
        /// <typeparam name="T">the type of object, derived from CAEXBasicObject</typeparam>
        /// <param name="source">a collection of CAEXBasicObjects</param>
        /// <param name="action">the action to be executed</param>
        public static void ForEachCAEXBasicObject<T>(this IEnumerable<T> source, Action<T> action) where T : CAEX_ClassModel.CAEXBasicObject
        {
            // A null source or a null action makes the call do nothing, with no exception.
            if (source != null && action != null)
            {                
                // The source is enumerated exactly once, in its own order. The action should not
                // add or remove items of this collection, since most collections throw when
                // changed during a foreach.
                foreach (T caexObject in source)
                {                    
                    action(caexObject);
                }               
            }
        }

        /// <summary>
        /// Executes the action for each object in the collection if the predicate condition is true.
        /// </summary>
        /// <typeparam name="T">type of the CAEXBasicObject</typeparam>
        /// <param name="source">a collection of type T CAEXBasicObjects</param>
        /// <param name="action">the action to be executed</param>
        /// <param name="condition">the predicate condition</param>
        public static void ForEachCAEXBasicObject<T>(this IEnumerable<T> source, Action<T> action, Predicate<T> condition) where T : CAEX_ClassModel.CAEXBasicObject
        {
            // A null source or action is ignored, but condition is not checked, so a null
            // condition throws on the first item.
            if (source != null && action != null)
            {
                foreach (T caexObject in source)
                {
                    // The condition is evaluated for each item before the action, so the action
                    // never sees an item the predicate rejected.
                    if (condition(caexObject))
                        action(caexObject);
                }
            }
        }

        /// <summary>
        /// Executes the action for each external interface of a system unit class.
        /// </summary>
        /// <param name="systemUnitClass">the system unit class instance</param>
        /// <param name="action">the action to be executed</param>
        public static void ForEachExternalInterface(this SystemUnitClassType systemUnitClass, Action<InterfaceClassType> action)
        {
            // The Exists guard skips the call when there is no ExternalInterface element. Because
            // the action is wrapped in a lambda, a null action is not caught by the inner null
            // check and throws on the first interface.
            if (systemUnitClass != null && systemUnitClass.ExternalInterface.Exists)
            {
                systemUnitClass.ExternalInterfaces()
                    .ForEachCAEXBasicObject((ie) =>
                {
                    action(ie);
                }
                    );
            }

        }

        /// <summary>
        /// Executes the action for each instance hierarchy that exists at a CAEXFileType.
        /// </summary>
        /// <param name="caexFile">the CAEXFile</param>
        /// <param name="action">the action to be executed</param>
        /// <remarks>
        /// For this function the CAEXFile must not be null and at least one instance hierarchy must exists. You may wish to verify also if any instance hierarchy exists using property InstanceHierarchy.Exists
        /// </remarks>
        public static void ForEachInstanceHierarchy(this CAEXFileType caexFile, Action<InstanceHierarchyType> action)
        {
            // With a null file or no InstanceHierarchy element the action is never called. A null
            // action throws only once a hierarchy is present.
            if (caexFile != null && caexFile.InstanceHierarchy.Exists)
            {
                caexFile.InstanceHierarchies().ForEachCAEXBasicObject((ih) =>
                {
                    action(ih);
                });
            }
        }

        /// <summary>
        /// Executes the action for each direct child interface class of an interface class
        /// </summary>
        public static void ForEachInterfaceClass(this InterfaceFamilyType interfaceClass, Action<InterfaceFamilyType> action)
        {
            // Only direct children are visited; grandchildren need a nested call of this method
            // inside the action.
            if (interfaceClass != null && interfaceClass.InterfaceClass.Exists)
            {
                interfaceClass.InterfaceClassChildren().ForEachCAEXBasicObject((ic) =>
                {
                    action(ic);
                }
                    );
            }
        }
        /// <summary>
        /// Executes the action for each interface class library of a CAEX file
        /// </summary>
        public static void ForEachInterfaceClassLib(this CAEX_ClassModel.CAEXFileType caexFile, Action<CAEX_ClassModel.InterfaceClassLibType> action)
        {
            // Each interface class library is visited in document order. Nothing is done when the
            // file is null or has no library.
            if (caexFile != null && caexFile.InterfaceClassLib.Exists)
            {
                caexFile.InterfaceClassLibraries().ForEachCAEXBasicObject((lib) =>
                {
                    action(lib);
                }
                    );
            }

        }

        /// <summary>
        /// Executes the action for each direct internal element of a system unit class
        /// </summary>
        public static void ForEachInternalElement(this SystemUnitClassType systemUnitClass, Action<InternalElementType> action)
        {
            // Only direct internal elements of this class are visited, not nested ones; use
            // FirstOrDefaultFromMany or a nested call to go deeper.
            if (systemUnitClass != null && systemUnitClass.InternalElement.Exists)
            {
                systemUnitClass.InternalElementChildren().ForEachCAEXBasicObject((ie) =>
                {
                    action(ie);
                }
                    );
            }

        }

        /// <summary>
        /// Only direct required role classes are executed.
        /// </summary>
        /// <param name="action">action to be executed with passing a required role class</param>
        public static void ForEachRequiredRoleClass(this InternalElementType internalElement, Action<RoleRequirementsType> action)
        {
            // The Cast converts each entry to RoleRequirementsType lazily, so an entry of another
            // type throws InvalidCastException during iteration.
            if (internalElement != null && internalElement.RoleRequirements.Exists)
            {
                // execute action on required role classes
                internalElement.RoleRequirements.Cast<RoleRequirementsType>()
                    .ForEachCAEXBasicObject((rrq) =>
                {
                    action(rrq);
                }
                    );
            }
        }

        /// <summary>
        /// Executes the action for each direct child role class of a role class
        /// </summary>
        public static void ForEachRoleClass(this RoleFamilyType roleClass, Action<RoleFamilyType> action)
        {
            // Only direct child role classes are visited. Nothing runs for a null role class or
            // one with no RoleClass element.
            if (roleClass != null && roleClass.RoleClass.Exists)
            {
                roleClass.RoleClassChildren().ForEachCAEXBasicObject((rl) =>
                {
                    action(rl);
                }
                    );
            }
        }
        /// <summary>
        /// Executes the action for each role class library of a CAEX file
        /// </summary>
        public static void ForEachRoleClassLib(this CAEXFileType caexFile, Action<RoleClassLibType> action)
        {
            // Each role class library is passed to the action in document order.
            if (caexFile != null && caexFile.RoleClassLib.Exists)
            {
                caexFile.RoleClassLibraries().ForEachCAEXBasicObject((rlib) =>
                {
                    action(rlib);
                }
                    );
            }
        }

        /// <summary>
        /// Executes the action for each supported role class of a system unit class
        /// </summary>
        /// <param name="action">
        /// the action to be taken on a supported role class</param>
        public static void ForEachSupportedRoleClass(this SystemUnitClassType systemUnitClass, Action<SupportedRoleClassType> action)
        {
            // The cast is lazy, like the one for role requirements, so an entry that is not a
            // SupportedRoleClassType fails inside the loop.
            if (systemUnitClass != null && systemUnitClass.SupportedRoleClass.Exists)
            {
                systemUnitClass.SupportedRoleClass
                    .Cast<SupportedRoleClassType>()
                    .ForEachCAEXBasicObject((src) =>
                {
                    action(src);
                }
                    );
            }
        }

        /// <summary>
        /// Executes the action for each direct child system unit class of a system unit class
        /// </summary>
        public static void ForEachSystemUnitClass(this SystemUnitFamilyType systemUnitClass, Action<SystemUnitFamilyType> action)
        {
            // Only direct child system unit classes are visited; deeper levels need recursion in
            // the action.
            if (systemUnitClass != null && systemUnitClass.SystemUnitClass.Exists)
            {
                systemUnitClass.SystemUnitClassChildren().ForEachCAEXBasicObject((suc) =>
                {
                    action(suc);
                }
                    );
            }
        }
        /// <summary>
        /// Executes the action for each system unit class library of a CAEX file
        /// </summary>
        public static void ForEachSystemUnitClassLib(this CAEXFileType caexFile, Action<SystemUnitClassLibType> action)
        {
            // Nothing happens for a null file or one with no SystemUnitClassLib element.
            if (caexFile != null && caexFile.SystemUnitClassLib.Exists)
            {
                caexFile.SystemUnitClassLibraries().ForEachCAEXBasicObject((lib) =>
                {
                    action(lib);
                }
                    );
            }
        }
    }
}
