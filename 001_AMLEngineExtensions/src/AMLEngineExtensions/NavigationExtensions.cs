using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

using CAEX_ClassModel;

namespace AMLEngineExtensions
{
    public static class NavigationExtensions
    {

        #region Node extension

        /// <summary>
        /// Get the CAEX Type by using an XmlNode.
        /// The types are assigned in the file CAEXTypeDict.
        /// </summary>
        /// <param name="node"></param>
        /// <returns>The type of the XmlNode</returns>
        public static Type CAEXType(this XmlNode node)
        {
            Type type;

            // Lookup is by the qualified node name, prefix included. Unknown names give
            // typeof(void) instead of null.
            if (CAEXTypeDict.Instance.TryGetValue(node.Name, out type))
            {
                return type;
            }
            else
                return typeof(void);
        }

        /// <summary>
        /// Get CAEX Object by using a XmlNode. The type of the object is defined by the node.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="node"></param>
        /// <returns></returns>
        public static T CreateCAEXWrapper<T>(this XmlNode node) where T : CAEXBasicObject
        {
            return CAEXBasicObject.CreateCAEXWrapper<T>(node);
        }

        /// <summary>
        /// Get CAEX Object by using a XmlNode. The type of the object is defined by the node.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static CAEXBasicObject CreateCAEXWrapper(this XmlNode node)
        {
            return CAEXBasicObject.CreateCAEXWrapper(node);
        }


        #endregion

        #region Navigation extention

        public static T FindByID<T>(this CAEXBasicObject obj, string guid) where T : CAEXBasicObject
        {
            // The leading // searches the whole owner document from its root, not just the subtree
            // of obj. The first match in document order wins if IDs repeat.
            XmlNode n = obj.Node.SelectSingleNode("//*[@ID=" + ToXPathLiteral(guid) + "]");

            if (n != null)
            {
                return n.CreateCAEXWrapper<T>();
            }
            else
                return null;
        }


        public static CAEXBasicObject FindByID(this CAEXBasicObject obj, string guid)
        {
            // Same document-wide search as the generic overload; the wrapper type is taken from
            // the node name, not from the caller.
            XmlNode n = obj.Node.SelectSingleNode("//*[@ID=" + ToXPathLiteral(guid) + "]");

            if (n != null)
            {
                return n.CreateCAEXWrapper();
            }
            else
                return null;
        }

