namespace CAEX_ClassModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    /// <summary>
    /// class for accessing a single element or data of a SystemUnitClass or InternalElement
    /// </summary>
    public class SystemUnitClassType : CAEXObjectWithAttributes, IObjectWithExternalInterface
    {
        public SystemUnitClassType(XmlNode init) : base(init)
        {
        }

        public MemberElement<ExternalInterfaceType> ExternalInterface
        {
            get { return new MemberElement<ExternalInterfaceType>(this, "ExternalInterface", n => new ExternalInterfaceType(n)); }
        }

        public MemberElement<InternalElementType> InternalElement
        {
            get { return new MemberElement<InternalElementType>(this, "InternalElement", n => new InternalElementType(n)); }
        }

        public MemberElement<SupportedRoleClassType> SupportedRoleClass
        {
            get { return new MemberElement<SupportedRoleClassType>(this, "SupportedRoleClass", n => new SupportedRoleClassType(n)); }
        }

        public MemberElement<InternalLinkType> InternalLink
        {
            get { return new MemberElement<InternalLinkType>(this, "InternalLink", n => new InternalLinkType(n)); }
        }

        public IEnumerable<InternalElementType> InternalElementChildren()
        {
            return InternalElement;
        }

        public IEnumerable<InterfaceClassType> ExternalInterfaces()
        {
            return ExternalInterface;
        }

        public IEnumerable<InterfaceClassType> GetExternalInterfaces()
        {
            return ExternalInterface;
        }

        /// <summary>
        /// Creates an InternalElement with the given name and a new ID, before (asFirst) or after
        /// the existing ones.
        /// </summary>
        public InternalElementType New_InternalElement(string name, bool asFirst)
        {
            InternalElementType internalElement = new InternalElementType(Node.OwnerDocument.CreateElement("InternalElement"))
            {
                Name = { Value = name },
                ID = { Value = Guid.NewGuid().ToString("D") }
            };
            Insert_InternalElement(internalElement, asFirst);
            return internalElement;
        }

        /// <summary>
        /// Creates an ExternalInterface with the given name and a new ID.
        /// </summary>
        public ExternalInterfaceType New_ExternalInterface(string name, bool asFirst)
        {
            ExternalInterfaceType externalInterface = new ExternalInterfaceType(Node.OwnerDocument.CreateElement("ExternalInterface"))
            {
                Name = { Value = name },
                ID = { Value = Guid.NewGuid().ToString("D") }
            };
            Insert_ExternalInterface(externalInterface, asFirst);
            return externalInterface;
        }

        /// <summary>
        /// Creates a SupportedRoleClass that refers to the role class path.
        /// </summary>
        public SupportedRoleClassType New_SupportedRoleClass(string roleClassPath, bool asFirst)
        {
            SupportedRoleClassType supportedRoleClass = new SupportedRoleClassType(Node.OwnerDocument.CreateElement("SupportedRoleClass"));
            supportedRoleClass.RefRoleClassPath.Value = roleClassPath;
            Insert_SupportedRoleClass(supportedRoleClass, asFirst);
            return supportedRoleClass;
        }

        /// <summary>
        /// Creates an InternalLink with the given name; its partner sides are left to the caller.
        /// </summary>
        public InternalLinkType New_InternalLink(string name, bool asFirst)
        {
            InternalLinkType internalLink = new InternalLinkType(Node.OwnerDocument.CreateElement("InternalLink")) { Name = { Value = name } };
            Insert_InternalLink(internalLink, asFirst);
            return internalLink;
        }

        public void Insert_InternalElement(InternalElementType internalElement, bool asFirst)
        {
            InsertChild(internalElement.Node, asFirst);
        }

        public void Insert_ExternalInterface(InterfaceClassType interfaceElement, bool asFirst = true)
        {
            InsertChild(interfaceElement.Node, asFirst);
        }

        public void Insert_SupportedRoleClass(SupportedRoleClassType supportedRoleClass, bool asFirst)
        {
            InsertChild(supportedRoleClass.Node, asFirst);
        }

        public void Insert_InternalLink(InternalLinkType internalLink, bool asFirst)
        {
            InsertChild(internalLink.Node, asFirst);
        }

        /// <summary>
        /// Inserts an instance (InternalElement or ExternalInterface) made from a class.
        /// </summary>
        /// <returns>false if the object is no such instance</returns>
        public virtual bool Insert_NewInstance(Altova.Xml.TypeBase newInstanceObject, bool asFirst = true)
        {
            if (newInstanceObject is InternalElementType)
                Insert_InternalElement((InternalElementType)newInstanceObject, asFirst);
            else if (newInstanceObject is InterfaceClassType)
                Insert_ExternalInterface((InterfaceClassType)newInstanceObject, asFirst);
            else
                return false;
            return true;
        }

        /// <summary>
        /// The own interfaces (with <paramref name="includeOwn"/>) followed by those of the base
        /// classes whose names are not given yet.
        /// </summary>
        public virtual List<InterfaceClassType> GetDerivedInterfaces(bool includeOwn = true)
        {
            List<InterfaceClassType> interfaces = includeOwn ? ExternalInterfaces().ToList() : new List<InterfaceClassType>();
            IClassWithBaseClassReference withBase = this as IClassWithBaseClassReference;
            SystemUnitClassType baseClass = withBase == null ? null : withBase.BaseClass as SystemUnitClassType;
            if (baseClass != null)
            {
                HashSet<string> own = new HashSet<string>(ExternalInterface.Select(i => i.Name.Value));
                interfaces.AddRange(baseClass.GetDerivedInterfaces().Where(i => !own.Contains(i.Name.Value)));
            }

            return interfaces;
        }
    }

    /// <summary>
    /// class for accessing a single element or data of SystemUnitClass
    /// </summary>
    public class SystemUnitFamilyType : SystemUnitClassType, IClassWithBaseClassReference, IInstantiable
    {
        public SystemUnitFamilyType(XmlNode init) : base(init)
        {
        }

        public MemberElement<SystemUnitFamilyType> SystemUnitClass
        {
            get { return new MemberElement<SystemUnitFamilyType>(this, "SystemUnitClass", n => new SystemUnitFamilyType(n)); }
        }

        public IEnumerable<SystemUnitFamilyType> SystemUnitClassChildren()
        {
            return SystemUnitClass;
        }

        /// <summary>
        /// Creates an InternalElement instance of this class; see <see cref="InternalCreateClassInstance"/>.
        /// </summary>
        public Altova.Xml.TypeBase CreateClassInstance()
        {
            return InternalCreateClassInstance(new List<string> { getFullNodePath(Node) });
        }

        /// <summary>
        /// Creates a detached InternalElement that holds copies of the content of this class and its
        /// base classes, with new IDs, RefBaseSystemUnitPath set to this class, and its own class
        /// references resolved. <paramref name="referencedClasses"/> holds the paths of the classes
        /// being instantiated around it.
        /// </summary>
        /// <exception cref="ClassInstantiationException">a class refers to one of those classes</exception>
        public Altova.Xml.TypeBase InternalCreateClassInstance(List<string> referencedClasses)
        {
            string classPath = getFullNodePath(Node);
            InternalElementType instance = new InternalElementType(Node.OwnerDocument.CreateElement("InternalElement"));
            foreach (XmlNode child in Node.ChildNodes)
            {
                if (child is XmlElement && child.Name != "SystemUnitClass")
                    instance.Node.AppendChild(child.Clone());
            }

            SystemUnitFamilyType baseClass = BaseClass as SystemUnitFamilyType;
            if (baseClass != null)
            {
                string basePath = baseClass.getFullNodePath(baseClass.Node);
                if (referencedClasses.Contains(basePath))
                    throw new ClassInstantiationException("Cannot create an instance of class: " + classPath + "!\nBase class " + basePath + " is a cyclic reference.");
                InternalElementType baseInstance = (InternalElementType)baseClass.InternalCreateClassInstance(new List<string>(referencedClasses) { basePath });
                instance = baseInstance.MergeContent(instance, false);
            }

            instance.Name.Value = Name.Value;
            instance.RefBaseSystemUnitPath.Value = classPath;
            instance.AssignNewGUIDsAndRedirectExistingInternalLinksAndMirrorObjects(true);
            instance.ResolveInternalElementReferences(referencedClasses);
            return instance;
        }

        public MemberAttribute_RefBaseClassPath RefBaseClassPath
        {
            get { return new MemberAttribute_RefBaseClassPath(this); }
        }

        #region IClassWithBaseClassReference

        public MemberAttribute_RefBaseClassPath GetRefBaseClassPath
        {
            get { return RefBaseClassPath; }
        }

        [Obsolete("SetRefBaseClassPath is deprecated, please use ReferencedClassPath instead.")]
        public string SetRefBaseClassPath
        {
            set { RefBaseClassPath.Value = value; }
        }

        public string ReferencedClassName
        {
            get { return ClassReference.LastPart(RefBaseClassPath.Value); }
        }

        public string ReferencedClassPath
        {
            get { return RefBaseClassPath.Value; }
            set { RefBaseClassPath.Value = value; }
        }

        public string ClassName
        {
            get { return Name.Value; }
        }

        public IClassWithBaseClassReference BaseClass
        {
            get { return ClassReference.GetBaseClass(this); }
            set { ClassReference.SetBaseClass(this, value); }
        }

        public string IDValue
        {
            get { return ID.Value; }
        }

        public Queue<IClassWithBaseClassReference> GetReferenceHierarchy<T>(T startElement) where T : class, IClassWithBaseClassReference
        {
            return ClassReference.Hierarchy(startElement);
        }

        #endregion
    }

    /// <summary>
    /// The shared logic of the classes with a RefBaseClassPath.
    /// </summary>
    internal static class ClassReference
    {
        internal static string LastPart(string path)
        {
            return string.IsNullOrEmpty(path) ? path : CAEXPathBuilder.PathPartObjectNames(path, false).LastOrDefault();
        }

        /// <summary>
        /// The class the RefBaseClassPath refers to, or null when there is none or it can't be found.
        /// </summary>
        internal static IClassWithBaseClassReference GetBaseClass(CAEXBasicObject obj)
        {
            string path = new MemberAttribute_RefBaseClassPath(obj).Value;
            XmlNode node = obj.getReferencedClass(path);
            return node == null ? null : CAEXBasicObject.CreateCAEXWrapper(node) as IClassWithBaseClassReference;
        }

        internal static void SetBaseClass(CAEXBasicObject obj, IClassWithBaseClassReference baseClass)
        {
            MemberAttribute_RefBaseClassPath path = new MemberAttribute_RefBaseClassPath(obj);
            if (baseClass == null)
                path.Remove();
            else
                path.Value = ((CAEXBasicObject)baseClass).getFullNodePath(((CAEXBasicObject)baseClass).Node);
        }

        /// <summary>
        /// The start class followed by its base classes, nearest first; a class already in the
        /// queue ends the chain.
        /// </summary>
        internal static Queue<IClassWithBaseClassReference> Hierarchy(IClassWithBaseClassReference start)
        {
            Queue<IClassWithBaseClassReference> hierarchy = new Queue<IClassWithBaseClassReference>();
            HashSet<XmlNode> seen = new HashSet<XmlNode>();
            for (IClassWithBaseClassReference current = start; current != null && seen.Add(((CAEXBasicObject)current).Node); current = current.BaseClass)
                hierarchy.Enqueue(current);
            return hierarchy;
        }
    }
}
