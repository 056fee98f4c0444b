namespace CAEX_ClassModel
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    using CAEX_ClassModel.XmlExtension;

    /// <summary>
    /// Base of the nested Enumerator classes: wraps the raw XML nodes of an inner enumerator.
    /// </summary>
    public abstract class EnumeratorBase : IEnumerator
    {
        private readonly IEnumerator inner;

        protected EnumeratorBase(IEnumerator inner)
        {
            this.inner = inner;
        }

        /// <summary>
        /// The wrapper for the current node.
        /// </summary>
        public abstract object Current { get; }

        protected object InnerCurrent
        {
            get { return inner.Current; }
        }

        public bool MoveNext()
        {
            return inner.MoveNext();
        }

        public void Reset()
        {
            inner.Reset();
        }
    }

    /// <summary>
    /// Accessor of one XML attribute of a wrapper.
    /// </summary>
    public class MemberAttribute
    {
        protected Altova.Xml.TypeBase owner;
        protected Altova.TypeInfo.MemberInfo info;

        public MemberAttribute(Altova.Xml.TypeBase owner, Altova.TypeInfo.MemberInfo info)
        {
            this.owner = owner;
            this.info = info;
        }

        public MemberAttribute(Altova.Xml.TypeBase owner, string name) : this(owner, new Altova.TypeInfo.MemberInfo(name))
        {
        }

        /// <summary>
        /// The attribute value, null when the attribute is absent. Setting creates or overwrites it.
        /// </summary>
        public string Value
        {
            get { return Altova.Xml.XmlTreeOperations.CastToString(Altova.Xml.XmlTreeOperations.FindAttribute(this.owner.Node, this.info), this.info); }
            set { Altova.Xml.XmlTreeOperations.SetValue(this.owner.Node, this.info, value); }
        }

        public bool Exists()
        {
            return this.owner.GetAttribute(this.info) != null;
        }

        public void Remove()
        {
            this.owner.RemoveAttribute(this.info);
        }
    }

    /// <summary>
    /// The RefBaseClassPath attribute of a class.
    /// </summary>
    public class MemberAttribute_RefBaseClassPath : MemberAttribute
    {
        public MemberAttribute_RefBaseClassPath(Altova.Xml.TypeBase owner) : base(owner, "RefBaseClassPath")
        {
        }
    }

    /// <summary>
    /// Accessor of the child elements of one name, each wrapped as <typeparamref name="T"/>.
    /// </summary>
    public class MemberElement<T> : IEnumerable<T> where T : Altova.Xml.TypeBase
    {
        protected Altova.Xml.TypeBase owner;
        protected Altova.TypeInfo.MemberInfo info;
        private readonly Func<XmlNode, T> create;

        public MemberElement(Altova.Xml.TypeBase owner, string name, Func<XmlNode, T> create)
        {
            this.owner = owner;
            this.info = CAEX_ClassModel_TypeInfo.Element(name);
            this.create = create;
        }

        public int Count
        {
            get { return this.owner.CountElement(this.info); }
        }

        public bool Exists
        {
            get { return this.Count > 0; }
        }

        /// <summary>
        /// The first element; check Exists before use, as the wrapper holds no node otherwise.
        /// </summary>
        public T First
        {
            get { return this.create(this.owner.GetElementFirst(this.info)); }
        }

        public T Last
        {
            get { return this.create(this.owner.GetElementLast(this.info)); }
        }

        public T this[int i]
        {
            get { return this.At(i); }
        }

        /// <summary>
        /// Creates a new element in schema order after the existing ones.
        /// </summary>
        public T Append()
        {
            return this.create(this.owner.CreateElement(this.info));
        }

        public T At(int index)
        {
            return this.create(this.owner.GetElementAt(this.info, index));
        }

        public IEnumerator<T> GetEnumerator()
        {
            foreach (XmlNode node in Altova.Xml.XmlTreeOperations.GetElements(this.owner.Node, this.info))
                yield return this.create(node);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>
    /// The Attribute children of an object with attributes.
    /// </summary>
    public class MemberElement_Attribute : MemberElement<AttributeType>
    {
        public MemberElement_Attribute(Altova.Xml.TypeBase owner) : base(owner, "Attribute", n => new AttributeType(n))
        {
        }
    }

    /// <summary>
    /// Base of all CAEX wrappers: header data, navigation and class lookup.
    /// </summary>
    public class CAEXBasicObject : Altova.Xml.TypeBase
    {
        public CAEXBasicObject(XmlNode init) : base(init)
        {
        }

        /// <summary>
        /// Wraps the node in the class its element name stands for (see <see cref="CAEXTypeDict"/>).
        /// </summary>
        /// <exception cref="ArgumentException">the element name is no CAEX object</exception>
        public static CAEXBasicObject CreateCAEXWrapper(XmlNode node)
        {
            return node.CreateCAEXWrapper() as CAEXBasicObject;
        }

        /// <summary>
        /// Wraps the node like <see cref="CreateCAEXWrapper(XmlNode)"/>; null when the wrapper is no <typeparamref name="T"/>.
        /// </summary>
        public static T CreateCAEXWrapper<T>(XmlNode node) where T : CAEXBasicObject
        {
            return CreateCAEXWrapper(node) as T;
        }

        /// <summary>
        /// The parent element wrapped in its specific class; null at the CAEXFile or for a parent
        /// that is no CAEX object.
        /// </summary>
        public CAEXBasicObject GetParent()
        {
            XmlElement parent = Node.ParentNode as XmlElement;
            if (parent == null || !CAEXTypeDict.Instance.ContainsKey(parent.Name))
                return null;
            return CreateCAEXWrapper(parent);
        }

        /// <summary>
        /// The CAEX path of the node, for example "Lib/Class/SubClass"; empty for an unnamed node.
        /// </summary>
        public string getFullNodePath(XmlNode node)
        {
            return node.getFullNodePath();
        }

        /// <summary>
        /// Finds the class (or library) with the given CAEX path in this document; a path with an
        /// alias ("alias@Lib/Class") and paths not found here are looked up in the referenced documents.
        /// </summary>
        /// <returns>The class node or null.</returns>
        public XmlNode getReferencedClass(string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            CAEXDocument document = CAEXDocument.CaexDocument(Node.OwnerDocument);
            int at = path.IndexOf('@');
            if (at > 0 && !path.Substring(0, at).Contains('/'))
            {
                CAEXDocument referenced;
                if (document != null && document.ReferencedDocuments.TryGetValue(path.Substring(0, at), out referenced))
                    return referenced.CAEXFile.getReferencedClass(path.Substring(at + 1));
                return null;
            }

            XmlNode found = FindClassNode(Node.OwnerDocument.DocumentElement, path);
            if (found == null && document != null)
            {
                foreach (CAEXDocument referenced in document.ReferencedDocuments.Values)
                {
                    found = FindClassNode(referenced.CAEXFile.Node, path);
                    if (found != null)
                        break;
                }
            }

            return found;
        }

        /// <summary>
        /// All descendant elements (children and deeper) that wrap as <typeparamref name="T"/>.
        /// </summary>
        public IEnumerable<T> Descendants<T>() where T : CAEXBasicObject
        {
            return Descendants<T>(n => CreateCAEXWrapper<T>(n));
        }

        /// <summary>
        /// All descendant elements whose CAEX type is <typeparamref name="T"/> or derived from it,
        /// each made by <paramref name="create"/>.
        /// </summary>
        public IEnumerable<T> Descendants<T>(Func<XmlNode, T> create)
        {
            foreach (XmlNode node in Node.SelectNodes(".//*"))
            {
                Type type;
                if (CAEXTypeDict.Instance.TryGetValue(node.Name, out type) && typeof(T).IsAssignableFrom(type))
                    yield return create(node);
            }
        }

        /// <summary>
        /// The direct children whose CAEX type is exactly <paramref name="type"/>, wrapped.
        /// </summary>
        public IEnumerable<CAEXBasicObject> Children(Type type)
        {
            foreach (XmlNode node in Node.ChildNodes)
            {
                Type childType;
                if (CAEXTypeDict.Instance.TryGetValue(node.Name, out childType) && childType == type)
                    yield return CreateCAEXWrapper(node);
            }
        }

        /// <summary>
        /// Creates a Revision with its mandatory RevisionDate and AuthorName, placed before (asFirst)
        /// or after the existing revisions.
        /// </summary>
        public RevisionType New_Revision(Altova.Types.DateTime date, string author, bool asFirst = true)
        {
            RevisionType revision = new RevisionType(InsertChild(Node.OwnerDocument.CreateElement("Revision"), asFirst));
            revision.RevisionDate.Append().Value = date;
            revision.AuthorName.Append().Value = author;
            return revision;
        }

        /// <summary>
        /// Inserts a child element in CAEX schema order: after the elements that come before its kind,
        /// and before (asFirst) or after the elements of its own kind.
        /// </summary>
        /// <returns>The inserted node.</returns>
        protected internal XmlNode InsertChild(XmlNode child, bool asFirst = false)
        {
            int rank = Array.IndexOf(CAEX_ClassModel_TypeInfo.ElementOrder, child.Name);
            XmlNode before = null;
            if (rank >= 0)
            {
                foreach (XmlNode node in Node.ChildNodes)
                {
                    int nodeRank = Array.IndexOf(CAEX_ClassModel_TypeInfo.ElementOrder, node.Name);
                    if (node is XmlElement && (nodeRank > rank || (asFirst && nodeRank == rank)))
                    {
                        before = node;
                        break;
                    }
                }
            }

            return before != null ? Node.InsertBefore(child, before) : Node.AppendChild(child);
        }

        /// <summary>
        /// Gives new GUIDs to all InternalElements and ExternalInterfaces below this object (and to
        /// this object with <paramref name="includeSelf"/>), and rewrites the InternalLinks and mirror
        /// references inside it that pointed to the old IDs.
        /// </summary>
        public void AssignNewGUIDsAndRedirectExistingInternalLinksAndMirrorObjects(bool includeSelf)
        {
            Dictionary<string, string> newIDs = new Dictionary<string, string>();
            XmlNodeList nodes = Node.SelectNodes(includeSelf ? "descendant-or-self::*[self::InternalElement or self::ExternalInterface]" : ".//InternalElement | .//ExternalInterface");
            foreach (XmlElement element in nodes)
            {
                string newID = Guid.NewGuid().ToString("D");
                string oldID = element.GetAttribute("ID");
                if (oldID.Length > 0)
                    newIDs[oldID] = newID;
                element.SetAttribute("ID", newID);
            }

            foreach (XmlElement link in Node.SelectNodes(".//InternalLink"))
            {
                foreach (string side in new[] { "RefPartnerSideA", "RefPartnerSideB" })
                {
                    string value = link.GetAttribute(side);
                    int colon = value.IndexOf(':');
                    string newID;
                    if (colon > 0 && newIDs.TryGetValue(value.Substring(0, colon), out newID))
                        link.SetAttribute(side, newID + value.Substring(colon));
                }
            }

            foreach (XmlElement mirror in Node.SelectNodes(".//InternalElement[@RefBaseSystemUnitPath]"))
            {
                string newID;
                if (newIDs.TryGetValue(mirror.GetAttribute("RefBaseSystemUnitPath"), out newID))
                    mirror.SetAttribute("RefBaseSystemUnitPath", newID);
            }
        }

        /// <summary>
        /// Follows the path parts from the CAEXFile element: first a library, then classes (or
        /// instances) by Name.
        /// </summary>
        private static XmlNode FindClassNode(XmlNode caexFile, string path)
        {
            XmlNode current = caexFile;
            foreach (string part in CAEXPathBuilder.PathPartObjectNames(path, false))
            {
                current = current.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.GetAttribute("Name") == part && CAEXTypeDict.Instance.ContainsKey(e.Name));
                if (current == null)
                    return null;
            }

            return current == caexFile ? null : current;
        }
    }

    /// <summary>
    /// A CAEX object with Name and ID.
    /// </summary>
    public class CAEXObject : CAEXBasicObject
    {
        public CAEXObject(XmlNode init) : base(init)
        {
        }

        public MemberAttribute Name
        {
            get { return new MemberAttribute(this, "Name"); }
        }

        public MemberAttribute ID
        {
            get { return new MemberAttribute(this, "ID"); }
        }
    }
}