        /// <summary>
        /// Builds an XPath string literal for the given value, quoting it safely.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string ToXPathLiteral(string value)
        {
            // A null ID becomes the empty literal, so the query only matches elements whose ID
            // attribute is present and empty.
            if (value == null)
                return "''";
            // A value without apostrophes is wrapped in single quotes; one with apostrophes but no
            // double quotes is wrapped in double quotes instead.
            if (!value.Contains("'"))
                return "'" + value + "'";
            if (!value.Contains("\""))
                return "\"" + value + "\"";
            // Values with both quote kinds are split at each apostrophe and rejoined with concat,
            // because an XPath 1.0 literal has no escape syntax. For example, a'b"c becomes
            // concat('a',"'",'b"c').
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Find an object by a given XPath.
        /// The XPath is relative to the instance hierarchy.
        /// Pleas note: The caexFile must contain a instance hierarchy.
        /// 
        /// Example:
        ///     myCaexFile.FindByXPath<InterfaceClassType>("RD/Simple_Mixer/Powerconsumption")
        /// 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="caexFile"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static T FindByXPath<T>(this CAEXFileType caexFile, string path) where T : CAEXBasicObject
        {
            // The path is resolved by getReferencedClass on the file, not by XPath evaluation.
            // Null is returned when nothing is found.
            XmlNode n = caexFile.getReferencedClass(path);
            if (n != null)
            {
                return n.CreateCAEXWrapper<T>();
            }
            else
                return null;
        }


        /// <summary>
        /// Find an object by a given XPath.
        /// The XPath is relative to the instance hierarchy.
        /// Pleas node: The caexFile must contain a instance hierarchy.
        /// 
        /// Example:
        ///     myCaexFile.FindByXPath("RD/Simple_Mixer/Powerconsumption")
        /// 
        /// </summary>
        /// <param name="caexFile"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static CAEXBasicObject FindByXPath(this CAEXFileType caexFile, string path)
        {
            XmlNode n = caexFile.getReferencedClass(path);
            if (n != null)
            {
                return n.CreateCAEXWrapper();
            }
            else
                return null;
        }

        /// <summary>
        /// Find an object by a given XPath.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="xPath"></param>
        /// <returns></returns>
        public static T FindByXPath<T>(this CAEXBasicObject obj, string xPath) where T : CAEXBasicObject
        {
            // The XPath is evaluated with obj's node as the context, so relative paths start there
            // and paths with a leading slash start at the document root.
            XmlNode n = obj.Node.SelectSingleNode(xPath);
            if (n != null)
            {
                return n.CreateCAEXWrapper<T>();
            }
            else
                return null;
        }

        /// <summary>
        /// Find an object by a given XPath.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="xPath"></param>
        /// <returns></returns>
        public static CAEXBasicObject FindByXPath(this CAEXBasicObject obj, string xPath)
        {
            XmlNode n = obj.Node.SelectSingleNode(xPath);
            if (n != null)
            {
                return n.CreateCAEXWrapper();
            }
            else
                return null;
        }

        
        /// <summary>
        /// fast search for path - only searched in instance hierarchy
        /// </summary>
        /// <param name="cObj">object whose parent class is checked when the path is not found in the file.</param>
        /// <param name="Path">the search path</param>
        /// <returns>Returns either the found element or null on no hit</returns>
        public static CAEXObject FindFastByPath(this CAEXObject cObj, CAEXFileType myCAEXFile, string Path)
        {
            //special case for searching in an instance hierarchy referenced by an external interface/role/sut
            CAEXObject found = myCAEXFile.FindFastByPath(Path, false);
            if (found != null)
            {
                return found;
            }

            // When the path is not found in the file, the only fallback is for a class whose
            // direct parent is itself a class whose plain name equals the path. This matches a
            // name, not a full path.
            if (cObj is RoleClassType
                || cObj is SystemUnitClassType
                || cObj is InterfaceClassType)
            {
                var parent = (CAEXObject)cObj.GetParent();
                if (parent is SystemUnitClassType
                    || parent is InterfaceClassType
                    || parent is RoleClassType)
                {
                    if (parent.Name.Exists() && (parent.Name.Value == Path))
                    {
                        return parent;
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// fast search for path - only searched in instance hierarchy
        /// </summary>
        /// <param name="cObj">object whose parent class is checked when the path is not found in the file.</param>
        /// <param name="Path">the search path</param>
        /// <returns>Returns either the found element or null on no hit</returns>
        public static CAEXObject FindFastByPath(this CAEXFileType myCAEXFile, CAEXObject cObj, string Path)
        {
            //special case for searching in an instance hierarchy referenced by an external interface/role/sut
            CAEXObject found = myCAEXFile.FindFastByPath(Path, false);
            if (found != null)
            {
                return found;
            }

            // Same fallback as the other overload: only a direct parent class whose name equals
            // the path is accepted.
            if (cObj is RoleClassType
                || cObj is SystemUnitClassType
                || cObj is InterfaceClassType)
            {
                var parent = (CAEXObject)cObj.GetParent();
                if (parent is SystemUnitClassType
                    || parent is InterfaceClassType
                    || parent is RoleClassType)
                {
                    if (parent.Name.Exists() && (parent.Name.Value == Path))
                    {
                        return parent;
                    }
                }
            }
            return null;
        }


        public static void GetAllLibraryClasses(this CAEXObject obj, List<CAEXObject> ClassesList)
        {  
            if (obj is SystemUnitClassLibType 
                || obj is SystemUnitFamilyType)
            {
                // Descendants are matched at any depth, so classes nested inside other classes are
                // included. The list is appended to, never cleared, so repeated calls add
                // duplicates.
                var cNI = obj.Node.CreateNavigator().SelectDescendants("SystemUnitClass", "", false);
                while (cNI.MoveNext())
                {
                    ClassesList.Add(new SystemUnitFamilyType(cNI.Current.UnderlyingObject as XmlNode));
                }
            }
            else if (obj is RoleClassLibType 
                || obj is RoleFamilyType)
            {
                var cNI = obj.Node.CreateNavigator().SelectDescendants("RoleClass", "", false);
                while (cNI.MoveNext())
                {
                    ClassesList.Add(new RoleFamilyType(cNI.Current.UnderlyingObject as XmlNode));
                }
            }
            else if (obj is InterfaceClassLibType 
                || obj is InterfaceFamilyType)
            {
                var cNI = obj.Node.CreateNavigator().SelectDescendants("InterfaceClass", "", false);
                while (cNI.MoveNext())
                {
                    ClassesList.Add(new InterfaceFamilyType(cNI.Current.UnderlyingObject as XmlNode));
                }
            }

        }

        public static List<InternalElementType> GetAllParentInternalElements(this CAEXObject obj)
        {
            List<InternalElementType> ret = new List<InternalElementType>();

            // SelectAncestors returns the nearest ancestor first. Inserting at index 0 reverses
            // that, so the list runs from the outermost InternalElement down to the direct parent.
            var cNI = obj.Node.CreateNavigator().SelectAncestors("InternalElement", "", false);
            while (cNI.MoveNext())
            {
                ret.Insert(0, new InternalElementType(cNI.Current.UnderlyingObject as XmlNode));
            }
            return ret;
        }


        public static IEnumerable<T> GetAncestors<T>(this CAEXBasicObject obj)
            where T : CAEXBasicObject
        {
            CAEXBasicObject node = obj;

            // The loop stops after the CAEXFileType is reached, and it is yielded only if it is a
            // T. It also stops when GetParent returns null before a CAEXFileType is reached.
            do
            {
                node = node.GetParent();
                if ((node != null) && (node is T))
                    yield return (T)node;

            } while (node != null && !(node is CAEXFileType));
        }

        /// <summary>
        /// This Method is only intended for CAEXBasicObject Wrapper 
        /// and walks up until the next class library is reached
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static T GetClassLibrary<T>(this CAEXBasicObject obj) where T : CAEXBasicObject
        {
            CAEXBasicObject node = obj;

            do
            {
                node = node.GetParent();
                // The match is wrapped again from its node, so the caller gets a fresh wrapper of
                // type T rather than the wrapper returned by GetParent.
                if (node is T)
                    return CreateCAEXWrapper<T>(node.Node);

            } while (node != null && !(node is CAEXFileType));

            return null;
        }

        public static void GetInternalElementsAndExternalInterfaces(this CAEXObject obj, List<CAEXObject> IesAndIfs)
        {
            // The list is filled in depth-first order: each InternalElement comes before its
            // nested elements, then its interfaces. Instance hierarchies and class families are
            // descended into but are not added themselves.
            if (obj is InstanceHierarchyType)
            {
                foreach (Object item in ((InstanceHierarchyType)obj).InternalElement)
                {
                    // The casts assume the InternalElement collection only holds
                    // InternalElementType items; anything else throws InvalidCastException.
                    GetInternalElementsAndExternalInterfaces((InternalElementType)item, IesAndIfs);
                }
            }
            if (obj is SystemUnitFamilyType)
            {
                foreach (Object item in ((SystemUnitFamilyType)obj).InternalElement)
                {
                    GetInternalElementsAndExternalInterfaces((InternalElementType)item, IesAndIfs);
                }

                foreach (Object item in ((SystemUnitFamilyType)obj).ExternalInterface)
                {
                    GetInternalElementsAndExternalInterfaces((InterfaceClassType)item, IesAndIfs);
                }
            }
            // This check is separate from the ones above, not an else branch. A
            // SystemUnitFamilyType that is also an InternalElementType is visited by both, so its
            // children would be listed twice.
            if (obj is InternalElementType)
            {
                IesAndIfs.Add(obj);

                foreach (Object item in ((InternalElementType)obj).InternalElement)
                {
                    GetInternalElementsAndExternalInterfaces((InternalElementType)item, IesAndIfs);
                }

                foreach (Object item in ((InternalElementType)obj).ExternalInterface)
                {
                    GetInternalElementsAndExternalInterfaces((InterfaceClassType)item, IesAndIfs);
                }
            }
            else if (obj is InterfaceClassType)
            {
                IesAndIfs.Add(obj);
            }
        }

        /// <summary>
        /// returns the first library element e.g. RoleClassLibType or SystemUnitClassLibType
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static CAEXObject GetLibraryOfCaexObject(this CAEXBasicObject obj)
        {
            CAEXBasicObject node = obj;

            do
            {
                node = BasicExtensions.GetParent(node);
                // The first library or instance hierarchy found going up is returned, so an object
                // nested in several containers gets the nearest one.
                if (node is SystemUnitClassLibType)
                {
                    return (SystemUnitClassLibType)node;
                }
                else if (node is RoleClassLibType)
                {
                    return (RoleClassLibType)node;
                }
                else if (node is InterfaceClassLibType)
                {
                    return (InterfaceClassLibType)node;
                }
                else if (node is InstanceHierarchyType)
                {
                    return (InstanceHierarchyType)node;
                }
            } while (node != null && !(node is CAEXFileType));

            return null;
        }

        /// <summary>
        /// This Methode assumes that the Parent-Node or a class defined in schema are used as object.
        /// e.g. InternalElement, SystemUnitClassLibType, AttributeType ...
        /// Not suited to navigate in a single value of a CAEX element.
        /// e.g. RefBaseClassPath, Value, CDATA ...
        /// Use Node element instead.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static T GetParent<T>(this CAEXBasicObject obj) where T : CAEXBasicObject
        {
            // The parameter name reported is "node", not "obj".
            if (obj == null)
                throw new ArgumentNullException("node");

            if (obj.Node == null)
                throw new ArgumentException("The object is not attached to an XmlNode");

            // A node with no parent throws here, while GetParentNodeName returns an empty string
            // in the same case.
            if (obj.Node.ParentNode == null)
                throw new XmlException("The object has no parent");

            return obj.Node.ParentNode.CreateCAEXWrapper<T>();
        }

        /// <summary>
        /// not really a "parent", but the experiment showed, it's functionality will appear useful 
        /// e.g. to check if the current InternalElement is among the Parents of Internal-Elements 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string GetParentNodeName(this CAEXBasicObject obj)
        {
            // An unattached or parentless object gives an empty string, so callers cannot tell it
            // apart from a parent whose name is empty.
            if (obj.Node == null)
                return "";

            if (obj.Node.ParentNode == null)
                return "";



            return obj.Node.ParentNode.Name;
        }

        public static CAEXDocument OwnerDocument(this Altova.Xml.TypeBase elem)
        {

            // A new model and document wrapper are built on every call. CAEXFile is set to the
            // first CAEXFile element of the owner document.
            CAEX_ClassModel2 caex2 = new CAEX_ClassModel2(elem.Node.OwnerDocument);
            return new CAEXDocument(caex2) { CAEXFile = caex2.CAEXFile.First };

        }

        /// <summary>
        /// Performs a post-order traversal of a direct acyclic graph.
        /// </summary>
        /// <typeparam name="TSource">Type of the nodes being enumerated</typeparam>
        /// <param name="source">Source enumeration to return in post-order. E.g. the tree structure.</param>
        /// <param name="childSelector">Expression that can be used by the engine to access the child nodes of the current node.</param>
        /// <returns>Enumeration where each node is preceded by its children. Root nodes last.</returns>
        public static IEnumerable<TSource> PostorderTraversal<TSource>(this IEnumerable<TSource> source, Func<TSource, IEnumerable<TSource>> childSelector) where TSource : CAEXObject
        {
            var stack = new Stack<IEnumerator<TSource>>();
            // Each node pushed here is matched by the enumerator of its children pushed just after
            // it. That pairing is what allows the matching pop to emit the right node.
            var childStack = new Stack<TSource>();// iteration without recursion
            // push an enumeration we will go over to the stack
            stack.Push(source.GetEnumerator());
            while (stack.Count > 0)
            {
                var enumerator = stack.Peek();// gets the currently active enumeration
                // try next element until we reach the last
                if (enumerator.MoveNext())
                {
                    TSource currentnode = enumerator.Current; // next candidate grabbed from our enumeration
                    childStack.Push(currentnode);// push the currnode to our childstack in oder to later push it onto the return stack

                    // get the children (direct childs, no ancestors marked as child would be listed here 
                    // that would lead to  an endless loop
                    var children = childSelector(currentnode);
                    // if we found the next direct children then add them to the iteration stack and move one level
                    // deeper into the hierarchy
                    if (children != null)
                        stack.Push(children.GetEnumerator());
                    else
                        stack.Push(Enumerable.Empty<TSource>().GetEnumerator());
                }
                else
                {
                    // nothing to of enum left, remove the most recent enum
                    stack.Pop();
                    // Popping the enumerator of the top-level source leaves no pending node, so
                    // nothing is yielded for it. Every other pop yields the node whose children
                    // were just exhausted, which gives children before parent.
                    if (childStack.Count <= 0)
                        continue;

                    yield return childStack.Pop();
                }
            }
        }

        /// <summary>
        /// for fast link/value search and replacement
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="source"></param>
        /// <param name="childSelector"></param>
        /// <returns></returns>
        public static IEnumerable<TSource> PreorderTraversal<TSource>(this IEnumerable<TSource> source, Func<TSource, IEnumerable<TSource>> childSelector) where TSource : CAEXObject
        {
            var stack = new Stack<IEnumerator<TSource>>();
            stack.Push(source.GetEnumerator());
            while (stack.Count > 0)
            {
                var enumerator = stack.Peek();

                if (enumerator.MoveNext())
                {
                    TSource item = enumerator.Current;
                    // The node is yielded before its children are fetched, so the consumer sees a
                    // parent before any of its descendants. Changes the caller makes to the node
                    // during the yield affect which children are selected.
                    yield return item;
                    var children = childSelector(item);
                    // A null child set is treated as a leaf. A childSelector that returns
                    // ancestors would loop forever here as well.
                    if (children != null)
                        stack.Push(children.GetEnumerator());
                }
                else
                    stack.Pop();
            }
        }

        /// <summary>
        /// this is meant as central point for searching in a caex file
        /// used for link-searching and link-updating after a MergeOperation
        /// </summary>
        /// <param name="caex"></param>
        /// <returns></returns>
        internal static IEnumerable<CAEXBasicObject> CreateAllCAEXObjectWrapper(this CAEXFileType caex)
        {
            // Iteration is lazy, so nodes added or removed while enumerating can change what is
            // returned.
            foreach (var item in CreateAllCAEXObjectWrapper(caex.Node))
                yield return item;
        }

        private static IEnumerable<CAEXBasicObject> CreateAllCAEXObjectWrapper(XmlNode node)
        {
            // Only nodes whose element name is in CAEXTypeDict are wrapped or descended into. An
            // unknown element prunes its whole subtree, including any known elements below it.
            if (CAEXTypeDict.Instance.ContainsKey(node.Name))
            {
                CAEXBasicObject x = null;
                try
                {
                    x = node.CreateCAEXWrapper();
                }
                catch (ArgumentException)
                {
                    // nodes that cannot be wrapped are skipped
                    x = null;
                }

                if (x != null)
                    yield return x;

                // Recursion is depth first in document order: a node comes before its children.
                // Each level adds a nested iterator, so very deep documents make long iterator
                // chains.
                foreach (object subNode in node.ChildNodes)
                    foreach (CAEXBasicObject subObj in CreateAllCAEXObjectWrapper((XmlNode)subNode))
                        yield return subObj;
            }
        }

        #endregion
    }
}
