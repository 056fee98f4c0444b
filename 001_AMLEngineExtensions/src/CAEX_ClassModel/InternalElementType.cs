namespace CAEX_ClassModel
{
  using System;
  using System.Xml;
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;

  /// <summary>
  /// Internal element describes the structure or internal element model of the object being described in CAEX.
  /// </summary>
  public class InternalElementType : SystemUnitClassType
  {
    public MemberElement_MappingObject MappingObject;
    public MemberAttribute_RefBaseSystemUnitPath RefBaseSystemUnitPath;
    public MemberElement_RoleRequirements RoleRequirements;

    public InternalElementType(System.Xml.XmlNode init) : base(init)
    {
      instantiateMembers();
    }

    //----------------------------------------------------------------------
    public static new Altova.Xml.Meta.ComplexType StaticInfo
    {
      get
      {
        // A new wrapper around the shared binder type info is built on every call.
        return new Altova.Xml.Meta.ComplexType (CAEX_ClassModel.CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel.CAEX_ClassModel_TypeInfo._altova_ti_altova_InternalElementType]);
      }
    }

    //----------------------------------------------------------------------
    void instantiateMembers()
    {
      RefBaseSystemUnitPath = new MemberAttribute_RefBaseSystemUnitPath (this, CAEX_ClassModel.CAEX_ClassModel_TypeInfo.binder.Members[CAEX_ClassModel.CAEX_ClassModel_TypeInfo._altova_mi_altova_InternalElementType_altova_RefBaseSystemUnitPath]);
      RoleRequirements = new MemberElement_RoleRequirements (this, CAEX_ClassModel.CAEX_ClassModel_TypeInfo.binder.Members[CAEX_ClassModel.CAEX_ClassModel_TypeInfo._altova_mi_altova_InternalElementType_altova_RoleRequirements]);
      MappingObject = new MemberElement_MappingObject (this, CAEX_ClassModel.CAEX_ClassModel_TypeInfo.binder.Members[CAEX_ClassModel.CAEX_ClassModel_TypeInfo._altova_mi_altova_InternalElementType_altova_MappingObject]);
    }

    public void AssignNewGUIDs()
    {
      AssignNewGUID(this);
    }

    /// <returns>a unique copy of current InternalElement with GUIDs for current and derived InternalElements reassigned</returns>
    public InternalElementType Create_UniqueCopy()
    {
      // Node.Clone is a deep copy, so nested InternalElements are copied and get new IDs too.
      InternalElementType newInternalElement = new InternalElementType(Node.Clone());
      AssignNewGUID(newInternalElement);
      return newInternalElement;
    }

    /// <returns>a unique copy of current InternalElement with GUIDs for current and derived InternalElements reassigned</returns>
    public InternalElementType Create_UniqueCopy(bool deepClone)
    {
      // With deepClone false only the element and its XML attributes are copied, so only its own
      // ID is renewed.
      InternalElementType newInternalElement = new InternalElementType(Node.CloneNode(deepClone));
      newInternalElement.AssignNewGUIDs();
      return newInternalElement;
    }

    /// <summary>
    /// Creates a SystemUnitFamily object from current InternalElement without affecting current InternalElement unlike in ConcertToSystemUnitClass.
    /// SystemUnitFamily object will miss the RoleRequirement node from current InternalElement due to conceptual incompatibility between class types.
    /// Added RoleRequirement of current InternalElement will be added as a SuppertedRoleClass in built SystemUnitClass.
    /// </summary>
    /// <returns>SystemUnitFamily object with having same content from current InternalElement</returns>
    public SystemUnitFamilyType CreateSystemUnitClass()
    {
      XmlElement internalElementClone = (XmlElement)Node.Clone();
      XmlElement systemUnitClassele = Node.OwnerDocument.CreateElement("SystemUnitClass");

      // Each pass detaches the first child of the clone and moves it into the new element, so the
      // loop ends once the clone is empty. Both nodes belong to Node.OwnerDocument, so no
      // ImportNode is needed.
      while (internalElementClone.HasChildNodes)
      {
        XmlNode firstNode = internalElementClone.FirstChild;
        internalElementClone.RemoveChild(firstNode);
        // Drop MappingObject nodes as there is no matching tagetNode available in System Unit Family
        if (firstNode.Name == "RoleRequirements")
        {
          RoleRequirementsType rrq = new RoleRequirementsType(firstNode);
          // Add SupportedClasses for every RoleRequirement that is not already part of SupportedRoleClass list
          if (SupportedRoleClass.Exists && SupportedRoleClass.OfType<SupportedRoleClassType>().Any(s => s.RoleReference == rrq.RoleReference))
            continue;
          SupportedRoleClassType supportedRoleClass = new SupportedRoleClassType(Node.OwnerDocument.CreateElement("SupportedRoleClass"));
          // An empty or null RoleReference leaves the new SupportedRoleClass without that
          // attribute instead of writing an empty value.
          if (!String.IsNullOrEmpty(rrq.RoleReference))
            supportedRoleClass.RoleReference = rrq.RoleReference;
          // Swapping firstNode lets the shared AppendChild below add the SupportedRoleClass in
          // place of the RoleRequirements.
          firstNode = supportedRoleClass.Node;
        }
        else if (firstNode.Name == "MappingObject")
        {
          continue;
        }
        systemUnitClassele.AppendChild(firstNode);
      }
      // The class gets a fresh GUID in "D" format as its name, 36 characters with hyphens, for
      // example "3f2504e0-4f89-11d3-9a0c-0305e82c3301". It can be renamed afterwards.
      SystemUnitFamilyType systemUnitFamily = new SystemUnitFamilyType(systemUnitClassele) { Name = { Value = System.Guid.NewGuid().ToString("D") } };
      // IDs in the new class are regenerated so it shares none with this InternalElement.
      systemUnitFamily.AssignNewGUIDsAndRedirectExistingInternalLinksAndMirrorObjects(false);
      return systemUnitFamily;
    }

    //----------------------------------------------------------------------
    /// <summary>
    /// Determines whether current InternalElement node is a mirror element
    /// </summary>
    public bool IsMirror
    {
      get
      {
        // An element counts as a mirror only when RefBaseSystemUnitPath is present and holds a
        // GUID rather than a class path.
        return RefBaseSystemUnitPath.Exists() && RefBaseSystemUnitPath.Value.IsGUID();
      }
    }

    /// <summary>
    /// Determines whether current InternalElement node is a facet element
    /// </summary>
    public bool IsFacet
    {
      get
      {
        if (RoleRequirements.Exists)
          return this.RoleRequirements.Cast<RoleRequirementsType>().Any(r => AMLEngineExtensions.AutomationMLBaseRoleClassLib.IsFacet(r));
        return false;
      }
    }

    /// <summary>
    /// Determines whether current InternalElement node is a group element
    /// </summary>
    public bool IsGroup
    {
      get
      {
        if (RoleRequirements.Exists)
          return this.RoleRequirements.Cast<RoleRequirementsType>().Any(r => AMLEngineExtensions.AutomationMLBaseRoleClassLib.IsGroup(r));
        return false;
      }
    }

    /// <summary>
    /// Determines whether current InternalElement node is a port.
    /// </summary>
    public bool IsPort
    {
      get
      {
        if (RoleRequirements.Exists)
          return this.RoleRequirements.Cast<RoleRequirementsType>().Any(r => AMLEngineExtensions.AutomationMLBaseRoleClassLib.IsPort(r));
        return false;
      }
    }

    /// <summary>
    /// Dispatches by runtime type and returns false when nothing was inserted. Branch order matters
    /// because an "is" test for a base type also matches derived types. RoleRequirements and
    /// MappingObject ignore asFirst and throw SchemaConformanceException when one already exists.
    /// </summary>
    public bool Insert_Element(Altova.Xml.TypeBase elementToInsert, bool asFirst = true)
    {
      bool newChildCreated = true;
      if (elementToInsert is InternalElementType)
      {
        Insert_InternalElement((InternalElementType)elementToInsert, asFirst);
      }
      else if (elementToInsert is ExternalInterfaceType) // ExternalInterfaceType is a derived class from InterfaceClassType. so check for ExternalInterfaceType first
      {
        Insert_ExternalInterface((ExternalInterfaceType)elementToInsert, asFirst);
      }
      else if (elementToInsert is InterfaceFamilyType)
      {
        // do nothing. CAEX file can not have an interfacefamilytype node as child of ExternalInterface nodes. Only classes are allowed
        newChildCreated = false;
      }
      else if (elementToInsert is InterfaceClassType)
      {
        Insert_ExternalInterface((InterfaceClassType)elementToInsert, asFirst);
      }
      else if (elementToInsert is SupportedRoleClassType)
      {
        Insert_SupportedRoleClass((SupportedRoleClassType)elementToInsert, asFirst);
      }
      else if (elementToInsert is RoleRequirementsType)
      {
        Insert_RoleRequirements((RoleRequirementsType)elementToInsert);
      }
      else if (elementToInsert is MappingType)
      {
        Insert_MappingObject((MappingType)elementToInsert);
      }
      else if (elementToInsert is InternalLinkType)
      {
        Insert_InternalLink((InternalLinkType)elementToInsert, asFirst);
      }
      else if (elementToInsert is AttributeType)
      {
        Insert_Attribute((AttributeType)elementToInsert);
      }
      else
      {
        newChildCreated = false;
      }
      return newChildCreated;
    }

    /// <summary>
    /// Inserts a MappingObject to current InternalElement object
    /// </summary>
    /// <param name="mappingObject">MappingObject class object</param>

    // RQ : REV:3.6.3.0
    //      Only one mapping object is allowed for a single internal element
    public void Insert_MappingObject(MappingType mappingObject)
    {
      // A second MappingObject throws. Callers that want to replace one must Remove the existing
      // node first, as MergeContent does.
      if (MappingObject.Exists)
        throw new SchemaConformanceException("A MappingObject node is already existent. " +
                                             "It is not allowed to add more than one MappingObject node to " +
                                             "current element according to CAEX Schema");
      Node.AppendChild(mappingObject.Node);
    }

    /// <summary>
    /// Only InternalElements, interface classes and RoleRequirements count as new instances. Any
    /// other type returns false and leaves the element unchanged.
    /// </summary>
    public override bool Insert_NewInstance(Altova.Xml.TypeBase newInstanceObject, bool asFirst = true)
    {
      bool bIsInserted = false;
      if (newInstanceObject is InternalElementType)
      {
        Insert_InternalElement((InternalElementType)newInstanceObject, asFirst);
        bIsInserted = true;
      }
      else if (newInstanceObject is InterfaceClassType)
      {
        Insert_ExternalInterface((InterfaceClassType)newInstanceObject, asFirst);
        bIsInserted = true;
      }
      else if (newInstanceObject is RoleRequirementsType)
      {
        Insert_RoleRequirements((RoleRequirementsType)newInstanceObject);
        bIsInserted = true;
      }
      return bIsInserted;
    }

    /// <summary>
    /// Inserts a RoleRequirement to current InternalElement object
    /// </summary>
    /// <param name="roleRequirement">RoleRequirement class object</param>

    // RQ : REV:3.6.3.0
    //      Only one role requirement is allowed for a single internal element
    public void Insert_RoleRequirements(RoleRequirementsType roleRequirement)
    {
      // The schema allows at most one RoleRequirements per InternalElement, so a second insert
      // throws instead of replacing the first.
      if (RoleRequirements.Exists)        
        throw new SchemaConformanceException("A RoleRequirements node is already existent. " +
                                             "It is not allowed to add more than one RoleRequirements node to " +
                                             "current element according to CAEX Schema");
      // The inserted node goes in front of an existing MappingObject so child order matches the
      // schema.
      InsertRoleRequirementsNodeInternal(roleRequirement.Node);
    }

    // RQ : REV:3.6.3.0
    //      Combined kinematics is now realized using refType attribute of internal element and more importantly using is replaced by system unit class
    //		Instead of kinematics combination, now implicit combination of classes can also be represented. So this function is obsolete
    /// <summary>
    /// check if current InternalElement is part of a combined kinematik kinematic object
    /// </summary>

    [Obsolete("Check for combined kinematics is no more needed. It is replaced by explicit/implicit value of refType attribute")]
    public bool IsPartOfCombinedKinematik()
    {

      // Always false. Kept only so existing callers still compile.
      return false;
    }

    /// <summary>
    /// MergeContent of current InternalElement with provided InternalElement.
    /// Provided InternalElement will not be part of the result of MergeContent
    /// </summary>
    /// <param name="contentToMergeWith">contents of this object are added as derived contents to curren InternalElement</param>
    /// <param name="mergeRole">whether or not content of roleRequirements should be part of merged content. this should be false for merge of SystemUnitClass</param>
    public InternalElementType MergeContent(InternalElementType contentToMergeWith, bool mergeRole)
    {
      if (contentToMergeWith != null)
      {
        // Merge content including overriding existent derived attributes with provded contentToMergeWith attributes
        foreach (AttributeType referenceAttribute in contentToMergeWith.Attribute)
          if (!OverwriteAttributeWithDerivedVersion(this, referenceAttribute))
            Insert_Attribute(new AttributeType(referenceAttribute.Node.Clone()));
        // Merge InterfaceClasses. there is no concept of overriding ExternalInterfaces as ID attribute is mandatory for this Element. 
        foreach (InterfaceClassType extInterface in contentToMergeWith.ExternalInterface)
          Insert_ExternalInterface(new InterfaceClassType(extInterface.Node.Clone()), false);
        // Merge InternalElements
        foreach (InternalElementType internalElement in contentToMergeWith.InternalElement)
          Insert_InternalElement(new InternalElementType(internalElement.Node.Clone()), false);
        // Supported role classes and internal links are appended as clones with no duplicate
        // check.
        foreach (SupportedRoleClassType roleClass in contentToMergeWith.SupportedRoleClass)
          Insert_SupportedRoleClass(new SupportedRoleClassType(roleClass.Node.Clone()), false);

        foreach (InternalLinkType internalLink in contentToMergeWith.InternalLink)
          Insert_InternalLink(new InternalLinkType(internalLink.Node.Clone()), false);
        // Merge role aspects such as roleRequirements and mappingObject if provided
        if (mergeRole)
        {
          // With mergeRole the role aspects are replaced, not combined. Removing first is required
          // because Insert_RoleRequirements and Insert_MappingObject throw if a node already
          // exists. Only the first node of each kind is taken from contentToMergeWith.
          if (RoleRequirements.Exists)
            RoleRequirements.Remove();
          if (contentToMergeWith.RoleRequirements.Exists)
            Insert_RoleRequirements(new RoleRequirementsType(contentToMergeWith.RoleRequirements.First.Node.Clone()));
          if (MappingObject.Exists)
            MappingObject.Remove();
          if (contentToMergeWith.MappingObject.Exists)
            Insert_MappingObject(new MappingType(contentToMergeWith.MappingObject.First.Node.Clone()));
        }
      }
      // Returns this so calls can be chained, for example after CreateClassInstance. A null
      // argument returns this unchanged.
      return this;
    }

    /// <summary>
    /// /Creates a MappingObject node and inserts it to current InternalElement object
    /// </summary>
    /// <returns>MappingObject class object</returns>

    // RQ : REV:3.6.3.0
    //      Only one mapping object is allowed for a single internal element
    public MappingType New_MappingObject()
    {
      if (MappingObject.Exists)
        throw new SchemaConformanceException("A MappingObject node is already existent. " +
                                             "It is not allowed to add more than one MappingObject node to " +
                                             "current element according to CAEX Schema");
      return MappingObject.Append();
    }

    /// <summary>
    /// Creates a RoleRequirement node and inserts it to current InternalElement object
    /// </summary>
    /// <returns>RoleRequirement class object</returns>

    // RQ : REV:3.6.3.0
    //      Only one role requirement is allowed for a single internal element
    public RoleRequirementsType New_RoleRequirements()
    {
      if (RoleRequirements.Exists)
        throw new SchemaConformanceException("A RoleRequirements node is already existent. " +
                                             "It is not allowed to add more than one RoleRequirements node to " +
                                             "current element according to CAEX Schema");

      XmlNode rrNode = Node.OwnerDocument.CreateElement("RoleRequirements");
      // Same ordering rule as Insert_RoleRequirements: the new node lands before any
      // MappingObject.
      InsertRoleRequirementsNodeInternal(rrNode);
      return new RoleRequirementsType(rrNode);
    }

    /// <summary>
    /// Creates a RoleRequirement node and inserts it to current InternalElement object with provided RoleClassPath
    /// </summary>
    /// <param name="roleClassPath">path to role requirement class</param>
    /// <returns>RoleRequiremt object</returns>

    // RQ : REV:3.6.3.0
    //      Only one role requirement is allowed for a single internal element
    public RoleRequirementsType New_RoleRequirements(string roleClassPath)
    {
      if (RoleRequirements.Exists)
        throw new SchemaConformanceException("A RoleRequirements node is already existent. " +
                                             "It is not allowed to add more than one RoleRequirements node to " +
                                             "current element according to CAEX Schema");

      XmlNode rrNode = Node.OwnerDocument.CreateElement("RoleRequirements");
      InsertRoleRequirementsNodeInternal(rrNode);
      // The path is set after the node is attached, so the attribute is written on the node that
      // is already part of the tree.
      return new RoleRequirementsType(rrNode) { RefBaseRoleClassPath = { Value = roleClassPath } };
    }

    /// <summary>
    /// Resolves ExternalInterface references of current InternalElement
    /// </summary>
    public void ResolveExternalInterfaceReferences()
    {
      List<InterfaceClassType> erase = new List<InterfaceClassType>();
      List<InterfaceClassType> insert = new List<InterfaceClassType>();

      // Each interface with a resolvable RefBaseClassPath is filled in place through MergeContent.
      // An unresolvable path is skipped without error and the reference stays.
      foreach (InterfaceClassType externalInterface in this.ExternalInterface)
      {
        if (externalInterface.RefBaseClassPath.Exists())
        {
          XmlNode referencedInterface = externalInterface.getReferencedClass(externalInterface.RefBaseClassPath.Value);
          if (referencedInterface != null)
          {
            InterfaceFamilyType referencedIF = new InterfaceFamilyType(referencedInterface);

            InterfaceClassType newInterfaceClass = (InterfaceClassType)referencedIF.CreateClassInstance();


            externalInterface.MergeContent(newInterfaceClass);
          }
        }
      }

      //Erase RefBaseClassPath elements
      if (erase.Count > 0)
        foreach (InterfaceClassType elem in erase)
          Node.RemoveChild(elem.Node);
      //insert ecplicit elements
      if (insert.Count > 0)
        foreach (InterfaceClassType elem in insert)
          Insert_ExternalInterface(elem);
    }

    /// <summary>
    /// Returns list of all attributes of CAEX object. It does not resolve RefBaseClassPath
    /// </summary>
    /// <param name="includeOwn"> if true, attributes of current CAEX object are also included. otherwise just inherited ones are returned</param>
    /// <returns>List of attributes</returns>
    public override List<AttributeType> GetDerivedAttributes(bool includeOwn = true)
    {
      // Only the element's own attributes are returned, because no base-class lookup happens here.
      // With includeOwn false the list is therefore always empty.
      if (!includeOwn)
        return new List<AttributeType>();
      else
      {
        List<AttributeType> DerivedAttributes = new List<AttributeType>();
        foreach (AttributeType attribute in Attribute)
        {
          DerivedAttributes.Add(attribute);
        }
        return DerivedAttributes;
      }
    }

    /// <summary>
    /// Returns list of all interfaces of CAEX object. It does not resolve RefBaseClassPath
    /// </summary>
    /// <param name="includeOwn"> if true, interface of current CAEX object are also included. otherwise just inherited ones are returned</param>
    /// <returns>List of interfaces</returns>
    public override List<InterfaceClassType> GetDerivedInterfaces(bool includeOwn = true)
    {
      // Same rule as GetDerivedAttributes: only the element's own ExternalInterfaces, and an empty
      // list when includeOwn is false.
      if (!includeOwn)
        return new List<InterfaceClassType>();
      else
      {
        List<InterfaceClassType> DerivedInterfaces = new List<InterfaceClassType>();
        foreach (InterfaceClassType Interface in ExternalInterface)
        {
          DerivedInterfaces.Add(Interface);
        }
        return DerivedInterfaces;
      }
    }

    /// <summary>
    /// Resolve InternalElement references of current InternalElement and its subelements
    /// </summary>
    /// <param name="referencedClassesList">List of reference classes used in a circular search of a class model</param>
    public void ResolveInternalElementReferences(List<string> referencedClassesList)
    {
      // Replacements are collected and applied after the loop because removing or adding children
      // while enumerating InternalElement would disturb the iteration.
      List<InternalElementType> erase = new List<InternalElementType>();
      List<InternalElementType> insert = new List<InternalElementType>();

      // Interfaces and roles of this element are resolved before its children.
      ResolveExternalInterfaceReferences();

      ResolveRoleReferences();

      foreach (InternalElementType thisInternalElement in this.InternalElement)
      {
        if (thisInternalElement.RefBaseSystemUnitPath.Exists())
        {
          // system unit class
          XmlNode referencedClass = getReferencedClass(thisInternalElement.RefBaseSystemUnitPath.Value);
          if (referencedClass != null)
          {
            SystemUnitFamilyType sufType = new SystemUnitFamilyType(referencedClass);
            string refClassPath = sufType.getFullNodePath(sufType.Node);
            if (!referencedClassesList.Contains(refClassPath))
            {
              thisInternalElement.ResolveExternalInterfaceReferences();
              thisInternalElement.ResolveRoleReferences();

              // Each branch gets its own copy of the chain of class paths, so only ancestors count
              // as a cycle. For example, with [A], two sibling references to B each see [A, B],
              // while a child referencing A throws ClassInstantiationException.
              List<string> checkRecursiveClassInstantiation = new List<string>(referencedClassesList);
              checkRecursiveClassInstantiation.Add(refClassPath);

              InternalElementType derivedFromClass = new InternalElementType(Node.OwnerDocument.ImportNode(sufType.InternalCreateClassInstance(checkRecursiveClassInstantiation).Node, true));

              // The instance built from the class is the target. The element's own content
              // overrides it, including its role, because mergeRole is true.
              derivedFromClass.MergeContent(thisInternalElement, true);
              derivedFromClass.RefBaseSystemUnitPath.Value = thisInternalElement.RefBaseSystemUnitPath.Value;
              erase.Add(thisInternalElement);
              // Resolved elements are re-added at the end (asFirst false), so their position among
              // siblings can change.
              insert.Add(derivedFromClass);

              // The class instance carries the class name, so the element's own Name is restored
              // when present.
              if (thisInternalElement.Name.Exists())// merge name of element if exist
                derivedFromClass.Name.Value = thisInternalElement.Name.Value;
            }
            else
              throw new ClassInstantiationException("Cannot create an instance of class: " + getFullNodePath(Node) + "!\n" +
                                        "Class reference: " + refClassPath +
                                        " in InternalElement: " + thisInternalElement.ToString() + " is a cyclic reference.");
          }
          else
            thisInternalElement.ResolveInternalElementReferences(referencedClassesList);
        }
        else
          thisInternalElement.ResolveInternalElementReferences(referencedClassesList);

      }

      //Erase RefBaseClassPath elements
      if (erase.Count > 0)
        foreach (InternalElementType elem in erase)
          Node.RemoveChild(elem.Node);
      //insert ecplicit elements
      if (insert.Count > 0)
        foreach (InternalElementType elem in insert)
          Insert_InternalElement(elem, false);
    }

    /// <summary>
    /// Resolve roleReference of current InternalElement
    /// </summary>
    public void ResolveRoleReferences()
    {
      // Only the first RoleRequirements is considered, matching the one-per-element rule.
      List<RoleRequirementsType> erase = new List<RoleRequirementsType>();
      List<RoleRequirementsType> insert = new List<RoleRequirementsType>();

      if (RoleRequirements.Exists)
      {
        RoleRequirementsType thisRoleRequirement = RoleRequirements.First;
        if (thisRoleRequirement.RefBaseRoleClassPath.Exists())
        {
          XmlNode referencedRole = getReferencedClass(thisRoleRequirement.RefBaseRoleClassPath.Value);
          if (referencedRole != null)
          {
            thisRoleRequirement.ResolveExternalInterfaceReferences();
            RoleFamilyType referencedRoleType = new RoleFamilyType(referencedRole);
            RoleRequirementsType derivedFromRole = new RoleRequirementsType(Node.OwnerDocument.ImportNode(referencedRoleType.CreateClassInstance().Node, true));
            derivedFromRole.RefBaseRoleClassPath.Value = thisRoleRequirement.RefBaseRoleClassPath.Value;
            derivedFromRole.MergeContent(thisRoleRequirement);
            erase.Add(thisRoleRequirement);
            insert.Add(derivedFromRole);
          }
        }
      }
      //Erase RefBaseClassPath elements
      if (erase.Count > 0)
        foreach (RoleRequirementsType elem in erase)
          Node.RemoveChild(elem.Node);
      //insert ecplicit elements
      if (insert.Count > 0)
        foreach (RoleRequirementsType elem in insert)
          Insert_RoleRequirements(elem);
    }

    /// <summary>
    /// removes duplicated attributes by removing attributes with the same path in derived CAEXObjecet than given baseclass 
    /// </summary>
    /// <param name="baseClass">SystemUnitClass type with attributes that are allowed to contain attriutes with same attribute pathes.</param>
    /// <param name="attributeChild">attributes is here to make overwriting more fluid</param>

    static bool OverwriteAttributeWithDerivedVersion(SystemUnitClassType baseClass, CAEXObject attributeChild)
    {
      // Matching is by Name only, and the first match wins. The result is true even when the
      // matching node has no parent and so nothing is replaced, which keeps the caller from
      // appending a duplicate.
      foreach (AttributeType baseAttribute in baseClass.Attribute)
      {
        if (baseAttribute.Name.Exists() && attributeChild.Name.Exists() && baseAttribute.Name.Value == attributeChild.Name.Value)
        {
          //replacing requires cloning, otherwise Nodes will become disconnected if value will be erased later.
          XmlNode clone = attributeChild.Node.Clone();
          XmlNode replacementNode = baseAttribute.Node;
          if (replacementNode.ParentNode != null)
          {
            replacementNode.ParentNode.ReplaceChild(clone, replacementNode);
          }
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// A fresh GUID is assigned to this element and, recursively, to every nested InternalElement.
    /// Other children, such as ExternalInterfaces, keep their IDs.
    /// </summary>
    void AssignNewGUID(InternalElementType internalElement)
    {
      string newGuid = System.Guid.NewGuid().ToString("D");
      internalElement.ID.Value = newGuid;
      foreach (InternalElementType ie in internalElement.InternalElement)      
        AssignNewGUID(ie);      
    }

    /// <summary>
    /// Keeps RoleRequirements ahead of MappingObject, the child order the schema expects.
    /// </summary>
    void InsertRoleRequirementsNodeInternal(XmlNode roleRequirementsElementNode)
    {
      if (MappingObject.Exists)
        this.Node.InsertBefore(roleRequirementsElementNode, MappingObject.First.Node);
      else
        this.Node.AppendChild(roleRequirementsElementNode);
    }

    //----------------------------------------------------------------------
    public class MemberAttribute_RefBaseSystemUnitPath
    {
      private Altova.Xml.TypeBase owner;
      private Altova.TypeInfo.MemberInfo info;

      public MemberAttribute_RefBaseSystemUnitPath(Altova.Xml.TypeBase owner, Altova.TypeInfo.MemberInfo info)
      {
        this.owner = owner;
        this.info = info;
      }

      public string Value
      {
        get
        {
          // Reads the attribute through the member info each time. Nothing is cached, so changes
          // to the XML are always reflected.
          return Altova.Xml.XmlTreeOperations.CastToString(Altova.Xml.XmlTreeOperations.FindAttribute(owner.Node, info), info);
        }
        set
        {
          Altova.Xml.XmlTreeOperations.SetValue(owner.Node, info, value);
        }
      }

      public bool Exists()
      {
        // Presence is tested on the XML attribute itself, so an attribute with an empty value
        // still exists.
        return owner.GetAttribute(info) != null;
      }

      public void Remove()
      {
        owner.RemoveAttribute(info);
      }

      public Altova.Xml.Meta.Attribute Info
      {
        get
        {
          return new Altova.Xml.Meta.Attribute(info);
        }
      }
    }

    //----------------------------------------------------------------------
    public class MemberElement_RoleRequirements : System.Collections.IEnumerable
    {
      private Altova.Xml.TypeBase owner;
      private Altova.TypeInfo.MemberInfo info;

      public MemberElement_RoleRequirements(Altova.Xml.TypeBase owner, Altova.TypeInfo.MemberInfo info)
      {
        this.owner = owner;
        this.info = info;
      }

      public RoleRequirementsType this[int i]
      {
        get
        {
          return At(i);
        }
      }

      public RoleRequirementsType At(int index)
      {
        return new RoleRequirementsType(owner.GetElementAt(info, index));
      }

      public RoleRequirementsType First
      {
        get
        {
          return new RoleRequirementsType(owner.GetElementFirst(info));
        }
      }

      public RoleRequirementsType Last
      {
        get
        {
          return new RoleRequirementsType(owner.GetElementLast(info));
        }
      }

      public RoleRequirementsType Append()
      {
        return new RoleRequirementsType(owner.CreateElement(info));
      }

      public bool Exists
      {
        get
        {
          // Exists is derived from Count, so it is recomputed from the XML on every call.
          return Count > 0;
        }
      }

      public int Count
      {
        get
        {
          return owner.CountElement(info);
        }
      }

      public void Remove()
      {
        owner.RemoveElement(info);
      }

      public void RemoveAt(int index)
      {
        owner.RemoveElementAt(info, index);
      }

      public System.Collections.IEnumerator GetEnumerator()
      {
        // Each enumerated node is wrapped in a new RoleRequirementsType. Wrappers are views, so
        // two wrappers of the same node see each other's changes.
        return new RoleRequirementsType.Enumerator(Altova.Xml.XmlTreeOperations.GetElements(owner.Node, info).GetEnumerator());
      }

      public Altova.Xml.Meta.Element Info
      {
        get
        {
          return new Altova.Xml.Meta.Element(info);
        }
      }
    }

    //----------------------------------------------------------------------
    public class MemberElement_MappingObject : System.Collections.IEnumerable
    {
      private Altova.Xml.TypeBase owner;
      private Altova.TypeInfo.MemberInfo info;

      public MemberElement_MappingObject(Altova.Xml.TypeBase owner, Altova.TypeInfo.MemberInfo info)
      {
        this.owner = owner;
        this.info = info;
      }

      public MappingType this[int i]
      {
        get
        {
          return At(i);
        }
      }

      public MappingType At(int index)
      {
        return new MappingType(owner.GetElementAt(info, index));
      }

      public MappingType First
      {
        get
        {
          return new MappingType(owner.GetElementFirst(info));
        }
      }

      public MappingType Last
      {
        get
        {
          return new MappingType(owner.GetElementLast(info));
        }
      }

      public MappingType Append()
      {
        return new MappingType(owner.CreateElement(info));
      }

      public bool Exists
      {
        get
        {
          // Same rule as RoleRequirements: true when at least one MappingObject child is present.
          return Count > 0;
        }
      }

      public int Count
      {
        get
        {
          return owner.CountElement(info);
        }
      }

      public void Remove()
      {
        owner.RemoveElement(info);
      }

      public void RemoveAt(int index)
      {
        owner.RemoveElementAt(info, index);
      }

      public System.Collections.IEnumerator GetEnumerator()
      {
        return new MappingType.Enumerator(Altova.Xml.XmlTreeOperations.GetElements(owner.Node, info).GetEnumerator());
      }

      public Altova.Xml.Meta.Element Info
      {
        get
        {
          return new Altova.Xml.Meta.Element(info);
        }
      }
    }

    //----------------------------------------------------------------------
    internal class Enumerator : EnumeratorBase
    {
      public Enumerator(System.Collections.IEnumerator inner) : base(inner)
      {
      }

      public override object Current
      {
        get
        {
          // Wraps each raw XmlNode from the inner enumerator as an InternalElementType on access.
          return new InternalElementType((System.Xml.XmlNode)InnerCurrent);
        }
      }
    }
  }
}
