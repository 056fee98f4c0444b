/*
 * Wrapper classes, one per XML Schema built-in type, each holding an XmlNode through TypeBase.
 * Each class exposes StaticInfo, which looks up its type metadata in the shared
 * CAEX_ClassModel_TypeInfo.binder table by a fixed index constant. Constructors pass the node to
 * the base and then call instantiateMembers, which has no body in any class here. anyType and
 * dateTimeType add a Value property that converts the node's content through a binder member entry
 * and XmlTreeOperations, plus a nested Enumerator that turns raw nodes into typed wrappers.
 */
using System.Collections;
using System.Xml;
using Altova.TypeInfo;
using Altova.Xml;
using Altova.Xml.Meta;

namespace CAEX_ClassModel.xs
{
	/// <summary>
	/// The node is stored by TypeBase; this class adds only its metadata lookup.
	/// </summary>
	public class anySimpleType : TypeBase
	{
		public anySimpleType(XmlNode initializationNode) : base(initializationNode)
		{
			instantiateMembers();
		}

		/// <summary>
		/// A new SimpleType wrapper is created on every access, around the same binder entry.
		/// </summary>
		public static SimpleType StaticInfo
		{
			get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_anySimpleType]); }
		}

		/// <summary>
		/// Empty hook called from the constructor; any member setup added here runs after the base
		/// has the node.
		/// </summary>
		private void instantiateMembers()
		{
		}
	}

	public class anyType : TypeBase
	{
		public anyType(XmlNode initialNode) : base(initialNode)
		{
			instantiateMembers();
		}

		public static ComplexType StaticInfo
		{
			get { return new ComplexType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_anyType]); }
		}

		/// <summary>
		/// Getter and setter look up the same member entry, so a value written here is read back
		/// from the same place in the node.
		/// </summary>
		public string Value
		{
			get
			{
				MemberInfo member = CAEX_ClassModel_TypeInfo.binder.Members[CAEX_ClassModel_TypeInfo._altova_mi_xs_altova_anyType_altova_unnamed];
				return XmlTreeOperations.CastToString(Node, member);
			}
			set
			{
				MemberInfo member = CAEX_ClassModel_TypeInfo.binder.Members[CAEX_ClassModel_TypeInfo._altova_mi_xs_altova_anyType_altova_unnamed];
				XmlTreeOperations.SetValue(Node, member, value);
			}
		}

		private void instantiateMembers()
		{
		}

		/// <summary>
		/// Adapts an untyped enumerator over XML nodes; each element must be an XmlNode, or the
		/// cast in Current throws InvalidCastException.
		/// </summary>
		internal class Enumerator : EnumeratorBase
		{
			public Enumerator(IEnumerator inner) : base(inner)
			{
			}

			public override object Current
			{
				// A new wrapper is created on each read of Current, so two reads return different
				// objects for one node.
				get { return new anyType((XmlNode)InnerCurrent); }
			}
		}
	}

	/// <summary>
	/// Same shape as anySimpleType; only the binder index in StaticInfo differs.
	/// </summary>
	public class anyURI : TypeBase
	{
		public anyURI(XmlNode initialNode) : base(initialNode)
		{
			instantiateMembers();
		}

		public static SimpleType StaticInfo
		{
			get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_anyURI]); }
		}

		private void instantiateMembers()
		{
		}
	}

	public class base64Binary : TypeBase
	{
		public base64Binary(XmlNode initialNode) : base(initialNode)
		{
			instantiateMembers();
		}

		public static SimpleType StaticInfo
		{
			get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_base64Binary]); }
		}

		private void instantiateMembers()
		{
		}
	}

	public class boolean : TypeBase
	{
		public boolean(XmlNode init) : base(init)
		{
			instantiateMembers();
		}

		public static SimpleType StaticInfo
		{
			get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_boolean]); }
		}

		private void instantiateMembers()
		{
		}
	}

	public class byte2 : TypeBase
	{
		public byte2(XmlNode init) : base(init)
		{
			instantiateMembers();
		}

		public static SimpleType StaticInfo
		{
			get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_byte2]); }
		}

		private void instantiateMembers()
		{
		}
	}

	public class date : TypeBase
	{
		public date(XmlNode initialNode) : base(initialNode)
		{
			instantiateMembers();
		}

		public static SimpleType StaticInfo
		{
			get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_date]); }
		}

		private void instantiateMembers()
		{
		}
	}

	public class dateTime : TypeBase
	{
		public dateTime(XmlNode init) : base(init)
		{
			instantiateMembers();
		}

		public static SimpleType StaticInfo
		{
			get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_dateTime]); }
		}

		private void instantiateMembers()
		{
		}
	}

	public class dateTimeType : TypeBase
	{
		public dateTimeType(XmlNode init) : base(init)
		{
			instantiateMembers();
		}

		public static ComplexType StaticInfo
		{
			get { return new ComplexType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_dateTimeType]); }
		}

		/// <summary>
		/// Same lookup pattern as anyType.Value, but the content is converted through
		/// CastToDateTime into the library's own DateTime type rather than System.DateTime.
		/// </summary>
		public Altova.Types.DateTime Value
		{
			get
			{
				MemberInfo member = CAEX_ClassModel_TypeInfo.binder.Members[CAEX_ClassModel_TypeInfo._altova_mi_xs_altova_dateTimeType_altova_unnamed];
				return XmlTreeOperations.CastToDateTime(Node, member);
			}
			set
			{
				MemberInfo member = CAEX_ClassModel_TypeInfo.binder.Members[CAEX_ClassModel_TypeInfo._altova_mi_xs_altova_dateTimeType_altova_unnamed];
				XmlTreeOperations.SetValue(Node, member, value);
			}
		}

		private void instantiateMembers()
		{
		}

		/// <summary>
		/// Works like anyType.Enumerator, wrapping each node as a dateTimeType instead.
		/// </summary>
		internal class Enumerator : EnumeratorBase
		{
			public Enumerator(IEnumerator inner) : base(inner)
			{
			}

			public override object Current
			{
				get { return new dateTimeType((XmlNode)InnerCurrent); }
			}
		}
	}

	/// <summary>
	/// Another metadata-only wrapper; the class name is used as it stands.
	/// </summary>
	public class decimal2 : TypeBase
	{
		public decimal2(XmlNode init) : base(init)
		{
			instantiateMembers();
		}

		public static SimpleType StaticInfo
		{
			get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_decimal2]); }
		}

		private void instantiateMembers()
		{
		}
	}

	public class double2 : TypeBase
	{
		public double2(XmlNode init) : base(init)
		{
			instantiateMembers();
		}

		public static SimpleType StaticInfo
		{
			get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_double2]); }
		}

		private void instantiateMembers()
		{
		}
	}

	/// <summary>
	/// Last of the simple wrappers, with no Value property, so content is reached only through the
	/// base node.
	/// </summary>
	public class duration : TypeBase
	{
		public duration(XmlNode init) : base(init)
		{
			instantiateMembers();
		}

		/// <summary>
		/// Returns a SimpleType, not a ComplexType, matching the other classes without a Value
		/// property.
		/// </summary>
		public static SimpleType StaticInfo
		{
			get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_duration]); }
		}

		private void instantiateMembers()
		{
		}
	}
}
