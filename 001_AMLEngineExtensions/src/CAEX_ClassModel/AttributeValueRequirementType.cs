/*
 * Wraps an XML node as a CAEX attribute value requirement and exposes its Name attribute and its
 * three possible child elements (nominal scaled, ordinal scaled, unknown) through small accessor
 * objects. The constructor hands the node to the base class, then instantiateMembers gives each
 * accessor this instance as owner plus a member descriptor from the generated binder tables.
 * Accessors cache nothing: every read, count, append or removal goes straight to the owner's node.
 * The New_ methods enforce the rule that at most one of the three child kinds may be present. The
 * nested Enumerator turns raw XML nodes back into instances of this class.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using Altova.Xml;
using Altova.Types;
using Altova.Xml.XPath;
using System.Collections.Generic;


namespace CAEX_ClassModel
{
	/// <summary>
	/// AttributeValueRequirementType.
	/// </summary>
	public class AttributeValueRequirementType : CAEXBasicObject
	{
		#region Attributes

		/// <summary>
		/// Accessor for the Name XML attribute; it stays null until the constructor has run
		/// instantiateMembers.
		/// </summary>
		public AttributeValueRequirementType.MemberAttribute_Name Name;

		#endregion

	
		#region Elements

		/// <summary>
		/// Accessor for NominalScaledType children; a new child should go through New_NominalType
		/// so the single-child rule is kept.
		/// </summary>
		public AttributeValueRequirementType.MemberElement_NominalScaledType NominalScaledType;
		
		public AttributeValueRequirementType.MemberElement_OrdinalScaledType OrdinalScaledType;
		
		public AttributeValueRequirementType.MemberElement_UnknownType UnknownType;
		
		/// <summary>
		/// Checks all three child kinds and throws SchemaConformanceException if any already
		/// exists, so a second child of any kind is refused. If a loaded document already holds
		/// several kinds, the UnknownType message wins because that check runs first. For example,
		/// with only an OrdinalScaledType present, this throws the ordinal message and adds
		/// nothing.
		/// </summary>
		public NominalScaledTypeType New_NominalType()
		{
			if(UnknownType.Exists)
			{
				throw new SchemaConformanceException("A UnknownType node is already existent. It is not allowed to add more than one child node to current element according to CAEX Schema");
			}
			else if(NominalScaledType.Exists)
			{
				throw new SchemaConformanceException("A NominalScaledType node is already existent. It is not allowed to add more than one child node to current element according to CAEX Schema");
			}
			else if(OrdinalScaledType.Exists)
			{
				throw new SchemaConformanceException("A OrdinalScaledType node is already existent. It is not allowed to add more than one child node to current element according to CAEX Schema");
			}
			// Reached only when no child of any of the three kinds exists, so the appended element
			// becomes the sole child.
			return NominalScaledType.Append();
			
		}
		
		/// <summary>
		/// Same guard sequence as New_NominalType, but it appends an OrdinalScaledType child once
		/// all three checks pass.
		/// </summary>
		public OrdinalScaledTypeType New_OrdinalType()
		{
			if(UnknownType.Exists)
			{
				throw new SchemaConformanceException("A UnknownType node is already existent. It is not allowed to add more than one child node to current element according to CAEX Schema");
			}
			else if(NominalScaledType.Exists)
			{
				throw new SchemaConformanceException("A NominalScaledType node is already existent. It is not allowed to add more than one child node to current element according to CAEX Schema");
			}
			else if(OrdinalScaledType.Exists)
			{
				throw new SchemaConformanceException("A OrdinalScaledType node is already existent. It is not allowed to add more than one child node to current element according to CAEX Schema");
			}
			return OrdinalScaledType.Append();
			
		}
		
		/// <summary>
		/// Same guard sequence again; only the UnknownType message differs, saying that more than
		/// one UnknownType node is not allowed.
		/// </summary>
		public UnknownTypeType New_UnknownType()
		{
			if(UnknownType.Exists)
			{
				throw new SchemaConformanceException("A UnknownType node is already existent. It is not allowed to add more than one UnknownType node to current element according to CAEX Schema");
			}
			else if(NominalScaledType.Exists)
			{
				throw new SchemaConformanceException("A NominalScaledType node is already existent. It is not allowed to add more than one child node to current element according to CAEX Schema");
			}
			else if(OrdinalScaledType.Exists)
			{
				throw new SchemaConformanceException("A OrdinalScaledType node is already existent. It is not allowed to add more than one child node to current element according to CAEX Schema");
			}
			return UnknownType.Append();
				
		}

		#endregion


		#region Constructor

		/// <summary>
		/// The base constructor must store the node first, because every accessor built by
		/// instantiateMembers reads it through the owner.
		/// </summary>
		public AttributeValueRequirementType(System.Xml.XmlNode init)
			: base(init)
		{
			instantiateMembers();
		}

		/// <summary>
		/// Builds a fresh metadata wrapper on each access from the binder's type table entry for
		/// this class.
		/// </summary>
		public static new Altova.Xml.Meta.ComplexType StaticInfo
		{
			get
			{
				return new Altova.Xml.Meta.ComplexType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_altova_AttributeValueRequirementType]);
			}
		}

		/// <summary>
		/// Each accessor only stores this owner and its member descriptor, so the order of creation
		/// has no effect; all of them must exist before any member is used.
		/// </summary>
		void instantiateMembers()
		{
			Name = new AttributeValueRequirementType.MemberAttribute_Name(this, CAEX_ClassModel_TypeInfo.binder.Members[CAEX_ClassModel_TypeInfo._altova_mi_altova_AttributeValueRequirementType_altova_Name]);
			OrdinalScaledType = new AttributeValueRequirementType.MemberElement_OrdinalScaledType(this, CAEX_ClassModel_TypeInfo.binder.Members[CAEX_ClassModel_TypeInfo._altova_mi_altova_AttributeValueRequirementType_altova_OrdinalScaledType]);
			NominalScaledType = new AttributeValueRequirementType.MemberElement_NominalScaledType(this, CAEX_ClassModel_TypeInfo.binder.Members[CAEX_ClassModel_TypeInfo._altova_mi_altova_AttributeValueRequirementType_altova_NominalScaledType]);
			UnknownType = new AttributeValueRequirementType.MemberElement_UnknownType(this, CAEX_ClassModel_TypeInfo.binder.Members[CAEX_ClassModel_TypeInfo._altova_mi_altova_AttributeValueRequirementType_altova_UnknownType]);
		}

		#endregion // Constructor

		#region Attribute Accessor Classes

		/// <summary>
		/// Reads and writes the Name attribute directly on the owner's node, identified by its
		/// member descriptor.
		/// </summary>
		public class MemberAttribute_Name
		{
			public Altova.Xml.Meta.Attribute Info
			{
				get
				{
					return new Altova.Xml.Meta.Attribute(info);
				}
			}

			public string Value
			{
				get
				{
					// Looks up the attribute on the owner's node and converts it to a string using
					// the member's type information.
					return Altova.Xml.XmlTreeOperations.CastToString(Altova.Xml.XmlTreeOperations.FindAttribute(owner.Node, info), info);
				}
				set
				{
					Altova.Xml.XmlTreeOperations.SetValue(owner.Node, info, value);
				}
				
			}

			/// <summary>
			/// Unlike the element finders, where Exists is a property, this is a method that asks
			/// the owner for the attribute.
			/// </summary>
			public bool Exists()
			{
				return owner.GetAttribute(info) != null;
			}


			public void Remove()
			{
				owner.RemoveAttribute(info);
			}

			private Altova.TypeInfo.MemberInfo info;
			private Altova.Xml.TypeBase owner;

			public MemberAttribute_Name(Altova.Xml.TypeBase owner, Altova.TypeInfo.MemberInfo info)
			{
				this.owner = owner;
				this.info = info;
			}
		}

		#endregion

		#region Element Finder Classes
		/// <summary>
		/// Finder over the NominalScaledType children of the owner; each property or call
		/// re-queries the owner's node, so results reflect the current XML.
		/// </summary>
		public class MemberElement_NominalScaledType : System.Collections.IEnumerable
		{
			public Altova.Xml.Meta.Element Info
			{
				get
				{
					return new Altova.Xml.Meta.Element(info);
				}
			}

			public int Count
			{
				get
				{
					return owner.CountElement(info);
				}
			}

			public bool Exists
			{
				// Recounts the children on every access, so the answer changes as soon as a child
				// is appended or removed.
				get { return Count > 0; }
			}


			/// <summary>
			/// Indexer that simply delegates to At with the same index.
			/// </summary>
			public NominalScaledTypeType this[int i]
			{
				get
				{
					return At(i);
				}
			}

			public NominalScaledTypeType First
			{
				get
				{
					// Wraps whatever node GetElementFirst returns in a new NominalScaledTypeType;
					// each access gives a new wrapper over the same node.
					return new NominalScaledTypeType(owner.GetElementFirst(info));
				}
			}

			public NominalScaledTypeType Last
			{
				get
				{
					return new NominalScaledTypeType(owner.GetElementLast(info));
				}
			}

			/// <summary>
			/// Appends without the single-child check; New_NominalType on the owner is the guarded
			/// path.
			/// </summary>
			public NominalScaledTypeType Append()
			{
				return new NominalScaledTypeType(owner.CreateElement(info));
			}

			public NominalScaledTypeType At(int index)
			{
				return new NominalScaledTypeType(owner.GetElementAt(info, index));
			}

			/// <summary>
			/// Enumerates the matching child nodes and wraps each one as a NominalScaledTypeType
			/// while iterating.
			/// </summary>
			public System.Collections.IEnumerator GetEnumerator()
			{
				return new NominalScaledTypeType.Enumerator(Altova.Xml.XmlTreeOperations.GetElements(owner.Node, info).GetEnumerator());
			}

			/// <summary>
			/// Delegates to the owner's RemoveElement for this member; RemoveAt below targets one
			/// child by index.
			/// </summary>
			public void Remove()
			{
				owner.RemoveElement(info);
			}

			public void RemoveAt(int index)
			{
				owner.RemoveElementAt(info, index);
			}

			private Altova.TypeInfo.MemberInfo info;
			private Altova.Xml.TypeBase owner;

			public MemberElement_NominalScaledType(Altova.Xml.TypeBase owner, Altova.TypeInfo.MemberInfo info)
			{
				this.owner = owner;
				this.info = info;
			}
		}
		/// <summary>
		/// Same finder pattern as MemberElement_NominalScaledType, here producing
		/// OrdinalScaledTypeType wrappers.
		/// </summary>
		public class MemberElement_OrdinalScaledType : System.Collections.IEnumerable
		{
			public Altova.Xml.Meta.Element Info
			{
				get
				{
					return new Altova.Xml.Meta.Element(info);
				}
			}

			public int Count
			{
				get
				{
					return owner.CountElement(info);
				}
			}

			public bool Exists
			{
				get { return Count > 0; }
			}


			public OrdinalScaledTypeType this[int i]
			{
				get
				{
					return At(i);
				}
			}

			public OrdinalScaledTypeType First
			{
				get
				{
					return new OrdinalScaledTypeType(owner.GetElementFirst(info));
				}
			}

			public OrdinalScaledTypeType Last
			{
				get
				{
					return new OrdinalScaledTypeType(owner.GetElementLast(info));
				}
			}

			/// <summary>
			/// Unguarded append; New_OrdinalType on the owner performs the single-child checks.
			/// </summary>
			public OrdinalScaledTypeType Append()
			{
				return new OrdinalScaledTypeType(owner.CreateElement(info));
			}

			public OrdinalScaledTypeType At(int index)
			{
				return new OrdinalScaledTypeType(owner.GetElementAt(info, index));
			}

			public System.Collections.IEnumerator GetEnumerator()
			{
				return new OrdinalScaledTypeType.Enumerator(Altova.Xml.XmlTreeOperations.GetElements(owner.Node, info).GetEnumerator());
			}

			public void Remove()
			{
				owner.RemoveElement(info);
			}

			public void RemoveAt(int index)
			{
				owner.RemoveElementAt(info, index);
			}

			private Altova.TypeInfo.MemberInfo info;
			private Altova.Xml.TypeBase owner;

			public MemberElement_OrdinalScaledType(Altova.Xml.TypeBase owner, Altova.TypeInfo.MemberInfo info)
			{
				this.owner = owner;
				this.info = info;
			}
		}
		/// <summary>
		/// Same finder pattern again, producing UnknownTypeType wrappers over the owner's
		/// UnknownType children.
		/// </summary>
		public class MemberElement_UnknownType : System.Collections.IEnumerable
		{
			public Altova.Xml.Meta.Element Info
			{
				get
				{
					return new Altova.Xml.Meta.Element(info);
				}
			}

			public int Count
			{
				get
				{
					return owner.CountElement(info);
				}
			}

			public bool Exists
			{
				get { return Count > 0; }
			}


			public UnknownTypeType this[int i]
			{
				get
				{
					return At(i);
				}
			}

			public UnknownTypeType First
			{
				get
				{
					return new UnknownTypeType(owner.GetElementFirst(info));
				}
			}

			public UnknownTypeType Last
			{
				get
				{
					return new UnknownTypeType(owner.GetElementLast(info));
				}
			}

			/// <summary>
			/// Unguarded append; New_UnknownType on the owner performs the single-child checks.
			/// </summary>
			public UnknownTypeType Append()
			{
				return new UnknownTypeType(owner.CreateElement(info));
			}

			public UnknownTypeType At(int index)
			{
				return new UnknownTypeType(owner.GetElementAt(info, index));
			}

			public System.Collections.IEnumerator GetEnumerator()
			{
				return new UnknownTypeType.Enumerator(Altova.Xml.XmlTreeOperations.GetElements(owner.Node, info).GetEnumerator());
			}

			public void Remove()
			{
				owner.RemoveElement(info);
			}

			public void RemoveAt(int index)
			{
				owner.RemoveElementAt(info, index);
			}

			private Altova.TypeInfo.MemberInfo info;
			private Altova.Xml.TypeBase owner;

			public MemberElement_UnknownType(Altova.Xml.TypeBase owner, Altova.TypeInfo.MemberInfo info)
			{
				this.owner = owner;
				this.info = info;
			}
		}
		#endregion

		#region Enumerator for contained adapter types

		/// <summary>
		/// Hides the base class Enumerator and turns each inner item into an
		/// AttributeValueRequirementType.
		/// </summary>
		internal new class Enumerator : EnumeratorBase
		{
			public Enumerator(System.Collections.IEnumerator inner) : base(inner) {}

			public override object Current 
			{ 
				// Casts the inner item to XmlNode and builds a new wrapper on every read of
				// Current, so two reads give separate objects over the same node.
				get { return new AttributeValueRequirementType((XmlNode)InnerCurrent); } 
			}
		}

		#endregion
	} // AttributeValueRequirementType
} // CAEX_ClassModel
